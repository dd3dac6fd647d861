// Stand-in for the Ralriro pure-fluid property library (not available): its catalogue holds liquid
// water and steam, with properties from WaterProperties. Steam condenses at the saturation
// temperature of its operating pressure.
using System.Collections.Generic;
using Measurements;

namespace Fluids
{
    public class RalriroFluid : Fluid
    {
        /// <summary>As a saved input is read: its number tells the fluid.</summary>
        private RalriroFluid()
        {
        }

        private RalriroFluid(string name, int number, bool isSteam)
        {
            Name = name;
            FluidNumber = number;
            IsSinglePhase = !isSteam;
            IsTwoPhase = isSteam;
            CeFluidGroup = CeFluidGroup.NonDangerousMedia;
        }

        /// <summary>The catalogue: water (1) and steam (5).</summary>
        public static List<RalriroFluid> GetFluids()
        {
            return new List<RalriroFluid> { new RalriroFluid("Water", 1, false), new RalriroFluid("Steam", 5, true) };
        }

        public override Tier Package
        {
            get { return Tier.Ralriro; }
        }

        public override bool IsFluidHackSteam
        {
            get { return FluidNumber == 5; }
        }

        public override Fluid Clone()
        {
            RalriroFluid clone = (RalriroFluid)MemberwiseClone();
            clone.OperatingPressure = OperatingPressure == null ? null : OperatingPressure.Clone();
            return clone;
        }

        private double Pascals
        {
            get { return OperatingPressure == null || OperatingPressure.IsValueOpen ? 101325d : OperatingPressure.Convert(PressureType.PascalsAbsolute); }
        }

        private double SaturationCelsius
        {
            get { return WaterProperties.SaturationTemperature(Pascals); }
        }

        public override Temperature GetMinTemp()
        {
            return new Temperature(TemperatureType.Celsius, IsFluidHackSteam ? SaturationCelsius : 0d);
        }

        public override Temperature GetMaxTemp()
        {
            return new Temperature(TemperatureType.Celsius, IsFluidHackSteam ? 370d : 200d);
        }

        public override Temperature MinPhaseChangeTemp
        {
            get { return IsFluidHackSteam ? new Temperature(TemperatureType.Celsius, SaturationCelsius) : new Temperature(); }
        }

        public override Temperature MaxPhaseChangeTemp
        {
            get { return MinPhaseChangeTemp; }
        }

        public override Temperature GetBubTemperature(Pressure pressure)
        {
            return new Temperature(TemperatureType.Celsius, WaterProperties.SaturationTemperature(pressure.Convert(PressureType.PascalsAbsolute)));
        }

        public override Temperature GetDewTemperature(Pressure pressure)
        {
            return GetBubTemperature(pressure);
        }

        public override Pressure GetDewPressure(Temperature temp)
        {
            return new Pressure(PressureType.PascalsAbsolute, WaterProperties.SaturationPressure(temp.Convert(TemperatureType.Celsius)));
        }

        public override LatentHeat GetLatentHeat(Temperature temp)
        {
            double t = IsFluidHackSteam ? SaturationCelsius : temp.Convert(TemperatureType.Celsius);
            return new LatentHeat(LatentHeatType.KJ_KG, WaterProperties.LatentHeat(t));
        }

        internal override void GetDensity(Temperature temp, VaporFraction vaporQual, out Density liquid, out Density vapor)
        {
            double t = temp.Convert(TemperatureType.Celsius);
            liquid = new Density(DensityType.KG_MT3, WaterProperties.LiquidDensity(t));
            vapor = new Density(DensityType.KG_MT3, WaterProperties.VaporDensity(t, Pascals));
        }

        internal override void GetSpecificHeat(Temperature temp, VaporFraction vaporQual, out IHeat liquid, out IHeat vapor)
        {
            double t = temp.Convert(TemperatureType.Celsius);
            liquid = new SpecificHeat(SpecificHeatType.KJ_KGK, WaterProperties.LiquidSpecificHeat(t));
            vapor = new SpecificHeat(SpecificHeatType.KJ_KGK, WaterProperties.VaporSpecificHeat(t));
        }

        internal override void GetThermalConductivity(Temperature temp, VaporFraction vaporQual, out ThermalConductivity liquid, out ThermalConductivity vapor)
        {
            double t = temp.Convert(TemperatureType.Celsius);
            liquid = new ThermalConductivity(ThermalConductivityType.W_MK, WaterProperties.LiquidConductivity(t));
            vapor = new ThermalConductivity(ThermalConductivityType.W_MK, WaterProperties.VaporConductivity(t));
        }

        internal override void GetViscosity(Temperature temp, VaporFraction vaporQual, out Viscosity liquid, out Viscosity vapor)
        {
            double t = temp.Convert(TemperatureType.Celsius);
            liquid = new Viscosity(ViscosityType.CPS, WaterProperties.LiquidViscosity(t));
            vapor = new Viscosity(ViscosityType.CPS, WaterProperties.VaporViscosity(t));
        }
    }
}
