using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known volume measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum VolumeType
    {
        /// <summary>
        /// {0} <value>ft³</value>
        /// </summary>
        [Measurement("ft³", 35.31466672)]
        CubicFeet = 1,

        /// <summary>
        /// {0} <value>m³</value>
        /// </summary>
        [Measurement("m³", 1d)]
        CubicMeters = 2,

        /// <summary>
        /// {0} <value>gal</value>
        /// </summary>
        [Measurement("gal", 264.1720524)]
        Gallons = 3,

        /// <summary>
        /// {0} <value>l</value>
        /// </summary>
        [Measurement("l", 1000d)]
        Liters = 4,
    }
}
