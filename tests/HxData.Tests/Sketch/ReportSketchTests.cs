using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Common;
using HxData.Model;
using HxData.Tests.Data;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// The output report form's sketch: Formatter.CreateSketch builds it from the results window's
    /// selected result, its plate thickness and its nozzle fields (OutputReportForm asks through
    /// HasComponent), and SketchRenderer draws it on the report page.
    /// </summary>
    public class ReportSketchTests
    {
        /// <summary>
        /// Every fitting is the same flange; only flow and location differ, so the two sketches
        /// differ only in where the nozzles sit.
        /// </summary>
        private static NozzleInfo Fitting(NozzleFlow flow, NozzleLocation location)
        {
            return new NozzleInfo
            {
                ConnectionCode = new ConnectionCode { code = (int)ConnectionCodes.LJSE_Flange },
                NominalSize = new NominalSize { nominalSize = "4\"" },
                MatlCode = new MetalMatlCode(),
                RatingCode = new RatingCode(),
                Projection = new Measurements.Length(Measurements.LengthType.MilliMeter, 150.0),
                Flow = flow,
                Location = location,
            };
        }

        /// <summary>A SuperMax 6 shell result in the results window, its fittings placed in the
        /// nozzle fields by location as the window places them when a result is selected.</summary>
        private static SketchBase Sketch(bool placed)
        {
            using (var form = new ExchangerDataForm())
            {
                var input = new ExchangerSpecification { ProductionLocation = new ProductionLocation(), EngineeringStandard = new EngineeringStandard() };
                input.Streams[0].InletTemperature = new Measurements.Temperature(Measurements.TemperatureType.Celsius, 90.0);
                input.Streams[1].InletTemperature = new Measurements.Temperature(Measurements.TemperatureType.Celsius, 20.0);
                var performance = new ExchangerCase { ChnlCombination = new ChnlCombination { hot1ChnlConstantName = "H" } };
                performance.Sides[0].NoOfPasses = new[] { 20 };
                performance.Sides[1].NoOfPasses = new[] { 21 };
                var design = new ShellConfiguration { PlateCount = 41 };
                design.LeftCoverPlate = new CoverPlateModel { Thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 30.0) };
                design.RightCoverPlate = new CoverPlateModel { Thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 30.0) };
                design.Shell = new ShellDimensions { InsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 400.0), Thickness = new Measurements.Length(Measurements.LengthType.MilliMeter, 10.0) };
                var selection = new CalculationCase { ModelComb = new ModelComb { modelCombId = 1, modelId = 1, nominalModel = "SM6" } };
                form.PrimaryLayout = input;
                form.ItemList.Items.Add(new ListViewItem { Tag = new ModelOutput(input, selection, performance, design) });

                // The thickness is added to the form's own list first, so it is one of the list's
                // entries when it is selected.
                var thickness = new PlateThickness { thickness = 0.8 };
                ((BindingList<PlateThickness>)typeof(ExchangerDataForm).GetField("plateThicknessBindingList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Add(thickness);
                form.designPressureValue.SelectedEntry = thickness;

                var fittings = new[] { Fitting(NozzleFlow.HotInlet, NozzleLocation.S1), Fitting(NozzleFlow.HotOutlet, NozzleLocation.S2),
                    Fitting(NozzleFlow.ColdInlet, NozzleLocation.M1), Fitting(NozzleFlow.ColdOutlet, NozzleLocation.M2) };
                for (int i = 0; i < fittings.Length; i++)
                {
                    // Unplaced, the four fittings sit in the last four fields at other positions.
                    EditableControl control = form.EditableControls[placed ? (int)fittings[i].Location - 1 : 7 - i];
                    ((FlowNozzle2<NozzleInfo>)control.Nozzle).Payload = fittings[i];
                    // The nozzle's own flow is set as well as the payload's.
                    control.Nozzle.Flow = fittings[i].Flow;
                }
                // CreateSketch is only reached once the form reports a component to sketch.
                Assert.True(Formatter.HasComponent(form));
                // The form is disposed on return, so the sketch is rendered after its form is
                // gone.
                return Formatter.CreateSketch(form);
            }
        }

        [Fact]
        public void TheSelectedShellModelIsSketchedWithItsNozzlesAtTheirFieldsPositions()
        {
            // Mode is shared by all sketches. It is put back in the finally block so later tests
            // see it unchanged.
            ComponentMode mode = SketchBase.Mode;
            try
            {
                using (var db = new TestDatabase())
                {
                    // Model 6 of the 'SM' family, with one control row and one plate constant. Ids
                    // 1 match the modelId and modelCombId of the selection in Sketch.
                    db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, 33, 'SM')");
                    db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (1, 6, 1)");
                    db.Execute("INSERT INTO ModelControl (modelControlId, modelId, plateLength) VALUES (1, 1, 500)");
                    db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Width) VALUES (1, 1, '2000-01-01', 0.5)");
                    db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '1')", StringTable.GetString(23834));
                    // A culture row for the current LCID, so the localizer finds the running
                    // culture in this database.
                    db.Execute("INSERT INTO Culture (lcid, englishName, encoding, isBase64, isAvailable) VALUES (?, 'English', 'Cp1252', 0, 1)", Localizer.CurrentLcid);
                    // Settings and caches are reloaded from the test database rather than kept
                    // from earlier tests.
                    AppSetting.Settings.Clear();
                    AppSetting.LoadSettings();
                    CultureItem.ClearCache();
                    Localizer.ClearCache();
                    // Both sketches come from the same result; only the fields the fittings sit in
                    // differ.
                    SketchBase placed = Sketch(true), other = Sketch(false);
                    Assert.IsType<SaddleSupportBase>(placed);
                    using (Bitmap first = Pixels.Render(placed, 1000, 700), second = Pixels.Render(other, 1000, 700))
                    {
                        Rectangle drawn = Pixels.Drawn(first), drawnOther = Pixels.Drawn(second);
                        // The sketch has real width and stays inside the 1000 × 700 bitmap.
                        Assert.True(drawn.Width > 250 && drawn.Right <= 1000 && drawn.Bottom <= 700, "drawn " + drawn);
                        // Positions 1 and 2 are on the end cover: their nozzles stand out on the
                        // left; the same fittings at positions 5 to 8 leave the cover bare.
                        Assert.True(drawn.Left + 40 < drawnOther.Left, drawn + " / " + drawnOther);
                    }
                }
            }
            finally
            {
                // Cleared again so the next test does not read this database's settings.
                AppSetting.Settings.Clear();
                Localizer.ClearCache();
                SketchBase.Mode = mode;
            }
        }
    }
}
