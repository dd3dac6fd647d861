/*
 * Models pressure with units in absolute and gauge pairs. GetConversionFactor returns a factor
 * relative to psi plus a flag that marks absolute units. The Convert override scales by the ratio
 * of factors, then shifts by one standard atmosphere when converting between absolute and gauge.
 * The open marker is -9999 instead of the base 0.0.
 */
using System.Runtime.Serialization;

namespace Measurements
{
    [DataContract]
    public class Pressure : Measurement<PressureType, Pressure>
    {
        /// <summary>
        /// Marks a missing reading. The constructors without a value start here, and
        /// GetOpenValueFast returns it so IsValueOpen detects it.
        /// </summary>
        public const double OpenValue = -9999;

        /// <summary>
        /// The parameterless constructor satisfies the base class's new() constraint and
        /// MeasurementConstructor&lt;C&gt;.
        /// </summary>
        public Pressure() : base(PressureType.PascalsAbsolute, OpenValue)
        {
        }

        public Pressure(PressureType measurementType) : base(measurementType, OpenValue)
        {
        }

        public Pressure(PressureType measurementType, double value) : base(measurementType, value)
        {
        }

        public override bool EnumEquals(PressureType measurement1, PressureType measurement2)
        {
            return measurement1 == measurement2;
        }

        /// <summary>
        /// Factors are multiples of psi, with psi at 1.0. Each absolute and gauge pair shares one
        /// factor and differs only in the flag. Unlisted units fall to the inherited
        /// single-argument lookup and are reported as gauge.
        /// </summary>
        public double GetConversionFactor(PressureType measurementType, out bool isAbsolute)
        {
            isAbsolute = false;
            switch (measurementType)
            {
                case PressureType.PoundPerSquareInchAbsolute:
                    isAbsolute = true;
                    return 1.0;
                case PressureType.PoundPerSquareInchGauge:
                    return 1.0;

                case PressureType.BarAbsolute:
                    isAbsolute = true;
                    return 0.06894757293;

                case PressureType.BarGauge:
                    return 0.06894757293;

                case PressureType.KilopascalsAbsolute:
                    isAbsolute = true;
                    return 6.894757293;
                case PressureType.KilopascalsGauge:
                    return 6.894757293;
                case PressureType.PascalsAbsolute:
                    isAbsolute = true;
                    return 6894.757293;
                case PressureType.PascalsGauge:
                    return 6894.757293;

                case PressureType.KilogramsPerSquareCentimeterAbsolute:
                    isAbsolute = true;
                    return 0.07030695796;
                case PressureType.KilogramsPerSquareCentimeterGauge:
                    return 0.07030695796;
                case PressureType.MegapascalsAbsolute:
                    isAbsolute = true;
                    return 0.006894757293;
                case PressureType.MegapascalsGauge:
                    return 0.006894757293;
                case PressureType.MetersOfWaterColumnAbsolute:
                    isAbsolute = true;
                    return 0.7030695796;
                case PressureType.MetersOfWaterColumnGauge:
                    return 0.7030695796;
                case PressureType.FeetHeadAbsolute:
                    isAbsolute = true;
                    return 2.308966033;
                case PressureType.FeetHeadGauge:
                    return 2.308966033;
                case PressureType.TorrAbsolute:
                // Torr and millimeters of mercury share one factor, so they convert between each
                // other at a ratio of 1.
                case PressureType.MilimeterOfMercuryAbsolute:
                    isAbsolute = true;
                    return 51.71493257;
                case PressureType.TorrGauge:
                case PressureType.MilimeterOfMercuryGauge:
                    return 51.71493257;
                case PressureType.MilliBarAbsolute:
                    isAbsolute = true;
                    return 68.94757293;
                case PressureType.MilliBarGauge:
                    return 68.94757293;
                case PressureType.MilliMetersOfWaterColumnAbsolute:
                    isAbsolute = true;
                    return 703.0695796;
                case PressureType.MilliMetersOfWaterColumnGauge:
                    return 703.0695796;

                default:
                    return GetConversionFactor(measurementType);
            }
        }

        public override double Convert(PressureType toMeasurementUOM, double value)
        {
            // When the units match, the input is returned unchanged.
            if (!EnumEquals(toMeasurementUOM, MeasurementUOM))
            {
                bool isToAbsolute;
                double conversion = GetConversionFactor(toMeasurementUOM, out isToAbsolute);

                bool isFromAbsolute;
                double toConversion = GetConversionFactor(MeasurementUOM, out isFromAbsolute);
                // The ratio is target factor over source factor, the same rule as the base
                // Convert.
                double thisConversion = conversion / toConversion;

                double convertedValue = thisConversion * value;
                // Absolute minus gauge is one atmosphere, 1.01325 bar; dividing the target factor
                // by the bar factor expresses that in the target unit. Example: 10 psig to psia
                // scales by 1.0 / 1.0, then adds 1.0 / 0.06894757293 × 1.01325 ≈ 14.696, giving
                // about 24.696 psia. Converting absolute to gauge subtracts the same offset.
                if (isFromAbsolute != isToAbsolute)
                {
                    bool isBarAbsolute;
                    double thisOffset = GetConversionFactor(PressureType.BarAbsolute, out isBarAbsolute);
                    thisOffset = (conversion / thisOffset) * 1.01325;

                    if (isFromAbsolute) convertedValue -= thisOffset;
                    else convertedValue += thisOffset;
                }
                return convertedValue;
            }
            return value;
        }

        protected override double GetOpenValueFast()
        {
            return OpenValue;
        }

        /// <summary>
        /// The database unit comes in both flavors; both are pascals and differ only in absolute
        /// versus gauge.
        /// </summary>
        public static PressureType DatabaseUOMAbsolute
        {
            get
            {
                return PressureType.PascalsAbsolute;
            }
        }

        public static PressureType DatabaseUOMGauge
        {
            get
            {
                return PressureType.PascalsGauge;
            }
        }
    }
}
