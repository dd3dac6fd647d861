/*
 * Draws outline sketches of a plate assembly onto a Graphics surface, centred horizontally on the
 * layout width and measured from origin a, with Parameters.PlateMode choosing the shape.
 * DrawDimension first draws a body box for every mode except xli, then adds parts for xlj, xln,
 * xlo or the xlk/xll/xlm group. Other modes stop at an early return, so xli draws nothing and any
 * unlisted mode draws only the body box. Parts are drawn in paint order, often filled white and
 * then outlined, so each later part hides the lines it overlaps. DrawTicks separately draws two
 * mirrored edge brackets.
 */
using System;
using System.Drawing;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
	/// <summary>
	/// c only matters for xlk and xll, where it decides which of the two draws the guide frame and
	/// slider.
	/// </summary>
	internal virtual void DrawDimension(Point a, Graphics b, bool c)
	{
		if (this.Parameters.PlateMode != Anchor3.xli)
		{
			float shift = this.Parameters.LeftOffset.ToPixels();
			// Width is ExtraOffset plus ToPixels(0.5); height starts as LabelSize plus LeftOffset,
			// so a negative LeftOffset shortens it here.
			SizeF size = new SizeF(this.Parameters.ExtraOffset.ToPixels() + Dimension.ToPixels(0.5f), this.Parameters.LabelSize.ToPixels() + this.Parameters.LeftOffset.ToPixels());
			if (this.Parameters.IsSimple && this.Parameters.Orientation == Anchor2.xkp)
			{
				size.Height += Dimension.ToPixels(1.75f);
			}
			else
			{
				size.Height += Dimension.ToPixels(0.1f);
			}
			// Centred by subtracting half the box width from half the layout width: a 400 px
			// layout and a 120 px box put the box at x 140 to 260.
			Rectangle body = new Rectangle(Point.Add(a, new Size((int)(this.Layout.Width.ToPixels() / 2f - size.Width / 2f), 0)), size.ToSize());
			// Negative LeftOffset raises the top while keeping the bottom: with LabelSize 100,
			// shift -30 and extra 10 the box spans a.Y to a.Y+80, then a.Y-30 to a.Y+80.
			if (shift < 0f)
			{
				body.Height += (int)Math.Abs(shift);
				body.Offset(0, (int)shift);
			}
			b.DrawRectangle(Pens.Black, body);
			// The white fill, 1 px in from each side and 4 px higher, wipes the top edge between
			// the side lines and leaves the sides and bottom.
			body.Inflate(-1, 0);
			body.Offset(0, -4);
			b.FillRectangle(Brushes.White, body);
			// The feet are placed from the shrunk and shifted fill rectangle, not the drawn
			// outline, so they must come after the two adjustments above.
			if (this.Parameters.IsSimple && this.Parameters.Orientation == Anchor2.xkp)
			{
				Size footSize = new Size((int)Dimension.ToPixels(0.75f), (int)Dimension.ToPixels(0.5f));
				Point location = Point.Subtract(new Point(body.Left, body.Bottom), new Size(0, (int)Dimension.ToPixels(1.35f)));
				Rectangle foot = new Rectangle(location, footSize);
				b.DrawRectangle(Pens.Black, foot);
				// The fill moves 4 px outward and loses 1 px top and bottom, so it erases the
				// foot's outer edge and the body wall beside it while keeping the foot's top and
				// bottom lines.
				foot.Offset(-4, 0);
				foot.Inflate(0, -1);
				b.FillRectangle(Brushes.White, foot);
				// Mirrors the first foot: its right edge sits on the fill rectangle's right edge.
				location = Point.Subtract(new Point(body.Right, body.Bottom), new Size(footSize.Width, (int)Dimension.ToPixels(1.35f)));
				foot = new Rectangle(location, footSize);
				b.DrawRectangle(Pens.Black, foot);
				foot.Offset(4, 0);
				foot.Inflate(0, -1);
				b.FillRectangle(Brushes.White, foot);
			}
		}
		if (this.Parameters.PlateMode == Anchor3.xlj)
		{
			float margin = 0.5f;
			float halfSpan = this.Parameters.ExtraOffset.ToPixels() / 2f + Dimension.ToPixels(margin);
			int gap = (int)Dimension.ToPixels(0.0625f);
			float shift = this.Parameters.LeftOffset.ToPixels();
			// A shift of exactly zero takes the else branch, so the guides sit ToPixels(1) above a
			// rather than ToPixels(0.75).
			if (shift > 0f)
			{
				// The frame goes right of the core and the slider left of it, each halfSpan plus
				// gap from the centre.
				this.Parameters.GuideSize.DrawFrame(true, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f + halfSpan + gap), -(int)Dimension.ToPixels(0.75f))), b);
				this.Parameters.GuideSize.DrawSlider(false, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - halfSpan - gap), -(int)Dimension.ToPixels(0.75f))), b);
			}
			else
			{
				this.Parameters.GuideSize.DrawFrame(true, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f + halfSpan + gap), -(int)(Dimension.ToPixels(1f) + Math.Abs(shift)))), b);
				this.Parameters.GuideSize.DrawSlider(false, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - halfSpan - gap), -(int)(Dimension.ToPixels(1f) + Math.Abs(shift)))), b);
			}
			if (shift > 0f)
			{
				b.DrawRectangle(Pens.Black, new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - this.Parameters.ExtraOffset.ToPixels() / 2f), -(int)Dimension.ToPixels(1.375f))), new Size((int)this.Parameters.ExtraOffset.ToPixels(), (int)Dimension.ToPixels(0.75f))));
			}
			else
			{
				b.DrawRectangle(Pens.Black, new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - this.Parameters.ExtraOffset.ToPixels() / 2f), -(int)(Dimension.ToPixels(1.375f) + Math.Abs(shift)))), new Size((int)this.Parameters.ExtraOffset.ToPixels(), (int)Dimension.ToPixels(0.75f))));
			}
			// The core is raised by a negative shift but not heightened, unlike the side plates
			// below.
			Rectangle core = new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - this.Parameters.ExtraOffset.ToPixels() / 2f), -(int)Dimension.ToPixels(1.75f))), new Size((int)this.Parameters.ExtraOffset.ToPixels(), (int)Dimension.ToPixels(2f)));
			if (shift < 0f)
			{
				core.Offset(0, (int)shift);
			}
			// Filled after the guides and the smaller box so that it covers them where they
			// overlap.
			b.FillRectangle(Brushes.White, core);
			b.DrawRectangle(Pens.Black, core);
			// The left side plate's left edge lines up with the slider position computed above.
			Rectangle side = new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - halfSpan - gap), -(int)Dimension.ToPixels(2.5f))), new Size((int)Dimension.ToPixels(margin), (int)Dimension.ToPixels(5f)));
			if (shift < 0f)
			{
				side.Height += (int)Math.Abs(shift);
				side.Offset(0, (int)shift);
			}
			b.FillRectangle(Brushes.White, side);
			b.DrawRectangle(Pens.Black, side);
			// This mirrors the side plate to gap past the core's right edge. For example, with
			// center 200, ExtraOffset 100, margin 20 px and gap 5, the left plate spans 125–145 and the
			// right one starts at 255.
			side.Offset(core.Width + side.Width + gap * 2, 0);
			b.FillRectangle(Brushes.White, side);
			b.DrawRectangle(Pens.Black, side);
			return;
		}
		if (this.Parameters.PlateMode == Anchor3.xln)
		{
			// Outer frame is ExtraOffset plus ToPixels(0.5) wide and centred; its top sits
			// LeftOffset below a, raised by half the LabelSize and ToPixels(0.25).
			Rectangle frame = new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - (this.Parameters.ExtraOffset.ToPixels() + Dimension.ToPixels(0.5f)) / 2f), (int)(this.Parameters.LeftOffset.ToPixels() - this.Parameters.LabelSize.ToPixels() / 2f - Dimension.ToPixels(0.25f)))), new Size((int)(this.Parameters.ExtraOffset.ToPixels() + Dimension.ToPixels(0.5f)), (int)Dimension.ToPixels(2f)));
			// Shrinking by k top and bottom, then by k again and moving down k, makes the inner
			// rectangle share the outer one's bottom edge exactly in pixels.
			frame.Inflate(0, -(int)Dimension.ToPixels(0.25f));
			b.DrawRectangle(Pens.Black, frame);
			frame.Inflate(-(int)Dimension.ToPixels(0.5f), -(int)Dimension.ToPixels(0.25f));
			frame.Offset(0, (int)Dimension.ToPixels(0.25f));
			b.DrawRectangle(Pens.Black, frame);
			// This fill, 1 px in and 1 px lower, keeps the inner top line but wipes most of its
			// bottom line, which is also the outer frame's bottom edge.
			frame.Inflate(-1, 0);
			frame.Offset(0, 1);
			b.FillRectangle(Brushes.White, frame);
			SizeF slotOffset = new SizeF(Dimension.ToPixels(0.1f), Dimension.ToPixels(0.05f));
			SizeF slotSize = new SizeF(Dimension.ToPixels(0.2f), Dimension.ToPixels(1f));
			// Slots are placed from the fill rectangle's corner, so they depend on the inflate and
			// offset steps above.
			Rectangle slot = new Rectangle(Point.Add(frame.Location, slotOffset.ToSize()), slotSize.ToSize());
			b.DrawRectangle(Pens.Black, slot);
			Rectangle slot2 = slot;
			// The second slot is shifted by the fill width minus its own width and 2 px, placing
			// it near the fill's right side.
			slot2.Offset(frame.Width - slot2.Width - 2, 0);
			b.DrawRectangle(Pens.Black, slot2);
			SizeF holeSize = new SizeF(Dimension.ToPixels(0.3f), Dimension.ToPixels(0.75f));
			// The hole starts ToPixels(0.54) plus half its own width right of the first slot.
			SizeF holeOffset = new SizeF(Dimension.ToPixels(0.54f) + holeSize.Width / 2f, Dimension.ToPixels(0.12f));
			Rectangle hole = new Rectangle(Point.Add(slot.Location, holeOffset.ToSize()), holeSize.ToSize());
			b.DrawRectangle(Pens.Black, hole);
			// These four lines join the facing corners of each slot to the hole's corners.
			b.DrawLine(Pens.Black, new Point(slot.Right, slot.Top), new Point(hole.Left, hole.Top));
			b.DrawLine(Pens.Black, new Point(slot.Right, slot.Bottom), new Point(hole.Left, hole.Bottom));
			b.DrawLine(Pens.Black, new Point(slot2.Left, slot2.Top), new Point(hole.Right, hole.Top));
			b.DrawLine(Pens.Black, new Point(slot2.Left, slot2.Bottom), new Point(hole.Right, hole.Bottom));
			return;
		}
		if (this.Parameters.PlateMode == Anchor3.xlo)
		{
			Rectangle boss = new Rectangle(a, new Size((int)Dimension.ToPixels(0.75f), (int)Dimension.ToPixels(1.18f)));
			// The boss is centred, and its bottom edge lands LeftOffset below a.
			boss.Offset((int)(layout.Width.ToPixels() / 2f - boss.Width / 2f), (int)(this.Parameters.LeftOffset.ToPixels() - boss.Height));
			b.DrawRectangle(Pens.Black, boss);
			float spacing = 0.2f;
			Size lugSize = new Size((int)Dimension.ToPixels(0.375f), (int)Dimension.ToPixels(1f));
			Rectangle leftLug = new Rectangle(boss.Location, lugSize);
			// Each lug sits spacing away from the boss side and spacing below its top; the right
			// lug mirrors the left.
			leftLug.Offset(-(lugSize.Width + (int)Dimension.ToPixels(spacing)), (int)Dimension.ToPixels(spacing));
			b.DrawRectangle(Pens.Black, leftLug);
			Rectangle rightLug = new Rectangle(boss.Location, lugSize);
			rightLug.Offset(boss.Width + (int)Dimension.ToPixels(spacing), (int)Dimension.ToPixels(spacing));
			b.DrawRectangle(Pens.Black, rightLug);
			return;
		}
		// Only xlk, xll and xlm continue to the column-and-plates drawing.
		if (this.Parameters.PlateMode != Anchor3.xlk && this.Parameters.PlateMode != Anchor3.xll && this.Parameters.PlateMode != Anchor3.xlm)
		{
			return;
		}
		Dimension depth = new Dimension(35f, DimensionUnit.Inch);
		Dimension plateHeight = this.Parameters.ResolvedOffset.Copy();
		Dimension plateWidth = this.Parameters.InnerMargin.Copy();
		// spread is the distance from the centre to the outer edge of an inner plate.
		float spread = this.Parameters.ExtraOffset.ToPixels() / 2f + plateWidth.ToPixels();
		int clearance = (int)Dimension.MillimetersToPixels(5f);
		float drop = this.Parameters.LeftOffset.ToPixels();
		// The column is raised by a negative drop but keeps its 40 mm height.
		Rectangle column = new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - this.Parameters.ExtraOffset.ToPixels() / 2f), -(int)depth.ToPixels())), new Size((int)this.Parameters.ExtraOffset.ToPixels(), (int)Dimension.MillimetersToPixels(40f)));
		if (drop < 0f)
		{
			column.Offset(0, (int)drop);
		}
		// Each outer plate is GuideGap wide and touches the outer side of its inner plate. The inner
		// plate stays clearance away from the column.
		Rectangle plate = new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - spread - clearance - this.Parameters.GuideGap.ToPixels()), -(int)depth.ToPixels())), new Size((int)this.Parameters.GuideGap.ToPixels(), (int)plateHeight.ToPixels()));
		if (drop < 0f)
		{
			plate.Height += (int)Math.Abs(drop);
			plate.Offset(0, (int)drop);
		}
		b.FillRectangle(Brushes.White, plate);
		b.DrawRectangle(Pens.Black, plate);
		// Mirrors the outer plate: centre 300, ExtraOffset 100, InnerMargin 20, clearance 20 and
		// GuideGap 10 put the left plate at 200 to 210 and the right at 390 to 400, around a
		// column at 250 to 350.
		plate.Offset(column.Width + plate.Width + clearance * 2 + (int)(plateWidth.ToPixels() * 2f), 0);
		b.FillRectangle(Brushes.White, plate);
		b.DrawRectangle(Pens.Black, plate);
		// xlm always draws the guides; xlk only when c is false and xll only when c is true.
		if ((!c && this.Parameters.PlateMode == Anchor3.xlk) || (c && this.Parameters.PlateMode == Anchor3.xll) || this.Parameters.PlateMode == Anchor3.xlm)
		{
			if (drop > 0f)
			{
				// The frame and slider x positions fall on the outer edges of the right and left
				// inner plates.
				this.Parameters.GuideSize.DrawFrame(true, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f + spread + clearance), -(int)Dimension.ToPixels(0.75f))), b);
				this.Parameters.GuideSize.DrawSlider(false, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - spread - clearance), -(int)Dimension.ToPixels(0.75f))), b);
			}
			else
			{
				this.Parameters.GuideSize.DrawFrame(true, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f + spread + clearance), -(int)(Dimension.ToPixels(1f) + Math.Abs(drop)))), b);
				this.Parameters.GuideSize.DrawSlider(false, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - spread - clearance), -(int)(Dimension.ToPixels(1f) + Math.Abs(drop)))), b);
			}
		}
		// Column and inner plates are painted after the guides so their white fills hide any
		// overlap.
		b.FillRectangle(Brushes.White, column);
		b.DrawRectangle(Pens.Black, column);
		// The inner plates are InnerMargin wide and start clearance outside the column; a zero
		// drop leaves them unadjusted.
		plate = new Rectangle(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2f - spread - clearance), -(int)depth.ToPixels())), new Size((int)plateWidth.ToPixels(), (int)plateHeight.ToPixels()));
		if (drop < 0f)
		{
			plate.Height += (int)Math.Abs(drop);
			plate.Offset(0, (int)drop);
		}
		b.FillRectangle(Brushes.White, plate);
		b.DrawRectangle(Pens.Black, plate);
		plate.Offset(column.Width + plate.Width + clearance * 2, 0);
		b.FillRectangle(Brushes.White, plate);
		b.DrawRectangle(Pens.Black, plate);
	}

	internal virtual void DrawTicks(Point a, Graphics b)
	{
		// inset is the difference between EdgeMargin and DefaultOffset, held in inches so ToPixels
		// can scale it.
		Dimension inset = new Dimension(this.Parameters.EdgeMargin.ToInches() - this.Parameters.DefaultOffset.ToInches(), DimensionUnit.Inch);
		// The bracket band is EdgeSpacing tall and ends EdgeMargin above the layout height, both
		// measured from a.
		float top = layout.Height.ToPixels() - this.Parameters.EdgeMargin.ToPixels() - this.Parameters.EdgeSpacing.ToPixels();
		float bottom = layout.Height.ToPixels() - this.Parameters.EdgeMargin.ToPixels();
		// Bracket width is 1.5 times the bolt diameter, so a 10 px bolt gives 15 px.
		float tickWidth = layout.BoltGeometry.Diameter.ToPixels() * 1.5f;
		float right = layout.Width.ToPixels();
		// This assumes EdgeSpacing exceeds 2.5 × inset, otherwise the height is zero or negative. For
		// example, EdgeSpacing 100 and inset 8 give a fill from top+10 to bottom−10.
		Size tickSize = new Size((int)tickWidth, (int)(this.Parameters.EdgeSpacing.ToPixels() - 2.5f * inset.ToPixels()));
		// The left white fill starts 1 px left of a so it covers the layout edge line.
		b.FillRectangle(Brushes.White, new Rectangle(Point.Add(a, new Size(-1, (int)(top + 1.25f * inset.ToPixels()))), tickSize));
		// Vertical stroke of the left bracket, inset 1.4 × inset from the band ends.
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)tickWidth, (int)(top + 1.4f * inset.ToPixels()))), Point.Add(a, new Size((int)tickWidth, (int)(bottom - 1.4f * inset.ToPixels()))));
		// The two slanted strokes run from the layout edge at 1.25 × inset to the vertical
		// stroke's ends at 1.4 × inset.
		b.DrawLine(Pens.Black, Point.Add(a, new Size(0, (int)(top + 1.25f * inset.ToPixels()))), Point.Add(a, new Size((int)tickWidth, (int)(top + 1.4f * inset.ToPixels()))));
		b.DrawLine(Pens.Black, Point.Add(a, new Size(0, (int)(bottom - 1.25f * inset.ToPixels()))), Point.Add(a, new Size((int)tickWidth, (int)(bottom - 1.4f * inset.ToPixels()))));
		// The right bracket mirrors the left about right minus tickWidth, with its fill starting 2
		// px further right.
		b.FillRectangle(Brushes.White, new Rectangle(Point.Add(a, new Size((int)(right - tickWidth + 2f), (int)(top + 1.25f * inset.ToPixels()))), tickSize));
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)(right - tickWidth), (int)(top + 1.4f * inset.ToPixels()))), Point.Add(a, new Size((int)(right - tickWidth), (int)(bottom - 1.4f * inset.ToPixels()))));
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)right, (int)(top + 1.25f * inset.ToPixels()))), Point.Add(a, new Size((int)(right - tickWidth), (int)(top + 1.4f * inset.ToPixels()))));
		b.DrawLine(Pens.Black, Point.Add(a, new Size((int)right, (int)(bottom - 1.25f * inset.ToPixels()))), Point.Add(a, new Size((int)(right - tickWidth), (int)(bottom - 1.4f * inset.ToPixels()))));
	}
}
