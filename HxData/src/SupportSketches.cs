/*
 * Renders support sketches for a vessel with nozzles. SketchedSupport draws a scaled picture,
 * chosen by placement parity, with a three-row dimension table centred below it and an optional
 * footer at the bottom. The table is laid out in two passes. The first pass only measures, so that
 * its height can be taken off the space. The second pass draws it under the picture. Table values
 * are computed in inches and converted to the display unit by FormatLength, rounded to
 * NoOfDecimals. The two leg-support classes preset shell diameter, plate, leg and zoom values and
 * pass their drawing calls to VesselNozzleSketch.
 */
using System;
using System.Drawing;
using System.Linq;
using Sketch.Properties;

public class SketchedSupport : VesselNozzleSketch
{
    public SketchedSupport(Nozzle nozzle1, Nozzle nozzle2, Nozzle nozzle3, Nozzle nozzle4, Nozzle nozzle5, Nozzle nozzle6, Nozzle nozzle7, Nozzle nozzle8, Dimension length, int count, Dimension height, Dimension width, Dimension thickness, bool showDetails, int index, bool option, Dimension offset, Dimension spacing)
        : base(nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, length, count, height, width, thickness, false, showDetails, index, option, offset, spacing)
    {
    }

    protected override int NoOfDecimals
    {
        get
        {
            // One decimal when lengths display in inches and none for any other unit; FormatLength
            // rounds with this value.
            int decimals = 1;
            if (SketchBase.DisplayLengthType != Measurements.LengthType.Inch)
            {
                decimals = 0;
            }
            return decimals;
        }
    }

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        SizeF footerSize = default(SizeF);
        Rectangle bounds = r;
        float tableWidth, tableHeight;
        // With draw set to false, this call only fills tableWidth and tableHeight, so the space
        // the table needs is known before anything is drawn.
        DrawDimensionTable(g, new PointF(0f, 0f), false, out tableWidth, out tableHeight);
        if (SketchBase.ShowFooter)
        {
            footerSize = MeasureFooter(g);
            bounds.Height -= (int)footerSize.Height;
        }
        bounds.Height -= (int)tableHeight;
        bounds = GetImageBounds(bounds.Width, bounds.Width);
        // Even placement indices (0, 2, …) get the normal picture and odd ones (1, 3, …) get the
        // mirrored picture, both in the same rectangle.
        if (PlacementIndex % 2 == 0)
        {
            g.DrawImage(Resources.SupportSketch, bounds);
        }
        else
        {
            g.DrawImage(Resources.SupportSketchMirrored, bounds);
        }
        // Second pass: the table is centred horizontally on the sketch and starts at the picture's
        // bottom edge.
        float tableLeft = (SketchSize.Width - tableWidth) / 2f;
        float tableTop = bounds.Bottom;
        DrawDimensionTable(g, new PointF(tableLeft, tableTop), true, out tableWidth, out tableHeight);
        if (SketchBase.ShowFooter)
        {
            float footerLeft = (SketchSize.Width - footerSize.Width) / 2f;
            // The footer sits flush against the bottom of the sketch and is centred horizontally.
            float footerTop = SketchSize.Height - footerSize.Height;
            DrawFooter(new Point((int)footerLeft, (int)footerTop), g);
        }
    }

    private void DrawDimensionTable(Graphics canvas, PointF origin, bool draw, out float tableWidth, out float tableHeight)
    {
        string fontName = SketchBase.GetSketchFont(true).Name;
        Font font = new Font(fontName, 14f, FontStyle.Bold);
        // Three rows of five cells: header captions, the display unit name repeated in every
        // column, then the computed values.
        string[][] rows = new string[3][];
        rows[0] = new string[] { StringTable.GetText2(12520), StringTable.GetText2(94314), StringTable.GetText2(81960), StringTable.GetText2(10202), StringTable.GetText2(10219) };
        string unitName = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(SketchBase.DisplayLengthType);
        rows[1] = new string[] { unitName, unitName, unitName, unitName, unitName };
        rows[2] = new string[5];

        // All values are in inches. For 100 nozzles, overallLength = 0.228346457 × 100 + 2 + 4.724
        // ≈ 29.559, innerLength = 29.559 − 2 × 9.3307 + 4.724 ≈ 15.621, and centerOffset = 26.5 /
        // 2 + 8.307 = 21.557.
        double baseOffset = 8.307;
        double endAllowance = 2d;
        double flangeAllowance = 4.724;
        double pitch = 0.228346457;
        double overallLength = pitch * NozzleCount + endAllowance + flangeAllowance;
        double span = 26.5;
        double legOffset = 9.3307;
        double innerLength = overallLength - 2d * legOffset + flangeAllowance;
        double centerOffset = span / 2d + baseOffset;

        Func<double, string> format = FormatLength;
        rows[2][0] = format(legOffset);
        rows[2][1] = format(innerLength);
        rows[2][2] = format(centerOffset);
        rows[2][3] = format(span);
        rows[2][4] = format(overallLength);

        // Every cell shares the largest height and width measured over all rows, plus 10 units of
        // width padding, so the columns line up across rows.
        float cellHeight = rows.Max(row => MeasureCellHeight(row, canvas, font));
        float cellWidth = rows.Max(row => MeasureCellWidth(row, canvas, font));
        cellWidth += 10f;
        tableHeight = cellHeight * rows.Length;
        tableWidth = cellWidth * rows[0].Length;
        // The measuring pass stops here with only the out sizes set.
        if (!draw)
        {
            return;
        }

        SizeF cellSize = new SizeF(cellWidth, cellHeight);
        for (int row = 0; row < rows.Length; row++)
        {
            // The origin moves down before each row is drawn, so the first row starts one cell
            // height below the point passed in.
            origin = PointF.Add(origin, new SizeF(0f, cellHeight));
            for (int column = 0; column < rows[row].Length; column++)
            {
                RectangleF cell = new RectangleF(PointF.Add(origin, new SizeF(cellWidth * column, 0f)), cellSize);
                GraphicsExtensions.DrawRectangleF(canvas, Pens.Black, cell);
                SizeF textSize = canvas.MeasureString(rows[row][column], font);
                // The text is centred horizontally within its cell and aligned to the cell's top
                // edge.
                float textLeft = (cell.Width - textSize.Width) / 2f;
                canvas.DrawString(rows[row][column], font, Brushes.Black, cell.Left + textLeft, cell.Top);
            }
        }
    }

    private Rectangle GetImageBounds(double width, double height)
    {
        // The rectangle comes from the normal picture's size scaled by 2.3, centred horizontally
        // in SketchSize and placed 10 units from the top.
        Size imageSize = Resources.SupportSketch.Size;
        int top = 10;
        double scaledWidth = imageSize.Width * 2.3;
        double scaledHeight = imageSize.Height * 2.3;
        double left = (SketchSize.Width - scaledWidth) / 2d;
        return new Rectangle((int)left, top, (int)scaledWidth, (int)scaledHeight);
    }

    private string FormatLength(double inches)
    {
        // Converts from inches, then rounds; 21.557 in shows as 21.6 with inch display, or as 548
        // (from about 547.55) with millimetre display.
        double value = Math.Round(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Inch, SketchBase.DisplayLengthType, inches), NoOfDecimals);
        return value.ToString(StringTable.GetText2(108522));
    }
}

