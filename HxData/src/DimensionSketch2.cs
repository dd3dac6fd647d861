/*
 * Draws a dimension sketch made of a fixed picture resource scaled to fit, a three-row table of
 * labelled values below it and, when SketchRenderer.IsDrawingSuspended is set, a second table at
 * the bottom of the sketch. DrawSketch first calls DrawString with design false only to learn the
 * label table's width and height. It then reserves that height and the second table's height, and
 * fits the picture into the remaining space through ConstructDimensionsOnLeft. A second DrawString
 * call paints the table centred under the picture. The table values are fixed inch figures, one
 * derived from SupportCount, and Convert turns each into the current unit.
 */
using System;
using System.Drawing;
using System.Linq;
using Measurements;

public class DimensionSketch2 : ShellSketch
{
    public DimensionSketch2(NozzleFlange flange1, NozzleFlange flange2, NozzleFlange flange3, NozzleFlange flange4, NozzleFlange flange5, NozzleFlange flange6, NozzleFlange flange7, NozzleFlange flange8, Measurement2 length1, int count1, Measurement2 dimension1, Measurement2 dimension2, Measurement2 dimension3, bool flag1, int count2, bool flag2, Measurement2 dimension4, Measurement2 dimension5) : base(flange1, flange2, flange3, flange4, flange5, flange6, flange7, flange8, length1, count1, dimension1, dimension2, dimension3, false, flag1, count2, flag2, dimension4, dimension5)
    {
    }

    /// <summary>
    /// One decimal place when the sketch shows inches and none for any other unit; Convert rounds
    /// every table value to this.
    /// </summary>
    protected override int NoOfDecimals
    {
        get
        {
            return (SketchRenderer.MeasurementUnit == Measurements.LengthType.Inch ? 1 : 0);
        }
    }

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        // s stays empty unless the second table is measured below, and it is only read again
        // inside the same condition.
        SizeF s = new SizeF();
        float x;
        float y;
        // Measuring pass: with design false nothing is drawn, x receives the table width and y its
        // height.
        DrawString(g, new PointF(0, 0), false, out x, out y);
        if (SketchRenderer.IsDrawingSuspended)
        {
            // Reserve the second table's height at the bottom so the scaled picture cannot overlap
            // it.
            s = MeasureTable(g);
            r.Height -= (int)s.Height;
        }

        // Also reserve the label table's height so the picture and the table together fit inside
        // r.
        r.Height -= (int)y;
        Rectangle rect = ConstructDimensionsOnLeft(r.Width, r.Height);
        g.DrawImage(Sketch.Properties.Resources.ubr, rect);
        Size vizSpace = ((SketchRenderer)this).SketchSize;
        // The label table is drawn starting at the picture's bottom edge.
        int baseImageTop = rect.Bottom;

