/*
 * Draws small black-on-white outline symbols onto a Graphics surface, each placed relative to an
 * anchor point a and centred horizontally on a width taken from Geometry or barLayout. DrawSymbol
 * chooses its shapes from Settings.Mode. It reads lengths from Settings measurements through
 * ToAlternateValue and fixed amounts through Measurement2.ScaleUp, and truncates every coordinate
 * to whole pixels. DrawMarkers draws a mirrored pair of bracket shapes on the left and right edges
 * of the bar, TickOffset up from its bottom. Neither method writes any state; the order of white
 * fills and black outlines shapes the result, because each fill hides whatever earlier calls drew
 * beneath it.
 */
using System;
using System.Drawing;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
	/// <summary>
	/// Draws the outline for the kind in Settings.Mode. PRESURSITE_SIMPLEX, PRESURSITE_VANNE and
	/// TUBULAIRE_RADIANT return after their own shape. MINIT_BRULEUR, VANNE_MIMIQUE and DDGM run on
	/// to the leg-and-body shape at the end. Any other non-default kind gets only the open box from
	/// the first block.
	/// </summary>
	internal virtual void DrawSymbol(Point a, Graphics b, bool c)
	{
		// This box is drawn before any mode-specific shape, so every later fill in the matching
		// branch paints over the parts it overlaps.
		if (this.Settings.Mode != default(FlangeKind))
		{
			float initialArcHeight = this.Settings.RightMargin.ToAlternateValue();
			// The SizeF takes num as the width and num2 as the height. The width is
			// SeparatorHeight plus ScaleUp(0.5), and the height is SeparatorWidth plus
			// RightMargin.
			float num = this.Settings.SeparatorHeight.ToAlternateValue() + Measurement2.ScaleUp(0.5f);
			float num2 = this.Settings.SeparatorWidth.ToAlternateValue() + this.Settings.RightMargin.ToAlternateValue();
			SizeF size2 = new SizeF(num, num2);
			// The compact NOT_SHUNTED layout gets the much taller box because the two small side
			// boxes drawn further down sit inside its lower part.
			if (this.Settings.IsCompact && this.Settings.Layout == ExportFormat.NOT_SHUNTED)
			{
				size2.Height += Measurement2.ScaleUp(1.75f);
			}
			else
			{
				size2.Height += Measurement2.ScaleUp(0.1f);
			}
			// The box is centred on Geometry.Width / 2, not on barLayout.Width like the other
			// shapes, and its top is at a.Y. SizeF.ToSize truncates both sides to whole pixels.
			Rectangle rectangle3 = new Rectangle(Point.Add(a, new Size((int)(this.Geometry.Width.ToAlternateValue() / 2f - size2.Width / 2f), 0)), size2.ToSize());
			// A negative RightMargin grows the box upward: the top moves up by |RightMargin| and the bottom stays
			// put. With y 0, height 50 and RightMargin -20, the box becomes y -20, height 70, bottom still
			// 50.
			if (initialArcHeight < 0f)
			{
				rectangle3.Height += (int)Math.Abs(initialArcHeight);
				rectangle3.Offset(0, (int)initialArcHeight);
			}
			b.DrawRectangle(Pens.Black, rectangle3);
			// The white fill sits 1 px inside both side lines and 4 px higher than the outline. It
			// therefore blanks the top edge and leaves the two sides and the bottom edge standing.
			rectangle3.Inflate(-1, 0);
			rectangle3.Offset(0, -4);
			b.FillRectangle(Brushes.White, rectangle3);
			if (this.Settings.IsCompact && this.Settings.Layout == ExportFormat.NOT_SHUNTED)
			{
				// Each small box is ScaleUp(0.75) wide and ScaleUp(0.5) tall, with its top
				// ScaleUp(1.35) above the bottom of the shrunk rectangle3.
				Size size = new Size((int)Measurement2.ScaleUp(0.75f), (int)Measurement2.ScaleUp(0.5f));
				Point point = Point.Subtract(new Point(rectangle3.Left, rectangle3.Bottom), new Size(0, (int)Measurement2.ScaleUp(1.35f)));
				Rectangle rectangle = new Rectangle(point, size);
				b.DrawRectangle(Pens.Black, rectangle);
				// The fill is shifted 4 px outward and is 1 px shorter at top and bottom. It
				// erases the small box's outer edge and the stretch of the big box's side line
				// beside it, so the small box opens outward through the side.
				rectangle.Offset(-4, 0);
				rectangle.Inflate(0, -1);
				b.FillRectangle(Brushes.White, rectangle);
				point = Point.Subtract(new Point(rectangle3.Right, rectangle3.Bottom), new Size(size.Width, (int)Measurement2.ScaleUp(1.35f)));
				rectangle = new Rectangle(point, size);
				b.DrawRectangle(Pens.Black, rectangle);
				// This mirrors the left box: a +4 shift outward over the right side line.
				rectangle.Offset(4, 0);
				rectangle.Inflate(0, -1);
				b.FillRectangle(Brushes.White, rectangle);
			}
		}
		if (this.Settings.Mode == FlangeKind.PRESURSITE_SIMPLEX)
		{
			float num7 = 0.5f;
			// num8 is half the body width plus one leg width (ScaleUp(num7)), and num9 is the gap
			// between body and leg. So centre - num8 - num9 is the left leg's outer edge, and
			// centre + num8 + num9 is the right leg's outer edge.
			float num8 = this.Settings.SeparatorHeight.ToAlternateValue() / 2f + Measurement2.ScaleUp(num7);
			int num9 = (int)Measurement2.ScaleUp(0.0625f);
			float num2 = this.Settings.RightMargin.ToAlternateValue();
			// A zero RightMargin takes the else branch, so the markers sit at -ScaleUp(1) rather than
			// -ScaleUp(0.75).
			if (num2 > 0f)
			{
				// DrawFrame goes at the right leg's outer edge and DrawSlider at the left leg's
				// outer edge. Both are drawn before the body and legs, so those fills paint over
				// any overlap.
				this.Settings.LabelScale.DrawFrame(true, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f + num8 + num9), -(int)Measurement2.ScaleUp(0.75f))), b);
				this.Settings.LabelScale.DrawSlider(false, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num8 - num9), -(int)Measurement2.ScaleUp(0.75f))), b);
			}
			else
			{
				this.Settings.LabelScale.DrawFrame(true, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f + num8 + num9), -(int)(Measurement2.ScaleUp(1f) + Math.Abs(num2)))), b);
				this.Settings.LabelScale.DrawSlider(false, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num8 - num9), -(int)(Measurement2.ScaleUp(1f) + Math.Abs(num2)))), b);
			}
			if (num2 > 0f)
			{
				b.DrawRectangle(Pens.Black, new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - this.Settings.SeparatorHeight.ToAlternateValue() / 2f), -(int)Measurement2.ScaleUp(1.375f))), new Size((int)this.Settings.SeparatorHeight.ToAlternateValue(), (int)Measurement2.ScaleUp(0.75f))));
			}
			else
			{
				b.DrawRectangle(Pens.Black, new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - this.Settings.SeparatorHeight.ToAlternateValue() / 2f), -(int)(Measurement2.ScaleUp(1.375f) + Math.Abs(num2)))), new Size((int)this.Settings.SeparatorHeight.ToAlternateValue(), (int)Measurement2.ScaleUp(0.75f))));
			}
			// The body is SeparatorHeight wide and ScaleUp(2) tall, with its top ScaleUp(1.75)
			// above a. A negative RightMargin only moves it up; it does not stretch.
			Rectangle rectangle3 = new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - this.Settings.SeparatorHeight.ToAlternateValue() / 2f), -(int)Measurement2.ScaleUp(1.75f))), new Size((int)this.Settings.SeparatorHeight.ToAlternateValue(), (int)Measurement2.ScaleUp(2f)));
			if (num2 < 0f)
			{
				rectangle3.Offset(0, (int)num2);
			}
			// Filling before outlining hides everything already drawn inside the body's area,
			// including the open box from the first block.
			b.FillRectangle(Brushes.White, rectangle3);
			b.DrawRectangle(Pens.Black, rectangle3);
			// The left leg is ScaleUp(0.5) wide and ScaleUp(5) tall, starting ScaleUp(2.5) above
			// a. A negative RightMargin both stretches it and moves it up, so its bottom stays
			// fixed.
			Rectangle rectangle2 = new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num8 - num9), -(int)Measurement2.ScaleUp(2.5f))), new Size((int)Measurement2.ScaleUp(num7), (int)Measurement2.ScaleUp(5f)));
			if (num2 < 0f)
			{
				rectangle2.Height += (int)Math.Abs(num2);
				rectangle2.Offset(0, (int)num2);
			}
			b.FillRectangle(Brushes.White, rectangle2);
			b.DrawRectangle(Pens.Black, rectangle2);
			// The shift equals body width + leg width + 2 gaps, which mirrors the left leg to the
			// right side. With centre 100, SeparatorHeight 40, leg 8 and gap 1, the left leg starts at 71 and
			// the right leg at 121, which is 100 + 20 + 1.
			rectangle2.Offset(rectangle3.Width + rectangle2.Width + num9 * 2, 0);
			// The right leg reuses the already stretched rectangle, so both legs always have the
			// same height.
			b.FillRectangle(Brushes.White, rectangle2);
			b.DrawRectangle(Pens.Black, rectangle2);
			return;
		}
		if (this.Settings.Mode == FlangeKind.PRESURSITE_VANNE)
		{
			// The frame is SeparatorHeight + ScaleUp(0.5) wide, centred on barLayout.Width / 2.
			// Its top lies RightMargin - SeparatorWidth/2 - ScaleUp(0.25) below a.Y.
			Rectangle rectangle4 = new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - (this.Settings.SeparatorHeight.ToAlternateValue() + Measurement2.ScaleUp(0.5f)) / 2f), (int)(this.Settings.RightMargin.ToAlternateValue() - this.Settings.SeparatorWidth.ToAlternateValue() / 2f - Measurement2.ScaleUp(0.25f)))), new Size((int)(this.Settings.SeparatorHeight.ToAlternateValue() + Measurement2.ScaleUp(0.5f)), (int)Measurement2.ScaleUp(2f)));
			// With q = ScaleUp(0.25) and frame top T, the outer outline runs from T+q to
			// T+ScaleUp(2)-q.
			rectangle4.Inflate(0, -(int)Measurement2.ScaleUp(0.25f));
			b.DrawRectangle(Pens.Black, rectangle4);
			// The inflate and offset put the inner box's top at T+3q and its bottom at
			// T+ScaleUp(2)-q. Its bottom line therefore lies on the outer outline's bottom line,
			// and it is ScaleUp(0.5) narrower on each side.
			rectangle4.Inflate(-(int)Measurement2.ScaleUp(0.5f), -(int)Measurement2.ScaleUp(0.25f));
			rectangle4.Offset(0, (int)Measurement2.ScaleUp(0.25f));
			b.DrawRectangle(Pens.Black, rectangle4);
			// Moving the fill 1 px down makes it cover the shared bottom line while keeping the
			// inner box's top and sides. This leaves a gap in the frame's bottom as wide as the
			// inner box.
			rectangle4.Inflate(-1, 0);
			rectangle4.Offset(0, 1);
			b.FillRectangle(Brushes.White, rectangle4);
			Point location2 = rectangle4.Location;
			SizeF sizeF2 = new SizeF(Measurement2.ScaleUp(0.1f), Measurement2.ScaleUp(0.05f));
			// The left part starts ScaleUp(0.1) right of and ScaleUp(0.05) below the filled area's
			// corner, and is ScaleUp(0.2) × ScaleUp(1).
			Point point2 = Point.Add(location2, sizeF2.ToSize());
			SizeF sizeF = new SizeF(Measurement2.ScaleUp(0.2f), Measurement2.ScaleUp(1f));
			Rectangle rectangle2 = new Rectangle(point2, sizeF.ToSize());
			b.DrawRectangle(Pens.Black, rectangle2);
			Rectangle rectangle5 = rectangle2;
			// The copy keeps the same top and size and is moved across the filled area by its
			// width less the part's width and 2 px.
			rectangle5.Offset(rectangle4.Width - rectangle5.Width - 2, 0);
			b.DrawRectangle(Pens.Black, rectangle5);
			sizeF = new SizeF(Measurement2.ScaleUp(0.3f), Measurement2.ScaleUp(0.75f));
			Point location = rectangle2.Location;
			// The middle part is shorter (ScaleUp(0.75)) and sits ScaleUp(0.12) lower than the
			// side parts. The four connecting lines below therefore slope inward toward it.
			SizeF sizeF3 = new SizeF(Measurement2.ScaleUp(0.54f) + sizeF.Width / 2f, Measurement2.ScaleUp(0.12f));
			Rectangle rectangle6 = new Rectangle(Point.Add(location, sizeF3.ToSize()), sizeF.ToSize());
			b.DrawRectangle(Pens.Black, rectangle6);
			// The connecting lines join each side part's inner corners to the middle part's facing
			// corners, top to top and bottom to bottom.
			b.DrawLine(Pens.Black, new Point(rectangle2.Right, rectangle2.Top), new Point(rectangle6.Left, rectangle6.Top));
			b.DrawLine(Pens.Black, new Point(rectangle2.Right, rectangle2.Bottom), new Point(rectangle6.Left, rectangle6.Bottom));
			b.DrawLine(Pens.Black, new Point(rectangle5.Left, rectangle5.Top), new Point(rectangle6.Right, rectangle6.Top));
			b.DrawLine(Pens.Black, new Point(rectangle5.Left, rectangle5.Bottom), new Point(rectangle6.Right, rectangle6.Bottom));
			return;
		}
		if (this.Settings.Mode == FlangeKind.TUBULAIRE_RADIANT)
		{
			Rectangle rectangle3 = new Rectangle(a, new Size((int)Measurement2.ScaleUp(0.75f), (int)Measurement2.ScaleUp(1.18f)));
			// The bottom of this box lands at a.Y + RightMargin.
			rectangle3.Offset((int)(this.barLayout.Width.ToAlternateValue() / 2f - rectangle3.Width / 2f), (int)(this.Settings.RightMargin.ToAlternateValue() - rectangle3.Height));
			b.DrawRectangle(Pens.Black, rectangle3);
			float ig = 0.2f;
			Size size3 = new Size((int)Measurement2.ScaleUp(0.375f), (int)Measurement2.ScaleUp(1f));
			// The side boxes are ScaleUp(0.375) × ScaleUp(1). Each sits ScaleUp(ig) outside the
			// centre box horizontally, and its top is ScaleUp(ig) below the centre box's top.
			Rectangle rectangle = new Rectangle(rectangle3.Location, size3);
			rectangle.Offset(-(size3.Width + (int)Measurement2.ScaleUp(ig)), (int)Measurement2.ScaleUp(ig));
			b.DrawRectangle(Pens.Black, rectangle);
			Rectangle rectangle2 = new Rectangle(rectangle3.Location, size3);
			rectangle2.Offset(rectangle3.Width + (int)Measurement2.ScaleUp(ig), (int)Measurement2.ScaleUp(ig));
			b.DrawRectangle(Pens.Black, rectangle2);
			return;
		}
		if (this.Settings.Mode != FlangeKind.MINIT_BRULEUR && this.Settings.Mode != FlangeKind.VANNE_MIMIQUE && this.Settings.Mode != FlangeKind.DDGM)
		{
			return;
		}
		// Body and legs all start depth above a, so their tops line up unless RightMargin is
		// negative.
		Measurement2 depth = new Measurement2(35f, DimensionUnit.BLANC);
		Measurement2 legHeight = this.Settings.Margin.Clone();
		Measurement2 legWidth = this.Settings.Radius.Clone();
		new Measurement2(17f, DimensionUnit.BLANC);
		// This is the centre-to-outer-edge distance of the inner legs. The outer legs of width LabelOffset
		// sit further out, beyond the num11 gap.
		float num10 = this.Settings.SeparatorHeight.ToAlternateValue() / 2f + legWidth.ToAlternateValue();
		int num11 = (int)Measurement2.ConvertInchesToScaled(5f);
		float num12 = this.Settings.RightMargin.ToAlternateValue();
		// The body is SeparatorHeight wide and ConvertInchesToScaled(40) tall, centred on
		// barLayout.Width / 2.
		Rectangle body = new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - this.Settings.SeparatorHeight.ToAlternateValue() / 2f), -(int)depth.ToAlternateValue())), new Size((int)this.Settings.SeparatorHeight.ToAlternateValue(), (int)Measurement2.ConvertInchesToScaled(40f)));
		// A negative RightMargin only moves the body up. The legs below are also stretched by |RightMargin| so
		// that their bottoms stay in place.
		if (num12 < 0f)
		{
			body.Offset(0, (int)num12);
		}
		// The outer leg is LabelOffset wide and legHeight tall. Its right edge lands at centre -
		// num10 - num11, the same x where the inner leg drawn later starts, so the two share a
		// side line.
		Rectangle leg = new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num10 - num11 - this.Settings.LabelOffset.ToAlternateValue()), -(int)depth.ToAlternateValue())), new Size((int)this.Settings.LabelOffset.ToAlternateValue(), (int)legHeight.ToAlternateValue()));
		if (num12 < 0f)
		{
			leg.Height += (int)Math.Abs(num12);
			leg.Offset(0, (int)num12);
		}
		b.FillRectangle(Brushes.White, leg);
		b.DrawRectangle(Pens.Black, leg);
		// The shift mirrors the outer leg across the centre. For example, with centre 200,
		// SeparatorHeight 40, legWidth 10, num11 5 and LabelOffset 6, the left leg starts at 159
		// and the right at 159 + 40 + 6 + 10 + 10 = 235, which is 200 + 30 + 5.
		leg.Offset(body.Width + leg.Width + num11 * 2 + (int)(legWidth.ToAlternateValue() * 2f), 0);
		b.FillRectangle(Brushes.White, leg);
		b.DrawRectangle(Pens.Black, leg);
		// Markers appear for MINIT_BRULEUR only when c is false, for VANNE_MIMIQUE only when c is
		// true, and for DDGM always. They sit at centre ± (num10 + num11), the inner edges of the
		// outer legs.
		if ((!c && this.Settings.Mode == FlangeKind.MINIT_BRULEUR) || (c && this.Settings.Mode == FlangeKind.VANNE_MIMIQUE) || this.Settings.Mode == FlangeKind.DDGM)
		{
			if (num12 > 0f)
			{
				this.Settings.LabelScale.DrawFrame(true, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f + num10 + num11), -(int)Measurement2.ScaleUp(0.75f))), b);
				this.Settings.LabelScale.DrawSlider(false, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num10 - num11), -(int)Measurement2.ScaleUp(0.75f))), b);
			}
			else
			{
				this.Settings.LabelScale.DrawFrame(true, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f + num10 + num11), -(int)(Measurement2.ScaleUp(1f) + Math.Abs(num12)))), b);
				this.Settings.LabelScale.DrawSlider(false, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num10 - num11), -(int)(Measurement2.ScaleUp(1f) + Math.Abs(num12)))), b);
			}
		}
		// The body is filled after the outer legs and markers, so its white area covers anything
		// they drew inside it.
		b.FillRectangle(Brushes.White, body);
		b.DrawRectangle(Pens.Black, body);
		// The inner leg is legWidth wide and spans centre - num10 - num11 to centre -
		// SeparatorHeight/2 - num11. This leaves a num11 gap between it and the body.
		leg = new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - num10 - num11), -(int)depth.ToAlternateValue())), new Size((int)legWidth.ToAlternateValue(), (int)legHeight.ToAlternateValue()));
		if (num12 < 0f)
		{
			leg.Height += (int)Math.Abs(num12);
			leg.Offset(0, (int)num12);
		}
		b.FillRectangle(Brushes.White, leg);
		b.DrawRectangle(Pens.Black, leg);
		// Adding body width, leg width and 2 × num11 moves the leg to start at centre +
		// SeparatorHeight/2 + num11, the mirror of the left inner leg.
		leg.Offset(body.Width + leg.Width + num11 * 2, 0);
		b.FillRectangle(Brushes.White, leg);
		b.DrawRectangle(Pens.Black, leg);
	}

	internal virtual void DrawMarkers(Point a, Graphics b)
	{
		// The gap is the display-unit difference between TickOffset and DefaultSize. Wrapping it
		// as an AFFICHAGE measurement lets it be read back with ToAlternateValue, like the other
		// lengths.
		Measurement2 gap = new Measurement2(this.Settings.TickOffset.ToDisplayValue() - this.Settings.DefaultSize.ToDisplayValue(), DimensionUnit.AFFICHAGE);
		// The strip's height is positive only while TickSize exceeds 2.5 × gap. For example, with
		// height 300, TickOffset 20, TickSize 100 and gap 10, the strip runs from 192 to 267 and the vertical
		// line from 194 to 266.
		b.FillRectangle(Brushes.White, new Rectangle(Point.Add(a, new Size(-1, (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.25f * gap.ToAlternateValue()))), new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.Settings.TickSize.ToAlternateValue() - 2.5f * gap.ToAlternateValue()))));
		// The vertical line sits 1.5 × Diameter in from the left edge. It starts 0.15 × gap inside
		// each end of the white strip.
		Point point = Point.Add(a, new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.4f * gap.ToAlternateValue())));
		Point point2 = Point.Add(a, new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - 1.4f * gap.ToAlternateValue())));
		b.DrawLine(Pens.Black, point, point2);
		// These two diagonals run from the bar's left edge at the strip's top and bottom to the
		// ends of the vertical line. Together they close a bracket that narrows toward the line.
		b.DrawLine(Pens.Black, Point.Add(a, new Size(0, (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.25f * gap.ToAlternateValue()))), Point.Add(a, new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.4f * gap.ToAlternateValue()))));
		b.DrawLine(Pens.Black, Point.Add(a, new Size(0, (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - 1.25f * gap.ToAlternateValue()))), Point.Add(a, new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - 1.4f * gap.ToAlternateValue()))));
		// The +2 shifts the right strip inward, so it does not cover the mirrored vertical line at
		// width - 1.5 × Diameter.
		b.FillRectangle(Brushes.White, new Rectangle(Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() - this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f + 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.25f * gap.ToAlternateValue()))), new Size((int)(this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.Settings.TickSize.ToAlternateValue() - 2.5f * gap.ToAlternateValue()))));
		// The right-hand vertical line and diagonals mirror the left ones, with every x measured
		// back from barLayout.Width.
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() - this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.4f * gap.ToAlternateValue()))), Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() - this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - 1.4f * gap.ToAlternateValue()))));
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)this.barLayout.Width.ToAlternateValue(), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.25f * gap.ToAlternateValue()))), Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() - this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue() + 1.4f * gap.ToAlternateValue()))));
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)this.barLayout.Width.ToAlternateValue(), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - 1.25f * gap.ToAlternateValue()))), Point.Add(a, new Size((int)(this.barLayout.Width.ToAlternateValue() - this.barLayout.BoltSetItem.Diameter.ToAlternateValue() * 1.5f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - 1.4f * gap.ToAlternateValue()))));
	}
}
