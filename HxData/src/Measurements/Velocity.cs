using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents velocity. Conversion factors come from the [Measurement] attributes of VelocityType.
    /// </summary>
    [DataContract]
    public class Velocity : Measurement<VelocityType, Velocity>
    {
        public Velocity()
            : base(VelocityType.MeterPerSec)
        {
        }

        public Velocity(VelocityType measurementType)
            : base(measurementType)
        {
        }

        public Velocity(VelocityType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
