using System.Collections.Generic;
using Common;
using Fluids;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class SegmentTests
    {
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        [Fact]
        public void HeatUnitsOfASinglePhaseExchangerSolveTheMissingOutlet()
        {
            // Counter-current water/water: hot 1 kg/s from 80 °C, cold 2 kg/s from 20 to 40 °C. With
            // no phase boundary the exchanger is one path; its balance gives the hot outlet (40 °C)
            // and the path's duty.
            CustomFluid water = HeatBalanceTests.Water();
            HeatExchangerModel model = new HeatExchangerModel();
            model.Fluids = new Fluid[] { water, water };
            model.FlowDirection = FlowDirectionFluid.CounterCurrent;
            // The hot outlet is left unset for the balance to solve.
            model.TemperatureStates = new[] { new InOut<Temperature>(C(80), new Temperature()), new InOut<Temperature>(C(20), C(40)) };
            model.VaporQualities = new[] { new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()), new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()) };
            // The flags follow which temperatures are given: every one except the hot outlet.
            model.FlagStates = new[] { new InOut<bool>(true, false), new InOut<bool>(true, true) };
            model.FlagOverrides = new[] { new InOut<bool>(false, false), new InOut<bool>(false, false) };
            model.StreamMassFlows = new[] { new MassFlow(MassFlowType.KiloGramsPerSec, 1), new MassFlow(MassFlowType.KiloGramsPerSec, 2) };

            // BuildHeatUnits writes the solved outlet back into model.TemperatureStates.
            List<ProcessState> units = ExchangerSegment2.BuildHeatUnits(model);

            Assert.Single(units);
            // The cold side takes 2 × 4.18 × 20 = 167.2 kW. At 1 kg/s the hot side drops 167.2 /
            // 4.18 = 40 K, to 40 °C.
            Assert.Equal(40, model.TemperatureStates[0].Outlet.Convert(TemperatureType.Celsius), 1);
            // The single path carries the whole 167.2 kW duty.
            Assert.Equal(2 * 4.18 * 20, units[0].Input.HeatUnit.Convert(HeatUnitType.KiloWatts), 0);
            Assert.NotEmpty(units[0].Passes);
        }
    }
}
