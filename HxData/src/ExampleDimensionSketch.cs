/*
 * Draws a sample dimension sketch made of a bundled bitmap chosen by a one-floor flag, a
 * three-row, nine-column measurement table below it and an optional footer at the bottom of the
 * canvas. The constructor stores the supplied lengths. DrawSketch calls DrawTable twice: first
 * with draw false, only to learn the table width so the table can be centered, then with draw true
 * to paint it under the image. DrawTable derives each table value from the stored lengths in
 * meters and formats it through double2Text, which converts the value to the sketch's length unit.
 */
using System;
using System.Drawing;
using System.Linq;
using Measurements;

public class ExampleDimensionSketch : ComponentBase<ComponentBase2>
{
    private Bitmap _exampleImage;
    private Length _houseRoof;
    private Length _housePlasterThickness;
    private Length _adjustableRoofHeight;
    private Length _houseRoofHeight;
    private Length _externalWallLength;
    private Length _externalWallHeight;
    private Length _externalWallThickness;
    private Length _internalWallHeight;
    private Length _internalWallThickness;
    /// <summary>
    /// Selects which divisor and plinth-width formula DrawTable uses; the constructor sets it to
    /// true.
    /// </summary>
    private bool _wideImageLayout;

    /// <summary>
    /// The is1Floor flag picks which of two bitmap resources becomes the sketch image; the lengths
    /// are stored under field names that differ from the parameter names, and DrawTable reads the
    /// fields.
    /// </summary>
    public ExampleDimensionSketch(string measureId, Length breadth, Length slabBreadth, Length skewLift, Length villaPlinthHeight, Length externalWallLength, Length externalWallHeight, Length externalWallThickness, Length internalWallHeight, Length internalWallThickness, bool is1Floor)
    {
        if (is1Floor)
        {
            _exampleImage = Sketch.Properties.Resources.tsx;
        }
        else
        {
            _exampleImage = Sketch.Properties.Resources.tsw;
        }

        _houseRoof = breadth;
        _housePlasterThickness = slabBreadth;
        _adjustableRoofHeight = skewLift;
        _houseRoofHeight = villaPlinthHeight;
        _externalWallLength = externalWallLength;
        _externalWallHeight = externalWallHeight;
        _externalWallThickness = externalWallThickness;
        _internalWallHeight = internalWallHeight;
        _internalWallThickness = internalWallThickness;
        _wideImageLayout = true;
    }

    /// <summary>
    /// Footer height is reserved first, so the image rectangle shrinks before layout; the footer
    /// itself is drawn last, centered horizontally and flush with the bottom of the canvas.
    /// </summary>
    protected override void DrawSketch(Graphics gr, Rectangle r)
    {
        float tableWidth;
        float tableHeight;
        SizeF footerSize = default(SizeF);
        Rectangle imageRect = r;
        if (ShowFooter)
        {
            footerSize = MeasureFooter(gr);
            imageRect.Height -= (int)footerSize.Height;
        }
        // Measure-only pass at the origin: nothing is drawn, but tableWidth is needed to center
        // the table before the real pass.
        DrawTable(gr, new PointF(0f, 0f), false, out tableWidth, out tableHeight);
        imageRect = MaximizeImage(imageRect.Width, imageRect.Height, _exampleImage);
        gr.DrawImage(_exampleImage, imageRect);
        Size imageHolder = CanvasSize;
        float tableLeft = (imageHolder.Width - tableWidth) / 2f;
        // The table starts at the image's bottom edge, but DrawTable shifts down one row height
        // before each row, so the first row lands one row below this point.
        int tableTop = imageRect.Bottom;
        DrawTable(gr, new PointF(tableLeft, tableTop), true, out tableWidth, out tableHeight);
        if (!ShowFooter) return;
        Size footerHolder = CanvasSize;
        float itX = (footerHolder.Width - footerSize.Width) / 2f;
        float itY = footerHolder.Height - footerSize.Height;
        DrawFooter(new Point((int)itX, (int)itY), gr);
    }

