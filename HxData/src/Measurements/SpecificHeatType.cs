using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known specific heat measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(6)]
    [OpenValue(0d)]
    public enum SpecificHeatType
    {
        /// <summary>
        /// {0} <value>Btu/(lb·°F)</value>
        /// </summary>
        [Measurement("Btu/(lb·°F)", 1d)]
        BT_LBF = 1,

        /// <summary>
        /// {0} <value>kJ/(kg·K)</value>
        /// </summary>
        [Measurement("kJ/(kg·K)", 4.1868)]
        KJ_KGK = 2,

        /// <summary>
        /// {0} <value>kJ/(kg·°C)</value>
        /// </summary>
        [Measurement("kJ/(kg·°C)", 4.1868)]
        KJ_KGC = 3,

        /// <summary>
        /// {0} <value>kcal/(kg·K)</value>
        /// </summary>
        [Measurement("kcal/(kg·K)", 1d)]
        KC_KGK = 4,

        /// <summary>
        /// {0} <value>kcal/(kg·°C)</value>
        /// </summary>
        [Measurement("kcal/(kg·°C)", 1d)]
        KC_KGC = 5,

        /// <summary>
        /// {0} <value>J/(kg·K)</value>
        /// </summary>
        [Measurement("J/(kg·K)", 4186.8)]
        J_KGK = 6,
    }
}
