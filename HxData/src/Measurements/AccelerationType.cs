using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known acceleration measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum AccelerationType
    {
        /// <summary>
        /// {0} <value>ft/s2</value>
        /// </summary>
        [Measurement("ft/s2", 3.28083992462135)]
        FeetPerSqrSec = 1,

        /// <summary>
        /// {0} <value>m/s2</value>
        /// </summary>
        [Measurement("m/s2", 1d)]
        MeterPerSqrSec = 2,
    }
}