    /// <summary>
    /// Builds three rows of nine cells (header labels, the unit name repeated, derived values) and
    /// sizes every cell to the tallest row and the widest column plus 10. It returns the total size
    /// through the out parameters, and with draw false it stops after sizing.
    /// </summary>
    private void DrawTable(Graphics g, PointF target, bool draw, out float tableWidth, out float tableHeight)
    {
        string fontFamilyName;
        string measurementsTitle;
        Length imageWidth;
        Length plinthWidth;
        Length tableLength;
        Length plinthHeight;
        Length roofThickness;
        Length wallThickness;
        Length roofHeight;
        Length measurementsTableHeight;
        fontFamilyName = GetSketchFont(true).Name;
        Font measurementFont = new Font(fontFamilyName, 14f, FontStyle.Bold);
        measurementsTitle = Measurement<LengthType, Length>.ToString(SketchLengthType);
        string[][] measurementsArray = new string[3][];
        measurementsArray[0] = new string[] { StringTable.GetText2(109435), "الطول", "العرض", "الارتفاع", "سمك اللياسة", "مسافة السقف من سطح الارض", "الحوائط الداخلية", "الحوائط الخارجية", "اللواء" };
        measurementsArray[1] = new string[] { measurementsTitle, measurementsTitle, measurementsTitle, measurementsTitle, measurementsTitle, measurementsTitle, measurementsTitle, measurementsTitle, measurementsTitle };
        measurementsArray[2] = new string[9];
        Length plasterThickness = _housePlasterThickness;

        // Example: with the wide layout and a 14 m roof value, imageWidth is 14 / 7 = 2 m; with an
        // external wall thickness of 0.2 m and a roof height of 0.5 m, plinthWidth is 0.2 + 2 ×
        // 0.5 = 1.2 m. The other branch divides by 3 and uses 0.8 times the internal wall height
        // instead.
        if (_wideImageLayout)
        {
            imageWidth = new Length(LengthType.Meter, _houseRoof.Convert(LengthType.Meter) / 7.0);
            plinthWidth = new Length(LengthType.Meter, _externalWallThickness.Convert(LengthType.Meter) + 2.0 * _houseRoofHeight.Convert(LengthType.Meter));
        }
        else
        {
            imageWidth = new Length(LengthType.Meter, _houseRoof.Convert(LengthType.Meter) / 3.0);
            plinthWidth = new Length(LengthType.Meter, _externalWallThickness.Convert(LengthType.Meter) + 2.0 * (0.8 * _internalWallHeight.Convert(LengthType.Meter)));
        }

        tableLength = new Length(LengthType.Meter, _housePlasterThickness.Convert(LengthType.Meter) + _internalWallThickness.Convert(LengthType.Meter));
        // Example: a plaster thickness of 0.16 m gives plinthHeight 5 × 0.16 / 8 = 0.1 m and
        // roofThickness 1.1 × 0.16 = 0.176 m.
        plinthHeight = new Length(LengthType.Meter, 5.0 * _housePlasterThickness.Convert(LengthType.Meter) / 8.0);
        roofThickness = new Length(LengthType.Meter, 1.1 * _housePlasterThickness.Convert(LengthType.Meter));
        wallThickness = _externalWallThickness;
        // roofHeight feeds measurementsTableHeight, so it must be computed first; the table height
        // is twice it plus the external wall thickness.
        roofHeight = new Length(LengthType.Meter, _externalWallLength.Convert(LengthType.Meter) + _internalWallThickness.Convert(LengthType.Meter));
        measurementsTableHeight = new Length(LengthType.Meter, 2.0 * roofHeight.Convert(LengthType.Meter) + _externalWallThickness.Convert(LengthType.Meter));

        // double2Text expects meters, so every Length is converted to meters before being passed
        // in.
        Func<double, string> cnt = double2Text;
        measurementsArray[2][0] = cnt(plasterThickness.Convert(LengthType.Meter));
        measurementsArray[2][1] = cnt(imageWidth.Convert(LengthType.Meter));
        measurementsArray[2][2] = cnt(tableLength.Convert(LengthType.Meter));
        measurementsArray[2][3] = cnt(plinthHeight.Convert(LengthType.Meter));
        measurementsArray[2][4] = cnt(roofThickness.Convert(LengthType.Meter));
        measurementsArray[2][5] = cnt(wallThickness.Convert(LengthType.Meter));
        measurementsArray[2][6] = cnt(roofHeight.Convert(LengthType.Meter));
        measurementsArray[2][7] = cnt(measurementsTableHeight.Convert(LengthType.Meter));
        measurementsArray[2][8] = cnt(plinthWidth.Convert(LengthType.Meter));

        float maxLineHeight = measurementsArray.Max(x => GetRowHeight(x, g, measurementFont));
        float maxMeasurementsLength = measurementsArray.Max(x => GetColumnWidth(x, g, measurementFont));
        // Adds 10 units of padding to the widest cell; all nine columns share this one width, so
        // tableWidth is it times nine and tableHeight is the row height times three.
        maxMeasurementsLength += 10f;
        tableHeight = maxLineHeight * measurementsArray.Length;
        tableWidth = maxMeasurementsLength * measurementsArray[0].Length;

        if (!draw) return;
        SizeF widthHeight = new SizeF(maxMeasurementsLength, maxLineHeight);
        for (int i = 0; i < measurementsArray.Length; i++)
        {
            // Moves down before drawing, so row i is drawn at target plus (i + 1) row heights.
            target = PointF.Add(target, new SizeF(0f, maxLineHeight));
            for (int j = 0; j < measurementsArray[i].Length; j++)
            {
                RectangleF currentSegmentRect = new RectangleF(PointF.Add(target, new SizeF(maxMeasurementsLength * j, 0f)), widthHeight);
                GraphicsExtensions.DrawRectangleF(g, Pens.Black, currentSegmentRect);
                var textSize = g.MeasureString(measurementsArray[i][j], measurementFont);
                // Text is centered horizontally in its cell and top-aligned.
                var itX = currentSegmentRect.Left + (currentSegmentRect.Width - textSize.Width) / 2f;
                var itY = currentSegmentRect.Top;
                // The normalized text is written back into the array before drawing; the width
                // used for centering was measured on the text before this step.
                measurementsArray[i][j] = ReportFormatting.NormalizeDecimalSeparators(measurementsArray[i][j]);
                g.DrawString(measurementsArray[i][j], measurementFont, Brushes.Black, itX, itY);
            }
        }
    }

