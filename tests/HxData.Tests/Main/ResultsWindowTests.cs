using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HxData.Model;
using HxData.Tests.Data;
using HxData.Tests.Thermal;
using Measurements;
using Xunit;

namespace HxData.Tests.Main
{
    /// <summary>
    /// The results window as MainForm2.ShowDetailsWindow opens it, on the candidate the sizing run
    /// builds (AreaCalculator2.BuildResult) for the plate rating's unit: a GX model of 0.6 m² plates,
    /// its construction overridden, rating 1.5 kg/s of water 90→50 °C against 3 kg/s 15→35 °C in 25
    /// channels a side, one unit.
    /// </summary>
    public class ResultsWindowTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        internal static T Field<T>(ExchangerDataForm form, string name)
        {
            return (T)typeof(ExchangerDataForm).GetField(name, Flags).GetValue(form);
        }

        /// <summary>
        /// The plate model with the catalogue rows the window and its report choose from (the plate
        /// metal serving every part, the 0.6 mm plate, a surface type and colour, the site, the
        /// standard, US dollars, the report's language) and the settings they read, keyed as the
        /// program asks for them.
        /// </summary>
        internal static void AddCatalogue(TestDatabase db)
        {
            PlateRatingTests.AddPlateModel(db);
            db.Execute("UPDATE MetalMatlCode SET metalGroupBitMask = 16383, AsmeLabel = 'SA-240 316', PedLabel = '1.4401' WHERE codeId = 50");
            db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (41, 0.6, '0.6 mm', 1)");
            db.Execute("INSERT INTO SurfaceTypeCode (codeId, code, label) VALUES (70, 1, 'Painted')");
            db.Execute("INSERT INTO SurfaceColorCode (codeId, code, label) VALUES (80, 1, 'Blue')");
            db.Execute("INSERT INTO ProductionLocation (productionLocationId, descr, productionLocationBit) VALUES (1, 'Site', 1)");
            db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI) VALUES (60, 'ASME', ?, 1)", (int)EngineeringStandards.ASME);
            db.Execute("INSERT INTO Currency (currencyId, description, rate, isBase) VALUES (1, 'USD', 1, 1)");
            db.Execute("INSERT INTO Culture (lcid, englishName, encoding, isBase64, isAvailable) VALUES (?, 'English', 'Cp1252', 0, 1)", Localizer.CurrentLcid);
            // The candidate's checks: nozzles rated to 500 (the database's temperature unit), no
            // velocity check, no cost limit.
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '500'), (?, '-'), (?, '-1')",
                StringTable.GetText2(88753), StringTable.GetText2(88861), StringTable.GetText2(23516));
            // The window: no cost breakdown menu, its properties tab shown, list prices shown without
            // a cap and priced by the first scheme, the user's site, every run type.
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '-'), (?, ?)", StringTable.GetText2(24478), StringTable.GetText2(24243), StringTable.GetText2(4018));
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '-1;USD'), (?, '-'), (?, '0'), (?, '1'), (?, '3')", StringTable.GetString(23736),
                StringTable.GetString(23692), StringTable.GetString(24526), StringTable.GetString(23834), StringTable.GetString(23818));
            // The report dialog: no summary, no alternative prices, no footer.
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '-'), (?, '-'), (?, '-')",
                StringTable.GetText2(56707), StringTable.GetText2(60883), StringTable.GetText2(60897));
            AppSetting.Settings.Clear();
            AppSetting.LoadSettings();
            CultureItem.ClearCache();
            Localizer.ClearCache();
        }

        /// <summary>
        /// The rating's unit as the sizing form hands it on (on the site and standard, design
        /// temperature 100 °C, 100 kPa allowed drop, operating 5 and test 13 bar(g), the catalogue's
        /// plate thickness), its construction overridden, built into the run's result as the run
        /// builds each candidate.
        /// </summary>
        internal static CalculationResult3 Candidate(TestDatabase db, out ExchangerSpecification input)
        {
            PlateExchangerCalculator rating = PlateRatingTests.Rating();
            DataContext context = rating.CalcContext;
            input = rating.InputData;
            input.OverrideConstruction = true;
            input.ProductionLocation = context.ProductionLocations.Single();
            input.EngineeringStandard = context.EngineeringStandards.Single();
            foreach (ChannelSpec side in input.Sides)
            {
                side.DesignTemperature = new Temperature(TemperatureType.Celsius, 100);
                side.AllowedPressureDrop = new Pressure(PressureType.KilopascalsAbsolute, 100);
                side.OperatingPressure = new Pressure(PressureType.BarGauge, 5);
                side.TestPressure = new Pressure(PressureType.BarGauge, 13);
            }
            PlateExchangerCalculator calculator = new PlateExchangerCalculator(context, input, rating.InputModelProperty, null, rating.ChannelComb,
                rating.NozzleSizes, rating.PlateMatlCode, context.PlateThicknesses.Single(), 400, rating.GasketMatlCode);
            // The overridden construction's nozzles are of the catalogue's "none" metal (added after
            // the rating has taken its single metal).
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (51, ?, 'none')", (int)MetalMatlCodes.NA);
            ModelOutput candidate = (ModelOutput)typeof(AreaCalculator2).GetMethod("BuildResult", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { calculator, new Func<bool>(() => false) });
            return new CalculationResult3(new[] { candidate });
        }

        /// <summary>
        /// Opens the window as ShowDetailsWindow does (but on no main window: an MDI child shows only
        /// in a shown main window, which here would start the login). The message boxes it shows are
        /// answered, their titles kept in boxes.
        /// </summary>
        internal static ExchangerDataForm Open(ExchangerSpecification input, CalculationResult3 result, List<string> boxes)
        {
            ExchangerDataForm form = new ExchangerDataForm();
            form.ModelSelector = new CurrencyRepository();
            form.Units = Measurements.UnitSystems.UnitSystem.CreateInstance(AppSettings2.ActiveUnitSystem);
            form.LayoutIndex = 0;
            form.PrimaryLayout = null;
            form.SecondaryLayout = null;
            form.Editor = null;
            form.PrimaryLayout = input;
            form.Editor = result;
            form.SecondaryLayout = input;
            AnsweringDialogs(form.Show, box => boxes.Add(box.Text));
            return form;
        }

        /// <summary>Runs act while each modal window it opens is handed to kept and closed.</summary>
        internal static void AnsweringDialogs(Action act, Action<Form> kept)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Except(before).Where(f => f.Modal).ToList())
                    {
                        kept(box);
                        box.Close();
                    }
                };
                timer.Start();
                act();
            }
        }

        private static string Shown(ExchangerDataForm form, string field)
        {
            return Field<Control>(form, field).Text;
        }

        // The window shows the selected candidate's figures on its first display, in the units of
        // the request (°C, kg/s) or of the unit system (US): the whole and per-unit flows (one
        // unit), 1.5 and 3 L/s = 23.78 and 47.55 gpm; the duty 1.5 × 4.18 × 40 = 250.8 kW =
        // 855,765.12 Btu/h; 49 plates of 0.6 m² = 29.4 m² = 316.46 ft²; the clean U from the films
        // (2251.41 and 2251.41 × 2^0.7 W/m²K) and the 0.6 mm wall of 16 W/mK, 1324.35 W/m²K = 233.23,
        // and with the 0.00002 m²K/W fouling 1290.18 W/m²K = 227.21 Btu/(h·ft²·°F); the LMTD
        // 20 / ln(55/35) = 44.25 K = 79.65 Δ°F; the pressure drops (channels and ends, 9.15 + 5.52
        // and 30.76 + 14.81 kPa = 2.13 and 6.61 psi). Its warnings (the overridden construction
        // first) are shown.
        [Fact]
        public void OnItsFirstDisplayTheWindowShowsTheCandidatesFigures()
        {
            string storedCurrency = AppSettings2.Currency;
            string storedOutputCurrency = IxdeTec.Properties.Settings.Instance.OutputCurrency;
            using (TestDatabase db = new TestDatabase())
            {
                try
                {
                    AddCatalogue(db);
                    // The currency the start takes; the report dialog has never been saved.
                    AppSettings2.Currency = "USD";
                    db.LoadCurrencies();
                    AppSettings2.OutputCurrency = "";
                    ExchangerSpecification input;
                    CalculationResult3 result = Candidate(db, out input);
                    var boxes = new List<string>();
                    using (ExchangerDataForm form = Open(input, result, boxes))
                    {
                        Assert.Same(result.Single(), form.GetSelectedItem());
                        Assert.Equal(new[] { StringTable.GetText2(24524) }, boxes);
                        Assert.StartsWith(StringTable.GetText2(87928) + StringTable.GetText2(20403), Shown(form, "messageBox"));
                        Assert.Equal("GX-42", Shown(form, "areaResult"));

                        // Hot side in, out; cold side in, out.
                        Assert.Equal("90", Shown(form, "outletTemperature"));
                        Assert.Equal("50", Shown(form, "inletTemperature"));
                        Assert.Equal("15", Shown(form, "minimumTemperature"));
                        Assert.Equal("35", Shown(form, "designTemperature"));
                        Assert.Equal("23.78", Shown(form, "inletVolumeFlow"));
                        Assert.Equal("47.55", Shown(form, "outletVolumeFlow"));
                        Assert.Equal("1.5", Shown(form, "inletMassFlow"));
                        Assert.Equal("3", Shown(form, "outletMassFlow"));
                        // One unit: a unit's flows are the whole flows.
                        Assert.Equal("1", Shown(form, "pressureInput"));
                        Assert.Equal("23.78", Shown(form, "feedVolumeFlow"));
                        Assert.Equal("47.55", Shown(form, "productVolumeFlow"));
                        Assert.Equal("1.5", Shown(form, "feedMassFlow"));
                        Assert.Equal("3", Shown(form, "productMassFlow"));

                        Assert.Equal("855765.12", Shown(form, "heatFluxInput"));
                        Assert.Equal("316.46", Shown(form, "crossAreaInput"));
                        Assert.Equal("233.23", Shown(form, "cleanCoefficientInput"));
                        Assert.Equal("227.21", Shown(form, "filmCoefficientInput"));
                        Assert.Equal("79.65", Shown(form, "logMeanInput"));
                        Assert.Equal("2.13", Shown(form, "inletPressureDrop"));
                        Assert.Equal("6.61", Shown(form, "bypassPressureInput"));
                        // Its last warning, once: the cold side's drop is over 30 % of the 100 kPa
                        // allowed, the hot side's is not.
                        string over = string.Format(StringTable.GetText2(88623), StringTable.GetText2(88618)) + StringTable.GetText2(20403);
                        string messages = Shown(form, "messageBox");
                        Assert.Equal(messages.Length - over.Length, messages.IndexOf(over));
                    }
                }
                finally
                {
                    AppSettings2.Currency = storedCurrency;
                    AppSettings2.OutputCurrency = storedOutputCurrency;
                    AppSetting.Settings.Clear();
                    CultureItem.ClearCache();
                    Localizer.ClearCache();
                }
            }
        }

        // A superchanger's frame shows its lower guide bar's metal (a second guide-bar metal, 52)
        // in the lower guide bar material box, and its surface type (70) in its own box.
        [Fact]
        public void ASuperchangersLowerGuideBarShowsItsMetal()
        {
            string storedCurrency = AppSettings2.Currency;
            string storedOutputCurrency = IxdeTec.Properties.Settings.Instance.OutputCurrency;
            using (TestDatabase db = new TestDatabase())
            {
                try
                {
                    AddCatalogue(db);
                    AppSettings2.Currency = "USD";
                    db.LoadCurrencies();
                    AppSettings2.OutputCurrency = "";
                    ExchangerSpecification input;
                    CalculationResult3 result = Candidate(db, out input);
                    db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel, metalGroupBitMask) VALUES (52, 99, 'Guide bar', 16383)");
                    using (ExchangerDataForm form = Open(input, result, new List<string>()))
                    {
                        ModelOutput plate = result.Single();
                        MetalMatlCode metal = form.ModelSelector.MetalMatlCodes.Single(m => m.codeId == 52);
                        Length mm = new Length(LengthType.MilliMeter, 500);
                        SuperchangerDesign design = new SuperchangerDesign
                        {
                            ModelComb = plate.Design.ModelComb, PlateMatl = plate.Design.PlateMatl, PlateThickness = plate.Design.PlateThickness,
                            ProductionLocation = plate.Design.ProductionLocation, ADim = mm, ADimMin = mm, ADimMax = mm, ShroudPrice = new Pricing(),
                            Frame = new FrameAssembly
                            {
                                BDimension = mm, CDimension = mm, UpperGuideBarLength = mm, LowerGuideBarLength = mm, LongBoltLength = mm,
                                StatFrameHeight = mm, StatFrameThickness = mm, Width = mm,
                                PressureClassCode = new PressureClassCode { label = "16" }, SupportTypeCode = new SupportTypeCode { label = "F" },
                                LowerGuideBarMatlCode = metal, LowerGuideBarSurfaceTypeCode = form.ModelSelector.SurfaceTypeCodes.Single(),
                            },
                        };
                        design.NozzleList.AddRange(plate.Design.NozzleList);
                        ModelOutput superchanger = new ModelOutput(plate.Input, plate.Selection, plate.Performance, design);

                        typeof(ExchangerDataForm).GetMethod("RefreshSelected", Flags, null, new[] { typeof(ModelOutput), typeof(bool) }, null)
                            .Invoke(form, new object[] { superchanger, false });

                        Assert.Equal(52, ((MetalMatlCode)Field<ComboBoxHost>(form, "LabelSix").SelectedEntry).codeId);
                        Assert.Equal(70, ((SurfaceTypeCode)Field<ComboBoxHost>(form, "lowerGuideBarSurfaceTypeField").SelectedEntry).codeId);
                    }
                }
                finally
                {
                    AppSettings2.Currency = storedCurrency;
                    AppSettings2.OutputCurrency = storedOutputCurrency;
                    AppSetting.Settings.Clear();
                    CultureItem.ClearCache();
                    Localizer.ClearCache();
                }
            }
        }

        // A nozzle field copied, or cut, and pasted onto itself keeps its nozzle: its size,
        // connection, rating, projection, flow, elbow and metal.
        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void ANozzleFieldPastedOntoItselfKeepsItsNozzle(int copyOrCut)
        {
            using (ExchangerDataForm form = new ExchangerDataForm())
            {
                NozzleLabel field = Field<NozzleLabel>(form, "fittingPickerOne");
                ConnectionCode connection = new ConnectionCode { code = (int)ConnectionCodes.LJSE_Flange };
                RatingCode rating = new RatingCode();
                MetalMatlCode metal = new MetalMatlCode();
                field.Nozzle = new FlangeSpec
                {
                    Flow = Common.NozzleFlow.HotInlet,
                    Payload = new NozzleInfo
                    {
                        NominalSize = new NominalSize { nominalSize = "4\"" }, ConnectionCode = connection, RatingCode = rating, MatlCode = metal,
                        Projection = new Length(LengthType.MilliMeter, 150.0), Flow = Common.NozzleFlow.HotInlet, IsElbow = true,
                    },
                };
                // Copy (or cut), then paste, from the field's menu.
                MethodInfo click = typeof(NozzleLabel).GetMethod("HandleMenuItemClicked", Flags);
                click.Invoke(field, new object[] { field.ContextMenuStrip, new ToolStripItemClickedEventArgs(field.ContextMenuStrip.Items[copyOrCut]) });
                click.Invoke(field, new object[] { field.ContextMenuStrip, new ToolStripItemClickedEventArgs(field.ContextMenuStrip.Items[2]) });

                NozzleInfo pasted = field.Nozzle.Payload;
                Assert.Equal("4\"", pasted.NominalSize.nominalSize);
                Assert.Same(connection, pasted.ConnectionCode);
                Assert.Same(rating, pasted.RatingCode);
                Assert.Same(metal, pasted.MatlCode);
                Assert.Equal(150.0, pasted.Projection.Convert(LengthType.MilliMeter), 6);
                Assert.Equal(Common.NozzleFlow.HotInlet, field.Nozzle.Flow);
                Assert.Equal(Common.NozzleFlow.HotInlet, pasted.Flow);
                Assert.True(pasted.IsElbow);
            }
        }

        // A cut nozzle is pasted once: the next field's menu no longer offers the paste that
        // would move the emptied source over its nozzle.
        [Fact]
        public void ACutNozzleIsPastedOnlyOnce()
        {
            using (ExchangerDataForm form = new ExchangerDataForm())
            {
                NozzleLabel one = Field<NozzleLabel>(form, "fittingPickerOne");
                NozzleLabel two = Field<NozzleLabel>(form, "fittingPickerTwo");
                NozzleLabel three = Field<NozzleLabel>(form, "fittingPickerThree");
                one.Nozzle = new FlangeSpec { Flow = Common.NozzleFlow.HotInlet, Payload = new NozzleInfo { NominalSize = new NominalSize { nominalSize = "4\"" } } };
                // Cut the first field and paste it into the second, then open the third's menu.
                MethodInfo click = typeof(NozzleLabel).GetMethod("HandleMenuItemClicked", Flags);
                click.Invoke(one, new object[] { one.ContextMenuStrip, new ToolStripItemClickedEventArgs(one.ContextMenuStrip.Items[0]) });
                click.Invoke(two, new object[] { two.ContextMenuStrip, new ToolStripItemClickedEventArgs(two.ContextMenuStrip.Items[2]) });
                typeof(NozzleLabel).GetMethod("HandleMenuOpening", Flags).Invoke(three, new object[] { three.ContextMenuStrip, new System.ComponentModel.CancelEventArgs() });

                Assert.Equal("4\"", two.Nozzle.Payload.NominalSize.nominalSize);
                Assert.Equal(Common.NozzleFlow.HotInlet, two.Nozzle.Flow);
                Assert.False(three.ContextMenuStrip.Items[2].Enabled);
            }
        }
    }
}
