using System;
using System.Linq;
using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // The plate assembly choice of a sizing run (PlateAssemblyCalculator.GetPlateAssy) on an
    // all-welded model read from the parts database: the cheapest rated plate at the site. The
    // design pressure is overridden: the rating curves are read through a hidden column name.
    public class PlateAssemblyTests
    {
        private static void AddTwoRatedPlates(TestDatabase db)
        {
            // Maxchanger (family code 30), all-welded: no gasket filter.
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 30, 'MX')");
            // The ratings below name this gasket row (id 30) even though an all-welded model has
            // no gasket.
            db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, 0, 'none')");
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 12, 1)");
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (20, 1, '304 SS'), (21, 2, '316 SS')");
            db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (40, 0.8, '0.8 mm', 1)");
            // Its enumValue 1 matches engineeringStandardBitMask 1 in the ratings.
            db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', 1, 1)");
            // The enumValue is the BaseCost value, so the costs of costTypeId 5 below are base
            // costs.
            db.Execute("INSERT INTO CostType (costTypeId, description, enumValue) VALUES (5, 'base', ?)", (int)CostTypes.BaseCost);
            // The 304 plate costs 200, the 316 plate 100; both are made everywhere.
            db.Execute("INSERT INTO ModelPlate (modelPlateId, modelId, matlCodeId, plateThicknessId, productionLocationBitMask) VALUES (80, 10, 20, 40, 0), (81, 10, 21, 40, 0)");
            db.Execute("INSERT INTO ModelPlateCost (modelPlateCostId, modelPlateId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (1, 80, 5, 200, 1, '2001-01-01 00:00:00', 0), (2, 81, 5, 100, 1, '2001-01-01 00:00:00', 0)");
            // In the ratings below, mask 3 holds bits 1 and 2, so it covers sites 1 and 2; mask 1
            // covers site 1 only.
            db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (50, 'rating')");
            // The 304 assembly is rated at sites 1 and 2, the 316 one at site 1 only.
            db.Execute("INSERT INTO PlateAssemblyRating (plateAssemblyRatingId, modelId, plateMatlCodeId, plateThicknessId, gasketMatlCodeId, dataPointId, engineeringStandardBitMask, productionLocationBitMask) VALUES (70, 10, 20, 40, 30, 50, 1, 3), (71, 10, 21, 40, 30, 50, 1, 1)");
        }

        /// <summary>
        /// Every requested nozzle and gasket list is an empty array, not null. Only the inlet
        /// temperature is set.
        /// </summary>
        private static HxRemoting.Input.v2.InputSide Side(double inletCelsius)
        {
            return new HxRemoting.Input.v2.InputSide
            {
                Inlet = new Temperature(TemperatureType.Celsius, inletCelsius),
                NozzleMatlCodeInlet = new MetalMatlCode[0],
                NozzleMatlCodeOutlet = new MetalMatlCode[0],
                NozzleDiameterInlet = new NominalSize[0],
                NozzleDiameterOutlet = new NominalSize[0],
                NozzleTypeInlet = new ConnectionCode[0],
                NozzleTypeOutlet = new ConnectionCode[0],
                GasketMatlCode = new GasketMatlCode[0]
            };
        }

        /// <summary>
        /// Runs the choice at a site for the requested plate materials (none: any) and gives the
        /// chosen plate material's id.
        /// </summary>
        private static int ChoosePlate(int site, params int[] requestedMaterials)
        {
            // A new catalogue reads the rows the test inserted. Single() throws if the setup
            // leaves no model or more than one.
            var context = new CurrencyCatalog();
            HxData.Model.Model model = context.Models.Single();
            // Both side inlets, 90 and 20 °C, are at or below the 100 °C used as the maximum side
            // temperature and as the design temperature.
            var input = new ExchangerModel
            {
                MaxSideTemperature = new Temperature(TemperatureType.Celsius, 100),
                SideInputs = new[] { new InputSnapshot(Side(90)), new InputSnapshot(Side(20)) }
            };
            MetalMatlCode plateMatl;
            PlateThickness thickness;
            GasketMatlCode gasket1, gasket2;
            PlateAssemblyCalculator.GetPlateAssy(new Pressure(PressureType.BarGauge, 10), new Temperature(TemperatureType.Celsius, 100), true, false,
                model, context.EngineeringStandards.Single(), new ProductionLocation { productionLocationBit = site },
                context.MetalMatlCodes.Where(m => requestedMaterials.Contains(m.codeId)).ToList(), new PlateThickness[0], new GasketMatlCode[0], new GasketMatlCode[0],
                out plateMatl, out thickness, out gasket1, out gasket2, input, new ModelComb { nominalModel = "MX12" });
            // Only thickness 40 exists, so every choice in these tests must come back with it.
            Assert.Equal(40, thickness.plateThicknessId);
            return plateMatl.codeId;
        }

        [Fact]
        public void TheCheapestPlateRatedAtTheSiteIsChosen()
        {
            using (var db = new TestDatabase())
            {
                AddTwoRatedPlates(db);

                // At site 1 both plates are rated, and 316 (id 21) costs 100 against 200 for 304.
                Assert.Equal(21, ChoosePlate(1));
                // At site 2 only the dearer 304 plate is rated.
                Assert.Equal(20, ChoosePlate(2));
                // A requested material narrows the choice.
                Assert.Equal(20, ChoosePlate(1, 20));
            }
        }

        /// <summary>
        /// The two failures throw different exceptions. No rating at the site gives
        /// StorageFullException. Ratings with none for the requested material give
        /// SyncFailureException.
        /// </summary>
        [Fact]
        public void NoRatingOrNoRatedRequestedMaterialIsAnError()
        {
            using (var db = new TestDatabase())
            {
                AddTwoRatedPlates(db);

                // Nothing is rated at site 4.
                Assert.Throws<StorageFullException>(() => ChoosePlate(4));
                // At site 2 only the 304 plate is rated, and the user asked for 316.
                Assert.Throws<SyncFailureException>(() => ChoosePlate(2, 21));
            }
        }
        // A plate-welded model (SPW, family code 37) takes the cheapest plate at least as thick as
        // its design pressure needs: 0.8 mm from 40 bar g, 1 mm from 65 bar g.
        [Fact]
        public void APlateWeldedModelTakesThePlateItsDesignPressureNeeds()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 37, 'SPW')");
                db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, 0, 'none')");
                db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 17, 1)");
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (20, 1, '304 SS')");
                // Three thicknesses of one 304 plate: 0.6 mm (id 40), 0.8 mm (41) and 1 mm (42).
                db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (40, 0.6, '0.6 mm', 1), (41, 0.8, '0.8 mm', 1), (42, 1, '1 mm', 1)");
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', 1, 1)");
                db.Execute("INSERT INTO CostType (costTypeId, description, enumValue) VALUES (5, 'base', ?)", (int)CostTypes.BaseCost);
                // The thinner the plate, the cheaper.
                db.Execute("INSERT INTO ModelPlate (modelPlateId, modelId, matlCodeId, plateThicknessId, productionLocationBitMask) VALUES (80, 10, 20, 40, 0), (81, 10, 20, 41, 0), (82, 10, 20, 42, 0)");
                db.Execute("INSERT INTO ModelPlateCost (modelPlateCostId, modelPlateId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (1, 80, 5, 100, 1, '2001-01-01 00:00:00', 0), (2, 81, 5, 200, 1, '2001-01-01 00:00:00', 0), (3, 82, 5, 300, 1, '2001-01-01 00:00:00', 0)");
                db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (50, 'rating')");
                // These ratings carry site mask 0, yet the choice at site 1 below must find them.
                db.Execute("INSERT INTO PlateAssemblyRating (plateAssemblyRatingId, modelId, plateMatlCodeId, plateThicknessId, gasketMatlCodeId, dataPointId, engineeringStandardBitMask, productionLocationBitMask) VALUES (70, 10, 20, 40, 30, 50, 1, 0), (71, 10, 20, 41, 30, 50, 1, 0), (72, 10, 20, 42, 30, 50, 1, 0)");
                var context = new CurrencyCatalog();
                HxData.Model.Model model = context.Models.Single();
                var input = new ExchangerModel
                {
                    MaxSideTemperature = new Temperature(TemperatureType.Celsius, 100),
                    SideInputs = new[] { new InputSnapshot(Side(90)), new InputSnapshot(Side(20)) }
                };
                // This runs the choice at site 1 at the given design pressure in bar g and gives
                // the chosen thickness id.
                Func<double, int> thicknessAt = barg =>
                {
                    MetalMatlCode plateMatl;
                    PlateThickness thickness;
                    GasketMatlCode gasket1, gasket2;
                    PlateAssemblyCalculator.GetPlateAssy(new Pressure(PressureType.BarGauge, barg), new Temperature(TemperatureType.Celsius, 100), true, false,
                        model, context.EngineeringStandards.Single(), new ProductionLocation { productionLocationBit = 1 },
                        new MetalMatlCode[0], new PlateThickness[0], new GasketMatlCode[0], new GasketMatlCode[0],
                        out plateMatl, out thickness, out gasket1, out gasket2, input, new ModelComb { nominalModel = "SPW17" });
                    return thickness.plateThicknessId;
                };

                // At 10 bar g every thickness qualifies, so the 0.6 mm plate at 100 is cheapest.
                Assert.Equal(40, thicknessAt(10));
                // At 40.5 bar g 0.6 mm is too thin, leaving 0.8 mm (200) as the cheapest. At 65.5
                // only 1 mm (300) is left.
                Assert.Equal(41, thicknessAt(40.5));
                Assert.Equal(42, thicknessAt(65.5));
            }
        }

        [Fact]
        public void AGasketedModelTakesTheAssemblyOfTheRequestedGasket()
        {
            using (var db = new TestDatabase())
            {
                // A gasketed model (family code 2) with one plate at 0.5 mm rated with NBR and at
                // 0.6 mm rated with EPDM; both gaskets are made for it.
                db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 2, 'GL')");
                db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 20, 1)");
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (20, 1, '304 SS')");
                db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (40, 0.5, '0.5 mm', 1), (41, 0.6, '0.6 mm', 1)");
                // The gasket rows carry the GasketMatlCodes values, so ids 30, 31 and 32 are NBR,
                // EPDM and FKM.
                db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, ?, 'NBR'), (31, ?, 'EPDM'), (32, ?, 'FKM')", (int)GasketMatlCodes.NBR, (int)GasketMatlCodes.EPDM, (int)GasketMatlCodes.FKM);
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', 1, 1)");
                db.Execute("INSERT INTO ModelPlate (modelPlateId, modelId, matlCodeId, plateThicknessId, productionLocationBitMask) VALUES (80, 10, 20, 40, 0), (81, 10, 20, 41, 0)");
                // Only NBR and EPDM are made for the model. FKM has a code row but no ModelGasket
                // row and no rating.
                db.Execute("INSERT INTO ModelGasket (modelGasketId, modelId, matlCodeId, productionLocationBitMask) VALUES (90, 10, 30, 0), (91, 10, 31, 0)");
                db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (50, 'rating')");
                db.Execute("INSERT INTO PlateAssemblyRating (plateAssemblyRatingId, modelId, plateMatlCodeId, plateThicknessId, gasketMatlCodeId, dataPointId, engineeringStandardBitMask, productionLocationBitMask) VALUES (70, 10, 20, 40, 30, 50, 1, 0), (71, 10, 20, 41, 31, 50, 1, 0)");
                var context = new CurrencyCatalog();
                HxData.Model.Model model = context.Models.Single();
                var input = new ExchangerModel
                {
                    MaxSideTemperature = new Temperature(TemperatureType.Celsius, 100),
                    SideInputs = new[] { new InputSnapshot(Side(90)), new InputSnapshot(Side(20)) }
                };
                Func<int, Tuple<PlateThickness, GasketMatlCode, GasketMatlCode>> choose = gasketId =>
                {
                    MetalMatlCode plateMatl;
                    PlateThickness thickness;
                    GasketMatlCode gasket1, gasket2;
                    // This holds the one gasket of that id, or is empty if no row has it. The same
                    // array is requested for both sides.
                    GasketMatlCode[] requested = context.GasketMatlCodes.Where(g => g.codeId == gasketId).ToArray();
                    PlateAssemblyCalculator.GetPlateAssy(new Pressure(PressureType.BarGauge, 10), new Temperature(TemperatureType.Celsius, 100), true, false,
                        model, context.EngineeringStandards.Single(), new ProductionLocation { productionLocationBit = 1 },
                        new MetalMatlCode[0], new PlateThickness[0], requested, requested,
                        out plateMatl, out thickness, out gasket1, out gasket2, input, new ModelComb { nominalModel = "GL20" });
                    return Tuple.Create(thickness, gasket1, gasket2);
                };

                // EPDM (31) is rated only with the 0.6 mm plate (41).
                var epdm = choose(31);
                Assert.Equal(41, epdm.Item1.plateThicknessId);
                Assert.Equal(31, epdm.Item2.codeId);
                // The second side asked for the same gasket, so it takes the same assembly's.
                Assert.Equal(31, epdm.Item3.codeId);
                // NBR (30) is rated only with the 0.5 mm plate (40).
                Assert.Equal(40, choose(30).Item1.plateThicknessId);
                // No assembly is rated with FKM.
                Assert.Throws<CriticalFailureException>(() => choose(32));
            }
        }
    }
}
