using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known temperature measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(3)]
    [OpenValue(-9999d)]
    public enum TemperatureType
    {
        /// <summary>
        /// {0} <value>°F</value>
        /// </summary>
        [Measurement("°F", 1.8d, 32d)]
        Fahrenheit = 1,

        /// <summary>
        /// {0} <value>°C</value>
        /// </summary>
        [Measurement("°C", 1d)]
        Celsius = 2,

        /// <summary>
        /// {0} <value>K</value>
        /// </summary>
        [Measurement("K", 1d, 273.15d)]
        Kelvin = 3,

        /// <summary>
        /// {0} <value>°R</value>
        /// </summary>
        [Measurement("°R", 1.8d, 491.67d)]
        Rankine = 4,
    }
}
