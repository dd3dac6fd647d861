using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Common;
using CustomCommon.Conversion;
using Fluids;
using ModelComb = HxData.Model.ModelComb;
using ModelOptionType = HxData.Model.ModelOptionType;
using HxData.Tests.Data;
using HxRemoting.Input;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Sizing
{
    // A sizing input saved to a file and opened again. The dialogs of File > Save as and File > Open
    // take their filter from a hidden text (15313), so the code behind them is called with the path:
    // the form's SaveInputFile (ToInput, XmlSerializer into the file), MainForm2's OpenDocument (the
    // same serializer, CanDeserialize, Deserialize) and LoadInput, which loads the input into the
    // main window's sizing form (LoadRunInput). Fluids typed into no list (a custom fluid, a
    // mixture) can't be entered on the form here (its fluid dialogs name their grid columns with
    // hidden texts), so their input is saved and opened as the same steps do, then loaded into
    // side panels made as the form makes them.
    public class SizingInputFileTests
    {
        private static readonly UnitSystem US = UnitSystem.CreateInstance(UnitSystems.US);

        private static Temperature C(double t)
        {
            return new Temperature(TemperatureType.Celsius, t);
        }

        private static ChannelSpec Side(Fluid fluid, double massFlow, double inlet, double outlet)
        {
            return new ChannelSpec
            {
                Fluid = fluid,
                MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, massFlow), MassFlowUserSpecified = true,
                Inlet = C(inlet), InletUserSpecified = true, Outlet = C(outlet), OutletUserSpecified = true,
            };
        }

        /// <summary>The file read as MainForm2's OpenDocument reads it once its dialog has given the path.</summary>
        private static HxRemoting.Input.v2.Input Open(string path)
        {
            using (Stream stream = File.OpenRead(path))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(HxRemoting.Input.v2.Input));
                using (XmlReader reader = XmlReader.Create(stream))
                    Assert.True(serializer.CanDeserialize(reader));
                stream.Position = 0L;
                return (HxRemoting.Input.v2.Input)serializer.Deserialize(stream);
            }
        }

        /// <summary>Save as, then Open: the form's SaveInputFile and MainForm2's OpenDocument and LoadInput.</summary>
        private static ExchangerSpecification SaveAndOpen(ExchangerSpecification specification)
        {
            string path = Path.GetTempFileName();
            try
            {
                using (Stream fs = File.Create(path))
                    new XmlSerializer(typeof(HxRemoting.Input.v2.Input)).Serialize(fs, specification.ToInput());

                return new ExchangerSpecification(Open(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // File > Save as on the sizing form (SizingFormTests' water case: 1.5 kg/s 90→50 °C against
        // 3 kg/s 15→35 °C, the GX-60's glued option, an optimization, typed in the US system), then
        // File > Open into a fresh form. The fresh form shows the fluids, the run type, the model
        // and the options typed, the flows as the same quantity in gpm (at each side's density:
        // 24.32 and 47.69), the temperatures in °F, and the limits typed, not the form's defaults,
        // in US units: the fouling 0.0005 h·ft²·°F/Btu, the velocities
        // 10 m/s (32.81 ft/s), the allowed drops 100 kPa (14.50 psia), the design 16 bar g
        // (232.06 psig) and 120 °C (248 °F).
        [Fact]
        public void AWaterCaseSavedFromTheFormOpensInAFreshForm()
        {
            string path = Path.GetTempFileName();
            IxdeTec.Data.Company.Companies[CompanyId.UserCompany] = new IxdeTec.Data.Company();
            try
            {
                using (SizingFormTests.SizingSetup setup = new SizingFormTests.SizingSetup(UnitSystems.US))
                {
                    using (HeatExchangerForm typed = setup.Open())
                    {
                        ThreeStateTreeControl tree = SizingFormTests.Field<ThreeStateTreeControl>(typed, "modelTree");
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        SizingFormTests.Field<RadioButton>(typed, "dualModeRadio").Checked = true;
                        Application.DoEvents();
                        SizingFormTests.EnterWaterCase(typed);
                        SizingFormTests.Field<ConcentrationControl>(typed, "MinimumValueInput").Value = 2;
                        typed.ExportRadio.Checked = true;
                        SizingFormTests.Field<CheckBox>(typed, "IncludeHeaderCheck").Checked = true;
                        foreach (string velocity in new[] { "InletVelocityControl", "NozzleVelocityControl", "OutletVelocityControl", "BaffleVelocityControl" })
                        {
                            VelocityUserControl box = SizingFormTests.Field<VelocityUserControl>(typed, velocity);
                            SizingFormTests.TypeIn(box, () => box.SelectedVelocity = new Velocity(VelocityType.MeterPerSec, 10));
                        }
                        foreach (string drop in new[] { "burstPressure", "minPressure" })
                        {
                            PressureUserControl box = SizingFormTests.Field<PressureUserControl>(typed, drop);
                            SizingFormTests.TypeIn(box, () => box.SelectedPressure = new Pressure(PressureType.KilopascalsAbsolute, 100));
                        }
                        PressureUserControl design = SizingFormTests.Field<PressureUserControl>(typed, "maxPressure");
                        SizingFormTests.TypeIn(design, () => design.SelectedPressure = new Pressure(PressureType.BarGauge, 16));
                        TemperatureUserControl designTemperature = SizingFormTests.Field<TemperatureUserControl>(typed, "maxTemperature");
                        SizingFormTests.TypeIn(designTemperature, () => designTemperature.SelectedTemperature = C(120));
                        SizingFormTests.TypeIn(typed.HxResistanceControl, () => typed.HxResistanceControl.SelectedHxResistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.0005));
                        // Save as is chosen from the window's menu, after the form's posted work.
                        Application.DoEvents();
                        typed.SaveInputFile(path);
                    }

                    using (MainForm2 main = new MainForm2())
                    using (HeatExchangerForm opened = setup.Open())
                    {
                        // The main window's sizing form, as its new-sizing command makes it.
                        main.activeReport = opened;
                        opened.MdiParent = main;
                        HxRemoting.Input.v2.Input input = Open(path);
                        List<string> boxes = new List<string>();
                        Main.ResultsWindowTests.AnsweringDialogs(() => typeof(MainForm2).GetMethod("LoadInput", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(HxRemoting.Input.v2.Input), typeof(InputInfo), typeof(IxdeTec.RecallVersion?) }, null)
                            .Invoke(main, new object[] { input, null, null }), box => boxes.Add(box.Text));
                        // The test database has no performance factors: the load tells that the
                        // default one is taken.
                        Assert.Equal(new[] { StringTable.GetText2(70826) }, boxes);

                        Assert.Equal(RunType.Optimization, SizingFormTests.Field<ComboBoxHost>(opened, "ModeSelector").SelectedItemValue);
                        ExchangerSpecification shown = opened.CurrentCalculation;
                        Assert.Equal(RunType.Optimization, shown.RunType);
                        CalculationCase model = Assert.Single(shown.Models);
                        Assert.Equal("GX-60", model.ModelComb.nominalModel);
                        Assert.Equal(ModelOptionType.Glued, model.ModelOption);
                        Assert.Equal(ModelFlowType.Diagonal, shown.ModelFlowType);
                        Assert.Equal(HeatExchangerSide.Side1, shown.HotSide);
                        Assert.Equal(IntendedUse.Heating, shown.IntendedUse);
                        Assert.Equal(FlowDirectionFluid.CounterCurrent, shown.FlowDirectionFluid);
                        Assert.Equal(2, shown.NoOfParallelUnits);
                        Assert.True(shown.OverrideConstruction);
                        Assert.Equal("Site", shown.ProductionLocation.descr);
                        Assert.Equal(HxData.Model.EngineeringStandards.ASME, shown.EngineeringStandard.Standard);

                        FluidSelector[] fluids = { opened.PrimaryResultView, opened.OutletResultView };
                        FlowsUserControl[] flows = { opened.InletFlowControl, opened.OutletFlowControl };
                        TemperatureUserControl[][] temperatures = { new[] { opened.OutletTempControl, opened.InletTempControl }, new[] { opened.FoulingTempControl, opened.WallTempControl } };
                        double[][] typedSides = { new[] { 1.5, 90, 50 }, new[] { 3d, 15, 35 } };
                        double[][] shownSides = { new[] { 24.32, 194, 122 }, new[] { 47.69, 59, 95 } };
                        for (int i = 0; i < 2; i++)
                        {
                            Fluid fluid = (Fluid)fluids[i].SelectedEntry;
                            Assert.Equal("Water", fluid.Name);
                            Assert.Equal(Tier.Ralriro, fluid.Package);
                            VolumeFlow flow = Assert.IsType<VolumeFlow>(flows[i].SelectedFlow);
                            Assert.Equal(VolumeFlowType.GallonsPerMin, flow.MeasurementUOM);
                            Assert.Equal(shownSides[i][0], flow.Value, 2);
                            Assert.True(flows[i].IsUserDefined);
                            // The box holds the gpm to its two places.
                            Assert.Equal(typedSides[i][0], shown.Sides[i].MassFlow.Convert(MassFlowType.KiloGramsPerSec), 3);
                            for (int end = 0; end < 2; end++)
                            {
                                Assert.Equal(TemperatureType.Fahrenheit, temperatures[i][end].SelectedTemperatureType);
                                Assert.Equal(shownSides[i][end + 1], temperatures[i][end].Value, 6);
                            }
                            Assert.Equal(100, shown.Sides[i].AllowedPressureDrop.Convert(PressureType.KilopascalsAbsolute), 1);
                            Assert.Equal(16, shown.Sides[i].DesignPressure.Convert(PressureType.BarGauge), 3);
                            Assert.Equal(120, shown.Sides[i].DesignTemperature.Convert(TemperatureType.Celsius), 6);
                        }
                        foreach (string drop in new[] { "burstPressure", "minPressure" })
                            Shows(SizingFormTests.Field<PressureUserControl>(opened, drop), PressureType.PoundPerSquareInchAbsolute, 14.50);
                        Shows(SizingFormTests.Field<PressureUserControl>(opened, "maxPressure"), PressureType.PoundPerSquareInchGauge, 232.06);
                        Shows(SizingFormTests.Field<TemperatureUserControl>(opened, "maxTemperature"), TemperatureType.Fahrenheit, 248);
                        Shows(opened.HxResistanceControl, HxResistanceType.H_FTF_BTU, 0.0005);
                        Assert.Equal(0.0005, shown.FoulingResistance.Convert(HxResistanceType.H_FTF_BTU), 6);
                        foreach (string velocity in new[] { "InletVelocityControl", "NozzleVelocityControl", "OutletVelocityControl", "BaffleVelocityControl" })
                            Shows(SizingFormTests.Field<VelocityUserControl>(opened, velocity), VelocityType.FeetPerSec, 32.81);
                        foreach (Velocity limit in new[] { shown.MaxChannelVelocityLiquid, shown.MaxNozzleVelocityLiquid, shown.MaxPortVelocityLiquid, shown.MaxNozzleVelocityGas })
                            Assert.Equal(10, limit.Convert(VelocityType.MeterPerSec), 3);
                    }
                }
            }
            finally
            {
                IxdeTec.Data.Company.Companies.Remove(CompanyId.UserCompany);
                File.Delete(path);
            }
        }

        // A spiral (the water case typed on the form, 8 mm channels, stud pitches of 100 by 80 mm
        // round a 300 mm core) saved with stud diameters of 10 and 12 mm and the first closure on
        // both sides, then opened into the main window's sizing form: its stud boxes show 10 and
        // 12 mm and both closure boxes the first closure.
        [Fact]
        public void ASpiralOpensWithItsStudDiameters()
        {
            string path = Path.GetTempFileName();
            IxdeTec.Data.Company.Companies[CompanyId.UserCompany] = new IxdeTec.Data.Company();
            try
            {
                using (SizingFormTests.SizingSetup setup = new SizingFormTests.SizingSetup())
                using (MainForm2 main = new MainForm2())
                using (HeatExchangerForm opened = setup.Open())
                {
                    main.activeReport = opened;
                    opened.MdiParent = main;
                    SizingFormTests.NameConstruction(opened);
                    SizingFormTests.EnterWaterCase(opened);
                    ExchangerSpecification typed = opened.CurrentCalculation;
                    typed.IsSpiral = true;
                    typed.StudDiameter = new[] { new Length(LengthType.MilliMeter, 10), new Length(LengthType.MilliMeter, 12) };
                    for (int i = 0; i < 2; i++)
                    {
                        typed.ChannelHeight[i] = new Length(LengthType.MilliMeter, 8);
                        typed.LengthStudPitch[i] = new Length(LengthType.MilliMeter, 100);
                        typed.WidthStudPitch[i] = new Length(LengthType.MilliMeter, 80);
                    }
                    typed.CoreDiameter = new Length(LengthType.MilliMeter, 300);
                    typed.ChannelClosure = new[] { 0, 0 };
                    using (Stream fs = File.Create(path))
                        new XmlSerializer(typeof(HxRemoting.Input.v2.Input)).Serialize(fs, typed.ToInput());

                    HxRemoting.Input.v2.Input input = Open(path);
                    Main.ResultsWindowTests.AnsweringDialogs(() => typeof(MainForm2).GetMethod("LoadInput", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(HxRemoting.Input.v2.Input), typeof(InputInfo), typeof(IxdeTec.RecallVersion?) }, null)
                        .Invoke(main, new object[] { input, null, null }), box => { });

                    Assert.Equal(10m, SizingFormTests.Field<ConcentrationControl>(opened, "NoteComboTwo").Value);
                    Assert.Equal(12m, SizingFormTests.Field<ConcentrationControl>(opened, "NoteComboOne").Value);
                    Assert.Equal(0, SizingFormTests.Field<ComboBoxHost>(opened, "ChnlPanel").SelectedItemIndex);
                    Assert.Equal(0, SizingFormTests.Field<ComboBoxHost>(opened, "NoteValueBox").SelectedItemIndex);
                }
            }
            finally
            {
                IxdeTec.Data.Company.Companies.Remove(CompanyId.UserCompany);
                File.Delete(path);
            }
        }

        /// <summary>A box shows its value in the unit given.</summary>
        private static void Shows(MeasurementUserControl box, object unit, double value)
        {
            Assert.Equal(unit, box.SelectedMeasure.MeasurementUOM);
            Assert.Equal(value, box.SelectedMeasure.Value, 2);
        }

        private static RawProperty Row(double t, double density)
        {
            return new RawProperty { Temperature = t, Density = density, Viscosity = 0.001, SpecificHeat = 2, ThermalConductivity = 0.1 };
        }

        // Fluids the user entered for the run (a custom fluid's tables, a mixture) are not in any
        // list, so the file holds them whole: they come back with their tables and are listed again.
        [Fact]
        public void EnteredCustomFluidsAndMixturesComeBackWhole()
        {
            using (Thermal.FluidInputPanelTests.FluidDatabase())
            {
                CustomFluid oil = new CustomFluid { Name = "Oil", FluidNumber = 7, Comment = "typed", Concentration = 100, FluidAccessLevel = FluidAccessLevel.Run };
                oil.LiquidProperties.Add(new CustomFluidProperty(C(20), new Density(DensityType.KG_MT3, 900), new SpecificHeat(SpecificHeatType.KJ_KGK, 1.9),
                    new ThermalConductivity(ThermalConductivityType.W_MK, 0.13), new Viscosity(ViscosityType.CPS, 30)));
                oil.LiquidProperties.Add(new CustomFluidProperty(C(120), new Density(DensityType.KG_MT3, 820), new SpecificHeat(SpecificHeatType.KJ_KGK, 2.3),
                    new ThermalConductivity(ThermalConductivityType.W_MK, 0.12), new Viscosity(ViscosityType.CPS, 5)));

                MultiComponentResultRaw result = new MultiComponentResultRaw
                {
                    BubTemp = 20, DewTemp = 60, MinVaporQuality = 0, MaxVaporQuality = 1, NumComponent = 2, MolecularWeight = 50,
                    Components = new List<ComponentResult> { new ComponentResult { FluidName = "A", MolecularWeight = 20 }, new ComponentResult { FluidName = "B", MolecularWeight = 80 } },
                    LiquidProperties = new List<RawProperty> { Row(0, 800), Row(20, 780) },
                    VaporProperties = new List<RawProperty> { Row(60, 14), Row(80, 12) },
                };
                List<Component> components = new List<Component> { new Component { FluidName = "A", Composition = 0.5f }, new Component { FluidName = "B", Composition = 0.5f } };
                Fluid mixture = MultiCompFluidRaw.CreateFluid(result, "Mix", new Pressure(PressureType.KilopascalsAbsolute, 500), C(0), C(80), components, 100, true,
                    "Ideal", "Ideal", true, CeFluidGroup.NonDangerousMedia);
                mixture.Concentration = 100;
                mixture.FluidAccessLevel = FluidAccessLevel.Run;

                ExchangerSpecification typed = new ExchangerSpecification { RunType = RunType.Rating };
                typed.Sides[0] = Side(oil, 1, 100, 60);
                typed.Sides[1] = Side(mixture, 2, 5, 15);

                ExchangerSpecification opened = SaveAndOpen(typed);

                CustomFluid oilBack = Assert.IsType<CustomFluid>(opened.Sides[0].Fluid);
                Assert.Equal("Oil", oilBack.Name);
                Assert.Equal(7, oilBack.FluidNumber);
                Assert.Equal("typed", oilBack.Comment);
                Assert.Equal(2, oilBack.LiquidProperties.Count);
                Assert.Equal(120, oilBack.GetMaxTemp().Convert(TemperatureType.Celsius), 6);
                // Halfway along the table: (900 + 820) / 2.
                Assert.Equal(860, oilBack.GetDensity(C(70), new VaporFraction()).Primary.Convert(DensityType.KG_MT3), 6);

                MultiCompFluidRaw mixtureBack = Assert.IsType<MultiCompFluidRaw>(opened.Sides[1].Fluid);
                Assert.Equal("Mix", mixtureBack.Name);
                Assert.Equal(500, mixtureBack.OperatingPressure.Convert(PressureType.KilopascalsAbsolute), 6);
                Assert.Equal(new[] { "A", "B" }, mixtureBack.Components.Select(c => c.FluidName));
                Assert.True(mixtureBack.IsMolar);
                Assert.Equal(CeFluidGroup.NonDangerousMedia, mixtureBack.CeFluidGroup);
                // From the liquid rows: halfway between 0 and 20 °C.
                Assert.Equal(790, mixtureBack.GetDensity(C(10), new VaporFraction()).Primary.Convert(DensityType.KG_MT3), 6);

                for (int i = 0; i < 2; i++)
                {
                    var inputs = new Thermal.FluidInputPanelTests.SideInputs(i == 0 ? HeatExchangerSide.Side1 : HeatExchangerSide.Side2, US);
                    inputs.Panel.LoadState(opened.Sides[i], US);
                    Assert.Same(opened.Sides[i].Fluid, inputs.Panel.SelectedFluid);
                    Assert.Equal(FluidAccessLevel.Run, inputs.Panel.SelectedFluid.FluidAccessLevel);
                    inputs.Form.Dispose();
                }
            }
        }
    }
}
