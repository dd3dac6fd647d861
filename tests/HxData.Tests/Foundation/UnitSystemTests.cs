using System.IO;
using Measurements;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Foundation
{
    public class UnitSystemTests
    {
        [Fact]
        public void PresetsCarryTheirUnits()
        {
            // The SI preset has separate gauge and absolute pressure units; both are checked.
            UnitSystem si = UnitSystem.CreateInstance(UnitSystems.SI);
            Assert.Equal(TemperatureType.Celsius, si.DefaultTemperature);
            Assert.Equal(PressureType.MegapascalsGauge, si.DefaultPressuresGauge);
            Assert.Equal(PressureType.MegapascalsAbsolute, si.DefaultPressuresAbsolute);
            Assert.Equal(TemperatureType.Fahrenheit, UnitSystem.CreateInstance(UnitSystems.US).DefaultTemperature);
        }

        [Fact]
        public void CustomUnitsAreSavedAndReadBack()
        {
            // A fresh random folder keeps the test from reading or overwriting custom units
            // already saved under the real path.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // FilePath is static and shared by every test in the process, so it is put back in the
            // finally block.
            string previous = CustomUnitSystem.FilePath;
            CustomUnitSystem.FilePath = folder;
            try
            {
                CustomOutputUnitSystem saved = new CustomOutputUnitSystem();
                saved.DefaultTemperature = TemperatureType.Kelvin;
                saved.DefaultViscosity = ViscosityType.PAS;
                saved.IsMassFlowDefaultFlow = false;
                saved.Serialize();

                // A new instance has to read the values from the file, not from the object that
                // wrote them.
                CustomOutputUnitSystem loaded = new CustomOutputUnitSystem();
                loaded.Deserialize();
                Assert.Equal(TemperatureType.Kelvin, loaded.DefaultTemperature);
                Assert.Equal(ViscosityType.PAS, loaded.DefaultViscosity);
                Assert.False(loaded.IsMassFlowDefaultFlow);
            }
            finally
            {
                CustomUnitSystem.FilePath = previous;
                Directory.Delete(folder, true);
            }
        }
    }
}
