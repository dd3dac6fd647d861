using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known mass per length measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(1)]
    [OpenValue(0d)]
    public enum MassPerLengthType
    {
        /// <summary>
        /// {0} <value>kg/m</value>
        /// </summary>
        [Measurement("kg/m", 1d)] 
        KilogramPerMeter = 1,

        /// <summary>
        /// {1} <value>kg/mm</value>
        [Measurement("kg/mm", 0.001)]
        KilogramPerMilliMeter = 2,

        /// <summary>
        /// {2} <value>kg/in</value>
        [Measurement("kg/in", 0.0254)]
        KilogramPerInch = 3,

        /// <summary>
        /// {3} <value>kg/ft</value>
        [Measurement("kg/ft", 0.3048)]
        KilogramPerFoot = 4,

        /// <summary>
        /// {4} <value>lb/m</value>
        [Measurement("lb/m", 2.204622622)]
        PoundPerMeter = 5,

        /// <summary>
        /// {5} <value>lb/mm</value>
        [Measurement("lb/mm", 0.002204622622)]
        PoundPerMilliMeter = 6,

        /// <summary>
        /// {6} <value>lb/in</value>
        [Measurement("lb/in", 0.0559974145988)]
        PoundPerInch = 7,

        /// <summary>
        /// {7} <value>lb/ft</value>
        [Measurement("lb/ft", 0.6719689751856)]
        PoundPerFoot = 8,
    }
}
