using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known mass measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum MassType
    {
        /// <summary>
        /// {0} <value>lbs</value>
        [Measurement("lbs", 1d)]
        Pounds = 1,

        /// <summary>
        /// {0} <value>kg</value>
        [Measurement("kg", 0.45359237)]
        KiloGrams = 2,

        /// <summary>
        /// {0} <value>oz</value>
        [Measurement("oz", 16d)]
        Ounces = 3,

        /// <summary>
        /// {0} <value>grams</value>
        [Measurement("g", 453.59237)]
        Grams = 4,
    }
}
