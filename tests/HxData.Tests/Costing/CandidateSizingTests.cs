using System.Linq;
using Common;
using HxData.Model;
using HxData.Tests.Data;
using HxData.Tests.Thermal;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // The sizing run MainForm2 starts (ActiveDocument → AreaCalculator2.DoWork) on the parts
    // database. No run yields a priced candidate here: every candidate's limit checks
    // (CheckCostThreshold, CheckSettingLimit) read their settings under hidden names, and every
    // family's construction reads rating or stress curves under a hidden column name (the
    // flange choice; the spiral's allowable stress). So a candidate is taken as the run takes
    // it (BuildResult) up to its construction, under an overridden construction, and whole runs
    // are checked on what they report before the limit checks.
    public class CandidateSizingTests
    {
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        /// <summary>
        /// A GX plate model (0.5 m² plates, 3 mm channels, 0.1 m ports, one channel type) with
        /// its model control at site 1 (controlled: none at site 2), and an ASME schedule of one
        /// 80 mm nozzle size.
        /// </summary>
        internal static void AddPlateModel(TestDatabase db, int controlledSite = 1)
        {
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (3, 0, 'GX')");
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 42, 3)");
            db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel) VALUES (20, 10, 'GX-42')");
            db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, AllowablePressure, EnlargedLength, DepthHeight, AreaCoefficient, portPressure, portPressureConstant, split1, depth1, split2, depth2)"
                + " VALUES (30, 20, '2001-01-01 00:00:00', 0.003, 0.4, 0.5, 1, 0.006, 1, ?, 1, 0, 0, 0, 0)", (int)FlowRegime.Velocity);
            db.Execute("INSERT INTO ChnlConstant (chnlConstantId, modelCombId, chnlName, effectiveDate, portDiameter, slitResistance, volume, noNu, cNu, crNu1, crNu2, crNu3, xNu0, xNu1, xNu2, xNu3, noFp, cFp, crFp1, crFp2, crFp3, xFp0, xFp1, xFp2, xFp3)"
                + " VALUES (40, 20, 'T', '2001-01-01 00:00:00', 0.1, 0, 0.0006, 3, 0.3, 0, 0, 0, 0, 0.7, 0.7, 0.7, 3, 2.5, 0, 0, 0, 0, 0.25, 0.25, 0.25)");
            db.Execute("INSERT INTO CalcMethod (codeId, code, label) VALUES (7, ?, 'Normal')", (int)CalcMethods.Normal);
            db.Execute("INSERT INTO ChnlCombination (chnlCombinationId, chnlCombination, chnlType, calcMethodId, hot1ChnlConstantName, hot2ChnlConstantName, cld1ChnlConstantName, cld2ChnlConstantName) VALUES (8, 'TT', 'TT', 7, 'T', 'T', 'T', 'T')");
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (50, 1, 'AISI 316'), (51, ?, 'none')", (int)MetalMatlCodes.NA);
            db.Execute("INSERT INTO MatlThermalConductivity (matlCodeId, thermalConductivity) VALUES (50, 16)");
            db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (41, 0.6, '0.6 mm', 1)");
            db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, ?, 'none')", (int)GasketMatlCodes.NA);
            db.Execute("INSERT INTO ProductionLocation (productionLocationId, descr, productionLocationBit) VALUES (1, 'Site', 1)");
            db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', ?, 1)", (int)EngineeringStandards.ASME);
            db.Execute("INSERT INTO Schedule (scheduleId, description) VALUES (70, 'GASKETED')");
            db.Execute("INSERT INTO NominalSize (nominalSizeId, nominalSize) VALUES (60, '#80')");
            db.Execute("INSERT INTO ScheduleNominalSize (scheduleNominalSizeId, scheduleId, nominalSizeId, insideDiameter, wallThickness, productionLocationBitMask) VALUES (71, 70, 60, 0.08, 0.003, 0)");
            db.Execute("INSERT INTO ModelControl (modelControlId, modelId, asmeScheduleId, maxNoPlates, productionLocationBitMask) VALUES (90, 10, 70, 400, ?)", controlledSite);
        }

        /// <summary>
        /// The request the sizing form hands on, construction overridden to 316 plates of 0.6
        /// mm: a counter-current water/water rating, 1 kg/s 80→40 against 2 kg/s 20→40 in 20
        /// channels a side, nozzles at most 2 m/s, on every model of the database.
        /// </summary>
        internal static ExchangerSpecification Request(CurrencyRepository context)
        {
            ExchangerSpecification input = new ExchangerSpecification();
            input.RunType = RunType.Rating;
            input.FlowDirectionFluid = FlowDirectionFluid.CounterCurrent;
            input.HotSide = HeatExchangerSide.Side1;
            input.Heatload = new HeatUnit(HeatUnitType.KiloWatts, 167.2);
            input.NoOfSerialUnits = 1;
            input.FoulingResistance = new HxResistance(HxResistanceType.M2K_WATTS, 0);
            input.MaxNozzleVelocityLiquid = new Velocity(VelocityType.MeterPerSec, 2);
            input.ProductionLocation = context.ProductionLocations.Single();
            input.EngineeringStandard = context.EngineeringStandards.Single();
            input.OverrideConstruction = true;
            input.PlateMatlCode.Add(context.MetalMatlCodes.Single(m => m.codeId == 50));
            input.PlateThickness.Add(context.PlateThicknesses.Single());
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
                spec.DesignTemperature = C(100);
            }
            input.Models.AddRange(context.ModelCombs.Select(comb => new CalculationCase { ModelComb = comb }));
            return input;
        }

        [Fact]
        public void ACandidateIsCalculatedAndBuiltWithItsNozzles()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                CurrencyRepository context = new CurrencyRepository();
                ExchangerSpecification input = Request(context);
                ModelComb comb = context.ModelCombs.Single();
                ScheduleNominalSize size = context.Schedules.Single().ScheduleNominalSizes.Single();
                InOut<ScheduleNominalSize> nozzles = new InOut<ScheduleNominalSize>(size, size);
                PlateExchangerCalculator candidate = new PlateExchangerCalculator(context, input, input.Models.Single(),
                    comb.Model.GetModelControl(input.ProductionLocation), comb.GetChnlCombinations().Single(),
                    new[] { nozzles, nozzles }, input.PlateMatlCode.Single(), input.PlateThickness.Single(), 400,
                    new[] { context.GasketMatlCodes.Single(), context.GasketMatlCodes.Single() });

                ExchangerCase performance = candidate.Calculate(() => false);
                CalcState answer = AreaCalculator2.GetConstructionAnswer(candidate, candidate.GasketMatlCode, performance);

                // 20 channels a side and the closing plate.
                Assert.Equal(41, answer.NoOfPlates);
                Assert.Equal(new[] { NozzleFlow.HotInlet, NozzleFlow.HotOutlet, NozzleFlow.ColdInlet, NozzleFlow.ColdOutlet },
                    answer.NozzleList.Select(n => n.Flow).OrderBy(f => f).ToArray());
                Assert.All(answer.NozzleList, n => Assert.Equal(60, n.NominalSize.nominalSizeId));
                // An overridden construction is not priced.
                Assert.All(answer.NozzleList, n => Assert.Equal(0, n.Cost.Cost.Value));
                Assert.Same(answer.NozzleList.Single(n => n.Flow == NozzleFlow.ColdInlet), answer.NozzleList.flowLookup[NozzleFlow.ColdInlet]);
            }
        }

        [Fact]
        public void ARunStopsWithAMessageBeforeItsCandidates()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                CurrencyRepository context = new CurrencyRepository();

                // No nozzle velocity limit: the nozzle area can't be worked out.
                ExchangerSpecification noLimit = Request(context);
                noLimit.MaxNozzleVelocityLiquid = new Velocity(VelocityType.MeterPerSec, 0);
                CalculationResult3 result = new AreaCalculator2(context).Calculate(noLimit);
                Assert.Empty(result);
                Assert.Equal(StringTable.GetText2(86805), result.GetMessages().Single().Text);

                // An overridden construction names no plate material nor thickness.
                ExchangerSpecification unnamed = Request(context);
                unnamed.PlateMatlCode.Clear();
                unnamed.PlateThickness.Clear();
                result = new AreaCalculator2(context).Calculate(unnamed);
                Assert.Empty(result);
                Assert.Equal(new[] { StringTable.GetText2(86841), StringTable.GetText2(86899) }, result.GetMessages().Select(m => m.Text));
            }
        }

        [Fact]
        // Under an overridden construction the message names the site alone.
        public void AModelNotMadeAtTheSiteIsReported()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db, controlledSite: 2);
                CurrencyRepository context = new CurrencyRepository();
                CalculationResult3 result = new AreaCalculator2(context).Calculate(Request(context));

                Assert.Empty(result);
                Assert.Equal(string.Format(StringTable.GetText2(86958), "Site"), result.GetMessages().Single().Text);
            }
        }

        // Each candidate is sized on its own: one whose calculation fails is reported under its
        // model, not built nor priced, and the run goes on with the others.
        [Fact]
        public void ACandidateThatFailsItsCalculationIsReportedUnderItsModel()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                // A second size of the same model, with its own plate and channel constants.
                db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel) VALUES (21, 10, 'GX-42L')");
                db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, AllowablePressure, EnlargedLength, DepthHeight, AreaCoefficient, portPressure, portPressureConstant, split1, depth1, split2, depth2)"
                    + " SELECT 31, 21, effectiveDate, Length, Width, AllowablePressure, EnlargedLength, DepthHeight, AreaCoefficient, portPressure, portPressureConstant, split1, depth1, split2, depth2 FROM PlateConstant WHERE plateConstantId = 30");
                db.Execute("INSERT INTO ChnlConstant (chnlConstantId, modelCombId, chnlName, effectiveDate, portDiameter, slitResistance, volume, noNu, cNu, crNu1, crNu2, crNu3, xNu0, xNu1, xNu2, xNu3, noFp, cFp, crFp1, crFp2, crFp3, xFp0, xFp1, xFp2, xFp3)"
                    + " SELECT 41, 21, chnlName, effectiveDate, portDiameter, slitResistance, volume, noNu, cNu, crNu1, crNu2, crNu3, xNu0, xNu1, xNu2, xNu3, noFp, cFp, crFp1, crFp2, crFp3, xFp0, xFp1, xFp2, xFp3 FROM ChnlConstant WHERE chnlConstantId = 40");
                CurrencyRepository context = new CurrencyRepository();
                ExchangerSpecification input = Request(context);
                // The cold side now takes twice the heat the hot side gives.
                input.Sides[1].Outlet = C(60);

                CalculationResult3 result = new AreaCalculator2(context).Calculate(input);

                Assert.Empty(result);
                Assert.Equal(new[] { "GX-42", "GX-42L" }, result.GetMessages().Select(m => m.Model).OrderBy(m => m));
                Assert.All(result.GetMessages(), m => Assert.Equal(new HeatImbalanceException().Message, m.Text));
            }
        }
    }
}
