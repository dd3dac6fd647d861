using Common;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class LmtdTests
    {
        private static Temperature F(double value)
        {
            return new Temperature(TemperatureType.Fahrenheit, value);
        }

        private static InOut<Temperature> Side(double inlet, double outlet)
        {
            return new InOut<Temperature>(F(inlet), F(outlet));
        }

        [Fact]
        public void LmtdPairsEndsByFlowDirection()
        {
            // Side 0 200 -> 150 °F, side 1 50 -> 100 °F: counter-current ends are 100 and 100,
            // co-current ends 150 and 50, giving 100 / ln 3.
            double counter = LmtdCalculator.Calculate(FlowDirectionFluid.CounterCurrent, F(200), F(150), F(50), F(100)).Convert(TemperatureIntervalType.Fahrenheit);
            double co = LmtdCalculator.Calculate(FlowDirectionFluid.CoCurrent, F(200), F(150), F(50), F(100)).Convert(TemperatureIntervalType.Fahrenheit);
            Assert.Equal(100.0, counter, 6);
            Assert.Equal(91.0239, co, 3);
        }

        [Fact]
        public void MultipassCorrectionFollowsShellPassesAndFailsOnCross()
        {
            // One shell, two tube passes, P = 0.5 and R = 1: F is about 0.80.
            Assert.Equal(0.8023, LmtdCalculator.oza(1, 2, Side(200, 150), Side(100, 150), true), 3);
            // Equal pass counts run counter-current.
            Assert.Equal(1.0, LmtdCalculator.oza(2, 2, Side(200, 150), Side(100, 150), true));
            // P = 0.7, R = 1 crosses in one shell (failure value -2) but not in two shells.
            Assert.Equal(-2.0, LmtdCalculator.oza(1, 2, Side(200, 130), Side(100, 170), true));
            double twoShells = LmtdCalculator.oza(2, 4, Side(200, 130), Side(100, 170), true);
            Assert.InRange(twoShells, 0.7, 1.0);
        }
    }
}
