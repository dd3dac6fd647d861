using System.Reflection;
using CustomCommon.Conversion;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Main
{
    public class TemperaturePressureToolTests
    {
        private static T Field<T>(ConversionInputForm form, string name)
        {
            return (T)typeof(ConversionInputForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // The tool MainForm2's menu opens: a temperature typed into its unit control gives the salt's
        // vapour pressure in the pressure control, and a pressure typed gives the temperature, in the
        // unit the temperature control shows.
        [Fact]
        public void ATypedValueIsConvertedThroughTheUnitControls()
        {
            using (var form = new ConversionInputForm())
            {
                form.SelectedUnitSystem = UnitSystem.CreateInstance(UnitSystems.US);
                form.Show();
                var temperature = Field<TemperatureUserControl>(form, "temperatureUserControl");
                var pressure = Field<PressureUserControl>(form, "pressureUserControl");

                temperature.Text = "400";
                Assert.Equal(PressureType.PoundPerSquareInchGauge, pressure.SelectedPressureType);
                Assert.Equal(96.35, pressure.Value, 2);

                temperature.SelectedTemperatureType = TemperatureType.Celsius;
                pressure.Text = "96.35";
                Assert.Equal(168.63, temperature.Value, 2);
            }
        }
    }
}
