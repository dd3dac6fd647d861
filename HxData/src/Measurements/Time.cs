using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents time. Conversion factors come from the [Measurement] attributes of TimeType.
    /// </summary>
    [DataContract]
    public class Time : Measurement<TimeType, Time>
    {
        public Time()
            : base(TimeType.Second)
        {
        }

        public Time(TimeType measurementType)
            : base(measurementType)
        {
        }

        public Time(TimeType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
