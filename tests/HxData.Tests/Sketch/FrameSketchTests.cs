using System.Collections.Generic;
using System.Drawing;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// The bolted frame sketch the output report draws for a plate-and-frame model: Formatter
    /// builds a SuperChangerFrameDrawer in metric and a SuperChangerFrameDrawing in imperial, with
    /// the same arguments, and SketchRenderer.RenderSketch draws it. The unit modes and the scales are
    /// shared statics; they are put back after each test.
    /// </summary>
    public class FrameSketchTests : System.IDisposable
    {
        private readonly float scale = Dimension.PixelsPerInch;
        private readonly float unitScale = Measurement2.UnitScale;
        private readonly ComponentMode mode = SketchBase.Mode;
        private readonly Alignment style = SketchRenderer.SketchStyle;

        public void Dispose()
        {
            Dimension.PixelsPerInch = scale;
            Measurement2.UnitScale = unitScale;
            SketchBase.Mode = mode;
            SketchRenderer.SketchStyle = style;
        }

        private static readonly DimensionUnit Mm = DimensionUnit.Millimeter;

        private static Nozzle Flanged(float size)
        {
            return new Nozzle(new Dimension(size, DimensionUnit.Inch), new Dimension(5f, DimensionUnit.Inch), false, FlangeTypes.RFSO);
        }

        /// <summary>A 1200 mm frame with 16 M24 bolts (8 a side), as Formatter builds it.</summary>
        private static DiagramPainter Frame(bool metric, int bolts = 16)
        {
            SketchBase.Mode = metric ? ComponentMode.Metric : ComponentMode.Imperial;
            DiagramPainter.IsLocked = false;
            var panel = new DualPanel(new Dimension(24f, Mm), new Dimension(40f, Mm), new Dimension(40f, Mm), bolts / 2, bolts / 2);
            var plates = new Descriptor(50, new Dimension(600f, Mm));
            if (metric)
                return new SuperChangerFrameDrawer(new Dimension(1200f, Mm), new Dimension(450f, Mm), new Dimension(60f, Mm),
                    new Dimension(1100f, Mm), false, panel, plates, new Dimension(1500f, Mm), new Dimension(1500f, Mm),
                    new Dimension(420f, Mm), new Dimension(1700f, Mm), new Dimension(1900f, Mm), PressureClassCodes.P,
                    Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), NozzleCode.GX42);
            return new SuperChangerFrameDrawing(new Dimension(1200f, Mm), new Dimension(450f, Mm), new Dimension(60f, Mm),
                new Dimension(1100f, Mm), false, panel, plates, new Dimension(1500f, Mm), new Dimension(1500f, Mm),
                new Dimension(420f, Mm), new Dimension(1700f, Mm), new Dimension(1900f, Mm), PressureClassCodes.P,
                Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), NozzleCode.GX42);
        }


        /// <summary>The frame's own connector rows, which the two frame drawers replace: each
        /// connector's start is kept instead of drawn.</summary>
        private class ConnectorFrame : DiagramPainter
        {
            public readonly List<Point> Connectors = new List<Point>();

            public ConnectorFrame(int first, int second)
                : base(new Dimension(1200f, Mm), new Dimension(450f, Mm), new Dimension(60f, Mm),
                    new Dimension(1100f, Mm), false, new DualPanel(new Dimension(24f, Mm), new Dimension(40f, Mm), new Dimension(40f, Mm), first, second),
                    new Descriptor(50, new Dimension(600f, Mm)), new Dimension(1500f, Mm), new Dimension(1500f, Mm),
                    new Dimension(420f, Mm), new Dimension(1700f, Mm), new Dimension(1900f, Mm), PressureClassCodes.P,
                    Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f), NozzleCode.GX42)
            {
            }

            internal override void DrawConnector(Dimension span, bool useFirst, Point origin, Point end, Graphics graphics)
            {
                Connectors.Add(origin);
            }
        }

        /// <summary>The same for the Measurement2 frame's bolt bars.</summary>
        private class BarFrame : BoltFrameDrawer
        {
            public readonly List<Point> Bars = new List<Point>();

            public BarFrame(int first, int second)
                : base(new Measurement2(1200f, Mm), new Measurement2(450f, Mm), new Measurement2(60f, Mm),
                    new Measurement2(1100f, Mm), false, new TileSpan(new Measurement2(24f, Mm), new Measurement2(40f, Mm), new Measurement2(40f, Mm), first, second),
                    new Annotations(50, new Measurement2(600f, Mm)), new Measurement2(1500f, Mm), new Measurement2(1500f, Mm),
                    new Measurement2(420f, Mm), new Measurement2(1700f, Mm), new Measurement2(1900f, Mm), PressureClassCodes.P,
                    Flange(), Flange(), Flange(), Flange(), Flange(), Flange(), Flange(), Flange(), NozzleCode.GX42)
            {
            }

            private static NozzleFlange Flange()
            {
                return new NozzleFlange(new Measurement2(4f, DimensionUnit.Inch), new Measurement2(5f, DimensionUnit.Inch), false, FlangeTypes.RFSO);
            }

            internal override void DrawTopBar(Measurement2 spec, bool itc, Point dynspaceup, Point dynspacelow, Graphics gg)
            {
                Bars.Add(dynspaceup);
            }
        }

        private static Bitmap Crop(Bitmap bitmap, int left, int right)
        {
            return bitmap.Clone(new Rectangle(left, 0, right - left, bitmap.Height), bitmap.PixelFormat);
        }

        [Fact]
        public void TheFrameIsDrawnInBothUnitSystemsWithItsThreeViewsInsideThePage()
        {
            foreach (bool metric in new[] { true, false })
            {
                using (Bitmap bitmap = Pixels.Render(Frame(metric), 1000, 700))
                {
                    Rectangle drawn = Pixels.Drawn(bitmap);
                    Assert.True(drawn.Left >= 0 && drawn.Right <= 1000 && drawn.Bottom <= 700);
                    Assert.True(drawn.Width > 600, "width " + drawn.Width);
                    // The end view with the frame plate, the side view with the plate pack and
                    // the back view each take a third of the width.
                    using (Bitmap left = Crop(bitmap, 0, 333), middle = Crop(bitmap, 333, 666), right = Crop(bitmap, 666, 1000))
                    {
                        Assert.False(Pixels.Drawn(left).IsEmpty);
                        Assert.False(Pixels.Drawn(middle).IsEmpty);
                        Assert.False(Pixels.Drawn(right).IsEmpty);
                    }
                }
            }
        }

        [Fact]
        public void TheBoltRowsSpreadEvenlyBetweenTheEndBoltsOrKeepTheEndPitch()
        {
            Dimension.PixelsPerInch = 1f;
            DiagramPainter frame = Frame(true, 12);
            List<float> rows = frame.ComputeNutPositions();
            // Half the bolts of each side panel make a row: 6 + 6 bolts give 6 rows.
            Assert.Equal(6, rows.Count);
            float half = frame.Layout.BoltGeometry.Diameter.ToPixels() / 2f;
            Assert.Equal(frame.Parameters.DefaultOffset.ToPixels() + half, rows[0], 2);
            // The last row is the bottom bolt, half a bolt above BoltOffset as the base drawing
            // puts it, as the first is half a bolt below DefaultOffset.
            Assert.Equal(frame.Layout.Height.ToPixels() - (frame.Parameters.BoltOffset.ToPixels() + half), rows[5], 2);
            for (int i = 1; i < rows.Count; i++)
                Assert.Equal(rows[1] - rows[0], rows[i] - rows[i - 1], 2);

            // A pitch measured from the end bolts puts the second and the second-last row
            // that far in and spreads the rest between them.
            frame.Parameters.LinkSettings = new AnchoredShape(Anchor.In, 2f, DimensionUnit.Inch);
            rows = frame.ComputeNutPositions();
            Assert.Equal(rows[0] + 2f, rows[1], 2);
            Assert.Equal(rows[5] - 2f, rows[4], 2);
            Assert.Equal(rows[2] - rows[1], rows[3] - rows[2], 2);
        }
        [Fact]
        public void AThreeBoltFramesEndConnectorsSitAtItsEndBolts()
        {
            Dimension.PixelsPerInch = 100f;
            SketchBase.Mode = ComponentMode.Metric;
            DiagramPainter.IsLocked = false;
            // Four and two panel bolts make three rows: one inner connector, then the top and
            // the bottom one, each half a bolt inside its offset as the end bolts are drawn.
            var frame = new ConnectorFrame(4, 2);
            Assert.Equal(3, frame.Layout.BoltCount);
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
                frame.DrawTicks(Point.Empty, Point.Empty, g);
            float half = frame.Layout.BoltGeometry.Diameter.ToPixels() / 2f;
            Assert.Equal(3, frame.Connectors.Count);
            Assert.Equal((int)(frame.Parameters.DefaultOffset.ToPixels() + half), frame.Connectors[1].Y);
            Assert.Equal((int)(frame.Layout.Height.ToPixels() - (frame.Parameters.BoltOffset.ToPixels() + half)), frame.Connectors[2].Y);
        }
        [Fact]
        public void AThreeBoltMeasurement2FramesEndBarsSitAtItsEndBolts()
        {
            SketchRenderer.SketchStyle = Alignment.Metric;
            Measurement2.UnitScale = 100f;
            var frame = new BarFrame(4, 2);
            Assert.Equal(3, frame.Geometry.BoltCount);
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
                frame.DrawBolts(Point.Empty, Point.Empty, g);
            float half = frame.Geometry.BoltSetItem.Diameter.ToAlternateValue() / 2f;
            Assert.Equal(3, frame.Bars.Count);
            Assert.Equal((int)(frame.Settings.DefaultSize.ToAlternateValue() + half), frame.Bars[1].Y);
            Assert.Equal((int)(frame.Geometry.Height.ToAlternateValue() - (frame.Settings.ThumbPosition.ToAlternateValue() + half)), frame.Bars[2].Y);
        }
        [Fact]
        public void TheMeasurement2BoltRowsEndHalfABoltAboveTheBottomOffset()
        {
            SketchRenderer.SketchStyle = Alignment.Metric;
            Measurement2.UnitScale = 1f;
            var frame = new BarFrame(6, 6);
            List<float> rows = frame.CreateNutsPoints();
            Assert.Equal(6, rows.Count);
            float half = frame.Geometry.BoltSetItem.Diameter.ToAlternateValue() / 2f;
            Assert.True(half > 0f);
            Assert.Equal(frame.Settings.DefaultSize.ToAlternateValue() + half, rows[0], 2);
            Assert.Equal(frame.Geometry.Height.ToAlternateValue() - (frame.Settings.ThumbPosition.ToAlternateValue() + half), rows[5], 2);
        }
        [Fact]
        public void APitchFromTheEdgesSpacesTheBoltRowsAlikeFromBothEnds()
        {
            // Six rows in both frames: the third row from each end sits a pitch and half a
            // bolt in from its end bolt. Of five rows the third is the middle one, midway.
            Dimension.PixelsPerInch = 1f;
            SketchBase.Mode = ComponentMode.Metric;
            DiagramPainter.IsLocked = false;
            foreach (int count in new[] { 6, 5 })
            {
                var frame = new ConnectorFrame(6, 2 * count - 6);
                frame.Parameters.LinkSettings = new AnchoredShape(Anchor.Edge, 2f, DimensionUnit.Inch);
                List<float> rows = frame.ComputeNutPositions();
                Assert.Equal(rows[2] - rows[0], rows[count - 1] - rows[count - 3], 2);

                SketchRenderer.SketchStyle = Alignment.Metric;
                Measurement2.UnitScale = 1f;
                var bars = new BarFrame(6, 2 * count - 6);
                bars.Settings.Gap = new AnchoredPoint(AnchorKind.BothEnds, 2f, DimensionUnit.Inch);
                rows = bars.CreateNutsPoints();
                Assert.Equal(rows[2] - rows[0], rows[count - 1] - rows[count - 3], 2);
            }
        }
        [Fact]
        public void TwoOrThreeRowsKeepTheirEvenSpacingWithAPitch()
        {
            // No two rows sit between the end rows to take the pitch, from the end rows or
            // from both ends, so the end rows keep their place and a middle one stays midway.
            Dimension.PixelsPerInch = 1f;
            SketchBase.Mode = ComponentMode.Metric;
            SketchRenderer.SketchStyle = Alignment.Metric;
            Measurement2.UnitScale = 1f;
            DiagramPainter.IsLocked = false;
            foreach (int panel in new[] { 2, 4 })
            {
                var frame = new ConnectorFrame(panel, 2);
                List<float> even = frame.ComputeNutPositions();
                var bars = new BarFrame(panel, 2);
                List<float> evenBars = bars.CreateNutsPoints();
                foreach (bool fromBothEnds in new[] { false, true })
                {
                    frame.Parameters.LinkSettings = new AnchoredShape(fromBothEnds ? Anchor.Edge : Anchor.In, 2f, DimensionUnit.Inch);
                    Assert.Equal(even, frame.ComputeNutPositions());
                    bars.Settings.Gap = new AnchoredPoint(fromBothEnds ? AnchorKind.BothEnds : AnchorKind.Start, 2f, DimensionUnit.Inch);
                    Assert.Equal(evenBars, bars.CreateNutsPoints());
                }
            }
        }
        [Fact]
        public void TheFrameScalesWithItsAreaAndIsRefusedWithoutABottomEndType()
        {
            Rectangle big, small;
            using (Bitmap bitmap = Pixels.Render(Frame(true), 1000, 700))
                big = Pixels.Drawn(bitmap);
            float bigScale = Dimension.PixelsPerInch;
            using (Bitmap bitmap = Pixels.Render(Frame(true), 500, 350))
                small = Pixels.Drawn(bitmap);
            // Half the area fits the frame at half the scale (the texts and arrow heads keep
            // their pixel size), and both drawings stay inside their area.
            Assert.InRange(Dimension.PixelsPerInch, bigScale * 0.48f, bigScale * 0.52f);
            Assert.True(big.Right <= 1000 && big.Bottom <= 700 && small.Right <= 500 && small.Bottom <= 350);
            Assert.True(small.Width < big.Width * 0.7);

            DiagramPainter frame = Frame(true);
            frame.Parameters.BottomEndType = BoltMode.None;
            Assert.Throws<System.Exception>(() => Pixels.Render(frame, 1000, 700).Dispose());
        }
        [Fact]
        public void AStuffingBoxFrameLaysItsEndBoltsOutFromItsOffsets()
        {
            // The imperial configurable layout is a basic stuffing box frame with automatic
            // layout: the first bolt row sits LeftOffset + LabelSize down and the last one a
            // bolt base inside RightOffset, whatever offsets the preset gave them.
            FrameModel model = Frame(false).Parameters;
            Assert.Equal(BoltCount.One, model.FrameType);
            Assert.Equal(model.LeftOffset.ToImperial() + model.LabelSize.ToImperial(), model.DefaultOffset.ToImperial(), 3);
            Assert.Equal(model.RightOffset.ToImperial() - Frame(false).Layout.BoltGeometry.Base.ToImperial(), model.BoltOffset.ToImperial(), 3);
        }
        /// <summary>The same frame in the Measurement2 drawing, as ExchangerBuilder builds it.</summary>
        [Fact]
        public void TheMeasurement2FrameIsDrawnWithItsThreeViews()
        {
            SketchRenderer.SketchStyle = Alignment.Metric;
            BoltFrameDrawer.ShowDetails = false;
            var mm = DimensionUnit.Millimeter;
            var flange = new NozzleFlange(new Measurement2(4f, DimensionUnit.Inch), new Measurement2(5f, DimensionUnit.Inch), false, FlangeTypes.RFSO);
            var frame = new SuperChangerDrawing(new Measurement2(1200f, mm), new Measurement2(450f, mm), new Measurement2(60f, mm),
                new Measurement2(1100f, mm), false, new TileSpan(new Measurement2(24f, mm), new Measurement2(40f, mm), new Measurement2(40f, mm), 8, 8),
                new Annotations(50, new Measurement2(600f, mm)), new Measurement2(1500f, mm), new Measurement2(1500f, mm),
                new Measurement2(420f, mm), new Measurement2(1700f, mm), new Measurement2(1900f, mm), PressureClassCodes.P,
                flange, flange, flange, flange, flange, flange, flange, flange, NozzleCode.GX42);
            // Its layout's constructor leaves no bottom end type, which the drawing refuses, as
            // the Dimension drawing refuses None; a double end draws the frame flanges too.
            Assert.Throws<System.Exception>(() => Pixels.Render(frame, 1000, 700).Dispose());
            frame.Settings.Kind = ArrangementMode.Double;
            using (Bitmap bitmap = Pixels.Render(frame, 1000, 700))
            using (Bitmap left = Crop(bitmap, 0, 333), middle = Crop(bitmap, 333, 666), right = Crop(bitmap, 666, 1000))
            {
                Assert.True(Pixels.Drawn(bitmap).Width > 600);
                Assert.False(Pixels.Drawn(left).IsEmpty);
                Assert.False(Pixels.Drawn(middle).IsEmpty);
                Assert.False(Pixels.Drawn(right).IsEmpty);
            }
        }
    }
}
