/*
 * Draws marker symbols with GDI+ around a centre point p, sizing every shape from the head, width
 * and height dimensions through their Dmeter values. Scaled enlarges head by a factor that depends
 * on the global SketchBase.ModelExportMode, and the circle and the upright posts are sized from
 * it. The shapes chain: DrawCircle paints a white disc and then calls DrawHexagon, which paints a
 * black six-corner shape and then calls DrawDot. DrawSlider and DrawFrame each lay four rectangles
 * that share one top-left corner, the slider to the left of p and the frame to the right,
 * separated from p by a gap that is recomputed when no head is drawn.
 */
using System.Drawing;

public partial class Marker
{
	/// <summary>
	/// head sizes the hexagon, dot and ring and the gaps used by the slider and frame, and it feeds
	/// Scaled.
	/// </summary>
	Dimension head;
	/// <summary>
	/// width and height size the slider and frame rectangles; height also sizes the tab.
	/// </summary>
	Dimension width;
	Dimension height;

	/// <summary>
	/// Wraps the size and unit in a Dimension and hands it to the Dimension constructor.
	/// </summary>
	public Marker(float s, DimensionUnit unit) : this(new Dimension(s, unit))
	{
	}

	public Dimension Base
	{
		get { return head; }
	}

	/// <summary>
	/// Recomputed on each read, so a change of export mode between reads changes later sizes. For
	/// example, if head.PntSize() is 10, Text mode gives 18 and any other mode gives 24, both in
	/// DPI75.
	/// </summary>
	public Dimension Scaled
	{
		get
		{
			if (ComponentMode.Text == SketchBase.ModelExportMode)
			{
				return new Dimension(head.PntSize() * 1.8f, DimensionUnit.DPI75);
			}
			return new Dimension(head.PntSize() * 2.4f, DimensionUnit.DPI75);
		}
	}

	public void DrawCircle(Point p, Graphics g)
	{
		// The square has side Scaled.Dmeter() and is centred on p. The hexagon is drawn afterwards
		// so that it sits on top of the white disc.
		Rectangle rect = new Rectangle(Point.Subtract(p, new Size((int)(Scaled.Dmeter() / 2.0f), (int)(Scaled.Dmeter() / 2.0f))), new Size((int)Scaled.Dmeter(), (int)Scaled.Dmeter()));
		g.FillEllipse(Brushes.White, rect);
		g.DrawEllipse(Pens.Black, rect);
		DrawHexagon(p, g);
	}

	public void DrawHexagon(Point p, Graphics g)
	{
		PointF[] corners = new PointF[6];
		// With a head Dmeter of 20, the corners lie 15 to either side and 10 above or below p, and
		// the top and bottom points lie 18 from p. Point converts implicitly to PointF.
		corners[0] = Point.Subtract(p, new Size((int)(head.Dmeter() * 0.75f), (int)(head.Dmeter() * 0.5f)));
		corners[1] = Point.Subtract(p, new Size((int)(head.Dmeter() * 0.75f), -(int)(head.Dmeter() * 0.5f)));
		corners[2] = Point.Add(p, new Size(0, (int)(head.Dmeter() * 0.9f)));
		corners[3] = Point.Add(p, new Size((int)(head.Dmeter() * 0.75f), (int)(head.Dmeter() * 0.5f)));
		corners[4] = Point.Add(p, new Size((int)(head.Dmeter() * 0.75f), -(int)(head.Dmeter() * 0.5f)));
		corners[5] = Point.Subtract(p, new Size(0, (int)(head.Dmeter() * 0.9f)));
		g.FillPolygon(Brushes.Black, corners);
		g.DrawPolygon(Pens.Black, corners);
		DrawDot(p, g);
	}

