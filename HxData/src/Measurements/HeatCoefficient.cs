using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents a heat transfer coefficient. Conversion factors come from the [Measurement] attributes of HeatCoefficientType.
    /// </summary>
    [DataContract]
    public class HeatCoefficient : Measurement<HeatCoefficientType, HeatCoefficient>
    {
        public HeatCoefficient()
            : base(HeatCoefficientType.WATTS_M2K)
        {
        }

        public HeatCoefficient(HeatCoefficientType measurementType)
            : base(measurementType)
        {
        }

        public HeatCoefficient(HeatCoefficientType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
