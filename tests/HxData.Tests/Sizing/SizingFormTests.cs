using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using CustomCommon.Conversion;
using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Sizing
{
    // The sizing form (HeatExchangerForm) as MainForm2's new-sizing command creates and shows it
    // (on no main window: an MDI child loads only in a shown main window, which here would start
    // the login), on a parts database of one GX-60 model, with the settings it reads put under the
    // keys it asks for. Three of its lists are bound under hidden member names: with the stand-in
    // string table the batch dialog's side list [34145] stops the form's constructor (its side
    // check casts the selected value), the run-mode list [62555] and the standard list [26208]
    // stop its load (PopulateForm selects their values). The tests serve these members under the
    // names the form asks for, with what its readers take from the item (the side, the run type,
    // the standard), as settings are served under their hidden keys.
    public class SizingFormTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        internal static T Field<T>(HeatExchangerForm form, string name)
        {
            return (T)typeof(HeatExchangerForm).GetField(name, Flags).GetValue(form);
        }

        /// <summary>A property of T under a name the program asks for, read by a function of the item.</summary>
        internal sealed class ServedMember : PropertyDescriptor
        {
            private readonly Func<object, object> read;

            private ServedMember(string name, Func<object, object> read) : base(name, null) { this.read = read; }

            public override Type ComponentType { get { return typeof(object); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return typeof(object); } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return read(component); }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            private sealed class Descriptor : CustomTypeDescriptor
            {
                private readonly ServedMember member;

                public Descriptor(ICustomTypeDescriptor parent, ServedMember member) : base(parent) { this.member = member; }

                public override PropertyDescriptorCollection GetProperties() { return With(base.GetProperties()); }
                public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return With(base.GetProperties(attributes)); }

                private PropertyDescriptorCollection With(PropertyDescriptorCollection properties)
                {
                    return new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().Concat(new[] { member }).ToArray());
                }
            }

            private sealed class Provider : TypeDescriptionProvider
            {
                private readonly ServedMember member;

                public Provider(TypeDescriptionProvider parent, ServedMember member) : base(parent) { this.member = member; }

                public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
                {
                    return new Descriptor(base.GetTypeDescriptor(objectType, instance), member);
                }
            }

            /// <summary>Serves the member until the returned action takes it away.</summary>
            public static Action Serve<T>(int id, Func<T, object> read)
            {
                Provider provider = new Provider(TypeDescriptor.GetProvider(typeof(T)), new ServedMember(StringTable.GetText2(id), item => read((T)item)));
                TypeDescriptor.AddProvider(provider, typeof(T));
                return () => TypeDescriptor.RemoveProvider(provider, typeof(T));
            }
        }

        /// <summary>
        /// The database, settings and served members of a sizing: one site (bit 1), the ASME
        /// standard, water and steam, US dollars, a GX-60 plate model made at the site (0.6 m²
        /// plates, diagonal gaskets, the plate rating tests' channel constants, an 80 mm nozzle),
        /// a plate metal and thickness to name.
        /// </summary>
        internal sealed class SizingSetup : IDisposable
        {
            internal readonly TestDatabase db = new TestDatabase();
            private readonly Action[] members;
            private readonly string storedCurrency = AppSettings2.Currency;
            private readonly string storedOutputCurrency = IxdeTec.Properties.Settings.Instance.OutputCurrency;
            // The materials' standard, which a loaded input sets for every material list.
            private readonly EngineeringStandard storedStandard = GuiMetalMatlCode.EngineeringStandard;
            // The unit system the form takes; a fresh user's setting is US.
            private readonly UnitSystems storedUnits = AppSettings2.UnitSystem;

            public SizingSetup(UnitSystems units = UnitSystems.SI)
            {
                AppSettings2.UnitSystem = units;
                db.Execute("INSERT INTO ProductionLocation (productionLocationId, descr, productionLocationBit) VALUES (1, 'Site', 1)");
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI, testPressureFactor) VALUES (60, 'ASME', ?, 1, 1.3)", (int)EngineeringStandards.ASME);
                db.Execute("INSERT INTO Fluid (fluidId, fluidName, fluidPackage, isSinglePhaseFluid, isActive) VALUES (1, 'Water', ?, 1, 1), (2, 'Steam', ?, 0, 1)", (int)Tier.Ralriro, (int)Tier.Ralriro);
                db.Execute("INSERT INTO Culture (lcid, englishName, encoding, isBase64, isAvailable) VALUES (?, 'English', 'Cp1252', 0, 1)", Localizer.CurrentLcid);
                db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (3, 0, 'GX')");
                db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 60, 3)");
                db.Execute("INSERT INTO GasketFlowCode (codeId, code, label) VALUES (5, ?, 'Diagonal')", (int)GasketFlowDirection.Diagonal);
                db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel, gasketFlowCodeId) VALUES (20, 10, 'GX-60', 5)");
                db.Execute("INSERT INTO PlateConstant (plateConstantId, modelCombId, effectiveDate, Length, Width, AllowablePressure, EnlargedLength, DepthHeight, AreaCoefficient, portPressure, portPressureConstant, split1, depth1, split2, depth2)"
                    + " VALUES (30, 20, '2001-01-01 00:00:00', 1.2, 0.5, 0.6, 1, 0.008, 1, ?, 0.01, 0, 0, 0, 0)", (int)FlowRegime.Velocity);
                db.Execute("INSERT INTO ChnlConstant (chnlConstantId, modelCombId, chnlName, effectiveDate, portDiameter, slitResistance, volume, noNu, cNu, crNu1, crNu2, crNu3, xNu0, xNu1, xNu2, xNu3, noFp, cFp, crFp1, crFp2, crFp3, xFp0, xFp1, xFp2, xFp3)"
                    + " VALUES (40, 20, 'T', '2001-01-01 00:00:00', 0.12, 0, 0.0024, 3, 0.3, 0, 0, 0, 0, 0.7, 0.7, 0.7, 3, 1e7, 0, 0, 0, 0, 0.25, 0.25, 0.25)");
                db.Execute("INSERT INTO CalcMethod (codeId, code, label) VALUES (7, ?, 'Normal')", (int)CalcMethods.Normal);
                db.Execute("INSERT INTO ChnlCombination (chnlCombinationId, chnlCombination, chnlType, calcMethodId, hot1ChnlConstantName, hot2ChnlConstantName, cld1ChnlConstantName, cld2ChnlConstantName) VALUES (8, 'TT', 'TT', 7, 'T', 'T', 'T', 'T')");
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel, metalGroupBitMask) VALUES (50, 1, 'AISI 316', ?), (51, ?, 'none', 0)", (int)MetalGroups.Plate, (int)MetalMatlCodes.NA);
                db.Execute("INSERT INTO MatlThermalConductivity (matlCodeId, thermalConductivity) VALUES (50, 16)");
                db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (41, 0.6, '0.6 mm', 1)");
                db.Execute("INSERT INTO GasketMatlCode (codeId, code, label) VALUES (30, ?, 'none')", (int)GasketMatlCodes.NA);
                db.Execute("INSERT INTO Schedule (scheduleId, description) VALUES (70, 'GASKETED')");
                db.Execute("INSERT INTO NominalSize (nominalSizeId, nominalSize) VALUES (60, '#80')");
                db.Execute("INSERT INTO ScheduleNominalSize (scheduleNominalSizeId, scheduleId, nominalSizeId, insideDiameter, wallThickness, productionLocationBitMask) VALUES (71, 70, 60, 0.08, 0.003, 0)");
                db.Execute("INSERT INTO ModelControl (modelControlId, modelId, asmeScheduleId, maxNoPlates, productionLocationBitMask) VALUES (90, 10, 70, 400, 1)");
                // The run types offered (Optimization and Rating: bits 3 and 4), the site (1) and
                // the user's site, the design pressure (Pa gauge) and temperature (K) and the
                // standard the form starts with; the form's switches off.
                Setting(23818, "24");
                Setting(23710, "1");
                Setting(23834, "1");
                Setting(69623, "0");
                Setting(70474, "1000000");
                Setting(70499, "101325");
                Setting(70522, "1000000");
                Setting(70544, "373.15");
                Setting(70583, ((int)EngineeringStandards.ASME).ToString());
                // The run's checks: no cost limit, temperatures up to 1000 (the database unit); the
                // results window's: its properties tab, list prices in US dollars with no cap,
                // priced by the first scheme.
                Setting(23516, "-1");
                Setting(88753, "1000");
                Setting(24243, StringTable.GetText2(4018));
                Setting(23736, "-1;USD");
                Setting(24526, "0");
                db.Execute("INSERT INTO Currency (currencyId, description, rate, isBase) VALUES (1, 'USD', 1, 1)");
                foreach (int key in new[] { 23692, 24478, 87822, 88861, 23369, 23382, 23428, 45461, 48934, 69653, 69672, 70261, 70285, 70307, 70333, 70354, 70383, 70412, 70433, 70454, 70562 })
                    Setting(key, "-");
                AppSetting.Settings.Clear();
                AppSetting.LoadSettings();
                // The currency the start takes; the report dialog has never been saved.
                AppSettings2.Currency = "USD";
                db.LoadCurrencies();
                AppSettings2.OutputCurrency = "";
                CultureItem.ClearCache();
                Localizer.ClearCache();
                members = new[]
                {
                    ServedMember.Serve<KeyValuePair<HeatExchangerSide, string>>(34145, pair => pair.Key),
                    ServedMember.Serve<IxdeTec.RunTypeGUI>(62555, item => item.RunType),
                    ServedMember.Serve<EngineeringStandard>(26208, standard => standard.Standard),
                };
            }

            internal void Setting(int key, string value)
            {
                db.Execute("INSERT INTO Setting (setting, value) VALUES (?, ?)", StringTable.GetText2(key), value);
            }

            /// <summary>The form as MainForm2 creates and shows it for a new sizing.</summary>
            public HeatExchangerForm Open()
            {
                HeatExchangerForm form = new HeatExchangerForm();
                form.PostUiRefresh(false);
                form.SelectedUnitSystem = UnitSystem.CreateInstance(AppSettings2.DefaultUnitSystem);
                form.Show();
                // The model-list refresh the load posts.
                Application.DoEvents();
                return form;
            }

            public void Dispose()
            {
                foreach (Action takeAway in members)
                    takeAway();
                AppSettings2.Currency = storedCurrency;
                AppSettings2.OutputCurrency = storedOutputCurrency;
                GuiMetalMatlCode.EngineeringStandard = storedStandard;
                AppSettings2.UnitSystem = storedUnits;
                AppSetting.Settings.Clear();
                Localizer.ClearCache();
                db.Dispose();
            }
        }

        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        /// <summary>A value typed into a box (which makes it the user's), then the box left.</summary>
        internal static void TypeIn(MeasurementUserControl box, Action enter)
        {
            enter();
            box.IsUserDefined = true;
            box.ValidateChildren();
        }

        /// <summary>An entry picked from a list as the user picks it: selected, then the choice committed.</summary>
        internal static void Pick(ComboBoxHost box, Func<object, bool> entry)
        {
            box.SelectedEntry = box.ItemCollection.Cast<object>().First(entry);
            ComboBox list = (ComboBox)typeof(ComboBoxHost).GetField("comboBox", Flags).GetValue(box);
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Flags).Invoke(list, new object[] { EventArgs.Empty });
        }

        /// <summary>Enters one side as the user does: its fluid from the list, its flow and temperatures.</summary>
        private static void EnterSide(FluidSelector fluid, FlowsUserControl flow, TemperatureUserControl inlet, TemperatureUserControl outlet, double massFlow, double inletTemperature, double outletTemperature)
        {
            fluid.SelectedEntry = fluid.ItemCollection.Cast<Fluids.Fluid>().First(f => f.Name == "Water");
            TypeIn(flow, () => flow.SelectedFlow = new MassFlow(MassFlowType.KiloGramsPerSec, massFlow));
            TypeIn(inlet, () => inlet.SelectedTemperature = C(inletTemperature));
            TypeIn(outlet, () => outlet.SelectedTemperature = C(outletTemperature));
        }

        internal static void EnterWaterCase(HeatExchangerForm form)
        {
            EnterSide(form.PrimaryResultView, form.InletFlowControl, form.OutletTempControl, form.InletTempControl, 1.5, 90, 50);
            EnterSide(form.OutletResultView, form.OutletFlowControl, form.FoulingTempControl, form.WallTempControl, 3, 15, 35);
            Application.DoEvents();
        }

        /// <summary>
        /// The GX-60's glued option picked in the tree, diagonal flow, and its construction named:
        /// override ticked, 0.6 mm AISI 316 plates.
        /// </summary>
        internal static void NameConstruction(HeatExchangerForm form)
        {
            ThreeStateTreeControl tree = Field<ThreeStateTreeControl>(form, "modelTree");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Field<RadioButton>(form, "dualModeRadio").Checked = true;
            Application.DoEvents();
            // Ticking override construction refreshes the model's lists, now with every plate
            // metal and thickness.
            Field<CheckBox>(form, "IncludeHeaderCheck").Checked = true;
            Application.DoEvents();
            ComboBoxHost material = Field<ComboBoxHost>(form, "ShellLengthBox");
            material.SelectedEntry = material.ItemCollection.Cast<GuiMetalMatlCode>().First(m => m.MetalMatlCode != null && m.MetalMatlCode.codeId == 50);
            ComboBoxHost thickness = Field<ComboBoxHost>(form, "ShellDiameterBox");
            thickness.SelectedEntry = thickness.ItemCollection.Cast<object>().OfType<PlateThickness>().First(t => t.plateThicknessId == 41);
        }

        // The job: a water/water case (1.5 kg/s 90→50 °C against 3 kg/s 15→35 °C) on the GX-60
        // the user picks (its glued option), its construction named (0.6 mm AISI 316 plates),
        // each side's pressure drop at most 100 kPa and the velocities 10 m/s, run as F9 runs it
        // (the sizing window on the form's input, then the results window on its answer).
        [Fact]
        public void TheWaterCaseRunsFromTheForm()
        {
            using (SizingSetup setup = new SizingSetup())
            using (HeatExchangerForm form = setup.Open())
            {
                NameConstruction(form);
                EnterWaterCase(form);
                foreach (string drop in new[] { "burstPressure", "minPressure" })
                {
                    PressureUserControl box = Field<PressureUserControl>(form, drop);
                    TypeIn(box, () => box.SelectedPressure = new Pressure(PressureType.KilopascalsAbsolute, 100));
                }
                foreach (string velocity in new[] { "InletVelocityControl", "NozzleVelocityControl", "OutletVelocityControl" })
                {
                    VelocityUserControl box = Field<VelocityUserControl>(form, velocity);
                    TypeIn(box, () => box.SelectedVelocity = new Velocity(VelocityType.MeterPerSec, 10));
                }

                ExchangerSpecification input = form.CurrentCalculation;
                Assert.Equal(HeatExchangerSide.Side1, input.HotSide);
                Assert.Equal(251.4, input.Heatload.Convert(HeatUnitType.KiloWatts), 1);
                CalculationCase chosen = Assert.Single(input.Models);
                Assert.Equal(ModelOptionType.Glued, chosen.ModelOption);
                CalculationResult3 result;
                using (ActiveDocument run = new ActiveDocument(input))
                {
                    run.ShowDialog();
                    Assert.True(run.Accepted);
                    result = run.Result;
                }

                Assert.Empty(result.GetMessages());
                ModelOutput candidate = Assert.Single(result);
                // The first option, of the model and option chosen.
                Assert.Equal(string.Format(StringTable.GetText2(91257), 1), candidate.Name);
                Assert.Same(chosen, candidate.Selection);
                ExchangerCase performance = candidate.Performance;
                // The fewest channels the sizing tries, 3 a side in one pass (5 plates of 0.6 m²),
                // leave both pressure drops far under the 100 kPa allowed.
                Assert.Equal(251.4, performance.HeatLoad.Convert(HeatUnitType.KiloWatts), 1);
                Assert.Equal(3, performance.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                Assert.Equal(1, performance.TotalUnits);
                double lmtd = 20 / Math.Log(55d / 35d);
                Assert.Equal(lmtd, performance.LMTD.Convert(TemperatureIntervalType.Celsius), 3);
                foreach (AnswerSideModel side in performance.Sides)
                {
                    Assert.Equal(new[] { 3, 0 }, side.NoOfChannels);
                    Assert.Equal(new[] { 1, 0 }, side.NoOfPasses);
                    Assert.InRange(side.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 0.1, 100);
                }
                // The margin is that of the service U (both films and the 0.6 mm wall, no
                // fouling) over the U the duty needs on this area.
                double[] films = performance.Sides.Select(side => side.FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K)).ToArray();
                double service = 1 / (1 / films[0] + 1 / films[1] + 0.0006 / 16);
                Assert.Equal((service / (251400 / (3 * lmtd)) - 1) * 100, performance.Oversurface, 1);

                // The results window, as F9 opens it on the answer, lists the candidate and tells of
                // its warnings (the overridden construction).
                List<string> boxes = new List<string>();
                using (ExchangerDataForm results = HxData.Tests.Main.ResultsWindowTests.Open(input, result, boxes))
                {
                    ListViewItem row = Assert.Single(results.ItemList.Items.Cast<ListViewItem>());
                    Assert.Equal(candidate.Name, row.SubItems[1].Text);
                    Assert.Equal(new[] { StringTable.GetText2(24524) }, boxes);
                }
            }
        }

        // The load: the user's site chosen in the location box by its bit, the first run type,
        // the model tree's groups with the model checked; the load runs once, and validating the
        // channel box (as the run-mode change does) checks the channel, not the load again.
        [Fact]
        public void TheFormLoadsOnceAndTheChannelBoxValidatesTheChannel()
        {
            using (SizingSetup setup = new SizingSetup())
            using (HeatExchangerForm form = setup.Open())
            {
                ComboBox location = Field<ComboBox>(form, "productionLocationBox");
                Assert.Equal(1, location.SelectedValue);
                Assert.Equal("Site", ((ProductionLocation)location.SelectedItem).descr);
                Assert.Equal(RunType.Optimization, Field<ComboBoxHost>(form, "ModeSelector").SelectedItemValue);
                ThreeStateTreeControl tree = Field<ThreeStateTreeControl>(form, "modelTree");
                Assert.Equal(new[] { StringTable.GetText2(69684), StringTable.GetText2(69690), StringTable.GetText2(69711) }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.All(tree.Nodes.Cast<ThreeStateTreeNode>(), group => Assert.True(Assert.IsType<ThreeStateTreeNode>(Assert.Single(group.Nodes.Cast<TreeNode>())).IsChecked));

                ComboBoxHost channel = Field<ComboBoxHost>(form, "ChnlPanel");
                channel.Text = string.Empty;
                channel.ValidateChildren();

                Assert.True(channel.HasError(Labels.ChannelRequired));
                Assert.Single(Field<IList>(form, "engineeringStandardsBindingList").Cast<object>());
                Assert.Single(Field<IList>(form, "productionLocationsBindingList").Cast<object>());
            }
        }

        // The run takes the checked models of the tree (one case a group the model is in). A
        // selected model keeps only its own option checked; a model's check box can be used, so
        // Space clears and checks it again, and each check takes the checked cases again; each
        // refresh takes the checked cases whose gaskets suit the flow type.
        [Fact]
        public void TheRunTakesTheModelsCheckedInTheTree()
        {
            using (SizingSetup setup = new SizingSetup())
            using (HeatExchangerForm form = setup.Open())
            {
                EnterWaterCase(form);
                Func<ModelOptionType[]> taken = () => form.CurrentCalculation.Models.Select(m => m.ModelOption).ToArray();
                Action<string> chooseFlow = radio =>
                {
                    Field<RadioButton>(form, radio).Checked = true;
                    Application.DoEvents();
                };
                ThreeStateTreeControl tree = Field<ThreeStateTreeControl>(form, "modelTree");
                Action pressSpace = () =>
                {
                    typeof(GroupTreeView).GetMethod("OnKeyDown", Flags).Invoke(tree, new object[] { new KeyEventArgs(Keys.Space) });
                    Application.DoEvents();
                };
                Assert.Equal(new[] { ModelOptionType.Glued, ModelOptionType.MechanicallyAffixed, ModelOptionType.WeldedPHE }, taken());
                Assert.All(form.CurrentCalculation.Models, m => Assert.Equal("GX-60", m.ModelComb.nominalModel));

                ThreeStateTreeNode affixed = (ThreeStateTreeNode)tree.Nodes[1].Nodes[0];
                tree.SelectedNode = affixed;
                Assert.Equal(new[] { false, true, false }, tree.Nodes.Cast<TreeNode>().Select(group => ((ThreeStateTreeNode)group.Nodes[0]).IsChecked).ToArray());
                // Diagonal flow keeps the model, whose gaskets are diagonal.
                chooseFlow("dualModeRadio");
                Assert.Equal(new[] { ModelOptionType.MechanicallyAffixed }, taken());

                pressSpace();
                Assert.Equal(CustomCommon.CheckBoxState.Unchecked, ((ThreeStateTreeNode)tree.Nodes[1]).CheckState);
                Assert.Empty(taken());

                pressSpace();
                Assert.Equal(CustomCommon.CheckBoxState.Checked, ((ThreeStateTreeNode)tree.Nodes[1]).CheckState);
                Assert.Equal(new[] { ModelOptionType.MechanicallyAffixed }, taken());
                // Parallel flow leaves out diagonal gaskets.
                chooseFlow("firstModeRadio");
                Assert.Empty(taken());
            }
        }

        // A pick of another run type in ModeSelector switches the form: its run type and the
        // presenter's, the logging box (on for a rating), the channel list (the rating's channel
        // combinations). An option picked before (the plate metal) is put back once the option
        // lists are filled again for the new run type. The option lists take their values under
        // a hidden member name (24048), served here as the metal's code.
        [Fact]
        public void APickedOptionSurvivesAChangeOfRunType()
        {
            Action unserve = ServedMember.Serve<GuiMetalMatlCode>(24048, m => m.code);
            try
            {
                using (SizingSetup setup = new SizingSetup())
                using (HeatExchangerForm form = setup.Open())
                {
                    Field<CheckBox>(form, "IncludeHeaderCheck").Checked = true;
                    Application.DoEvents();
                    ComboBoxHost material = Field<ComboBoxHost>(form, "ShellLengthBox");
                    Pick(material, m => m is GuiMetalMatlCode && ((GuiMetalMatlCode)m).MetalMatlCode != null && ((GuiMetalMatlCode)m).MetalMatlCode.codeId == 50);
                    Assert.False(form.CheckBoxLogging.Enabled);

                    Pick(Field<ComboBoxHost>(form, "ModeSelector"), item => ((IxdeTec.RunTypeGUI)item).RunType == RunType.Rating);
                    Application.DoEvents();

                    Assert.Equal(RunType.Rating, form.CurrentRunType);
                    Assert.Equal(RunType.Rating, form.Inputs.RunType);
                    Assert.True(form.CheckBoxLogging.Enabled);
                    Assert.Same(Field<object>(form, "StandardItems"), Field<BindingSource>(form, "ResultBindingSource").DataSource);
                    Assert.Equal(50, ((GuiMetalMatlCode)material.SelectedEntry).MetalMatlCode.codeId);
                }
            }
            finally
            {
                unserve();
            }
        }

        // The design pressure and temperature the user gives go with both sides as their design
        // values (which the plate choice and the rating checks read), the test pressure the form
        // derives from them (the standard's factor, 1.3) as their test pressure.
        [Fact]
        public void TheDesignPressureAndTemperatureGoWithBothSides()
        {
            using (SizingSetup setup = new SizingSetup())
            using (HeatExchangerForm form = setup.Open())
            {
                EnterWaterCase(form);
                PressureUserControl design = Field<PressureUserControl>(form, "maxPressure");
                TemperatureUserControl temperature = Field<TemperatureUserControl>(form, "maxTemperature");
                TypeIn(design, () => design.SelectedPressure = new Pressure(PressureType.BarGauge, 16));
                TypeIn(temperature, () => temperature.SelectedTemperature = C(120));

                ExchangerSpecification input = form.CurrentCalculation;
                foreach (ChannelSpec side in input.Sides)
                {
                    Assert.Equal(16, side.DesignPressure.Convert(PressureType.BarGauge), 6);
                    Assert.Equal(120, side.DesignTemperature.Convert(TemperatureType.Celsius), 6);
                    Assert.Equal(20.8, side.TestPressure.Convert(PressureType.BarGauge), 6);
                }
                Assert.Equal(16, input.MaxSidePressure.Convert(PressureType.BarGauge), 6);
                Assert.Equal(120, input.MaxSideTemperature.Convert(TemperatureType.Celsius), 6);
            }
        }
    }
}
