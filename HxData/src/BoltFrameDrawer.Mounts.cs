/*
 * Draws parts of a bolt-frame sketch onto a GDI+ Graphics at a given origin: the frame outline
 * with its posts, the bolt marks, and four mount nozzles with their labels. Each drawing method
 * offsets every shape from the origin it is passed, using sizes from Settings, Geometry and
 * barLayout read through ToAlternateValue. Most y positions are measured up from the bottom edge.
 * DrawMounts also changes data: it lengthens a mount's Length when the mount falls short of the
 * nozzle column, before drawing it, and that change stays on barLayout.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings> {

	/// <summary>
	/// Draws three boxes and then two or four post circles, all offset from origin a. A centred box
	/// gets x = (width − box width) / 2, and each box gets y = height − box height, so its bottom
	/// edge rests on the frame's bottom. For example, width 300 and a 30-wide box give x = 135. The
	/// integer casts truncate each offset.
	/// </summary>
	internal virtual void DrawFrameOutline(System.Drawing.Point a, System.Drawing.Graphics b)
	{
		SizeF c = new SizeF(Measurement2.ScaleUp(3f), this.Settings.ThumbHeight.ToAlternateValue());
		Point d = Point.Add(a, new Size((int)((this.Geometry.Width.ToAlternateValue() - c.Width) / 2f), (int)(this.Geometry.Height.ToAlternateValue() - c.Height)));
		Rectangle f = new Rectangle(d, c.ToSize());
		// One stock black pen serves all three boxes. It is a shared Pens member, so it is not
		// disposed here.
		Pen g = Pens.Black;
		b.DrawRectangle(g, f);
		// The second box is narrower, and its height is ThumbHeight in display units minus 0.25
		// before scaling. It shares the first box's bottom edge.
		c = new SizeF(Measurement2.ScaleUp(2.5f), Measurement2.ScaleUp(this.Settings.ThumbHeight.ToDisplayValue() - 0.25f));
		d = Point.Add(a, new Size((int)((this.Geometry.Width.ToAlternateValue() - c.Width) / 2f), (int)(this.Geometry.Height.ToAlternateValue() - c.Height)));
		f = new Rectangle(d, c.ToSize());
		b.DrawRectangle(g, f);
		// A Dual frame uses a centred box OverlayPosition wide. Otherwise the box spans the full width from
		// the left edge.
		if (this.Settings.Direction == ChangerKind.Dual) {
			c = new SizeF(this.Settings.OverlayPosition.ToAlternateValue(), this.Settings.PlateHeight.ToAlternateValue() + this.Settings.PlateOffset.ToAlternateValue());
			d = Point.Add(a, new Size((int)((this.Geometry.Width.ToAlternateValue() - c.Width) / 2f), (int)(this.Geometry.Height.ToAlternateValue() - c.Height)));
		}
		else {
			c = new SizeF(this.Geometry.Width.ToAlternateValue(), this.Settings.PlateHeight.ToAlternateValue() + this.Settings.PlateOffset.ToAlternateValue());
			d = Point.Add(a, new Size(0, (int)(this.Geometry.Height.ToAlternateValue() - c.Height)));
		}
		// In both branches the box is PlateHeight + PlateOffset tall and rests on the bottom edge.
		f = new Rectangle(d, c.ToSize());
		b.DrawRectangle(g, f);
		// The posts stand at h and width − h. For example, width 300 and FooterOffset 200 give h = 50, so
		// the posts are at 50 and 250.
		float h = (this.Geometry.Width.ToAlternateValue() - this.Settings.FooterOffset.ToAlternateValue()) / 2f;
		// Each post starts on the bottom edge and is then lifted by HeaderOffset. In GDI+ y grows
		// downward, so subtracting moves a point up.
		Point point = Point.Add(a, new Size((int)h, (int)this.Geometry.Height.ToAlternateValue()));
		this.Settings.ScaleFactor.DrawCircle(Point.Subtract(point, new Size(0, (int)this.Settings.HeaderOffset.ToAlternateValue())), b);
		Point k = Point.Add(a, new Size((int)(this.Geometry.Width.ToAlternateValue() - h), (int)this.Geometry.Height.ToAlternateValue()));
		this.Settings.ScaleFactor.DrawCircle(Point.Subtract(k, new Size(0, (int)this.Settings.HeaderOffset.ToAlternateValue())), b);
		// A Dual frame adds a second, inner pair of posts, spaced by ThumbWidth and raised by TrackHeight.
		if (this.Settings.Direction == ChangerKind.Dual) {
			h = (this.Geometry.Width.ToAlternateValue() - this.Settings.ThumbWidth.ToAlternateValue()) / 2f;
			point = Point.Add(a, new Size((int)h, (int)this.Geometry.Height.ToAlternateValue()));
			this.Settings.ScaleFactor.DrawCircle(Point.Subtract(point, new Size(0, (int)this.Settings.TrackHeight.ToAlternateValue())), b);
			k = Point.Add(a, new Size((int)(this.Geometry.Width.ToAlternateValue() - h), (int)this.Geometry.Height.ToAlternateValue()));
			this.Settings.ScaleFactor.DrawCircle(Point.Subtract(k, new Size(0, (int)this.Settings.TrackHeight.ToAlternateValue())), b);
		}
	}

	/// <summary>
	/// Draws bolt marks with Glyph symbols sized from the bolt diameter in inches. When
	/// DrawBackPost is true, up to three small arrows, sized at half a diameter, go down the centre
	/// line. The side arrows and dots, sized at three quarters of a diameter, are drawn in every
	/// case.
	/// </summary>
	protected void DrawBoltMarks(System.Drawing.Point a, System.Drawing.Graphics b) {
		if (barLayout.DrawBackPost == true) {
			Glyph s = new Glyph(new Measurement2(barLayout.BoltSetItem.Diameter.ToDisplayValue() * 0.5f, DimensionUnit.Inch));
			// A Reversed order drops only the upper mark at 25% of DefaultSize. The marks at 75% and near
			// the bottom are still drawn.
			if (this.Settings.Anchor != SortOrder.Reversed) {
				Point r = Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() / 2f), (int)(this.Settings.DefaultSize.ToAlternateValue() * 0.25f)));
				s.DrawArrow(r, b);
			}
			s.DrawArrow(Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() / 2f), (int)(this.Settings.DefaultSize.ToAlternateValue() * 0.75f))), b);
			// The lowest centre mark sits DefaultSize plus half the bar Thickness above the bar's
			// bottom.
			s.DrawArrow(Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() / 2f), (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() - barLayout.Thickness.ToAlternateValue() / 2f))), b);
		}
		Glyph c = new Glyph(new Measurement2(barLayout.BoltSetItem.Diameter.ToDisplayValue() * 0.75f, DimensionUnit.Inch));
		// The two side bolts mirror each other, each PreferredSize plus half a bolt in from its edge.
		c.DrawArrow(Point.Add(a, new Size((int)(this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f), (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() / 2f + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), b);
		c.DrawArrow(Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() - (this.Settings.PreferredSize.ToAlternateValue() + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f)), (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() / 2f + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), b);
		// The two dots sit ScaleUp(3.75) on either side of the centre, on the same row as the side
		// arrows.
		c.DrawDot(Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() / 2f + Measurement2.ScaleUp(3.75f)), (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() / 2f + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), b);
		c.DrawDot(Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() / 2f - Measurement2.ScaleUp(3.75f)), (int)(barLayout.Height.ToAlternateValue() - this.Settings.DefaultSize.ToAlternateValue() / 2f + barLayout.BoltSetItem.Diameter.ToAlternateValue() / 2f))), b);
	}

	protected void MeasureLabelSpacing(System.Drawing.Point a, System.Drawing.Graphics b) {
		// Measures the text at StringTable key 46624 in the default sketch font.
		SizeF d = b.MeasureString(StringTable.tne(46624), SketchRenderer.GetDefaultFont());
		// ScaleDown turns the measured pixel height back into unscaled units, and the factor 1.5
		// gives one and a half line heights.
		float c = Measurement2.ScaleDown(d.Height) * 1.5f;
	}

	/// <summary>
	/// Draws four mounts. A and D are on the top row and B and C on the bottom row, with A and B at
	/// the left column and D and C at the right. When IsElbow is set, A and B draw a slip-on symbol
	/// and D and C a weld-neck symbol. Otherwise each draws flange labels. Each mount then gets a
	/// text label shifted vertically by f2.
	/// </summary>
	private void DrawMounts(System.Drawing.Point a, System.Drawing.Graphics b)
	{
		// Reach from the frame's side to the nozzle column, plus a margin of two scaled units. For
		// example, width 200 and MarkerOffset 120 give 100 − 60 = 40 before the margin.
		float c = barLayout.Width.ToAlternateValue() / 2f - this.Settings.MarkerOffset.ToAlternateValue() / 2f + Measurement2.ScaleUpInt(2);
		Measurement2 e = new Measurement2(c, DimensionUnit.Pixel);
		// f2 is the label offset for the top row. It is the larger NominalSize of A and D, or the
		// one that exists when only one does, or zero when both are null. On a tie, A's value is
		// kept.
		Measurement2 f2 = new Measurement2(0f, DimensionUnit.Inch);
		if (barLayout.MountA != null && barLayout.MountD != null) {
			f2 = barLayout.MountD.NominalSize.ToAlternateValue() > barLayout.MountA.NominalSize.ToAlternateValue() ? barLayout.MountD.NominalSize : barLayout.MountA.NominalSize;
		}
		else {
			if (barLayout.MountA != null) {
				f2 = barLayout.MountA.NominalSize;
			}
			if (barLayout.MountD != null) {
				f2 = barLayout.MountD.NominalSize;
			}
		}

		if (barLayout.MountA != null) {
			// The mount is only ever lengthened. If the reach e exceeds 1.5 × NominalSize +
			// Length, Length becomes e − 1.5 × NominalSize. For example, e 42, nominal 10 and
			// length 20 give 42 > 35, so Length becomes 27. A mount that already reaches is left
			// unchanged.
			if (e.ToAlternateValue() > barLayout.MountA.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountA.Length.ToAlternateValue()) {
				barLayout.MountA.Length = new Measurement2(e.ToAlternateValue() - barLayout.MountA.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
			}

			// Top nozzles are raised by TickOffset + TickSize and bottom ones by TickOffset only. A and B sit at the
			// left column, and D and C mirror them at width minus that offset.
			Point g = Point.Add(a, new Size((int)((barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
			if (barLayout.MountA.IsElbow) {
				barLayout.MountA.DrawSlipOnSymbol(BoltSide.Top, g, b);
			}
			else {
				barLayout.MountA.DrawFlangeLabels(BoltSide.Top, g, b);
			}

			// A top-row label sits f2 below the nozzle point, whichever way DrawBackPost is set.
			if (!barLayout.DrawBackPost == true) {
				SketchRenderer.DrawLabel(StringTable.tne(103119), Point.Add(g, new Size(0, (int)f2.ToAlternateValue())), b);
			}
			else {
				SketchRenderer.DrawLabel(StringTable.tne(103119), Point.Add(g, new Size(0, (int)f2.ToAlternateValue())), b);
			}
		}
		if (barLayout.MountD != null) {
			// D follows the same lengthening rule as A, using its own NominalSize and Length.
			if (e.ToAlternateValue() > barLayout.MountD.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountD.Length.ToAlternateValue()) {
				barLayout.MountD.Length = new Measurement2(e.ToAlternateValue() - barLayout.MountD.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
			}

			// D's x is the width minus A's offset, which mirrors A about the centre line.
			Point g = Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() - (barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() - this.Settings.TickSize.ToAlternateValue())));
			if (barLayout.MountD.IsElbow) {
				barLayout.MountD.DrawWeldNeckSymbol(BoltSide.Top, g, b);
			}
			else {
				barLayout.MountD.DrawFlangeLabels(BoltSide.Top, g, b);
			}

			if (!barLayout.DrawBackPost == true) {
				SketchRenderer.DrawLabel(StringTable.tne(103128), Point.Add(g, new Size(0, (int)f2.ToAlternateValue())), b);
			}
			else {
				SketchRenderer.DrawLabel(StringTable.tne(103128), Point.Add(g, new Size(0, (int)f2.ToAlternateValue())), b);
			}
		}

		// f2 is recomputed for the bottom row from B and C by the same rule as the top row. If
		// both are null, it keeps the top row's value, but nothing after this point reads it then.
		if (barLayout.MountB != null && barLayout.MountC != null) {
			f2 = barLayout.MountC.NominalSize.ToAlternateValue() > barLayout.MountB.NominalSize.ToAlternateValue() ? barLayout.MountC.NominalSize : barLayout.MountB.NominalSize;
		}
		else {
			if (barLayout.MountB != null) {
				f2 = barLayout.MountB.NominalSize;
			}
			if (barLayout.MountC != null) {
				f2 = barLayout.MountC.NominalSize;
			}
		}

		if (barLayout.MountB != null) {
			if (e.ToAlternateValue() > barLayout.MountB.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountB.Length.ToAlternateValue()) {
				barLayout.MountB.Length = new Measurement2(e.ToAlternateValue() - barLayout.MountB.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
			}

			// B shares A's x but sits only TickOffset above the bottom, which is TickSize lower
			// than A.
			Point g = Point.Add(a, new Size((int)((barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
			if (barLayout.MountB.IsElbow) {
				barLayout.MountB.DrawSlipOnSymbol(BoltSide.Bottom, g, b);
			}
			else {
				barLayout.MountB.DrawFlangeLabels(BoltSide.Bottom, g, b);
			}

			// A bottom-row label sits f2 above the nozzle point, the opposite of the top row's
			// downward shift.
			SketchRenderer.DrawLabel(StringTable.tne(103122), Point.Subtract(g, new Size(0, (int)f2.ToAlternateValue())), b);
		}
		if (barLayout.MountC != null) {
			if (e.ToAlternateValue() > barLayout.MountC.NominalSize.ToAlternateValue() * 1.5f + barLayout.MountC.Length.ToAlternateValue()) {
				barLayout.MountC.Length = new Measurement2(e.ToAlternateValue() - barLayout.MountC.NominalSize.ToAlternateValue() * 1.5f, DimensionUnit.Pixel);
			}

			// C mirrors B about the centre line in the same way that D mirrors A.
			Point g = Point.Add(a, new Size((int)(barLayout.Width.ToAlternateValue() - (barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
			if (barLayout.MountC.IsElbow) {
				barLayout.MountC.DrawWeldNeckSymbol(BoltSide.Bottom, g, b);
			}
			else {
				barLayout.MountC.DrawFlangeLabels(BoltSide.Bottom, g, b);
			}

			SketchRenderer.DrawLabel(StringTable.tne(103125), Point.Subtract(g, new Size(0, (int)f2.ToAlternateValue())), b);
		}
	}
}
