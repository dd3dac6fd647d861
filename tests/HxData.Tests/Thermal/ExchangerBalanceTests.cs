using Common;
using Fluids;
using HeatBalance.Exceptions;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class ExchangerBalanceTests
    {
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        private static void Solve(IFluid hot, IFluid cold, ref IFlow flow1, ref Temperature t1, ref Temperature t2, ref IFlow flow2,
            ref Temperature t3, ref Temperature t4, ref HeatUnit duty, RunType runType, out HeatExchangerSide hotSide)
        {
            VaporFraction v1 = new VaporFraction(), v2 = new VaporFraction(), v3 = new VaporFraction(), v4 = new VaporFraction();
            HeatExchangerBalance.SolveExchanger(hot, cold, ref v1, ref v2, ref flow1, ref t1, ref t2, ref v3, ref v4, ref flow2, ref t3, ref t4,
                ref duty, out hotSide, FlowDirectionFluid.CounterCurrent, runType);
        }

        [Fact]
        public void RatingFillsTheMissingOutletAndTheDuty()
        {
            // Hot water 1 kg/s from 80 °C, cold water 2 kg/s from 20 to 40 °C, equal specific heats:
            // the duty is 2 × 4.18 × 20 kW and the hot side leaves at 80 − 2 × 20 = 40 °C.
            CustomFluid water = HeatBalanceTests.Water();
            IFlow hotFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 1), coldFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 2);
            Temperature t1 = C(80), t2 = new Temperature(), t3 = C(20), t4 = C(40);
            HeatUnit duty = new HeatUnit();
            HeatExchangerSide hotSide;
            Solve(water, water, ref hotFlow, ref t1, ref t2, ref coldFlow, ref t3, ref t4, ref duty, RunType.Rating, out hotSide);

            Assert.Equal(HeatExchangerSide.Side1, hotSide);
            Assert.Equal(40, t2.Convert(TemperatureType.Celsius), 1);
            Assert.Equal(2 * 4.18 * 20, duty.Convert(HeatUnitType.KiloWatts), 0);
        }

        [Fact]
        public void WrongCountsAndOrientationsRaiseHeatBalanceErrors()
        {
            CustomFluid water = HeatBalanceTests.Water();
            HeatExchangerSide hotSide;

            // Both flows and all four temperatures: six known items are too many for a rating.
            IFlow f1 = new MassFlow(MassFlowType.KiloGramsPerSec, 1), f2 = new MassFlow(MassFlowType.KiloGramsPerSec, 2);
            Temperature t1 = C(80), t2 = C(40), t3 = C(20), t4 = C(40);
            HeatUnit duty = new HeatUnit();
            Assert.Throws<OverdefinedException>(() => Solve(water, water, ref f1, ref t1, ref t2, ref f2, ref t3, ref t4, ref duty, RunType.Rating, out hotSide));

            // One flow and three temperatures: four items are too few for a rating.
            f1 = new MassFlow(MassFlowType.KiloGramsPerSec, 1); f2 = null;
            t1 = C(80); t2 = new Temperature(); t3 = C(20); t4 = C(40); duty = new HeatUnit();
            Assert.Throws<UnderdefinedException>(() => Solve(water, water, ref f1, ref t1, ref t2, ref f2, ref t3, ref t4, ref duty, RunType.Rating, out hotSide));

            // With no temperature or vapour fraction given, neither side can be called hot.
            f1 = new MassFlow(MassFlowType.KiloGramsPerSec, 1); f2 = new MassFlow(MassFlowType.KiloGramsPerSec, 2);
            t1 = new Temperature(); t2 = new Temperature(); t3 = new Temperature(); t4 = new Temperature();
            duty = new HeatUnit(HeatUnitType.KiloWatts, 100);
            HeatBalanceException error = Assert.ThrowsAny<HeatBalanceException>(() => Solve(water, water, ref f1, ref t1, ref t2, ref f2, ref t3, ref t4, ref duty, RunType.Rating, out hotSide));
            Assert.Equal(HeatBalanceExceptionReason.HotSideIndeterminate, error.Reason);
        }

        [Fact]
        public void SteamSideFlowComesFromTheLatentHeat()
        {
            // Steam condensing at 100 °C (1 atm) heats 2 kg/s of water from 20 to 40 °C: the duty
            // is 2 × 4.18 × 20 kW and the steam flow that duty over the latent heat, 2257 kJ/kg.
            RalriroFluid steam = RalriroFluid.GetFluids().Find(f => f.FluidNumber == 5);
            CustomFluid water = HeatBalanceTests.Water();
            IFlow steamFlow = null, waterFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 2);
            Temperature t1 = C(100), t2 = C(100), t3 = C(20), t4 = C(40);
            VaporFraction v1 = new VaporFraction(VaporFractionType.Mass, 1), v2 = new VaporFraction(VaporFractionType.Mass, 0);
            VaporFraction v3 = new VaporFraction(), v4 = new VaporFraction();
            HeatUnit duty = new HeatUnit();
            HeatExchangerSide hotSide;
            HeatExchangerBalance.SolveExchanger(steam, water, ref v1, ref v2, ref steamFlow, ref t1, ref t2, ref v3, ref v4, ref waterFlow,
                ref t3, ref t4, ref duty, out hotSide, FlowDirectionFluid.CounterCurrent, RunType.Rating);

            Assert.Equal(HeatExchangerSide.Side1, hotSide);
            Assert.Equal(2 * 4.18 * 20, duty.Convert(HeatUnitType.KiloWatts), 0);
            Assert.Equal(2 * 4.18 * 20 / 2257, ((MassFlow)steamFlow).Convert(MassFlowType.KiloGramsPerSec), 3);
        }
    }
}
