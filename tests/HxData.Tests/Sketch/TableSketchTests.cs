using System.Drawing;
using HxData.Model;
using Measurements;
using Xunit;

namespace HxData.Tests.Sketch
{
    /// <summary>
    /// The sketches of the exchanger builder (the Measurement2 family, with the four flange boxes
    /// of TableRenderer), rendered through SketchRenderer.RenderSketch. Their pictures are empty
    /// placeholders, so what is drawn is their own lines and tables. The scale Measurement2.UnitScale
    /// and the flange-box switch IsDrawingSuspended are shared by all sketches; each test puts them back.
    /// </summary>
    public class TableSketchTests
    {
        private static NozzleFlange Flanged(float size)
        {
            // A flange of the given size in inches, with a 5 in second measurement and type RFSO.
            return new NozzleFlange(new Measurement2(size, DimensionUnit.Inch), new Measurement2(5f, DimensionUnit.Inch), false, FlangeTypes.RFSO);
        }

        private static Length Mm(double value)
        {
            return new Length(LengthType.MilliMeter, value);
        }

        private static FlangeSpec Box(string title)
        {
            return new FlangeSpec { Title = title, TypeLabel = "Type", TypeText = "RFSO", SizeLabel = "Size", SizeText = "3\"",
                RatingLabel = "Rating", RatingText = "150#", MaterialLabel = "Material", MaterialText = "316" };
        }

        /// <summary>
        /// Returns the same sketch so boxes can be added where it is constructed.
        /// </summary>
        private static T WithBoxes<T>(T sketch) where T : TableRenderer<SlotSet>
        {
            // Each box as the builder fills it: a heading and the flange's type, size, rating and material.
            sketch.Page.FirstSlot = Box("Hot inlet");
            sketch.Page.SecondSlot = Box("Hot outlet");
            sketch.Page.ThirdSlot = Box("Cold inlet");
            sketch.Page.FourthSlot = Box("Cold outlet");
            return sketch;
        }

        /// <summary>The table's columns: the lines that run down its whole height, less one.</summary>
        private static int Columns(Bitmap b, Rectangle table)
        {
            int lines = 0;
            bool inLine = false;
            for (int x = table.Left; x < table.Right; x++)
            {
                bool line = true;
                // A column stops counting as a line at its first light pixel.
                for (int y = table.Top; y < table.Bottom && line; y++)
                    line = Pixels.IsDark(b, x, y);
                if (line && !inLine)
                    lines++;
                inLine = line;
            }
            return lines - 1;
        }

        [Fact]
        public void TheShellSketchKeepsTheBottomForItsFlangeBoxesWhileDrawingIsSuspended()
        {
            // UnitScale and IsDrawingSuspended are static and changed by rendering or by the test.
            // Both are restored in finally.
            float scale = Measurement2.UnitScale;
            bool suspended = SketchRenderer.IsDrawingSuspended;
            try
            {
                // The model 55 support as the exchanger builder builds it.
                ShellSketch sketch = WithBoxes(new SaddleSupportStandard(Flanged(3f), Flanged(3f), Flanged(2f), Flanged(2f), Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f),
                    new Measurement2(10f, DimensionUnit.Inch), 80, new Measurement2(0.6f, DimensionUnit.Millimeter), new Measurement2(40f, DimensionUnit.Millimeter),
                    new Measurement2(30f, DimensionUnit.Millimeter), null, true, 3, false, new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(12f, DimensionUnit.Millimeter)));
                // Boxes off: the picture may use the whole area but still ends above the last
                // three rows.
                SketchRenderer.IsDrawingSuspended = false;
                float alone;
                using (Bitmap b = Pixels.Render(sketch, 900, 420))
                {
                    // Read straight after rendering, since each render sets the shared scale.
                    alone = Measurement2.UnitScale;
                    Assert.True(Pixels.Drawn(b).Bottom < 417);
                }
                SketchRenderer.IsDrawingSuspended = true;
                using (Bitmap b = Pixels.Render(sketch, 900, 420))
                {
                    // Fitted into what the boxes leave, and the boxes stand on the area's bottom edge.
                    Assert.True(Measurement2.UnitScale < alone);
                    Rectangle drawn = Pixels.Drawn(b);
                    // In the 420-pixel bitmap the boxes end within a few pixels of the bottom
                    // edge.
                    Assert.InRange(drawn.Bottom, 415, 418);
                }
            }
            finally
            {
                Measurement2.UnitScale = scale;
                SketchRenderer.IsDrawingSuspended = suspended;
            }
        }

