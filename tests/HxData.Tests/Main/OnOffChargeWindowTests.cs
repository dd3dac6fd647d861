using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HxData.Tests.Sizing;
using Measurements;
using Xunit;

namespace HxData.Tests.Main
{
    public class OnOffChargeWindowTests
    {
        // The results window the main window opens beside the sizing form (MainForm2
        // HandleChildEvent hands it each new result): it names the result in its title and shows it
        // in its panel, and a null result clears both.
        [Fact]
        public void TheWindowShowsTheResultItIsGivenAndClearsOnNull()
        {
            using (var window = new TargetForm())
            {
                var result = new CalculationResult { Description = "Case 1" };

                window.ApplyTarget(null, result);
                Assert.Equal("On Off Charge - Case 1", window.Text);
                Assert.Same(result, window.hostPanel.Documents);

                window.ApplyTarget(null, null);
                Assert.Equal("On Off Charge", window.Text);
                Assert.Null(window.hostPanel.Documents);
            }
        }

        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        /// <summary>The water's enthalpy change per kg and K at a temperature, from the fluid.</summary>
        private static double Cp(Fluids.Fluid water, double celsius)
        {
            return water.GetSpecificHeat(C(celsius), new VaporFraction(VaporFractionType.Mass, 0)).Tertiary.Convert(SpecificHeatType.KJ_KGK);
        }

        /// <summary>The window's profiles: from 0 to the duty (kW), each side one segment with these ends.</summary>
        private static void AssertProfiles(TargetForm window, double duty, double[] sideOne, double[] sideTwo)
        {
            double lowerBound, upperBound;
            List<HeatSetting>[] profiles = HostPanel.CalculateProfiles(window.hostPanel.Documents, out lowerBound, out upperBound);
            Assert.Equal(0, lowerBound);
            Assert.Equal(duty, upperBound, 2);
            Assert.Equal(2, profiles.Length);
            double[][] ends = { sideOne, sideTwo };
            for (int side = 0; side < 2; side++)
            {
                HeatSetting segment = Assert.Single(profiles[side]);
                Assert.Equal(ends[side], new[] { segment.HeatInput.Inlet, segment.HeatInput.Outlet });
                Assert.Equal(duty, segment.Unit.Convert(HeatUnitType.KiloWatts), 2);
            }
        }

        // The window beside the sizing form, handed each result of the form's presenter as MainForm2
        // hooks it: each side's temperature (°C) along the duty, counter-current, the hot side from
        // its inlet, the cold side from its outlet. Water 1.5 kg/s 90→50 against 3 kg/s 15→35: one
        // straight segment a side over 1.5 kg/s × cp(70) × 40 K = 251.4 kW; the cold outlet left to
        // the balance (35.05) stays as solved when the presenter checks the profile's ends. Steam
        // condensing at 120 °C against the water: flat at the steam's saturation temperature over
        // the water's 3 kg/s × cp(25) × 20 K = 250.81 kW.
        [Fact]
        public void TheWindowDrawsEachSidesTemperatureAlongTheDuty()
        {
            int storedLcid = TranslationCache.CacheVersion;
            using (SizingFormTests.SizingSetup setup = new SizingFormTests.SizingSetup())
            using (TargetForm window = new TargetForm())
            {
                using (HeatExchangerForm form = setup.Open())
                {
                    form.Inputs.ResultsChanged += window.ApplyTarget;
                    SizingFormTests.EnterWaterCase(form);
                    Fluids.Fluid water = form.Inputs.side1Panel.SelectedFluid;
                    double duty = 1.5 * Cp(water, 70) * 40;
                    Assert.Equal(251.4, duty, 1);
                    AssertProfiles(window, duty, new[] { 90d, 50 }, new[] { 35d, 15 });

                    SizingFormTests.TypeIn(form.WallTempControl, () => form.WallTempControl.Text = string.Empty);
                    Assert.Equal(35.05, form.WallTempControl.Value);
                    AssertProfiles(window, duty, new[] { 90d, 50 }, new[] { 35.05, 15 });
                }

                // The steam's list is that of two-phase fluids, named in the user's language.
                TranslationCache.CacheVersion = Localizer.CurrentLcid;
                using (HeatExchangerForm form = setup.Open())
                {
                    form.Inputs.ResultsChanged += window.ApplyTarget;
                    form.CalculationRadioButton.Checked = true;
                    form.PrimaryResultView.SelectedEntry = form.PrimaryResultView.ItemCollection.Cast<Fluids.Fluid>().Single(f => f.Name == "Steam");
                    ConversionPanel steam = form.Inputs.side1Panel.calculator;
                    SizingFormTests.TypeIn(steam.temperatureInput, () => steam.temperatureInput.SelectedTemperature = C(120));
                    SizingFormTests.TypeIn(form.OutletTempControl, () => form.OutletTempControl.SelectedTemperature = C(120));
                    SizingFormTests.TypeIn(steam.vaporFractionInput, () => steam.vaporFractionInput.SelectedVaporFraction = new VaporFraction(VaporFractionType.Mass, 1));
                    SizingFormTests.TypeIn(steam.vaporFractionOutput, () => steam.vaporFractionOutput.SelectedVaporFraction = new VaporFraction(VaporFractionType.Mass, 0));
                    Fluids.Fluid water = form.OutletResultView.ItemCollection.Cast<Fluids.Fluid>().Single(f => f.Name == "Water");
                    form.OutletResultView.SelectedEntry = water;
                    SizingFormTests.TypeIn(form.OutletFlowControl, () => form.OutletFlowControl.SelectedFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 3));
                    SizingFormTests.TypeIn(form.FoulingTempControl, () => form.FoulingTempControl.SelectedTemperature = C(15));
                    SizingFormTests.TypeIn(form.WallTempControl, () => form.WallTempControl.SelectedTemperature = C(35));

                    double duty = 3 * Cp(water, 25) * 20;
                    Assert.Equal(250.81, duty, 2);
                    Assert.Equal(120, form.Inputs.side1Panel.SelectedFluid.GetBubTemperature().Convert(TemperatureType.Celsius), 6);
                    AssertProfiles(window, duty, new[] { 120d, 120 }, new[] { 35d, 15 });
                }
            }
            TranslationCache.CacheVersion = storedLcid;
            TranslationCache.ClearAll();
        }

        // The window opened from its button before any sizing form (MainForm2 OpenSecondaryForm),
        // then the sizing form shown beside it (ShowDocumentWindow): the window is handed the
        // sizing form's results, the water/water case's profiles.
        [Fact]
        public void AWindowOpenedBeforeTheSizingFormIsHandedItsResults()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            using (SizingFormTests.SizingSetup setup = new SizingFormTests.SizingSetup())
            using (MainForm2 main = new MainForm2())
            {
                typeof(MainForm2).GetMethod("OpenSecondaryForm", flags).Invoke(main, new object[] { null, EventArgs.Empty });
                var window = (TargetForm)typeof(MainForm2).GetField("secondaryForm", flags).GetValue(main);
                using (HeatExchangerForm form = setup.Open())
                {
                    // The main window's sizing form, as its new-sizing command makes it.
                    main.activeReport = form;
                    typeof(MainForm2).GetMethod("ShowDocumentWindow", flags).Invoke(main, null);

                    SizingFormTests.EnterWaterCase(form);
                    Assert.NotNull(window.hostPanel.Documents);
                    AssertProfiles(window, 1.5 * Cp(form.Inputs.side1Panel.SelectedFluid, 70) * 40, new[] { 90d, 50 }, new[] { 35d, 15 });
                }
            }
        }
    }
}
