using System.Drawing;

/// <summary>
/// This class draws symbols of limited use.
/// </summary>
internal sealed class SymbolPainter
{
  /// <summary>
  /// Creates an instance of the class
  /// </summary>
  public SymbolPainter()
  {
  }

  #region Methods
  /// <summary>
  /// Draws the left-facing symbol next to the specified point.
  /// </summary>
  /// <param name="pointSizeMetaData">The size of the symbol to draw</param>
  /// <param name="drawingLocation">The location to draw it</param>
  /// <param name="g">The GDI+ Drawing surface</param>
  public void DrawLeftSymbol(Dimension pointSizeMetaData, Point drawingLocation, Graphics g)
  {
    float size = pointSizeMetaData.Scale();

    // Shifts the centre half a symbol left, truncated to whole pixels, so the symbol sits beside
    // the point, not on it.
    drawingLocation = Point.Subtract(drawingLocation, new Size((int)(size / 2f), 0));
    // GDI+ measures angles clockwise with y pointing down, so 90 for 180 degrees draws the left
    // half circle from bottom through left to top.
    g.DrawArc(Pens.Black, new RectangleF(PointF.Subtract(drawingLocation, new SizeF(size / 2f, size / 2f)), new SizeF(size, size)), 90, 180);
    // Inner circle of half the outer diameter, on the same centre.
    g.DrawEllipse(Pens.Black, new RectangleF(PointF.Subtract(drawingLocation, new SizeF(size / 4f, size / 4f)), new SizeF(size / 2f, size / 2f)));
    // The top and bottom lines run right by half the size, which brings them back to about the
    // original point's x. A size of 20 shifts by 10 and extends 10.
    g.DrawLine(Pens.Black, PointF.Subtract(drawingLocation, new SizeF(0, size / 2f)), PointF.Add(drawingLocation, new SizeF(size / 2f, -(size / 2f))));
    g.DrawLine(Pens.Black, PointF.Subtract(drawingLocation, new SizeF(0, -(size / 2f))),
      PointF.Add(drawingLocation, new SizeF(size / 2f, size / 2f)));
  }

  /// <summary>
  /// Draws the right-facing symbol next to the specified point.
  /// </summary>
  /// <param name="pointSizeMetaData">The size of the symbol to draw</param>
  /// <param name="drawingLocation">The location to draw it</param>
  /// <param name="g">The GDI+ Drawing surface</param>
  public void DrawRightSymbol(Dimension pointSizeMetaData, Point drawingLocation, Graphics g)
  {
    float size = pointSizeMetaData.Scale();

    // Mirror of the left symbol: shifted half a symbol right.
    drawingLocation = Point.Add(drawingLocation, new Size((int)(size / 2f), 0));
    // -90 for 180 degrees draws the right half, from top through right to bottom.
    g.DrawArc(Pens.Black, new RectangleF(PointF.Subtract(drawingLocation, new SizeF(size / 2f, size / 2f)), new SizeF(size, size)), -90, 180);
    g.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(drawingLocation, new SizeF(-(size / 4f), -(size / 4f))), new SizeF(size / 2f, size / 2f)));
    // The lines run left, back toward the original point.
    g.DrawLine(Pens.Black, PointF.Add(drawingLocation, new SizeF(-(size / 2f), size / 2f)), PointF.Add(drawingLocation, new SizeF(0, size / 2f)));
    g.DrawLine(Pens.Black, PointF.Add(drawingLocation, new SizeF(0, -(size / 2f))),
      PointF.Add(drawingLocation, new SizeF(-(size / 2f), -(size / 2f))));
  }
  #endregion
}