        [Fact]
        public void TheSaddleSketchDrawsItsSevenColumnSizeTableUnderThePicture()
        {
            // No flange is passed in the second and fourth places.
            DimensionSketch2 sketch = new DimensionSketch2(Flanged(3f), null, Flanged(2f), null, Flanged(4f), Flanged(4f), Flanged(4f), Flanged(4f),
                new Measurement2(6f, DimensionUnit.Inch), 2, new Measurement2(0.6f, DimensionUnit.Millimeter), new Measurement2(40f, DimensionUnit.Millimeter),
                new Measurement2(40f, DimensionUnit.Millimeter), true, 2, false, null, null);
            using (Bitmap b = Pixels.Render(sketch, 700, 1000))
            {
                // The picture is an empty placeholder, so everything drawn is the table. A top
                // below row 300 puts it under the picture.
                Rectangle table = Pixels.Drawn(b);
                Assert.True(table.Top > 300);
                Assert.Equal(7, Columns(b, table));
            }
        }

        [Fact]
        public void TheCoverPlateSketchGivesItsSizesInTheSketchUnit()
        {
            LengthType unit = SketchRenderer.MeasurementUnit;
            try
            {
                // The 1200 mm size is the one the unit comparison below turns on.
                DimensionSketch sketch = new DimensionSketch(Mm(200), Mm(200), Mm(536), Mm(500), Mm(1200), Mm(300), Mm(40), Mm(40), true, false);
                Rectangle inches, millimetres;
                SketchRenderer.MeasurementUnit = LengthType.Inch;
                using (Bitmap b = Pixels.Render(sketch, 900, 700))
                {
                    inches = Pixels.Drawn(b);
                    // The table keeps 12 columns in inches.
                    Assert.Equal(12, Columns(b, inches));
                }
                SketchRenderer.MeasurementUnit = LengthType.MilliMeter;
                using (Bitmap b = Pixels.Render(sketch, 900, 700))
                {
                    millimetres = Pixels.Drawn(b);
                }
                // 1200 mm reads 47 in: the millimetre figures are the longer ones.
                Assert.True(millimetres.Width > inches.Width);
            }
            finally
            {
                SketchRenderer.MeasurementUnit = unit;
            }
        }

        [Fact]
        public void TheSpiralSketchPinsItsFlangeBoxesUnderItsNineColumnTable()
        {
            bool suspended = SketchRenderer.IsDrawingSuspended;
            try
            {
                // Boxes on, so the sketch reserves the bottom for them.
                SketchRenderer.IsDrawingSuspended = true;
                MeasurementTableSketch sketch = WithBoxes(new MeasurementTableSketch("", Mm(500), Mm(536), Mm(20), Mm(60), Mm(40), Mm(600), Mm(1000), Mm(150), Mm(150), true));
                using (Bitmap b = Pixels.Render(sketch, 1000, 600))
                {
                    Rectangle all = Pixels.Drawn(b);
                    // The boxes reach the bottom of the 600-pixel area.
                    Assert.InRange(all.Bottom, 595, 598);
                    // Only the rows from 0 to 300 are searched, so the boxes below do not join the
                    // table.
                    Rectangle table = Pixels.Drawn(b, 0, 300);
                    Assert.Equal(9, Columns(b, table));
                }
            }
            finally
            {
                SketchRenderer.IsDrawingSuspended = suspended;
            }
        }

        [Fact]
        public void TheLabelSketchDrawsItsSummaryTableAndTheFlangeBoxesBelowIt()
        {
            LabelSketch sketch = WithBoxes(new LabelSketch("M10-B", Mm(20), 0.6f, "AB", 30, 31, 61, 124f, new Mass(MassType.Pounds, 300), MassType.Pounds));
            using (Bitmap b = Pixels.Render(sketch, 1500, 1300))
            {
                // The band from row 700 to 990 holds the summary table; the boxes start below it.
                Rectangle table = Pixels.Drawn(b, 700, 990);
                Assert.Equal(7, Columns(b, table));
                // Centred across the area.
                Assert.InRange(table.Left + table.Right, 1494 - 4, 1494 + 4);
                Rectangle boxes = Pixels.Drawn(b, 990, 1300);
                Assert.InRange(boxes.Left, 500, 505);
            }
        }
    }
}
