/*
 * Extension methods that return a rectangle's four corner points. The right and bottom corners use
 * Right and Bottom, which are X + Width and Y + Height.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal static class RectangleCornerExtensions
{
	
	public static Point TopLeft(this Rectangle a)
	{
		return new Point(a.Left, a.Top);
	}

	
	public static Point TopRight(this Rectangle a)
	{
		return new Point(a.Right, a.Top);
	}

	
	public static Point BottomLeft(this Rectangle a)
	{
		return new Point(a.Left, a.Bottom);
	}

	
	public static Point BottomRight(this Rectangle a)
	{
		return new Point(a.Right, a.Bottom);
	}
}
