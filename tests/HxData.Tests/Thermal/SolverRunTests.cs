/*
 * Checks the solver's run modes on one counter-current water/water plate unit: rating, sizing,
 * back-calculation of outlets, a multipass correction and its fallback, units in series,
 * cancellation and a condensing side. A further test calls the portless pressure drop directly.
 * Most tests take a model from Model(), prepare it with ExchangerSegment2.PrepareUnit and pass it,
 * with a unit from Unit(), to RunSolver.CreateResult. The run's cancellation callback is the third
 * argument: false lets it finish, and true makes it throw. Where crossflow is wanted, the
 * arrangement is set after PrepareUnit, and the assertions then read the coefficients, plate
 * layout and solved model from the SolverOutput.
 */
using Common;
using Fluids;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class SolverRunTests
    {
        /// <summary>
        /// Shorthand for a Celsius temperature, used for every given inlet and outlet in these
        /// tests.
        /// </summary>
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        /// <summary>A plate channel whose Nusselt and friction tables are one power law each.</summary>
        private static ChannelModel Channel()
        {
            ChannelModel channel = new ChannelModel();
            channel.ChannelName = "T";
            channel.NuCount = 3;
            channel.NuCoefficient = 0.3;
            // The same 0.7 exponent sits in each of the three used slots and all cross terms are
            // zero, so the Nusselt table gives one law wherever the run looks it up; the friction
            // table below does the same with 0.25.
            channel.XNu = new[] { 0d, 0.7, 0.7, 0.7 };
            channel.CrNu = new[] { 0d, 0d, 0d };
            channel.FpCount = 3;
            channel.FpCoefficient = 2.5;
            channel.XFp = new[] { 0d, 0.25, 0.25, 0.25 };
            channel.CrossFp = new[] { 0d, 0d, 0d };
            return channel;
        }

        /// <summary>A counter-current water/water plate unit, 1 pass of 20 channels a side.</summary>
        internal static BaseExchanger Unit(RunType runType)
        {
            BaseExchanger unit = new BaseExchanger();
            unit.RunType = runType;
            unit.NoOfParallelUnits = 1;
            unit.NoOfSerialUnits = 1;
            unit.ConnectionFlags = new[] { new InOut<bool>(false, false), new InOut<bool>(false, false) };
            unit.Passes = new[] { new[] { 1, 0 }, new[] { 1, 0 } };
            // One pass of 20 channels on each side makes 20 + 20 − 1 = 39 plates. The rating test
            // multiplies this count by the 0.5 m² CrossSection to get the unit's 19.5 m² area.
            unit.ChannelsPerPass = new[] { new[] { 20, 0 }, new[] { 20, 0 } };
            unit.IsPortless = new bool[2];
            Area nozzle = new Area(AreaType.MeterSqrd, 0.005);
            unit.NozzleAreas = new[] { new InOut<Area>(nozzle, nozzle), new InOut<Area>(nozzle, nozzle) };
            unit.ChannelModels = new[] { new[] { Channel(), Channel() }, new[] { Channel(), Channel() } };
            unit.PerformanceFactors = new[] { new NozzleSet { FactorB = 1 }, new NozzleSet { FactorB = 1 } };
            ShellGeometry geometry = new ShellGeometry();
            geometry.Width = new Length(LengthType.Meter, 0.4);
            geometry.Spacing = new Length(LengthType.Meter, 0.003);
            geometry.Radius = new Length(LengthType.Meter, 0.003);
            geometry.ShapeFactor = 1;
            geometry.Fouling = new HxResistance(HxResistanceType.M2K_WATTS, 0);
            geometry.CrossSection = new Area(AreaType.MeterSqrd, 0.5);
            geometry.WallThickness = new Length(LengthType.Meter, 0.0006);
            geometry.Conductivity = new ThermalConductivity(ThermalConductivityType.W_MK, 16);
            geometry.PortLengths = new InOut<Length>(new Length(LengthType.Meter, 0.1), new Length(LengthType.Meter, 0.1));
            geometry.FlowType = (int)FlowRegime.Velocity;
            geometry.FlowRate = 1;
            geometry.Velocity = 1;
            unit.Geometry = geometry;
            return unit;
        }

        internal static HeatExchangerModel Model()
        {
            CustomFluid water = HeatBalanceTests.Water();
            HeatExchangerModel model = new HeatExchangerModel();
            model.Fluids = new Fluid[] { water, water };
            model.FlowDirection = FlowDirectionFluid.CounterCurrent;
            // Side 0 is the hot side.
            model.SideSwapped = new[] { true, false };
            // The hot outlet is left as an empty temperature, so the heat balance must fill it.
            // The cold side takes 2 kg/s × 4.18 × 20 K = 167.2 kW, which cools 1 kg/s of hot water
            // by 40 K to 40 °C.
            model.TemperatureStates = new[] { new InOut<Temperature>(C(80), new Temperature()), new InOut<Temperature>(C(20), C(40)) };
            model.VaporQualities = new[] { new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()), new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()) };
            // The flags mark which temperatures are given. Only the hot outlet is false, which
            // matches its empty temperature above.
            model.FlagStates = new[] { new InOut<bool>(true, false), new InOut<bool>(true, true) };
            model.FlagOverrides = new[] { new InOut<bool>(false, false), new InOut<bool>(false, false) };
            model.StreamMassFlows = new[] { new MassFlow(MassFlowType.KiloGramsPerSec, 1), new MassFlow(MassFlowType.KiloGramsPerSec, 2) };
            return model;
        }

        [Fact]
        public void RatingRunGivesTheMarginOfTheUnitsArea()
        {
            HeatExchangerModel model = Model();
            // PrepareUnit takes the model by ref and fills in the duty before the solver runs; the
            // 167.2 kW assertion below reads it from the model.
            ExchangerSegment2.PrepareUnit(ref model, null);

            // The callback returning false lets the rating run to the end; ACancelledRunStops
            // shows that true makes it throw instead.
            SolverOutput output = RunSolver.CreateResult(Unit(RunType.Rating), model, () => false);

            Calculation result = output.Coefficients;
            Assert.Equal(167.2, model.Duty.Convert(HeatUnitType.KiloWatts), 1);
            // Counter-current 80→40 against 20→40 leaves 40 and 20 K at the ends: LMTD 20/ln 2.
            Assert.Equal(20 / System.Math.Log(2), result.Lmtd.Convert(TemperatureIntervalType.Celsius), 1);
            // The unit's coefficient needed for its area against the one the films give.
            double required = 167200 / (39 * 0.5 * result.Lmtd.Convert(TemperatureIntervalType.Celsius));
            // The required coefficient is duty over area times LMTD: 167200 / (19.5 × 28.85) ≈ 297
            // W/(m² K), checked to the nearest whole unit.
            Assert.Equal(required, result.RequiredCoefficient.Convert(HeatCoefficientType.WATTS_M2K), 0);
            // The margin is a percentage of the required coefficient. For example, a service
            // coefficient 1.1 times the required one gives a margin of 10.
            Assert.Equal((result.ServiceCoefficient.Convert(HeatCoefficientType.WATTS_M2K) / required - 1) * 100, result.Margin, 3);
            Assert.True(result.PressureDrops[0].Convert(PressureType.KilopascalsAbsolute) > 0);
        }
    

        [Fact]
        public void SizingRunFindsAUnitThatMeetsTheDuty()
        {
            HeatExchangerModel model = Model();
            ExchangerSegment2.PrepareUnit(ref model, null);
            // In an Optimization run with HasChannelsSpecified false on both sides, the solver
            // chooses the channel counts. The limits below (10 m/s, 5000 kPa, 3 to 400 plates)
            // bound its search.
            BaseExchanger unit = Unit(RunType.Optimization);
            unit.HasChannelsSpecified = new[] { false, false };
            unit.MaxPasses = 1;
            Velocity limit = new Velocity(VelocityType.MeterPerSec, 10);
            unit.MaxChannelVelocities = new[] { limit, limit };
            unit.MaxNozzleVelocities = new[] { new InOut<Velocity>(limit, limit), new InOut<Velocity>(limit, limit) };
            unit.MaxPortVelocities = new[] { new InOut<Velocity>(limit, limit), new InOut<Velocity>(limit, limit) };
            Pressure allowed = new Pressure(PressureType.KilopascalsAbsolute, 5000);
            unit.MaxPressureDrops = new[] { allowed, allowed };
            unit.MinPlateCount = 3;
            unit.MaxPlateCount = 400;

            SolverOutput output = RunSolver.CreateResult(unit, model, () => false);

            // The duty needs far fewer plates than the 41 of the rated unit, and the sized unit
            // carries it with its area to spare.
            Assert.NotNull(output);
            // The given unit has 39 plates, so a count of at most 40 shows that the sized unit is
            // no larger than the rated one.
            Assert.InRange(output.NoOfPlates, 3, 40);
            // The one pass MaxPasses allows a side, its channels making up the plates.
            Assert.Equal(new[] { 1, 0 }, output.Passes[0]);
            Assert.Equal(new[] { 1, 0 }, output.Passes[1]);
            // The same plate relation as the rated unit: channels on both sides minus one.
            Assert.Equal(output.NoOfPlates, output.ChannelsPerPass[0][0] + output.ChannelsPerPass[1][0] - 1);
            Assert.True(output.Coefficients.Margin >= 0);
        }

        /// <summary>
        /// Prepares a fresh model and runs the unit without cancelling it. Crossflow is set only
        /// after PrepareUnit, so the preparation itself always sees the default arrangement.
        /// </summary>
        private static SolverOutput Run(BaseExchanger unit, bool crossflow = false)
        {
            HeatExchangerModel model = Model();
            ExchangerSegment2.PrepareUnit(ref model, null);
            if (crossflow)
                model.Arrangement = FlowArrangement.Crossflow;
            return RunSolver.CreateResult(unit, model, () => false);
        }

        [Fact]
        public void BackCalculationFindsTheOutletsAnUndersizedUnitReaches()
        {
            // One channel a side is about 15 % short of the duty at the given outlets.
            BaseExchanger rated = Unit(RunType.Rating);
            rated.ChannelsPerPass = new[] { new[] { 1, 0 }, new[] { 1, 0 } };
            // With 1 channel a side instead of 20, rating against the 40 °C outlets falls more
            // than 10 % short.
            Assert.True(Run(rated).Coefficients.Margin < -10);

            // A back-calculation on the same one-channel unit keeps the inlets and solves for the
            // outlets that the unit can reach.
            BaseExchanger unit = Unit(RunType.BackCalculation);
            unit.ChannelsPerPass = new[] { new[] { 1, 0 }, new[] { 1, 0 } };
            SolverOutput output = Run(unit);

            // The solved outlets leave no margin, carry less duty, and both sides balance it.
            double hotOut = output.Model.TemperatureStates[0].Outlet.Convert(TemperatureType.Celsius);
            double coldOut = output.Model.TemperatureStates[1].Outlet.Convert(TemperatureType.Celsius);
            Assert.Equal(0, output.Coefficients.Margin, 1);
            // Below 40.5 °C the unit would come near the full duty it cannot carry; above 79 °C it
            // would barely cool the hot side.
            Assert.InRange(hotOut, 40.5, 79);
            // With 1 kg/s hot against 2 kg/s cold at the same 4.18, the hot side drops twice as
            // far as the cold side rises. For example, a hot outlet of 60 °C gives 83.6 kW and a
            // cold outlet of 30 °C.
            Assert.Equal(1 * 4.18 * (80 - hotOut), 2 * 4.18 * (coldOut - 20), 1);
        }

        [Fact]
        public void AMultipassUnitCorrectsItsMeanTemperatureDifference()
        {
            BaseExchanger unit = Unit(RunType.Rating);
            // Side 0 runs 20 passes and side 1 runs 10, each of one channel. Crossflow is passed
            // to Run so that the multipass correction applies.
            unit.Passes = new[] { new[] { 20, 0 }, new[] { 10, 0 } };
            unit.ChannelsPerPass = new[] { new[] { 1, 0 }, new[] { 1, 0 } };
            SolverOutput output = Run(unit, true);

            // The correction factor is computed independently from the same pass counts and solved
            // temperatures, to compare against what the run reported.
            double factor = LmtdCalculator.MultipassCorrectionFactor(20, 10, output.Model.TemperatureStates[0], output.Model.TemperatureStates[1], true);
            Assert.True(factor < 1);
            // The run reports the pass correction in its Effectiveness field.
            Assert.Equal(factor, output.Coefficients.Effectiveness, 6);
            // The reported LMTD already carries the correction: the plain 28.85 K of the 40 K and
            // 20 K ends times the factor.
            Assert.Equal(20 / System.Math.Log(2) * factor, output.Coefficients.Lmtd.Convert(TemperatureIntervalType.Celsius), 3);
        }

        [Fact]
        public void MultipliedUnitsRunInSeries()
        {
            SolverOutput single = Run(Unit(RunType.Rating));
            BaseExchanger unit = Unit(RunType.Rating);
            // Two units in series with one pass each; the crossflow arrangement set by Run does
            // not change the doubling checked below.
            unit.NoOfSerialUnits = 2;
            SolverOutput output = Run(unit, true);

            // Each unit carries the whole flow, so the pressure drops add up; the duty is shared.
            Assert.Equal(2, output.UnitCount);
            Assert.Equal(2 * single.Coefficients.PressureDrops[0].Convert(PressureType.KilopascalsAbsolute), output.Coefficients.PressureDrops[0].Convert(PressureType.KilopascalsAbsolute), 3);
            // Duty is read through an ExchangerResult cast because the Calculation type does not
            // expose it here.
            Assert.Equal(167.2, ((ExchangerResult)output.Coefficients).Duty.Convert(HeatUnitType.KiloWatts), 1);
        }

        [Fact]
        public void ACancelledRunStops()
        {
            HeatExchangerModel model = Model();
            ExchangerSegment2.PrepareUnit(ref model, null);
            // A callback that answers true aborts the run with an InvalidDesignException instead
            // of returning a partial result.
            Assert.Throws<InvalidDesignException>(() => RunSolver.CreateResult(Unit(RunType.Rating), model, () => true));
        }

        [Fact]
        public void ACondensingSideIsRatedWithItsTwoPhaseCoefficient()
        {
            // Steam condensing at its saturation temperature heats the water from 20 to 40 °C.
            RalriroFluid steam = RalriroFluid.GetFluids().Find(f => f.FluidNumber == 5);
            HeatExchangerModel model = Model();
            Temperature saturation = steam.GetDewTemperature();
            model.Fluids = new Fluid[] { steam, model.Fluids[1] };
            // Inlet and outlet both sit at the dew temperature; the clone keeps them as separate
            // objects.
            model.TemperatureStates[0] = new InOut<Temperature>(saturation, saturation.Clone());
            // A mass quality of 1 at the inlet and 0 at the outlet means the side fully condenses.
            model.VaporQualities[0] = new InOut<VaporFraction>(new VaporFraction(VaporFractionType.Mass, 1), new VaporFraction(VaporFractionType.Mass, 0));
            model.FlagStates[0] = new InOut<bool>(true, true);
            model.FlagOverrides[0] = new InOut<bool>(true, true);
            // The condensing side has no given mass flow, while the water keeps its 2 kg/s.
            model.StreamMassFlows = new MassFlow[] { null, model.StreamMassFlows[1] };
            ExchangerSegment2.PrepareUnit(ref model, null);

            Calculation result = RunSolver.CreateResult(Unit(RunType.Rating), model, () => false).Coefficients;

            double ts = saturation.Convert(TemperatureType.Celsius);
            // With the hot side at one temperature ts, the ends are ts − 20 and ts − 40, and the
            // LMTD is their difference over the log of their ratio.
            Assert.Equal(((ts - 20) - (ts - 40)) / System.Math.Log((ts - 20) / (ts - 40)), result.Lmtd.Convert(TemperatureIntervalType.Celsius), 2);
            double condensing = result.FilmCoefficients[0].Convert(HeatCoefficientType.WATTS_M2K);
            // This only bounds the condensing film coefficient to a plausible range; it does not
            // check an exact value.
            Assert.True(condensing > 100 && condensing < 1e5);
            Assert.True(result.Margin > 0);
        }

        [Fact]
        public void ThePortlessOutletDropTakesTheMeanChannelCountWithItsFraction()
        {
            // A portless side of two passes, 3 and 4 channels: 3.5 channels on average, so
            // 1 kg/s crosses 0.4 m x 0.003 m channels at 1 / 3.5 / 0.0012 kg/(s m2). The
            // 0.005 m2 nozzle carries 200 kg/(s m2); the drop is half the nozzle head times 4.7
            // plus one turn head.
            HeatExchanger exchanger = new HeatExchanger();
            exchanger.Geometry = Unit(RunType.Rating).Geometry;
            // Setting FlowType to Outlet selects the outlet-drop branch of SelectPressureDrop.
            exchanger.Geometry.FlowType = (int)FlowRegime.Outlet;
            exchanger.IsPortless[0] = true;
            // Side 0 has passes of 3 and 4 channels; side 1 keeps a single pass.
            exchanger.TubePasses = new[] { new[] { 3, 4 }, new[] { 1, 0 } };
            exchanger.TubeCounts = new[] { new[] { 1, 1 }, new[] { 1, 0 } };
            Area nozzle = new Area(AreaType.MeterSqrd, 0.005);
            exchanger.AreaPairs[0] = new InOut<Area>(nozzle, nozzle);
            Density water = new Density(DensityType.KG_MT3, 1000);

            InOut<SegmentFlow> drops = ExchangerCalculator.SelectPressureDrop(0, exchanger, new MassFlow(MassFlowType.KiloGramsPerSec, 1), new Pressure(), water, water, null, null);

            double cross = 1 / 3.5 / (0.4 * 0.003);
            // Both heads are G²/(2ρ) with ρ = 1000, hence the 2000. The nozzle term is 4.7 × 200²
            // / 2000 = 94 Pa and the cross term is 238.1² / 2000 ≈ 28.3 Pa. Halving their sum
            // gives ≈ 61.2 Pa, or 0.0612 kPa.
            double expected = (4.7 * 200 * 200 / 2000 + cross * cross / 2000) / 2 / 1000;
            Assert.Equal(expected, drops.Inlet.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 9);
            // Inlet and outlet each receive the same half of the drop.
            Assert.Equal(expected, drops.Outlet.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 9);
        }

        [Fact]
        public void AMultipassUnitPastItsCorrectionFallsBackToTheOutletSolve()
        {
            // Equal flows crossing from 80 → 22 °C against 20 → 78 °C leave no usable multi-pass
            // correction, so the rating falls back to the outlet solver and keeps the plain
            // 2 K mean difference of the duty it was given.
            HeatExchangerModel model = Model();
            // With equal 1 kg/s flows, a cold rise of 20 → 78 °C means the hot side falls 58 K to
            // 22 °C, leaving only 2 K at each end.
            model.StreamMassFlows = new[] { new MassFlow(MassFlowType.KiloGramsPerSec, 1), new MassFlow(MassFlowType.KiloGramsPerSec, 1) };
            model.TemperatureStates[1] = new InOut<Temperature>(C(20), C(78));
            ExchangerSegment2.PrepareUnit(ref model, null);
            model.Arrangement = FlowArrangement.Crossflow;
            // A factor of −2 is the value this calculator returns for these temperatures, and the
            // rating does not use it as a correction.
            Assert.Equal(-2, LmtdCalculator.MultipassCorrectionFactor(20, 10, model.TemperatureStates[0], model.TemperatureStates[1], true));
            BaseExchanger unit = Unit(RunType.Rating);
            unit.Passes = new[] { new[] { 20, 0 }, new[] { 10, 0 } };
            unit.ChannelsPerPass = new[] { new[] { 1, 0 }, new[] { 1, 0 } };

            Calculation result = RunSolver.CreateResult(unit, model, () => false).Coefficients;

            // Counter-current ends of 80 − 78 and 22 − 20 are both 2 K, so the uncorrected mean
            // difference is exactly 2 K.
            Assert.Equal(2, result.Lmtd.Convert(TemperatureIntervalType.Celsius), 6);
            double area = (20 + 10 - 1) * 0.5;
            // 1 × 4.18 × 58 = 242.44 kW over 2 K and 14.5 m² of area gives U = 242440 / 29 ≈ 8360
            // W/(m² K).
            Assert.Equal(1 * 4.18 * 58 * 1000 / (2 * area), result.OverallCoefficient.Convert(HeatCoefficientType.WATTS_M2K), 0);
        }
}
}
