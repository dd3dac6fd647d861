using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents a temperature difference. Conversion factors come from the [Measurement] attributes of TemperatureIntervalType.
    /// </summary>
    [DataContract]
    public class TemperatureInterval : Measurement<TemperatureIntervalType, TemperatureInterval>
    {
        public TemperatureInterval()
            : base(TemperatureIntervalType.Kelvin)
        {
        }

        public TemperatureInterval(TemperatureIntervalType measurementType)
            : base(measurementType)
        {
        }

        public TemperatureInterval(TemperatureIntervalType measurementType, double value)
            : base(measurementType, value)
        {
        }

        /// <summary>
        /// Unit systems name temperature scales; a difference takes the interval unit of that scale.
        /// </summary>
        public static TemperatureIntervalType ToIntervalType(TemperatureType scale)
        {
            return (TemperatureIntervalType)(int)scale;
        }

        public TemperatureInterval(TemperatureType scale)
            : this(ToIntervalType(scale))
        {
        }

        public double Convert(TemperatureType scale)
        {
            return Convert(ToIntervalType(scale));
        }

        public static string ToString(TemperatureType scale)
        {
            return ToString(ToIntervalType(scale));
        }
    }
}
