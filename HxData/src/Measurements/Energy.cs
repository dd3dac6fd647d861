/*
 * Holds an energy value tagged with an EnergyType unit and supplies the per-unit factors the
 * Measurement base uses for conversion. A parameterless instance is zero joules.
 */
using System;
using System.Runtime.Serialization;

namespace Measurements
{
    [DataContract]
    public class Energy : Measurement<EnergyType, Energy>
    {
        #region Constructors

        public Energy()
                : this(EnergyType.JOU, 0)
        { 
        }

        public Energy(EnergyType measurementType)
                : base(measurementType, 0)
        {
        }

        public Energy(EnergyType measurementType, double value)
                : base(measurementType, value)
        { 
        }

        #endregion

        #region INumber Overrides

        public override bool EnumEquals(EnergyType measurement1, EnergyType measurement2)
        {
            return measurement1 == measurement2;
        }

        /// <summary>
        /// Factors are per one British thermal unit, hence BTU is 1. One BTU is about 1055.06 J,
        /// 1.055 kJ, 252.0 cal and 0.252 kcal. Any EnergyType not listed throws
        /// NotImplementedException.
        /// </summary>
        public override double GetConversionFactor(EnergyType measurementType)
        {
            switch (measurementType)
            {
                case EnergyType.BTU:
                    return 1;
                case EnergyType.JOU:
                    return 1055.055853;
                case EnergyType.KJOU:
                    return 1.055055853;
                case EnergyType.CAL:
                    return 251.9957611;
                case EnergyType.KCAL:
                    return 0.2519957611;
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion
    }
}
