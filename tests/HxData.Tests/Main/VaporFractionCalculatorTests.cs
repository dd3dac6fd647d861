using Fluids;
using Measurements;
using Xunit;

namespace HxData.Tests.Main
{
    public class VaporFractionCalculatorTests
    {
        private static CustomFluid TwoPhaseFluid(double molarQuality)
        {
            var fluid = new CustomFluid();
            fluid.BulkProperties.Add(new CustomBulkFluidProperty { Temperature = new Temperature(TemperatureType.Celsius, 100d), MassVaporQuality = 0.5, MolarVaporQuality = molarQuality });
            return fluid;
        }

        // The fluid panel's vapour-fraction calculator (ConversionPanel): a custom fluid takes a
        // molar vapour fraction only when its two-phase table gives molar qualities; otherwise the
        // box shows an error and no calculation follows.
        [Fact]
        public void AMolarFractionNeedsTheCustomFluidsMolarQualities()
        {
            using (var panel = new ConversionPanel())
            {
                panel.vaporFractionInput.SelectedMeasure = new VaporFraction(VaporFractionType.Molar, 1d);
                panel.vaporFractionOutput.SelectedMeasure = new VaporFraction(VaporFractionType.Mass, 0d);

                panel.Fluid = TwoPhaseFluid(-1d);
                panel.vaporFractionInput.raiseEvent();
                Assert.True(panel.vaporFractionInput.HasError());

                panel.Fluid = TwoPhaseFluid(0.4);
                panel.vaporFractionInput.raiseEvent();
                Assert.False(panel.vaporFractionInput.HasError());
            }
        }
    }
}
