using System.Windows.Forms;
using CustomCommon.Conversion;
using Measurements;
using Xunit;

namespace HxData.Tests.Ui
{
    public class UnitControlTests
    {
        /// <summary>
        /// The control is shown on a form so it works as on screen. Each test disposes the form
        /// through FindForm.
        /// </summary>
        private static T Shown<T>(T control) where T : Control
        {
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        [Fact]
        public void AValueIsConvertedWhenItsUnitChanges()
        {
            var input = Shown(new TemperatureUserControl());
            input.SelectedTemperature = new Temperature(TemperatureType.Celsius, 100);
            Assert.Equal("100", input.Text);

            input.SelectedTemperatureType = TemperatureType.Fahrenheit;

            // 100 °C = 212 °F: the value follows the unit, not just the label.
            Assert.Equal(212, input.Value, 6);
            Temperature shown = input.SelectedTemperature;
            Assert.Equal(TemperatureType.Fahrenheit, shown.MeasurementUOM);
            Assert.Equal(212, shown.Value, 6);
            input.FindForm().Dispose();
        }

        [Fact]
        public void AnEmptyBoxHoldsTheOpenValueAndStaysEmptyOnAUnitChange()
        {
            var input = Shown(new TemperatureUserControl());
            input.SelectedTemperatureType = TemperatureType.Celsius;
            // An empty box holds OpenValue, not zero.
            Assert.Equal(Temperature.OpenValue, input.Value);

            input.SelectedTemperatureType = TemperatureType.Kelvin;

            // The open value is not converted into a number on a unit change; the box stays empty.
            Assert.Equal(string.Empty, input.Text);
            Assert.True(input.SelectedTemperature.IsValueOpen);
            input.FindForm().Dispose();
        }

        [Fact]
        public void TheUnitListHoldsTheUnitsOfTheFirstUnitGiven()
        {
            var input = Shown(new LengthUserControl());
            input.SelectedLength = new Length(LengthType.Inch, 12);
            // Foot is offered because the list was filled with length units from the inch value;
            // 12 in = 1 ft.
            input.SelectedLengthType = LengthType.Foot;
            Assert.Equal(1, input.Value, 6);
            Assert.Equal(LengthType.Foot, input.SelectedLength.MeasurementUOM);
            input.FindForm().Dispose();
        }

        // As the heat-balance calculator takes a side's saved values: a measure handed through SelectedItem.
        [Fact]
        public void AMeasureGivenAsTheSelectedItemIsShownInItsUnit()
        {
            var calculator = new ConversionPanel();
            var spec = new ChannelSpec
            {
                PhaseChangeTemperature = new Temperature(TemperatureType.Fahrenheit, 212), PhaseChangeTemperatureUserSpecified = true,
                InletVaporQuality = new VaporFraction(VaporFractionType.Mass, 0.25), InletVaporQualityUserSpecified = true,
                OutletVaporQuality = new VaporFraction(VaporFractionType.Mass, 0.75), OutletVaporQualityUserSpecified = true,
            };
            // Values given as measures show in their own unit, not the control's default.
            calculator.SetInputValues(spec);

            Temperature shown = calculator.temperatureInput.SelectedTemperature;
            Assert.Equal(TemperatureType.Fahrenheit, shown.MeasurementUOM);
            Assert.Equal(212, shown.Value, 6);
            Assert.Equal(TemperatureType.Fahrenheit, calculator.temperatureInput.SelectedTemperatureType);
            Assert.Equal(0.25, ((VaporFraction)calculator.vaporFractionInput.SelectedItem).Value, 6);
            calculator.Dispose();
        }
    }
}
