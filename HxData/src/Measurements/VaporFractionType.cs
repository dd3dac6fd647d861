using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known vapor fraction measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(1)]
    [OpenValue(-9999d)]
    public enum VaporFractionType
    {
        /// <summary>
        /// {0} <value>mass</value>
        /// </summary>
        [Measurement("mass", 1d)]
        Mass = 1,

        /// <summary>
        /// {0} <value>molar</value>
        /// </summary>
        [Measurement("molar", 1d)]
        Molar = 2,
    }
}
