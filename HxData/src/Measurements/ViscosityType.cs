using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known dynamic viscosity measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum ViscosityType
    {
        /// <summary>
        /// {0} <value>cP</value>
        /// </summary>
        [Measurement("cP", 1000d)]
        CPS = 1,

        /// <summary>
        /// {0} <value>Pa·s</value>
        /// </summary>
        [Measurement("Pa·s", 1d)]
        PAS = 2,

        /// <summary>
        /// {0} <value>mPa·s</value>
        /// </summary>
        [Measurement("mPa·s", 1000d)]
        MPA = 3,

        /// <summary>
        /// {0} <value>kg/(m·s)</value>
        /// </summary>
        [Measurement("kg/(m·s)", 1d)]
        KG_MTS = 4,

        /// <summary>
        /// {0} <value>lb/(ft·h)</value>
        /// </summary>
        [Measurement("lb/(ft·h)", 2419.088311)]
        LB_FT_H = 5,

        /// <summary>
        /// {0} <value>lb/(ft·s)</value>
        /// </summary>
        [Measurement("lb/(ft·s)", 0.6719689751)]
        LB_FT_S = 6,
    }
}
