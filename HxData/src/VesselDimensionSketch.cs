/*
 * Draws a dimension sketch with a resource image on top, a three-row table of labels, unit names
 * and values centred below it, and an optional description at the bottom. DrawSketch calls
 * drawTitle twice. The first call, with draw false, only measures the table so its height can be
 * reserved. The image is then scaled into the remaining space, and the second call draws the table
 * starting at the image's bottom edge. The table values are fixed inch figures, one of which grows
 * with NozzleCount. Each value is converted to the display unit and rounded to NoOfDecimals.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using Measurements;

public class VesselDimensionSketch : VesselNozzleSketch
{
    public VesselDimensionSketch(
        Nozzle A,
        Nozzle AA,
        Nozzle B,
        Nozzle H,
        Nozzle I,
        Nozzle J,
        Nozzle L,
        Nozzle M,
        Dimension baseHeight,
        int plateNumber, Dimension plateSize,
        Dimension ArmLength,
        Dimension ArmWidth,
        bool usePlateOrBase, int beamNumber,
        bool armExtendsBeams,
        Dimension SupportThickness,
        Dimension armDistanceOfBoltHoles)
        : base(A, AA, B, H, I, J, L, M, baseHeight, plateNumber, plateSize,
        ArmLength, ArmWidth, false, usePlateOrBase, beamNumber,
        armExtendsBeams, SupportThickness, armDistanceOfBoltHoles)
    {
    }

    /// <summary>
    /// Inches show one decimal and every other display unit shows whole numbers;
    /// DrawingOrationString uses this for rounding.
    /// </summary>
    protected override int NoOfDecimals { get { if (SketchBase.DisplayUnit == LengthType.Inch) { return 1; } else { return 0; } } }
    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        // Stays zero when the description is hidden; it is read only inside the ShowDescription
        // branches.
        SizeF descriptionSize = new SizeF();
        Rectangle titleRectangle = r;
        float tableWidth, tableHeight;
        // Measuring pass: with draw false it draws nothing and only fills tableWidth and
        // tableHeight.
        drawTitle(g, new PointF(0, 0), false, out tableWidth, out tableHeight);
        if (SketchBase.ShowDescription)
        {
            descriptionSize = MeasureDescription(g);
            // Reserves the description's height at the bottom of the area; the cast truncates any
            // fraction.
            titleRectangle.Height -= (int)descriptionSize.Height;
        }
        titleRectangle.Height -= (int)tableHeight;
        // The reduced area only bounds the image; the returned rectangle has a fixed top of 10 and
        // is centred on SketchSize.
        titleRectangle = DrawImageWithConstantMeasurements(titleRectangle.Width, titleRectangle.Height);
        g.DrawImage(Sketch.Properties.Resources.tsu, titleRectangle);
        Size partSize = SketchSize;
        // The table is centred on SketchSize, not on r, matching how the image is centred.
        float tableLeft = (partSize.Width - tableWidth) / 2;
        int tableTop = titleRectangle.Bottom;
        // Drawing pass: same font and strings as the measuring pass, placed directly under the
        // image.
        drawTitle(g, new PointF(tableLeft, tableTop), true, out tableWidth, out tableHeight);
        if (SketchBase.ShowDescription)
        {
            Size sketchSize = SketchSize;
            float descriptionLeft = (sketchSize.Width - descriptionSize.Width) / 2;
            Size fullSize = SketchSize;
            // The description is anchored to the bottom edge of the full sketch, inside the height
            // reserved earlier.
            float descriptionTop = fullSize.Height - descriptionSize.Height;
            DrawDescription(new Point((int)descriptionLeft, (int)descriptionTop), g);
        }
    }

    private void drawTitle(Graphics g, PointF descriptionLocation, bool draw, out float width, out float height)
    {
        string fontName = SketchBase.GetSelectedFont(true).Name;
        // One 14-point bold font in the selected family is used both to measure and to draw every
        // cell.
        Font titleFont = new Font(fontName, 14, FontStyle.Bold);
        string[][] gridStrings = new string[3][]; // ************* strings for drawing dimensions, like: A,B,C ************
        // Row 0 holds seven labels looked up by id; the table width is based on row 0's length, so
        // the other rows must also have seven entries.
        gridStrings[0] = new string[]{ StringTable.GetText2(12520), StringTable.GetText2(94314), StringTable.GetText2(81960),
            StringTable.GetText2(24548), StringTable.GetText2(2015), StringTable.GetText2(10221), StringTable.GetText2(12531)};

        // Row 1 repeats the display unit's name under each label.
        string dimensionString = Measurement<LengthType, Length>.ToString(SketchBase.DisplayUnit);
        gridStrings[1] = new string[]{ dimensionString, dimensionString, dimensionString, dimensionString,
            dimensionString, dimensionString, dimensionString};

        gridStrings[2] = new string[7];

        // All values are in inches, because DrawingOrationString converts from Inch. ddD grows by
        // 0.3125 per nozzle and ddA is ddD plus 8. For example, with four nozzles ddD is 12.5 and
        // ddA is 20.5, which shows as 521 in millimetres (520.7 rounded to 0 decimals).
        double ddB = 49.3125,
            ddC = 58.0625,
            ddD = 0.3125 * NozzleCount + 11.25,
            ddE = 21.6875,
            ddF = 16.875,
            ddG = 17,
            ddA = ddD + 8;

        Func<double, string> ConvertString = DrawingOrationString;

        gridStrings[2][0] = ConvertString(ddA);
        gridStrings[2][1] = ConvertString(ddB);
        gridStrings[2][2] = ConvertString(ddC);
        gridStrings[2][3] = ConvertString(ddD);
        gridStrings[2][4] = ConvertString(ddE);
        gridStrings[2][5] = ConvertString(ddF);
        gridStrings[2][6] = ConvertString(ddG);

        // measure the width and height
        Func<string[], float> LengthString = delegate(string[] strings)
        {
            // Returns the tallest string height in one row for the given font.
            return MaxStringHeight(strings, g, titleFont);
        };
        Func<string[], float> WidthString = delegate(string[] strings)
        {
            return MaxStringWidth(strings, g, titleFont);
        };

        float w_size, h_size;
        // Max over all rows gives one cell size for the whole grid, so every column is the same
        // width and every row the same height; 10 is added to the width as padding.
        h_size = Enumerable.Max(gridStrings, LengthString);
        w_size = Enumerable.Max(gridStrings, WidthString);
        w_size += 10;

        // Height is three rows times the cell height; width is seven columns times the cell width.
        height = h_size * gridStrings.Length;
        width = w_size * gridStrings[0].Length;

        // The measuring pass stops here with only the out values set.
        if (!draw)
            return;

        SizeF cellSize = new SizeF(w_size, h_size);
        for (int i = 0; i < gridStrings.Length; i++)
        {
            // The location moves down after each row, so row 0 is drawn at the given point.
            for (int j = 0; j < gridStrings[i].Length; j++)
            {
                // Cell j is placed j cell-widths to the right of the current row's start.
                RectangleF ddv = new RectangleF(
                    PointF.Add(descriptionLocation, new SizeF(w_size * j, 0)),
                    cellSize);
                GraphicsExtensions.DrawRectangleF(g, Pens.Black, ddv);
                SizeF size = g.MeasureString(gridStrings[i][j], titleFont);
                // Text is centred horizontally; with a yOffset of 0 it sits at the top of the
                // cell.
                float xOffset = (ddv.Width - size.Width) / 2;
                int yOffset = 0;
                g.DrawString(gridStrings[i][j], titleFont, Brushes.Black, ddv.Left + xOffset, ddv.Top + yOffset);
            }
            descriptionLocation = PointF.Add(descriptionLocation, new SizeF(0, h_size));
        }
    }

    private System.Drawing.Rectangle DrawImageWithConstantMeasurements(double width, double height)
    {
        Size imageSize = Sketch.Properties.Resources.tsu.Size;
        // Fixed top margin, used both as the image's y position and to reduce the usable height.
        int top = 10;
        double widthScale, heightScale, scale, imageWidth, imageHeight, left;
        widthScale = width / imageSize.Width;
        // The height scale divides the available height minus the top margin by the image height.
        // The smaller scale keeps the aspect ratio. For example, an image of 400×300 in an
        // area of 800×460 gives scales of 2 and 1.5, so the result is 600×450.
        heightScale = (height - top) / imageSize.Height;
        scale = widthScale < heightScale ? widthScale : heightScale;
        imageWidth = imageSize.Width * scale;
        imageHeight = imageSize.Height * scale;
        Size sketchSize = SketchSize;
        // Centred on SketchSize's width rather than on the width passed in, which only limits the
        // scale.
        left = (sketchSize.Width - imageWidth) / 2;

        // Casting to int truncates the position and size, so the image can be up to one unit
        // smaller than computed.
        return new Rectangle((int)left, top, (int)imageWidth, (int)imageHeight);
    }

    private string DrawingOrationString(double measurement)
    {
        // Converts from inches to the display unit first, then rounds to NoOfDecimals.
        double value = Math.Round(
            Measurement<LengthType, Length>.Convert(LengthType.Inch, SketchBase.DisplayUnit,
                measurement), NoOfDecimals);
        // The id is the sum of the two constants; the text it looks up is used as the numeric
        // format string for the rounded value.
        int formatId = 61871;
        formatId += 46651;

        return value.ToString(StringTable.GetText2(formatId));
    }
}
