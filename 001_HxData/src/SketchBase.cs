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
    public static ComponentMode xmr = ComponentMode.Imperial;

    /// <summary>
    /// Whether the sketches draw their footer.
    /// </summary>
    public static bool soh;

    public static ComponentMode Mode { get { return xmr; } }
    public static ComponentMode CurrentMode { get { return xmr; } }
    public static ComponentMode PrintMode { get { return xmr; } }
    public static ComponentMode ModelExportMode { get { return xmr; } }

    public static bool ShowFooter { get { return soh; } }
    public static bool ShowParameters { get { return soh; } }
    public static bool ShowDescription { get { return soh; } }

    /// <summary>
    /// The length unit the labels are given in: the renderer's measurement unit.
    /// </summary>
    public static LengthType sog
    {
        get { return MeasurementUnit; }
        set { MeasurementUnit = value; }
    }

    public static LengthType SketchLengthType { get { return sog; } }
    protected static LengthType _units { get { return sog; } }
    public static LengthType Units { get { return sog; } }
    public static LengthType DisplayUnit { get { return sog; } }
    public static LengthType DisplayLengthType { get { return sog; } }

    /// <summary>
    /// The area the sketch was last rendered into.
    /// </summary>
    protected Size xmq { get { return SketchSize; } }
    protected Size CanvasSize { get { return SketchSize; } }

    #region Labels and fonts

    public static void soo(string text, Point pt, Graphics g) { DrawLabel(text, pt, g); }
    public static void PrintString(string text, Point pt, Graphics g) { DrawLabel(text, pt, g); }

    public static void RenderLabelName(string text, Point pt, Graphics g, bool fillBackground = true)
    {
        DrawBorderedLabel(text, pt, g, fillBackground);
    }

    public static void DrawText(string text, Point pt, Graphics g, bool fillBackground, bool useAlternateFont)
    {
        DrawCenteredLabel(text, pt, g, fillBackground, useAlternateFont);
    }

    public static Font soo() { return GetDefaultFont(); }
    public static Font GetFont() { return GetDefaultFont(); }
    public static Font GetDefaultFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }
    public static Font GetLabelFont() { return GetDefaultFont(); }
    public static Font GetSketchFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }
    public static Font GetSelectedFont(bool useAlternateFont) { return ResolveFont(useAlternateFont); }

    public static Font soo(bool useAlternateFont) { return ResolveFont(useAlternateFont); }

    protected float soo(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float sop(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }
    protected float GetColumnWidth(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float GetRowHeight(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }
    protected float MaxStringWidth(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float MaxStringHeight(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }
    protected float MeasureCellWidth(string[] rows, Graphics g, Font font) { return MeasureMaxWidth(rows, g, font); }
    protected float MeasureCellHeight(string[] rows, Graphics g, Font font) { return MeasureMaxHeight(rows, g, font); }

    #endregion

    #region Footer

    /// <summary>
    /// The footer has no text of its own in this program, so it takes no room and draws nothing;
    /// the sketches reserve and place it only while <see cref="soh"/> is set.
    /// </summary>
    protected SizeF MeasureFooter(Graphics g) { return SizeF.Empty; }

    protected void DrawFooter(Point pt, Graphics g) { }

    protected SizeF sov(Graphics g) { return MeasureFooter(g); }

    protected void sov(Point pt, Graphics g) { DrawFooter(pt, g); }

    protected SizeF DrawExpressions(Graphics g) { return MeasureFooter(g); }

    protected void DrawExpressions(Point pt, Graphics g) { DrawFooter(pt, g); }

    #endregion
}
