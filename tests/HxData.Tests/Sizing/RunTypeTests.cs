using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using CustomCommon.Conversion;
using Measurements;
using Xunit;

namespace HxData.Tests.Sizing
{
    // The run types that take the construction the user types (Rating, BackCalculation), run from
    // the sizing form as F9 runs it, on SizingFormTests' GX-60 (0.6 m² plates 0.5 m wide, 4 mm
    // channels, 0.12 m ports, 80 mm nozzles) and its water/water case: 1.5 kg/s 90→50 °C against
    // 3 kg/s 15→35 °C. The construction is typed in the form's pass and channel boxes: 1 pass of
    // 10 channels a side (the first pass and channel boxes of each side), split 2 left empty.
    public class RunTypeTests
    {
        private static readonly string[] PassBoxes = { "PlateAreaInput", "NozzleUnitCombo" };
        private static readonly string[] ChannelBoxes = { "FlangeUnitCombo", "ShellUnitCombo" };

        /// <summary>
        /// The case typed in a form whose site offers BackCalculation too (run types 1, 3 and 4): the
        /// run type picked, the GX-60's glued option, its construction named (0.6 mm AISI 316
        /// plates), the water case, the passes and channels typed, the outlets emptied if asked;
        /// then the run, as F9 starts it on the form's input.
        /// </summary>
        private static CalculationResult3 Run(SizingFormTests.SizingSetup setup, RunType type, bool outletsGiven, out ExchangerSpecification input)
        {
            // The site's run types (bits 1, 3 and 4 of the setting SizingSetup stores as 24).
            setup.db.Execute("UPDATE Setting SET value = '26' WHERE setting = ?", StringTable.GetText2(23818));
            AppSetting.Settings.Clear();
            AppSetting.LoadSettings();
            using (HeatExchangerForm form = setup.Open())
            {
                ComboBoxHost mode = SizingFormTests.Field<ComboBoxHost>(form, "ModeSelector");
                mode.SelectedItemValue = type;
                mode.ValidateChildren();
                SizingFormTests.NameConstruction(form);
                SizingFormTests.EnterWaterCase(form);
                foreach (string box in PassBoxes.Concat(ChannelBoxes))
                {
                    ConcentrationControl count = SizingFormTests.Field<ConcentrationControl>(form, box);
                    count.Value = PassBoxes.Contains(box) ? 1 : 10;
                    count.ValidateChildren();
                }
                if (!outletsGiven)
                    foreach (TemperatureUserControl outlet in new[] { form.InletTempControl, form.WallTempControl })
                        SizingFormTests.TypeIn(outlet, () => outlet.Text = string.Empty);
                Application.DoEvents();

                input = form.CurrentCalculation;
                Assert.Equal(type, input.RunType);
                // The counts the solver reads (PlateExchangerCalculator.BuildDependencies).
                foreach (ChannelSpec side in input.Sides)
                {
                    Assert.Equal(new[] { 1, 0 }, new[] { side.NoOfPassesSplit1, side.NoOfPassesSplit2 });
                    Assert.Equal(new[] { 10, 0 }, new[] { side.NoOfChannelsSplit1, side.NoOfChannelsSplit2 });
                    Assert.True(side.InletUserSpecified);
                    Assert.Equal(outletsGiven, side.OutletUserSpecified);
                }
                using (ActiveDocument run = new ActiveDocument(input))
                {
                    run.ShowDialog();
                    Assert.True(run.Accepted);
                    Assert.Empty(run.Result.GetMessages());
                    return run.Result;
                }
            }
        }

        private static double Density(Fluids.Fluid water, double celsius)
        {
            return water.GetDensity(new Temperature(TemperatureType.Celsius, celsius), new VaporFraction()).Tertiary.Convert(DensityType.KG_MT3);
        }

        /// <summary>
        /// The service U of both films and the 0.6 mm wall of 16 W/mK (no fouling typed); the
        /// solver's, from its sections, is within 0.2 W/m²K of it.
        /// </summary>
        private static double ServiceU(ExchangerCase performance)
        {
            double[] films = performance.Sides.Select(side => side.FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K)).ToArray();
            return 1 / (1 / films[0] + 1 / films[1] + 0.0006 / 16);
        }

