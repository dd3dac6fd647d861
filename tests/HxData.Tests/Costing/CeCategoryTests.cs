using Fluids;
using IxdeTec;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    public class CeCategoryTests
    {
        private static Fluid FluidOf(CeFluidGroup group)
        {
            return new CustomFluid { CeFluidGroup = group };
        }

        /// <summary>
        /// The fluids and back pressures are null here. With the last argument true, the call must
        /// class the unit by volume and pressure alone.
        /// </summary>
        [Fact]
        public void AnAtmosphericUnitIsClassedByTheGasTable()
        {
            // 10 L at 25 barg is 250 bar·L, which the gas table places in Category3.
            CeCategory category = CeCategoryClassifier.ClassifyFluidPair(null, null, null, null, new Volume(VolumeType.Liters, 10), new Pressure(PressureType.BarGauge, 25), true);

            Assert.Equal(CeCategory.Category3, category);
            Assert.Equal(Module.SEP, CeCategoryClassifier.ToModule(category));
        }

        [Fact]
        public void TheStricterOfTheTwoFluidsDecides()
        {
            // Both sides share one back pressure, so only the fluid group differs between the
            // calls below.
            var backPressure = new Pressure(PressureType.BarAbsolute, 2);
            var volume = new Volume(VolumeType.Liters, 10);
            var discharge = new Pressure(PressureType.BarGauge, 25);
            Fluid dangerous = FluidOf(CeFluidGroup.DangerousMedia);
            Fluid harmless = FluidOf(CeFluidGroup.NonDangerousMedia);

            // 250 bar·L: Category3 for a dangerous medium, Category2 for a harmless one.
            Assert.Equal(CeCategory.Category3, CeCategoryClassifier.ClassifyFluidPair(dangerous, backPressure, harmless, backPressure, volume, discharge, false));
            // Swapping the sides gives the same result, so the order of the pair does not decide
            // which fluid is stricter.
            Assert.Equal(CeCategory.Category3, CeCategoryClassifier.ClassifyFluidPair(harmless, backPressure, dangerous, backPressure, volume, discharge, false));
            Assert.Equal(CeCategory.Category2, CeCategoryClassifier.ClassifyFluidPair(harmless, backPressure, harmless, backPressure, volume, discharge, false));
            // Below 0.5 barg nothing is categorised.
            Assert.Equal(CeCategory.SEP, CeCategoryClassifier.ClassifyFluidPair(dangerous, backPressure, dangerous, backPressure, volume, new Pressure(PressureType.BarGauge, 0.4), false));
        }
    }
}
