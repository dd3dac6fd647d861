using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known area measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum AreaType
    {
        /// <summary>
        /// {0} <value>ft²</value>
        /// </summary>
        [Measurement("ft²", 1d)]
        FootSqrd = 1,

        /// <summary>
        /// {0} <value>m²</value>
        /// </summary>
        [Measurement("m²", 0.09290304)]
        MeterSqrd = 2,

        /// <summary>
        /// {0} <value>in²</value>
        /// </summary>
        [Measurement("in²", 144d)]
        InchSqrd = 3,
    }
}
