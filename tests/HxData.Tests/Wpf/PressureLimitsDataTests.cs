using System.Linq;
using HxData.Model;
using HxData.Tests.Data;
using Xunit;

namespace HxData.Tests.Wpf
{
    // The pressure-limits window (WPF, Windows only) builds its lists from these rows as its
    // GetModels does: the plate ratings of the database, each under the standards of its bit mask.
    public class PressureLimitsDataTests
    {
        [Fact]
        public void APlateRatingGivesTheWindowItsModelMaterialsAndStandards()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 5, 'M')");
                db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 15, 1)");
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (20, 316, '316 SS')");
                db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, 1, 'EPDM')");
                db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (40, 0.6, '0.6 mm', 1)");
                db.Execute("INSERT INTO ModelPlate (modelPlateId, modelId, matlCodeId, plateThicknessId) VALUES (80, 10, 20, 40)");
                db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (50, 'limits')");
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', 1, 1), (61, 'PED', 2, 1), (62, 'none', 0, 1)");
                db.Execute("INSERT INTO PlateAssemblyRating (plateAssemblyRatingId, modelId, plateMatlCodeId, plateThicknessId, gasketMatlCodeId, dataPointId, engineeringStandardBitMask) VALUES (70, 10, 20, 40, 30, 50, 1)");

                var context = new CurrencyCatalog();
                PlateAssemblyRating rating = context.PlateAssemblyRatings.Single();
                EngineeringStandard[] standards = rating.GetEngineeringStandards(context.EngineeringStandards);

                Assert.Equal(new[] { "ASME" }, standards.Select(s => s.description));
                var item = new PlateAssemblyItem(rating, standards[0]);
                Assert.Equal(10, item.ModelOptions.ModelId);
                Assert.Equal(new[] { 20 }, item.ModelOptions.PlateMaterials.Select(m => m.codeId));
                Assert.Equal(30, item.GasketMaterial.codeId);
                Assert.Equal("limits", item.DataPoint.description);
            }
        }
    }
}
