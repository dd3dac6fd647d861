/*
 * Draws the dimension annotations beneath a side-view diagram. Each annotation is a row with a
 * bolt-pair arrow between two points and a length label centred over it. Rows are stacked below
 * the drawing's bottom edge at a vertical offset that grows as they are added, and the sequence
 * ends with a dashed vertical marker and a boxed title block. DrawDimensionLine runs that whole
 * sequence and hands its final offset to DrawTitleBlock. The remaining members pick the mount
 * plate with the largest reach, add edge lines for tapered or double bottom ends, and dispatch to
 * a drawing routine by frame type.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using HxData.Model;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    /// <summary>
    /// Rows are laid out in a fixed order: an optional top row, the thickness, then support plate 1
    /// or 2 with the main length and the nozzle reach on the same row, then support plate 4 or 3,
    /// then the base length. The dashed marker and the title block follow. The offset is kept in
    /// Dimension units and converted with Dimension.ToPixels at every point where it is used.
    /// </summary>
    private void DrawDimensionLine(Dimension length, Point origin, Graphics g)
    {
        float offset = 0f;
        // The row height is derived from the measured height of a sample string in the sketch
        // font, times 1.5 so labels clear the arrows. For example, a text height of 20 px gives
        // FromPixels(20) times 1.5.
        SizeF textSize = g.MeasureString(StringTable.GetText2(46204), SketchBase.GetFont());
        float rowHeight = Dimension.FromPixels(textSize.Height) * 1.5f;
        bool standardMode = SketchBase.CurrentMode == ComponentMode.Standard;

        // The lift is how far above the origin the optional top row sits. It starts at 2, adds 2.5
        // for a rear guide, and adds the size of any negative left offset. With a rear guide and a
        // left offset of -3, the lift is 2 + 2.5 + 3 = 7.5.
        float lift = 2f;
        if (layout.HasRearGuide)
        {
            lift += 2.5f;
        }
        if (this.Parameters.LeftOffset.GetValue() < 0f)
        {
            lift += Math.Abs(this.Parameters.LeftOffset.GetValue());
        }
        // The top row is drawn only in standard mode with a back post. It runs from the widest
        // section's length left of the origin to the upper guide bar length plus the thickness
        // right of it.
        if (layout.DrawBackPost && standardMode)
        {
            float reach = this.Layout.UpperGuideBarLength.GetPixels() + this.Layout.Thickness.GetPixels();
            this.DrawBoltPair(BoltSide.Left, Point.Subtract(origin, new Size((int)this.FindWidestSection(layout).Length.GetPixels(), (int)Dimension.ToPixels(lift))), BoltSide.Right, Point.Add(origin, new Size((int)reach, -(int)Dimension.ToPixels(lift))), true, g);
            SketchBase.DrawText(this.FormatLength(baseSize.GetValue()), Point.Add(origin, new Size((int)(baseLength.GetPixels() / 2f - this.FindWidestSection(layout).Length.GetPixels() / 2f), -(int)Dimension.ToPixels(lift + rowHeight * 0.35f))), g);
        }

        // Every later row is placed relative to this bottom-left point, which is the origin moved
        // down by the layout height.
        Point bottom = Point.Add(origin, new Size(0, (int)layout.Height.GetPixels()));
        // The first row, the thickness, sits one row height below the bottom. The offset then
        // advances by 1.5 rows, which leaves extra space before the plate row.
        offset = rowHeight;
        this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(0, (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)layout.Thickness.GetPixels(), (int)Dimension.ToPixels(offset))), false, g);
        SketchBase.DrawText(this.FormatLength(layout.Thickness.GetValue()), Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.65f))), g);
        offset += rowHeight * 1.5f;

        // SupportPlate1 takes precedence over SupportPlate2. When plate 1 exists but is studded,
        // this row draws no plate dimension and plate 2 is not considered. A plate's arrow runs
        // leftward from the bottom by the plate's length, and its right end is at the thickness in
        // standard mode, otherwise at the bottom's x.
        if (layout.SupportPlate1 != null)
        {
            if (layout.SupportPlate1.FlangeType != FlangeTypes.STUDDED)
            {
                this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(-(int)layout.SupportPlate1.Length.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size(standardMode ? (int)layout.Thickness.GetPixels() : 0, (int)Dimension.ToPixels(offset))), true, g);
                SketchBase.DrawText(this.FormatLength(layout.SupportPlate1.Length.GetValue()), Point.Add(bottom, new Size(-(int)(layout.SupportPlate1.Length.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight / 2f))), g);
            }
        }
        else if (layout.SupportPlate2 != null && layout.SupportPlate2.FlangeType != FlangeTypes.STUDDED)
        {
            this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(-(int)layout.SupportPlate2.Length.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size(standardMode ? (int)layout.Thickness.GetPixels() : 0, (int)Dimension.ToPixels(offset))), true, g);
            SketchBase.DrawText(this.FormatLength(layout.SupportPlate2.Length.GetValue()), Point.Add(bottom, new Size(-(int)(layout.SupportPlate2.Length.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
        }

        // The main length shares the plate row. It spans from the thickness to the thickness plus
        // the length and is labelled with the page title rather than a number.
        this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size((int)layout.Thickness.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + length.GetPixels()), (int)Dimension.ToPixels(offset))), true, g);
        SketchBase.DrawText(base.Settings.PageTitle, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + length.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.5f))), g, true, true);

        Nozzle secondary = this.SelectSecondaryLabel(false);
        Nozzle primary = this.SelectPrimaryLabel(false);
        // The nozzle reach is drawn on the same row, starting after a second thickness past the
        // main length. It is drawn only when neither selected nozzle is studded.
        if (secondary.FlangeType != FlangeTypes.STUDDED && primary.FlangeType != FlangeTypes.STUDDED)
        {
            // An elbow's reach is twice its nominal size plus 2 in, so nominal 4 gives 10 in.
            // Otherwise it is the nozzle length.
            Dimension secondaryReach = new Dimension(secondary.IsElbow ? 2f * secondary.NominalSize.GetValue() + 2f : secondary.Length.GetValue(), DimensionUnit.Inch);
            Dimension primaryReach = new Dimension(primary.IsElbow ? 2f * primary.NominalSize.GetValue() + 2f : primary.Length.GetValue(), DimensionUnit.Inch);
            // Only the longer reach is shown. For example, a secondary elbow of nominal 3 gives 8
            // in and a primary nozzle length of 6 gives 6 in, so the secondary is drawn. If the
            // secondary is not strictly longer, the primary is drawn only when its nominal size is
            // non-zero.
            if (secondaryReach.GetPixels() > primaryReach.GetPixels())
            {
                this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size((int)(2f * layout.Thickness.GetPixels() + length.GetPixels()), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(2f * layout.Thickness.GetPixels() + length.GetPixels() + secondaryReach.GetPixels()), (int)Dimension.ToPixels(offset))), true, g);
                SketchBase.DrawText(this.FormatDimension(secondaryReach), Point.Add(bottom, new Size((int)(2f * layout.Thickness.GetPixels() + length.GetPixels() + secondaryReach.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
            }
            else if (primary.NominalSize.GetPixels() != 0f)
            {
                this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size((int)(2f * layout.Thickness.GetPixels() + length.GetPixels()), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(2f * layout.Thickness.GetPixels() + length.GetPixels() + primaryReach.GetPixels()), (int)Dimension.ToPixels(offset))), true, g);
                SketchBase.DrawText(this.FormatDimension(primaryReach), Point.Add(bottom, new Size((int)(2f * layout.Thickness.GetPixels() + length.GetPixels() + primaryReach.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
            }
        }

        // The next row holds support plate 4, or plate 3 when plate 4 is absent. The same studded
        // rule applies as for plates 1 and 2.
        offset += rowHeight;
        if (layout.SupportPlate4 != null)
        {
            if (layout.SupportPlate4.FlangeType != FlangeTypes.STUDDED)
            {
                this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(-(int)layout.SupportPlate4.Length.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size(standardMode ? (int)layout.Thickness.GetPixels() : 0, (int)Dimension.ToPixels(offset))), true, g);
                SketchBase.DrawText(this.FormatLength(layout.SupportPlate4.Length.GetValue()), Point.Add(bottom, new Size(-(int)(layout.SupportPlate4.Length.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
            }
        }
        else if (layout.SupportPlate3 != null && layout.SupportPlate3.FlangeType != FlangeTypes.STUDDED)
        {
            this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(-(int)layout.SupportPlate3.Length.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size(standardMode ? (int)layout.Thickness.GetPixels() : 0, (int)Dimension.ToPixels(offset))), true, g);
            SketchBase.DrawText(this.FormatLength(layout.SupportPlate3.Length.GetValue()), Point.Add(bottom, new Size(-(int)(layout.SupportPlate3.Length.GetPixels() / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
        }

        // reachLength is in pixels and depends on the back post and the mode. It also sets the x
        // position of the dashed marker drawn after this row.
        float reachLength = 0f;
        if (layout.DrawBackPost)
        {
            if (standardMode)
            {
                reachLength = this.Layout.UpperGuideBarLength.GetPixels() + this.Parameters.BackPostLength.GetPixels();
                this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size((int)layout.Thickness.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength), (int)Dimension.ToPixels(offset))), true, g);
                SketchBase.DrawText(this.FormatLength(baseLength.GetValue()), Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
            }
            else
            {
                // In non-standard mode with a back post, the guide overhang is added only when
                // Direction is None or Strong. For other directions the row spans the upper guide
                // bar alone.
                if (this.Parameters.Direction == Emphasis.None || this.Parameters.Direction == Emphasis.Strong)
                {
                    reachLength = this.Layout.UpperGuideBarLength.GetPixels() + this.Parameters.GuideOverhang.GetPixels();
                }
                else
                {
                    reachLength = this.Layout.UpperGuideBarLength.GetPixels();
                }
                this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(0, (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength), (int)Dimension.ToPixels(offset))), true, g);
                // The label is built from a string-table pattern filled with the base size and a
                // scaled length of 10 formatted with its unit.
                string label = string.Format(StringTable.GetText2(109602), this.FormatLength(baseSize.GetValue()), this.FormatLengthWithUnit(Dimension.ScaleLength(10f), false));
                SketchBase.DrawText(label, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
            }
        }
        else if (standardMode)
        {
            reachLength = baseLength.GetPixels();
            this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size((int)layout.Thickness.GetPixels(), (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength), (int)Dimension.ToPixels(offset))), true, g);
            SketchBase.DrawText(this.FormatLength(baseLength.GetValue()), Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
        }
        else
        {
            reachLength = this.Layout.LowerGuideBarLength.GetPixels();
            this.DrawBoltPair(BoltSide.Left, Point.Add(bottom, new Size(0, (int)Dimension.ToPixels(offset))), BoltSide.Right, Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength), (int)Dimension.ToPixels(offset))), true, g);
            SketchBase.DrawText(this.FormatLength(baseSize.GetValue()), Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength / 2f), (int)Dimension.ToPixels(offset - rowHeight * 0.35f))), g);
        }

        // A dashed pen with 10 on and 10 off marks the right end of the last row. The marker runs
        // from slightly above the bottom edge down to the current offset.
        Pen dashed = new Pen(Brushes.Black);
        dashed.DashStyle = DashStyle.Custom;
        dashed.DashPattern = new float[] { 10f, 10f };
        Point lineTop = Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength), -(int)Dimension.ToPixels(rowHeight * 0.35f)));
        Point lineBottom = Point.Add(bottom, new Size((int)(layout.Thickness.GetPixels() + reachLength), (int)Dimension.ToPixels(offset)));
        // In non-standard mode without a back post, the marker is raised by the total height minus
        // the base height, so it reaches up past the base.
        if (!layout.DrawBackPost && !standardMode)
        {
            lineTop.Y -= (int)(this.Parameters.TotalHeight.GetPixels() - this.Parameters.BaseHeight.GetPixels());
        }
        g.DrawLine(dashed, lineTop, lineBottom);
        // The title block starts one row height below the last dimension row.
        offset += rowHeight;
        this.DrawTitleBlock(Point.Add(bottom, new Size(0, (int)Dimension.ToPixels(offset))), g);
    }

    /// <summary>
    /// The block has three lines, each made from the same string-table pattern with a page label
    /// and a formatted setting. Its box is the widest line plus 10 px wide and three times the
    /// tallest line high. The lines are drawn one line height apart from the box's top-left corner.
    /// </summary>
    private void DrawTitleBlock(Point origin, Graphics g)
    {
        string fontName = SketchBase.GetFont(true).Name;
        Font font = new Font(fontName, 14f, FontStyle.Bold);
        string lineFormat = StringTable.GetText2(46937);
        string[] lines = new string[3];
        lines[0] = string.Format(lineFormat, base.Settings.PageTitle, this.FormatDimension(base.Settings.BoltSpacing));
        lines[1] = string.Format(lineFormat, base.Settings.PageSubtitle, this.FormatDimension(base.Settings.PlateWidth));
        lines[2] = string.Format(lineFormat, base.Settings.PageFooter, this.FormatDimension(base.Settings.PlateHeight));
        float lineHeight = this.MeasureMaxHeight(lines, g, font);
        float width = this.MeasureMaxWidth(lines, g, font);
        width += 10f;
        SizeF size = new SizeF(width, lineHeight * 3f);
        Rectangle frame = new Rectangle(origin, size.ToSize());
        g.DrawRectangle(Pens.Black, frame);
        for (int index = 0; index < lines.Length; index++)
        {
            // Decimal separators are normalized just before drawing. The box size was measured on
            // the strings as they were before this step.
            lines[index] = ReportFormatting.NormalizeDecimalSeparators(lines[index]);
            g.DrawString(lines[index], font, Brushes.Black, PointF.Add(frame.Location, new SizeF(0f, lineHeight * index)));
        }
    }

    /// <summary>
    /// The plate with the largest length plus 1.5 times its nominal size, in pixels, is chosen. For
    /// example, length 10 with nominal 4 scores 16, which beats length 12 with nominal 2 at 15. A
    /// fresh Nozzle is the starting baseline and the comparison is strict, so ties keep the earlier
    /// plate in the order 2, 3, 1, 4. If no plate beats the baseline, that fresh Nozzle is
    /// returned.
    /// </summary>
    private Nozzle SelectLargestFlange()
    {
        Nozzle largest = new Nozzle();
        foreach (Nozzle candidate in new Nozzle[] { layout.MountPlate2, layout.MountPlate3, layout.MountPlate1, layout.MountPlate4 })
        {
            if (candidate != null && candidate.Length.GetPixels() + 1.5f * candidate.NominalSize.GetPixels() > largest.Length.GetPixels() + 1.5f * largest.NominalSize.GetPixels())
            {
                largest = candidate;
            }
        }
        return largest;
    }

    /// <summary>
    /// For a tapered end, a horizontal line one thickness wide is drawn at both a and b, lowered by
    /// the layout width times 0.225 times the tangent of a fixed angle. For a double end, two lines
    /// are drawn at b only, at 0.9 of and at the full nut height. Any other end type draws nothing.
    /// </summary>
    internal virtual void DrawFlangeEdges(Point a, Point b, Graphics c)
    {
        if (this.Parameters.BottomEndType == BoltMode.Tapered)
        {
            float rise = layout.Width.GetPixels() * 0.225f * (float)Math.Tan(0.34906584f);
            c.DrawLine(Pens.Black, Point.Add(a, new Size(0, (int)rise)), Point.Add(a, new Size((int)layout.Thickness.GetPixels(), (int)rise)));
            c.DrawLine(Pens.Black, Point.Add(b, new Size(0, (int)rise)), Point.Add(b, new Size((int)layout.Thickness.GetPixels(), (int)rise)));
            return;
        }
        if (this.Parameters.BottomEndType == BoltMode.Double)
        {
            Point start = Point.Add(b, new Size(0, (int)(this.Parameters.NutHeight.GetPixels() * 0.9f)));
            Point end = Point.Add(b, new Size((int)this.Layout.Thickness.GetPixels(), (int)(this.Parameters.NutHeight.GetPixels() * 0.9f)));
            c.DrawLine(Pens.Black, start, end);
            start = Point.Add(b, new Size(0, (int)this.Parameters.NutHeight.GetPixels()));
            end = Point.Add(b, new Size((int)this.Layout.Thickness.GetPixels(), (int)this.Parameters.NutHeight.GetPixels()));
            c.DrawLine(Pens.Black, start, end);
        }
    }

    /// <summary>
    /// Frame type Three draws the body from b alone and ignores a. Any value outside the four
    /// handled cases throws with a string-table message.
    /// </summary>
    private void DrawByKind(Point a, Point b, Graphics c)
    {
        switch (this.Parameters.FrameType)
        {
            case BoltCount.One:
                this.DrawStyleOne(a, b, c);
                return;
            case BoltCount.Two:
                this.DrawStyleTwo(a, b, c);
                return;
            case BoltCount.Three:
                this.DrawBody(b, c);
                return;
            case BoltCount.Four:
                this.DrawSymbol(a, b, c);
                return;
            default:
                throw new Exception(StringTable.GetText2(109617));
        }
    }

    /// <summary>
    /// Frame style one is DrawFrame with a style argument of 1.
    /// </summary>
    internal virtual void DrawStyleOne(Point a, Point b, Graphics c)
    {
        this.DrawFrame(a, b, c, 1);
    }

    /// <summary>
    /// Frame style two is DrawFrame with a style argument of 2.
    /// </summary>
    internal virtual void DrawStyleTwo(Point a, Point b, Graphics c)
    {
        this.DrawFrame(a, b, c, 2);
    }
}
