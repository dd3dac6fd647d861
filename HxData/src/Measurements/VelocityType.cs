using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known velocity measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum VelocityType
    {
        /// <summary>
        /// {0} <value>ft/s</value>
        /// </summary>
        [Measurement("ft/s", 3.280839895)]
        FeetPerSec = 1,

        /// <summary>
        /// {0} <value>m/s</value>
        /// </summary>
        [Measurement("m/s", 1d)]
        MeterPerSec = 2,
    }
}
