using System.Linq;
using Common;
using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class PlateRatingTests
    {
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        /// <summary>
        /// A GX plate model whose plate constants give 0.6 m² plates 0.5 m wide and 1.2 m long, 4 mm
        /// channels and 0.12 m ports, with one channel type of single power-law correlations on both
        /// sides (Nu ∝ Re^0.7, friction 1e7 · Re^-0.25) and a port loss constant of 0.01.
        /// </summary>
        internal static void AddPlateModel(TestDatabase db)
        {
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (3, 0, 'GX')");
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 42, 3)");
            db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel) VALUES (20, 10, 'GX-42')");
            db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, AllowablePressure, EnlargedLength, DepthHeight, AreaCoefficient, portPressure, portPressureConstant, split1, depth1, split2, depth2)"
                + " VALUES (30, 20, '2001-01-01 00:00:00', 1.2, 0.5, 0.6, 1, 0.008, 1, ?, 0.01, 0, 0, 0, 0)", (int)FlowRegime.Velocity);
            db.Execute("INSERT INTO ChnlConstant (chnlConstantId, modelCombId, chnlName, effectiveDate, portDiameter, slitResistance, volume, noNu, cNu, crNu1, crNu2, crNu3, xNu0, xNu1, xNu2, xNu3, noFp, cFp, crFp1, crFp2, crFp3, xFp0, xFp1, xFp2, xFp3)"
                + " VALUES (40, 20, 'T', '2001-01-01 00:00:00', 0.12, 0, 0.0024, 3, 0.3, 0, 0, 0, 0, 0.7, 0.7, 0.7, 3, 1e7, 0, 0, 0, 0, 0.25, 0.25, 0.25)");
            db.Execute("INSERT INTO CalcMethod (codeId, code, label) VALUES (7, ?, 'Normal')", (int)CalcMethods.Normal);
            db.Execute("INSERT INTO ChnlCombination (chnlCombinationId, chnlCombination, calcMethodId) VALUES (8, 'TT', 7)");
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (50, 1, 'AISI 316')");
            db.Execute("INSERT INTO MatlThermalConductivity (matlCodeId, thermalConductivity) VALUES (50, 16)");
            db.Execute("INSERT INTO NominalSize (nominalSizeId, nominalSize) VALUES (60, '#100')");
        }

        /// <summary>
        /// The rating of a water/water unit on the plate model, as the area search hands it on: 1.5
        /// kg/s 90→50 against 3 kg/s 15→35 (or the cold side given the wrong way round), 25 channels a
        /// side in one pass, one unit (or the parallel units given), 0.1 m nozzles, friction as the
        /// channel constants give it.
        /// </summary>
        internal static PlateExchangerCalculator Rating(double coldInlet = 15, double coldOutlet = 35, int parallelUnits = 1)
        {
            CurrencyRepository context = new CurrencyRepository();
            ModelComb comb = context.ModelCombs.Single();
            ChnlConstant channel = comb.GetChnlConstants().Single();
            ChannelComb channels = new ChannelComb
            {
                ChnlCombination = context.ChnlCombinations.Single(),
                Side1Split1ChnlConstant = channel, Side1Split2ChnlConstant = channel,
                Side2Split1ChnlConstant = channel, Side2Split2ChnlConstant = channel
            };
            ScheduleNominalSize nozzle = new ScheduleNominalSize { nominalSizeId = 60, insideDiameter = 0.1 };
            InOut<ScheduleNominalSize> nozzles = new InOut<ScheduleNominalSize>(nozzle, nozzle);
            return new PlateExchangerCalculator(context, Duty(coldInlet, coldOutlet, parallelUnits), new CalculationCase { ModelComb = comb }, null, channels,
                new[] { nozzles, nozzles }, context.MetalMatlCodes.Single(), new PlateThickness { thickness = 0.6 }, 400, new GasketMatlCode[2]);
        }

        private static ExchangerSpecification Duty(double coldInlet, double coldOutlet, int parallelUnits)
        {
            ExchangerSpecification input = new ExchangerSpecification();
            input.RunType = RunType.Rating;
            input.FlowDirectionFluid = FlowDirectionFluid.CounterCurrent;
            input.HotSide = HeatExchangerSide.Side1;
            input.Heatload = new HeatUnit(HeatUnitType.KiloWatts, 250.8);
            // One unit, as the sizing form starts a rating (it refuses none).
            input.NoOfParallelUnits = parallelUnits;
            input.NoOfSerialUnits = 1;
            input.FoulingResistance = new HxResistance(HxResistanceType.M2K_WATTS, 0.00002);
            input.PerformanceFactor = new PerformanceFactorSet(0, 1, 0, 0, 0, 0, "");
            double[][] temperatures = { new[] { 90d, 50d }, new[] { coldInlet, coldOutlet } };
            for (int side = 0; side < 2; side++)
            {
                ChannelSpec spec = input.Sides[side];
                spec.Fluid = HeatBalanceTests.Water();
                spec.Inlet = C(temperatures[side][0]);
                spec.Outlet = C(temperatures[side][1]);
                spec.InletUserSpecified = spec.OutletUserSpecified = true;
                spec.InletVaporQuality = new VaporFraction();
                spec.OutletVaporQuality = new VaporFraction();
                spec.MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 1.5 * (side + 1));
                spec.MassFlowUserSpecified = true;
                spec.NoOfPassesSplit1 = 1;
                spec.NoOfChannelsSplit1 = 25;
                spec.DesignPressure = new Pressure(PressureType.KilopascalsAbsolute, 1000);
            }
            return input;
        }

        private static Length Mm(double value)
        {
            return new Length(LengthType.MilliMeter, value);
        }

        /// <summary>
        /// The duty above (one unit, no channels given, pressure drops up to 100 kPa, velocities up
        /// to 10 m/s) on a spiral of the candidate tests' parts database, its model made a spiral: two 0.6 mm
        /// plates 1 m wide (20 m long when rated) wound round a 300 mm core, channels of 8 and 10
        /// mm, stud pitches of 100 by 80 and 100 by 90 mm.
        /// </summary>
        internal static PlateExchangerCalculator Spiral(CurrencyRepository context, RunType runType)
        {
            ModelComb comb = context.ModelCombs.Single();
            ScheduleNominalSize size = context.Schedules.Single().ScheduleNominalSizes.Single();
            InOut<ScheduleNominalSize> nozzles = new InOut<ScheduleNominalSize>(size, size);
            ExchangerSpecification input = Duty(15, 35, 1);
            input.RunType = runType;
            input.ProductionLocation = context.ProductionLocations.Single();
            input.EngineeringStandard = context.EngineeringStandards.Single();
            input.OverrideConstruction = true;
            input.IsSpiral = true;
            input.NoOfCoils = 2;
            input.CoreDiameter = Mm(300);
            input.StudDiameter = new[] { Mm(8), Mm(8) };
            input.SpiralPlateLength = new Length(LengthType.Meter, 20);
            input.Side2FoulingResistance = new HxResistance(HxResistanceType.M2K_WATTS, 0);
            input.MaxChannelVelocityLiquid = input.MaxNozzleVelocityLiquid = input.MaxPortVelocityLiquid = new Velocity(VelocityType.MeterPerSec, 10);
            foreach (ChannelSpec spec in input.Sides)
            {
                spec.NoOfPassesSplit1 = spec.NoOfChannelsSplit1 = 0;
                spec.MaxPressureDrop = new Pressure(PressureType.KilopascalsAbsolute, 100);
            }
            return new PlateExchangerCalculator(context, input, new CalculationCase { ModelComb = comb }, comb.Model.GetModelControl(input.ProductionLocation),
                new[] { nozzles, nozzles }, context.MetalMatlCodes.Single(m => m.codeId == 50), context.PlateThicknesses.Single(), 400,
                new[] { context.GasketMatlCodes.Single(), context.GasketMatlCodes.Single() },
                new Length(LengthType.Meter, 1), new[] { Mm(100), Mm(100) }, new[] { Mm(80), Mm(90) }, new[] { Mm(8), Mm(10) });
        }

        internal static void AddSpiralModel(TestDatabase db)
        {
            HxData.Tests.Costing.CandidateSizingTests.AddPlateModel(db);
            db.Execute("UPDATE FamilyCode SET code = ?, label = 'SP' WHERE codeId = 3", (int)FamilyCodes.SpiralTypeA);
        }

        /// <summary>
        /// The case of a spiral: its plates' area (two plates of width × length), their width and
        /// length, the core, the outer diameter they wind to (π/4 × (D² − d²) = length × (both
        /// channels + both plates)), the stud pitches and channel spacings as given, and the margin
        /// of its service U over the U its area needs.
        /// </summary>
        private static void AssertSpiral(ExchangerCase result, double length)
        {
            double area = 2 * 1 * length;
            Assert.Equal(area, result.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
            Assert.Equal(1, result.SpiralPlateWidth.Convert(LengthType.Meter), 9);
            Assert.Equal(length, result.SpiralPlateLength.Convert(LengthType.Meter), 6);
            Assert.Equal(300, result.CoreDiameter.Convert(LengthType.MilliMeter), 9);
            double outer = System.Math.Sqrt(0.3 * 0.3 + 4 / System.Math.PI * length * (0.008 + 0.010 + 2 * 0.0006));
            Assert.Equal(outer, result.ExternalSpiralDiameter.Convert(LengthType.Meter), 6);
            Assert.Equal(new[] { 100d, 80, 100, 90 }, new[] { result.Side1WidthStudPitch, result.Side1LengthStudPitch, result.Side2WidthStudPitch, result.Side2LengthStudPitch }.Select(pitch => pitch.Convert(LengthType.MilliMeter)));
            Assert.Equal(8, result.ChannelSpacing1.Convert(LengthType.MilliMeter), 9);
            Assert.Equal(10, result.ChannelSpacing2.Convert(LengthType.MilliMeter), 9);
            Assert.Equal(1, result.TotalUnits);
            double required = 250800 / (area * 20 / System.Math.Log(55d / 35d));
            Assert.Equal((result.URequired.Convert(HeatCoefficientType.WATTS_M2K) / required - 1) * 100, result.Oversurface, 6);
            Assert.All(result.Sides, side => Assert.Equal(new[] { "", "" }, side.ChannelName));
        }

        [Fact]
        public void ASpiralRatingGivesTheCaseOfItsPlates()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddSpiralModel(db);
                AssertSpiral(Spiral(new CurrencyRepository(), RunType.Rating).Calculate(() => false), 20);
            }
        }

        // The sized spiral is the shortest the sizing tries, five turns round the core: the
        // length whose ring from the core (less both channels) to the core plus 11 pitches holds
        // two plates, 2π(D² − d²) / (4 × 2 × pitch). It carries its duty with margin, and both
        // sides keep to their pressure drops.
        [Fact]
        public void ASizedSpiralCarriesTheLengthItFound()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddSpiralModel(db);
                ExchangerCase result = Spiral(new CurrencyRepository(), RunType.Optimization).Calculate(() => false);

                double pitch = 0.008 + 0.010 + 2 * 0.0006;
                double outer = 0.3 + 11 * pitch, inner = 0.3 - 0.008 - 0.010;
                AssertSpiral(result, 2 * System.Math.PI * (outer * outer - inner * inner) / (4 * 2 * pitch));
                Assert.True(result.Oversurface > 0);
                Assert.Equal(new[] { true, true }, result.SideEnabled);
            }
        }

        [Fact]
        public void PlateRatingGivesTheCaseOfTheRatedUnit()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                ExchangerCase result = Rating().Calculate(() => false);

                // 1.5 kg/s × 4.18 kJ/kgK × 40 K; 25 channels a side: 49 plates of 0.6 m² in one unit.
                Assert.Equal(250.8, result.HeatLoad.Convert(HeatUnitType.KiloWatts), 1);
                Assert.Equal(1, result.NoOfParallelUnits);
                Assert.Equal(1, result.NoOfSerialUnits);
                Assert.Equal(29.4, result.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                double lmtd = 20 / System.Math.Log(55d / 35d);
                Assert.Equal(lmtd, result.LMTD.Convert(TemperatureIntervalType.Celsius), 3);
                Assert.Equal(1, result.Ft);

                // The films as the channel correlation gives them; the cold side's doubled flow
                // raises its film by 2^0.7.
                double[] films = result.Sides.Select(side => side.FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K)).ToArray();
                Assert.Equal(2251.41, films[0], 2);
                Assert.Equal(System.Math.Pow(2, 0.7), films[1] / films[0], 4);
                // Service U: both films, the 0.6 mm wall of 16 W/mK and the 0.00002 m²K/W fouling;
                // clean U without the fouling.
                double clean = 1 / (1 / films[0] + 1 / films[1] + 0.0006 / 16);
                double service = 1 / (1 / clean + 0.00002);
                Assert.Equal(clean, result.UClean.Convert(HeatCoefficientType.WATTS_M2K), 2);
                Assert.Equal(service, result.URequired.Convert(HeatCoefficientType.WATTS_M2K), 2);
                // The U the duty needs from the unit's area, and the margin the service U has over it.
                double required = 250800 / (29.4 * lmtd);
                Assert.Equal((service / required - 1) * 100, result.Oversurface, 3);
                // The fouling margin 1/Us - 1/Uc, by 1 - 0.9/50 for 25 channels a side, plus the fouling.
                Assert.Equal(0.00002 * (1 - 0.9 / 50) + 0.00002, result.FoulingResistance.Convert(HxResistanceType.M2K_WATTS), 9);
                // The walls: each side's mean (70 and 25 °C) moved towards the other's by the
                // share Us / h of the 45 K between them.
                Assert.Equal(70 - 45 * service / films[0], result.MinHotTemperature.Convert(TemperatureType.Celsius), 2);
                Assert.Equal(25 + 45 * service / films[1], result.MaxColdTemperature.Convert(TemperatureType.Celsius), 2);
                // One section, the whole unit.
                AnswerHolder section = Assert.Single(result.Details);
                Assert.Equal(250.8, section.Duty.Convert(HeatUnitType.KiloWatts), 1);
                Assert.Equal(29.4, section.Area.Convert(AreaType.MeterSqrd), 6);
                // The heat-transfer factor (μ/μwall)^n: 1 for water of constant viscosity.
                Assert.Equal(new[] { 1d, 1 }, section.HeatTransferFactors);

                double[][] temperatures = { new[] { 90d, 50d }, new[] { 15d, 35d } };
                for (int side = 0; side < 2; side++)
                {
                    AnswerSideModel stream = result.Sides[side];
                    double flow = 1.5 * (side + 1);
                    Assert.Equal(temperatures[side][0], stream.Inlet.Convert(TemperatureType.Celsius), 6);
                    Assert.Equal(temperatures[side][1], stream.Outlet.Convert(TemperatureType.Celsius), 6);
                    Assert.Equal(flow, stream.MassFlowRate.Convert(MassFlowType.KiloGramsPerSec), 9);
                    // Liquid at both ends; counter-current, so each end meets the other stream's
                    // far end: 90 against 35 and 50 against 15.
                    Assert.Equal(0, stream.InletVaporQuality.Convert(VaporFractionType.Mass, HeatBalanceTests.Water()), 9);
                    Assert.Equal(0, stream.OutletVaporQuality.Convert(VaporFractionType.Mass, HeatBalanceTests.Water()), 9);
                    Assert.Equal(new[] { 0d, 0 }, stream.VaporLoads);
                    Assert.Equal(side == 0 ? new[] { 55d, 35 } : new[] { 35d, 55 }, stream.Approaches);
                    Assert.Equal(new[] { "T", "T" }, stream.ChannelName);
                    Assert.Equal(new[] { 25, 0 }, stream.NoOfChannels);
                    Assert.Equal(new[] { 1, 0 }, stream.NoOfPasses);
                    Assert.Equal(25 * 0.0024, stream.Volume.Convert(VolumeType.CubicMeters), 9);
                    Assert.Equal(flow / 1000, stream.VolumeFlow.Convert(VolumeFlowType.CubicMetersPerSec), 9);
                    Assert.Equal(1, stream.WallViscosity.Convert(ViscosityType.CPS), 6);
                    Assert.Equal(40d / (side + 1) / lmtd, stream.Ntu, 4);
                    // The flow correction of a counter-flow model; single nozzles.
                    Assert.Equal(new[] { 1d }, stream.Phi);
                    Assert.False(stream.HasDoubleInlet || stream.HasDoubleOutlet);
                    // Re = 2 × flow a channel / (0.5 m × 0.001 Pa·s): 240 and 480.
                    double perChannel = flow / 25;
                    double reynolds = 2 * perChannel / 0.0005;
                    Assert.Equal(reynolds, stream.ReynoldsNumber, 6);
                    // The flow through 25 channels of 4 mm by 0.5 m, through a 0.1 m nozzle and a
                    // 0.12 m port.
                    Assert.Equal(flow / (1000 * 25 * 0.004 * 0.5), stream.ChannelVelocity.Convert(VelocityType.MeterPerSec), 6);
                    double nozzle = flow / (1000 * System.Math.PI / 4 * 0.1 * 0.1);
                    double port = flow / (1000 * System.Math.PI / 4 * 0.12 * 0.12);
                    Assert.Equal(nozzle, stream.InletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(nozzle, stream.OutletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(0.12, stream.InletPortDiameter.Convert(LengthType.Meter), 9);
                    Assert.Equal(0.12, stream.OutletPortDiameter.Convert(LengthType.Meter), 9);
                    Assert.Equal(port, stream.InletPortVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(port, stream.OutletPortVelocity.Convert(VelocityType.MeterPerSec), 6);
                    // The channel friction: (flow a channel)² × 1e7 × Re^-0.25 / ρ in kPa (9.15 and
                    // 30.76 kPa).
                    double channel = perChannel * perChannel * 1e7 * System.Math.Pow(reynolds, -0.25) / 1000;
                    Assert.Equal(channel, stream.ChannelPressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    // Each end's port loss: 0.01 × (m³/h)^1.424 × ρ/1000 × (25 + 25 + 1)/100 × 98066.5/2 Pa
                    // (5.52 and 14.81 kPa both ends).
                    double end = 0.01 * System.Math.Pow(flow * 3.6, 1.424) * 0.51 * 98066.499999 / 2 / 1000;
                    Assert.Equal(2 * end, stream.NozzlePressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(2 * end, stream.PortPressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    // The side's drop is the channel's and both ends' (14.67 and 45.58 kPa), the
                    // section's too; the rating gives no shear stress.
                    Assert.Equal(channel + 2 * end, stream.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(channel + 2 * end, section.PressureDrops[side].Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.True(stream.ShearStress.IsValueOpen);
                }
            }
        }

        // The sizing of the same duty, as the sizing form hands it on: no channels nor passes given,
        // velocities up to 10 m/s, each side's pressure drop at most 100 kPa (the design pressure
        // stays 1000 kPa). The model has no plate-count group, so the plate counts are stepped
        // arithmetically.
        [Fact]
        public void ASizingTakesTheFewestPlatesWithinTheAllowedPressureDrops()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                PlateExchangerCalculator sizing = Rating();
                ExchangerSpecification input = sizing.InputData;
                input.RunType = RunType.Optimization;
                Velocity limit = new Velocity(VelocityType.MeterPerSec, 10);
                input.MaxChannelVelocityLiquid = input.MaxNozzleVelocityLiquid = input.MaxPortVelocityLiquid = limit;
                foreach (ChannelSpec spec in input.Sides)
                {
                    spec.NoOfPassesSplit1 = spec.NoOfChannelsSplit1 = 0;
                    spec.MaxPressureDrop = new Pressure(PressureType.KilopascalsAbsolute, 100);
                }

                ExchangerCase result = sizing.Calculate(() => false);

                // The cold side's 3 kg/s drops 104.5 kPa in 13 channels and 93.3 kPa in 14: 14
                // channels a side in one pass, 27 plates of 0.6 m², one unit.
                Assert.Equal(16.2, result.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                Assert.Equal(1, result.NoOfParallelUnits);
                Assert.Equal(1, result.NoOfSerialUnits);
                double lmtd = 20 / System.Math.Log(55d / 35d);
                Assert.Equal(lmtd, result.LMTD.Convert(TemperatureIntervalType.Celsius), 3);
                // The films of 25 channels a side (the rating) raised by (25/14)^0.7.
                double[] films = result.Sides.Select(side => side.FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K)).ToArray();
                Assert.Equal(2251.41 * System.Math.Pow(25d / 14, 0.7), films[0], 1);
                Assert.Equal(System.Math.Pow(2, 0.7), films[1] / films[0], 4);
                double service = 1 / (1 / films[0] + 1 / films[1] + 0.0006 / 16 + 0.00002);
                Assert.Equal(service, result.URequired.Convert(HeatCoefficientType.WATTS_M2K), 1);
                Assert.Equal((service / (250800 / (16.2 * lmtd)) - 1) * 100, result.Oversurface, 2);
                for (int side = 0; side < 2; side++)
                {
                    AnswerSideModel stream = result.Sides[side];
                    double flow = 1.5 * (side + 1);
                    Assert.Equal(new[] { 14, 0 }, stream.NoOfChannels);
                    Assert.Equal(new[] { 1, 0 }, stream.NoOfPasses);
                    // The channel friction and the two port losses, as in the rating, for 14
                    // channels a side: the port factor is (14 + 14 + 1)/100.
                    double perChannel = flow / 14;
                    double channel = perChannel * perChannel * 1e7 * System.Math.Pow(2 * perChannel / 0.0005, -0.25) / 1000;
                    double end = 0.01 * System.Math.Pow(flow * 3.6, 1.424) * 0.29 * 98066.5 / 2 / 1000;
                    Assert.Equal(channel, stream.ChannelPressureDrop.Convert(PressureType.KilopascalsAbsolute), 3);
                    Assert.Equal(channel + 2 * end, stream.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 3);
                    Assert.True(stream.PressureDrop.Convert(PressureType.KilopascalsAbsolute) <= 100);
                }
            }
        }

        // A side whose outlet moves the wrong way is a failed calculation of the model, as the
        // caller of the rating reports it.
        [Fact]
        public void AColdSideGivenTheWrongWayRoundFailsTheRating()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                CalculationException2 failed = Assert.Throws<CalculationException2>(() => Rating(35, 15).Calculate(() => false));
                Assert.Equal(ErrorCode.CalculationFailed, failed.Code);
            }
        }

        // A run the user stops comes back as a cancelled calculation, not as a failure.
        [Fact]
        public void AStoppedPlateRatingIsReportedAsCancelled()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                CalculationException2 stopped = Assert.Throws<CalculationException2>(() => Rating().Calculate(() => true));
                Assert.Equal(ErrorCode.Cancelled, stopped.Code);
            }
        }
    }
}
