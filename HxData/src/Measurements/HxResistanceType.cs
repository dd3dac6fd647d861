using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known heat transfer resistance measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum HxResistanceType
    {
        /// <summary>
        /// {0} <value>(h·ft²·°F)/Btu</value>
        /// </summary>
        [Measurement("(h·ft²·°F)/Btu", 5.678263344)]
        H_FTF_BTU = 1,

        /// <summary>
        /// {0} <value>(m²·K)/W</value>
        /// </summary>
        [Measurement("(m²·K)/W", 1d)]
        M2K_WATTS = 2,

        /// <summary>
        /// {0} <value>(m²·°C)/W</value>
        /// </summary>
        [Measurement("(m²·°C)/W", 1d)]
        M2C_WATTS = 3,

        /// <summary>
        /// {0} <value>(m²·°C)/kW</value>
        [Measurement("(m²·°C)/kW", 1000d)]
        M2C_KWTTS = 4,

        /// <summary>
        /// {0} <value>(h·m²·°C)/kcal</value>
        [Measurement("(h·m²·°C)/kcal", 1.163)]
        H_M2C_KCAL = 5,

        /// <summary>
        /// {0} <value></value>
        /// </summary>
        [Measurement("", 1d)]
        DIMENSIONLESS = 6
    }
}
