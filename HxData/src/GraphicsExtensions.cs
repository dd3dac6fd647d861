/*
 * Adds RectangleF drawing and corner lookups to System.Drawing. Corners are found by offsetting
 * Location, with y growing downward, so a rectangle at (10,20) sized 30×40 gives TopRight (40,20)
 * and BottomRight (40,60).
 */
using System.Drawing;

public static class GraphicsExtensions
{
    public static void DrawRectangle( this Graphics graphics, Pen pen, RectangleF rect )
    {
        graphics.DrawRectangle( pen, rect.X, rect.Y, rect.Width, rect.Height );
    }

    /// <summary>
    /// Plain static form of the extension above, callable without extension syntax.
    /// </summary>
    public static void DrawRectangleF( Graphics graphics, Pen pen, RectangleF rect )
    {
        DrawRectangle( graphics, pen, rect );
    }

    public static PointF TopLeft( this RectangleF rect )
    {
        return rect.Location;
    }

    public static PointF TopRight( this RectangleF rect )
    {
        return PointF.Add( rect.Location, new SizeF( rect.Width, 0 ) );
    }

    public static PointF BottomLeft( this RectangleF rect )
    {
        return PointF.Add( rect.Location, new SizeF( 0, rect.Height ) );
    }

    public static PointF BottomRight( this RectangleF rect )
    {
        return PointF.Add( rect.Location, new SizeF( rect.Width, rect.Height ) );
    }
}
