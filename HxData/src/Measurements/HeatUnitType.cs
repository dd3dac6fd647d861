using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known heat measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(3)]
    [OpenValue(0d)]
    public enum HeatUnitType
    {
        /// <summary>
        /// {0} <value>Btu/h</value>
        /// </summary>
        [Measurement("Btu/h", 3.412141633)] 
        BTU = 1, // EXCEPTION - Please note that `Btu are stored as `Btu/Hour`, where applicable.

        /// <summary>
        /// {0} <value>kW</value>
        /// </summary>
        [Measurement("kW", 0.001)]
        KiloWatts = 2,

        /// <summary>
        /// {0} <value>W</value>
        /// </summary>
        [Measurement("W", 1)]
        Watts = 3,

        /// <summary>
        /// {0} <value>ton</value>
        /// </summary>
        [Measurement("ton", 0.0002843451361)]
        TonsR = 4,

        /// <summary>
        /// {0} <value>kcal/h</value>
        /// </summary>
        [Measurement("kcal/h", 0.8598452279)] // EXCEPTION - Please note that `kilocalories are stored as `kilocalories/Hour`, where applicable.
        KilocaloriesPerHour = 5
    }
}
