using System.Drawing;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// Sketches drawn into a bitmap: a nozzle as the frame and vessel sketches draw it, and a
    /// report sketch through SketchRenderer.RenderSketch. The scale Dimension.PixelsPerInch is shared by all
    /// sketches; each test sets it and puts it back.
    /// </summary>
    public class SketchDrawingTests
    {
        private static Bitmap DrawNozzle(Nozzle nozzle, Point start)
        {
            var bitmap = new Bitmap(200, 160);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                nozzle.DrawNozzle(start, g, 0f, false, false, BoltSide.Left);
            }
            return bitmap;
        }

        [Fact]
        public void ASlipOnNozzleIsDrawnUpFromItsPointWithItsFlangeOnTop()
        {
            float scale = Dimension.PixelsPerInch;
            try
            {
                Dimension.PixelsPerInch = 10f;
                // 4 in nominal and 6 in long: 40 px wide, 60 px long; the flange takes 15 px.
                var nozzle = new Nozzle(new Dimension(4f, DimensionUnit.Inch), new Dimension(6f, DimensionUnit.Inch),
                    false, FlangeTypes.RFSO);
                var start = new Point(100, 120);
                using (Bitmap bitmap = DrawNozzle(nozzle, start))
                {
                    // The body's sides, 20 px either side of the point, below the flange.
                    Assert.True(Pixels.IsDark(bitmap, 100 - 20, 120 - 20));
                    Assert.True(Pixels.IsDark(bitmap, 100 + 20, 120 - 20));
                    Assert.False(Pixels.IsDark(bitmap, 100, 120 - 20));
                    // The flange's top line, 60 px up, runs wider than the body.
                    Assert.True(Pixels.IsDark(bitmap, 100 - 30, 120 - 60));
                    Assert.True(Pixels.IsDark(bitmap, 100 + 30, 120 - 60));
                    // Nothing below the point.
                    Assert.False(Pixels.IsDark(bitmap, 100, 120 + 10));
                }
            }
            finally
            {
                Dimension.PixelsPerInch = scale;
            }
        }

        [Fact]
        public void ThreadedOrShortNozzlesDrawNothing()
        {
            float scale = Dimension.PixelsPerInch;
            try
            {
                Dimension.PixelsPerInch = 10f;
                var threaded = new Nozzle(new Dimension(4f, DimensionUnit.Inch), new Dimension(6f, DimensionUnit.Inch),
                    false, FlangeTypes.THREADED);
                var shortNozzle = new Nozzle(new Dimension(4f, DimensionUnit.Inch), new Dimension(0.75f, DimensionUnit.Inch),
                    false, FlangeTypes.RFSO);
                using (Bitmap a = DrawNozzle(threaded, new Point(100, 120)))
                using (Bitmap b = DrawNozzle(shortNozzle, new Point(100, 120)))
                {
                    Assert.True(Pixels.Drawn(a).IsEmpty);
                    Assert.True(Pixels.Drawn(b).IsEmpty);
                }
            }
            finally
            {
                Dimension.PixelsPerInch = scale;
            }
        }

        [Fact]
        public void RenderSketchDrawsTheTankLayoutIntoTheReportArea()
        {
            // A 24 in tank with twelve 10 in plates, laid out below the header picture.
            SketchRenderer sketch = new DimensionedSketch(24d, 10d, 10d, 10d, 10d, 12, true, true, 1);
            using (Bitmap bitmap = Pixels.Render(sketch, 800, 700))
            {
                // The layout frame: from (100, 240), 180 px narrower than the area less its
                // 3 px border, 300 px shorter than the area after the 120 px header picture.
                Assert.True(Pixels.IsDark(bitmap, 100, 300));
                Assert.True(Pixels.IsDark(bitmap, 100 + 794 - 180, 300));
                Assert.True(Pixels.IsDark(bitmap, 300, 240));
                Assert.False(Pixels.IsDark(bitmap, 300, 300));
            }
        }

        [Fact]
        public void ThePanelSketchSizesItsTableCellsToTheirTexts()
        {
            // One panel of 30 tubes, as the results window's report builds it; its table stands at 800.
            SketchRenderer sketch = new PanelSketch("M10-B", new Measurements.Length(Measurements.LengthType.MilliMeter, 20), 0.6f, "AB", 1, 1, 30, 124f,
                new Measurements.Mass(Measurements.MassType.Pounds, 300), Measurements.MassType.Pounds);
            using (Bitmap bitmap = Pixels.Render(sketch, 1500, 1000))
            {
                // Six columns as wide as the widest text, three rows as tall as one line.
                Rectangle table = Pixels.Drawn(bitmap, 790, 990);
                Assert.InRange(table.Height, 40, 100);
                Assert.True(table.Width > 4 * table.Height);
            }
        }
    }
}
