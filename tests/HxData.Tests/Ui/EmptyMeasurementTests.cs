using Measurements;
using Xunit;

namespace HxData.Tests.Ui
{
    public class EmptyMeasurementTests
    {
        // The report reads the results window's width boxes (ReportWriter2), which the window fills
        // only for a Superchanger: left empty, with no unit given, they hold an open length, and an
        // open length converts to its open value.
        [Fact]
        public void AnEmptyWidthBoxConvertsToTheOpenLength()
        {
            using (var form = new ExchangerDataForm())
            {
                double open = new Length(LengthType.MilliMeter).Convert(LengthType.Inch);

                Assert.Equal(open, form.gasketWidth.Convert(LengthType.Inch));
                Assert.Equal(open, form.frameWidth.Convert(LengthType.Inch));
            }
        }
    }
}
