using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents a vapor fraction (quality), by mass or by mole. Mass and molar fractions of one
    /// fluid are related through its molar masses, so converting between them needs the fluid.
    /// </summary>
    [DataContract]
    public class VaporFraction : Measurement<VaporFractionType, VaporFraction>
    {
        public VaporFraction()
            : base(VaporFractionType.Mass)
        {
        }

        public VaporFraction(VaporFractionType measurementType)
            : base(measurementType)
        {
        }

        public VaporFraction(VaporFractionType measurementType, double value)
            : base(measurementType, value)
        {
        }

        protected override double GetOpenValueFast()
        {
            return GetOpenValue();
        }

        /// <summary>
        /// This fraction in toMeasurementUOM, converted between mass and mole basis by the fluid.
        /// </summary>
        public double Convert(VaporFractionType toMeasurementUOM, IVaporFractionConverter converter)
        {
            if (IsValueOpen || toMeasurementUOM == MeasurementUOM) return Value;
            if (toMeasurementUOM == VaporFractionType.Mass) return converter.CalculateMassVaporFraction(Value);
            return converter.CalculateMolarVaporFraction(Value);
        }
    }
}
