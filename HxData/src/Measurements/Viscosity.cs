using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents dynamic viscosity. Conversion factors come from the [Measurement] attributes of ViscosityType.
    /// </summary>
    [DataContract]
    public class Viscosity : Measurement<ViscosityType, Viscosity>
    {
        public Viscosity()
            : base(ViscosityType.PAS)
        {
        }

        public Viscosity(ViscosityType measurementType)
            : base(measurementType)
        {
        }

        public Viscosity(ViscosityType measurementType, double value)
            : base(measurementType, value)
        {
        }
    }
}
