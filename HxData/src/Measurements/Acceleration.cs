using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents acceleration. Conversion factors come from the [Measurement] attributes of AccelerationType.
    /// </summary>
    [DataContract]
    public class Acceleration : Measurement<AccelerationType, Acceleration>
    {
        public Acceleration()
            : base(AccelerationType.FeetPerSqrSec)
        {
        }

        public Acceleration(AccelerationType measurementType)
            : base(measurementType)
        {
        }

        public Acceleration(AccelerationType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
