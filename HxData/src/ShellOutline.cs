using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Measurements;

/// <summary>
/// The side view that <see cref="VesselNozzleSketch"/> (measuring with <see cref="Dimension"/>)
/// and <see cref="ShellSketch"/> (measuring with <see cref="Measurement2"/>) both draw: a horizontal
/// shell with its plate pack, an end cover at each end, two supports below and the overall
/// dimensions. Lengths are given in inches; <see cref="Fit"/> picks the pixels per inch, and every
/// position after it is in pixels. <see cref="Draw"/> draws a whole sketch; the sketches hand in
/// their supports and nozzles, each converting its own lengths.
/// </summary>
internal sealed class ShellOutline
{
    /// <summary>Shell outside diameter, plate diameter, end-cover thicknesses (inches).</summary>
    public float Diameter, PlateDiameter, CoverLeft, CoverRight;

    /// <summary>Plate-pack length, the shell's projection beyond the pack at each end (inches).</summary>
    public float Pack, Projection;

    /// <summary>Support position from each shell end, support thickness, support height below the
    /// shell and the base plates' reach beyond a support (inches).</summary>
    public float LegOffset, LegThickness, SupportLength, BaseReach;

    /// <summary>The room kept for the nozzles around the shell (inches).</summary>
    public float NozzleLength;

    /// <summary>Pixels per inch, once fitted.</summary>
    public float PixelsPerInch { get; private set; }

    /// <summary>The shell body, in pixels.</summary>
    public RectangleF Shell { get; private set; }

    /// <summary>The plate pack's ends on the centre line, in pixels.</summary>
    public Point PackStart { get; private set; }
    public Point PackEnd { get; private set; }

    /// <summary>Shell length: the pack with its projections, and never so short that the two
    /// supports stand less than half a diameter apart.</summary>
    public float Length
    {
        get { return Math.Max(Pack + 2f * Projection, 2f * (LegOffset + LegThickness) + Diameter / 2f); }
    }

    private float Width { get { return CoverLeft + Length + CoverRight + 2f * NozzleLength; } }

    private float Height { get { return NozzleLength + Diameter + SupportLength + LegThickness + 3f; } }

    /// <summary>
    /// Chooses the scale so the sketch fits into area, no larger than the preferred pixels per
    /// inch (a preference of 0 or less fits only), and places the shell centred across the area.
    /// Returns the pixels per inch.
    /// </summary>
    private float Fit(Rectangle area, float preferredPixelsPerInch)
    {
        float fit = Math.Min(area.Width / Width, area.Height / Height);
        PixelsPerInch = preferredPixelsPerInch > 0 ? Math.Min(fit, preferredPixelsPerInch) : fit;
        float ppi = PixelsPerInch;
        float left = area.Left + (area.Width - Width * ppi) / 2f + (NozzleLength + CoverLeft) * ppi;
        float top = area.Top + (NozzleLength + 1f) * ppi;
        Shell = new RectangleF(left, top, Length * ppi, Diameter * ppi);
        float packStart = left + (Length - Pack) / 2f * ppi;
        int centre = (int)(top + Diameter * ppi / 2f);
        PackStart = new Point((int)packStart, centre);
        PackEnd = new Point((int)(packStart + Pack * ppi), centre);
        return ppi;
    }

    /// <summary>From the pack start leftwards to the left support's left edge (pixels).</summary>
    public float ToLeftEdgeOfLeftSupport
    {
        get { return PackStart.X - (Shell.Left + LegOffset * PixelsPerInch); }
    }

    /// <summary>From the pack end rightwards to the right support's left edge (pixels).</summary>
    public float ToLeftEdgeOfRightSupport
    {
        get { return Shell.Right - (LegOffset + LegThickness) * PixelsPerInch - PackEnd.X; }
    }

    /// <summary>From the centre line down to the top of the base plates (pixels): the supports
    /// bend into their plates half an inch above it.</summary>
    public float ToBase
    {
        get { return (Diameter / 2f + SupportLength - 0.5f) * PixelsPerInch; }
    }