        // Rating (both outlets given): the candidate is the unit typed, 10 channels a side in one
        // pass, 21 plates of which 19 transfer heat, carrying the typed duty.
        [Fact]
        public void ARatingGivesTheCandidateOfTheTypedConstruction()
        {
            using (SizingFormTests.SizingSetup setup = new SizingFormTests.SizingSetup())
            {
                ExchangerSpecification input;
                CalculationResult3 result = Run(setup, RunType.Rating, true, out input);

                ModelOutput candidate = Assert.Single(result);
                Assert.Same(Assert.Single(input.Models), candidate.Selection);
                ExchangerCase performance = candidate.Performance;
                // 1.5 kg/s × 4.19 kJ/kgK (water, 50 to 90 °C) × 40 K.
                Assert.Equal(1.5 * 4.19 * 40, performance.HeatLoad.Convert(HeatUnitType.KiloWatts), 0.05);
                Assert.Equal(19 * 0.6, performance.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                Assert.Equal(new[] { 1, 1, 1 }, new[] { performance.TotalUnits, performance.NoOfParallelUnits, performance.NoOfSerialUnits });
                double lmtd = performance.LMTD.Convert(TemperatureIntervalType.Celsius);
                Assert.Equal(20 / Math.Log(55d / 35d), lmtd, 1e-3);
                Assert.Equal(1, performance.Ft);
                double u = ServiceU(performance);
                Assert.Equal(u, performance.UClean.Convert(HeatCoefficientType.WATTS_M2K), 0.2);
                Assert.Equal(u, performance.URequired.Convert(HeatCoefficientType.WATTS_M2K), 0.2);
                Assert.Equal(0, performance.FoulingResistance.Convert(HxResistanceType.M2K_WATTS), 12);
                Assert.Equal((u / (251400 / (11.4 * lmtd)) - 1) * 100, performance.Oversurface, 0.05);
                // The walls at the sides' mean temperatures (70 and 25 °C), each film carrying the
                // flux U × 45 K.
                Assert.Equal(70 - u * 45 / performance.Sides[0].FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K), performance.MinHotTemperature.Convert(TemperatureType.Celsius), 0.01);
                Assert.Equal(25 + u * 45 / performance.Sides[1].FilmCoefficient.Convert(HeatCoefficientType.WATTS_M2K), performance.MaxColdTemperature.Convert(TemperatureType.Celsius), 0.01);

                Fluids.Fluid water = input.Sides[0].Fluid;
                double[][] ends = { new[] { 90d, 50 }, new[] { 15d, 35 } };
                Temperature[] walls = { performance.MinHotTemperature, performance.MaxColdTemperature };
                for (int i = 0; i < 2; i++)
                {
                    AnswerSideModel side = performance.Sides[i];
                    double flow = 1.5 * (i + 1), inlet = ends[i][0], outlet = ends[i][1];
                    Assert.Equal(inlet, side.InletTemperature.Convert(TemperatureType.Celsius), 9);
                    Assert.Equal(outlet, side.OutletTemperature.Convert(TemperatureType.Celsius), 9);
                    Assert.Equal(new[] { 10, 0 }, side.NoOfChannels);
                    Assert.Equal(new[] { 1, 0 }, side.NoOfPasses);
                    Assert.Equal(new[] { "T", "T" }, side.ChannelName);
                    Assert.Equal(10 * 0.0024, side.Volume.Convert(VolumeType.CubicMeters), 9);
                    Assert.Equal(flow, side.MassFlow.Convert(MassFlowType.KiloGramsPerSec), 9);
                    Assert.Equal(flow / Density(water, (inlet + outlet) / 2), side.VolumeFlow.Convert(VolumeFlowType.CubicMetersPerSec), 9);
                    Assert.Equal(water.GetViscosity(walls[i], new VaporFraction()).Tertiary.Convert(ViscosityType.CPS), side.WallViscosity.Convert(ViscosityType.CPS), 6);
                    Assert.Equal(Math.Abs(inlet - outlet) / lmtd, side.Ntu, 6);
                    Assert.Equal(new[] { 0d, 0 }, side.VaporLoads);
                    // Each end's approach to the other stream: 90 − 35 and 50 − 15 K.
                    Assert.Equal(i == 0 ? 55 : 35, side.Approaches[0], 9);
                    Assert.Equal(i == 0 ? 35 : 55, side.Approaches[1], 9);
                    // The flow through 10 channels of 4 mm by 0.5 m, at the warmer end (where the
                    // water is lightest), and through the 80 mm nozzle and 0.12 m port at each end.
                    double warmer = Math.Max(inlet, outlet);
                    Assert.Equal(flow / (Density(water, warmer) * 10 * 0.004 * 0.5), side.ChannelVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Func<double, double, double> velocity = (end, diameter) => flow / (Density(water, end) * Math.PI / 4 * diameter * diameter);
                    Assert.Equal(velocity(inlet, 0.08), side.InletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(velocity(outlet, 0.08), side.OutletNozzleVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(velocity(inlet, 0.12), side.InletPortVelocity.Convert(VelocityType.MeterPerSec), 6);
                    Assert.Equal(velocity(outlet, 0.12), side.OutletPortVelocity.Convert(VelocityType.MeterPerSec), 6);
                    // Each end's port loss: 0.01 × (m³/h)^1.424 × ρ/1000 × (10 + 10 + 1)/100 ×
                    // 98066.5/2 Pa. The channel friction is scaled by the performance factor's B,
                    // which is 0 with no factor to choose (the database has none), so the side's
                    // drop is its end losses.
                    double losses = new[] { inlet, outlet }.Sum(end => 0.01 * Math.Pow(flow * 3600 / Density(water, end), 1.424) * Density(water, end) / 1000 * 0.21 * 98066.5 / 2) / 1000;
                    Assert.Equal(losses, side.PortPressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(losses, side.PressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(losses, side.NozzlePressureDrop.Convert(PressureType.KilopascalsAbsolute), 4);
                    Assert.Equal(0, side.ChannelPressureDrop.Convert(PressureType.KilopascalsAbsolute), 9);
                    // The Reynolds number of a channel's flow, 2 × (flow / 10) / (0.5 m × μ), at
                    // the side's mean temperature.
                    double viscosity = water.GetViscosity(new Temperature(TemperatureType.Celsius, (inlet + outlet) / 2), new VaporFraction()).Primary.Convert(ViscosityType.PAS);
                    Assert.Equal(2 * flow / 10 / (0.5 * viscosity), side.ReynoldsNumber, 3);
                }

                // The results window lists the candidate with its 21 plates, and tells of the
                // overridden construction.
                List<string> boxes = new List<string>();
                using (ExchangerDataForm results = HxData.Tests.Main.ResultsWindowTests.Open(input, result, boxes))
                {
                    ListViewItem row = Assert.Single(results.ItemList.Items.Cast<ListViewItem>());
                    Assert.Equal(candidate.Name, row.SubItems[1].Text);
                    Assert.Equal("21", row.SubItems[3].Text);
                    Assert.Equal(new[] { StringTable.GetText2(24524) }, boxes);
                }
            }
        }

        // BackCalculation (flows and inlets only): the typed unit's outlets, those at which it
        // carries the duty with no margin, as the ε-NTU relation of a counter-current unit gives
        // them from its U and area, with water's heat capacity at each side's mean temperature
        // (4.182 kJ/kgK at 54 °C, 4.179 at 33 °C).
        [Fact]
        public void ABackCalculationGivesTheOutletsOfTheTypedConstruction()
        {
            using (SizingFormTests.SizingSetup setup = new SizingFormTests.SizingSetup())
            {
                ExchangerSpecification input;
                CalculationResult3 result = Run(setup, RunType.BackCalculation, false, out input);
                Assert.False(input.HeatloadUserSpecified);

                ExchangerCase performance = Assert.Single(result).Performance;
                Assert.All(performance.Sides, side => Assert.Equal(new[] { 10, 0 }, side.NoOfChannels));
                Assert.All(performance.Sides, side => Assert.Equal(new[] { 1, 0 }, side.NoOfPasses));
                Assert.Equal(11.4, performance.HeatTransferArea.Convert(AreaType.MeterSqrd), 6);
                double u = ServiceU(performance);
                Assert.Equal(u, performance.URequired.Convert(HeatCoefficientType.WATTS_M2K), 0.2);
                double hot = 1.5 * 4182, cold = 3 * 4179;
                double ntu = u * 11.4 / hot, ratio = hot / cold;
                double decay = Math.Exp(-ntu * (1 - ratio));
                double effectiveness = (1 - decay) / (1 - ratio * decay);
                double duty = effectiveness * hot * 75;
                double hotOut = 90 - duty / hot, coldOut = 15 + duty / cold;

                Assert.Equal(90, performance.Sides[0].InletTemperature.Convert(TemperatureType.Celsius), 9);
                Assert.Equal(15, performance.Sides[1].InletTemperature.Convert(TemperatureType.Celsius), 9);
                Assert.Equal(hotOut, performance.Sides[0].OutletTemperature.Convert(TemperatureType.Celsius), 0.01);
                Assert.Equal(coldOut, performance.Sides[1].OutletTemperature.Convert(TemperatureType.Celsius), 0.01);
                Assert.Equal(duty / 1000, performance.HeatLoad.Convert(HeatUnitType.KiloWatts), 0.1);
                double lmtd = ((90 - coldOut) - (hotOut - 15)) / Math.Log((90 - coldOut) / (hotOut - 15));
                Assert.Equal(lmtd, performance.LMTD.Convert(TemperatureIntervalType.Celsius), 0.01);
                Assert.Equal(0, performance.Oversurface, 0.01);
            }
        }
    }
}
