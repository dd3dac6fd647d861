using System.Drawing;
using Measurements;

/// <summary>
/// Base of the sketches that measure with <see cref="Dimension"/>. It is a
/// <see cref="SketchRenderer"/>, and names the renderer's shared settings and draw helpers the
/// way these sketches call them. Like the renderer's, its settings are static and shared by
/// every sketch.
/// </summary>
public abstract class SketchBase : SketchRenderer
{
    /// <summary>
    /// The unit mode the sketches are drawn in; the output report sets it.
    /// </summary>
    public static ComponentMode Mode = ComponentMode.Imperial;

    /// <summary>
    /// Whether the sketches draw their footer (the summary boxes of <see cref="FooterBoxes"/>).
    /// </summary>
    public static bool ShowFooter;

    public static ComponentMode CurrentMode { get { return Mode; } }
    public static ComponentMode PrintMode { get { return Mode; } }
    public static ComponentMode ModelExportMode { get { return Mode; } }

    public static bool ShowParameters { get { return ShowFooter; } }
    public static bool ShowDescription { get { return ShowFooter; } }

    /// <summary>
    /// The length unit the labels are given in: the renderer's measurement unit.
    /// </summary>
    public static LengthType Units
    {
        get { return MeasurementUnit; }
        set { MeasurementUnit = value; }
    }

    public static LengthType SketchLengthType { get { return Units; } }
    protected static LengthType _units { get { return Units; } }
    public static LengthType DisplayUnit { get { return Units; } }
    public static LengthType DisplayLengthType { get { return Units; } }

    /// <summary>
    /// The area the sketch was last rendered into.
    /// </summary>
    protected Size CanvasSize { get { return SketchSize; } }

    #region Labels and fonts

    public static void PrintString(string text, Point pt, Graphics g) { DrawLabel(text, pt, g); }

    public static void RenderLabelName(string text, Point pt, Graphics g, bool fillBackground = true)
    {
        DrawBorderedLabel(text, pt, g, fillBackground);
    }

    public static void DrawText(string text, Point pt, Graphics g, bool fillBackground, bool useAlternateFont)
    {
        DrawCenteredLabel(text, pt, g, fillBackground, useAlternateFont);
    }

    public static void DrawText(string text, Point pt, Graphics g) { DrawLabel(text, pt, g); }

    public static Font GetFont() { return GetDefaultFont(); }
    public static Font GetFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }
    public static Font GetDefaultFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }
    public static Font GetLabelFont() { return GetDefaultFont(); }
    public static Font GetSketchFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }
    public static Font GetSelectedFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }

    protected float GetColumnWidth(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float GetRowHeight(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }
    protected float MaxStringWidth(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float MaxStringHeight(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }
    protected float MeasureCellWidth(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float MeasureCellHeight(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }

    #endregion

    #region Footer

    /// <summary>
    /// The boxes of lines the footer shows side by side; a sketch with a settings page gives its
    /// four summary boxes (see <see cref="ComponentBase{T}"/>). None by default.
    /// </summary>
    protected virtual string[][] FooterBoxes()
    {
        return new string[0][];
    }

    /// <summary>
    /// Every box gets the widest line plus 10 and the longest box's height; boxes stand 10 apart,
    /// as the <see cref="Measurement2"/> sketches' table does. No lines at all take no room.
    /// </summary>
    protected SizeF MeasureFooter(Graphics g)
    {
        string[][] boxes = FooterBoxes();
        Font font = new Font(ResolveFont(true).Name, 14f, FontStyle.Bold);
        float lineWidth = 0, lineHeight = 0;
        int lines = 0;
        foreach (string[] box in boxes)
        {
            foreach (string line in box)
            {
                SizeF size = g.MeasureString(line, font);
                lineWidth = System.Math.Max(lineWidth, size.Width);
                lineHeight = System.Math.Max(lineHeight, size.Height);
            }
            lines = System.Math.Max(lines, box.Length);
        }
        if (lines == 0)
        {
            return SizeF.Empty;
        }
        return new SizeF((lineWidth + 10) * boxes.Length + 10 * (boxes.Length - 1), lineHeight * lines);
    }

    protected void DrawFooter(Point pt, Graphics g)
    {
        string[][] boxes = FooterBoxes();
        SizeF total = MeasureFooter(g);
        if (total.IsEmpty)
        {
            return;
        }
        Font font = new Font(ResolveFont(true).Name, 14f, FontStyle.Bold);
        int lines = 0;
        foreach (string[] box in boxes)
        {
            lines = System.Math.Max(lines, box.Length);
        }
        float boxWidth = (total.Width - 10 * (boxes.Length - 1)) / boxes.Length;
        float lineHeight = total.Height / lines;
        Rectangle rect = new Rectangle(pt, new Size((int)boxWidth, (int)total.Height));
        foreach (string[] box in boxes)
        {
            g.DrawRectangle(Pens.Black, rect);
            for (int j = 0; j < box.Length; j++)
            {
                g.DrawString(box[j], font, Brushes.Black, PointF.Add(rect.Location, new SizeF(0, lineHeight * j)));
            }
            rect.Offset((int)boxWidth + 10, 0);
        }
    }

    protected SizeF MeasureDescription(Graphics g) { return MeasureFooter(g); }

    protected void DrawDescription(Point pt, Graphics g) { DrawFooter(pt, g); }

    protected SizeF DrawExpressions(Graphics g) { return MeasureFooter(g); }

    protected void DrawExpressions(Point pt, Graphics g) { DrawFooter(pt, g); }

    #endregion
}
