using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known heat measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(4)]
    public enum LatentHeatType
    {
        /// <summary>
        /// {0} <value>Btu/lb</value>
        /// </summary>
        [Measurement("Btu/lb", 1)]
        BT_LB = 1,

        /// <summary>
        /// {0} <value>kJ/kg</value>
        /// </summary>
        [Measurement("kJ/kg", 2.326)] 
        KJ_KG = 2,

        /// <summary>
        /// {0} <value>kcal/kg</value>
        /// </summary>
        [Measurement("kcal/kg", 0.555555556)] // CALC - Btu/lb * 5 / 9  >>> kcal/kg
        KC_KG = 3,

        /// <summary>
        /// {0} <value>J/kg</value>
        [Measurement("J/kg", 2326)] 
        J_KG = 4,
    }
}