    /// <summary>
    /// Draws a whole sketch into r: fits the outline to the area left above the table (of the
    /// given size; empty for none), at no more than zoomLevel pixels per inch for each pixel of
    /// the area's width per inch of half the plate diameter (a plate diameter of 0 fits only);
    /// hands the scale to setScale, for each family keeps its own in a static; then draws the
    /// shell, the supports (drawSupports, given the pack's two ends: the base plates first, as
    /// the legs open their ends into the bends), the eight nozzles and the dimensions, labelled
    /// to the given decimals. drawNozzle(i, upright) draws position i upwards from the origin,
    /// turned so it points out of its face; only the upright ones carry their flow label, so no
    /// label stands on its side. Returns where the table goes, centred under the sketch.
    /// </summary>
    public Point Draw(Graphics g, Rectangle r, SizeF table, float zoomLevel, Action<float> setScale, bool removable,
        Action<Point, Point> drawSupports, Action<int, bool> drawNozzle, int decimals)
    {
        Rectangle area = new Rectangle(r.X, r.Y, r.Width, r.Height - (int)table.Height);
        setScale(Fit(area, PlateDiameter > 0 ? zoomLevel * r.Width / (PlateDiameter / 2f) : 0f));
        DrawShell(g, removable);
        drawSupports(PackStart, PackEnd);
        Point[] places;
        float[] turns;
        NozzlePlaces(out places, out turns);
        for (int i = 0; i < places.Length; i++)
        {
            Matrix saved = g.Transform;
            g.TranslateTransform(places[i].X, places[i].Y);
            g.RotateTransform(turns[i]);
            drawNozzle(i, turns[i] == 0f);
            g.Transform = saved;
        }
        DrawDimensions(g, decimals);
        return new Point((int)(r.Left + (r.Width - table.Width) / 2f), (int)(r.Bottom - table.Height));
    }

