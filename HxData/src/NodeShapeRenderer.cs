/*
 * Draws node glyphs with GDI+ for two ShapeScaler variants and reports how many pixels each glyph
 * takes up. NodeShapeRenderer's four directional methods each draw the same three parts in a
 * different orientation and order: a bar about 1.25·span long, a block 2·span across and step
 * deep, and a trapezoid cap. Each then returns the extent from its matching *Of method, which
 * rebuilds step and CreateNodeBounds from the dimension alone, so the drawn and measured sizes use
 * the same numbers. RenderAt draws a centered round badge instead. EmptyNodeRenderer draws only a
 * dashed placeholder circle and reports zero extent everywhere.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

public class NodeShapeRenderer : ShapeScaler
{
	public override float ComputeOffset(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		float span = dimension.ToPixels();
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		// Shifting by span centers the shape on origin.X + span, so the 2·span block runs from
		// origin.X to origin.X + 2·span.
		Point point = Point.Add(origin, new Size((int)span, 0));
		// The bar's half-length is truncated after scaling: span 20 gives (int)12.5 = 12, so the
		// bar is 24 pixels long, centered on the shape's axis.
		graphics.DrawLine(Pens.Black, Point.Add(point, new Size((int)(span * 1.25 / 2.0), 0)), Point.Subtract(point, new Size((int)(span * 1.25 / 2.0), 0)));
		// The block starts one pixel below the bar, so it doesn't overdraw the bar. The white fill
		// covers whatever lies behind the block before its outline is drawn.
		Rectangle rect = new Rectangle(Point.Add(point, new Size(-(int)span, 1)), new Size((int)(span * 2f), (int)step));
		graphics.FillRectangle(Brushes.White, rect);
		graphics.DrawRectangle(Pens.Black, rect);
		Dimension bounds = CreateNodeBounds(dimension);
		// Moving down step + 1 puts the cap's wide edge on the block's bottom edge.
		point = Point.Add(point, new Size(0, (int)step + 1));
		PointF[] points = new PointF[4];
		points[0] = PointF.Subtract(point, new SizeF(span * 0.65f, 0f));
		points[1] = PointF.Add(point, new SizeF(span * 0.65f, 0f));
		// The cap narrows from 1.3·span at the block to span at bounds.ToPixels() further down.
		points[2] = PointF.Add(point, new SizeF(span / 2f, bounds.ToPixels()));
		points[3] = PointF.Add(point, new SizeF(-(span / 2f), bounds.ToPixels()));
		graphics.FillPolygon(Brushes.White, points);
		graphics.DrawPolygon(Pens.Black, points);
		// This adds no pixel for the one-pixel shift of the block, unlike ComputeSpacingOf.
		return ComputeOffsetOf(dimension);
	}

	public override float ComputeSpacing(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		float span = dimension.ToPixels();
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		Point point = Point.Add(origin, new Size((int)span, 0));
		Dimension bounds = CreateNodeBounds(dimension);
		PointF[] points = new PointF[4];
		// This mirrors ComputeOffset: the cap widens from span to 1.3·span, then the block follows,
		// then the stem below it.
		points[0] = PointF.Add(point, new SizeF(span / 2f, 0f));
		points[1] = PointF.Add(point, new SizeF(-span / 2f, 0f));
		points[2] = PointF.Add(point, new SizeF(-span * 0.65f, bounds.ToPixels()));
		points[3] = PointF.Add(point, new SizeF(span * 0.65f, bounds.ToPixels()));
		graphics.FillPolygon(Brushes.White, points);
		graphics.DrawPolygon(Pens.Black, points);
		// The block's top meets the cap's wide edge, bounds pixels below point, with the fraction
		// truncated.
		point = Point.Add(point, new Size(0, (int)bounds.ToPixels()));
		Rectangle rect = new Rectangle(Point.Add(point, new Size(-(int)span, 0)), new Size((int)(span * 2f), (int)step));
		graphics.FillRectangle(Brushes.White, rect);
		graphics.DrawRectangle(Pens.Black, rect);
		// The bar sits one pixel below the block, which is the +1 counted in ComputeSpacingOf.
		point = Point.Add(point, new Size(0, (int)(step + 1f)));
		graphics.DrawLine(Pens.Black, Point.Add(point, new Size((int)(span * 1.25 / 2.0), 0)), Point.Subtract(point, new Size((int)(span * 1.25 / 2.0), 0)));
		return ComputeSpacingOf(dimension);
	}

	public override float ComputeSkew(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		float span = dimension.ToPixels();
		float length = limit.ToPixels();
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		// origin is a Point struct passed by value, so these shifts never reach the caller. The
		// shape lies horizontally, starting length pixels left of origin: the bar, then the block
		// one pixel to its right, then the cap.
		origin.X -= (int)length;
		graphics.DrawLine(Pens.Black, Point.Subtract(origin, new Size(0, (int)(span * 1.25 / 2.0))), Point.Add(origin, new Size(0, (int)(span * 1.25 / 2.0))));
		origin.X += 1;
		graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(origin, new Size(0, (int)span)), new Size((int)step, (int)(span * 2f))));
		Dimension bounds = CreateNodeBounds(dimension);
		// After this shift origin.X is the cap's narrow tip. Its wide edge, bounds back, lands
		// near the block's right side, because (int)(bounds + step) − bounds ≈ step.
		origin.X += (int)(bounds.ToPixels() + step);
		PointF[] points = new PointF[4];
		// Points 0 and 1 form the wide edge, 1.3·span tall. Points 2 and 3 form the narrow tip,
		// span tall.
		points[0] = PointF.Subtract(origin, new SizeF(bounds.ToPixels(), span * 0.65f));
		points[1] = PointF.Add(origin, new SizeF(-bounds.ToPixels(), span * 0.65f));
		points[2] = PointF.Add(origin, new SizeF(0f, span / 2f));
		points[3] = PointF.Subtract(origin, new SizeF(0f, span / 2f));
		graphics.DrawPolygon(Pens.Black, points);
		return ComputeSkewOf(dimension);
	}

	public override float ComputeTaper(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		float span = dimension.ToPixels();
		float length = limit.ToPixels();
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		Dimension bounds = CreateNodeBounds(dimension);
		// Placement works back from origin.X + length. The cap and block together take bounds +
		// step, so the block ends near that point and the bar lands about one pixel past it, give
		// or take the truncation of each shift.
		origin.X += (int)(length - (bounds.ToPixels() + step));
		PointF[] points = new PointF[4];
		// The cap starts narrow, span tall, and widens to 1.3·span where it meets the block.
		points[0] = PointF.Add(origin, new SizeF(0f, span / 2f));
		points[1] = PointF.Subtract(origin, new SizeF(0f, span / 2f));
		points[2] = PointF.Add(origin, new SizeF(bounds.ToPixels(), -(span * 0.65f)));
		points[3] = PointF.Add(origin, new SizeF(bounds.ToPixels(), span * 0.65f));
		graphics.FillPolygon(Brushes.White, points);
		graphics.DrawPolygon(Pens.Black, points);
		origin.X += (int)bounds.ToPixels();
		graphics.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(origin, new Size(0, (int)span)), new Size((int)step, (int)(span * 2f))));
		graphics.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(origin, new Size(0, (int)span)), new Size((int)step, (int)(span * 2f))));
		origin.X += (int)step + 1;
		graphics.DrawLine(Pens.Black, Point.Subtract(origin, new Size(0, (int)(span * 1.25 / 2.0))), Point.Add(origin, new Size(0, (int)(span * 1.25 / 2.0))));
		return ComputeTaperOf(dimension);
	}

	public override void RenderAt(Dimension dimension, Point center, Graphics graphics)
	{
		float span = dimension.ToPixels();
		// corner is the top-left of the span-by-span box centered on center. The outline is one
		// pixel smaller so that its right and bottom edges stay inside that box.
		PointF corner = PointF.Subtract(center, new SizeF(span / 2f, span / 2f));
		RectangleF outline = new RectangleF(corner, new SizeF(span - 1f, span - 1f));
		graphics.FillEllipse(Brushes.White, outline);
		graphics.DrawEllipse(Pens.Black, outline);
		// Offsets of span/6 and span/4, with diameters 2·span/3 and span/2, keep these rings
		// concentric with the outline.
		graphics.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(corner, new SizeF(span / 6f, span / 6f)), new SizeF(2f * span / 3f, 2f * span / 3f)));
		graphics.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(corner, new SizeF(span / 4f, span / 4f)), new SizeF(span / 2f, span / 2f)));
		graphics.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(corner, new SizeF(span * 17f / 60f, span * 17f / 60f)), new SizeF(span * 13f / 29.5f, span * 13f / 29.5f)));
		float radius = span * 5f / 12f;
		// Eight dots are placed. The count drops to floor(circumference / dotSize) only when the
		// ring is too short for eight dots of that size.
		int count = 8;
		double circumference = Math.PI * 2.0 * radius;
		// Starting at π/count (22.5° for 8) and stepping 2π/count puts each dot halfway between
		// the horizontal and vertical axes.
		double angle = Math.PI / count;
		double dotSize = span / 10f;
		if (count > (float)(circumference / dotSize))
		{
			count = (int)Math.Floor(circumference / dotSize);
		}
		double angleStep = Math.PI * 2.0 / count;
		for (int i = 0; i < count; i++)
		{
			// y subtracts the sine because screen y grows downward, so a rising angle moves
			// counterclockwise on screen. With the span/30 nudge and the dot's half-size span/20,
			// each dot center lies at (5/12 + 1/30 + 1/20)·span = span/2 from corner plus the
			// circle offset, so the dots ring the badge center at radius 5/12·span.
			double x = radius * Math.Cos(angle) + radius;
			double y = radius - radius * Math.Sin(angle);
			graphics.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(corner, new SizeF((float)x + span / 30f, (float)y + span / 30f)), new SizeF((float)dotSize, (float)dotSize)));
			angle += angleStep;
		}
		// Two strokes, each span/6 long and crossing at the center, draw a small plus sign.
		graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(span / 2f, span * 5f / 12f)), PointF.Add(corner, new SizeF(span / 2f, span * 7f / 12f)));
		graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(span * 5f / 12f, span / 2f)), PointF.Add(corner, new SizeF(span * 7f / 12f, span / 2f)));
	}

	/// <summary>
	/// Picks the cap length from the dimension in inches: 1 inch gives 2, 4.5 inches gives 4 and 13
	/// inches gives 5.5, before the step is subtracted.
	/// </summary>
	protected static Dimension CreateNodeBounds(Dimension dimension)
	{
		float size;
		// Each band includes its upper limit, so exactly 4 inches gets size 3.
		if (dimension.ToInches() <= 2f)
		{
			size = 2f;
		}
		else if (dimension.ToInches() <= 4f)
		{
			size = 3f;
		}
		else if (dimension.ToInches() <= 12f)
		{
			size = 4f;
		}
		else
		{
			size = 5.5f;
		}
		// The step's inches are taken off the banded size, leaving the cap's share in Font units.
		return new Dimension(size - ShapeScaler.PickScaleStep(dimension).ToInches(), DimensionUnit.Font);
	}

	/// <summary>
	/// Recomputes step and bounds from the dimension, so the result matches what ComputeSpacing
	/// draws without needing a Graphics. The extra pixel is the gap between block and bar.
	/// </summary>
	public override float ComputeSpacingOf(Dimension dimension)
	{
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		Dimension bounds = CreateNodeBounds(dimension);
		return step + bounds.ToPixels() + 1f;
	}

	/// <summary>
	/// Same sum as ComputeSpacingOf, but without the extra pixel.
	/// </summary>
	public override float ComputeOffsetOf(Dimension dimension)
	{
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		Dimension bounds = CreateNodeBounds(dimension);
		return step + bounds.ToPixels();
	}

	/// <summary>
	/// Skew and Spacing both count the one-pixel gap; Taper and Offset don't.
	/// </summary>
	public override float ComputeSkewOf(Dimension dimension)
	{
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		Dimension bounds = CreateNodeBounds(dimension);
		return bounds.ToPixels() + step + 1f;
	}

	public override float ComputeTaperOf(Dimension dimension)
	{
		float step = ShapeScaler.PickScaleStep(dimension).ToPixels();
		Dimension bounds = CreateNodeBounds(dimension);
		return bounds.ToPixels() + step;
	}
}
/// <summary>
/// Placeholder variant. Every size query returns 0, so callers that lay out shapes by these extents
/// reserve no room for it. Only RenderAt draws anything.
/// </summary>
internal sealed class EmptyNodeRenderer : ShapeScaler
{
	public override float ComputeOffset(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		return 0f;
	}

	public override float ComputeSpacing(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		return 0f;
	}

	public override float ComputeSkew(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		return 0f;
	}

	public override float ComputeTaper(Dimension dimension, Dimension limit, Point origin, Graphics graphics)
	{
		return 0f;
	}

	public override void RenderAt(Dimension dimension, Point center, Graphics graphics)
	{
		float span = dimension.ToPixels();
		PointF corner = PointF.Subtract(center, new SizeF(span / 2f, span / 2f));
		// The pen is created on each call and disposed by the using block. Brushes.Black is a
		// shared stock brush and is not disposed here.
		using (Pen dashedPen = new Pen(Brushes.Black))
		{
			dashedPen.DashStyle = DashStyle.Custom;
			// GDI+ scales dash patterns by pen width. This pen has the default width of one pixel,
			// so it draws 10-pixel dashes with 8-pixel gaps.
			dashedPen.DashPattern = new float[] { 10f, 8f };
			// The dashed circle is span/2 across and centered, the same size as
			// NodeShapeRenderer's span/2 ring, and the same plus sign follows it.
			RectangleF outline = new RectangleF(PointF.Add(corner, new SizeF(span / 4f, span / 4f)), new SizeF(span / 2f, span / 2f));
			graphics.FillEllipse(Brushes.White, outline);
			graphics.DrawEllipse(dashedPen, outline);
		}
		graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(span / 2f, span * 5f / 12f)), PointF.Add(corner, new SizeF(span / 2f, span * 7f / 12f)));
		graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(span * 5f / 12f, span / 2f)), PointF.Add(corner, new SizeF(span * 7f / 12f, span / 2f)));
	}

	public override float ComputeSpacingOf(Dimension dimension)
	{
		return 0f;
	}

	public override float ComputeOffsetOf(Dimension dimension)
	{
		return 0f;
	}

	public override float ComputeSkewOf(Dimension dimension)
	{
		return 0f;
	}

	public override float ComputeTaperOf(Dimension dimension)
	{
		return 0f;
	}
}
