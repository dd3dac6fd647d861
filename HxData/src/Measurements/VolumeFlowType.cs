using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known volume flow measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(4)]
    [OpenValue(0d)]
    public enum VolumeFlowType
    {
        /// <summary>
        /// {0} <value>gal/s</value>
        /// </summary>
        [Measurement("gal/s", 264.1720524)]
        GallonsPerSec = 1,

        /// <summary>
        /// {0} <value>gpm</value>
        /// </summary>
        [Measurement("gpm", 15850.32314)]
        GallonsPerMin = 2,

        /// <summary>
        /// {0} <value>gal/h</value>
        /// </summary>
        [Measurement("gal/h", 951019.3884)]
        GallonsPerHour = 3,

        /// <summary>
        /// {0} <value>m³/s</value>
        /// </summary>
        [Measurement("m³/s", 1d)]
        CubicMetersPerSec = 4,

        /// <summary>
        /// {0} <value>m³/min</value>
        /// </summary>
        [Measurement("m³/min", 60d)]
        CubicMetersPerMin = 5,

        /// <summary>
        /// {0} <value>m³/h</value>
        /// </summary>
        [Measurement("m³/h", 3600d)]
        CubicMetersPerHour = 6,

        /// <summary>
        /// {0} <value>l/s</value>
        /// </summary>
        [Measurement("l/s", 1000d)]
        LitersPerSec = 7,

        /// <summary>
        /// {0} <value>l/min</value>
        /// </summary>
        [Measurement("l/min", 60000d)]
        LitersPerMin = 8,

        /// <summary>
        /// {0} <value>l/h</value>
        /// </summary>
        [Measurement("l/h", 3600000d)]
        LitersPerHour = 9,
    }
}
