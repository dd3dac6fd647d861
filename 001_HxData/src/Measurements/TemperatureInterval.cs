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
    }
}
