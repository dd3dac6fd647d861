using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Ui
{
    public class UnitSystemTests
    {
        /// <summary>
        /// Reads a private instance field by name, searching base types too since the field may be
        /// declared there. It returns default when no type declares it, so a renamed field shows up
        /// as a null reference rather than a reflection error.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            return default(T);
        }

        // The units the editor shows, as it writes them into a custom unit system.
        private static CustomUnitSystem Shown(PressureUnitSystemControl editor)
        {
            var units = new CustomUnitSystem();
            editor.Save(units);
            return units;
        }

        [Fact]
        public void APresetIsEditedSavedToAFileAndLoadedAgain()
        {
            string file = Path.GetTempFileName();
            using (var form = new UnitSystemForm())
            {
                form.Show();
                Application.DoEvents();
                var editor = Field<PressureUnitSystemControl>(form, "detailsPanel");

                Field<Button>(form, "standardSIButton").PerformClick();
                var temperatures = Field<ComboBoxHost>(editor, "temperatures");
                // Single throws unless exactly one entry has the text "K".
                temperatures.SelectedEntry = temperatures.ItemCollection.Cast<object>().Single(i => i.ToString() == "K");
                editor.Save(file);

                // The US preset replaces the shown units, so the Kelvin read after loading can
                // only come from the file.
                Field<Button>(form, "standardUSButton").PerformClick();
                Assert.Equal(TemperatureType.Fahrenheit, Shown(editor).DefaultTemperature);

                editor.LoadUnitSystem(GridHelpers.DeserializeUnitSystem(file));
                CustomUnitSystem loaded = Shown(editor);
                Assert.Equal(TemperatureType.Kelvin, loaded.DefaultTemperature);
                // Only temperature was edited, so pressure and length here are the SI preset's
                // values carried through the file.
                Assert.Equal(PressureType.MegapascalsGauge, loaded.DefaultPressures);
                Assert.Equal(LengthType.MilliMeter, loaded.DefaultLength);
                form.Close();
            }
            File.Delete(file);
        }

        [Fact]
        public void OkKeepsTheShownUnitsAsTheCustomOutputUnitSystem()
        {
            string stored = Path.Combine(CustomUnitSystem.GetLocalFilePath(), "CustomOutputUnitSystem.xml");
            // Clears a file left by an earlier run so the assertions read only what OK writes.
            // File.Delete does nothing when the file is absent.
            File.Delete(stored);
            using (var form = new UnitSystemForm())
            {
                form.Show();
                Application.DoEvents();
                Field<Button>(form, "standardSIButton").PerformClick();
                Field<Button>(form, "okActiveButton").PerformClick();
            }
            // The form is disposed here, so the file is read only after OK and closing are done.
            var kept = CustomUnitSystem.Deserialize<CustomOutputUnitSystem>(stored);
            Assert.Equal(TemperatureType.Celsius, kept.DefaultTemperature);
            Assert.Equal(HeatUnitType.KiloWatts, kept.DefaultHeatUnit);
        }
    }
}
