using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known mass flow measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(4)]
    [OpenValue(0d)]
    public enum MassFlowType
    {
        /// <summary>
        /// {0} <value>lbs/s</value>
        [Measurement("lbs/s", 1d)]
        PoundsPerSec = 1,

        /// <summary>
        /// {1} <value>lbs/min</value>
        [Measurement("lbs/min", 60d)]
        PoundsPerMin = 2,

        /// <summary>
        /// {2} <value>lbs/h</value>
        [Measurement("lbs/h", 3600d)]
        PoundsPerHour = 3,

        /// <summary>
        /// {3} <value>kg/s</value>
        [Measurement("kg/s", 0.45359237)]
        KiloGramsPerSec = 4,

        /// <summary>
        /// {4} <value>kg/min</value>
        [Measurement("kg/min", 27.2155422)]
        KiloGramsPerMin = 5,

        /// <summary>
        /// {5} <value>kg/h</value>
        [Measurement("kg/h", 1632.932532)]
        KiloGramsPerHour = 6,

        /// <summary>
        /// {6} <value>oz/s</value>
        [Measurement("oz/s", 16d)]
        OuncesPerSec = 7,

        /// <summary>
        /// {7} <value>oz/min</value>
        [Measurement("oz/min", 16d * 60d)]
        OuncesPerMin = 8,

        /// <summary>
        /// {8} <value>oz/h</value>
        [Measurement("oz/h", 16d * 3600d)]
        OuncesPerHour = 9,

        /// <summary>
        /// {9} <value>g/s</value>
        [Measurement("g/s", 453.59237)]
        GramsPerSec = 10,

        /// <summary>
        /// {10} <value>g/min</value>
        [Measurement("g/min", 27215.5422)]
        GramsPerMin = 11,

        /// <summary>
        /// {11} <value>g/h</value>
        [Measurement("g/h", 1632932.532)]
        GramsPerHour = 12,
    }
}
