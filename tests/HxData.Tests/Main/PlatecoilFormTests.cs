using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomCommon.Conversion;
using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Main
{
    // The platecoil screen (ConversionForm) as the main window opens it (MainForm2's
    // ActivateProjectWindow), on a parts database of the test's own: one site's 24 x 36 in 316L
    // coil at $850, rated at 60 psig / 220 °F.
    public class PlatecoilFormTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Flags).GetValue(form);
        }

        private static void Raise(Control control, string name, EventArgs e)
        {
            typeof(Control).GetMethod(name, Flags).Invoke(control, new object[] { e });
        }

        /// <summary>The form as the main window shows it, its load run as showing it runs it.</summary>
        private sealed class Screen : IDisposable
        {
            private readonly TestDatabase db = new TestDatabase();
            private Action unserve;
            private readonly UnitSystems units = AppSettings2.UnitSystem;
            private readonly string currency = AppSettings2.Currency;
            private readonly MainForm2 main;
            public readonly ConversionForm Form;

            public Screen(UnitSystems unitSystem = UnitSystems.US)
            {
                db.Execute("INSERT INTO ProductionLocation (productionLocationId, descr, productionLocationBit) VALUES (1, 'Tulsa', 2), (2, 'Dallas', 1)");
                // The site the user works for, under the key the program asks for: a site's bit.
                db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '1')", StringTable.GetString(23710));
                db.Execute("INSERT INTO Currency (currencyId, description, rate, isBase) VALUES (1, 'US Dollar', 1, 1)");
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (1, 18, '304'), (2, 70, '3003'), (3, 21, '316L')");
                db.Execute("INSERT INTO MatlThermalConductivity (matlCodeId, thermalConductivity) VALUES (3, 16)");
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (1, 'ASME', 1, 1), (2, 'Internal', 2, 0)");
                db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (2, 1.8974, '14 ga', 0)");
                db.Execute("INSERT INTO PlatecoilWidth (platecoilWidthId, width, isEconocoil, productionLocationBitMask) VALUES (1, 24, 0, 1)");
                db.Execute("INSERT INTO PlatecoilLength (platecoilLengthId, length, isEconocoil, productionLocationBitMask) VALUES (1, 36, 0, 1)");
                db.Execute("INSERT INTO CostType (costTypeId, description) VALUES (5, ?)", StringTable.tne(91372));
                db.Execute("INSERT INTO Platecoil (platecoilId, widthInch, lengthInch, plateThicknessId, metalMatlCodeId, isEconocoil, productionLocationBitMask) VALUES (1, 24, 36, 2, 3, 0, 1)");
                db.Execute("INSERT INTO PlatecoilCost (platecoilCostId, platecoilId, costTypeId, cost, divisor, currencyId, effectiveDate, productionLocationBitMask) VALUES (1, 1, 5, 850, 1, 1, '2001-01-01 00:00:00', 1)");
                // The 14 ga 316L rating, whose limit at 220 °F is 60 psig; the curve's points are
                // read by their data point under the column name the program asks for.
                double limit = new Pressure(PressureType.PoundPerSquareInchGauge, 60).Convert(PressureType.PascalsGauge);
                double at = Math.Round(new Temperature(TemperatureType.Fahrenheit, 220).Convert(TemperatureType.Kelvin), 6);
                db.Execute("ALTER TABLE DataPointDetail ADD COLUMN " + StringTable.Get(9909) + " INTEGER");
                db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (1, '14 ga 316L')");
                db.Execute("INSERT INTO DataPointDetail (dataPointDetailId, dataPointId, x, y, " + StringTable.Get(9909) + ") VALUES (1, 1, ?, 300, 1), (2, 1, ?, ?, 1)", 2 * limit, limit, at);
                db.Execute("INSERT INTO PlatecoilRating (platecoilRatingId, plateThicknessId, metalMatlCodeId, isDoubleEmbossed, isEconocoil, dataPointId, productionLocationBitMask) VALUES (1, 2, 3, 0, 0, 1, 1)");
                db.Execute("INSERT INTO Fluid (fluidId, fluidName, fluidPackage, isSinglePhaseFluid, isActive) VALUES (1, 'Water', ?, 1, 1)", (int)Tier.Ralriro);
                Reports.PlatecoilReportTests.OfferOptions(db, false);
                AppSetting.Settings.Clear();
                AppSetting.LoadSettings();
                FluidRepository.UseDatabase = true;
                FluidRepository.UseDatabase = false;
                AppSettings2.UnitSystem = unitSystem;
                // Prices are shown in the program's currency, the test database's by its description.
                AppSettings2.Currency = "US Dollar";
                // The material list binds its value member under a hidden name (OnLoad: 51847), which
                // no member carries: the materials are served a member under the name the form asks
                // for, holding the code the form selects and reads back (21).
                unserve = Sizing.SizingFormTests.ServedMember.Serve<GuiMetalMatlCode>(51847, m => m.MetalMatlCode.code);
                IxdeTec.Data.Company.Companies[CompanyId.UserCompany] = new IxdeTec.Data.Company();
                main = new MainForm2();
                Click("ActivateProjectWindow");
                Form = main.MdiChildren.OfType<ConversionForm>().Single();
                // The main window can't be shown here (its login gate), so its child's load, which
                // showing it runs, is run as the form's own.
                typeof(Form).GetMethod("OnLoad", Flags).Invoke(Form, new object[] { EventArgs.Empty });
            }

            public void Click(string handler)
            {
                typeof(MainForm2).GetMethod(handler, Flags, null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(main, new object[] { null, EventArgs.Empty });
            }

            /// <summary>Types a value into a box: entering it, each key, then leaving it.</summary>
            public MeasurementUserControl Type(string box, string text)
            {
                var input = Field<MeasurementUserControl>(Form, box);
                Raise(input, "OnEnter", EventArgs.Empty);
                TextBox valueBox = input.Controls.OfType<TextBox>().Single();
                valueBox.Text = string.Empty;
                foreach (char key in text)
                {
                    Raise(valueBox, "OnKeyPress", new KeyPressEventArgs(key));
                    valueBox.Text += key;
                }
                input.raiseEvent();
                Raise(input, "OnLeave", EventArgs.Empty);
                return input;
            }

            /// <summary>Chooses the first fluid of a selector and leaves it.</summary>
            public void Choose(string selector)
            {
                var fluids = Field<FluidSelector>(Form, selector);
                fluids.SelectedEntry = fluids.ItemCollection[0];
                Raise(fluids, "OnValidating", new CancelEventArgs());
            }

            public void Dispose()
            {
                main.Dispose();
                IxdeTec.Data.Company.Companies.Remove(CompanyId.UserCompany);
                unserve();
                AppSettings2.UnitSystem = units;
                AppSettings2.Currency = currency;
                AppSetting.Settings.Clear();
                CultureItem.ClearCache();
                Localizer.ClearCache();
                db.Dispose();
            }
        }

        // The load lists the sites (the user's selected by its bit), the tank shapes with the
        // lengths each shows, both fluid lists, the materials, thicknesses, standards and sizes.
        [Fact]
        public void TheScreenOpensWithItsListsFilled()
        {
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                var sites = Field<ComboBox>(form, "locationCombo");
                Assert.Equal(new[] { "Tulsa", "Dallas" }, sites.Items.Cast<ProductionLocation>().Select(p => p.descr));
                Assert.Equal("Dallas", ((ProductionLocation)sites.SelectedItem).descr);

                var shapes = Field<ComboBoxHost>(form, "contextHolder");
                Assert.Equal(new[] { 57278, 57288, 57297, 57320, 57361, 57400 }.Select(StringTable.getText), shapes.ItemCollection.Cast<object>().Select(s => s.ToString()));
                Assert.Equal(0, shapes.SelectedItemIndex);
                var top = Field<Label>(form, "LabelTop");
                var middle = Field<Label>(form, "LabelMiddle");
                var bottom = Field<Label>(form, "LabelBottom");
                Assert.Equal(new[] { StringTable.GetText2(54718), StringTable.GetText2(25855) }, new[] { top.Text, middle.Text });
                shapes.SelectedItemIndex = 2;
                Assert.Equal(new[] { 8032, 8039, 25683 }.Select(StringTable.GetText2), new[] { top.Text, middle.Text, bottom.Text });
                shapes.SelectedItemIndex = 3;
                Assert.Equal(new[] { 54718, 25855, 54734 }.Select(StringTable.GetText2), new[] { top.Text, middle.Text, bottom.Text });

                Assert.Equal(new[] { "Water" }, Field<FluidSelector>(form, "tankFluidSelector").ItemCollection.Cast<Fluids.Fluid>().Select(f => f.Name));
                Assert.Equal(new[] { "Water" }, Field<FluidSelector>(form, "coldFluidSelector").ItemCollection.Cast<Fluids.Fluid>().Select(f => f.Name));

                var materials = Field<ComboBoxHost>(form, "platecoilSource");
                Assert.Equal(new[] { 18, 70, 21 }, materials.ItemCollection.Cast<GuiMetalMatlCode>().Select(m => m.code));
                Assert.Equal(21, ((GuiMetalMatlCode)materials.SelectedEntry).code);
                var thicknesses = Field<ComboBoxHost>(form, "materialBinder").ItemCollection.Cast<PlateThickness>().ToList();
                Assert.IsType<PlateThicknessDefault>(thicknesses[0]);
                Assert.Equal("14 ga", thicknesses.Skip(1).Single().description);
                Assert.Equal(new[] { "ASME" }, Field<ComboBox>(form, "certificationComboBox").Items.Cast<EngineeringStandard>().Select(s => s.description));
                var lengths = Field<CheckedListBox>(form, "alloyCheckList");
                var widths = Field<CheckedListBox>(form, "firstCheckList");
                Assert.Equal(new double[] { -1, 36 }, lengths.Items.Cast<PlatecoilCatalog.PlateDimension>().Select(d => d.Length));
                Assert.Equal(new double[] { -1, 24 }, widths.Items.Cast<PlatecoilCatalog.PlateDimension>().Select(d => d.Length));
                Assert.Equal(new[] { 0 }, lengths.CheckedIndices.Cast<int>());
                Assert.Equal(new[] { 0 }, widths.CheckedIndices.Cast<int>());
            }
        }

        // A validation handler runs each box's own check once (no handler on the box is run again)
        // before its range checks: an error shows while the values break a rule and goes when
        // they are put right.
        [Fact]
        public void ARangeErrorShowsOnceAndGoesWhenTheValueIsPutRight()
        {
            using (var screen = new Screen())
            {
                screen.Type("defaultTemp", "220");
                screen.Choose("tankFluidSelector");
                screen.Choose("coldFluidSelector");
                screen.Type("alternateTemperatureInput", "50");
                screen.Type("coldTemperatureInput", "130");
                screen.Type("timeInput", "10");
                MeasurementUserControl hot = screen.Type("hotTemperatureInput", "190");

                // Coil water entering and leaving at the same temperature.
                MeasurementUserControl inlet = screen.Type("inletTemperatureInput", "190");
                Assert.Equal(StringTable.GetText2(53381), hot.ErrorText);
                Assert.Equal(StringTable.GetText2(53423), inlet.ErrorText);

                screen.Type("inletTemperatureInput", "170");
                Assert.Equal(string.Empty, hot.ErrorText);
                Assert.Equal(string.Empty, inlet.ErrorText);
            }
        }

        // A 66 in vertical tank 72 in high: the volume is worked out to the full tank, then to the
        // level, in whatever order the three are typed.
        [Fact]
        public void TheTanksSizesAndLevelCanBeTypedInAnyOrder()
        {
            double full = Math.PI * 33 * 33 * 72 / 231;
            double filled = Math.PI * 33 * 33 * 60 / 231;
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                var volume = Field<MeasurementUserControl>(form, "volumeInput");
                var level = Field<MeasurementUserControl>(form, "capHeightInput");
                screen.Type("diameterInput", "66");
                screen.Type("coneHeightInput", "72");
                Assert.Equal(full, volume.Value, 5);
                Assert.Equal(string.Empty, volume.ErrorText);
                Assert.Equal(72, level.Value, 5);
                screen.Type("capHeightInput", "60");
                Assert.Equal(filled, volume.Value, 5);
                Assert.Equal(60, level.Value, 5);

                foreach (string[] order in new[] { new[] { "capHeightInput", "diameterInput", "coneHeightInput" }, new[] { "coneHeightInput", "capHeightInput", "diameterInput" } })
                {
                    form.ClearInputs();
                    foreach (string box in order)
                        screen.Type(box, box == "capHeightInput" ? "60" : box == "diameterInput" ? "66" : "72");

                    Assert.Equal(filled, volume.Value, 5);
                    Assert.Equal(60, level.Value, 5);
                }
            }
        }

        // A case saved (File > Save: the form's input as the file holds it) opens again (MainForm2's
        // LoadPlatecoilInput) with the tank shape it was saved with, for every shape of the list.
        [Fact]
        public void ASavedCaseOpensWithItsTankShape()
        {
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                screen.Choose("tankFluidSelector");
                screen.Choose("coldFluidSelector");
                var shapes = Field<ComboBoxHost>(form, "contextHolder");
                for (int shape = 0; shape < shapes.ItemCollection.Count; shape++)
                {
                    shapes.SelectedItemIndex = shape;
                    var saved = new ExchangerSpecification(form.BuildThermalInput().ToRemoteInput());
                    shapes.SelectedItemIndex = shape == 0 ? 1 : 0;
                    form.PopulateFromInput(saved, null);
                    Assert.Equal(shape, shapes.SelectedItemIndex);
                }
            }
        }

        /// <summary>The maintain application ticked, with 1000 lb/h of the tank's fluid through at 120 °F.</summary>
        private static void EnterThroughput(Screen screen)
        {
            Field<CheckBox>(screen.Form, "altHeatCheck").Checked = true;
            Field<FlowsUserControl>(screen.Form, "flowInput").SelectedItem = MassFlowType.PoundsPerHour;
            screen.Type("flowInput", "1000");
            screen.Type("altTemperatureInput", "120");
        }

        // A case saved with a throughput by mass (File > Save: BuildThermalInput, as the file holds
        // it) opens again with that flow.
        [Fact]
        public void ASavedCaseOpensWithItsThroughputByMass()
        {
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                screen.Choose("tankFluidSelector");
                screen.Choose("coldFluidSelector");
                EnterThroughput(screen);
                var saved = new ExchangerSpecification(form.BuildThermalInput().ToRemoteInput());
                Field<FlowsUserControl>(form, "flowInput").SelectedItem = new MassFlow(MassFlowType.PoundsPerHour, 5);
                form.PopulateFromInput(saved, null);
                Assert.Equal(1000, ((MassFlow)Field<FlowsUserControl>(form, "flowInput").SelectedFlow).Convert(MassFlowType.PoundsPerHour), 6);
            }
        }

        // File > Save as (SaveToFile) writes the throughput flow into the platecoil input, in kg/s
        // with the unit it was typed in, as the platecoil input is read back (PopulateFromPlatecoil).
        [Fact]
        public void SaveAsWritesTheThroughputFlow()
        {
            // The input carries the program's version, the entry assembly's.
            typeof(Reports.PlatecoilReportTests).GetMethod("EnsureEntryAssembly", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            string path = System.IO.Path.GetTempFileName();
            try
            {
                using (var screen = new Screen())
                {
                    screen.Choose("tankFluidSelector");
                    screen.Choose("coldFluidSelector");
                    EnterThroughput(screen);
                    screen.Form.SaveToFile(path);
                }
                HxRemoting.Input.PlatecoilInput saved;
                using (var file = System.IO.File.OpenRead(path))
                    saved = (HxRemoting.Input.PlatecoilInput)new System.Xml.Serialization.XmlSerializer(typeof(HxRemoting.Input.PlatecoilInput)).Deserialize(file);
                Assert.Equal(new MassFlow(MassFlowType.PoundsPerHour, 1000).Convert(MassFlowType.KiloGramsPerSec), saved.thruputMassFlowRate.Value, 9);
                Assert.Equal((int)MassFlowType.PoundsPerHour, saved.thruputMassFlowRateUnitEnum);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        // The concentration typed for the coil's fluid goes with the case (BuildThermalInput, which
        // Save hands on) when the tank's concentration box is left empty.
        [Fact]
        public void TheCoilsConcentrationGoesWithTheCaseWhenTheTanksIsLeftEmpty()
        {
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                screen.Choose("tankFluidSelector");
                screen.Choose("coldFluidSelector");
                Field<CaptionLabel>(form, "concentrationBInput").Text = string.Empty;
                Field<CaptionLabel>(form, "concentrationAInput").Text = "30";
                Assert.Equal(30, form.BuildThermalInput().PlatecoilFluid.Concentration);
            }
        }

        // The price list: ticking its box turns the screen to pricing (the input and output tabs
        // off, the report tab open, the grid's price column added, the sizes unticked); the ticked
        // 36 in length and 24 in width of 14 ga, 3 coils, are priced in the program's currency (the
        // test database's, by its description) at 3 x $850, and the row's report carries them;
        // unticking turns the screen back.
        [Fact]
        public void ThePriceListPricesTheTickedSizesAndTurnsBack()
        {
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                var box = Field<CheckBox>(form, "limitCheck");
                var tabs = Field<TabControl>(form, "mainTabs");
                var inputTab = Field<TabPage>(form, "inputTab");
                var outputTab = Field<TabPage>(form, "outputTab");
                var button = Field<Button>(form, "addColumnButton");
                var grid = Field<DataGridView>(form, "resultsGrid");
                var lengths = Field<CheckedListBox>(form, "alloyCheckList");
                var widths = Field<CheckedListBox>(form, "firstCheckList");
                var list = Field<ListView>(form, "resultsList");

                // Outside the price list nothing can be priced, so its rows never meet a run's summary.
                Assert.False(button.Enabled);
                box.Checked = true;
                Assert.True(Field<CheckBox>(form, "detailsCheckBox").Checked);
                Assert.False(inputTab.Enabled);
                Assert.False(outputTab.Enabled);
                Assert.Same(Field<TabPage>(form, "reportTab"), tabs.SelectedTab);
                Assert.True(button.Enabled);
                Assert.Equal(7, grid.Columns.Count);
                Assert.Empty(lengths.CheckedIndices.Cast<int>().Concat(widths.CheckedIndices.Cast<int>()));

                lengths.SetItemChecked(1, true);
                widths.SetItemChecked(1, true);
                Field<TextBox>(form, "quantityBox").Text = "3";
                // The list as the screen shows it (a list not yet shown keeps no selection).
                Assert.NotEqual(IntPtr.Zero, list.Handle);
                Raise(button, "OnClick", EventArgs.Empty);

                // Length, width, gauge, coil count, area of a coil and of all (ft²), and the
                // price, whose format is a hidden text.
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "36", "24", "14 ga", "3", "6", "18", 2550d.ToString(StringTable.GetText(54945)) },
                    row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                Money price = ((CoilSpecification)row.Tag).Material;
                Assert.Equal(2550, price.Value);
                Assert.Equal("US Dollar", price.Currency.description);
                // The row's report (File > Print preview: SubmitRequest, its options dialog
                // closed): 36 in long, 24 in wide, 3 coils of 18 ft² at $2,550.
                CalculationResult report = null;
                ResultsWindowTests.AnsweringDialogs(form.SubmitRequest, dialog => report = ((ReportOptionsForm)dialog).Environment);
                Assert.Equal(new[] { 36d, 24 }, new[] { report.CoilLength, report.CoilWidth }.Select(l => l.Convert(LengthType.Inch)));
                Assert.Equal(3, report.PlateCount);
                Assert.Equal(18, report.TotalArea.Convert(AreaType.FootSqrd), 6);
                Assert.Same(price, report.Price);

                box.Checked = false;
                Assert.False(Field<CheckBox>(form, "detailsCheckBox").Checked);
                Assert.True(inputTab.Enabled);
                Assert.True(outputTab.Enabled);
                Assert.Same(inputTab, tabs.SelectedTab);
                Assert.False(button.Enabled);
                Assert.Equal(6, grid.Columns.Count);
                Assert.Empty(list.Items);
            }
        }

        // In metric units the price list shows a row's sizes in mm and its areas in m² (914 and
        // 610 mm, 0.56 m² a coil), and the row's report carries them in those units: 3 coils of
        // 0.56 m² are 1.68 m², not 1.68 ft².
        [Fact]
        public void AMetricPriceListsReportKeepsTheRowsUnits()
        {
            using (var screen = new Screen(UnitSystems.Metric))
            {
                ConversionForm form = screen.Form;
                Field<CheckBox>(form, "limitCheck").Checked = true;
                Field<CheckedListBox>(form, "alloyCheckList").SetItemChecked(1, true);
                Field<CheckedListBox>(form, "firstCheckList").SetItemChecked(1, true);
                Field<TextBox>(form, "quantityBox").Text = "3";
                var list = Field<ListView>(form, "resultsList");
                Assert.NotEqual(IntPtr.Zero, list.Handle);
                Raise(Field<Button>(form, "addColumnButton"), "OnClick", EventArgs.Empty);
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "914", "610", "14 ga", "3", "0.56", "1.67" },
                    row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Take(6).Select(s => s.Text));

                CalculationResult report = null;
                ResultsWindowTests.AnsweringDialogs(form.SubmitRequest, dialog => report = ((ReportOptionsForm)dialog).Environment);
                Assert.Equal(914, report.CoilLength.Convert(LengthType.MilliMeter), 6);
                Assert.Equal(610, report.CoilWidth.Convert(LengthType.MilliMeter), 6);
                Assert.Equal(1.68, report.TotalArea.Convert(AreaType.MeterSqrd), 6);
            }
        }

        // A repaint of a strip of the preview (another window uncovering it) draws the 120 in
        // horizontal tank of 48 in at the scale of the whole panel less its 3 px margins: the
        // smaller of its height over 48 in and its width over 126 in (the length and an eighth of
        // the diameter).
        [Fact]
        public void APartRepaintOfThePreviewKeepsTheWholePanelsScale()
        {
            using (var screen = new Screen())
            {
                ConversionForm form = screen.Form;
                Field<ComboBoxHost>(form, "contextHolder").SelectedItemIndex = 1;
                screen.Type("diameterInput", "48");
                screen.Type("cylinderLengthInput", "120");
                var panel = Field<Panel>(form, "detailPanel");
                panel.ClientSize = new System.Drawing.Size(400, 300);
                using (var image = new System.Drawing.Bitmap(400, 300))
                using (var graphics = System.Drawing.Graphics.FromImage(image))
                {
                    typeof(ConversionForm).GetMethod("OnPreviewPaint", Flags).Invoke(form,
                        new object[] { panel, new PaintEventArgs(graphics, new System.Drawing.Rectangle(0, 250, 400, 50)) });
                }

                Assert.Equal(Math.Min(294 / 48d, 394 / 126d), LengthValue.UnitScale, 5);
            }
        }

        // The case run from the screen (F9): the tank's water heated from 50 to 130 °F in 10 h by
        // water from 190 to 170 °F; the list shows each fit with its size, count, areas and price.
        [Fact]
        public void TheCaseRunFromTheScreenListsItsPricedPlatecoil()
        {
            using (var screen = new Screen())
            {
                screen.Type("diameterInput", "66");
                screen.Type("coneHeightInput", "72");
                screen.Type("capHeightInput", "60");
                screen.Choose("tankFluidSelector");
                screen.Choose("coldFluidSelector");
                screen.Type("hotTemperatureInput", "190");
                screen.Type("inletTemperatureInput", "170");
                screen.Type("alternateTemperatureInput", "50");
                screen.Type("coldTemperatureInput", "130");
                screen.Type("timeInput", "10");
                screen.Type("pressureInput", "60");
                screen.Type("defaultTemp", "220");

                var list = Field<ListView>(screen.Form, "resultsList");
                var dialogs = new System.Collections.Generic.List<string>();
                // A run that fails tells it in a dialog, which is closed and kept.
                ResultsWindowTests.AnsweringDialogs(() =>
                {
                    // F9 (MainForm2.ShowDetailsWindow) runs the active platecoil window's
                    // calculation; with the main window not shown no child is active, so it is
                    // run on the form.
                    screen.Form.StartCalculation();
                    DateTime until = DateTime.Now.AddMinutes(1);
                    while (list.Items.Count == 0 && dialogs.Count == 0 && DateTime.Now < until)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                }, dialog => dialogs.Add(string.Join(" ", Field<ListBox>(dialog, "messageList").Items.Cast<object>())));

                Assert.Empty(dialogs);
                ListViewItem fit = Assert.Single(list.Items.Cast<ListViewItem>());
                // Length, width, gauge, coil count, area of a coil and of all (ft²), and the price,
                // whose format is a hidden text.
                Assert.Equal(new[] { "36", "24", StringTable.GetText2(54939), "14", "6", "84", 11900d.ToString(StringTable.GetText2(54945)) },
                    fit.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                Money price = ((InputRecord)fit.Tag).Performance;
                Assert.Equal(11900, price.Value);
                Assert.Equal("US Dollar", price.Currency.description);
            }
        }
    }
}
