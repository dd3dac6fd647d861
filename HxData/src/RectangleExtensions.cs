/// <summary><see cref="System.Drawing.RectangleF"/>拡張メソッド</summary>
public static class RectangleExtensions
{
    /// <summary>
    /// Draw a rectangle on the drawing surface.
    /// </summary>
    /// <param name="graphics">Drawing surface</param>
    /// <param name="pen">Pen to be used in the drawing</param>
    /// <param name="rectangle">Rectangle to draw</param>
    public static void DrawRectangleF(
        this System.Drawing.Graphics graphics,
        System.Drawing.Pen pen,
        System.Drawing.RectangleF rectangle)
    {
        // The float overload of Graphics.DrawRectangle keeps fractional coordinates instead of
        // rounding them to a Rectangle.
        graphics.DrawRectangle(
            pen,
            rectangle.X, rectangle.Y,
            rectangle.Width, rectangle.Height);
    }

    /// <summary>
    /// Return the upper left coordinate of the <see cref="System.Drawing.RectangleF"/>.
    /// </summary>
    /// <param name="rectangle">Rectangle</param>
    public static System.Drawing.PointF TopLeft(this System.Drawing.RectangleF rectangle)
    {
        return rectangle.Location;
    }

    /// <summary>
    /// Return the top right coordinate of the rectangle.
    /// </summary>
    /// <param name="rectangle">Rectangle</param>
    public static System.Drawing.PointF TopRight(this System.Drawing.RectangleF rectangle)
    {
        // Each corner is Location plus Width, Height or both. For X 10, Y 20, Width 30 and Height
        // 5 this corner is (40, 20).
        return System.Drawing.PointF.Add(
            rectangle.Location,
            new System.Drawing.SizeF(rectangle.Width, 0));
    }

    /// <summary>
    /// Return the lower left coordinate of the rectangle.
    /// </summary>
    /// <param name="rectangle">Rectangle</param>
    public static System.Drawing.PointF BottomLeft(this System.Drawing.RectangleF rectangle)
    {
        // With the same rectangle this corner is (10, 25).
        return System.Drawing.PointF.Add(
            rectangle.Location,
            new System.Drawing.SizeF(0, rectangle.Height));
    }

    /// <summary>
    /// Return the lower right coordinate of the rectangle.
    /// </summary>
    /// <param name="rectangle">Rectangle</param>
    public static System.Drawing.PointF BottomRight(this System.Drawing.RectangleF rectangle)
    {
        // This gives (40, 25). A negative Width or Height puts the corner left of or above
        // Location.
        return System.Drawing.PointF.Add(
            rectangle.Location,
            new System.Drawing.SizeF(rectangle.Width, rectangle.Height));
    }
}

/// <summary>
/// Measurement with an anchor, inherits <see cref="Measurement2"/>.
/// </summary>
internal sealed class AnchoredPoint
    : Measurement2
{
    /// <summary>
    /// The first constructor copies Magnitude and UnitKind from the given measurement without
    /// keeping a reference to it. Anchor can still be changed after construction.
    /// </summary>
    private AnchorKind enumvalZorder;

    /// <summary>コンストラクタ</summary>
    /// <param name="bvalZorder">Anchor</param>
    /// <param name="aoando">Measurement</param>
    public AnchoredPoint(AnchorKind bvalZorder, Measurement2 aoando)
    : this(bvalZorder, aoando.Magnitude, aoando.UnitKind)
    { }

    /// <summary>コンストラクタ</summary>
    /// <param name="bavalZorder">Anchor</param>
    /// <param name="aflMagnitude">Magnitude</param>
    /// <param name="aenumUnit">Unit</param>
    public AnchoredPoint(AnchorKind bavalZorder, float aflMagnitude, DimensionUnit aenumUnit)
        : base(aflMagnitude, aenumUnit)
    { this.enumvalZorder = bavalZorder; }

    #region * アクセサ *
    /// <summary>Gets or sets the anchor.</summary>
    public AnchorKind Anchor
    { get { return enumvalZorder; } set { enumvalZorder = value; } }
    #endregion
}
