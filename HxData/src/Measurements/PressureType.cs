using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known pressure measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    [DatabaseUOM(4)]
    [OpenValue(-9999d)]
    public enum PressureType
    {
        /// <summary>
        /// {0} <value>psia</value>
        /// </summary>
        [Measurement("psia", 1d)]
        PoundPerSquareInchAbsolute = 1,

        /// <summary>
        /// {0} <value>bara</value>
        /// </summary>
        [Measurement("bara", 0.06894757293)]
        BarAbsolute = 2,

        /// <summary>
        /// {0} <value>kPa(a)</value>
        /// </summary>
        [Measurement("kPa(a)", 6.894757293)]
        KilopascalsAbsolute = 3,

        /// <summary>
        /// {0} <value>Pa(a)</value>
        /// </summary>
        [Measurement("Pa(a)", 6894.757293)]
        PascalsAbsolute = 4,

        /// <summary>
        /// {0} <value>MPa(a)</value>
        /// </summary>
        [Measurement("MPa(a)", 0.006894757293)]
        MegapascalsAbsolute = 5,

        /// <summary>
        /// {0} <value>kg/cm²(a)</value>
        /// </summary>
        [Measurement("kg/cm²(a)", 0.07030695796)]
        KilogramsPerSquareCentimeterAbsolute = 6,

        /// <summary>
        /// {0} <value>mH₂O(a)</value>
        /// </summary>
        [Measurement("mH₂O(a)", 0.7030695796)]
        MetersOfWaterColumnAbsolute = 7,

        /// <summary>
        /// {0} <value>ft head(a)</value>
        /// </summary>
        [Measurement("ft head(a)", 2.308966033)]
        FeetHeadAbsolute = 8,

        /// <summary>
        /// {0} <value>Torr(a)</value>
        /// </summary>
        [Measurement("Torr(a)", 51.71493257)]
        TorrAbsolute = 9,

        /// <summary>
        /// {0} <value>psig</value>
        /// </summary>
        [Measurement("psig", 1d, -14.69594878)]
        PoundPerSquareInchGauge = 10,

        /// <summary>
        /// {0} <value>barg</value>
        /// </summary>
        [Measurement("barg", 0.06894757293, -1.01325)]
        BarGauge = 20,

        /// <summary>
        /// {0} <value>kPa(g)</value>
        /// </summary>
        [Measurement("kPa(g)", 6.894757293, -101.325)]
        KilopascalsGauge = 30,

        /// <summary>
        /// {0} <value>Pa(g)</value>
        /// </summary>
        [Measurement("Pa(g)", 6894.757293, -101325d)]
        PascalsGauge = 40,

        /// <summary>
        /// {0} <value>MPa(g)</value>
        /// </summary>
        [Measurement("MPa(g)", 0.006894757293, -0.101325)]
        MegapascalsGauge = 50,

        /// <summary>
        /// {0} <value>kg/cm²(g)</value>
        /// </summary>
        [Measurement("kg/cm²(g)", 0.07030695796, -0.07030695796 * 14.69594878)]
        KilogramsPerSquareCentimeterGauge = 60,

        /// <summary>
        /// {0} <value>mH₂O(g)</value>
        /// </summary>
        [Measurement("mH₂O(g)", 0.7030695796, -0.7030695796 * 14.69594878)]
        MetersOfWaterColumnGauge = 70,

        /// <summary>
        /// {0} <value>ft head(g)</value>
        /// </summary>
        [Measurement("ft head(g)", 2.308966033, -2.308966033 * 14.69594878)]
        FeetHeadGauge = 80,

        /// <summary>
        /// {0} <value>Torr(g)</value>
        /// </summary>
        [Measurement("Torr(g)", 51.71493257, -760d)]
        TorrGauge = 90,

        /// <summary>
        /// {0} <value>mmHg(a)</value>
        /// </summary>
        [Measurement("mmHg(a)", 51.71493257)]
        MilimeterOfMercuryAbsolute = 11,

        /// <summary>
        /// {0} <value>mbar(a)</value>
        /// </summary>
        [Measurement("mbar(a)", 68.94757293)]
        MilliBarAbsolute = 12,

        /// <summary>
        /// {0} <value>mmH₂O(a)</value>
        /// </summary>
        [Measurement("mmH₂O(a)", 703.0695796)]
        MilliMetersOfWaterColumnAbsolute = 13,

        /// <summary>
        /// {0} <value>mmHg(g)</value>
        /// </summary>
        [Measurement("mmHg(g)", 51.71493257, -760d)]
        MilimeterOfMercuryGauge = 110,

        /// <summary>
        /// {0} <value>mbar(g)</value>
        /// </summary>
        [Measurement("mbar(g)", 68.94757293, -1013.25)]
        MilliBarGauge = 120,

        /// <summary>
        /// {0} <value>mmH₂O(g)</value>
        /// </summary>
        [Measurement("mmH₂O(g)", 703.0695796, -703.0695796 * 14.69594878)]
        MilliMetersOfWaterColumnGauge = 130,
    }
}
