using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known heat coefficient measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum HeatCoefficientType
    {
        /// <summary>
        /// {0} <value>Btu/(h·ft²·°F)</value>
        /// </summary>
        [Measurement("Btu/(h·ft²·°F)", 0.1761101836)]
        BTU_H_FTF = 1,

        /// <summary>
        /// {0} <value>W/(m²·K)</value>
        /// </summary>
        [Measurement("W/(m²·K)", 1d)]
        WATTS_M2K = 2,

        /// <summary>
        /// {0} <value>W/(m²·°C)</value>
        /// </summary>
        [Measurement("W/(m²·°C)", 1d)]
        WATTS_M2C = 3,

        /// <summary>
        /// {0} <value>kcal/(h·m²·°C)</value>
        /// </summary>
        [Measurement("kcal/(h·m²·°C)", 0.8598452275)]
        KCAL_H_M2C = 4,

    }
}
