using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using HxData.Tests.Data;
using IxdeTecWpf.TempPressLimit;
using Xunit;

namespace HxData.Tests.Wpf
{
    // The pressure-limits command (MainForm2.ShowPressureLimits) opens DataPointWindow (WPF, Windows
    // only), which lists the models and their ratings that PressureLimitModels.GetModels builds.
    public class PressureLimitsDataTests
    {
        [Fact]
        public void TheWindowGetsTheModelWithItsThicknessesStandardsAndRatings()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 5, 'M')");
                db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 15, 1)");
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (20, 316, '316 SS')");
                db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, 1, 'EPDM')");
                // Thickness 41 is not in ModelPlate and is reached only through rating 71, yet the
                // model lists both thicknesses.
                db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (40, 0.6, '0.6 mm', 1), (41, 0.8, '0.8 mm', 1)");
                db.Execute("INSERT INTO ModelPlate (modelPlateId, modelId, matlCodeId, plateThicknessId) VALUES (80, 10, 20, 40)");
                db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (50, 'limits')");
                // 'none' has enumValue 0, a bit no mask contains, so it never appears among the
                // model's standards.
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', 1, 1), (61, 'PED', 2, 1), (62, 'none', 0, 1)");
                // One rating under both standards (mask 3), one under ASME only.
                db.Execute("INSERT INTO PlateAssemblyRating (plateAssemblyRatingId, modelId, plateMatlCodeId, plateThicknessId, gasketMatlCodeId, dataPointId, engineeringStandardBitMask) VALUES (70, 10, 20, 40, 30, 50, 3), (71, 10, 20, 41, 30, 50, 1)");
                db.Execute("INSERT INTO PressureClassCode (codeId, code, label) VALUES (95, 1, 'PN16')");
                db.Execute("INSERT INTO Frame (frameId, pressureClassCodeId, metalMatlCodeId) VALUES (90, 95, 20)");
                db.Execute("INSERT INTO ModelFrameLink (modelFrameLinkId, modelId, frameId) VALUES (100, 10, 90)");
                // Mask 2 selects PED only. The frame reaches model 10 through ModelFrameLink 100.
                db.Execute("INSERT INTO FrameRating (frameRatingId, frameId, engineeringStandardBitMask, dataPointId) VALUES (110, 90, 2, 50)");

                var ratings = new List<RatingItemBase>();
                Dictionary<int, ModelOptions> models = PressureLimitModels.GetModels(new CurrencyCatalog(), ratings);

                ModelOptions model = Assert.Single(models.Values);
                Assert.Equal(10, model.ModelId);
                Assert.Equal(new[] { 40, 41 }, model.PlateThicknesses.Select(t => t.plateThicknessId));
                Assert.Equal(new[] { 30 }, model.GasketMaterials.Select(g => g.codeId));
                Assert.Equal(new[] { "ASME", "PED" }, model.EngineeringStandards.Select(s => s.description));

                // Rating 70 with mask 3 gives one item per set bit (ASME 1, PED 2), so two rows
                // yield three plate items.
                var plates = ratings.OfType<PlateAssemblyItem>().Select(r => r.PlateThickness.plateThicknessId + " " + r.EngineeringStandard.description);
                Assert.Equal(new[] { "40 ASME", "40 PED", "41 ASME" }, plates);
                FrameRatingItem frame = Assert.Single(ratings.OfType<FrameRatingItem>());
                // The frame item holds the same ModelOptions instance that the dictionary returns,
                // not a copy.
                Assert.Same(model, frame.Model);
                Assert.Equal("PED", frame.EngineeringStandard.description);
                Assert.Equal(95, frame.PressureClass.codeId);
            }
        }
    }
}