public class LegSupportSmall : VesselNozzleSketch
{
    public LegSupportSmall(Nozzle nozzle1, Nozzle nozzle2, Nozzle nozzle3, Nozzle nozzle4, Nozzle nozzle5, Nozzle nozzle6, Nozzle nozzle7, Nozzle nozzle8, Dimension length, int count, Dimension height, Dimension width, Dimension thickness, Dimension shellDiameter, bool showDetails, int index, bool option, Dimension offset, Dimension spacing)
        : base(nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, length, count, height, width, thickness, false, showDetails, index, option, offset, spacing)
    {
        // A null shell diameter falls back to 1180 mm.
        if (shellDiameter == null)
        {
            ShellDiameter = new Dimension(1180f, DimensionUnit.Millimeter);
        }
        else
        {
            ShellDiameter = shellDiameter;
        }
        // The remaining geometry is fixed, in inches, for every small leg support.
        ClosureWidth = new Dimension(0.75f, DimensionUnit.Inch);
        PlateOffset = new Dimension(31f, DimensionUnit.Inch);
        SupportWidth = new Dimension(2f, DimensionUnit.Inch);
        ProjectionLength = new Dimension(1.5f, DimensionUnit.Inch);
        LegOffset = new Dimension(14.25f, DimensionUnit.Inch);
        ZoomLevel = 0.212f;
    }

    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Delegates to the base drawing with the same arguments and returns its result.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}

public class LegSupportLarge : VesselNozzleSketch
{
    public LegSupportLarge(Nozzle nozzle1, Nozzle nozzle2, Nozzle nozzle3, Nozzle nozzle4, Nozzle nozzle5, Nozzle nozzle6, Nozzle nozzle7, Nozzle nozzle8, Dimension length, int count, Dimension height, Dimension width, Dimension thickness, Dimension shellDiameter, bool showDetails, int index, bool option, Dimension offset, Dimension spacing)
        : base(nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, length, count, height, width, thickness, false, showDetails, index, option, offset, spacing)
    {
        // A null shell diameter falls back to 368 mm.
        if (shellDiameter == null)
        {
            ShellDiameter = new Dimension(368f, DimensionUnit.Millimeter);
        }
        else
        {
            ShellDiameter = shellDiameter;
        }
        ClosureWidth = new Dimension(0.25f, DimensionUnit.Inch);
        PlateOffset = new Dimension(18f, DimensionUnit.Inch);
        SupportWidth = new Dimension(1f, DimensionUnit.Inch);
        ProjectionLength = new Dimension(1f, DimensionUnit.Inch);
        // LegOffset is given in millimetres while its neighbours use inches; each Dimension
        // carries its own unit.
        LegOffset = new Dimension(108f, DimensionUnit.Millimeter);
        ZoomLevel = 0.212f;
    }

    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Delegates leg drawing to the base with the same arguments.
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