	public void DrawDot(Point p, Graphics g)
	{
		// With a Dmeter of 20, the white-filled inner ellipse starts 13 up and left of p and is 26
		// across, which is wider than the 20-wide outlined circle.
		Rectangle inner = new Rectangle(Point.Subtract(p, new Size((int)(head.Dmeter() * 0.652f), (int)(head.Dmeter() * 0.65f))), new Size((int)(head.Dmeter() * 1.3), (int)(head.Dmeter() * 1.3)));
		Rectangle outer = new Rectangle(Point.Subtract(p, new Size((int)(head.Dmeter() / 2.0f), (int)(head.Dmeter() / 2.0f))), new Size((int)head.Dmeter(), (int)head.Dmeter()));
		g.FillEllipse(Brushes.White, inner);
		g.DrawEllipse(Pens.Black, outer);
	}

	public void DrawRing(Point p, Graphics g)
	{
		// The offsets are truncated to whole values before they go into the SizeF.
		RectangleF r = new RectangleF(PointF.Subtract(p, new SizeF((int)(head.Dmeter() * 0.8f), (int)(head.Dmeter() * 0.85f))), new SizeF((int)(head.Dmeter() * 1.7f), (int)(head.Dmeter() * 1.7f)));
		g.FillEllipse(Brushes.White, r);
		g.DrawEllipse(Pens.Black, r);
		// This shrinks the rectangle by 6 on every side, so the second outline forms a ring 6
		// inside the first.
		r.Inflate(-6.0f,-6.0f);
		g.DrawEllipse(Pens.Black, r);
	}

	public void DrawSlider(bool withHead, Point p, Graphics g)
	{
		Dimension local = new Dimension(head.PntSize() * 0.1f + Dimension.GetThickness(1f), DimensionUnit.DPI75);
		if (withHead)
		{
			// This is an upright post of height Scaled, centred vertically on p, starting
			// head.Dmeter()*0.1+2 to the left of p.
			Rectangle ropeRect = new Rectangle(Point.Subtract(p, new Size(
				(int)(head.Dmeter() * 0.1f + 2.0f),
				(int)(Scaled.Dmeter() / 2.0f))),
				new Size(
				(int)(Scaled.Dmeter() * 0.1f),
				(int)Scaled.Dmeter()));
			g.FillRectangle(Brushes.White, ropeRect);
			g.DrawRectangle(Pens.Black, ropeRect);
		}
		else
		{
			local = new Dimension(-1, DimensionUnit.DPI50);
		}
		// The right edge of all four rectangles is p.X minus the gap minus 1, so the slider ends
		// just left of the gap. They differ only in height: full, 0.2, 0.8 and 0.5 of height.
		Rectangle fill = new Rectangle(Point.Subtract(p, new Size(
			(int)(width.Dmeter() + (int)local.Dmeter()),
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)(width.Dmeter() - 1),
			(int)height.Dmeter()));
		Rectangle bar = new Rectangle(Point.Subtract(p, new Size(
			(int)(width.Dmeter() + (int)local.Dmeter()),
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)(width.Dmeter() - 1),
			(int)(height.Dmeter() * 0.2f)));
		Rectangle inner = new Rectangle(Point.Subtract(p, new Size(
			(int)(width.Dmeter() + (int)local.Dmeter()),
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)(width.Dmeter() - 1),
			(int)(height.Dmeter() * 0.8f)));
		Rectangle center = new Rectangle(Point.Subtract(p, new Size(
			(int)(width.Dmeter() + (int)local.Dmeter()),
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)(width.Dmeter() - 1),
			(int)(height.Dmeter() * 0.5f)));
		// All fills are painted before any outline, so a later white fill cannot cover an earlier
		// black edge.
		g.FillRectangle(Brushes.White, fill);
		g.FillRectangle(Brushes.White, bar);
		g.FillRectangle(Brushes.White, inner);
		g.FillRectangle(Brushes.White, center);
		g.DrawRectangle(Pens.Black, fill);
		g.DrawRectangle(Pens.Black, bar);
		g.DrawRectangle(Pens.Black, inner);
		g.DrawRectangle(Pens.Black, center);
	}

