using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents latent heat. Conversion factors come from the [Measurement] attributes of LatentHeatType.
    /// </summary>
    [DataContract]
    public class LatentHeat : Measurement<LatentHeatType, LatentHeat>
    {
        public LatentHeat()
            : base(LatentHeatType.J_KG)
        {
        }

        public LatentHeat(LatentHeatType measurementType)
            : base(measurementType)
        {
        }

        public LatentHeat(LatentHeatType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
