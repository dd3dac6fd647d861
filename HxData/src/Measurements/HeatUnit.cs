using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents heat duty (power). Conversion factors come from the [Measurement] attributes of HeatUnitType.
    /// </summary>
    [DataContract]
    public class HeatUnit : Measurement<HeatUnitType, HeatUnit>
    {
        public HeatUnit()
            : base(HeatUnitType.Watts)
        {
        }

        public HeatUnit(HeatUnitType measurementType)
            : base(measurementType)
        {
        }

        public HeatUnit(HeatUnitType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