        float intervalX;
        float intervalY;
        // Painting pass, centred horizontally using the width measured on the first pass.
        DrawString(g, new PointF((vizSpace.Width - x) / 2, baseImageTop), true, out intervalX, out intervalY);
        if (SketchRenderer.IsDrawingSuspended)
        {
            Size sizeString = ((SketchRenderer)this).SketchSize;
            float textLeft = (sizeString.Width - s.Width) / 2;
            // The second table is centred horizontally and sits flush with the bottom of the
            // sketch.
            float textTop = sizeString.Height - s.Height;

            DrawTable(new Point((int)textLeft, (int)textTop), g);
        }
    }

    private void DrawString(Graphics g, PointF p, bool design, out float tableWidth, out float tableHeight)
    {
        string dimPathTitle = SketchRenderer.ResolveFont(true).Name;
        Font fontText = new Font(dimPathTitle, 14, FontStyle.Bold);

        // Row 0 holds seven labels, row 1 repeats the unit name and row 2 holds the matching
        // values; every row needs seven entries because the table width is taken from row 0's
        // length.
        string[][] listStrings = new string[3][];
        {
            listStrings[0] = new string[] { StringTable.GetString(12526), StringTable.GetString(95771), StringTable.GetString(83175), StringTable.GetString(24921), StringTable.GetString(2015), StringTable.GetString(10227), StringTable.GetString(12537) };
            string unitName = Measurement<LengthType, Length>.ToString(SketchRenderer.MeasurementUnit);
            listStrings[1] = new string[] { unitName, unitName, unitName, unitName, unitName, unitName, unitName };
            // Example: with SupportCount 2, saddleHeight is 0.625 + 11.25 = 11.875 and the first
            // value is 19.875; in inches Convert shows these as 11.9 and 19.9.
            double saddleHeight = 0.3125 * SupportCount + 11.25;
            listStrings[2] = new string[] { Convert(saddleHeight + 8), Convert(49.3125), Convert(58.0625), Convert(saddleHeight), Convert(21.6875), Convert(16.875), Convert(17) };
            // Every cell takes the height of the tallest string and the width of the widest string
            // across all three rows, plus 10 of width padding, so the grid stays regular.
            float rowHeight = listStrings.Max((string[] A) =>
            {
                return MeasureMaxHeight(A, g, fontText);
            });
            float columnWidth = listStrings.Max((string[] A) =>
            {
                return MeasureMaxWidth(A, g, fontText);
            });
            columnWidth += 10;
            tableHeight = rowHeight * listStrings.Length;
            tableWidth = columnWidth * listStrings[0].Length;
            if (design == true)
            {
                SizeF si = new SizeF(columnWidth, rowHeight);
                int i3 = 0;
                while (i3 < listStrings.Length)
                {
                    // Each row moves down after it is drawn, so the first row starts at p.
                    int i = 0;
                    while (i < listStrings[i3].Length)
                    {
                        RectangleF r = new RectangleF(PointF.Add(p, new SizeF(columnWidth * i, 0)), si);
                        RectangleExtensions.DrawRectangleF(g, Pens.Black, r);
                        SizeF si1 = g.MeasureString(listStrings[i3][i], fontText);
                        // Text is centred horizontally in its cell and aligned to the cell's top
                        // edge.
                        float boundingBoxAlignedPoint = ((r.Width - si1.Width) / 2);
                        float halfwidthbb = 0;
                        g.DrawString(listStrings[i3][i], fontText, Brushes.Black, (r.Left + boundingBoxAlignedPoint), (r.Top + halfwidthbb));
                        i += 1;
                    }
                    p = PointF.Add(p, new SizeF(0, rowHeight));
                    i3 += 1;
                }
            }
        }
    }

    /// <summary>
    /// Fits the picture into rx by ry, below the top margin, while keeping its aspect ratio, using
    /// the smaller ratio. Example: a 400x300 image in 800x310 gives ratios 2 and 1, so it is drawn
    /// at 400x300.
    /// </summary>
    private Rectangle ConstructDimensionsOnLeft(double rx, double ry)
    {
        Size i = Sketch.Properties.Resources.ubr.Size;
        int top = 10;
        double widthDouble = rx / i.Width;
        double heightDouble = (ry - top) / i.Height;
        double scale = ((widthDouble >= heightDouble) ? heightDouble : widthDouble);
        double w = i.Width * scale;
        double h = i.Height * scale;
        // The picture is centred across the whole sketch width, not across rx.
        double left = (((SketchRenderer)this).SketchSize.Width - w) / 2.0;
        return new Rectangle((int)left, top, (int)w, (int)h);
    }

    private string Convert(double imperialValue)
    {
        // The value is read as inches, converted to the current unit, then rounded to NoOfDecimals
        // before formatting with a format string from the string table.
        double d1 = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Inch, SketchRenderer.MeasurementUnit, imperialValue), NoOfDecimals);
        return d1.ToString(StringTable.GetString(109979));
    }
}