    /// <summary>
    /// Returns a rectangle at 90% of the bitmap's own pixel size, centered on the canvas width and
    /// 10 units from the top. Example: a 1000 × 600 image on a 1200-wide canvas gives 900 × 540 at
    /// left 150.
    /// </summary>
    private Rectangle MaximizeImage(double _itemWidth, double _itemHeight, Bitmap exampleImage)
    {
        Size imageSize = exampleImage.Size;
        int marginTop = 10;
        double newImageWidth = imageSize.Width * 0.9;
        double newImageHeight = imageSize.Height * 0.9;
        Size imageHolder = CanvasSize;
        double newImageLeft = (imageHolder.Width - newImageWidth) / 2.0;
        Rectangle finalRect = new Rectangle((int)newImageLeft, marginTop, (int)newImageWidth, (int)newImageHeight);
        return finalRect;
    }

    /// <summary>
    /// Converts a meter value into SketchLengthType, rounds it to NoOfDecimals and formats it with
    /// a format string taken from StringTable; for example, 1.2 m shown in centimeters becomes 120
    /// before formatting.
    /// </summary>
    private string double2Text(double number2Write)
    {
        double number2WriteCnt = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Meter, SketchLengthType, number2Write), NoOfDecimals);
        return number2WriteCnt.ToString(StringTable.GetText2(108522));
    }
}
