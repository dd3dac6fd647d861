using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents thermal conductivity. Conversion factors come from the [Measurement] attributes of ThermalConductivityType.
    /// </summary>
    [DataContract]
    public class ThermalConductivity : Measurement<ThermalConductivityType, ThermalConductivity>
    {
        public ThermalConductivity()
            : base(ThermalConductivityType.W_MK)
        {
        }

        public ThermalConductivity(ThermalConductivityType measurementType)
            : base(measurementType)
        {
        }

        public ThermalConductivity(ThermalConductivityType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
