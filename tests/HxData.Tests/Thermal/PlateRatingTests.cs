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
        /// side in one pass, one unit, 0.1 m nozzles, friction as the channel constants give it.
        /// </summary>
        internal static PlateExchangerCalculator Rating(double coldInlet = 15, double coldOutlet = 35)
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

            ExchangerSpecification input = new ExchangerSpecification();
            input.RunType = RunType.Rating;
            input.FlowDirectionFluid = FlowDirectionFluid.CounterCurrent;
            input.HotSide = HeatExchangerSide.Side1;
            input.Heatload = new HeatUnit(HeatUnitType.KiloWatts, 250.8);
            // One unit, as the sizing form starts a rating (it refuses none).
            input.NoOfParallelUnits = 1;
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

            return new PlateExchangerCalculator(context, input, new CalculationCase { ModelComb = comb }, null, channels,
                new[] { nozzles, nozzles }, context.MetalMatlCodes.Single(), new PlateThickness { thickness = 0.6 }, 400, new GasketMatlCode[2]);
        }

        [Fact]
        public void PlateRatingGivesTheCaseOfTheRatedUnit()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                ExchangerCase result = Rating().Calculate(() => false);

                // 1.5 kg/s × 4.18 kJ/kgK × 40 K; 25 channels a side: 49 plates of 0.6 m².
                Assert.Equal(250.8, result.HeatLoad.Convert(HeatUnitType.KiloWatts), 1);
                Assert.Equal(49, result.NoOfParallelUnits);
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

                for (int side = 0; side < 2; side++)
                {
                    AnswerSideModel stream = result.Sides[side];
                    double flow = 1.5 * (side + 1);
                    Assert.Equal(new[] { 25, 0 }, stream.NoOfChannels);
                    Assert.Equal(new[] { 1, 0 }, stream.NoOfPasses);
                    Assert.Equal(25 * 0.0024, stream.Volume.Convert(VolumeType.CubicMeters), 9);
                    Assert.Equal(flow / 1000, stream.VolumeFlow.Convert(VolumeFlowType.CubicMetersPerSec), 9);
                    Assert.Equal(1, stream.WallViscosity.Convert(ViscosityType.CPS), 6);
                    Assert.Equal(40d / (side + 1) / lmtd, stream.Ntu, 4);
                    // The slot the calculator fills with the side's heat-transfer factor, (μ/μwall)^n:
                    // 1 for water of constant viscosity.
                    Assert.Equal(1, stream.ReynoldsNumber);
                    // The flow through 25 channels of 4 mm by 0.5 m, through a 0.1 m nozzle and a
                    // 0.12 m port.
                    Assert.Equal(flow / (1000 * 25 * 0.004 * 0.5), stream.ChannelVelocity.Convert(VelocityType.MeterPerSec), 6);
                    double nozzle = flow / (1000 * System.Math.PI / 4 * 0.1 * 0.1);
                    double port = flow / (1000 * System.Math.PI / 4 * 0.12 * 0.12);
                    Assert.Equal(nozzle, stream.InletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(nozzle, stream.OutletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(port, stream.InletPortVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(port, stream.OutletPortVelocity.Convert(VelocityType.MeterPerSec), 6);
                    // The channel friction: (flow a channel)² × 1e7 × Re^-0.25 / ρ in kPa, Re = 2 ×
                    // flow a channel / (0.5 m × 0.001 Pa·s).
                    double perChannel = flow / 25;
                    double channel = perChannel * perChannel * 1e7 * System.Math.Pow(2 * perChannel / 0.0005, -0.25) / 1000;
                    Assert.Equal(channel, stream.ShearStress.Convert(PressureType.KilopascalsAbsolute), 4);
                    // Each end's port loss: 0.01 × (m³/h)^1.424 × ρ/1000 × (25 + 25 + 1)/100 × 98066.5/2 Pa.
                    double end = 0.01 * System.Math.Pow(flow * 3.6, 1.424) * 0.51 * 98066.499999 / 2 / 1000;
                    Assert.Equal(2 * end, stream.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(2 * end, stream.PortPressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(channel + 2 * end, stream.ChannelPressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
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
