using Common;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class LmtdTests
    {
        private static InOut<Temperature> Side(double inlet, double outlet)
        {
            return new InOut<Temperature>(new Temperature(TemperatureType.Fahrenheit, inlet), new Temperature(TemperatureType.Fahrenheit, outlet));
        }

        [Fact]
        public void MultipassCorrectionFollowsShellPassesAndFailsOnCross()
        {
            // One shell, two tube passes, P = 0.5 and R = 1: F is about 0.80.
            Assert.Equal(0.8023, LmtdCalculator.MultipassCorrectionFactor(1, 2, Side(200, 150), Side(100, 150), true), 3);
            // Equal pass counts run counter-current.
            Assert.Equal(1.0, LmtdCalculator.MultipassCorrectionFactor(2, 2, Side(200, 150), Side(100, 150), true));
            // P = 0.7, R = 1 crosses in one shell (failure value -2) but not in two shells.
            Assert.Equal(-2.0, LmtdCalculator.MultipassCorrectionFactor(1, 2, Side(200, 130), Side(100, 170), true));
            double twoShells = LmtdCalculator.MultipassCorrectionFactor(2, 4, Side(200, 130), Side(100, 170), true);
            Assert.InRange(twoShells, 0.7, 1.0);
        }
    }
}
