using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known energy measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(2)]
    [OpenValue(0d)]
    public enum EnergyType
    {
        /// <summary>
        /// {0} <value>Btu</value>
        /// </summary>
        [Measurement("Btu", 1d)]
        BTU = 1,

        /// <summary>
        /// {0} <value>J</value>
        /// </summary>
        [Measurement("J", 1055.055853)]
        JOU = 2,

        /// <summary>
        /// {0} <value>kJ</value>
        /// </summary>
        [Measurement("kJ", 1.055055853)]
        KJOU = 3,

        /// <summary>
        /// {0} <value>cal</value>
        /// </summary>
        [Measurement("cal", 251.9957611)]
        CAL = 4,

        /// <summary>
        /// {0} <value>kcal</value>
        /// </summary>
        [Measurement("kcal", 0.2519957611)]
        KCAL = 5,
    }
}
