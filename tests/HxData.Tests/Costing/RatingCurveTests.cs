using HxData.Model;
using HxData.Tests.Data;
using Measurements;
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

        [Fact]
        public void APointColderThanTheCurveIsBoundByItsColdestPoint()
        {
            using (var db = new TestDatabase())
            {
                // The same curve, its points read by their data point under the column name the
                // program asks for; a design at 20 °C lies below its coldest point (100 °C).
                db.Execute("ALTER TABLE DataPointDetail ADD COLUMN " + StringTable.Get(9909) + " INTEGER");
                db.Execute("INSERT INTO DataPoint (dataPointId, description) VALUES (1, 'curve')");
                db.Execute("INSERT INTO DataPointDetail (dataPointDetailId, dataPointId, x, y, " + StringTable.Get(9909) + ") VALUES (1, 1, 800000, 473.15, 1), (2, 1, 1000000, 373.15, 1)");
                DataPoint curve = EntityMapper.CreateInstance().GetById<DataPoint>(1);
                var ambient = new Temperature(TemperatureType.Celsius, 20);

                Assert.True(curve.IsBelowLine(new Pressure(PressureType.PascalsGauge, 900000), ambient, false, false));
                Assert.False(curve.IsBelowLine(new Pressure(PressureType.PascalsGauge, 1100000), ambient, false, false));
            }
        }
    }
}
