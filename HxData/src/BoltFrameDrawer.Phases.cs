/*
 * Draws the pieces of a framed bar diagram with System.Drawing onto a Graphics the caller
 * supplies, each piece placed relative to a given location point. Sizes come from the barLayout,
 * Geometry and Settings measurements, read through ToAlternateValue, plus fixed
 * Measurement2.ScaleUp amounts. Most shapes are filled white and then outlined black, and later
 * white fills deliberately paint over earlier black strokes, so the order of the drawing calls
 * inside each method decides what stays visible. The mode-driven end decoration, the footer
 * trapezoid with its optional post or hinge, and the slotted bar are separate entry points that a
 * caller combines.
 */
using System;
using System.Drawing;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings> {
	
	/// <summary>
	/// Picks the end decoration from mode; every case draws relative to location, with x growing
	/// right and y growing down.
	/// </summary>
	internal virtual void PaintPhases(ArrangementMode mode, System.Drawing.Point location, System.Drawing.Graphics graphics)
	{
		switch (mode)
		{
			// Angled ends: a top edge with both corners cut at a fixed angle of 0.349 radians
			// (about 20 degrees), and a bolt near each corner.
			case ArrangementMode.Angled: {
			float chamfer;
			float chamferHeight;
			Point leftBolt;
			Point rightBolt;
			float boltHeight;
			Rectangle boltRect;
			Rectangle boltHead;
			Rectangle boltGap;
			Point[] rightFill;
			Point[] leftFill;
			Point[] rightCorner;
			Point[] leftCorner;
			// Example: width 200 gives chamfer 45 and chamferHeight 45 * tan(0.349) ≈ 16.4, which
			// the casts below truncate to 16 pixels.
			chamfer = barLayout.Width.ToAlternateValue() * 0.225f;
			chamferHeight = chamfer * (float) Math.Tan(0.34906584f);
			// Blanks the top strip first, one pixel left and above location and two pixels wider
			// than the bar, so the edges below are drawn on white.
			graphics.FillRectangle(System.Drawing.Brushes.White, new Rectangle(System.Drawing.Point.Subtract(location, new Size(1, 1)), new Size((int) barLayout.Width.ToAlternateValue() + 2, (int) chamferHeight)));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size(0, (int) chamferHeight)), System.Drawing.Point.Add(location, new Size((int) chamfer, 0)));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) barLayout.Width.ToAlternateValue(), (int) chamferHeight)), System.Drawing.Point.Add(location, new Size((int) (barLayout.Width.ToAlternateValue() - chamfer), 0)));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) chamfer, 0)), System.Drawing.Point.Add(location, new Size((int) (barLayout.Width.ToAlternateValue() - chamfer), 0)));
			leftBolt = System.Drawing.Point.Add(location, new System.Drawing.Size((int) (barLayout.Width.ToAlternateValue() * 0.115), 0));
			rightBolt = System.Drawing.Point.Add(location, new System.Drawing.Size((int) (barLayout.Width.ToAlternateValue() * 0.865), 0));
			// Computed with the same formula as chamferHeight, so each bolt shank reaches exactly
			// down to where a slanted edge meets its side.
			boltHeight = barLayout.Width.ToAlternateValue() * 0.225f * (float) Math.Tan(0.34906584f);
			boltRect = new Rectangle(leftBolt, new Size((int) (barLayout.Width.ToAlternateValue() * 0.02f), (int) boltHeight));
			graphics.FillRectangle(System.Drawing.Brushes.White, boltRect);
			graphics.DrawRectangle(System.Drawing.Pens.Black, boltRect);
			// The head ellipse sits slightly left of the shank, at 65% of its height, and is drawn
			// over the shank's outline.
			boltHead = new Rectangle(System.Drawing.Point.Add(leftBolt, new Size((int) - (barLayout.Width.ToAlternateValue() * 0.0175f), (int) (boltHeight * 0.65f))), new Size((int) (boltHeight * 0.6f), (int) (boltHeight * 0.4f)));
			graphics.FillEllipse(System.Drawing.Brushes.White, boltHead);
			graphics.DrawEllipse(System.Drawing.Pens.Black, boltHead);
			// Fills the shank's inside white again, from 1 pixel in and 3 pixels down, to clear
			// the part of the head's outline that crosses it, so the shank appears in front of the
			// head.
			boltGap = new Rectangle(System.Drawing.Point.Add(leftBolt, new Size(1, 3)), new Size((int) (barLayout.Width.ToAlternateValue() * 0.02f) - 2, (int) (boltHeight * 0.75f)));
			graphics.FillRectangle(System.Drawing.Brushes.White, boltGap);
			boltRect = new Rectangle(rightBolt, new Size((int) (barLayout.Width.ToAlternateValue() * 0.02f), (int) boltHeight));
			graphics.FillRectangle(System.Drawing.Brushes.White, boltRect);
			graphics.DrawRectangle(System.Drawing.Pens.Black, boltRect);
			boltHead = new Rectangle(System.Drawing.Point.Add(rightBolt, new Size((int) - (barLayout.Width.ToAlternateValue() * 0.0175f), (int) (boltHeight * 0.65f))), new Size((int) (boltHeight * 0.6f), (int) (boltHeight * 0.4f)));
			graphics.FillEllipse(System.Drawing.Brushes.White, boltHead);
			graphics.DrawEllipse(System.Drawing.Pens.Black, boltHead);
			boltGap = new Rectangle(System.Drawing.Point.Add(rightBolt, new Size(1, 3)), new Size((int) (barLayout.Width.ToAlternateValue() * 0.02f) - 2, (int) (boltHeight * 0.75f)));
			graphics.FillRectangle(System.Drawing.Brushes.White, boltGap);
			// These triangles are filled after the bolts, so they paint over any part of a bolt
			// that lies above a slanted edge. Their corners sit one pixel higher than the black
			// edge lines, so those lines stay visible.
			rightCorner = new Point[3];
			rightCorner[0] = System.Drawing.Point.Add(location, new Size((int) barLayout.Width.ToAlternateValue(), (int) (boltHeight - 1)));
			rightCorner[1] = System.Drawing.Point.Add(location, new Size((int) (barLayout.Width.ToAlternateValue() - barLayout.Width.ToAlternateValue() * 0.225f), - 1));
			rightCorner[2] = System.Drawing.Point.Add(location, new Size((int) barLayout.Width.ToAlternateValue(), - 1));
			rightFill = rightCorner;
			graphics.FillPolygon(System.Drawing.Brushes.White, rightFill);
			leftCorner = new Point[3];
			leftCorner[0] = System.Drawing.Point.Add(location, new Size(0, (int) (boltHeight - 1)));
			leftCorner[1] = System.Drawing.Point.Add(location, new Size((int) (barLayout.Width.ToAlternateValue() * 0.225f), - 1));
			leftCorner[2] = System.Drawing.Point.Add(location, new Size(0, - 1));
			leftFill = leftCorner;
			graphics.FillPolygon(System.Drawing.Brushes.White, leftFill);
			// White outlines sized in ScaleUp units rather than from the bar width, drawn last
			// over each bolt's top so they overwrite the strokes they cross.
			graphics.DrawRectangle(System.Drawing.Pens.White, new Rectangle(System.Drawing.Point.Add(leftBolt, new Size(1, 0)), new Size((int) Measurement2.ScaleUp(0.2f) - 2, (int) Measurement2.ScaleUp(1.5f))));
			graphics.DrawRectangle(System.Drawing.Pens.White, new Rectangle(System.Drawing.Point.Add(rightBolt, new Size(1, 0)), new Size((int) Measurement2.ScaleUp(0.2f) - 2, (int) Measurement2.ScaleUp(1.5f))));
			break;
			
			}
			
			
			// Hooked ends: the outer 20% on each side is blanked to hookSize deep, then a hook
			// shape is drawn at 0.2 and 0.8 of the geometry width.
			case ArrangementMode.Hooked: {
			Measurement2 hookSize;
			Rectangle leftBlank;
			Rectangle rightBlank;
			// Clone gives a separate Measurement2 that is only read here.
			hookSize = this.Settings.ContentWidth.Clone();
			leftBlank = new Rectangle(System.Drawing.Point.Subtract(location, new Size(1, 1)), new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f), (int) hookSize.ToAlternateValue()));
			graphics.FillRectangle(System.Drawing.Brushes.White, leftBlank);
			// The right blank starts one pixel above location and is 5 pixels wider than the left
			// one, so it reaches past the right edge.
			rightBlank = new Rectangle(System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.8f), - 1)), new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f) + 5, (int) hookSize.ToAlternateValue()));
			graphics.FillRectangle(System.Drawing.Brushes.White, rightBlank);
			// Circles of diameter hookSize/2 at 70% of hookSize depth; the left one starts at 0.2
			// width and the right one ends at 0.8 width, so they mirror each other.
			graphics.DrawEllipse(System.Drawing.Pens.Black, new Rectangle(System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f), (int) (hookSize.ToAlternateValue() * 0.7f))), new Size((int) (hookSize.ToAlternateValue() / 2), (int) (hookSize.ToAlternateValue() / 2))));
			// A white patch across each circle at 90% depth breaks its outline, leaving an open
			// hook curve.
			graphics.FillRectangle(System.Drawing.Brushes.White, new Rectangle(System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f - 2), (int) (hookSize.ToAlternateValue() * 0.9f))), new Size((int) (hookSize.ToAlternateValue() / 3), (int) (hookSize.ToAlternateValue() * 0.09f))));
			graphics.DrawEllipse(System.Drawing.Pens.Black, new Rectangle(System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.8f - hookSize.ToAlternateValue() / 2), (int) (hookSize.ToAlternateValue() * 0.7f))), new Size((int) (hookSize.ToAlternateValue() / 2), (int) (hookSize.ToAlternateValue() / 2))));
			graphics.FillRectangle(System.Drawing.Brushes.White, new Rectangle(System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.8f) - 2, (int) (hookSize.ToAlternateValue() * 0.9f))), new Size((int) (hookSize.ToAlternateValue() / 3), (int) (hookSize.ToAlternateValue() * 0.09f))));
			// Short base lines at full hookSize depth along the outer fifths on each side.
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size(0, (int) hookSize.ToAlternateValue())), System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f), (int) hookSize.ToAlternateValue())));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.8f), (int) hookSize.ToAlternateValue())), System.Drawing.Point.Add(location, new Size((int) this.Geometry.Width.ToAlternateValue(), (int) hookSize.ToAlternateValue())));
			// Each hook side leans outward, from 0.2 to 0.17 width (and 0.8 to 0.83 on the right),
			// ending at 90% depth, where a short horizontal stroke closes it.
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f), 0)), System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.17f), (int) (hookSize.ToAlternateValue() * 0.9f))));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.8f), 0)), System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.83f), (int) (hookSize.ToAlternateValue() * 0.9f))));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.2f), (int) (hookSize.ToAlternateValue() * 0.9f))), System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.17f), (int) (hookSize.ToAlternateValue() * 0.9f))));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.8f), (int) (hookSize.ToAlternateValue() * 0.9f))), System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Width.ToAlternateValue() * 0.83f), (int) (hookSize.ToAlternateValue() * 0.9f))));
			break;
			
			}
			
			// The markers are drawn first so the Hooked white fills then paint over any marker
			// part inside the blanked areas. The recursive call cannot loop, because the Hooked
			// case does not call back.
			case ArrangementMode.HookedWithMarkers:
			DrawMarkers(location, graphics);
			PaintPhases(ArrangementMode.Hooked, location, graphics);
			break;
			
			// Any other mode draws nothing.
			default:
			break;
		}
	}
	
	
	internal virtual void PaintMarker(System.Drawing.Point location, System.Drawing.Graphics graphics, bool showDetail)
	{
		// Nothing is drawn for any other FooterKind mode.
		if (this.Settings.FooterKind == ArrangementMode.Hooked)
		{
			float depth;
			float top;
			float width;
			float margin;
			float span;
			Rectangle plate;
			float inset;
			double angle;
			double shift;
			Point leftTop;
			Point rightTop;
			Point leftBottom;
			Point rightBottom;
			
			
			// Example: width 200 gives margin 40, span 100 and inset (200 - 80 - 100) / 2 = 10, so
			// the top edge runs from 50 to 150 and the bottom from 40 to 160, a trapezoid widening
			// downward.
			depth = this.Settings.ContentHeight.ToAlternateValue();
			top = this.Geometry.Height.ToAlternateValue() - depth;
			width = this.Geometry.Width.ToAlternateValue();
			margin = width * 0.2f;
			span = width * 0.5f;
			inset = (width - margin * 2 - span) / 2;
			// The white plate covers the trapezoid's full bottom width, shifted 3 pixels down, and
			// is filled before the black lines so it does not cover them.
			plate = new Rectangle(System.Drawing.Point.Add(location, new SizeF(margin, top).ToSize()), new SizeF(width - margin * 2, depth).ToSize());
			plate.Offset(0, 3);
			graphics.FillRectangle(System.Drawing.Brushes.White, plate);
			leftTop = System.Drawing.Point.Add(location, new SizeF(margin + inset, top).ToSize());
			rightTop = System.Drawing.Point.Add(leftTop, new SizeF(span, 0).ToSize());
			graphics.DrawLine(System.Drawing.Pens.Black, leftTop, rightTop);
			leftBottom = System.Drawing.Point.Add(location, new SizeF(margin, this.Geometry.Height.ToAlternateValue()).ToSize());
			rightBottom = System.Drawing.Point.Add(leftBottom, new SizeF(span + inset * 2, 0).ToSize());
			graphics.DrawLine(System.Drawing.Pens.Black, leftBottom, leftTop);
			graphics.DrawLine(System.Drawing.Pens.Black, rightTop, rightBottom);
			// Without detail only the trapezoid outline is drawn.
			if (!showDetail)
			{
				return;
			}

			
			// True when the moveable frame height plus TitleWidth lies below the trapezoid's top,
			// so only the part under that line is left for the detail.
			if (this.Geometry.Height.ToAlternateValue() - (this.Geometry.MoveableFrameHeight.ToAlternateValue() + this.Settings.TitleWidth.ToAlternateValue()) < depth)
			{
				float available;
				Point cutLeft;
				Point cutRight;
				
				
				// Remaining depth below the moveable frame plus the TitleWidth gap. The cut is widened by
				// shift on each side so its ends land on the slanted sides. Example: depth 40,
				// inset 10, available 30 gives shift 10*10/40 = 2.5, so the cut starts at inset
				// 7.5.
				available = this.Geometry.Height.ToAlternateValue() - (this.Geometry.MoveableFrameHeight.ToAlternateValue() + this.Settings.TitleWidth.ToAlternateValue());
				// Moves top to the cut line. Together with depth = available below, this makes the
				// post or hinge start at the cut rather than at the trapezoid's top.
				top = this.Geometry.MoveableFrameHeight.ToAlternateValue() + this.Settings.TitleWidth.ToAlternateValue();
				angle = Math.Atan((double) (inset / depth));
				shift = (depth - available) * Math.Tan(angle);
				cutLeft = System.Drawing.Point.Add(location, new SizeF(margin + (float) (inset - shift), this.Geometry.MoveableFrameHeight.ToAlternateValue() + this.Settings.TitleWidth.ToAlternateValue()).ToSize());
				cutRight = System.Drawing.Point.Add(cutLeft, new SizeF(span + (float) (shift * 2), 0).ToSize());
				graphics.DrawLine(System.Drawing.Pens.Black, cutLeft, cutRight);
				depth = available;
			}

			
			// The post is centred on half the geometry width and runs from top for depth pixels,
			// both possibly shortened by the cut above.
			if (barLayout.DrawBackPost)
			{
				float postWidth;
				float center;
				Rectangle post;
				
				
				postWidth = this.Settings.Offset.ToAlternateValue();
				center = width / 2;
				post = new Rectangle(System.Drawing.Point.Add(location, new SizeF(center - postWidth / 2, top).ToSize()), new SizeF(postWidth, depth).ToSize());
				graphics.DrawRectangle(System.Drawing.Pens.Black, post);
			}
			else
			{
				// A hinge is drawn only for these two changer kinds, centred at TrackWidth.
				if (this.Settings.Direction == ChangerKind.GeometryLine_Horizontal_Continuous_Vertical_Hinged || this.Settings.Direction == ChangerKind.GeometryLine_Vertical_Continuous_Horizontal_Hinged)
				{
					float hingeWidth;
					Rectangle hinge;
					
					
					// The hinge width comes from LeftPadding and uses the same top and depth as
					// the post.
					hingeWidth = this.Settings.LeftPadding.ToAlternateValue();
					hinge = new Rectangle(System.Drawing.Point.Add(location, new SizeF(this.Settings.TrackWidth.ToAlternateValue() - hingeWidth / 2, top).ToSize()), new SizeF(hingeWidth, depth).ToSize());
					graphics.DrawRectangle(System.Drawing.Pens.Black, hinge);
				}
			}
			
		}
	}
	
	
	/// <summary>
	/// Returns baseMeasure in pixels, reduced by the bar thickness unless full is true; for example
	/// baseMeasure 100 and thickness 8 give 92 when full is false.
	/// </summary>
	internal virtual Measurement2 MeasureOffset(bool full)
	{
		return new Measurement2(baseMeasure.ToAlternateValue() - (full ? 0 : barLayout.Thickness.ToAlternateValue()), DimensionUnit.Pixel);
	}
	
	
	/// <summary>
	/// Draws a row of slots with tabs along the bar, then the bar itself, all offset from location
	/// by the geometry thickness horizontally and by offset vertically.
	/// </summary>
	internal virtual void PaintBar(System.Drawing.Point location, System.Drawing.Graphics graphics, Measurement2 length, Measurement2 offset)
	{
		Rectangle bar;
		int count;
		Glyph glyph;
		Point anchor;
		int index;
		
		// The usable length is length minus three thicknesses minus baseMeasure2; the bar takes
		// 75% of it and sits ScaleUp(0.85) below offset.
		bar = new Rectangle(System.Drawing.Point.Add(location, new Size((int) this.Geometry.Thickness.ToAlternateValue(), (int) (offset.ToAlternateValue() + Measurement2.ScaleUp(0.85f)))), new Size((int) ((length.ToAlternateValue() - 3 * this.Geometry.Thickness.ToAlternateValue() - baseMeasure2.ToAlternateValue()) * 0.75f), (int) Measurement2.ScaleUp(0.2f)));
		// Example: usable length 300 with ScaleUp(1.5) = 30 gives (int)(165 / 30) = 5. A result
		// between -1 and 1 truncates to 0, and a negative count skips the loop.
		count = (int) ((length.ToAlternateValue() - 3 * this.Geometry.Thickness.ToAlternateValue() - baseMeasure2.ToAlternateValue()) * 0.55 / Measurement2.ScaleUp(1.5f));
		glyph = new Glyph(new Measurement2(0.25f, DimensionUnit.GeometryMeasure_UsMiles));
		
		bar.Location = System.Drawing.Point.Add(bar.Location, new Size(0, 0));
		// The bound is inclusive, so count + 1 slots are drawn, spaced ScaleUpInt(2) apart.
		for (index = 0; index <= count; index++) {
			anchor = System.Drawing.Point.Add(location, new Size((int) (this.Geometry.Thickness.ToAlternateValue() + Measurement2.ScaleUpInt(2) * index), (int) offset.ToAlternateValue()));
			Rectangle slot;
			
			// Each slot is centred horizontally on its anchor, ScaleUp(0.55) wide and a quarter of
			// the clearance tall.
			slot = new Rectangle(System.Drawing.Point.Subtract(anchor, new Size((int) (Measurement2.ScaleUp(0.55f) / 2), 0)), new Size((int) Measurement2.ScaleUp(0.55f), (int) (this.Geometry.Clearance.ToAlternateValue() * 0.25f)));
			graphics.FillRectangle(System.Drawing.Brushes.White, slot);
			graphics.DrawRectangle(System.Drawing.Pens.Black, slot);
			// The tab hangs ScaleUp(1.15) below the anchor, drawn by the single shared glyph.
			glyph.DrawTab(System.Drawing.Point.Add(anchor, new Size(0, (int) Measurement2.ScaleUp(1.15f))), graphics);
		}
		// The bar is drawn after the loop, so it covers any slot or tab that overlaps it.
		graphics.FillRectangle(System.Drawing.Brushes.White, bar);
		graphics.DrawRectangle(System.Drawing.Pens.Black, bar);
	}
	
	
	/// <summary>
	/// Fills the bounds white and then outlines them, so the outline is not covered by the fill.
	/// </summary>
	internal virtual void PaintFrame(System.Drawing.Rectangle bounds, System.Drawing.Graphics graphics, bool highlighted)
	{
		graphics.FillRectangle(System.Drawing.Brushes.White, bounds);
		graphics.DrawRectangle(System.Drawing.Pens.Black, bounds);
	}
}
