/*
 * Draws the dimension annotations for a bolt frame sketch, plus the base lines and hanger dispatch
 * that go with it. DrawDimensions lays out stacked rows of bolt-connection dimensions below the
 * bar, each followed by a label. The rows are thickness, the first post, the main bar length with
 * its end flange, the second post, and the overall extent. It then draws a dashed extent line and
 * hands the next free vertical position to DrawDimensionTable. Horizontal positions use each
 * measurement's alternate value, while row spacing is built in scaled-down text units and
 * converted back with Measurement2.ScaleUp. DrawFrame picks the hanger drawing from
 * Settings.Anchor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using HxData.Model;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
    /// <summary>
    /// Draws every dimension row below the bar and ends by drawing the dimension table. The row
    /// offset grows as rows are added. For example, with lineHeight 10 the rows sit at 10, 25 and
    /// 35, and the table starts at 45, before ScaleUp.
    /// </summary>
    private void DrawDimensions(Measurement2 barLength, System.Drawing.Point origin, System.Drawing.Graphics graphics)
    {
        float offset = 0.0f;
        System.Drawing.SizeF textSize = graphics.MeasureString(StringTable.GetString(46624), SketchRenderer.GetDefaultFont());
        // Row pitch is one and a half times the scaled-down height of a sample string in the
        // default font, so spacing follows the font.
        float lineHeight = Measurement2.ScaleDown(textSize.Height) * 1.5f;
        bool alignedLeft = SketchRenderer.SketchStyle == Alignment.Left;
        // Gap above the origin for the top back-post dimension. Special frame types add 2.5, and a
        // negative right margin adds its magnitude. For example, a special frame with margin -1
        // gives 2 + 2.5 + 1 = 5.5.
        float topOffset = 2f;
        if (this.barLayout.HasSpecialFrameType)
            topOffset += 2.5f;
        if ((double)this.Settings.RightMargin.ToDisplayValue() < 0.0)
            topOffset += (float)System.Math.Abs(this.Settings.RightMargin.ToDisplayValue());
        // The top dimension appears only when a back post is drawn in left alignment. It spans
        // from the origin, shifted left by the shortest node's length, to the upper guide bar
        // length plus thickness, and sits topOffset above the origin.
        if (this.barLayout.DrawBackPost && alignedLeft)
        {
            float guideSpan = this.Geometry.UpperGuideBarLength.ToAlternateValue() + this.Geometry.Thickness.ToAlternateValue();
            this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Subtract(origin, new System.Drawing.Size((int)this.FindMinimumNode(this.barLayout).Length.ToAlternateValue(), (int)Measurement2.ScaleUp(topOffset))), BoltSide.Right, System.Drawing.Point.Add(origin, new System.Drawing.Size((int)guideSpan, -(int)Measurement2.ScaleUp(topOffset))), true, graphics);
            SketchRenderer.DrawLabel(this.FormatLength(this.baseMeasure.ToDisplayValue()), System.Drawing.Point.Add(origin, new System.Drawing.Size((int)((double)this.bodyWidth.ToAlternateValue() / 2.0 - (double)this.FindMinimumNode(this.barLayout).Length.ToAlternateValue() / 2.0), -(int)Measurement2.ScaleUp(topOffset + lineHeight * 0.35f))), graphics);
        }
        // All lower rows are measured from this point, which is the origin moved down by the bar
        // layout height.
        System.Drawing.Point location = System.Drawing.Point.Add(origin, new System.Drawing.Size(0, (int)this.barLayout.Height.ToAlternateValue()));
        offset = lineHeight;
        // The first row dimensions the bar thickness. Its label is lifted 0.65 of a line so it
        // sits above the dimension line.
        this.DrawBoltConnection(BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size(0, (int)Measurement2.ScaleUp(offset))), BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), false, graphics);
        SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.Thickness.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.65f))), graphics);
        // The next row leaves an extra half line of space after the thickness row.
        offset += lineHeight * 1.5f;
        // Post row: PostA is used when present, and PostB only when PostA is null. A studded
        // flange on the chosen post suppresses the row. A studded PostA therefore leaves the row
        // empty even if PostB exists.
        if (this.barLayout.PostA == null)
        {
            if (this.barLayout.PostB != null && this.barLayout.PostB.FlangeType != FlangeTypes.STUDDED)
            {
                // The post dimension runs leftward from the location by the post length. It ends
                // at the bar thickness when left-aligned, or at the location itself otherwise.
                this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)this.barLayout.PostB.Length.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size(alignedLeft ? (int)this.barLayout.Thickness.ToAlternateValue() : 0, (int)Measurement2.ScaleUp(offset))), true, graphics);
                SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.PostB.Length.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)((double)this.barLayout.PostB.Length.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
            }
        }
        else if (this.barLayout.PostA.FlangeType != FlangeTypes.STUDDED)
        {
            this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)this.barLayout.PostA.Length.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size(alignedLeft ? (int)this.barLayout.Thickness.ToAlternateValue() : 0, (int)Measurement2.ScaleUp(offset))), true, graphics);
            SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.PostA.Length.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)((double)this.barLayout.PostA.Length.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight / 2f))), graphics);
        }
        // On the same row, the main bar dimension starts after the thickness and spans barLength.
        // Its centered label is the page's first label, not a formatted number.
        this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue()), (int)Measurement2.ScaleUp(offset))), true, graphics);
        SketchRenderer.DrawCenteredLabel(this.Page.FirstLabel, System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.5f))), graphics, true, true);
        NozzleFlange trailingEnd = this.GetTrailingEnd(false);
        NozzleFlange leadingEnd = this.GetLeadingEnd(false);
        // An end dimension is added only when neither end flange is studded. Each end's size is 2
        // × nominal size + 2 for an elbow, for example 2 × 4 + 2 = 10 display units, and otherwise
        // its length.
        if (trailingEnd.FlangeType != FlangeTypes.STUDDED && leadingEnd.FlangeType != FlangeTypes.STUDDED)
        {
            Measurement2 trailingSize = new Measurement2(trailingEnd.IsElbow ? (float)((2.0 * (double)trailingEnd.NominalSize.ToDisplayValue()) + 2.0) : trailingEnd.Length.ToDisplayValue(), DimensionUnit.Display);
            Measurement2 leadingSize = new Measurement2(leadingEnd.IsElbow ? (float)((2.0 * (double)leadingEnd.NominalSize.ToDisplayValue()) + 2.0) : leadingEnd.Length.ToDisplayValue(), DimensionUnit.Display);
            // The larger trailing size wins. On a tie or smaller trailing size, the leading size
            // is drawn, but only if its nominal size is non-zero. Either way, the dimension starts
            // after twice the thickness plus the bar length.
            if (trailingSize.ToAlternateValue() > leadingSize.ToAlternateValue())
            {
                this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size((int)(2.0 * (double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue()), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)(2.0 * (double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue() + (double)trailingSize.ToAlternateValue()), (int)Measurement2.ScaleUp(offset))), true, graphics);
                SketchRenderer.DrawLabel(this.FormatDimension(trailingSize), System.Drawing.Point.Add(location, new System.Drawing.Size((int)(2.0 * (double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue() + (double)trailingSize.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
            }
            else if ((double)leadingEnd.NominalSize.ToAlternateValue() != 0.0)
            {
                this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size((int)(2.0 * (double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue()), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)(2.0 * (double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue() + (double)leadingSize.ToAlternateValue()), (int)Measurement2.ScaleUp(offset))), true, graphics);
                SketchRenderer.DrawLabel(this.FormatDimension(leadingSize), System.Drawing.Point.Add(location, new System.Drawing.Size((int)(2.0 * (double)this.barLayout.Thickness.ToAlternateValue() + (double)barLength.ToAlternateValue() + (double)leadingSize.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
            }
        }
        // Second post row: PostD takes precedence over PostC in the same way that PostA takes
        // precedence over PostB, and studded flanges are skipped.
        offset += lineHeight;
        if (this.barLayout.PostD != null)
        {
            if (this.barLayout.PostD.FlangeType != FlangeTypes.STUDDED)
            {
                this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)this.barLayout.PostD.Length.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size(alignedLeft ? (int)this.barLayout.Thickness.ToAlternateValue() : 0, (int)Measurement2.ScaleUp(offset))), true, graphics);
                SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.PostD.Length.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)((double)this.barLayout.PostD.Length.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
            }
        }
        else if (this.barLayout.PostC != null && this.barLayout.PostC.FlangeType != FlangeTypes.STUDDED)
        {
            this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)this.barLayout.PostC.Length.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size(alignedLeft ? (int)this.barLayout.Thickness.ToAlternateValue() : 0, (int)Measurement2.ScaleUp(offset))), true, graphics);
            SketchRenderer.DrawLabel(this.FormatLength(this.barLayout.PostC.Length.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size(-(int)((double)this.barLayout.PostC.Length.ToAlternateValue() / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
        }
        // extent is the horizontal span of the last row measured past the thickness. The dashed
        // line below reuses it, so each branch must set it.
        float extent = 0.0f;
        if (this.barLayout.DrawBackPost)
        {
            if (alignedLeft)
            {
                // Back post in left alignment: upper guide bar plus back-post gap, labelled with
                // the body width.
                extent = this.Geometry.UpperGuideBarLength.ToAlternateValue() + this.Settings.BackPostGap.ToAlternateValue();
                this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent), (int)Measurement2.ScaleUp(offset))), true, graphics);
                SketchRenderer.DrawLabel(this.FormatLength(this.bodyWidth.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
            }
            else
            {
                // Back post in other alignments: the priority gap is added only for the Low and
                // High styles, and the dimension starts at the location rather than after the
                // thickness.
                if (this.Settings.Style == Priority.Low || this.Settings.Style == Priority.High)
                    extent = this.Geometry.UpperGuideBarLength.ToAlternateValue() + this.Settings.PriorityGap.ToAlternateValue();
                else
                    extent = this.Geometry.UpperGuideBarLength.ToAlternateValue();
                this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size(0, (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent), (int)Measurement2.ScaleUp(offset))), true, graphics);
                // The label combines the formatted base measure with 10 mm converted to inches and
                // formatted with its unit, placed through a string-table format.
                SketchRenderer.DrawLabel(string.Format(StringTable.GetString(111029), (object)this.FormatLength(this.baseMeasure.ToDisplayValue()), (object)this.FormatLengthWithUnit(Measurement2.MillimetersToInches(10f), false)), System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
            }
        }
        else if (alignedLeft)
        {
            // Without a back post, left alignment spans the body width, while other alignments
            // span the lower guide bar length from the location.
            extent = this.bodyWidth.ToAlternateValue();
            this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent), (int)Measurement2.ScaleUp(offset))), true, graphics);
            SketchRenderer.DrawLabel(this.FormatLength(this.bodyWidth.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
        }
        else
        {
            extent = this.Geometry.LowerGuideBarLength.ToAlternateValue();
            this.DrawBoltConnection(BoltSide.Left, System.Drawing.Point.Add(location, new System.Drawing.Size(0, (int)Measurement2.ScaleUp(offset))), BoltSide.Right, System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent), (int)Measurement2.ScaleUp(offset))), true, graphics);
            SketchRenderer.DrawLabel(this.FormatLength(this.baseMeasure.ToDisplayValue()), System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent / 2.0), (int)Measurement2.ScaleUp(offset - lineHeight * 0.35f))), graphics);
        }
        // Dashed pen with equal dash and gap lengths of 10, used to mark the right edge of the
        // extent.
        System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.Black);
        pen.DashStyle = DashStyle.Custom;
        pen.DashPattern = new float[2]
        {
          10f,
          10f
        };
        // The vertical line runs at x = thickness + extent, from just above the location down to
        // the current row offset.
        System.Drawing.Point lineStart = System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent), -(int)Measurement2.ScaleUp(lineHeight * 0.35f)));
        System.Drawing.Point lineEnd = System.Drawing.Point.Add(location, new System.Drawing.Size((int)((double)this.barLayout.Thickness.ToAlternateValue() + (double)extent), (int)Measurement2.ScaleUp(offset)));
        // With neither a back post nor left alignment, the line start is raised by the difference
        // between the top and bottom levels, so it reaches the upper level.
        if (!this.barLayout.DrawBackPost && !alignedLeft)
            lineStart.Y -= (int)((double)this.Settings.TopLevel.ToAlternateValue() - (double)this.Settings.BottomLevel.ToAlternateValue());
        graphics.DrawLine(pen, lineStart, lineEnd);
        // One more line of space separates the last row from the table.
        offset += lineHeight;
        this.DrawDimensionTable(System.Drawing.Point.Add(location, new System.Drawing.Size(0, (int)Measurement2.ScaleUp(offset))), graphics);
    }

    /// <summary>
    /// Draws a bordered table of label/dimension lines in a 14 pt bold font. Every row gets the
    /// tallest line's height, and the width is the widest line plus 10. For example, three lines of
    /// height 20 give a 60-high rectangle, with rows drawn at y offsets 0, 20 and 40.
    /// </summary>
    private void DrawDimensionTable(System.Drawing.Point location, System.Drawing.Graphics graphics)
    {
        Font font = new Font(SketchRenderer.ResolveFont(true).Name, 14f, FontStyle.Bold);
        string format = StringTable.GetString(48428);
        string[] lines;
        // One production location gets a fourth row showing the upper guide bar length. Every
        // other location gets only the page's three label/dimension pairs.
        if (SketchRenderer.ProdLocation == ProductionLocations.WichitaFalls)
        {
            lines = new string[4]
            {
        string.Format(format, (object) this.Page.FirstLabel, (object) this.FormatDimension(this.Page.FirstDimension)),
        string.Format(format, (object) this.Page.SecondLabel, (object) this.FormatDimension(this.Page.SecondDimension)),
        string.Format(format, (object) this.Page.ThirdLabel, (object) this.FormatDimension(this.Page.ThirdDimension)),
        string.Format(format, (object) StringTable.GetString(111044), (object) this.FormatDimension(this.Geometry.UpperGuideBarLength))
            };
        }
        else
        {
            lines = new string[3]
            {
        string.Format(format, (object) this.Page.FirstLabel, (object) this.FormatDimension(this.Page.FirstDimension)),
        string.Format(format, (object) this.Page.SecondLabel, (object) this.FormatDimension(this.Page.SecondDimension)),
        string.Format(format, (object) this.Page.ThirdLabel, (object) this.FormatDimension(this.Page.ThirdDimension))
            };
        }
        float height = this.MeasureMaxHeight(lines, graphics, font);
        float width = this.MeasureMaxWidth(lines, graphics, font) + 10f;
        System.Drawing.SizeF tableSize = new System.Drawing.SizeF(width, height * lines.Length);
        // The rectangle size is truncated to whole pixels, while the rows are positioned with the
        // untruncated float height.
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(location, System.Drawing.Size.Truncate(tableSize));
        graphics.DrawRectangle(Pens.Black, rect);
        for (int index = 0; index < lines.Length; ++index)
        {
            // Numbers in each line are normalized just before drawing, after the rectangle has
            // been sized from the stored lines.
            lines[index] = NumberFormatter.NormalizeNumbers(lines[index]);
            graphics.DrawString(lines[index], font, Brushes.Black, System.Drawing.PointF.Add((System.Drawing.PointF)rect.Location, new System.Drawing.SizeF(0.0f, height * index)));
        }
    }

    /// <summary>
    /// Returns the mount with the highest score, where the score is length + 1.5 × nominal size.
    /// For example, length 6 and size 4 score 12. Comparison starts from a freshly constructed
    /// NozzleFlange, so the result is not null. If no mount beats that baseline, the new instance
    /// is returned.
    /// </summary>
    private NozzleFlange FindLargestMount()
    {
        NozzleFlange largest = new NozzleFlange();
        // Mounts are tried in the order B, C, A, D with a strict greater-than test, so on a tie
        // the earlier mount in this order is kept.
        if (this.barLayout.MountB != null && this.barLayout.MountB.Length.ToAlternateValue() + 1.5f * this.barLayout.MountB.NominalSize.ToAlternateValue() > largest.Length.ToAlternateValue() + 1.5f * largest.NominalSize.ToAlternateValue())
            largest = this.barLayout.MountB;
        if (this.barLayout.MountC != null && this.barLayout.MountC.Length.ToAlternateValue() + 1.5f * this.barLayout.MountC.NominalSize.ToAlternateValue() > largest.Length.ToAlternateValue() + 1.5f * largest.NominalSize.ToAlternateValue())
            largest = this.barLayout.MountC;
        if (this.barLayout.MountA != null && this.barLayout.MountA.Length.ToAlternateValue() + 1.5f * this.barLayout.MountA.NominalSize.ToAlternateValue() > largest.Length.ToAlternateValue() + 1.5f * largest.NominalSize.ToAlternateValue())
            largest = this.barLayout.MountA;
        if (this.barLayout.MountD != null && this.barLayout.MountD.Length.ToAlternateValue() + 1.5f * this.barLayout.MountD.NominalSize.ToAlternateValue() > largest.Length.ToAlternateValue() + 1.5f * largest.NominalSize.ToAlternateValue())
            largest = this.barLayout.MountD;
        return largest;
    }

    /// <summary>
    /// Draws short horizontal base lines whose length is the thickness. Only the Standard and
    /// Stacked arrangement modes draw anything, and other modes return without drawing.
    /// </summary>
    internal virtual void DrawBaseLines(System.Drawing.Point upper, System.Drawing.Point lower, System.Drawing.Graphics graphics)
    {
        ArrangementMode arrangement = this.Settings.Kind;
        if (arrangement == ArrangementMode.Standard)
        {
            // Drop below each point: width × 0.225 × tan(20°), with 0.34906584 rad being 20°. For
            // example, width 400 gives 90 × 0.364 ≈ 32.8, which is truncated to 32 when cast.
            float rise = this.barLayout.Width.ToAlternateValue() * 0.225f * (float)System.Math.Tan(0.34906584f);
            graphics.DrawLine(Pens.Black, System.Drawing.Point.Add(lower, new System.Drawing.Size(0, (int)rise)), System.Drawing.Point.Add(lower, new System.Drawing.Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)rise)));
            // The same line is drawn below both the upper and the lower point, using the bar
            // layout thickness.
            graphics.DrawLine(Pens.Black, System.Drawing.Point.Add(upper, new System.Drawing.Size(0, (int)rise)), System.Drawing.Point.Add(upper, new System.Drawing.Size((int)this.barLayout.Thickness.ToAlternateValue(), (int)rise)));
            return;
        }
        if (this.Settings.Kind != ArrangementMode.Stacked)
            return;
        // Stacked mode draws two lines below the lower point only, at 90% of DividerOffset and at
        // the full DividerOffset, spanning the geometry thickness. For example, an offset of 50
        // puts the lines at 45 and 50.
        System.Drawing.Point location1 = System.Drawing.Point.Add(lower, new System.Drawing.Size(0, (int)((double)this.Settings.DividerOffset.ToAlternateValue() * 0.899999976158142)));
        System.Drawing.Point location2 = System.Drawing.Point.Add(lower, new System.Drawing.Size((int)this.Geometry.Thickness.ToAlternateValue(), (int)((double)this.Settings.DividerOffset.ToAlternateValue() * 0.899999976158142)));
        graphics.DrawLine(Pens.Black, location1, location2);
        System.Drawing.Point location3 = System.Drawing.Point.Add(lower, new System.Drawing.Size(0, (int)this.Settings.DividerOffset.ToAlternateValue()));
        System.Drawing.Point location4 = System.Drawing.Point.Add(lower, new System.Drawing.Size((int)this.Geometry.Thickness.ToAlternateValue(), (int)this.Settings.DividerOffset.ToAlternateValue()));
        graphics.DrawLine(Pens.Black, location3, location4);
    }

    /// <summary>
    /// Chooses the hanger drawing from Settings.Anchor. Bracket needs only the lower point. Any
    /// anchor value not listed throws an exception with a string-table message.
    /// </summary>
    private void DrawFrame(System.Drawing.Point upper, System.Drawing.Point lower, System.Drawing.Graphics graphics)
    {
        switch (this.Settings.Anchor)
        {
            case SortOrder.Single:
                this.DrawSingleHanger(upper, lower, graphics);
                break;
            case SortOrder.Double:
                this.DrawDoubleHanger(upper, lower, graphics);
                break;
            case SortOrder.Bracket:
                this.DrawBracketOutline(lower, graphics);
                break;
            case SortOrder.Custom:
                this.DrawSpringSupport(upper, lower, graphics);
                break;
            default:
                throw new System.Exception(StringTable.GetString(111062));
        }
    }

    /// <summary>
    /// Delegates to DrawHangerBody with a count of 1. Overrides can replace this drawing while
    /// DrawFrame's dispatch stays the same.
    /// </summary>
    internal virtual void DrawSingleHanger(System.Drawing.Point upper, System.Drawing.Point lower, System.Drawing.Graphics graphics)
    {
        this.DrawHangerBody(upper, lower, graphics, 1);
    }

    /// <summary>
    /// Same as DrawSingleHanger, but passes a count of 2 to DrawHangerBody.
    /// </summary>
    internal virtual void DrawDoubleHanger(System.Drawing.Point upper, System.Drawing.Point lower, System.Drawing.Graphics graphics)
    {
        this.DrawHangerBody(upper, lower, graphics, 2);
    }
}