    /// <summary>
    /// Draws a base plate under each support, reaching reach beyond it on both sides, with its
    /// top at top below the centre line (all in pixels). Returns the right plate's far end from
    /// pAfterPlates.
    /// </summary>
    public static float DrawBasePlates(Graphics g, Point p, Point pAfterPlates, float top, float reach, float thickness, float toLeftEdgeOfLeftSupport, float toLeftEdgeOfRightSupport)
    {
        Size plate = new Size((int)(2f * reach + thickness), (int)thickness);
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(p, new Size((int)(-toLeftEdgeOfLeftSupport - reach), (int)top)), plate));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(pAfterPlates, new Size((int)(toLeftEdgeOfRightSupport - reach), (int)top)), plate));
        return toLeftEdgeOfRightSupport + thickness + reach;
    }

    /// <summary>
    /// Draws each support straight down from where a saddle meets the shell (a quarter of the
    /// diameter below the centre line) to the base plate, in front of the shell (all in pixels).
    /// </summary>
    public static void DrawLegs(Graphics g, Point p, Point pAfterPlates, float diameter, float thickness, float toBase, float toLeftEdgeOfLeftSupport, float toLeftEdgeOfRightSupport)
    {
        int horn = (int)(diameter / 4f);
        Size leg = new Size((int)thickness, (int)(toBase - horn));
        foreach (Rectangle rect in new[]
        {
            new Rectangle(Point.Add(p, new Size((int)-toLeftEdgeOfLeftSupport, horn)), leg),
            new Rectangle(Point.Add(pAfterPlates, new Size((int)toLeftEdgeOfRightSupport, horn)), leg),
        })
        {
            g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(Pens.Black, rect);
        }
    }

    /// <summary>
    /// Draws the shell, the plate pack inside it (dashed) and the end covers, which stand out of
    /// the shell by the base reach; a removable pack shows its covers bolted (a dashed bolt line).
    /// </summary>
    private void DrawShell(Graphics g, bool removable)
    {
        float ppi = PixelsPerInch;
        RectangleF shell = Shell;
        g.FillRectangle(Brushes.White, shell);
        g.DrawRectangle(Pens.Black, shell.X, shell.Y, shell.Width, shell.Height);
        float plate = Math.Min(PlateDiameter, Diameter) * ppi;
        using (Pen dashed = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
        {
            if (Pack > 0)
            {
                g.DrawRectangle(dashed, PackStart.X, PackStart.Y - plate / 2f, PackEnd.X - PackStart.X, plate);
            }
            float reach = BaseReach * ppi;
            RectangleF leftCover = new RectangleF(shell.Left - CoverLeft * ppi, shell.Top - reach, CoverLeft * ppi, shell.Height + 2f * reach);
            RectangleF rightCover = new RectangleF(shell.Right, shell.Top - reach, CoverRight * ppi, shell.Height + 2f * reach);
            foreach (RectangleF cover in new[] { leftCover, rightCover })
            {
                g.FillRectangle(Brushes.White, cover);
                g.DrawRectangle(Pens.Black, cover.X, cover.Y, cover.Width, cover.Height);
                if (removable)
                {
                    float x = cover.Left + cover.Width / 2f;
                    g.DrawLine(dashed, x, cover.Top, x, cover.Bottom);
                }
            }
        }
        // The centre line.
        using (Pen centre = new Pen(Color.Black) { DashStyle = DashStyle.DashDot })
        {
            g.DrawLine(centre, shell.Left - (CoverLeft + 0.5f) * ppi, PackStart.Y, shell.Right + (CoverRight + 0.5f) * ppi, PackStart.Y);
        }
    }

    /// <summary>
    /// The points and turns (degrees clockwise from up) of the eight nozzle positions, in the order
    /// the sketches take their nozzles (positions 5, 6, 8, 7, 4, 3, 1, 2): 5 and 6 on the shell's
    /// top, 7 and 8 under it between the supports, 3 and 4 out of the right cover, 1 and 2 out of
    /// the left cover.
    /// </summary>
    private void NozzlePlaces(out Point[] places, out float[] turns)
    {
        RectangleF shell = Shell;
        float quarter = shell.Height / 4f;
        float leftFace = shell.Left - CoverLeft * PixelsPerInch;
        float rightFace = shell.Right + CoverRight * PixelsPerInch;
        places = new Point[]
        {
            new Point((int)(shell.Left + shell.Width / 4f), (int)shell.Top),
            new Point((int)(shell.Left + shell.Width * 3f / 4f), (int)shell.Top),
            new Point((int)(shell.Left + shell.Width * 2f / 3f), (int)shell.Bottom),
            new Point((int)(shell.Left + shell.Width / 3f), (int)shell.Bottom),
            new Point((int)rightFace, (int)(PackStart.Y + quarter)),
            new Point((int)rightFace, (int)(PackStart.Y - quarter)),
            new Point((int)leftFace, (int)(PackStart.Y - quarter)),
            new Point((int)leftFace, (int)(PackStart.Y + quarter)),
        };
        turns = new float[] { 0f, 0f, 180f, 180f, 90f, 90f, 270f, 270f };
    }

    /// <summary>
    /// Draws the overall length (covers included) below the base plates and the height from the
    /// base plates to the centre line right of the sketch, in the sketch unit to the given decimals.
    /// </summary>
    private void DrawDimensions(Graphics g, int decimals)
    {
        float ppi = PixelsPerInch;
        RectangleF shell = Shell;
        Func<float, string> format = inches => Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Inch, SketchRenderer.MeasurementUnit, inches), decimals)
            + " " + Measurement<LengthType, Length>.ToString(SketchRenderer.MeasurementUnit);
        float ground = PackStart.Y + ToBase + (0.5f + LegThickness) * ppi;
        float y = ground + 0.75f * ppi;
        float left = shell.Left - CoverLeft * ppi;
        float right = shell.Right + CoverRight * ppi;
        DrawDimensionLine(g, new PointF(left, y), new PointF(right, y), format(CoverLeft + Length + CoverRight));
        float x = right + 0.75f * ppi;
        DrawDimensionLine(g, new PointF(x, PackStart.Y), new PointF(x, ground), format((ground - PackStart.Y) / ppi));
    }

    private static void DrawDimensionLine(Graphics g, PointF a, PointF b, string text)
    {
        g.DrawLine(Pens.Black, a, b);
        bool across = a.Y == b.Y;
        SizeF tick = across ? new SizeF(0, 4) : new SizeF(4, 0);
        g.DrawLine(Pens.Black, PointF.Subtract(a, tick), PointF.Add(a, tick));
        g.DrawLine(Pens.Black, PointF.Subtract(b, tick), PointF.Add(b, tick));
        SketchBase.RenderLabelName(text, new Point((int)((a.X + b.X) / 2f), (int)((a.Y + b.Y) / 2f)), g);
    }
}
