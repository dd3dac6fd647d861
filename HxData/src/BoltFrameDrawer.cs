/*
 * Draws front-view annotation for the current barLayout onto a System.Drawing Graphics surface: a
 * marker plate, a dashed centre segment with bolt glyphs, dimension lines with length labels, and
 * captions beside each post flange. Each drawing method takes an origin at the layout's top-left
 * corner, since the bottom is origin plus barLayout.Height and the right edge is origin plus
 * barLayout.Width. Every mark is placed by offsets built from barLayout, Settings and Geometry
 * values converted with ToAlternateValue and truncated to int. GetLeadingEnd and GetTrailingEnd
 * pick the mount with the longest reach on each side, and that reach sets how far the left and
 * right dimension lines stand off from the bar. DrawLabels repeats the x and y expressions of the
 * marker-offset and tick dimensions in DrawFrontLines, so its captions line up with those
 * dimension ends.
 */
using System;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
	#region DrawFrontLines

	/// <summary>
	/// Draws a white, black-outlined plate centred on origin.X whose bottom edge lies exactly on
	/// origin.Y, with a divider line PlateOffset above that edge. The plate is LeftPadding wide and
	/// height + PlateOffset tall. For example, LeftPadding 20, height 40 and PlateOffset 8 give a
	/// rectangle from (x-10, y-48) to (x+10, y). The top offset and the size cast the same sum to
	/// int, so rounding never leaves a gap at origin.Y.
	/// </summary>
	private void DrawMarker(System.Drawing.Point origin, System.Drawing.Graphics graphics)
	{
		// Plate height is LeftMargin unless Direction is ChangerKind.Prediction, in which case
		// PlateHeight is used instead.
		float height = this.Settings.LeftMargin.ToAlternateValue();
		if (this.Settings.Direction == ChangerKind.Prediction)
		{
			height = this.Settings.PlateHeight.ToAlternateValue();
		}
		// The left offset truncates half of LeftPadding while the width truncates all of it, so
		// with LeftPadding 21 the plate spans origin.X-10 to origin.X+11.
		System.Drawing.Rectangle body = new System.Drawing.Rectangle(System.Drawing.Point.Add(origin, new System.Drawing.Size(-(int)(this.Settings.LeftPadding.ToAlternateValue() / 2f), -(int)(height + this.Settings.PlateOffset.ToAlternateValue()))), new System.Drawing.Size((int)this.Settings.LeftPadding.ToAlternateValue(), (int)(height + this.Settings.PlateOffset.ToAlternateValue())));
		graphics.FillRectangle(System.Drawing.Brushes.White, body);
		graphics.DrawRectangle(System.Drawing.Pens.Black, body);
		// The divider runs the full plate width at origin.Y - PlateOffset, separating the upper
		// height section from the lower PlateOffset strip.
		graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(origin, new System.Drawing.Size(-(int)(this.Settings.LeftPadding.ToAlternateValue() / 2f), -(int)this.Settings.PlateOffset.ToAlternateValue())), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.Settings.LeftPadding.ToAlternateValue() / 2f), -(int)this.Settings.PlateOffset.ToAlternateValue())));
		// This is anchored HeaderOffset above the origin, whichever plate height was chosen.
		this.Settings.ScaleFactor.DrawTurned(System.Drawing.Point.Subtract(origin, new System.Drawing.Size(0, (int)this.Settings.HeaderOffset.ToAlternateValue())), graphics);
	}

	/// <summary>
	/// In a compact layout this clears a band and draws a tapered outline, a gray dashed extension
	/// line reaching left past the leading mount, and a vertical dash-dot axis at mid-width. In
	/// every layout it then draws two bolt glyphs on that mid-width line.
	/// </summary>
	protected void DrawDashedSegment(System.Drawing.Point origin, System.Drawing.Graphics graphics)
	{
		// Evenly dashed gray pen (10 on, 10 off) for the extension line.
		System.Drawing.Pen extensionPen = new System.Drawing.Pen(System.Drawing.Brushes.Gray);
		extensionPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
		extensionPen.DashPattern = new float[] { 10f, 10f };
		// Long-short dash pattern (75 on, 15 off, 30 on, 15 off) for the vertical axis.
		System.Drawing.Pen axisPen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
		axisPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
		axisPen.DashPattern = new float[]
		{
			75f,
			15f,
			30f,
			15f
		};
		// Everything in this block, including the extension and axis lines, is drawn only for a
		// compact layout; the glyphs after it are drawn either way.
		if (this.barLayout.IsCompact)
		{
			// The white band extends one unit past the outline on the left, top, right and bottom,
			// so whatever lies underneath is cleared before the outline is stroked.
			graphics.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(System.Drawing.Point.Subtract(origin, new System.Drawing.Size(1, 1)), new System.Drawing.Size((int)this.barLayout.Width.ToAlternateValue() + 2, (int)Measurement2.ScaleUp(0.95f) + 2)));
			// These three lines are full width at depth ScaleUp(0.95) and narrow to the middle
			// 30%–70% of the width at origin.Y. With a Width of 100, the top edge runs from x 30
			// to x 70, and the slanted sides meet x 0 and x 100 at the bottom.
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(origin, new System.Drawing.Size(0, (int)Measurement2.ScaleUp(0.95f))), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() * 0.3f), 0)));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(origin, new System.Drawing.Size((int)this.barLayout.Width.ToAlternateValue(), (int)Measurement2.ScaleUp(0.95f))), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() * 0.7f), 0)));
			graphics.DrawLine(System.Drawing.Pens.Black, System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() * 0.3f), 0)), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() * 0.7f), 0)));
			// The line starts left of the origin by the leading mount's reach (1.5 × NominalSize +
			// Length) minus CenteredOffset plus ScaleUpInt(4), and it ends at mid-width. This uses
			// the same reach formula as the left dimension line in DrawFrontLines.
			graphics.DrawLine(extensionPen, System.Drawing.Point.Subtract(origin, new System.Drawing.Size((int)(-this.barLayout.CenteredOffset.ToAlternateValue() + Measurement2.ScaleUpInt(4) + 1.5f * this.GetLeadingEnd(true).NominalSize.ToAlternateValue() + this.GetLeadingEnd(true).Length.ToAlternateValue()), 0)), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), 0)));
			// The axis spans the full barLayout.Height at mid-width.
			graphics.DrawLine(axisPen, System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), 0)), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), (int)this.barLayout.Height.ToAlternateValue())));
		}
		// Glyph size is three quarters of the bolt diameter's display value, taken as inches.
		Glyph glyph = new Glyph(new Measurement2(this.barLayout.BoltSetItem.Diameter.ToDisplayValue() * 0.75f, DimensionUnit.Inches));
		// Vertical positions come from Settings.DefaultSize rather than barLayout.Height, so the
		// glyphs sit at 25% and 75% of DefaultSize whatever the bar height.
		glyph.Draw(System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), (int)(this.Settings.DefaultSize.ToAlternateValue() * 0.25f))), graphics);
		glyph.Draw(System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), (int)(this.Settings.DefaultSize.ToAlternateValue() * 0.75f))), graphics);
	}

	/// <summary>
	/// Draws the dimensions around the bar. A vertical overall-height line stands to the left. Two
	/// rows sit below the bar: first the MarkerOffset span centred on mid-width, then the full
	/// width. On the right, a TickSize dimension is stacked above a TickOffset dimension. Each line
	/// gets end markers or a bolt connection, plus a FormatLength label of the matching display
	/// value.
	/// </summary>
	protected virtual void DrawFrontLines(System.Drawing.Point origin, System.Drawing.Graphics graphics)
	{
		System.Drawing.Point start, end;
		System.Drawing.Point bottom = System.Drawing.Point.Add(origin, new System.Drawing.Size(0, (int)this.barLayout.Height.ToAlternateValue()));
		NozzleFlange leadingEnd = this.GetLeadingEnd(true);
		NozzleFlange trailingEnd = this.GetTrailingEnd(true);
		Measurement2 centeredOffset = this.barLayout.CenteredOffset;
		// Only the height of this string in the default font is used, and it sets the row pitch
		// below the bar.
		System.Drawing.SizeF textSize = graphics.MeasureString(StringTable.GetString(46624), SketchRenderer.GetDefaultFont());
		// Rows are spaced 1.5 text heights apart in scaled-down units and are scaled up only when
		// placed. If the text height scales down to 10, row one is at 15 and row two at 30, with
		// each label 0.35 row heights above its line (9.75 and 24.75).
		float rowHeight = Measurement2.ScaleDown(textSize.Height) * 1.5f;
		float rowOffset = rowHeight;
		// A leading mount shorter than 1 gets a fixed 0.75-inch span; otherwise the span is its
		// reach minus CenteredOffset. For example, NominalSize 4, Length 6 and CenteredOffset 2
		// give 1.5 × 4 + 6 − 2 = 10.
		Measurement2 leadingSpan = leadingEnd.Length.ToAlternateValue() < 1f ? new Measurement2(0.75f, DimensionUnit.Inches) : new Measurement2(-centeredOffset.ToAlternateValue() + 1.5f * leadingEnd.NominalSize.ToAlternateValue() + leadingEnd.Length.ToAlternateValue(), DimensionUnit.Scaled);
		float raise = 0f;
		float extraHeight = 0f;
		// Only a special frame type in Vertical, Atypical, Single or Double mode raises the top of
		// the height line and adds BorderWidth to its printed value; in every other case both stay
		// zero.
		if (this.Geometry.HasSpecialFrameType)
		{
			if (this.Settings.Mode == FlangeKind.Vertical)
			{
				raise = Measurement2.ScaleUp(2.5f);
				// A negative RightMargin lengthens the raise by its magnitude, so a margin of -4
				// on a raise of 10 gives 14.
				if (this.Settings.RightMargin.ToAlternateValue() < 0f)
				{
					raise += Math.Abs(this.Settings.RightMargin.ToAlternateValue());
				}
				extraHeight = this.Settings.BorderWidth.ToDisplayValue();
			}
			else if (this.Settings.Mode == FlangeKind.Atypical || this.Settings.Mode == FlangeKind.Single || this.Settings.Mode == FlangeKind.Double)
			{
				// The non-vertical special modes raise by a fixed 35 inches converted to scaled
				// units instead of by ScaleUp(2.5).
				raise = Measurement2.ConvertInchesToScaled(35f);
				if (this.Settings.RightMargin.ToAlternateValue() < 0f)
				{
					raise += Math.Abs(this.Settings.RightMargin.ToAlternateValue());
				}
				extraHeight = this.Settings.BorderWidth.ToDisplayValue();
			}
		}
		// The height line stands left of the bar by leadingSpan plus ScaleUpInt(3) and runs from
		// raise above the origin down to the bar bottom. Start and end cast the same sum, which
		// keeps the line exactly vertical.
		start = System.Drawing.Point.Subtract(origin, new System.Drawing.Size((int)(Measurement2.ScaleUpInt(3) + leadingSpan.ToAlternateValue()), (int)raise));
		end = System.Drawing.Point.Add(origin, new System.Drawing.Size(-(int)(Measurement2.ScaleUpInt(3) + leadingSpan.ToAlternateValue()), (int)this.barLayout.Height.ToAlternateValue()));
		graphics.DrawLine(System.Drawing.Pens.Black, start, end);
		this.DrawBoltMarker(BoltSide.Top, start, graphics);
		this.DrawBoltMarker(BoltSide.Bottom, end, graphics);
		// The printed value is bar height plus extraHeight, and the label sits half the bar height
		// below the raised start point.
		SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.Height.ToDisplayValue() + extraHeight), System.Drawing.Point.Add(start, new System.Drawing.Size(0, (int)(this.barLayout.Height.ToAlternateValue() / 2f))), graphics);
		// First row below the bar: a connection spanning MarkerOffset centred on mid-width, at the
		// same x positions DrawLabels uses for the left and right posts.
		this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(bottom, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f - this.Settings.MarkerOffset.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(rowOffset))), BoltSide.Right, System.Drawing.Point.Add(bottom, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f + this.Settings.MarkerOffset.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(rowOffset))), true, graphics);
		SketchRenderer.DrawLabel(this.FormatLength(this.Settings.MarkerOffset.ToDisplayValue()), System.Drawing.Point.Add(bottom, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(rowOffset - rowHeight * 0.35f))), graphics);
		// Step down one row for the overall-width dimension.
		rowOffset += rowHeight;
		start = System.Drawing.Point.Add(bottom, new System.Drawing.Size(0, (int)Measurement2.ScaleUp(rowOffset)));
		end = System.Drawing.Point.Add(bottom, new System.Drawing.Size((int)this.barLayout.Width.ToAlternateValue(), (int)Measurement2.ScaleUp(rowOffset)));
		graphics.DrawLine(System.Drawing.Pens.Black, start, end);
		this.DrawBoltMarker(BoltSide.Left, start, graphics);
		this.DrawBoltMarker(BoltSide.Right, end, graphics);
		SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.Width.ToDisplayValue()), System.Drawing.Point.Add(bottom, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() / 2f), (int)Measurement2.ScaleUp(rowOffset - rowHeight * 0.35f))), graphics);
		float markerGap = 2.5f;
		Measurement2 trailingSpan;
		// The trailing reach uses the same formula as the leading side. However, it is computed
		// only when Length exceeds 1 and otherwise falls back to 2 inches, so a length of exactly
		// 1 gets the computed span on the leading side but the fallback here.
		if (trailingEnd.Length.ToAlternateValue() > 1f)
		{
			trailingSpan = new Measurement2(1.5f * trailingEnd.NominalSize.ToAlternateValue() + trailingEnd.Length.ToAlternateValue() - centeredOffset.ToAlternateValue(), DimensionUnit.Scaled);
		}
		else
		{
			trailingSpan = new Measurement2(2f, DimensionUnit.Inches);
		}
		// The TickSize dimension appears only when a PostD, PostA, MountD or MountA exists; the
		// TickOffset dimension below it is drawn regardless.
		if (this.barLayout.PostD != null || this.barLayout.PostA != null || this.barLayout.MountD != null || this.barLayout.MountA != null)
		{
			// Vertical line at x = Width + trailingSpan + ScaleUp(2.5), running from Height −
			// (TickOffset + TickSize) down to Height − TickOffset; DrawLabels uses these same y
			// values for its top-row posts.
			start = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() + trailingSpan.ToAlternateValue() + Measurement2.ScaleUp(markerGap)), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
			end = System.Drawing.Point.Subtract(bottom, new System.Drawing.Size(-(int)(this.barLayout.Width.ToAlternateValue() + trailingSpan.ToAlternateValue() + Measurement2.ScaleUp(markerGap)), (int)this.Settings.TickOffset.ToAlternateValue()));
			graphics.DrawLine(System.Drawing.Pens.Black, start, end);
			this.DrawBoltMarker(BoltSide.Top, start, graphics);
			this.DrawBoltMarker(BoltSide.Bottom, end, graphics);
			// The label is placed further right than the line (ScaleUp(5) instead of ScaleUp(2.5))
			// and at half the bar height, not at the line's own midpoint.
			SketchRenderer.DrawLabel(this.FormatLength(this.Settings.TickSize.ToDisplayValue()), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() + trailingSpan.ToAlternateValue() + Measurement2.ScaleUp(5f)), (int)(this.barLayout.Height.ToAlternateValue() / 2f))), graphics);
		}
		// The TickOffset dimension continues straight below the TickSize one, from Height −
		// TickOffset to the bar bottom, and its label sits at the midpoint of that span.
		this.DrawBoltConnection(BoltSide.Top, System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() + trailingSpan.ToAlternateValue() + Measurement2.ScaleUp(markerGap)), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue()))), BoltSide.Bottom, System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() + trailingSpan.ToAlternateValue() + Measurement2.ScaleUp(markerGap)), (int)this.barLayout.Height.ToAlternateValue())), true, graphics);
		SketchRenderer.DrawLabel(this.FormatLength(this.Settings.TickOffset.ToDisplayValue()), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() + trailingSpan.ToAlternateValue() + Measurement2.ScaleUp(markerGap)), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue() / 2f))), graphics);
	}

	/// <summary>
	/// Returns whichever of MountD and MountC has the larger reach, 1.5 × NominalSize + Length,
	/// counting only elbows unless elbowOnly is false. A single qualifying mount is returned
	/// directly, and ties go to MountC because the comparison is strict. For example, D with size 4
	/// and length 6 (reach 12) beats C with size 6 and length 2 (reach 11). The result is never
	/// null: with no qualifying mount, a new NozzleFlange is returned, so callers read Length and
	/// NominalSize without checks.
	/// </summary>
	private NozzleFlange GetLeadingEnd(bool elbowOnly = true)
	{
		if (this.barLayout.MountD != null && (this.barLayout.MountD.IsElbow || !elbowOnly))
		{
			if (this.barLayout.MountC != null && (this.barLayout.MountC.IsElbow || !elbowOnly))
			{
				if (this.barLayout.MountD.NominalSize.ToAlternateValue() * 1.5f + this.barLayout.MountD.Length.ToAlternateValue() > this.barLayout.MountC.NominalSize.ToAlternateValue() * 1.5f + this.barLayout.MountC.Length.ToAlternateValue())
				{
					return this.barLayout.MountD;
				}
				return this.barLayout.MountC;
			}
		}
		if (this.barLayout.MountD != null && (this.barLayout.MountD.IsElbow || !elbowOnly))
		{
			return this.barLayout.MountD;
		}
		if (this.barLayout.MountC != null && (this.barLayout.MountC.IsElbow || !elbowOnly))
		{
			return this.barLayout.MountC;
		}
		return new NozzleFlange();
	}

	/// <summary>
	/// Mirrors GetLeadingEnd for MountA and MountB, with the same elbow filter and reach
	/// comparison. Ties go to MountB, and a new NozzleFlange is returned instead of null when
	/// neither mount qualifies.
	/// </summary>
	public NozzleFlange GetTrailingEnd(bool elbowOnly = true)
	{
		if (this.barLayout.MountA != null && (this.barLayout.MountA.IsElbow || !elbowOnly))
		{
			if (this.barLayout.MountB != null && (this.barLayout.MountB.IsElbow || !elbowOnly))
			{
				if (this.barLayout.MountA.NominalSize.ToAlternateValue() * 1.5f + this.barLayout.MountA.Length.ToAlternateValue() > this.barLayout.MountB.NominalSize.ToAlternateValue() * 1.5f + this.barLayout.MountB.Length.ToAlternateValue())
				{
					return this.barLayout.MountA;
				}
				return this.barLayout.MountB;
			}
		}
		if (this.barLayout.MountA != null && (this.barLayout.MountA.IsElbow || !elbowOnly))
		{
			return this.barLayout.MountA;
		}
		if (this.barLayout.MountB != null && (this.barLayout.MountB.IsElbow || !elbowOnly))
		{
			return this.barLayout.MountB;
		}
		return new NozzleFlange();
	}

	/// <summary>
	/// PostD and PostA go on the top row at y = Height − (TickOffset + TickSize), and PostC and
	/// PostB on the bottom row at y = Height − TickOffset. PostD and PostC sit at x = (Width −
	/// MarkerOffset) / 2, while PostA and PostB sit at Width minus that; with Width 100 and
	/// MarkerOffset 40, that gives x 30 and x 70. Captions are offset by the row's larger
	/// NominalSize plus ScaleUp(1.5).
	/// </summary>
	private void DrawLabels(System.Drawing.Point origin, System.Drawing.Graphics graphics)
	{
		System.Drawing.Point position;
		Measurement2 nominalSize = new Measurement2(0f, DimensionUnit.Inches);
		// nominalSize takes the larger top-post size, PostD on a tie, or the size of the one post
		// present; it stays zero when neither post exists.
		if (this.barLayout.PostD != null && this.barLayout.PostA != null)
		{
			nominalSize = this.barLayout.PostA.NominalSize.ToAlternateValue() > this.barLayout.PostD.NominalSize.ToAlternateValue() ? this.barLayout.PostA.NominalSize : this.barLayout.PostD.NominalSize;
		}
		else
		{
			if (this.barLayout.PostD != null)
			{
				nominalSize = this.barLayout.PostD.NominalSize;
			}
			if (this.barLayout.PostA != null)
			{
				nominalSize = this.barLayout.PostA.NominalSize;
			}
		}
		if (this.barLayout.PostD != null || this.barLayout.PostA != null)
		{
			if (this.barLayout.PostD != null && this.barLayout.PostA != null)
			{
				// Both positions are fixed and only the drawing order changes: the post with the
				// shorter Length is drawn first, and PostA goes first on equal lengths, so the
				// later post paints over any overlap.
				if (this.barLayout.PostD.Length.ToDisplayValue() < this.barLayout.PostA.Length.ToDisplayValue())
				{
					position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
					this.barLayout.PostD.DrawFlangeLabels(BoltSide.Top, position, graphics);
					SketchRenderer.DrawLabel(StringTable.GetString(103116), System.Drawing.Point.Add(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
					position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() - (this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
					this.barLayout.PostA.DrawFlangeLabels(BoltSide.Top, position, graphics);
					SketchRenderer.DrawLabel(StringTable.GetString(48538), System.Drawing.Point.Add(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
				}
				else
				{
					position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() - (this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
					this.barLayout.PostA.DrawFlangeLabels(BoltSide.Top, position, graphics);
					SketchRenderer.DrawLabel(StringTable.GetString(48538), System.Drawing.Point.Add(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
					position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
					this.barLayout.PostD.DrawFlangeLabels(BoltSide.Top, position, graphics);
					SketchRenderer.DrawLabel(StringTable.GetString(103116), System.Drawing.Point.Add(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
				}
			}
			else if (this.barLayout.PostD != null)
			{
				position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
				this.barLayout.PostD.DrawFlangeLabels(BoltSide.Top, position, graphics);
				SketchRenderer.DrawLabel(StringTable.GetString(103116), System.Drawing.Point.Add(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
			}
			else if (this.barLayout.PostA != null)
			{
				position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() - (this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - (this.Settings.TickOffset.ToAlternateValue() + this.Settings.TickSize.ToAlternateValue()))));
				this.barLayout.PostA.DrawFlangeLabels(BoltSide.Top, position, graphics);
				SketchRenderer.DrawLabel(StringTable.GetString(48538), System.Drawing.Point.Add(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
			}
		}
		// The bottom row recomputes nominalSize from PostC and PostB alone, taking PostC on a tie.
		if (this.barLayout.PostC != null && this.barLayout.PostB != null)
		{
			nominalSize = this.barLayout.PostB.NominalSize.ToAlternateValue() > this.barLayout.PostC.NominalSize.ToAlternateValue() ? this.barLayout.PostB.NominalSize : this.barLayout.PostC.NominalSize;
		}
		else
		{
			if (this.barLayout.PostC != null)
			{
				nominalSize = this.barLayout.PostC.NominalSize;
			}
			if (this.barLayout.PostB != null)
			{
				nominalSize = this.barLayout.PostB.NominalSize;
			}
		}
		// With no bottom posts there is nothing left to draw, since the top row is already done.
		if (this.barLayout.PostC == null && this.barLayout.PostB == null)
		{
			return;
		}
		// The same ordering rule applies: the shorter of PostC and PostB is drawn first, with
		// PostB first on equal lengths.
		if (this.barLayout.PostC != null && this.barLayout.PostB != null)
		{
			if (this.barLayout.PostC.Length.ToDisplayValue() < this.barLayout.PostB.Length.ToDisplayValue())
			{
				position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
				this.barLayout.PostC.DrawFlangeLabels(BoltSide.Bottom, position, graphics);
				// Bottom-row captions are subtracted, placing them above the position, whereas
				// top-row captions are added and go below.
				SketchRenderer.DrawLabel(StringTable.GetString(103113), System.Drawing.Point.Subtract(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
				position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() - (this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
				this.barLayout.PostB.DrawFlangeLabels(BoltSide.Bottom, position, graphics);
				SketchRenderer.DrawLabel(StringTable.GetString(48541), System.Drawing.Point.Subtract(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
				return;
			}
			position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() - (this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
			this.barLayout.PostB.DrawFlangeLabels(BoltSide.Bottom, position, graphics);
			SketchRenderer.DrawLabel(StringTable.GetString(48541), System.Drawing.Point.Subtract(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
			position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
			this.barLayout.PostC.DrawFlangeLabels(BoltSide.Bottom, position, graphics);
			SketchRenderer.DrawLabel(StringTable.GetString(103113), System.Drawing.Point.Subtract(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
			return;
		}
		if (this.barLayout.PostC != null)
		{
			position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
			this.barLayout.PostC.DrawFlangeLabels(BoltSide.Bottom, position, graphics);
			SketchRenderer.DrawLabel(StringTable.GetString(103113), System.Drawing.Point.Subtract(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
			return;
		}
		if (this.barLayout.PostB == null)
		{
			return;
		}
		position = System.Drawing.Point.Add(origin, new System.Drawing.Size((int)(this.barLayout.Width.ToAlternateValue() - (this.barLayout.Width.ToAlternateValue() - this.Settings.MarkerOffset.ToAlternateValue()) / 2f), (int)(this.barLayout.Height.ToAlternateValue() - this.Settings.TickOffset.ToAlternateValue())));
		this.barLayout.PostB.DrawFlangeLabels(BoltSide.Bottom, position, graphics);
		SketchRenderer.DrawLabel(StringTable.GetString(48541), System.Drawing.Point.Subtract(position, new System.Drawing.Size(0, (int)(nominalSize.ToAlternateValue() + Measurement2.ScaleUp(1.5f)))), graphics);
	}

	#endregion
}
