using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    // A sizing input saved to a file and opened again. The sizing form itself can't be made here (it
    // binds its lists under hidden member names, and the file dialogs' filter is a hidden text), so
    // the steps behind File > Save as and File > Open run as the program joins them: the form's
    // SaveInputFile (ToInput, XmlSerializer into the file), MainForm2's OpenDocument (the same
    // serializer, CanDeserialize, Deserialize) and LoadInput (ExchangerSpecification of the input),
    // then LoadRunInput's side panels (LoadState) and its ApplyUnitSystem of the form's unit system.
    public class SizingInputFileTests
    {
        private static readonly UnitSystem US = UnitSystem.CreateInstance(UnitSystems.US);

        /// <summary>One side's inputs of the sizing form on a shown form, started as the form starts them.</summary>
        private sealed class SideInputs
        {
            public readonly Form Form = new Form();
            public readonly RadioButton Vapor = new RadioButton();
            public readonly FluidSelector Selector = new FluidSelector();
            public readonly FlowsUserControl Flow = new FlowsUserControl();
            public readonly TemperatureUserControl Inlet = new TemperatureUserControl();
            public readonly TemperatureUserControl Outlet = new TemperatureUserControl();
            public readonly FluidInputPanel Panel;

            public SideInputs(HeatExchangerSide side)
            {
                RadioButton other = new RadioButton();
                CaptionLabel concentration = new CaptionLabel();
                LinkLabel link = new LinkLabel();
                PressureUserControl pressure = new PressureUserControl();
                // The form's ComputeDensityFromInputs.
                Flow.CalculateDensity += (sender, e) => PlateExchangerCalculator.GetFluidDensity(Selector.SelectedFluid, Outlet.SelectedTemperature, new VaporFraction(), Inlet.SelectedTemperature);
                Form.Controls.AddRange(new Control[] { Vapor, other, Selector, concentration, link, Flow, Inlet, Outlet, pressure });
                Form.Show();
                Panel = new FluidInputPanel(null, side, Vapor, other, Selector, concentration, link, Flow, Inlet, Outlet, pressure);
                Panel.AttachHandlers();
                Panel.SetMode(CalculationMode.Design);
                Panel.ApplyUnitSystem(US);
                pressure.SelectedPressureType = US.DefaultPressures;
                Vapor.Checked = true;
            }
        }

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

        /// <summary>Save as, then Open: the form's SaveInputFile and MainForm2's OpenDocument and LoadInput.</summary>
        private static ExchangerSpecification SaveAndOpen(ExchangerSpecification specification)
        {
            string path = Path.GetTempFileName();
            try
            {
                using (Stream fs = File.Create(path))
                    new XmlSerializer(typeof(HxRemoting.Input.v2.Input)).Serialize(fs, specification.ToInput());

                using (Stream stream = File.OpenRead(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(HxRemoting.Input.v2.Input));
                    using (XmlReader reader = XmlReader.Create(stream))
                        Assert.True(serializer.CanDeserialize(reader));
                    stream.Position = 0L;
                    return new ExchangerSpecification((HxRemoting.Input.v2.Input)serializer.Deserialize(stream));
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        // 1.5 kg/s of water 90→50 °C against 3 kg/s 15→35 °C on a GX-60, an optimization: the file
        // gives back the fluids, flows, temperatures, run type and options typed, and the form's
        // side panels show them in its unit system (US): 24.32 and 47.69 gpm (the flows at each
        // side's mean-temperature density, 977.75 and 997.08 kg/m³), 194→122 and 59→95 °F.
        [Fact]
        public void AWaterCaseComesBackFromItsFileAsTyped()
        {
            using (Thermal.FluidInputPanelTests.FluidDatabase())
            {
                Fluid water = RalriroFluid.GetFluids().First(f => !f.IsTwoPhase);
                water.Concentration = 100;
                ExchangerSpecification typed = new ExchangerSpecification
                {
                    RunType = RunType.Optimization, HotSide = HeatExchangerSide.Side1, FlowDirectionFluid = FlowDirectionFluid.CounterCurrent,
                    IntendedUse = IntendedUse.Cooling, ModelFlowType = ModelFlowType.Diagonal, NoOfParallelUnits = 2, NoOfSerialUnits = 1,
                    OverrideMaxPlates = true, IsRemovableCore = true,
                };
                typed.Models.Add(new CalculationCase { ModelComb = new ModelComb { modelCombId = 60, nominalModel = "GX-60" }, ModelOption = ModelOptionType.Glued });
                typed.Sides[0] = Side(water, 1.5, 90, 50);
                typed.Sides[1] = Side(water.Clone(), 3, 15, 35);

                ExchangerSpecification opened = SaveAndOpen(typed);

                Assert.Equal(RunType.Optimization, opened.RunType);
                CalculationCase model = Assert.Single(opened.Models);
                Assert.Equal(60, model.ModelComb.modelCombId);
                Assert.Equal("GX-60", model.ModelComb.nominalModel);
                Assert.Equal(ModelOptionType.Glued, model.ModelOption);
                Assert.Equal(HeatExchangerSide.Side1, opened.HotSide);
                Assert.Equal(FlowDirectionFluid.CounterCurrent, opened.FlowDirectionFluid);
                Assert.Equal(IntendedUse.Cooling, opened.IntendedUse);
                Assert.Equal(ModelFlowType.Diagonal, opened.ModelFlowType);
                Assert.Equal(2, opened.NoOfParallelUnits);
                Assert.Equal(1, opened.NoOfSerialUnits);
                Assert.True(opened.OverrideMaxPlates);
                Assert.False(opened.OverridePressure);
                Assert.True(opened.IsRemovableCore);

                double[][] typedSides = { new[] { 1.5, 90, 50 }, new[] { 3d, 15, 35 } };
                double[][] shown = { new[] { 24.32, 194, 122 }, new[] { 47.69, 59, 95 } };
                for (int i = 0; i < 2; i++)
                {
                    ChannelSpec side = opened.Sides[i];
                    Assert.IsType<RalriroFluid>(side.Fluid);
                    Assert.Equal(1, side.Fluid.FluidNumber);
                    Assert.Equal(100, side.Fluid.Concentration);
                    Assert.True(side.HasMassFlow);
                    Assert.Equal(typedSides[i][0], side.MassFlow.Convert(MassFlowType.KiloGramsPerSec), 6);
                    Assert.Equal(typedSides[i][1], side.Inlet.Convert(TemperatureType.Celsius), 6);
                    Assert.Equal(typedSides[i][2], side.Outlet.Convert(TemperatureType.Celsius), 6);

                    SideInputs inputs = new SideInputs(i == 0 ? HeatExchangerSide.Side1 : HeatExchangerSide.Side2);
                    inputs.Panel.LoadState(side, US);
                    inputs.Panel.ApplyUnitSystem(US);

                    Assert.Equal("Water", inputs.Panel.SelectedFluid.Name);
                    Assert.Equal(Tier.Ralriro, inputs.Panel.SelectedFluid.Package);
                    Assert.True(inputs.Vapor.Checked);
                    VolumeFlow flow = Assert.IsType<VolumeFlow>(inputs.Flow.SelectedFlow);
                    Assert.Equal(VolumeFlowType.GallonsPerMin, flow.MeasurementUOM);
                    Assert.Equal(shown[i][0], flow.Value, 2);
                    Assert.True(inputs.Flow.IsUserDefined);
                    Assert.Equal(TemperatureType.Fahrenheit, inputs.Inlet.SelectedTemperatureType);
                    Assert.Equal(shown[i][1], inputs.Inlet.Value, 6);
                    Assert.Equal(shown[i][2], inputs.Outlet.Value, 6);
                    inputs.Form.Dispose();
                }
            }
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
                    SideInputs inputs = new SideInputs(i == 0 ? HeatExchangerSide.Side1 : HeatExchangerSide.Side2);
                    inputs.Panel.LoadState(opened.Sides[i], US);
                    Assert.Same(opened.Sides[i].Fluid, inputs.Panel.SelectedFluid);
                    Assert.Equal(FluidAccessLevel.Run, inputs.Panel.SelectedFluid.FluidAccessLevel);
                    inputs.Form.Dispose();
                }
            }
        }
    }
}
