using System;
using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents area. Conversion factors come from the [Measurement] attributes of AreaType.
    /// </summary>
    [DataContract]
    public class Area : Measurement<AreaType, Area>
    {
        public Area()
            : base(AreaType.MeterSqrd)
        {
        }

        public Area(AreaType measurementType)
            : base(measurementType)
        {
        }

        public Area(AreaType measurementType, double value)
            : base(measurementType, value)
        {
        }
    
        /// <summary>
        /// Area of a circle of the given diameter, in square metres.
        /// </summary>
        public static Area CalculateArea(Length diameter)
        {
            double d = diameter.Convert(LengthType.Meter);
            return new Area(AreaType.MeterSqrd, Math.PI * d * d / 4d);
        }
    }
}
