/*
 * Draws parts of a diagram onto a GDI+ Graphics surface: a body outline with an optional back post
 * and rear guide, a pointer shape, end connectors, and a connector whose end caps depend on the
 * frame style. Every position is computed in pixels from the shared layout, Parameters and
 * arrangement values, converted from Dimensions via Pixels(), Dimension.ToPixels or
 * Dimension.ScaleToPixels, and offset from origin points the caller passes in. Shapes are filled
 * white and then outlined in black, so later shapes hide what lies beneath them and the order of
 * draw calls decides what stays visible. Markers sized from the bolt geometry's base draw the
 * small frames, sliders, arrows and circles.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
	protected void DrawBodyOutline(Dimension gap, Point origin, Point barOrigin, Graphics graphics)
	{
		// Body length is baseLength's value minus 2, taken as millimetres; a base of 40 gives 38
		// mm.
		Dimension bodyLength = new Dimension(baseLength.Value() - 2f, DimensionUnit.Millimetres);
		Pen dashedPen = new Pen(Brushes.Black);
		// With a width-1 pen the custom pattern gives 10 px dashes and 10 px gaps, because GDI+
		// scales dash lengths by pen width.
		dashedPen.DashStyle = DashStyle.Custom;
		dashedPen.DashPattern = new float[] { 10f, 10f };

		if (layout.DrawBackPost)
		{
			// The bar starts at barOrigin, as long as the body and DefaultOffset tall.
			Rectangle bar = new Rectangle(barOrigin, new Size((int)bodyLength.Pixels(), (int)Parameters.DefaultOffset.Pixels()));
			graphics.FillRectangle(Brushes.White, bar);
			graphics.DrawRectangle(Pens.Black, bar);
			// The post sits Thickness right of origin and DefaultOffset below it. Its width is 85%
			// of (body − 3·Thickness − gap); with body 100 px, Thickness 10 and gap 20 that is
			// (100 − 30 − 20)·0.85 = 42.5, truncated to 42. Its height is ClearanceGap less half
			// the secondary label's nominal size.
			Rectangle post = new Rectangle(Point.Add(origin, new Size((int)layout.Thickness.Pixels(), (int)Parameters.DefaultOffset.Pixels())), new Size((int)((bodyLength.Pixels() - 3f * layout.Thickness.Pixels() - gap.Pixels()) * 0.85), (int)(layout.ClearanceGap.Pixels() - SelectSecondaryLabel(false).NominalSize.Pixels() / 2f)));
			graphics.FillRectangle(Brushes.White, post);
			graphics.DrawRectangle(Pens.Black, post);
			// Horizontal line at DefaultOffset + ClearanceGap/2 − 0.45 mm below origin. It runs
			// from x = Thickness to 0.86 of (Thickness + body − 3·Thickness − gap).
			graphics.DrawLine(Pens.Black, Point.Add(origin, new Size((int)layout.Thickness.Pixels(), (int)(Parameters.DefaultOffset.Pixels() + layout.ClearanceGap.Pixels() / 2f - Dimension.ToPixels(0.45f)))), Point.Add(origin, new Size((int)((layout.Thickness.Pixels() + bodyLength.Pixels() - 3f * layout.Thickness.Pixels() - gap.Pixels()) * 0.86), (int)(Parameters.DefaultOffset.Pixels() + layout.ClearanceGap.Pixels() / 2f - Dimension.ToPixels(0.45f)))));
		}

		if (layout.HasRearGuide)
		{
			// Guide box spans Thickness/2 left of origin to 1.5·Thickness right of it, and 2.5 mm
			// above to 2.5 mm below, so it is vertically centred on origin.
			Rectangle guide = new Rectangle(Point.Subtract(origin, new Size((int)(layout.Thickness.Pixels() / 2f), (int)Dimension.ToPixels(2.5f))), new Size((int)(2f * layout.Thickness.Pixels()), (int)Dimension.ToPixels(5f)));
			graphics.FillRectangle(Brushes.White, guide);
			graphics.DrawRectangle(Pens.Black, guide);
			Marker arrow = new Marker(new Dimension(layout.BoltGeometry.Base.Value() * 0.85f, DimensionUnit.Millimetres));
			// Subtracting a negative width moves the arrow Thickness/2 right of origin while
			// moving it 1 mm up.
			arrow.DrawArrow(Point.Subtract(origin, new Size(-(int)(layout.Thickness.Pixels() / 2f), (int)Dimension.ToPixels(1f))), graphics);
			// Dashed ellipse is Thickness wide and 2 mm tall, with its top 2 mm above origin, so
			// its bottom edge rests on origin's row.
			graphics.DrawEllipse(dashedPen, new Rectangle(Point.Subtract(origin, new Size(0, (int)Dimension.ToPixels(2f))), new Size((int)layout.Thickness.Pixels(), (int)Dimension.ToPixels(2f))));
		}

		// Marker size is half the bolt base, against 85% for the rear-guide arrow.
		Marker marker = new Marker(new Dimension(layout.BoltGeometry.Base.Value() * 0.5f, DimensionUnit.Millimetres));
		// Rectangle Thickness right of barOrigin, a third of the bolt base wide and DefaultOffset
		// tall. The frames below sit on its right edge and the sliders on barOrigin's left edge,
		// at a quarter and three quarters of DefaultOffset.
		graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Add(barOrigin, new Size((int)layout.Thickness.Pixels(), 0)), new Size((int)(layout.BoltGeometry.Base.Pixels() / 3f), (int)Parameters.DefaultOffset.Pixels())));
		marker.DrawFrame(true, Point.Add(barOrigin, new Size((int)(layout.Thickness.Pixels() + layout.BoltGeometry.Base.Pixels() / 3f), (int)(Parameters.DefaultOffset.Pixels() * 0.25f))), graphics);
		marker.DrawFrame(true, Point.Add(barOrigin, new Size((int)(layout.Thickness.Pixels() + layout.BoltGeometry.Base.Pixels() / 3f), (int)(Parameters.DefaultOffset.Pixels() * 0.75f))), graphics);
		marker.DrawSlider(false, Point.Add(barOrigin, new Size(0, (int)(Parameters.DefaultOffset.Pixels() * 0.25f))), graphics);
		marker.DrawSlider(false, Point.Add(barOrigin, new Size(0, (int)(Parameters.DefaultOffset.Pixels() * 0.75f))), graphics);
	}

	private void DrawPointerShape(Dimension size, Graphics graphics, Point origin)
	{
		Point[] triangle = new Point[3];
		// All y offsets here are measured from Height − DefaultOffset, referred to below as the
		// baseline. Larger y is lower on screen, so +Base lies below the baseline and
		// −ClearanceGap lies above it.
		triangle[0] = Point.Add(origin, new Size(-(int)Dimension.ToPixels(1.12f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() + layout.BoltGeometry.Base.Pixels())));
		triangle[1] = Point.Add(origin, new Size((int)(layout.Thickness.Pixels() / 2f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() + layout.BoltGeometry.Base.Pixels())));
		triangle[2] = Point.Add(origin, new Size((int)(layout.Thickness.Pixels() / 2f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - layout.ClearanceGap.Pixels() / 2f - Dimension.ToPixels(2f))));

		// Five-point left contour: from 1.12 mm left at Base below the baseline, out to 3.92 mm
		// left at ClearanceGap above, then curving in to the same top point as the triangle.
		Point[] outline = new Point[5];
		outline[0] = Point.Add(origin, new Size(-(int)Dimension.ToPixels(1.12f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() + layout.BoltGeometry.Base.Pixels())));
		outline[1] = Point.Add(origin, new Size(-(int)Dimension.ToPixels(3.92f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels())));
		outline[2] = Point.Add(origin, new Size(-(int)Dimension.ToPixels(1.12f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - Dimension.ToPixels(1f))));
		outline[3] = Point.Add(origin, new Size(-(int)(Dimension.ToPixels(1.12f) / 2f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - layout.ClearanceGap.Pixels() / 2f)));
		outline[4] = Point.Add(origin, new Size((int)(layout.Thickness.Pixels() / 2f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - layout.ClearanceGap.Pixels() / 2f - Dimension.ToPixels(2f))));

		// Closed curve reuses outline points 1–4 and adds a point a quarter of 1.12 mm left at the
		// bottom, so its white fill covers the area between the contour and the triangle.
		Point[] curve = new Point[5];
		curve[0] = Point.Add(origin, new Size(-(int)Dimension.ToPixels(3.92f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels())));
		curve[1] = Point.Add(origin, new Size(-(int)Dimension.ToPixels(1.12f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - Dimension.ToPixels(1f))));
		curve[2] = Point.Add(origin, new Size(-(int)(Dimension.ToPixels(1.12f) / 2f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - layout.ClearanceGap.Pixels() / 2f)));
		curve[3] = Point.Add(origin, new Size((int)(layout.Thickness.Pixels() / 2f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.ClearanceGap.Pixels() - layout.ClearanceGap.Pixels() / 2f - Dimension.ToPixels(2f))));
		curve[4] = Point.Add(origin, new Size(-(int)(Dimension.ToPixels(1.12f) / 4f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() + layout.BoltGeometry.Base.Pixels())));

		// All three fills come before any stroke, so no fill paints over an outline.
		graphics.FillPolygon(Brushes.White, triangle);
		graphics.FillClosedCurve(Brushes.White, curve);
		graphics.FillPolygon(Brushes.White, outline);
		// DrawCurve strokes the outline as an open cardinal spline through its points. DrawLines
		// leaves the triangle open, so its edge from the top point back to the first point is not
		// stroked.
		graphics.DrawCurve(Pens.Black, outline);
		graphics.DrawLines(Pens.Black, triangle);

		Marker circle = new Marker(new Dimension(0.9f, DimensionUnit.Millimetres));
		// A 0.9 mm circle marks x = Thickness/4, halfway between the baseline and Base below it.
		circle.DrawCircle(Point.Add(origin, new Size((int)(layout.Thickness.Pixels() / 4f), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() + layout.BoltGeometry.Base.Pixels() / 2f))), graphics);
	}

	private void DrawEndConnectors(Dimension span, Point origin, Point barOrigin, Graphics graphics)
	{
		Marker marker = new Marker(new Dimension(layout.BoltGeometry.Base.Value() * 0.5f, DimensionUnit.Millimetres));
		// Connectors hang Thickness to the right of origin shifted by span.
		Point end = Point.Add(origin, new Size((int)span.Pixels(), 0));
		// This frame uses true and sits Thickness/2 above the baseline. The two frames below use
		// false and sit at a quarter and three quarters of DefaultOffset.
		marker.DrawFrame(true, Point.Add(end, new Size((int)layout.Thickness.Pixels(), (int)(layout.Height.Pixels() - Parameters.DefaultOffset.Pixels() - layout.Thickness.Pixels() / 2f))), graphics);
		// With BoltCount.Three the quarter-depth frame is skipped, leaving two frames.
		if (Parameters.FrameType != BoltCount.Three)
		{
			marker.DrawFrame(false, Point.Add(end, new Size((int)layout.Thickness.Pixels(), (int)(Parameters.DefaultOffset.Pixels() * 0.25f))), graphics);
		}
		marker.DrawFrame(false, Point.Add(end, new Size((int)layout.Thickness.Pixels(), (int)(Parameters.DefaultOffset.Pixels() * 0.75f))), graphics);
	}

	internal virtual void DrawConnector(Dimension span, bool useFirst, Point origin, Point end, Graphics graphics)
	{
		layout.BoltGeometry.DrawSlider(true, origin, graphics);

		// useFirst selects the First or Second arrangement width, and 0.5 mm is taken off it.
		float width = useFirst ? arrangement.First.Width.Pixels() : arrangement.Second.Width.Pixels();
		width -= Dimension.ToPixels(0.5f);
		// Body rectangle is Base tall and vertically centred on origin. The black 0.5 mm strip
		// drawn next fills its right end.
		Rectangle rectangle = new Rectangle(Point.Add(origin, new Size(0, -(int)(layout.BoltGeometry.Base.Pixels() / 2f))), new Size((int)width, (int)layout.BoltGeometry.Base.Pixels()));
		graphics.FillRectangle(Brushes.White, rectangle);
		graphics.DrawRectangle(Pens.Black, rectangle);
		graphics.FillRectangle(Brushes.Black, new Rectangle(Point.Add(origin, new Size((int)(width - Dimension.ToPixels(0.5f)), -(int)(layout.BoltGeometry.Base.Pixels() / 2f))), new Size((int)Dimension.ToPixels(0.5f), (int)layout.BoltGeometry.Base.Pixels())));
		// Frame at 2·Thickness + span right of origin, beyond the far cap.
		layout.BoltGeometry.DrawFrame(true, Point.Add(origin, new Size((int)(2f * layout.Thickness.Pixels() + span.Pixels()), 0)), graphics);

		// Exactly one cap style is drawn. Boxed and Rails return early, so the plain style at the
		// end runs only for other FrameStyle values.
		if (Parameters.FrameStyle == AlignKind.Boxed)
		{
			Point left = Point.Subtract(origin, new Size(0, (int)(layout.BoltGeometry.Base.Pixels() / 2f)));
			Point right = Point.Add(origin, new Size((int)(span.Pixels() + layout.Thickness.Pixels()), -(int)(layout.BoltGeometry.Base.Pixels() / 2f)));
			rectangle = new Rectangle(left, new Size((int)layout.Thickness.Pixels(), (int)layout.BoltGeometry.Base.Pixels()));
			graphics.DrawRectangle(Pens.Black, rectangle);
			// Inflate(-1, 1) narrows the rectangle by 2 px and heightens it by 2 px. The white
			// fill then covers the horizontal edges between the sides, leaving only the two
			// vertical sides visible.
			rectangle.Inflate(new Size(-1, 1));
			graphics.FillRectangle(Brushes.White, rectangle);
			rectangle = new Rectangle(right, new Size((int)layout.Thickness.Pixels(), (int)layout.BoltGeometry.Base.Pixels()));
			graphics.DrawRectangle(Pens.Black, rectangle);
			rectangle.Inflate(new Size(-1, 1));
			graphics.FillRectangle(Brushes.White, rectangle);
			// A zero-height rectangle inflated vertically becomes Thickness wide and
			// 2·ScaleToPixels(2.5) tall, centred on origin's row.
			rectangle = new Rectangle(origin, new Size((int)layout.Thickness.Pixels(), 0));
			rectangle.Inflate(0, (int)Dimension.ScaleToPixels(2.5f));
			graphics.DrawRectangle(Pens.Black, rectangle);
			rectangle = new Rectangle(Point.Add(origin, new Size((int)(span.Pixels() + layout.Thickness.Pixels()), 0)), new Size((int)layout.Thickness.Pixels(), 0));
			rectangle.Inflate(0, (int)Dimension.ScaleToPixels(2.5f));
			graphics.DrawRectangle(Pens.Black, rectangle);
			return;
		}

		if (Parameters.FrameStyle == AlignKind.Rails)
		{
			Point point = Point.Subtract(origin, new Size(0, (int)(layout.BoltGeometry.Base.Pixels() / 2f)));
			Point point2 = Point.Add(origin, new Size((int)(span.Pixels() + layout.Thickness.Pixels()), -(int)(layout.BoltGeometry.Base.Pixels() / 2f)));
			using (Pen pen = new Pen(Color.Black, 2f))
			{
				// 2 px lines lie 1 px above the top and 1 px below the bottom of each Thickness ×
				// Base cap. No verticals are drawn.
				graphics.DrawLine(pen, Point.Add(point, new Size(0, -1)), Point.Add(point, new Size((int)layout.Thickness.Pixels(), -1)));
				graphics.DrawLine(pen, Point.Add(point, new Size(0, (int)(layout.BoltGeometry.Base.Pixels() + 1f))), Point.Add(point, new Size((int)layout.Thickness.Pixels(), (int)(layout.BoltGeometry.Base.Pixels() + 1f))));
				graphics.DrawLine(pen, Point.Add(point2, new Size(0, -1)), Point.Add(point2, new Size((int)layout.Thickness.Pixels(), -1)));
				graphics.DrawLine(pen, Point.Add(point2, new Size(0, (int)(layout.BoltGeometry.Base.Pixels() + 1f))), Point.Add(point2, new Size((int)layout.Thickness.Pixels(), (int)(layout.BoltGeometry.Base.Pixels() + 1f))));
			}
			return;
		}

		// Plain style: a line Base above origin across each cap. Below origin, each cap gets a
		// Thickness × Base/2 box whose inside is filled white 10 px down, starting 1 px under its
		// top edge.
		graphics.DrawLine(Pens.Black, Point.Subtract(origin, new Size(0, (int)layout.BoltGeometry.Base.Pixels())), Point.Add(origin, new Size((int)layout.Thickness.Pixels(), -(int)layout.BoltGeometry.Base.Pixels())));
		graphics.DrawLine(Pens.Black, Point.Subtract(origin, new Size(-(int)(span.Pixels() + layout.Thickness.Pixels()), (int)layout.BoltGeometry.Base.Pixels())), Point.Add(origin, new Size((int)(layout.Thickness.Pixels() + span.Pixels() + layout.Thickness.Pixels()), -(int)layout.BoltGeometry.Base.Pixels())));
		graphics.DrawRectangle(Pens.Black, new Rectangle(origin, new Size((int)layout.Thickness.Pixels(), (int)(layout.BoltGeometry.Base.Pixels() / 2f))));
		graphics.FillRectangle(Brushes.White, new RectangleF(PointF.Add(origin, new SizeF(0.5f, 1f)), new SizeF((int)(layout.Thickness.Pixels() - 1f), 10f)));
		graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Add(origin, new Size((int)(span.Pixels() + layout.Thickness.Pixels()), 0)), new Size((int)layout.Thickness.Pixels(), (int)(layout.BoltGeometry.Base.Pixels() / 2f))));
		graphics.FillRectangle(Brushes.White, new RectangleF(PointF.Add(origin, new SizeF(0.5f + (span.Pixels() + layout.Thickness.Pixels()), 1f)), new SizeF((int)(layout.Thickness.Pixels() - 2f), 10f)));
	}
}
