/*
 * Holds a density value tagged with a DensityType unit and supplies the per-unit factors the
 * Measurement base uses for conversion. It also converts between density and specific gravity
 * through pounds per cubic foot.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Measurements
{
    [DataContract]
    public class Density : Measurement<DensityType, Density>
    {
        /// <summary>
        /// Water density in pounds per cubic foot, used as the specific-gravity reference: specific
        /// gravity 1 maps to 62.245431 lb/ft3.
        /// </summary>
        public const double H20_POUNDS_PER_CUBIC_FOOT = 62.245431;

        #region Constructors

        public Density()
                : base(DensityType.KG_MT3, 0)
        { 
        }

        public Density(DensityType measurementType)
                : base(measurementType, 0)
        {
        }

        public Density(DensityType measurementType, double value)
                : base(measurementType, value)
        { 
        }

        #endregion

        #region INumber Overrides

        public override bool EnumEquals(DensityType measurement1, DensityType measurement2)
        {
            return measurement1 == measurement2;
        }

        /// <summary>
        /// Factors are per one gram per cubic centimetre, which is why GR_CM3 is 1. One g/cm3
        /// equals 1000 kg/m3, about 8.345 lb/gal and 62.428 lb/ft3. Any other DensityType throws
        /// NotImplementedException.
        /// </summary>
        public override double GetConversionFactor(DensityType measurementType)
        {
            switch (measurementType)
            {
                case DensityType.GR_CM3:
                    return 1;
                case DensityType.KG_MT3:
                    return 1000;
                case DensityType.LB_GAL:
                    return 8.345404452;
                case DensityType.LB_FT3:
                    return 62.42796058;
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Converts to lb/ft3 first so the value is in the same unit as the water constant. For
        /// example, 124.490862 lb/ft3 divided by 62.245431 gives 2.
        /// </summary>
        public static double ConvertFromDensityToSecificGravity(Density density)
        {
            return density.Convert(DensityType.LB_FT3) / H20_POUNDS_PER_CUBIC_FOOT;
        }

        public static Density ConvertFromSecificGravityToDensity(double specificGravity)
        {
            return new Density(DensityType.LB_FT3, specificGravity * H20_POUNDS_PER_CUBIC_FOOT);
        }
        #endregion
    }
}
