using System.Drawing;

/// <summary>
/// The bolt and nut marker of the <see cref="Measurement2"/> sketches: their twin of
/// <see cref="Marker"/>, which draws it. The size is handed on in inches and drawn at the
/// <see cref="Measurement2"/> scale. The painters call each drawing by several names.
/// </summary>
public class Glyph
{
    private delegate void Drawing(Marker marker);

    private readonly Measurement2 size;

    private readonly Marker marker;

    public Glyph(Measurement2 size)
    {
        this.size = size;
        marker = new Marker(new Dimension(size.ToDisplayValue(), DimensionUnit.Inch));
    }

    public Glyph(float value, DimensionUnit unit)
        : this(new Measurement2(value, unit))
    {
    }

    public Measurement2 Size { get { return size; } }
    public Measurement2 Diameter { get { return size; } }

    /// <summary>
    /// The width of the clamp drawn around the bolt (the marker's scaled size).
    /// </summary>
    public Measurement2 Clearance
    {
        get { return new Measurement2(marker.Scaled.ToInches(), DimensionUnit.Inch); }
    }

    private void AtScale(Drawing drawing)
    {
        float scale = Dimension.PixelsPerInch;
        Dimension.PixelsPerInch = Measurement2.UnitScale;
        try
        {
            drawing(marker);
        }
        finally
        {
            Dimension.PixelsPerInch = scale;
        }
    }

    /// <summary>
    /// The nut: a white disc with the hexagon on it.
    /// </summary>
    public void DrawCircle(Point p, Graphics g) { AtScale(m => m.DrawCircle(p, g)); }
    public void DrawTurned(Point p, Graphics g) { AtScale(m => m.DrawCircle(p, g)); }

    public void DrawSlider(bool withHead, Point p, Graphics g) { AtScale(m => m.DrawSlider(withHead, p, g)); }
    public void DrawTurned(bool withHead, Point p, Graphics g) { AtScale(m => m.DrawSlider(withHead, p, g)); }

    public void DrawFrame(bool withHead, Point p, Graphics g) { AtScale(m => m.DrawFrame(withHead, p, g)); }
    public void Draw(bool withHead, Point p, Graphics g) { AtScale(m => m.DrawFrame(withHead, p, g)); }

    public void Draw(Point p, Graphics g) { AtScale(m => m.DrawArrow(p, g)); }
    public void DrawCentered(Point p, Graphics g) { AtScale(m => m.DrawArrow(p, g)); }
    public void DrawArrow(Point p, Graphics g) { AtScale(m => m.DrawArrow(p, g)); }

    public void DrawDot(Point p, Graphics g) { AtScale(m => m.DrawDot(p, g)); }

    public void DrawTab(Point p, Graphics g) { AtScale(m => m.DrawTab(p, g)); }
}
