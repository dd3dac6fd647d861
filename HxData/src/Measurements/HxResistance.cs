using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents a fouling resistance. Conversion factors come from the [Measurement] attributes of HxResistanceType.
    /// </summary>
    [DataContract]
    public class HxResistance : Measurement<HxResistanceType, HxResistance>
    {
        public HxResistance()
            : base(HxResistanceType.M2K_WATTS)
        {
        }

        public HxResistance(HxResistanceType measurementType)
            : base(measurementType)
        {
        }

        public HxResistance(HxResistanceType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
