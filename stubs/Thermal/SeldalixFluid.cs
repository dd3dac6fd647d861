// Stand-in for the Seldalix heat-transfer-fluid library (not available): its catalogue holds water
// as a liquid (fluid 1555, the design fluid the sizing screens look up), with properties from
// WaterProperties.
using System.Collections.Generic;
using Measurements;

namespace Fluids
{
    public class SeldalixFluid : Fluid
    {
        /// <summary>As a saved input is read: its number tells the fluid.</summary>
        private SeldalixFluid()
        {
        }

        private SeldalixFluid(string name, int number, SeldalixFluidCategory category)
        {
            Name = name;
            FluidNumber = number;
            Category = category;
            IsSinglePhase = true;
            CeFluidGroup = CeFluidGroup.NonDangerousMedia;
        }

        public SeldalixFluidCategory Category { get; set; }

        public static List<SeldalixFluid> GetFluids()
        {
            return new List<SeldalixFluid> { new SeldalixFluid("Water", 1555, SeldalixFluidCategory.LIQ) };
        }

        public override Tier Package
        {
            get { return Tier.Seldalix; }
        }

        public override Fluid Clone()
        {
            return (SeldalixFluid)MemberwiseClone();
        }

        public override Temperature GetMinTemp()
        {
            return new Temperature(TemperatureType.Celsius, 0d);
        }

        public override Temperature GetMaxTemp()
        {
            return new Temperature(TemperatureType.Celsius, 200d);
        }

        internal override void GetDensity(Temperature temp, VaporFraction vaporQual, out Density liquid, out Density vapor)
        {
            liquid = vapor = new Density(DensityType.KG_MT3, WaterProperties.LiquidDensity(temp.Convert(TemperatureType.Celsius)));
        }

        internal override void GetSpecificHeat(Temperature temp, VaporFraction vaporQual, out IHeat liquid, out IHeat vapor)
        {
            liquid = vapor = new SpecificHeat(SpecificHeatType.KJ_KGK, WaterProperties.LiquidSpecificHeat(temp.Convert(TemperatureType.Celsius)));
        }

        internal override void GetThermalConductivity(Temperature temp, VaporFraction vaporQual, out ThermalConductivity liquid, out ThermalConductivity vapor)
        {
            liquid = vapor = new ThermalConductivity(ThermalConductivityType.W_MK, WaterProperties.LiquidConductivity(temp.Convert(TemperatureType.Celsius)));
        }

        internal override void GetViscosity(Temperature temp, VaporFraction vaporQual, out Viscosity liquid, out Viscosity vapor)
        {
            liquid = vapor = new Viscosity(ViscosityType.CPS, WaterProperties.LiquidViscosity(temp.Convert(TemperatureType.Celsius)));
        }
    }
}
