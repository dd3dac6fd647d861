/*
 * Draws a cover plate sketch: a bitmap chosen in the constructor from whether left and right
 * covers exist, with a three-row dimension table centered below it. The constructor stores eight
 * lengths. DrawSketch first runs drawMiscellaneousPropTable in measure-only mode to get the table
 * width, then draws the image in a rectangle from CropSizeFromPictureBox, then runs the table
 * routine again to paint the table at the image's bottom edge. Table values are derived from the
 * stored lengths in meters and turned into text by formatInput, which converts them to the current
 * MeasurementUnit and rounds to NoOfDecimals. When IsDrawingSuspended is set, a base-class table
 * is also measured and drawn along the bottom of the sketch.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic;

using Measurements;

using FormatUtility = Fabrication.Utility.MiscUtility;

public class DimensionSketch : TableRenderer<SlotSet>
{
    /// <summary>
    /// Bitmap chosen in the constructor from the two cover flags; it sets both what is drawn and
    /// the size of the rectangle that CropSizeFromPictureBox derives.
    /// </summary>
    private Bitmap ivarCoverPlateImage;
    private Length ivarUpperBottomCoverPlateWidthLength;
    private Length ivarLowerBottomCoverPlateWidthLength;
    private Length ivarCoverPlateHeightLength;
    private Length ivarBottomCoverPlateThicknessLength;
    private Length ivarCoverPlateThicknessLength;
    private Length ivarCoverPlateLengthLength;
    private Length ivarCoverPlateLeftPartLength;

    private Length ivarCoverPlateRightPartLength;

    /// <summary>
    /// The format code the table's values are written with: as many decimals as the unit shows.
    /// </summary>
    private int nFormatCode
    {
        get { return NoOfDecimals; }
    }

    public DimensionSketch(
        Length theUpperBottomCoverPlateWidthLength, 
        Length theLowerBottomCoverPlateWidthLength, 
        Length theCoverPlateHeightLength,
        Length theBottomCoverPlateThicknessLength,
        Length theCoverPlateThicknessLength,
        Length theCoverPlateLengthLength,
        Length theCoverPlateLeftPartLength,
        Length theCoverPlateRightPartLength,
        bool theLeftCoverExists,
        bool theRightCoverExists
    )
    {
        // Each of the four flag combinations maps to exactly one resource image: both flags true
        // gives the two-sided picture, one true gives that side's picture, and neither gives the
        // no-cover picture.
        if (theLeftCoverExists && theRightCoverExists)
        {
            ivarCoverPlateImage = Sketch.Properties.Resources.Cover_BothSides;
        }
        else if (theLeftCoverExists && !theRightCoverExists)
        {
            ivarCoverPlateImage = Sketch.Properties.Resources.Cover_LeftSide;
        }
        else if (!theLeftCoverExists && theRightCoverExists)
        {
            ivarCoverPlateImage = Sketch.Properties.Resources.Cover_RightSide;
        }
        else 
        {
            ivarCoverPlateImage = Sketch.Properties.Resources.Cover_None;
        }

        // The lengths are stored as passed; every derived table value is computed from them at
        // each draw rather than here.
        ivarUpperBottomCoverPlateWidthLength = theUpperBottomCoverPlateWidthLength;
        ivarLowerBottomCoverPlateWidthLength = theLowerBottomCoverPlateWidthLength;
        ivarCoverPlateHeightLength = theCoverPlateHeightLength;
        ivarBottomCoverPlateThicknessLength = theBottomCoverPlateThicknessLength;
        ivarCoverPlateThicknessLength = theCoverPlateThicknessLength;
        ivarCoverPlateLengthLength = theCoverPlateLengthLength;
        ivarCoverPlateRightPartLength = theCoverPlateRightPartLength;
        ivarCoverPlateLeftPartLength = theCoverPlateLeftPartLength;
    }

    protected override void DrawSketch(Graphics g, Rectangle rectangle)
    {
        SizeF textSize = default(SizeF);

        // With drawing suspended, the base-class table's measured height is taken off the
        // available area first, reserving a strip at the bottom where that table is drawn at the
        // end of this method.
        if (IsDrawingSuspended)
        {
            textSize = MeasureTable(g);
            rectangle.Height -= (int)textSize.Height;
        }
        float tableWidth, tableHeight;
        // Measure-only pass: with draw false the routine only returns the table size, which is
        // needed to center the table before anything is painted.
        drawMiscellaneousPropTable(g, new PointF(0, 0), false, out tableWidth, out tableHeight);

        // rectangle is replaced by the image rectangle, so rectangle.Bottom below is the image's
        // bottom edge, not the bottom of the area passed in.
        rectangle = CropSizeFromPictureBox(rectangle.Width, rectangle.Height, ivarCoverPlateImage);
        g.DrawImage(ivarCoverPlateImage, rectangle);

        Size size = SketchSize;
        // Horizontal centering: a sketch 800 wide and a table 600 wide give startX 100.
        float startX = (size.Width - tableWidth) / 2;
        int rowY = rectangle.Bottom;
        drawMiscellaneousPropTable(g, new PointF(startX, rowY), true, out tableWidth, out tableHeight);

        if (IsDrawingSuspended)
        {
            Size sketchSize = SketchSize;
            // Centered the same way as the dimension table, and placed so that its bottom meets
            // the sketch's bottom edge.
            float tableX = (sketchSize.Width - textSize.Width) / 2;
            float tableY = SketchSize.Height - textSize.Height;
            DrawTable(new Point((int)tableX, (int)tableY), g);
        }
    }

    /// <summary>
    /// Builds a 3-by-12 grid of strings: a fixed label row, a row repeating the unit name, and a
    /// row of values derived from the stored lengths. Sizes are computed on every call, and cells
    /// are drawn only when draw is true.
    /// </summary>
    private void drawMiscellaneousPropTable(Graphics g, PointF location, bool draw, out float tableWidth, out float tableHeight)
    {
        Font font = ResolveFont(true);
        var mainFont = new Font(font.Name, 14, FontStyle.Bold);
        string unitName = Measurement<LengthType, Length>.ToString(MeasurementUnit);

        string[][] sizeTableStrings = new string[3][];
        sizeTableStrings[0] = new string[12] {"3/4","19","21","3/4","63","38","38","3","75","65","125","_1250"};
        sizeTableStrings[1] = new string[12] { unitName, unitName, unitName, unitName, unitName, unitName, unitName, unitName, unitName, unitName, unitName, unitName };
        sizeTableStrings[2] = new string[12];

        Length cL1, cL2, cL3, cL4, cL5, cL6, cL7, cL8, cL9, cL10, cL11, cL12;
        // Each value is computed in meters. cL4 is 0.8 of the thickness, so 0.05 m gives 0.04 m.
        // cL9 reduces to 0.1 of the thickness plus the left part, so a thickness of 0.05 m and a
        // left part of 0.1 m give 0.105 m.
        cL1 = new Length(LengthType.Meter, ivarCoverPlateRightPartLength.Convert(LengthType.Meter));
        cL2 = new Length(LengthType.Meter, ivarCoverPlateThicknessLength.Convert(LengthType.Meter));
        cL3 = new Length(LengthType.Meter, ivarCoverPlateThicknessLength.Convert(LengthType.Meter) / 2 + ivarCoverPlateLeftPartLength.Convert(LengthType.Meter));
        cL4 = new Length(LengthType.Meter, ivarCoverPlateThicknessLength.Convert(LengthType.Meter) - 0.2 * ivarCoverPlateThicknessLength.Convert(LengthType.Meter));
        cL5 = new Length(LengthType.Meter, ivarCoverPlateHeightLength.Convert(LengthType.Meter) / 2 + ivarLowerBottomCoverPlateWidthLength.Convert(LengthType.Meter));
        cL6 = new Length(LengthType.Meter, ivarCoverPlateHeightLength.Convert(LengthType.Meter) / 3);
        // cL7 works out to 0.6 of the height and cL8 to 1.2 of the height; a height of 0.5 m gives
        // 0.3 m and 0.6 m.
        cL7 = new Length(LengthType.Meter, ivarCoverPlateHeightLength.Convert(LengthType.Meter) / 2 + 0.1 * ivarCoverPlateHeightLength.Convert(LengthType.Meter));
        cL8 = new Length(LengthType.Meter, ivarCoverPlateHeightLength.Convert(LengthType.Meter) + 0.2 * ivarCoverPlateHeightLength.Convert(LengthType.Meter));
        cL9 = new Length(LengthType.Meter, (ivarCoverPlateThicknessLength.Convert(LengthType.Meter) - cL4.Convert(LengthType.Meter)) / 2 + ivarCoverPlateLeftPartLength.Convert(LengthType.Meter));
        cL10 = new Length(LengthType.Meter, ivarCoverPlateHeightLength.Convert(LengthType.Meter));
        cL11 = new Length(LengthType.Meter, ivarUpperBottomCoverPlateWidthLength.Convert(LengthType.Meter));
        cL12 = new Length(LengthType.Meter, ivarCoverPlateHeightLength.Convert(LengthType.Meter) / 4);

        // These meter values are double, so the formatInput(double) overload is used, which
        // converts to the display unit before rounding.
        sizeTableStrings[2][0] = formatInput(cL1.Convert(LengthType.Meter));
        sizeTableStrings[2][1] = formatInput(cL2.Convert(LengthType.Meter));
        sizeTableStrings[2][2] = formatInput(cL3.Convert(LengthType.Meter));
        sizeTableStrings[2][3] = formatInput(cL4.Convert(LengthType.Meter));
        sizeTableStrings[2][4] = formatInput(cL5.Convert(LengthType.Meter));
        sizeTableStrings[2][5] = formatInput(cL6.Convert(LengthType.Meter));
        sizeTableStrings[2][6] = formatInput(cL7.Convert(LengthType.Meter));
        sizeTableStrings[2][7] = formatInput(cL8.Convert(LengthType.Meter));
        sizeTableStrings[2][8] = formatInput(cL9.Convert(LengthType.Meter));
        sizeTableStrings[2][9] = formatInput(cL10.Convert(LengthType.Meter));
        sizeTableStrings[2][10] = formatInput(cL11.Convert(LengthType.Meter));
        sizeTableStrings[2][11] = formatInput(cL12.Convert(LengthType.Meter));

        // All cells share one column width and one row height: the widest and the tallest string
        // in any row, with 10 added to the width as padding. A widest text of 40 gives 50-wide
        // columns and a table width of 600.
        float columnWidth = sizeTableStrings.Max(
            (string[] a) => MeasureMaxWidth(a, g, mainFont));
        float rowHeight = sizeTableStrings.Max((string[] a) =>
            MeasureMaxHeight(a, g, mainFont));
        columnWidth += 10;
        float textStartX = 0;
        float textStartY = 0;

        tableHeight = rowHeight * sizeTableStrings.Length;
        tableWidth = columnWidth * sizeTableStrings[0].Length;

        // In measure mode the method returns once the sizes are set; both out parameters are
        // assigned on either path.
        if (!draw)
        {
            return;
        }

        SizeF cellSize = new SizeF(columnWidth, rowHeight);
        for (int row = 0; row < sizeTableStrings.Length; row++)
        {
            // location moves down one row height before each row, so the first row is drawn one
            // row height below the given point.
            location = PointF.Add(location, new SizeF(0.0f, rowHeight));
            for (int column = 0; column < sizeTableStrings[row].Length; column++)
            {
                RectangleF cellRectangle = new RectangleF(
                    PointF.Add(location, new SizeF(columnWidth * column, 0)), cellSize);
                RectangleExtensions.DrawRectangleF(g, Pens.Black, cellRectangle);
                SizeF textSize1 = g.MeasureString(sizeTableStrings[row][column], mainFont);
                // Text is centered horizontally in its cell and aligned to the cell's top.
                textStartX = (cellRectangle.Width - textSize1.Width) / 2;
                textStartY = 0;
                sizeTableStrings[row][column] = NumberFormatter.NormalizeNumbers(sizeTableStrings[row][column]);
                g.DrawString(sizeTableStrings[row][column], mainFont, Brushes.Black, cellRectangle.Left + textStartX, cellRectangle.Top + textStartY);
            }
        }
    }

    /// <summary>
    /// Returns a rectangle at 98% of the bitmap's own pixel size, centered horizontally in
    /// SketchSize and 10 pixels from the top. A 500 by 300 bitmap in an 800-wide sketch gives (155,
    /// 10, 490, 294).
    /// </summary>
    private Rectangle CropSizeFromPictureBox(double rectangleWidthToCrop, double rectangleHeightToCrop, Bitmap originalBitmap)
    {
        int top = 10;
        double left;
        double usedWidth;
        double usedHeight;
        double shrinkRatio = 0.98;
        Size cropBitmapSize = originalBitmap.Size;

        usedWidth = cropBitmapSize.Width * shrinkRatio;
        usedHeight = cropBitmapSize.Height * shrinkRatio;

        Size validRectangleSize = SketchSize;
        left = (validRectangleSize.Width - usedWidth) / 2;

        return new Rectangle((int)left, top, (int)usedWidth, (int)usedHeight);
    }

    /// <summary>
    /// Rounds the value as given, with no unit conversion, then formats it with the format string
    /// for NoOfDecimals.
    /// </summary>
    private string formatInput(float retDouble)
    {
        double result;

        result = Math.Round((double)retDouble, NoOfDecimals);
        return result.ToString(FormatUtility.GetFormatCodeDescription(this.nFormatCode));
    }

    /// <summary>
    /// Treats the input as meters, converts it to MeasurementUnit, rounds to NoOfDecimals decimals
    /// and formats it with the matching format string. With two decimals, Math.Round turns 105.046
    /// into 105.05 before formatting.
    /// </summary>
    private string formatInput(double retDouble)
    {
        double result;

        result = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Meter, MeasurementUnit, retDouble), NoOfDecimals);
        return result.ToString(FormatUtility.GetFormatCodeDescription(this.nFormatCode));
    }

}
