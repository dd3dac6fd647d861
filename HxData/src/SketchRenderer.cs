using System;
using System.Drawing;
using System.Linq;
using HxData.Model;

/// <summary>
/// Base for sketch drawers. Unit, production location and style are static, so every renderer
/// shares them.
/// </summary>
public abstract class SketchRenderer
{
    #region Fields

    protected const float DefaultPadding = 10f;

    /// <summary>
    /// This value translates into a physical line thickness.When a decimal is applied 
    /// to an efficiency factor (like every design line in the app), this translates into
    /// graphical lines that look homogenous in thickness, no matter the viewing scale, 
    /// or the size of the texture one renders out to.
    /// </summary>
    public const float DrawScale = 0.0075f;

    /// <summary>
    /// The font looked up among the installed families for the alternate drawing font.
    /// </summary>
    private const string FONT_ONE = "Arial Unicode MS";

    /// <summary>
    /// The backup font to be used, when the env. does not support FONT_ONE.
    /// </summary>
    private const string FONT_TWO = "Arial";

    /// <summary>
    /// The regular font that is used when drawing measurement texts.
    /// </summary>
    private static Font _regularFont;

    /// <summary>
    /// The alternate font, Arial Unicode MS when the environment provides it.
    /// </summary>
    private static Font _alternateFont;

    #endregion

    protected abstract void DrawSketch(Graphics g, Rectangle r);

    protected virtual int NoOfDecimals
    {
        get
        {
            // Inch labels show whole numbers and every other unit shows two decimals.
            switch (MeasurementUnit)
            {
                case Measurements.LengthType.Inch:
                    return 0;
                default:
                    return 2;
            }
        }
    }

    #region Static Fields

    /// <summary>
    /// Static and shared by all renderers. Changing it affects every sketch drawn afterwards.
    /// </summary>
    public static Measurements.LengthType MeasurementUnit = Measurements.LengthType.Inch;

    public static bool IsDrawingSuspended = false;

    private static HxData.Model.ProductionLocations _productionLocation;

    private static Alignment _sketchStyle;

#endregion

    #region Properties

    public static HxData.Model.ProductionLocations ProdLocation
    {
        get { return SketchRenderer._productionLocation; }
        set { SketchRenderer._productionLocation = value; }
    }

    public static Alignment SketchStyle
    {
        get { return SketchRenderer._sketchStyle; }
        set { SketchRenderer._sketchStyle = value; }
    }

    /// <summary>
    /// The canvas size of the current texture.
    /// </summary>
    protected internal Size SketchSize { get; private set; }

    #endregion

    #region Methods

    public static void RenderSketch(SketchRenderer gnx, Graphics g, Rectangle area)
    {
        /*We set some padding around here, to allow for the border of
         * the split container, as well as a small padding between all
         * graphical components. Specially the DXF control needed that.*/

        area.Inflate(-3, -3);
        // The sketches centre their pieces on SketchSize, so it is the area being drawn.
        gnx.SketchSize = area.Size;
        gnx.DrawSketch(g, area);
    }

    #region Static draw helper methods.

    public static void DrawLabel(string text, Point pt, Graphics g)
    {
        DrawBorderedLabel(text, pt, g, true);
    }

    public static void DrawBorderedLabel(string text, Point pt, Graphics g,
       bool fillBackground)
    {
        DrawCenteredLabel(text, pt, g, fillBackground, false);
    }

    public static void DrawCenteredLabel(string text, Point pt, Graphics g,
        bool fillBackground, bool useAlternateFont)
    {
        Font crtFont = ResolveFont(useAlternateFont);

        PointF actualDrawingPoint = pt;
        SizeF size = g.MeasureString(text, crtFont);

        // Centres the box on pt: a 40x16 text at (100,50) gives a box starting at (80,42).
        RectangleF background = new RectangleF(PointF.Subtract(actualDrawingPoint, new SizeF(size.Width / 2, size.Height / 2)), g.MeasureString(text, crtFont));
        
        if (fillBackground)
            g.FillRectangle(Brushes.White, background);

        // Normalising happens after measuring, so the box is sized from the text as passed in.
        text = NumberFormatter.NormalizeNumbers(text);

        // Drawing into a rectangle lets GDI+ wrap or clip text that does not fit the box.
        g.DrawString(text, crtFont, Brushes.Black, background);
    }

    /// <summary>
    /// Retrieves the inch/mm drawing font
    /// </summary>
    public static Font GetDefaultFont()
    {
        return ResolveFont(false);
    }

    /// <summary>
    /// Both fonts are created once, on the first call, and reused. Callers share these instances
    /// and must not dispose them.
    /// </summary>
    public static Font ResolveFont(bool useAlternateFont)
    {
        if (_regularFont == null)
        {
            string fontName = "Arial";
            foreach (FontFamily family in System.Drawing.FontFamily.Families)
            {
                // The alternate font falls back to Arial when Arial Unicode MS is not installed;
                // the regular font is always Arial.
                if (String.Equals(family.Name, "Arial Unicode MS",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    fontName = family.Name;
                    break;
                }
            }

            float size = 12;
            _regularFont = new Font("Arial", size, FontStyle.Bold);
            _alternateFont = new Font(fontName, size, FontStyle.Bold);
        }

        return useAlternateFont ? _alternateFont : _regularFont;
    }

    protected float MeasureMaxHeight(string[] rows, Graphics gfx, Font font)
    {
        SizeF[] all = new SizeF[rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            all[i] = gfx.MeasureString(rows[i], font);
        }
        // Max throws InvalidOperationException when rows is empty.
        return all.Max(x => x.Height);
    }

    protected float MeasureMaxWidth(string[] rows, Graphics gfx, Font font)
    {
        SizeF[] all = new SizeF[rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            all[i] = gfx.MeasureString(rows[i], font);
        }
        return all.Max(x => x.Width);
    }

    #endregion

    #endregion

}
