using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Common;
using CustomCommon.Conversion;
using HxData.Tests.Data;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class FluidInputPanelTests
    {
        /// <summary>One side's inputs of the sizing form on a shown form, and the panel that runs them.</summary>
        internal sealed class SideInputs
        {
            public readonly Form Form = new Form();
            public readonly RadioButton Vapor = new RadioButton();
            public readonly RadioButton Other = new RadioButton();
            public readonly FluidSelector Selector = new FluidSelector();
            public readonly CaptionLabel Concentration = new CaptionLabel();
            public readonly LinkLabel Link = new LinkLabel();
            public readonly FlowsUserControl Flow = new FlowsUserControl();
            public readonly TemperatureUserControl Inlet = new TemperatureUserControl();
            public readonly TemperatureUserControl Outlet = new TemperatureUserControl();
            public readonly PressureUserControl Pressure = new PressureUserControl();
            public readonly FluidInputPanel Panel;

            public SideInputs(HeatExchangerSide side = HeatExchangerSide.Side1, UnitSystem units = null)
            {
                units = units ?? Metric;
                Form.Controls.AddRange(new Control[] { Vapor, Other, Selector, Concentration, Link, Flow, Inlet, Outlet, Pressure });
                Form.Show();
                Panel = new FluidInputPanel(null, side, Vapor, Other, Selector, Concentration, Link, Flow, Inlet, Outlet, Pressure);
                Panel.AttachHandlers();
                // As the sizing form starts its panels and its reset checks the single-phase radio.
                Panel.SetMode(CalculationMode.Design);
                Panel.ApplyUnitSystem(units);
                Pressure.SelectedPressureType = units.DefaultPressures;
                Vapor.Checked = true;
            }
        }

        private static readonly UnitSystem Metric = UnitSystem.CreateInstance(UnitSystems.Metric);

        /// <summary>The stored fluid list knows the catalogue's water and steam; the texts are in English.</summary>
        internal static TestDatabase FluidDatabase()
        {
            TestDatabase db = new TestDatabase();
            db.Execute("INSERT INTO Fluid (fluidId, fluidName, fluidPackage, isSinglePhaseFluid, isActive) VALUES (1, 'Water', ?, 1, 1), (2, 'Steam', ?, 0, 1)", (int)Tier.Ralriro, (int)Tier.Ralriro);
            db.Execute("INSERT INTO Culture (cultureId, lcid, englishName, isBase64, isAvailable) VALUES (1, 9, 'English', 0, 1)");
            Localizer.ClearCache();
            TranslationCache.CacheVersion = 9;
            // A fresh repository on this database, as the start makes one.
            FluidRepository.UseDatabase = true;
            FluidRepository.UseDatabase = false;
            return db;
        }

        private static ChannelSpec WaterSide(double inlet, double outlet)
        {
            // A pure fluid: its concentration is 100 %, the only one its range allows.
            Fluids.Fluid water = Fluids.RalriroFluid.GetFluids().First(f => !f.IsTwoPhase);
            water.Concentration = 100;
            return new ChannelSpec
            {
                Fluid = water,
                Inlet = new Temperature(TemperatureType.Celsius, inlet), InletUserSpecified = true,
                Outlet = new Temperature(TemperatureType.Celsius, outlet), OutletUserSpecified = true,
                MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 2), MassFlowUserSpecified = true,
            };
        }

        // The sizing form loads a side into its panel and validates it: a temperature beyond the
        // fluid's range is flagged on its control, and cleared once it is back within the range.
        [Fact]
        public void ALoadedSideIsCheckedAgainstItsFluidsTemperatureRange()
        {
            using (FluidDatabase())
            {
                SideInputs side = new SideInputs();
                side.Panel.LoadState(WaterSide(250, 40), Metric);

                Assert.Equal("Water", side.Panel.SelectedFluid.Name);
                Assert.True(side.Vapor.Checked);
                Assert.True(side.Panel.ValidateAll());
                Assert.True(side.Inlet.HasError(Labels.TemperatureAboveMaximum(200d, Measurement<TemperatureType, Temperature>.ToString(TemperatureType.Celsius))));
                Assert.False(side.Outlet.HasError());

                side.Inlet.Value = 80;
                Assert.False(side.Panel.ValidateAll());
                Assert.False(side.Inlet.HasError());
                side.Form.Dispose();
            }
        }

        // Which inputs a side needs: the pressure only when the user picks the two-phase mode, the outlet
        // only on the side the run solves for (the other side's is read-only and emptied).
        [Fact]
        public void TheModeAndTheActiveSideSetWhichInputsAreRequired()
        {
            using (FluidDatabase())
            {
                SideInputs side = new SideInputs();
                Assert.False(side.Pressure.IsRequired);
                side.Other.Checked = true;
                Assert.True(side.Panel.IsSecondMode);
                Assert.True(side.Pressure.IsRequired);
                side.Vapor.Checked = true;
                Assert.True(side.Panel.IsFirstMode);
                Assert.False(side.Pressure.IsRequired);

                side.Outlet.Text = "40";
                side.Panel.SetSide(HeatExchangerSide.Side1);
                Assert.True(side.Outlet.IsRequired);
                Assert.False(side.Outlet.ReadOnly);
                side.Panel.SetSide(HeatExchangerSide.Side2);
                Assert.False(side.Outlet.IsRequired);
                Assert.True(side.Outlet.ReadOnly);
                Assert.Equal(string.Empty, side.Outlet.Text);
                side.Form.Dispose();
            }
        }

        // The concentration box: empty is the "required" error, a value out of the fluid's range
        // another one, which goes when the value is put right; with no fluid chosen the selector
        // itself holds an error.
        [Fact]
        public void AConcentrationOutOfRangeOrMissingAndAMissingFluidAreErrors()
        {
            using (FluidDatabase())
            {
                SideInputs side = new SideInputs();
                Assert.True(side.Selector.HasError());
                Assert.True(side.Concentration.HasError(Labels.ConcentrationRequired));

                side.Panel.LoadState(WaterSide(60, 40), Metric);
                side.Panel.ValidateInputs(new CancelEventArgs());
                Assert.False(side.Selector.HasError());
                Assert.False(side.Concentration.HasError());

                side.Concentration.Text = string.Empty;
                side.Panel.ValidateInputs(new CancelEventArgs());
                Assert.True(side.Concentration.HasError(Labels.ConcentrationRequired));

                side.Concentration.Text = "50";
                side.Panel.ValidateInputs(new CancelEventArgs());
                Assert.True(side.Concentration.HasError());
                Assert.False(side.Concentration.HasError(Labels.ConcentrationRequired));

                // Put back within the range (water's 100 %), the box holds no error.
                side.Concentration.Text = "100";
                side.Panel.ValidateInputs(new CancelEventArgs());
                Assert.False(side.Concentration.HasError());
                side.Form.Dispose();
            }
        }

        // ValidateInputs (the sizing form's check of both sides, on one args) reports a side with
        // no fluid or with its concentration missing or out of range as invalid, and a side put
        // right as valid.
        [Fact]
        public void ValidateInputsReportsAMissingFluidOrConcentrationAsInvalid()
        {
            using (FluidDatabase())
            {
                SideInputs side = new SideInputs();
                Assert.False(side.Panel.ValidateInputs(new CancelEventArgs()));

                side.Panel.LoadState(WaterSide(60, 40), Metric);
                Assert.True(side.Panel.ValidateInputs(new CancelEventArgs()));
                foreach (string concentration in new[] { string.Empty, "50" })
                {
                    side.Concentration.Text = concentration;
                    CancelEventArgs args = new CancelEventArgs();
                    Assert.False(side.Panel.ValidateInputs(args));
                    Assert.True(args.Cancel);
                }
                side.Form.Dispose();
            }
        }

        // ReadInputs refuses what the run cannot use: a two-phase side with neither its pressure
        // nor its phase-change temperature, and a custom fluid's temperature outside its tables.
        [Fact]
        public void InputsTheRunCannotUseAreRefused()
        {
            using (FluidDatabase())
            {
                Temperature inlet, outlet;
                IFlow flow;
                VaporFraction inletVapor, outletVapor;
                ComputedValue<Pressure> pressure;
                ComputedValue<Temperature> sideTemperature;
                bool inletLocked, outletLocked;

                SideInputs twoPhase = new SideInputs();
                Fluids.Fluid steam = Fluids.RalriroFluid.GetFluids().First(f => f.IsTwoPhase);
                steam.Concentration = 100;
                twoPhase.Panel.LoadState(new ChannelSpec
                {
                    Fluid = steam, IsTwoPhase = true, PhaseChangeTemperature = new Temperature(TemperatureType.Celsius),
                    InletVaporQuality = new VaporFraction(), OutletVaporQuality = new VaporFraction(),
                }, Metric);
                Assert.True(twoPhase.Panel.IsSecondMode);
                Assert.True(twoPhase.Panel.ReadInputs(out inlet, out outlet, out flow, out inletVapor, out outletVapor, out pressure, out sideTemperature, out inletLocked, out outletLocked));
                Assert.True(twoPhase.Pressure.HasError());
                Assert.Null(inlet);
                twoPhase.Form.Dispose();

                SideInputs custom = new SideInputs();
                ChannelSpec spec = WaterSide(250, 40);
                // A custom fluid the user entered, 0 to 200 °C in its tables.
                spec.Fluid = HeatBalanceTests.Water();
                spec.Fluid.FluidAccessLevel = Fluids.FluidAccessLevel.Run;
                spec.Fluid.OperatingPressure = new Pressure(PressureType.KilopascalsAbsolute, 200);
                custom.Panel.LoadState(spec, Metric);
                Assert.True(custom.Panel.ReadInputs(out inlet, out outlet, out flow, out inletVapor, out outletVapor, out pressure, out sideTemperature, out inletLocked, out outletLocked));
                Assert.True(custom.Inlet.HasError());
                Assert.False(custom.Outlet.HasError());

                custom.Inlet.Value = 80;
                Assert.False(custom.Panel.ReadInputs(out inlet, out outlet, out flow, out inletVapor, out outletVapor, out pressure, out sideTemperature, out inletLocked, out outletLocked));
                Assert.Equal(80, inlet.Convert(TemperatureType.Celsius), 6);
                custom.Form.Dispose();
            }
        }
    }
}
