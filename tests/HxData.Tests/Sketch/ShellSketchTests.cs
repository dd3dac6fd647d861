using System.Drawing;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// The shell-and-plate sketches the output report draws (VesselNozzleSketch and its support
    /// sizes), rendered through SketchRenderer.RenderSketch. The scale Dimension.PixelsPerInch and the footer
    /// switch are shared by all sketches; each test puts them back.
    /// </summary>
    public class ShellSketchTests
    {
        private static Nozzle Flanged(float size)
        {
            return new Nozzle(new Dimension(size, DimensionUnit.Inch), new Dimension(5f, DimensionUnit.Inch), false, FlangeTypes.RFSO);
        }

        /// <summary>The model 6/7 sketch as the output report builds it, with a nozzle at position 5 or none.</summary>
        private static VesselNozzleSketch SmallSaddle(Nozzle position5)
        {
            return new SaddleSupportBase(position5, null, null, null, Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f),
                new Dimension(6f, DimensionUnit.Inch), 60, new Dimension(0.6f, DimensionUnit.Millimeter),
                new Dimension(40f, DimensionUnit.Millimeter), true, 2, true,
                new Dimension(0f, DimensionUnit.Millimeter), new Dimension(7f, DimensionUnit.Millimeter));
        }

        private static Rectangle Render(SketchRenderer sketch, int width, int height, out Bitmap bitmap)
        {
            bitmap = Pixels.Render(sketch, width, height);
            return Pixels.Drawn(bitmap);
        }

        [Fact]
        public void TheSketchFitsItsAreaScalesWithItAndKeepsToThePlateScale()
        {
            float scale = Dimension.PixelsPerInch;
            try
            {
                Bitmap big, small;
                Rectangle drawnBig = Render(SmallSaddle(Flanged(3f)), 800, 600, out big);
                float fitted = Dimension.PixelsPerInch;
                Rectangle drawnSmall = Render(SmallSaddle(Flanged(3f)), 400, 300, out small);
                using (big)
                using (small)
                {
                    // Inside the area, and drawn at about half the size in half the area.
                    Assert.True(drawnBig.Left >= 3 && drawnBig.Right <= 797 && drawnBig.Top >= 3 && drawnBig.Bottom <= 597);
                    Assert.True(drawnBig.Width > 400 || drawnBig.Height > 300);
                    Assert.InRange(drawnSmall.Width * 2, drawnBig.Width - 12, drawnBig.Width + 12);
                    Assert.InRange(drawnSmall.Height * 2, drawnBig.Height - 12, drawnBig.Height + 12);
                }

                // A plate radius (Zoom, inches) asks for ZoomLevel x width / Zoom pixels per inch
                // when that is smaller than the fit: 0.098 x 794 / 20 is about 3.9.
                VesselNozzleSketch zoomed = SmallSaddle(Flanged(3f));
                zoomed.Zoom = 20f;
                Bitmap bitmap;
                Rectangle drawn = Render(zoomed, 800, 600, out bitmap);
                bitmap.Dispose();
                Assert.Equal(0.098f * 794 / 20f, Dimension.PixelsPerInch, 3);
                Assert.True(Dimension.PixelsPerInch < fitted);
                Assert.True(drawn.Width < drawnBig.Width);
            }
            finally
            {
                Dimension.PixelsPerInch = scale;
            }
        }

        [Fact]
        public void APositionWithoutANozzleStaysEmptyAndTheSummaryBoxesTakeTheFooter()
        {
            float scale = Dimension.PixelsPerInch;
            bool footer = SketchBase.ShowFooter;
            try
            {
                Bitmap with, without;
                Rectangle drawnWith = Render(SmallSaddle(Flanged(3f)), 800, 600, out with);
                Rectangle drawnWithout = Render(SmallSaddle(null), 800, 600, out without);
                using (with)
                using (without)
                {
                    // Position 5 stands on the shell's top: without it the drawing starts lower
                    // (at the covers' top edge), with it at the nozzle's flange.
                    Assert.True(drawnWith.Top < drawnWithout.Top - 10);
                }

                VesselNozzleSketch sketch = SmallSaddle(Flanged(3f));
                sketch.Settings.HotInlet.Heading = "Hot inlet";
                SketchBase.ShowFooter = true;
                Bitmap boxed;
                Rectangle drawnBoxed = Render(sketch, 800, 600, out boxed);
                using (boxed)
                {
                    // The boxes stand on the area's bottom edge, the sketch shrinks above them.
                    Assert.InRange(drawnBoxed.Bottom, 596, 598);
                    Assert.True(drawnBoxed.Bottom > drawnWith.Bottom);
                    int darkInBottomRow = 0;
                    for (int x = 0; x < 800; x++)
                        if (Pixels.IsDark(boxed, x, drawnBoxed.Bottom - 1))
                            darkInBottomRow++;
                    // Four boxes side by side, ten pixels apart.
                    Assert.True(darkInBottomRow > 200);
                }
            }
            finally
            {
                Dimension.PixelsPerInch = scale;
                SketchBase.ShowFooter = footer;
            }
        }

        [Fact]
        public void TheModel54SketchCentresItsDimensionTableOnTheAreaItIsDrawnInto()
        {
            // The first render of a sketch: its table is centred on the area being drawn.
            VesselNozzleSketch sketch = new SketchedSupport(Flanged(3f), null, null, null, null, null, null, null,
                new Dimension(6f, DimensionUnit.Inch), 100, new Dimension(0.6f, DimensionUnit.Millimeter),
                new Dimension(40f, DimensionUnit.Millimeter), new Dimension(40f, DimensionUnit.Millimeter), true, 2, true,
                new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
            Bitmap bitmap;
            Rectangle drawn = Render(sketch, 800, 600, out bitmap);
            using (bitmap)
            {
                // Five columns of three rows, inside the area and centred on its 794 px width.
                Assert.True(drawn.Left > 3 && drawn.Right < 797);
                Assert.InRange(drawn.Left + drawn.Right, 2 * 400 - 6, 2 * 400 + 6);
                Assert.True(drawn.Width > 200);
            }
        }

        [Fact]
        public void TheModel42SketchFitsItsPictureAndItsSizeTableIntoAnAreaTheirHeightLimits()
        {
            VesselNozzleSketch sketch = new VesselDimensionSketch(Flanged(3f), null, null, null, Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f),
                new Dimension(6f, DimensionUnit.Inch), 100, new Dimension(0.6f, DimensionUnit.Millimeter),
                new Dimension(40f, DimensionUnit.Millimeter), new Dimension(40f, DimensionUnit.Millimeter), true, 2, true,
                new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
            Bitmap bitmap;
            Rectangle drawn = Render(sketch, 800, 300, out bitmap);
            using (bitmap)
            {
                // The picture is an empty placeholder, so what is drawn is the table: its three
                // rows, the values last, stand on the area's bottom edge.
                Assert.InRange(drawn.Bottom, 290, 297);
                Assert.True(drawn.Height > 50);
            }
        }
    }
}