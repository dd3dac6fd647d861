using HxData.Model;
using Xunit;

namespace HxData.Tests.Costing
{
    // A frame's or plate pack's rating curve (DataPoint): a design point passes where its pressure
    // is at or below the curve at its temperature. The curve's own points are read through a
    // hidden column name, so the segment test the curve runs on two adjacent points is taken.
    public class RatingCurveTests
    {
        [Fact]
        public void APointPassesAtOrBelowASlopedSegment()
        {
            // 8 bar(g) at 200 °C down the curve to 10 bar(g) at 100 °C, hotter point first as the
            // curve hands them on: at 150 °C the limit is 9 bar(g).
            double? hotPressure = 800000, hotTemperature = 473.15, coldPressure = 1000000, coldTemperature = 373.15;

            Assert.True(DataPoint.IsBelowLine(850000, 423.15, hotPressure, hotTemperature, coldPressure, coldTemperature));
            Assert.True(DataPoint.IsBelowLine(900000, 423.15, hotPressure, hotTemperature, coldPressure, coldTemperature));
            Assert.False(DataPoint.IsBelowLine(950000, 423.15, hotPressure, hotTemperature, coldPressure, coldTemperature));
        }
    }
}
