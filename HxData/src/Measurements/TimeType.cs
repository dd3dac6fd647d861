using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known time measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(1)]
    [OpenValue(0d)]
    public enum TimeType
    {
        /// <summary>
        /// {0} <value>s</value>
        /// </summary>
        [Measurement("s", 1d)]
        Second = 1,

        /// <summary>
        /// {0} <value>h</value>
        /// </summary>
        [Measurement("h", 1d / 3600d)]
        Hour = 2,
    }
}
