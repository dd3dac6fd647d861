/*
 * Draws parts of a bolt frame as black-outlined, white-filled shapes onto a GDI+ Graphics, placing
 * everything relative to two anchor points, dynspaceup and dynspacelow. All sizes come from the
 * shared barLayout, Settings and layout state, converted with ToAlternateValue and truncated to
 * int pixel offsets. DrawFrameBody draws the optional back post and special-type marker and then
 * the bolts, DrawFoot draws the foot outline, DrawSideGlyphs places glyphs beside the spec span,
 * and DrawTopBar draws the top bar with one of three end styles. Shapes are usually filled white
 * before being outlined, so a later shape hides whatever an earlier call drew beneath it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings> {

	protected void DrawFrameBody(Measurement2 spec, Point dynspaceup, Point dynspacelow, Graphics gg) {
		// Inner width is the body width in display units minus 2, rebuilt as a millimetre
		// measurement so it can be converted like the other sizes.
		Measurement2 innerWidth = new Measurement2(bodyWidth.ToDisplayValue() - 2f, DimensionUnit.Millimeters);
		// Custom dash pattern of 10 on and 10 off, scaled by the pen width of 1; it is only used
		// for the ellipse in the special frame marker.
		Pen dashPen = new Pen(Brushes.Black);
		dashPen.DashStyle = DashStyle.Custom;
		dashPen.DashPattern = new float[] { 10f, 10f };

		// back post
		if (barLayout.DrawBackPost) {
			// The back post hangs from dynspacelow, inner width wide and one DefaultSize tall.
			Rectangle back = new Rectangle(dynspacelow, new Size((int)innerWidth.ToAlternateValue(), (int)Settings.DefaultSize.ToAlternateValue()));
			gg.FillRectangle(Brushes.White, back);
			gg.DrawRectangle(Pens.Black, back);
			// The bar starts Thickness right of and DefaultSize below dynspaceup. Its width is 85%
			// of what is left after three thicknesses and the spec span, e.g. inner 200, thickness
			// 10, spec 50 gives (200-30-50)*0.85 = 102. Its height is Clearance minus half the
			// trailing end's nominal size.
			Rectangle bar = new Rectangle(Point.Add(dynspaceup, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)Settings.DefaultSize.ToAlternateValue())), new Size((int)((innerWidth.ToAlternateValue() - 3f * barLayout.Thickness.ToAlternateValue() - spec.ToAlternateValue()) * 0.85), (int)(barLayout.Clearance.ToAlternateValue() - GetTrailingEnd(false).NominalSize.ToAlternateValue() / 2f)));
			gg.FillRectangle(Brushes.White, bar);
			gg.DrawRectangle(Pens.Black, bar);
			// A horizontal line across the bar at half the clearance below DefaultSize, raised by
			// ScaleUp(0.45). Its end factor 0.86 also multiplies the start offset, so with the
			// numbers above it ends at (10+120)*0.86 = 111.
			gg.DrawLine(Pens.Black, Point.Add(dynspaceup, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(Settings.DefaultSize.ToAlternateValue() + barLayout.Clearance.ToAlternateValue() / 2f - Measurement2.ScaleUp(0.45f)))), Point.Add(dynspaceup, new Size((int)((barLayout.Thickness.ToAlternateValue() + innerWidth.ToAlternateValue() - 3f * barLayout.Thickness.ToAlternateValue() - spec.ToAlternateValue()) * 0.86), (int)(Settings.DefaultSize.ToAlternateValue() + barLayout.Clearance.ToAlternateValue() / 2f - Measurement2.ScaleUp(0.45f)))));
		}
		// special frame type marker
		if (barLayout.HasSpecialFrameType) {
			// The marker box spans from half a thickness left of dynspaceup to 1.5 thicknesses
			// right of it, and ScaleUp(2.5) above and below it, so it is centred vertically on the
			// anchor.
			Rectangle rr = new Rectangle(Point.Subtract(dynspaceup, new Size((int)(barLayout.Thickness.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(2.5f))), new Size((int)(2f * barLayout.Thickness.ToAlternateValue()), (int)Measurement2.ScaleUp(5f)));
			gg.FillRectangle(Brushes.White, rr);
			gg.DrawRectangle(Pens.Black, rr);
			Glyph mark = new Glyph(new Measurement2(barLayout.BoltSetItem.Size.ToDisplayValue() * 0.85f, DimensionUnit.Millimeters));
			// Subtracting a negative width moves the point right, so the glyph is centred half a
			// thickness right of the anchor and ScaleUp(1) above it.
			mark.DrawCentered(Point.Subtract(dynspaceup, new Size(-(int)(barLayout.Thickness.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(1f))), gg);
			// The dashed ellipse is one thickness wide and sits in the ScaleUp(2) band directly
			// above the anchor line.
			gg.DrawEllipse(dashPen, new Rectangle(Point.Subtract(dynspaceup, new Size(0, (int)Measurement2.ScaleUp(2f))), new Size((int)barLayout.Thickness.ToAlternateValue(), (int)Measurement2.ScaleUp(2f))));
		}
		// bolts
		Glyph bolt = new Glyph(new Measurement2(barLayout.BoltSetItem.Size.ToDisplayValue() * 0.5f, DimensionUnit.Millimeters));
		// A narrow strip, a third of the bolt size wide and DefaultSize tall, starting one
		// thickness right of dynspacelow.
		gg.DrawRectangle(Pens.Black, new Rectangle(Point.Add(dynspacelow, new Size((int)barLayout.Thickness.ToAlternateValue(), 0)), new Size((int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 3f), (int)Settings.DefaultSize.ToAlternateValue())));
		// The two upright bolts sit just right of that strip, at 25% and 75% of DefaultSize down.
		bolt.Draw(true, Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue() / 3f), (int)(Settings.DefaultSize.ToAlternateValue() * 0.25f))), gg);
		bolt.Draw(true, Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue() / 3f), (int)(Settings.DefaultSize.ToAlternateValue() * 0.75f))), gg);
		// The turned bolts mirror them at the same heights on the left edge of dynspacelow.
		bolt.DrawTurned(false, Point.Add(dynspacelow, new Size(0, (int)(Settings.DefaultSize.ToAlternateValue() * 0.25f))), gg);
		bolt.DrawTurned(false, Point.Add(dynspacelow, new Size(0, (int)(Settings.DefaultSize.ToAlternateValue() * 0.75f))), gg);
	}

	private void DrawFoot(Measurement2 spec, Graphics gg, Point dynspacelow) {
		Point[] tpp = new Point[3];
		// The baseline y of the foot is Height - DefaultSize + bolt size, e.g. Height 300,
		// DefaultSize 100, bolt 20 gives 220; tpp runs from ScaleUp(1.12) left of the anchor along
		// that baseline to half a thickness right, then up.
		tpp[0] = Point.Add(dynspacelow, new Size(-(int)Measurement2.ScaleUp(1.12f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue())));
		tpp[1] = Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() / 2f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue())));
		// The top point is 1.5 clearances plus ScaleUp(2) above Height - DefaultSize, e.g.
		// clearance 40 gives 200 - 60 - ScaleUp(2).
		tpp[2] = Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() / 2f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() / 2f - Measurement2.ScaleUp(2f))));

		// tppd starts at the same baseline corner as tpp, swings out to ScaleUp(3.92) left at one
		// clearance up, and comes back in to meet tpp's top point, so together they enclose the
		// foot.
		Point[] tppd = new Point[5];
		tppd[0] = Point.Add(dynspacelow, new Size(-(int)Measurement2.ScaleUp(1.12f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue())));
		tppd[1] = Point.Add(dynspacelow, new Size(-(int)Measurement2.ScaleUp(3.92f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue())));
		tppd[2] = Point.Add(dynspacelow, new Size(-(int)Measurement2.ScaleUp(1.12f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - Measurement2.ScaleUp(1f))));
		tppd[3] = Point.Add(dynspacelow, new Size(-(int)(Measurement2.ScaleUp(1.12f) / 2f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() / 2f)));
		tppd[4] = Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() / 2f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() / 2f - Measurement2.ScaleUp(2f))));

		Point[] tppe = new Point[5];
		// tppe reuses tppd's last four points in rotated order plus a baseline point a quarter of
		// ScaleUp(1.12) left of the anchor; it is only filled, never outlined.
		tppe[0] = Point.Add(dynspacelow, new Size(-(int)Measurement2.ScaleUp(3.92f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue())));
		tppe[1] = Point.Add(dynspacelow, new Size(-(int)Measurement2.ScaleUp(1.12f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - Measurement2.ScaleUp(1f))));
		tppe[2] = Point.Add(dynspacelow, new Size(-(int)(Measurement2.ScaleUp(1.12f) / 2f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() / 2f)));
		tppe[3] = Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() / 2f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() - barLayout.Clearance.ToAlternateValue() / 2f - Measurement2.ScaleUp(2f))));
		tppe[4] = Point.Add(dynspacelow, new Size(-(int)(Measurement2.ScaleUp(1.12f) / 4f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue())));

		// All three fills come before both outlines, so white fills cannot cover black edges; the
		// closed curve blends the space between the polygons.
		gg.FillPolygon(Brushes.White, tpp);
		gg.FillClosedCurve(Brushes.White, tppe);
		gg.FillPolygon(Brushes.White, tppd);
		// DrawCurve draws an open spline through tppd, giving the rounded outer edge, while
		// DrawLines gives the straight inner edge along tpp.
		gg.DrawCurve(Pens.Black, tppd);
		gg.DrawLines(Pens.Black, tpp);
		// The foot glyph has a fixed 0.9 mm size, unlike the other glyphs, which scale with the
		// bolt set size.
		Glyph foot = new Glyph(new Measurement2(0.9f, DimensionUnit.Millimeters));
		foot.DrawTurned(Point.Add(dynspacelow, new Size((int)(barLayout.Thickness.ToAlternateValue() / 4f), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() + barLayout.BoltSetItem.Size.ToAlternateValue() / 2f))), gg);
	}

	private void DrawSideGlyphs(Measurement2 spec, Point dynspaceup, Point dynspacelow, Graphics gg) {
		Glyph glyph = new Glyph(new Measurement2(barLayout.BoltSetItem.Size.ToDisplayValue() * 0.5f, DimensionUnit.Millimeters));
		// Every side glyph sits one thickness right of the spec span measured from dynspaceup.
		Point ppt = Point.Add(dynspaceup, new Size((int)spec.ToAlternateValue(), 0));
		// The lowest glyph is half a thickness above Height - DefaultSize and is the only one
		// drawn with true.
		glyph.Draw(true, Point.Add(ppt, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(barLayout.Height.ToAlternateValue() - Settings.DefaultSize.ToAlternateValue() - barLayout.Thickness.ToAlternateValue() / 2f))), gg);
		// The glyph at 25% of DefaultSize is skipped when Settings.Anchor is Descending; the one
		// at 75% is always drawn.
		if (Settings.Anchor != SortOrder.Descending) {
			glyph.Draw(false, Point.Add(ppt, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(Settings.DefaultSize.ToAlternateValue() * 0.25f))), gg);
		}
		glyph.Draw(false, Point.Add(ppt, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(Settings.DefaultSize.ToAlternateValue() * 0.75f))), gg);
	}

	internal virtual void DrawTopBar(Measurement2 spec, bool itc, Point dynspaceup, Point dynspacelow, Graphics gg) {
		barLayout.BoltSetItem.DrawTurned(true, dynspaceup, gg);
		float num;
		if (itc) {
			// The bar length comes from layout.First.Second when itc is set, else from
			// layout.Second.Second, shortened by ScaleUp(0.5).
			num = layout.First.Second.ToAlternateValue();
		} else {
			num = layout.Second.Second.ToAlternateValue();
		}
		num -= Measurement2.ScaleUp(0.5f);
		// The bar is vertically centred on dynspaceup: its top is half the bolt size above and its
		// height is one bolt size.
		Rectangle rectangle = new Rectangle(Point.Add(dynspaceup, new Size(0, -(int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f))), new Size((int)num, (int)barLayout.BoltSetItem.Size.ToAlternateValue()));
		gg.FillRectangle(Brushes.White, rectangle);
		gg.DrawRectangle(Pens.Black, rectangle);
		// A solid black end cap ScaleUp(0.5) wide fills the last part of the bar, inside its right
		// edge.
		gg.FillRectangle(Brushes.Black, new Rectangle(Point.Add(dynspaceup, new Size((int)(num - Measurement2.ScaleUp(0.5f)), -(int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f))), new Size((int)Measurement2.ScaleUp(0.5f), (int)barLayout.BoltSetItem.Size.ToAlternateValue())));
		// The upright bolt item goes past the spec span and two thicknesses, at the same height as
		// the turned one at the anchor.
		barLayout.BoltSetItem.Draw(true, Point.Add(dynspaceup, new Size((int)(2f * barLayout.Thickness.ToAlternateValue() + spec.ToAlternateValue()), 0)), gg);
		// Exactly one end style is drawn: Framed and Ruled return early, and any other alignment
		// falls through to the default edges below.
		if (Settings.Alignment == AlignmentMode.Framed) {
			Point pp0 = Point.Subtract(dynspaceup, new Size(0, (int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f)));
			Point pp1 = Point.Add(dynspaceup, new Size((int)(spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), -(int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f)));
			Rectangle rectangle2 = new Rectangle(pp0, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)barLayout.BoltSetItem.Size.ToAlternateValue()));
			gg.DrawRectangle(Pens.Black, rectangle2);
			// Inflate(-1, 1) narrows the box by a pixel on each side and grows it by one
			// vertically, so the white fill paints over the top and bottom edges and leaves only
			// the two vertical sides.
			rectangle2.Inflate(new Size(-1, 1));
			gg.FillRectangle(Brushes.White, rectangle2);
			rectangle2 = new Rectangle(pp1, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)barLayout.BoltSetItem.Size.ToAlternateValue()));
			gg.DrawRectangle(Pens.Black, rectangle2);
			rectangle2.Inflate(new Size(-1, 1));
			gg.FillRectangle(Brushes.White, rectangle2);
			// A zero-height rectangle inflated by ConvertInchesToScaled(2.5) becomes a
			// thickness-wide box centred on the anchor line, twice that amount tall.
			rectangle2 = new Rectangle(dynspaceup, new Size((int)barLayout.Thickness.ToAlternateValue(), 0));
			rectangle2.Inflate(0, (int)Measurement2.ConvertInchesToScaled(2.5f));
			gg.DrawRectangle(Pens.Black, rectangle2);
			rectangle2 = new Rectangle(Point.Add(dynspaceup, new Size((int)(spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), 0)), new Size((int)barLayout.Thickness.ToAlternateValue(), 0));
			rectangle2.Inflate(0, (int)Measurement2.ConvertInchesToScaled(2.5f));
			gg.DrawRectangle(Pens.Black, rectangle2);
			return;
		}
		if (Settings.Alignment == AlignmentMode.Ruled) {
			Point pp0 = Point.Subtract(dynspaceup, new Size(0, (int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f)));
			Point pp1 = Point.Add(dynspaceup, new Size((int)(spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), -(int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f)));
			// The 2-pixel pen is disposed by the using block; the lines sit one pixel above and
			// below each thickness-wide slot.
			using (Pen pen = new Pen(Color.Black, 2f)) {
				gg.DrawLine(pen, Point.Add(pp0, new Size(0, -1)), Point.Add(pp0, new Size((int)barLayout.Thickness.ToAlternateValue(), -1)));
				gg.DrawLine(pen, Point.Add(pp0, new Size(0, (int)(barLayout.BoltSetItem.Size.ToAlternateValue() + 1f))), Point.Add(pp0, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(barLayout.BoltSetItem.Size.ToAlternateValue() + 1f))));
				gg.DrawLine(pen, Point.Add(pp1, new Size(0, -1)), Point.Add(pp1, new Size((int)barLayout.Thickness.ToAlternateValue(), -1)));
				gg.DrawLine(pen, Point.Add(pp1, new Size(0, (int)(barLayout.BoltSetItem.Size.ToAlternateValue() + 1f))), Point.Add(pp1, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(barLayout.BoltSetItem.Size.ToAlternateValue() + 1f))));
			}
			return;
		}
		gg.DrawLine(Pens.Black, Point.Subtract(dynspaceup, new Size(0, (int)barLayout.BoltSetItem.Size.ToAlternateValue())), Point.Add(dynspaceup, new Size((int)barLayout.Thickness.ToAlternateValue(), -(int)barLayout.BoltSetItem.Size.ToAlternateValue())));
		// Subtracting a negative width shifts right, so this second line runs from spec +
		// thickness to spec + two thicknesses, one bolt size above the anchor.
		gg.DrawLine(Pens.Black, Point.Subtract(dynspaceup, new Size(-(int)(spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), (int)barLayout.BoltSetItem.Size.ToAlternateValue())), Point.Add(dynspaceup, new Size((int)(barLayout.Thickness.ToAlternateValue() + spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), -(int)barLayout.BoltSetItem.Size.ToAlternateValue())));
		gg.DrawRectangle(Pens.Black, new Rectangle(dynspaceup, new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f))));
		// The white fill is inset from the top-left and has a fixed height of 10, so the outline's
		// top edge stays visible; (float)(int) truncates the width before use.
		gg.FillRectangle(Brushes.White, new RectangleF(PointF.Add(dynspaceup, new SizeF(0.5f, 1f)), new SizeF((float)(int)(barLayout.Thickness.ToAlternateValue() - 1f), 10f)));
		gg.DrawRectangle(Pens.Black, new Rectangle(Point.Add(dynspaceup, new Size((int)(spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), 0)), new Size((int)barLayout.Thickness.ToAlternateValue(), (int)(barLayout.BoltSetItem.Size.ToAlternateValue() / 2f))));
		gg.FillRectangle(Brushes.White, new RectangleF(PointF.Add(dynspaceup, new SizeF(0.5f + (spec.ToAlternateValue() + barLayout.Thickness.ToAlternateValue()), 1f)), new SizeF((float)(int)(barLayout.Thickness.ToAlternateValue() - 2f), 10f)));
	}
}
