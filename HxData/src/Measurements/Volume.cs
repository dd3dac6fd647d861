using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents volume. Conversion factors come from the [Measurement] attributes of VolumeType.
    /// </summary>
    [DataContract]
    public class Volume : Measurement<VolumeType, Volume>
    {
        public Volume()
            : base(VolumeType.CubicMeters)
        {
        }

        public Volume(VolumeType measurementType)
            : base(measurementType)
        {
        }

        public Volume(VolumeType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
