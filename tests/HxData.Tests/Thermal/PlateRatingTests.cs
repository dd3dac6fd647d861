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
        /// A GX plate model whose plate constants give 0.5 m² plates, 3 mm channels and 0.1 m ports,
        /// with one channel type of single power-law correlations on both sides.
        /// </summary>
        private static void AddPlateModel(TestDatabase db)
        {
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (3, 0, 'GX')");
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 42, 3)");
            db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel) VALUES (20, 10, 'GX-42')");
            db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, AllowablePressure, EnlargedLength, DepthHeight, AreaCoefficient, portPressure, portPressureConstant, split1, depth1, split2, depth2)"
                + " VALUES (30, 20, '2001-01-01 00:00:00', 0.003, 0.4, 0.5, 1, 0.006, 1, ?, 1, 0, 0, 0, 0)", (int)FlowRegime.Velocity);
            db.Execute("INSERT INTO ChnlConstant (chnlConstantId, modelCombId, chnlName, effectiveDate, portDiameter, slitResistance, volume, noNu, cNu, crNu1, crNu2, crNu3, xNu0, xNu1, xNu2, xNu3, noFp, cFp, crFp1, crFp2, crFp3, xFp0, xFp1, xFp2, xFp3)"
                + " VALUES (40, 20, 'T', '2001-01-01 00:00:00', 0.1, 0, 0.0006, 3, 0.3, 0, 0, 0, 0, 0.7, 0.7, 0.7, 3, 2.5, 0, 0, 0, 0, 0.25, 0.25, 0.25)");
            db.Execute("INSERT INTO CalcMethod (codeId, code, label) VALUES (7, ?, 'Normal')", (int)CalcMethods.Normal);
            db.Execute("INSERT INTO ChnlCombination (chnlCombinationId, chnlCombination, calcMethodId) VALUES (8, 'TT', 7)");
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (50, 1, 'AISI 316')");
            db.Execute("INSERT INTO MatlThermalConductivity (matlCodeId, thermalConductivity) VALUES (50, 16)");
            db.Execute("INSERT INTO NominalSize (nominalSizeId, nominalSize) VALUES (60, '#80')");
        }

        /// <summary>The rating of a water/water unit on the plate model, as the area search hands it on.</summary>
        private static PlateExchangerCalculator Rating()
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
            ScheduleNominalSize nozzle = new ScheduleNominalSize { nominalSizeId = 60, insideDiameter = 0.08 };
            InOut<ScheduleNominalSize> nozzles = new InOut<ScheduleNominalSize>(nozzle, nozzle);

            // A counter-current water/water rating, its four temperatures and duty balanced as
            // the sizing form hands them on: 1 kg/s 80→40 against 2 kg/s 20→40.
            ExchangerSpecification input = new ExchangerSpecification();
            input.RunType = RunType.Rating;
            input.FlowDirectionFluid = FlowDirectionFluid.CounterCurrent;
            input.HotSide = HeatExchangerSide.Side1;
            input.Heatload = new HeatUnit(HeatUnitType.KiloWatts, 167.2);
            input.NoOfSerialUnits = 1;
            input.FoulingResistance = new HxResistance(HxResistanceType.M2K_WATTS, 0);
            double[][] temperatures = { new[] { 80d, 40d }, new[] { 20d, 40d } };
            for (int side = 0; side < 2; side++)
            {
                ChannelSpec spec = input.Sides[side];
                spec.Fluid = HeatBalanceTests.Water();
                spec.Inlet = C(temperatures[side][0]);
                spec.Outlet = C(temperatures[side][1]);
                spec.InletUserSpecified = spec.OutletUserSpecified = true;
                spec.InletVaporQuality = new VaporFraction();
                spec.OutletVaporQuality = new VaporFraction();
                spec.MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, side + 1);
                spec.MassFlowUserSpecified = true;
                spec.NoOfPassesSplit1 = 1;
                spec.NoOfChannelsSplit1 = 20;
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

                Assert.Equal(167.2, result.HeatLoad.Convert(HeatUnitType.KiloWatts), 1);
                // 20 channels a side in one pass: 39 heat-transferring plates of 0.5 m².
                Assert.Equal(39, result.NoOfParallelUnits);
                Assert.Equal(19.5, result.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                Assert.Equal(20 / System.Math.Log(2), result.LMTD.Convert(TemperatureIntervalType.Celsius), 1);
                Assert.Equal(new[] { 20, 0 }, result.Sides[0].NoOfChannels);
                // Each side's channel volume is its channel count times one channel's volume.
                Assert.Equal(20 * 0.0006, result.Sides[1].Volume.Convert(VolumeType.CubicMeters), 9);
                Assert.True(result.Sides[0].PressureDrop.Convert(PressureType.KilopascalsAbsolute) > 0);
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
