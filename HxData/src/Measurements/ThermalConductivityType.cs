using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known thermal conductivity measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum ThermalConductivityType
    {
        /// <summary>
        /// {0} <value>Btu/(h·ft·°F)</value>
        /// </summary>
        [Measurement("Btu/(h·ft·°F)", 0.5777893165)]
        B_HFF = 1,

        /// <summary>
        /// {0} <value>W/(m·K)</value>
        /// </summary>
        [Measurement("W/(m·K)", 1d)]
        W_MK = 2,

        /// <summary>
        /// {0} <value>W/(m·°C)</value>
        /// </summary>
        [Measurement("W/(m·°C)", 1d)]
        W_MC = 3,

        /// <summary>
        /// {0} <value>kcal/(h·m·°C)</value>
        /// </summary>
        [Measurement("kcal/(h·m·°C)", 0.8598452279)]
        K_HMC = 4,
    }
}
