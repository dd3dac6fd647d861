using Measurements;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// The lengths of the tank drawings (the conversion form's Dimension2 is the platecoil form's
    /// LengthValue): a length from the inputs is drawn at the shared pixels-per-inch scale.
    /// </summary>
    public class TankLengthTests
    {
        [Fact]
        public void AnInputLengthIsDrawnAtTheSharedScaleWhateverItsUnit()
        {
            float scale = Dimension2.UnitScale;
            try
            {
                Dimension2.UnitScale = 10f;
                Assert.Equal(10f, LengthValue.UnitScale);
                Assert.Equal(20f, ((Dimension2)new Length(LengthType.Inch, 2.0)).AsFloat(), 3);
                Assert.Equal(10f, ((Dimension2)new Length(LengthType.MilliMeter, 25.4)).AsFloat(), 3);
                Assert.Equal(15f, new Dimension2(1.5f, UnitSystem2.Inches).AsFloat(), 3);
            }
            finally
            {
                Dimension2.UnitScale = scale;
            }
        }
    }
}
