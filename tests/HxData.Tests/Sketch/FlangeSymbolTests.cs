using System.Drawing;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// The flange symbols a nozzle picks by flange type (ShapeRenderer for slip-on flanges) and the
    /// sketch lengths they are drawn from. The drawing scale Dimension.PixelsPerInch is shared by all
    /// sketches, as Measurement2.UnitScale is by the bolt-frame sketches; each test sets them and
    /// they are put back after it.
    /// </summary>
    public class FlangeSymbolTests : System.IDisposable
    {
        private readonly float scale = Dimension.PixelsPerInch;
        private readonly float frameScale = Measurement2.UnitScale;

        public void Dispose()
        {
            Dimension.PixelsPerInch = scale;
            Measurement2.UnitScale = frameScale;
        }

        [Fact]
        public void TheSlipOnFlangeIsDrawnAtTheNozzleEndAndMeasuresWhatItDraws()
        {
            Dimension.PixelsPerInch = 10f;
            ShapeScaler flange = new ShapeRenderer();
            // A 4 inch nozzle: 40 px across; its step is 1 inch, 10 px.
            var size = new Dimension(4f, DimensionUnit.Inches);
            var length = new Dimension(6f, DimensionUnit.Inches);
            var origin = new Point(20, 20);
            Graphics g;
            using (Bitmap bitmap = Pixels.White(140, 80, out g))
            {
                float depth = flange.ComputeOffset(size, length, origin, g);
                g.Dispose();

                // The nozzle body is sized with the measured depth before the flange is drawn.
                Assert.Equal(flange.ComputeOffsetOf(size), depth);
                Assert.Equal(15f, depth);
                // Top line, both sides of the 80 px body and the foot below it.
                Assert.True(Pixels.IsDark(bitmap, 20 + 40, 20));
                Assert.True(Pixels.IsDark(bitmap, 20, 20 + 5));
                Assert.True(Pixels.IsDark(bitmap, 20 + 80, 20 + 5));
                Assert.True(Pixels.IsDark(bitmap, 20 + 15, 20 + 11 + 3));
                // Nothing inside the body, nor past its right side.
                Assert.False(Pixels.IsDark(bitmap, 20 + 40, 20 + 5));
                Assert.False(Pixels.IsDark(bitmap, 20 + 90, 20 + 5));
            }
        }

        [Fact]
        public void TheBoltFrameSketchDrawsItsWeldNeckFlangeLikeTheOtherSketchesAtItsOwnScale()
        {
            Dimension.PixelsPerInch = 3f;
            Measurement2.UnitScale = 8f;
            var origin = new Point(10, 10);
            Graphics g;
            using (Bitmap frame = Pixels.White(120, 90, out g))
            {
                float frameDepth = new ComponentSymbolRenderer().MeasureSecond(
                    new Measurement2(4f, DimensionUnit.Inch), new Measurement2(6f, DimensionUnit.Inch), origin, g);
                g.Dispose();
                // Drawn at the bolt-frame scale, and the other sketches' scale is left alone.
                Assert.Equal(3f, Dimension.PixelsPerInch);

                Dimension.PixelsPerInch = 8f;
                using (Bitmap other = Pixels.White(120, 90, out g))
                {
                    float depth = new NodeShapeRenderer().ComputeOffset(
                        new Dimension(4f, DimensionUnit.Inch), new Dimension(6f, DimensionUnit.Inch), origin, g);
                    g.Dispose();
                    Assert.Equal(depth, frameDepth);
                    for (int x = 0; x < 120; x++)
                        for (int y = 0; y < 90; y++)
                            Assert.Equal(Pixels.IsDark(other, x, y), Pixels.IsDark(frame, x, y));
                    Assert.True(Pixels.IsDark(frame, 10 + 32, 10));
                }
            }
        }

        [Fact]
        public void TheSlipOnSymbolPutsItsBottomLabelBelowThePipeAndItsTopLabelAbove()
        {
            Dimension.PixelsPerInch = 5f;
            Measurement2.UnitScale = 5f;
            // A 4 inch slip-on nozzle is 20 px across, so the pipe and the flange keep to rows
            // 80 to 120 about the axis at 100; its label lies 20 px plus the text height off it.
            // The bolt-frame sketch and the other sketches draw it alike.
            var flange = new NozzleFlange(new Measurement2(4f, DimensionUnit.Inch), new Measurement2(5f, DimensionUnit.Inch), false, HxData.Model.FlangeTypes.RFSO, Common.NozzleFlow.HotInlet);
            var nozzle = new Nozzle(new Dimension(4f, DimensionUnit.Inch), new Dimension(5f, DimensionUnit.Inch), false, HxData.Model.FlangeTypes.RFSO, Common.NozzleFlow.HotInlet);
            foreach (bool bottom in new[] { true, false })
            {
                for (int drawing = 0; drawing < 2; drawing++)
                {
                    Graphics g;
                    using (Bitmap bitmap = Pixels.White(300, 200, out g))
                    {
                        if (drawing == 0)
                            flange.DrawSlipOnSymbol(bottom ? BoltSide.Bottom : BoltSide.Top, new Point(200, 100), g);
                        else
                            nozzle.DrawFlangeSeat(bottom ? BoltSide.Down : BoltSide.Up, new Point(200, 100), g);
                        g.Dispose();
                        Assert.Equal(bottom, Pixels.Drawn(bitmap, 0, 80).IsEmpty);
                        Assert.Equal(bottom, !Pixels.Drawn(bitmap, 121).IsEmpty);
                    }
                }
            }
        }

        [Fact]
        public void ABranchPipeNotDashedIsDrawnSolid()
        {
            Dimension.PixelsPerInch = 10f;
            Measurement2.UnitScale = 10f;
            // A 4 inch branch is 40 px across; the top of its stub, 8 px above the point, runs
            // from x 130 to 170, bent to either side, in both sketches.
            var flange = new NozzleFlange(new Measurement2(4f, DimensionUnit.Inch), new Measurement2(5f, DimensionUnit.Inch), false, HxData.Model.FlangeTypes.RFSO);
            var nozzle = new Nozzle(new Dimension(4f, DimensionUnit.Inch), new Dimension(5f, DimensionUnit.Inch), false, HxData.Model.FlangeTypes.RFSO);
            var span = new Measurement2(0f, DimensionUnit.Inch);
            var none = new Dimension(0f, DimensionUnit.Inch);
            for (int drawing = 0; drawing < 4; drawing++)
            {
                Graphics g;
                using (Bitmap bitmap = Pixels.White(400, 300, out g))
                {
                    Point point = new Point(150, 60);
                    if (drawing == 0)
                        flange.DrawBranchPipe(span, span, false, point, g);
                    else if (drawing == 1)
                        flange.DrawMirroredBranchPipe(span, span, false, point, g);
                    else if (drawing == 2)
                        nozzle.DrawBranchStub(none, none, false, point, g);
                    else
                        nozzle.DrawMirroredBranchStub(none, none, false, point, g);
                    g.Dispose();
                    for (int x = 131; x < 170; x++)
                        Assert.True(Pixels.IsDark(bitmap, x, 52), "drawing " + drawing + ", x " + x);
                }
            }
        }

        [Fact]
        public void ALapJointStubRunningRightIsFilledWhiteLikeThePipe()
        {
            // The stub is a tenth of a millimetre long, so a 1 inch nozzle 0.5 inch long is drawn
            // at 1000 px an inch to give it width: the pipe runs 500 px right from x 100 and the
            // stub, 4 px long, at its far end. Both sketches draw it alike, on the pipe's axis row.
            Dimension.PixelsPerInch = 1000f;
            Measurement2.UnitScale = 1000f;
            var flange = new NozzleFlange(new Measurement2(1f, DimensionUnit.Inch), new Measurement2(0.5f, DimensionUnit.Inch), false, HxData.Model.FlangeTypes.LJSE);
            var nozzle = new Nozzle(new Dimension(1f, DimensionUnit.Inch), new Dimension(0.5f, DimensionUnit.Inch), false, HxData.Model.FlangeTypes.LJSE);
            for (int drawing = 0; drawing < 2; drawing++)
            {
                Graphics g;
                using (Bitmap bitmap = Pixels.White(700, 3, out g))
                {
                    if (drawing == 0)
                        flange.DrawFlangeDimensionsAlt(BoltSide.Middle, new Point(100, 1), g);
                    else
                        nozzle.DrawFlangeBolts(BoltSide.Middle, new Point(100, 1), g);
                    g.Dispose();
                    Assert.True(Pixels.IsDark(bitmap, 596, 1) && Pixels.IsDark(bitmap, 599, 1));
                    for (int x = 597; x < 599; x++)
                        Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(x, 1).ToArgb());
                }
            }
        }

        [Fact]
        public void EveryUnitSpellingIsOneOfMillimetresInchesOrPixels()
        {
            Dimension.PixelsPerInch = 8f;
            float inch = new Dimension(1f, DimensionUnit.Inch).ToPixels();
            Assert.Equal(8f, inch);
            Assert.Equal(inch, new Dimension(1f, DimensionUnit.Sixteenths).ToPixels());
            Assert.Equal(inch, new Dimension(1f, DimensionUnit.Imperial).ToPixels());
            Assert.Equal(inch, new Dimension(25.4f, DimensionUnit.Millimeters).ToPixels(), 4);
            Assert.Equal(inch, new Dimension(25.4f, DimensionUnit.metric).Pixels(), 4);
            Assert.Equal(inch, new Dimension(8f, DimensionUnit.Pixels).ToPixels());
            Assert.Equal(1f, new Dimension(8f, DimensionUnit.Pixel).ToInches());
            Assert.Equal(25.4f, new Dimension(1f, DimensionUnit.IN).ToMillimeters(), 4);
            Assert.Equal(inch, Dimension.ToPixels(1f));
            Assert.Equal(inch, Dimension.MillimetersToPixels(25.4f), 4);
        }

        [Theory]
        [InlineData(2f, 0.75f)]
        [InlineData(2.01f, 1f)]
        [InlineData(8f, 1f)]
        [InlineData(16f, 1.4375f)]
        [InlineData(16.5f, 1.875f)]
        public void TheSymbolStepFollowsTheNominalSizeBands(float nominal, float stepInches)
        {
            Dimension step = ShapeScaler.PickScaleStep(new Dimension(nominal, DimensionUnit.Inch));
            Assert.Equal(stepInches, step.ToInches());
        }
    }
}