	public void DrawFrame(bool withHead, Point p, Graphics g)
	{
		Dimension local = new Dimension(head.PntSize() * 0.2f + Dimension.GetThickness(head.Dmeter() * 0.3f), DimensionUnit.DPI75);
		if (!withHead)
		{
			local = new Dimension(0f, DimensionUnit.DPI50);
		}
		// Subtracting a negated gap moves the left edge right, to p.X plus the gap minus 1.
		Rectangle fill = new Rectangle(Point.Subtract(p, new Size(
			-(int)local.Dmeter() + 1,
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)width.Dmeter(),
			(int)height.Dmeter()));
		Rectangle bar = new Rectangle(Point.Subtract(p, new Size(
			-(int)local.Dmeter() + 1,
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)width.Dmeter(),
			(int)(height.Dmeter() * 0.2f)));
		Rectangle inner = new Rectangle(Point.Subtract(p, new Size(
			-(int)local.Dmeter() + 1,
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)width.Dmeter(),
			(int)(height.Dmeter() * 0.8f)));
		Rectangle center = new Rectangle(Point.Subtract(p, new Size(
			-(int)local.Dmeter() + 1,
			(int)(height.Dmeter() / 2.0f))),
			new Size(
			(int)width.Dmeter(),
			(int)(height.Dmeter() * 0.5f)));
		g.FillRectangle(Brushes.White, fill);
		g.FillRectangle(Brushes.White, bar);
		g.FillRectangle(Brushes.White, inner);
		g.FillRectangle(Brushes.White, center);
		g.DrawRectangle(Pens.Black, fill);
		g.DrawRectangle(Pens.Black, bar);
		g.DrawRectangle(Pens.Black, inner);
		g.DrawRectangle(Pens.Black, center);

		if (withHead)
		{
			// Two posts, each a tenth of Scaled wide and centred vertically on p, are drawn over
			// the frame; rectLeft lies directly to the right of rect.
			Rectangle rect = new Rectangle(Point.Add(p, new Size(0,-(int)(Scaled.Dmeter() / 2.0f))), new Size((int)(Scaled.Dmeter() * 0.1f), (int)Scaled.Dmeter()));
			g.FillRectangle(Brushes.White, rect);
			g.DrawRectangle(Pens.Black, rect);

			Rectangle rectLeft = new Rectangle(Point.Add(p, new Size((int)(Scaled.Dmeter() * 0.1f), -(int)(Scaled.Dmeter() / 2.0f))), new Size((int)(Scaled.Dmeter() * 0.1f), (int)Scaled.Dmeter()));
			g.FillRectangle(Brushes.White, rectLeft);
			g.DrawRectangle(Pens.Black, rectLeft);
		}
	}

	public void DrawArrow(Point p, Graphics g)
	{
		PointF[] corners = new PointF[6];
		corners[0] = Point.Subtract(p, new Size((int)(head.Dmeter() * 0.75f), (int)(head.Dmeter() * 0.5f)));
		corners[1] = Point.Subtract(p, new Size((int)(head.Dmeter() * 0.75f), -(int)(head.Dmeter() * 0.5f)));
		corners[2] = Point.Add(p, new Size(0, (int)(head.Dmeter() * 0.9f)));
		corners[3] = Point.Add(p, new Size((int)(head.Dmeter() * 0.75f), (int)(head.Dmeter() * 0.5f)));
		corners[4] = Point.Add(p, new Size((int)(head.Dmeter() * 0.75f), -(int)(head.Dmeter() * 0.5f)));
		corners[5] = Point.Subtract(p, new Size(0, (int)(head.Dmeter() * 0.9f)));
		g.FillPolygon(Brushes.Black, corners);
		g.DrawPolygon(Pens.Black, corners);
		DrawDot(p, g);
	}

	public void DrawTab(Point p, Graphics g)
	{
		// The tab is centred horizontally on p, is height wide and 0.2 of height tall, and its top
		// edge is at p.Y.
		Rectangle tab = new Rectangle(Point.Add(p, new Size(-(int)(height.Dmeter() / 2.0f), 0)), new Size((int)height.Dmeter(), (int)(height.Dmeter() * 0.2f)));
		g.DrawRectangle(Pens.Black, tab);
	}

	public Marker Clone()
	{
		// Only Base is passed to the new marker; width and height are not.
		Marker copy = new Marker(Base);
		return copy;
	}
}
