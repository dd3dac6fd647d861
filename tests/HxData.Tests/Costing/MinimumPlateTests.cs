using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // The minimum plate count of a welded plate pack (MinimumPlateCalculator.GetMinimumNoOfPlates),
    // as the plate-exchanger calculation asks it per side, on a model read from the parts
    // database: the nozzle stack over the plate pitch, less the cage plates, floored and evened.
    public class MinimumPlateTests
    {
        private static readonly string PlateSide = "H" + StringTable.GetText2(10202);

        // An SPW (family code 37) model 17 with a 0.4 m by 0.3 m plate and a 4 in nozzle.
        private static void AddSpwModel(TestDatabase db)
        {
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 37, 'SPW')");
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 17, 1)");
            db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel) VALUES (11, 10, '17')");
            db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, EnlargedLength) VALUES (12, 11, '2001-01-01 00:00:00', 0.4, 0.3, 0)");
            db.Execute("INSERT INTO NominalSize (nominalSizeId, nominalSize) VALUES (20, '4\"')");
            db.Execute("INSERT INTO ScheduleNominalSize (scheduleNominalSizeId, scheduleId, nominalSizeId, insideDiameter, wallThickness, productionLocationBitMask) VALUES (21, 1, 20, 0.1, 0.003, 0)");
        }

        private static ExchangerSpecification Request(ProductionLocations location, double barg)
        {
            var input = new ExchangerSpecification();
            foreach (ChannelSpec side in input.Sides)
            {
                side.DesignPressure = new Pressure(PressureType.BarGauge, barg);
                side.DesignTemperature = new Temperature(TemperatureType.Celsius, 100);
                side.InletVaporFraction = new VaporFraction(VaporFractionType.Mass, 0);
                side.OutletVaporFraction = new VaporFraction(VaporFractionType.Mass, 0);
            }
            input.ProductionLocation = new ProductionLocation { productionLocationBit = (int)location };
            input.EngineeringStandard = new EngineeringStandard { engineeringStandardId = 1 };
            return input;
        }

        private static int Count(HxData.Model.Model model, ExchangerSpecification input, ScheduleNominalSize size, string channel, double hydraulicMM = 6)
        {
            return model.GetMinimumNoOfPlates(input, new Length(LengthType.MilliMeter, 0.8), new Length(LengthType.MilliMeter, hydraulicMM), size, channel,
                new NozzleRating[0], new FlangeInfo[0], new ModularShell[0], new ModularPlate[0], new ModularShellLength[0],
                new ModularShellLengthPlateMap[0], new modularCoreClosing[0], new PressureClassCode[0], new ModularShellThickness[0],
                new ModularCoreClosingThickness[0], new ModularEndConnection[0], new ModularReinforcementPad[0]);
        }

        [Fact]
        public void TheNozzleStackLessTheCagePlatesOverThePitchGivesAnEvenCount()
        {
            using (var db = new TestDatabase())
            {
                AddSpwModel(db);
                var context = new CurrencyCatalog();
                HxData.Model.Model model = context.Models.Single();
                ScheduleNominalSize size = context.ScheduleNominalSizes.Single();

                // Outside Vänersborg: (2 × 101.6 mm - 2 × 5 mm clamping - 2 × 5 mm cover) over a
                // 2.8095 + 0.8 mm pitch is 50.75, up to 51, evened to 52.
                Assert.Equal(52, Count(model, Request(ProductionLocations.Southsea, 10), size, PlateSide));
                // The other side's channel needs no count.
                Assert.Equal(0, Count(model, Request(ProductionLocations.Southsea, 10), size, "H"));
            }
        }

        [Fact]
        public void WithoutAShellStressOrABodyFlangeTheCountFails()
        {
            using (var db = new TestDatabase())
            {
                AddSpwModel(db);
                var context = new CurrencyCatalog();
                HxData.Model.Model model = context.Models.Single();
                ScheduleNominalSize size = context.ScheduleNominalSizes.Single();

                // At Vänersborg the shell wall needs the frame's allowable stress: no frame, no shell.
                var error = Assert.Throws<CalculationException2>(() => Count(model, Request(ProductionLocations.Vanersborg, 20), size, PlateSide));
                Assert.Equal(ErrorCode.BadData, error.Code);
                // A removable core needs a body flange, and no flange is rated for it.
                ExchangerSpecification removable = Request(ProductionLocations.Southsea, 10);
                removable.IsRemovableCore = true;
                error = Assert.Throws<CalculationException2>(() => Count(model, removable, size, PlateSide));
                Assert.Equal(ErrorCode.BadData, error.Code);
            }
        }
    }
}
