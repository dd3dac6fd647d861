/*
 * Represents an energy amount tied to an EnergyType unit and supplies the per-unit factors that
 * the Measurement base class converts with.
 */
using System.Runtime.Serialization;


namespace Measurements {
    [DataContract]
    public class Energy : Measurement<EnergyType, Energy> {
        #region Constructors

        /// <summary>
        /// Defaults to zero joules by chaining to the two-argument constructor.
        /// </summary>
        public Energy() :
            this(EnergyType.JOU, 0) {
        }


        public Energy(EnergyType measurementType) :
            base(measurementType, 0) {
        }


        public Energy(EnergyType measurementType, double value) :
            base(measurementType, value) {
        }

        #endregion

        #region Methods

        public override bool EnumEquals(EnergyType measurement1, EnergyType measurement2) {
            return measurement1 == measurement2;
        }

        /// <summary>
        /// Each factor is the amount of that unit equal to one BTU, so BTU is 1 and JOU is
        /// 1055.055853. KJOU and KCAL are the JOU and CAL factors divided by 1000, and an unlisted
        /// unit throws NotImplementedException.
        /// </summary>
        public override double GetConversionFactor(EnergyType measurementType) {
            switch (measurementType) {
                case EnergyType.BTU:
                    return 1d;

                case EnergyType.JOU:
                    return 1055.055853d;


                case EnergyType.KJOU:
                    return 1.055055853d;


                case EnergyType.CAL:
                    return 251.9957611d;


                case EnergyType.KCAL:
                    return 0.2519957611;

                default:
                    throw new System.NotImplementedException();
            }
        }

        #endregion
    }
}
