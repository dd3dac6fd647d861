using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents latent heat. Conversion factors come from the [Measurement] attributes of LatentHeatType.
    /// </summary>
    [DataContract]
    public class LatentHeat : Measurement<LatentHeatType, LatentHeat>
    {
        public LatentHeat()
            : base(LatentHeatType.J_KG)
        {
        }

        public LatentHeat(LatentHeatType measurementType)
            : base(measurementType)
        {
        }

        public LatentHeat(LatentHeatType measurementType, double value)
            : base(measurementType, value)
        {
        }

        /// <summary>
        /// Unit systems name a specific heat unit; latent heat is shown in the energy-per-mass unit
        /// of the same system.
        /// </summary>
        public static LatentHeatType ToLatentHeatType(SpecificHeatType specificHeat)
        {
            switch (specificHeat)
            {
                case SpecificHeatType.BT_LBF:
                    return LatentHeatType.BT_LB;
                case SpecificHeatType.KC_KGK:
                case SpecificHeatType.KC_KGC:
                    return LatentHeatType.KC_KG;
                case SpecificHeatType.J_KGK:
                    return LatentHeatType.J_KG;
                default:
                    return LatentHeatType.KJ_KG;
            }
        }

        public LatentHeat(SpecificHeatType specificHeat)
            : this(ToLatentHeatType(specificHeat))
        {
        }

        public double Convert(SpecificHeatType specificHeat)
        {
            return Convert(ToLatentHeatType(specificHeat));
        }

        public static string ToString(SpecificHeatType specificHeat)
        {
            return ToString(ToLatentHeatType(specificHeat));
        }
    }
}
