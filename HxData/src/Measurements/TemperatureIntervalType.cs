using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known temperature difference measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(3)]
    [OpenValue(0d)]
    public enum TemperatureIntervalType
    {
        /// <summary>
        /// {0} <value>Δ°F</value>
        /// </summary>
        [Measurement("Δ°F", 1.8d)]
        Fahrenheit = 1,

        /// <summary>
        /// {0} <value>Δ°C</value>
        /// </summary>
        [Measurement("Δ°C", 1d)]
        Celsius = 2,

        /// <summary>
        /// {0} <value>ΔK</value>
        /// </summary>
        [Measurement("ΔK", 1d)]
        Kelvin = 3,

        /// <summary>
        /// {0} <value>Δ°R</value>
        /// </summary>
        [Measurement("Δ°R", 1.8d)]
        Rankine = 4,
    }
}
