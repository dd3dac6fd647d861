/*
 * Models specific heat with its own factor table, relative to BT_LBF at 1.0; conversion,
 * comparison and arithmetic come from the generic base.
 */
using System;
using System.Runtime.Serialization;

namespace Measurements
{
    [DataContract]
    public class SpecificHeat : Measurement<SpecificHeatType, SpecificHeat>, IHeat, IMeasurement
    {
        /// <summary>
        /// The default value 0.0 equals the inherited open marker, so new instances count as open
        /// and Convert returns them unscaled.
        /// </summary>
        public SpecificHeat() : base(SpecificHeatType.J_KGK, 0.0)
        {
        }

        public SpecificHeat(SpecificHeatType measurementType) : base(measurementType, 0.0)
        {
        }

        public SpecificHeat(SpecificHeatType measurementType, double value) : base(measurementType, value)
        {
        }

        public bool IsSpecificHeat
        {
            get { return true; }
        }

        public override bool EnumEquals(SpecificHeatType measurement1, SpecificHeatType measurement2)
        {
            return measurement1 == measurement2;
        }

        /// <summary>
        /// Units that share a factor convert at a ratio of 1; any unlisted unit throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override double GetConversionFactor(SpecificHeatType measurementType)
        {
            switch (measurementType)
            {
                case SpecificHeatType.BT_LBF:
                case SpecificHeatType.KC_KGC:
                case SpecificHeatType.KC_KGK:
                    return 1.0;
                case SpecificHeatType.KJ_KGC:
                case SpecificHeatType.KJ_KGK:
                    return 4.1868;
                case SpecificHeatType.J_KGK:
                    return 4186.8;
            }
            throw new ArgumentOutOfRangeException("measurementType");
        }
    }
}
