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
    // The sizing form (HeatExchangerForm) as MainForm2's new-sizing command creates and shows it,
    // on a parts database of one GX-60 model, with the settings it reads at its start put under
    // the keys it asks for. Three of its lists are bound through hidden member names (the batch
    // dialog's side list [34145], the run-mode list [62555], the standard list [26208]); with the
    // stand-in string table the side list stops the form's constructor (its check casts the
    // selected value). The tests serve each of these members under the name the program asks
    // for, with what the form's readers take from the item (the side, the run type, the
    // standard), as settings are served under their hidden keys.
    public class SizingFormTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Field<T>(HeatExchangerForm form, string name)
        {
            return (T)typeof(HeatExchangerForm).GetField(name, Flags).GetValue(form);
        }

        /// <summary>A property of T under a name the program asks for, read by a function of the item.</summary>
        private sealed class ServedMember : PropertyDescriptor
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
        /// The database, settings and served members of a sizing: one site (bit 1) and the ASME
        /// standard, water and steam, a GX-60 plate model made at the site.
        /// </summary>
        private sealed class SizingSetup : IDisposable
        {
            private readonly TestDatabase db = new TestDatabase();
            private readonly Action[] members;

            public SizingSetup()
            {
                db.Execute("INSERT INTO ProductionLocation (productionLocationId, descr, productionLocationBit) VALUES (1, 'Site', 1)");
                db.Execute("INSERT INTO EngineeringStandard (engineeringStandardId, description, enumValue, showOnGUI, testPressureFactor) VALUES (60, 'ASME', ?, 1, 1.3)", (int)EngineeringStandards.ASME);
                db.Execute("INSERT INTO Fluid (fluidId, fluidName, fluidPackage, isSinglePhaseFluid, isActive) VALUES (1, 'Water', ?, 1, 1), (2, 'Steam', ?, 0, 1)", (int)Tier.Ralriro, (int)Tier.Ralriro);
                db.Execute("INSERT INTO Culture (lcid, englishName, encoding, isBase64, isAvailable) VALUES (?, 'English', 'Cp1252', 0, 1)", Localizer.CurrentLcid);
                db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (3, 0, 'GX')");
                db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 60, 3)");
                db.Execute("INSERT INTO GasketFlowCode (codeId, code, label) VALUES (5, ?, 'Diagonal')", (int)GasketFlowDirection.Diagonal);
                db.Execute("INSERT INTO ModelComb (modelCombId, modelId, nominalModel, gasketFlowCodeId) VALUES (20, 10, 'GX-60', 5)");
                db.Execute("INSERT INTO ModelControl (modelControlId, modelId, maxNoPlates, productionLocationBitMask) VALUES (90, 10, 400, 1)");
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
                foreach (int key in new[] { 23369, 23382, 23428, 45461, 48934, 69653, 69672, 70261, 70285, 70307, 70333, 70354, 70383, 70412, 70433, 70454, 70562 })
                    Setting(key, "-");
                AppSetting.Settings.Clear();
                AppSetting.LoadSettings();
                CultureItem.ClearCache();
                Localizer.ClearCache();
                // A fresh fluid repository on this database, as the start makes one.
                FluidRepository.UseDatabase = true;
                FluidRepository.UseDatabase = false;
                members = new[]
                {
                    ServedMember.Serve<KeyValuePair<HeatExchangerSide, string>>(34145, pair => pair.Key),
                    ServedMember.Serve<IxdeTec.RunTypeGUI>(62555, item => item.RunType),
                    ServedMember.Serve<EngineeringStandard>(26208, standard => standard.Standard),
                };
            }

            private void Setting(int key, string value)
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
        private static void Type(MeasurementUserControl box, Action enter)
        {
            enter();
            box.IsUserDefined = true;
            box.ValidateChildren();
        }

        /// <summary>Enters one side as the user does: its fluid from the list, its flow and temperatures.</summary>
        private static void EnterSide(FluidSelector fluid, FlowsUserControl flow, TemperatureUserControl inlet, TemperatureUserControl outlet, double massFlow, double inletTemperature, double outletTemperature)
        {
            fluid.SelectedEntry = fluid.ItemCollection.Cast<Fluids.Fluid>().First(f => f.Name == "Water");
            Type(flow, () => flow.SelectedFlow = new MassFlow(MassFlowType.KiloGramsPerSec, massFlow));
            Type(inlet, () => inlet.SelectedTemperature = C(inletTemperature));
            Type(outlet, () => outlet.SelectedTemperature = C(outletTemperature));
        }

        private static void EnterWaterCase(HeatExchangerForm form)
        {
            EnterSide(form.PrimaryResultView, form.InletFlowControl, form.OutletTempControl, form.InletTempControl, 1.5, 90, 50);
            EnterSide(form.OutletResultView, form.OutletFlowControl, form.FoulingTempControl, form.WallTempControl, 3, 15, 35);
            Application.DoEvents();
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
        // Space clears and checks it again; each refresh (here a change of the flow type) takes
        // the checked cases whose gaskets suit the flow type.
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
                Action pressSpace = () => typeof(GroupTreeView).GetMethod("OnKeyDown", Flags).Invoke(tree, new object[] { new KeyEventArgs(Keys.Space) });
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
                chooseFlow("thirdModeRadio");
                Assert.Empty(taken());

                pressSpace();
                Assert.Equal(CustomCommon.CheckBoxState.Checked, ((ThreeStateTreeNode)tree.Nodes[1]).CheckState);
                chooseFlow("dualModeRadio");
                Assert.Equal(new[] { ModelOptionType.MechanicallyAffixed }, taken());
                // Parallel flow leaves out diagonal gaskets.
                chooseFlow("firstModeRadio");
                Assert.Empty(taken());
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
                Type(design, () => design.SelectedPressure = new Pressure(PressureType.BarGauge, 16));
                Type(temperature, () => temperature.SelectedTemperature = C(120));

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
