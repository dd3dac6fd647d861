using Fluids;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class HeatBalanceTests
    {
        /// <summary>A water-like liquid with constant properties from 0 to 200 °C.</summary>
        internal static CustomFluid Water()
        {
            // Three equal rows give constant properties, so every balance below has an exact
            // closed form.
            CustomFluid fluid = new CustomFluid { Name = "Test water" };
            foreach (double t in new[] { 0d, 100d, 200d })
                fluid.LiquidProperties.Add(new CustomFluidProperty(new Temperature(TemperatureType.Celsius, t), new Density(DensityType.KG_MT3, 1000),
                    new SpecificHeat(SpecificHeatType.KJ_KGK, 4.18), new ThermalConductivity(ThermalConductivityType.W_MK, 0.6), new Viscosity(ViscosityType.CPS, 1)));
            return fluid;
        }

        [Fact]
        public void OutletTemperatureDutyAndFlowAgree()
        {
            CustomFluid water = Water();
            Temperature inlet = new Temperature(TemperatureType.Celsius, 20);
            MassFlow flow = new MassFlow(MassFlowType.KiloGramsPerSec, 2);
            HeatUnit duty = new HeatUnit(HeatUnitType.KiloWatts, 100);

            // A cold fluid gaining 100 kW at 2 kg/s with cp 4.18 warms by 100 / (2 × 4.18) = 11.96 °C.
            Temperature outlet = HeatBalanceCalculator.CalculateOutletTemperature(water, inlet, duty, flow, false, false);
            Assert.Equal(20 + 100 / (2 * 4.18), outlet.Convert(TemperatureType.Celsius), 2);

            // A hot fluid giving up the same duty cools by as much.
            Temperature cooled = HeatBalanceCalculator.CalculateOutletTemperature(water, inlet, duty, flow, true, false);
            Assert.Equal(20 - 100 / (2 * 4.18), cooled.Convert(TemperatureType.Celsius), 2);

            // Duty and flow are computed back from the outlet and must return the 100 kW and 2
            // kg/s given.
            Assert.Equal(100, HeatBalanceCalculator.CalculateHeatDuty(water, flow, inlet, outlet).Convert(HeatUnitType.KiloWatts), 1);
            // CalculateMassFlow is cast to MassFlow before converting.
            Assert.Equal(2, ((MassFlow)HeatBalanceCalculator.CalculateMassFlow(water, duty, inlet, outlet)).Convert(MassFlowType.KiloGramsPerSec), 2);
        }
    }
}
