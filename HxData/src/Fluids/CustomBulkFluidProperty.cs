using System.Runtime.Serialization;
using Measurements;

namespace Fluids
{
    /// <summary>
    /// One row of a custom fluid's two-phase table: the enthalpy and the heat load at a
    /// temperature and vapour quality.
    /// </summary>
    [DataContract]
    public class CustomBulkFluidProperty
    {
        [DataMember]
        public Temperature Temperature { get; set; }

        [DataMember]
        public LatentHeat Enthalpy { get; set; }

        [DataMember]
        public double MassVaporQuality { get; set; }

        [DataMember]
        public double MolarVaporQuality { get; set; }

        [DataMember]
        public HeatUnit Heatload { get; set; }
    }
}
