/*
 * Represents a density as a value paired with a DensityType unit. It supplies the per-unit factors
 * the Measurement base class converts with, and it translates between density and specific
 * gravity. Specific gravity is worked out in pounds per cubic foot, against a fixed water density.
 */
namespace Measurements {
    #region Usings

    using System;
    using System.Runtime.Serialization;

    #endregion

    [DataContract]
    public class Density : Measurement<DensityType, Density> {
        #region Constants

        /// <summary>
        /// Water density in lb/ft³, shared by both specific-gravity methods so that each one
        /// reverses the arithmetic of the other.
        /// </summary>
        public const double H20_POUNDS_PER_CUBIC_FOOT = 62.245431d;

        #endregion

        #region Constructors

        public Density() :
            base(DensityType.KG_MT3, 0) {
        }


        public Density(DensityType measurementType) :
            base(measurementType, 0) {
        }


        public Density(DensityType measurementType, double value) :
            base(measurementType, value) {
        }

        #endregion

        #region Methods

        public override bool EnumEquals(DensityType measurement1, DensityType measurement2) {
            return measurement1 == measurement2;
        }

        /// <summary>
        /// Each factor is the amount of that unit equal to 1 g/cm³, so GR_CM3 is 1 and KG_MT3 is
        /// 1000; an unlisted unit throws NotImplementedException.
        /// </summary>
        public override double GetConversionFactor(DensityType measurementType) {
            switch (measurementType) {
                case DensityType.GR_CM3:
                    return 1d;

                case DensityType.KG_MT3:
                    return 1000d;

                case DensityType.LB_GAL:
                    return 8.345404452d;


                case DensityType.LB_FT3:
                    return 62.42796058;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// For example, 124.490862 lb/ft³ divided by 62.245431 gives a specific gravity of 2.
        /// </summary>
        public static double ConvertFromDensityToSecificGravity(Density density) {
            return density.Convert(DensityType.LB_FT3) / H20_POUNDS_PER_CUBIC_FOOT;
        }

        public static Density ConvertFromSecificGravityToDensity(double specificGravity) {
            return new Density(DensityType.LB_FT3, specificGravity * Density.H20_POUNDS_PER_CUBIC_FOOT);
        }

        #endregion
    }
}
