using System.Windows.Forms;
using CustomCommon.Conversion;
using Measurements;
using Xunit;

namespace HxData.Tests.Ui
{
    public class UnitControlTests
    {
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
            Assert.Equal(Temperature.OpenValue, input.Value);

            input.SelectedTemperatureType = TemperatureType.Kelvin;

            Assert.Equal(string.Empty, input.Text);
            Assert.True(input.SelectedTemperature.IsValueOpen);
            input.FindForm().Dispose();
        }

        [Fact]
        public void TheUnitListHoldsTheUnitsOfTheFirstUnitGiven()
        {
            var input = Shown(new LengthUserControl());
            input.SelectedLength = new Length(LengthType.Inch, 12);
            input.SelectedLengthType = LengthType.Foot;
            Assert.Equal(1, input.Value, 6);
            Assert.Equal(LengthType.Foot, input.SelectedLength.MeasurementUOM);
            input.FindForm().Dispose();
        }
    }
}
