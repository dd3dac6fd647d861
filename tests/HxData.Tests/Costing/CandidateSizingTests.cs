using System.Collections.Generic;
using System.Linq;
using Common;
using Fluids;
using HxData.Model;
using HxData.Tests.Data;
using HxData.Tests.Thermal;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // The sizing run MainForm2 starts (ActiveDocument → AreaCalculator2.DoWork) on the parts
    // database. Every family's construction reads rating or stress curves under a hidden column
    // name (the flange choice; the spiral's allowable stress). So candidates are taken under an
    // overridden construction (but for one spiral's priced construction, whose curves are served
    // under the column name the program asks for), the limit checks (CheckCostThreshold,
    // CheckSettingLimit, CheckVelocityLimits) reading their settings from the test's database
    // under the keys the program asks for.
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
        /// mm: a counter-current water/water rating of one unit, 1 kg/s 80→40 against 2 kg/s
        /// 20→40 in 20 channels a side, nozzles at most 2 m/s, pressure drops up to 1000 kPa, on
        /// every model of the database.
        /// </summary>
        internal static ExchangerSpecification Request(CurrencyRepository context)
        {
            ExchangerSpecification input = new ExchangerSpecification();
            input.RunType = RunType.Rating;
            input.FlowDirectionFluid = FlowDirectionFluid.CounterCurrent;
            input.HotSide = HeatExchangerSide.Side1;
            input.Heatload = new HeatUnit(HeatUnitType.KiloWatts, 167.2);
            input.NoOfParallelUnits = 1;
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
                spec.MaxPressureDrop = new Pressure(PressureType.KilopascalsAbsolute, 1000);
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

        // The run with its checks: no cost limit, temperatures up to 1000 (the database unit), and
        // the nozzle velocity check on at 0.3 m/s, which the cold side's 2 kg/s through the 80 mm
        // nozzle passes (0.40 m/s) and the hot side's 1 kg/s does not (0.20 m/s).
        [Fact]
        public void ARunGivesItsCandidateWithItsSectionAndTheNozzleVelocityWarning()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                foreach (System.Tuple<int, string> setting in new[] { System.Tuple.Create(23516, "-1"), System.Tuple.Create(88753, "1000"),
                    System.Tuple.Create(88861, StringTable.GetText2(4018)), System.Tuple.Create(88889, "0.3"), System.Tuple.Create(87822, "-") })
                    db.Execute("INSERT INTO Setting (setting, value) VALUES (?, ?)", StringTable.GetText2(setting.Item1), setting.Item2);
                CurrencyRepository context = new CurrencyRepository();
                CalculationResult3 result = new AreaCalculator2(context).Calculate(Request(context));

                ModelOutput candidate = Assert.Single(result);
                Assert.Empty(result.GetMessages());
                ExchangerCase performance = candidate.Performance;
                // 1 kg/s × 4.18 kJ/kgK × 40 K over 20 + 20 - 1 = 39 plates of 0.5 m² in one unit,
                // 40 and 20 K at the ends.
                double lmtd = 20 / System.Math.Log(2);
                Assert.Equal(167.2, performance.HeatLoad.Convert(HeatUnitType.KiloWatts), 1);
                Assert.Equal(19.5, performance.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                Assert.Equal(1, performance.TotalUnits);
                Assert.Equal(lmtd, performance.LMTD.Convert(TemperatureIntervalType.Celsius), 3);
                double[] films = performance.Sides.Select(side => side.FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K)).ToArray();
                Assert.Equal(System.Math.Pow(2, 0.7), films[1] / films[0], 4);
                // No fouling: the clean U is the service U of both films and the 0.6 mm wall.
                double service = 1 / (1 / films[0] + 1 / films[1] + 0.0006 / 16);
                Assert.Equal(service, performance.URequired.Convert(HeatCoefficientType.WATTS_M2K), 2);
                Assert.Equal(service, performance.UClean.Convert(HeatCoefficientType.WATTS_M2K), 2);
                double required = 167200 / (19.5 * lmtd);
                Assert.Equal((service / required - 1) * 100, performance.Oversurface, 2);

                // The one section is the whole exchanger, with the case's own figures.
                AnswerHolder section = Assert.Single(performance.Details);
                Assert.Equal(167.2, section.Duty.Convert(HeatUnitType.KiloWatts), 1);
                Assert.Equal(19.5, section.Area.Convert(AreaType.MeterSqrd), 6);
                Assert.Equal(lmtd, section.Lmtd.Convert(TemperatureIntervalType.Celsius), 3);
                Assert.Equal(service, section.CleanCoefficient.Convert(HeatCoefficientType.WATTS_M2K), 2);
                Assert.Equal(service, section.ServiceCoefficient.Convert(HeatCoefficientType.WATTS_M2K), 2);
                Assert.Equal(required, section.RequiredCoefficient.Convert(HeatCoefficientType.WATTS_M2K), 2);
                Assert.Equal(0, section.FoulingMargin.Convert(HxResistanceType.M2K_WATTS), 9);
                double[][] temperatures = { new[] { 80d, 40d }, new[] { 20d, 40d } };
                for (int side = 0; side < 2; side++)
                {
                    Assert.Equal(films[side], section.FilmCoefficients[side].Convert(HeatCoefficientType.WATTS_M2K), 6);
                    // The side's drop is both ports' loss (the port constant 1, 20 + 20 + 1
                    // channels): the request names no performance factor, and the solver scales
                    // the channel friction by its factor B, 0 here.
                    double flow = side + 1;
                    double ports = 2 * System.Math.Pow(flow * 3.6, 1.424) * 0.41 * 98066.5 / 2 / 1000;
                    Assert.Equal(ports, performance.Sides[side].PressureDrop.Convert(PressureType.KilopascalsAbsolute), 3);
                    Assert.Equal(ports, section.PressureDrops[side].Convert(PressureType.KilopascalsAbsolute), 3);
                    Assert.Equal(temperatures[side][0], section.Temperatures[side].Inlet.Convert(TemperatureType.Celsius), 6);
                    Assert.Equal(temperatures[side][1], section.Temperatures[side].Outlet.Convert(TemperatureType.Celsius), 6);
                    // flow / (ρ π/4 d²) through the 80 mm nozzles.
                    Assert.Equal(flow / (1000 * System.Math.PI / 4 * 0.08 * 0.08), performance.Sides[side].InletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                }

                ValidationMessage warning = Assert.Single(candidate.Messages, m => m.Text == StringTable.GetText2(88906));
                Assert.Equal(MessageSeverity.Warning, warning.Severity);
            }
        }

        // An all-welded (SPW) candidate warns of a vapour break when a side enters with vapour
        // less than 5 K from the other stream: steam condensing at 100 °C against water heated
        // from 20 to 97 °C does, water cooled from 80 °C against water heated to 77 °C does not.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnAllWeldedCandidateWarnsOfVapourEnteringCloseToTheOtherStream(bool steam)
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPlateModel(db);
                db.Execute("UPDATE FamilyCode SET code = ?, label = 'SPW' WHERE codeId = 3", (int)FamilyCodes.SPW);
                db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '-1'), (?, '-')", StringTable.GetText2(23533), StringTable.GetText2(87822));
                CurrencyRepository context = new CurrencyRepository();
                ExchangerSpecification input = Request(context);
                ChannelSpec hot = input.Sides[0], cold = input.Sides[1];
                double coldOutlet = 77;
                if (steam)
                {
                    // Saturated steam in, condensate out, at the flow the duty condenses.
                    RalriroFluid water = RalriroFluid.GetFluids().Find(f => f.FluidNumber == 5);
                    Temperature saturation = water.GetDewTemperature();
                    coldOutlet = saturation.Convert(TemperatureType.Celsius) - 3;
                    hot.Fluid = water;
                    hot.Inlet = saturation;
                    hot.Outlet = saturation.Clone();
                    hot.InletVaporQuality = new VaporFraction(VaporFractionType.Mass, 1);
                    hot.OutletVaporQuality = new VaporFraction(VaporFractionType.Mass, 0);
                    hot.InletVaporQualityUserSpecified = hot.OutletVaporQualityUserSpecified = true;
                    hot.MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 2 * 4.18 * (coldOutlet - 20) / water.GetLatentHeat(saturation).Convert(LatentHeatType.KJ_KG));
                    hot.MassFlowUserSpecified = false;
                    hot.DesignTemperature = cold.DesignTemperature = C(150);
                    input.Heatload = new HeatUnit(HeatUnitType.KiloWatts, 2 * 4.18 * (coldOutlet - 20));
                }
                else
                {
                    cold.MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 40d / 57);
                }
                cold.Outlet = C(coldOutlet);
                double hotOutlet = hot.Outlet.Convert(TemperatureType.Celsius);

                ModelOutput candidate = Assert.Single(new AreaCalculator2(context).Calculate(input));

                // Each side's vapour fraction and approach at its inlet, then its outlet; counter-
                // current, so the hot inlet meets the cold outlet.
                AnswerSideModel[] sides = candidate.Performance.Sides.ToArray();
                Assert.Equal(steam ? new[] { 1d, 0 } : new[] { 0d, 0 }, sides[0].VaporLoads);
                Assert.Equal(new[] { 0d, 0 }, sides[1].VaporLoads);
                Assert.Equal(3, sides[0].Approaches[0], 6);
                Assert.Equal(hotOutlet - 20, sides[0].Approaches[1], 6);
                Assert.Equal(hotOutlet - 20, sides[1].Approaches[0], 6);
                Assert.Equal(3, sides[1].Approaches[1], 6);
                Assert.Equal(steam ? 1 : 0, candidate.Messages.Count(m => m.Text == StringTable.GetText2(87745) && m.Severity == MessageSeverity.Warning));
            }
        }

        // A spiral's construction takes the case's empty channel names per side, so its nozzles
        // are chosen: under an overridden construction here, since the priced one reads the
        // plate's allowable stress under a hidden column name before it comes to its nozzles.
        [Fact]
        public void ASpiralCandidateIsBuiltWithItsNozzles()
        {
            using (TestDatabase db = new TestDatabase())
            {
                PlateRatingTests.AddSpiralModel(db);
                PlateExchangerCalculator candidate = PlateRatingTests.Spiral(new CurrencyRepository(), RunType.Rating);

                CalcState answer = AreaCalculator2.GetConstructionAnswer(candidate, candidate.GasketMatlCode, candidate.Calculate(() => false));

                Assert.Equal(new[] { NozzleFlow.HotInlet, NozzleFlow.HotOutlet, NozzleFlow.ColdInlet, NozzleFlow.ColdOutlet },
                    answer.NozzleList.Select(n => n.Flow).OrderBy(f => f).ToArray());
                Assert.All(answer.NozzleList, n => Assert.Equal(60, n.NominalSize.nominalSizeId));
            }
        }

        /// <summary>
        /// The spiral model with what its priced construction reads: the stress, modulus and rating
        /// curves under the column name the program asks for, the 316, carbon steel and support
        /// plates, a gasket and a flange with their prices, and an M24 bolt.
        /// </summary>
        private static void AddPricedSpiral(TestDatabase db)
        {
            PlateRatingTests.AddSpiralModel(db);
            db.Execute("ALTER TABLE DataPointDetail ADD COLUMN " + StringTable.Get(9909) + " INTEGER");
            db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (1, 'stress'), (2, 'modulus')");
            db.Execute("INSERT INTO DataPointDetail (dataPointDetailId, dataPointId, x, y, " + StringTable.Get(9909) + ") VALUES (1, 1, 150000000, 273.15, 1), (2, 1, 150000000, 673.15, 1), (3, 2, 200000000000, 273.15, 2), (4, 2, 200000000000, 673.15, 2)");
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (52, ?, 'CS'), (5, 999, 'support')", (int)MetalMatlCodes.Carbon_Steel);
            db.Execute("INSERT INTO MatlAllowableStress (matlAllowableStressId, matlCodeId, dataPointId) VALUES (1, 50, 1), (2, 52, 1)");
            db.Execute("INSERT INTO MatlElasticModulus (matlElasticModulusId, matlCodeId, dataPointId) VALUES (1, 50, 2), (2, 52, 2)");
            db.Execute("INSERT INTO MatlRating (matlRatingId, matlCodeId, dataPointId) VALUES (1, 50, 1), (2, 52, 1)");
            db.Execute("INSERT INTO MatlDensity (matlCodeId, density) VALUES (50, 8000), (52, 7850)");
            db.Execute("INSERT INTO ModelPlate (modelPlateId, modelId, matlCodeId, plateThicknessId, productionLocationBitMask) VALUES (1, 10, 50, 41, 1), (2, 10, 52, 41, 1), (3, 10, 5, 41, 1)");
            db.Execute("INSERT INTO ModelGasket (modelGasketId, modelId, matlCodeId, productionLocationBitMask) VALUES (1, 10, 30, 1)");
            db.Execute("INSERT INTO Currency (currencyId, description, rate, isBase) VALUES (1, 'US Dollar', 1, 1)");
            db.Execute("INSERT INTO CostType (costTypeId, description, enumValue) VALUES (1, 'base', ?)", (int)CostTypes.BaseCost);
            db.Execute("INSERT INTO ModelGasketCost (modelGasketCostId, modelGasketId, costTypeId, cost, divisor, currencyId, effectiveDate, productionLocationBitMask) VALUES (1, 1, 1, 10, 1, 1, '2001-01-01 00:00:00', 1)");
            db.Execute("INSERT INTO ConnectionCode (codeId, code, label, pipeRequired, showOnGui) VALUES (1, 1, 'c', 0, 1)");
            db.Execute("INSERT INTO RatingCode (codeId, code, label) VALUES (1, 1, 'r')");
            db.Execute("INSERT INTO NozzleRating (nozzleRatingId, ratingCodeId, engineeringStandardId, metalMatlCodeId, dataPointId) VALUES (1, 1, 60, 50, 1)");
            db.Execute("INSERT INTO Flange (flangeId, connectionCodeId, matlCodeId, nominalSizeId, nozzleRatingId, weight) VALUES (1, 1, 50, 60, 1, 10)");
            db.Execute("INSERT INTO ModelFlange (modelFlangeId, modelId, flangeId, locationBit, productionLocationBitMask) VALUES (1, 10, 1, 255, 1)");
            db.Execute("INSERT INTO BoltDiameterCode (boltDiameter, codeId, code, label) VALUES (0.024, 1, 1, 'M24')");
        }

        /// <summary>The priced construction of the rated spiral, its end covers of the given material.</summary>
        private static SpiralDesign PricedSpiral(int cover)
        {
            PlateExchangerCalculator candidate = PlateRatingTests.Spiral(new CurrencyRepository(), RunType.Rating);
            candidate.InputData.OverrideConstruction = false;
            candidate.InputData.endCoverMaterial = new CurrencyRepository().MetalMatlCodes.Single(m => m.codeId == cover);
            candidate.InputData.LengthStudPitch = new[] { new Length(LengthType.MilliMeter, 80), new Length(LengthType.MilliMeter, 90) };
            candidate.InputData.WidthStudPitch = new[] { new Length(LengthType.MilliMeter, 100), new Length(LengthType.MilliMeter, 100) };
            foreach (ChannelSpec spec in candidate.InputData.Sides)
                spec.DesignTemperature = C(100);
            return (SpiralDesign)AreaCalculator2.GetConstructionAnswer(candidate, candidate.GasketMatlCode, candidate.Calculate(() => false));
        }

        // The priced spiral construction, with the stress, modulus and rating curves served under
        // the column name the program asks for: carbon steel end covers are lined, both of them,
        // in the 316 plate material of the thinnest standard thickness (0.6 mm), and the empty
        // weight (with its 5%) and the operating weight carry both linings; 316 covers have none.
        [Fact]
        public void BothLinedEndCoversCountInTheSpiralsWeights()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPricedSpiral(db);
                SpiralDesign lined = PricedSpiral(52), unlined = PricedSpiral(50);

                // A lining is a disc of the cover's diameter (the shell's outside and a rim each
                // side), 0.6 mm of 8000 kg/m³.
                double cover = lined.ShellOutsideDiameter.Convert(LengthType.Meter) + 2 * lined.BodyFlangeThickness.Convert(LengthType.Meter);
                double lining = System.Math.PI / 4 * cover * cover * 0.0006 * 8000;
                Assert.Equal(unlined.ShellOutsideDiameter.Convert(LengthType.Meter), lined.ShellOutsideDiameter.Convert(LengthType.Meter), 9);
                Assert.Equal(2 * lining * 1.05, lined.DryWeight.Convert(MassType.KiloGrams) - unlined.DryWeight.Convert(MassType.KiloGrams), 6);
                Assert.Equal(2 * lining * 1.05, lined.OperatingWeight.Convert(MassType.KiloGrams) - unlined.OperatingWeight.Convert(MassType.KiloGrams), 6);
            }
        }

        // A spiral of 4 mm plates, its two coils of 20 m welded top-down with open-rolled channels,
        // is welded in two passes, as plates over 2.5 mm up to 4 mm are (only thicker ones take
        // three): 2 x (2 h setup + 40 m / 5) = 20 h at the site's spiral labour rate of 50.
        [Fact]
        public void FourMillimetreSpiralPlatesAreWeldedInTwoPasses()
        {
            using (TestDatabase db = new TestDatabase())
            {
                AddPricedSpiral(db);
                db.Execute("UPDATE PlateThickness SET thickness = 4, description = '4 mm' WHERE plateThicknessId = 41");
                db.Execute("INSERT INTO CostType (costTypeId, description, enumValue) VALUES (2, 'spiral labour', ?)", (int)CostTypes.SpiralPerHourLaborRate);
                db.Execute("INSERT INTO ModelCost (modelCostId, modelId, costTypeId, cost, divisor, currencyId, effectiveDate, productionLocationBitMask) VALUES (1, 10, 2, 50, 1, 1, '2001-01-01 00:00:00', 1)");

                SpiralDesign spiral = PricedSpiral(50);

                Assert.Equal(4, spiral.PlateThickness.Thickness.Convert(LengthType.MilliMeter), 9);
                Assert.Equal(20 * 50, ((CostBreakdownReport)spiral.Breakdown).LaborContingency.Cost.Value, 6);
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

        // The choice of candidates keeps the cheapest of each model and, when none of those is a
        // single unit, puts the cheapest single unit second: a rated exchanger of one unit is one,
        // two parallel units are not.
        [Fact]
        public void TheChoiceTakesInTheCheapestSingleUnit()
        {
            using (TestDatabase db = new TestDatabase())
            {
                PlateRatingTests.AddPlateModel(db);
                ExchangerCase single = PlateRatingTests.Rating().Calculate(() => false);
                ExchangerCase twin = PlateRatingTests.Rating(parallelUnits: 2).Calculate(() => false);
                Assert.Equal(1, single.TotalUnits);
                Assert.Equal(2, twin.TotalUnits);

                int kept = CandidateSelector.MaxCandidates;
                Currency euro = new Currency { description = "EUR", rate = 1 };
                ModelOutput[] twins = Enumerable.Range(1, kept).Select(id => new ModelOutput(null, new CalculationCase { ModelComb = new ModelComb { modelCombId = id } },
                    twin, new ConstructionQuote { TotalPrice = new Pricing2(new Money(euro, id), new Money(euro, id)) })).ToArray();
                ModelOutput one = new ModelOutput(null, new CalculationCase { ModelComb = new ModelComb { modelCombId = kept + 1 } },
                    single, new ConstructionQuote { TotalPrice = new Pricing2(new Money(euro, kept + 1), new Money(euro, kept + 1)) });
                CandidateSelector selector = new CandidateSelector(false);
                int offset = 0;
                foreach (ModelOutput candidate in twins.Concat(new[] { one }))
                    selector.AddCandidate(candidate, ref offset);

                Assert.Equal(new List<ModelOutput> { twins[0], one }.Concat(twins.Skip(1)), selector.CandidateList);
                Assert.Equal(string.Format(StringTable.tne(91275), kept + 1), one.Name);
            }
        }
    }
}
