/*
 * Draws a mounting-frame sizing diagram onto a GDI+ Graphics context. Every Dimension from
 * Parameters and layout is converted to pixels and placed relative to a reference point p, and
 * most vertical positions are measured upward from the bottom edge at p.Y plus the layout height.
 * DrawDiagram paints in layers: background, frame, base hardware chosen by Parameters.Alignment,
 * head, nuts and the mount plates drawn by DrawLabels2, then either a back-post cap or a hub, and
 * finally DrawCaption. Later calls paint over earlier ones, so the call order sets what stays
 * visible. DrawLabels2 also writes new Length values back into the layout's mount plates, so
 * drawing changes layout state.
 */
using System.Drawing;

/// <summary>
/// <para>A drawing object for generating sizing diagrams of a mounting frame.</para>
/// </summary>
public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    /// <summary>
    /// <para>Draws the whole diagram: frame, base, posts, hardware, labels and either the
    /// back post or the hub.</para>
    /// </summary>
    /// <param name="p">The upper-left position to use as a reference for drawing.</param>
    /// <param name="g">The graphics context to which to draw the diagram.</param>
    protected void DrawDiagram(Point p, Graphics g) {
        // r covers the full layout width and height from p, and DrawFrame reuses it later. The int
        // casts truncate fractional pixels.
        Rectangle r = new Rectangle(p, new Size((int)layout.Width.ToPixels(), (int)layout.Height.ToPixels()));
        // The full cell is painted first because every later shape must be drawn on top of it.
        PaintCell(r, g, true);
        PaintBarFrame(p, g, false);

        // With no back post, two-post alignments get a base plate here, and every alignment other
        // than RectTube, UChannelOriented and UChannel gets base supports. RectTube and
        // UChannelOriented get their supports after the frame is drawn, and UChannel gets a post
        // base instead.
        if (!Layout.DrawBackPost) {
            if (Parameters.Alignment == ArrowKind.TwoPostUShaped ||
                Parameters.Alignment == ArrowKind.TwoPostPipe) {
                DrawBasePlate(p, g);
            } else if (Parameters.Alignment != ArrowKind.RectTube &&
                        Parameters.Alignment != ArrowKind.UChannelOriented &&
                        Parameters.Alignment != ArrowKind.UChannel) {
                this.DrawBaseSupports(p, g);
            }
        }

        PaintStage(Parameters.LeftEndType, p, g);

        // The moveable-frame cell spans the full width but only MoveableFrameHeight. A positive
        // flange width shifts it down by that many pixels, so a flange of 20 px moves its top from
        // p.Y to p.Y + 20.
        var imageBounds = new Rectangle(p, new Size((int)layout.Width.ToPixels(), (int)layout.MoveableFrameHeight.ToPixels()));
        if (Parameters.FlangeWidth.GetValue() > 0f)
            imageBounds.Offset(0, (int)Parameters.FlangeWidth.ToPixels());
        // With Counter or Clockwise plate mode, the rear-guide dimension is drawn before the
        // moveable cell and frame are painted over it. The local flag is then cleared so it is not
        // drawn a second time. In every other case with a rear guide, it is drawn after the frame
        // and so stays on top.
        bool hasRearGuide = Layout.HasRearGuide;
        if (hasRearGuide) {
            if (Parameters.PlateMode == Anchor3.Counter ||
                Parameters.PlateMode == Anchor3.Clockwise) {
                hasRearGuide = false;
                DrawDimension(p, g, false);
            }
        }

        PaintCell(imageBounds, g, false);
        DrawFrame(r, g);

        // These supports are drawn after the frame so they lie over it. UChannel and Upright get a
        // post base on the bottom edge, inset from the right by BoltPadding. For example, width
        // 400 px and padding 20 px put it at x = 380.
        if (Parameters.Alignment == ArrowKind.RectTube || Parameters.Alignment == ArrowKind.UChannelOriented ||
            Parameters.Alignment == ArrowKind.None) {
            DrawBaseSupports(p, g);
        } else if (Parameters.Alignment == ArrowKind.UChannel || Parameters.Alignment == ArrowKind.Upright) {
            var x = Layout.Width.ToPixels() - Parameters.BoltPadding.ToPixels();
            DrawPostBase(Point.Add(p, new Size((int)x, (int)Layout.Height.ToPixels())), g);
        }

        if (hasRearGuide) {
            DrawDimension(p, g, false);
        }

        // Head, nuts and mount plates come after the base and frame so they are painted above
        // them.
        DrawHead(p, g);

        DrawNuts(p, g);

        DrawLabels2(p, g);

        // The back-post cap is TopClearance wide, centred horizontally, and SpanLength tall with
        // its bottom on the bottom edge. For example, width 400 px and clearance 60 px give a left
        // edge at 170. It is filled white before outlining so that whatever lies beneath is
        // hidden.
        if (layout.DrawBackPost) {
            Dimension capHeight = Parameters.SpanLength.Copy();
            Rectangle cap = new Rectangle(
                Point.Add(p, new Size((int)((layout.Width.ToPixels() - Parameters.TopClearance.ToPixels()) / 2f), (int)(Layout.Height.ToPixels() - capHeight.ToPixels()))),
                new Size((int)Parameters.TopClearance.ToPixels(), (int)capHeight.ToPixels()));
            g.FillRectangle(Brushes.White, cap);
            g.DrawRectangle(Pens.Black, cap);

            // The post base at bottom centre is drawn only for Normal or Strong direction, or when
            // PrintMode is 0, and never for the Custom alignment.
            if ((Parameters.Direction == Emphasis.Normal ||
                 Parameters.Direction == Emphasis.Strong ||
                 SketchBase.PrintMode == 0) &&
                Parameters.Alignment != ArrowKind.Custom) {
                DrawPostBase(Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)layout.Height.ToPixels())), g);
            }
        } else {
            // Without a label, a stem 1.5 in wide is centred under the hub. Its top is RightOffset
            // plus 0.5 in above the bottom edge, and its height is that distance less the gap
            // between full and moveable frame heights.
            if (!Parameters.ShowLabel) {
                float frameGap = Layout.Height.ToPixels() - Layout.MoveableFrameHeight.ToPixels();
                float stemWidth = Dimension.FromInches(1.5f);
                float stemTop = Parameters.RightOffset.ToPixels() + Dimension.FromInches(0.5f);
                Point stemLocation = Point.Add(p, new Size((int)(Layout.Width.ToPixels() / 2f - stemWidth / 2f), (int)(Layout.Height.ToPixels() - stemTop)));
                Rectangle stem = new Rectangle(stemLocation, new Size((int)stemWidth, (int)(stemTop - frameGap)));
                g.DrawRectangle(Pens.Black, stem);
                // The white fill is 1 px narrower on each side and shifted 2 px down. It therefore
                // hides the outline's bottom line and interior while the top and side lines
                // remain.
                stem.Inflate(-1, 0);
                stem.Offset(0, 2);
                g.FillRectangle(Brushes.White, stem);
            }

            // The hub is LabelPosition wide and LabelOffset tall, centred horizontally, with its
            // top RightOffset above the bottom edge.
            Size hubSize = new Size((int)Parameters.LabelPosition.ToPixels(), (int)Parameters.LabelOffset.ToPixels());
            Point hubLocation = Point.Add(p, new Size((int)(Layout.Width.ToPixels() / 2f - hubSize.Width / 2f), (int)(Layout.Height.ToPixels() - Parameters.RightOffset.ToPixels())));
            if (Parameters.ShowLabel) {
                // Pens.Black is a shared system pen whose properties cannot be changed, so a clone
                // is needed to set the 1.75 width.
                Pen hubPen = (Pen)Pens.Black.Clone();
                hubPen.Width = 1.75f;
                g.DrawEllipse(hubPen, new Rectangle(hubLocation, hubSize));
            } else {
                g.DrawRectangle(Pens.Black, new Rectangle(hubLocation, hubSize));
            }
        }

        // The caption step runs last, after all shapes are in place.
        DrawCaption(p, g);
    }

    /// <summary>
    /// <para>Draws the base plate of a two-post base together with its posts and anchors.</para>
    /// </summary>
    /// <param name="p">The upper-left position to use as a reference for drawing.</param>
    /// <param name="g">The graphics context to which to draw the base plate.</param>
    internal virtual void DrawBasePlate(Point p, Graphics g) {
        // The outer plate is 3 in wide and MainSpan tall, centred horizontally, with its bottom on
        // the bottom edge.
        SizeF size = new SizeF(Dimension.FromInches(3f), Parameters.MainSpan.ToPixels());
        Point location = Point.Add(p, new Size((int)((Layout.Width.ToPixels() - size.Width) / 2f), (int)(Layout.Height.ToPixels() - size.Height)));
        Rectangle r = new Rectangle(location, size.ToSize());
        g.DrawRectangle(Pens.Black, r);

        // The inner plate is 2.5 in wide and 0.25 in shorter. For a MainSpan of 4 in it is 3.75 in
        // tall and, being bottom-aligned, leaves 0.25 in of the outer plate above it and on each
        // side.
        size = new SizeF(Dimension.FromInches(2.5f), Dimension.FromInches(Parameters.MainSpan.ToInches() - 0.25f));
        location = Point.Add(p, new Size((int)((Layout.Width.ToPixels() - size.Width) / 2f), (int)(Layout.Height.ToPixels() - size.Height)));
        r = new Rectangle(location, size.ToSize());
        g.DrawRectangle(Pens.Black, r);

        // The pipe variant's plate is ArcWidth wide and centred, while the other two-post variant
        // spans the full width from p.X. Both are PlateHeight plus PlateOffset tall.
        if (Parameters.Alignment == ArrowKind.TwoPostPipe) {
            size = new SizeF(Parameters.ArcWidth.ToPixels(), Parameters.PlateHeight.ToPixels() + Parameters.PlateOffset.ToPixels());
            location = Point.Add(p, new Size((int)((Layout.Width.ToPixels() - size.Width) / 2f), (int)(Layout.Height.ToPixels() - size.Height)));
        } else {
            size = new SizeF(Layout.Width.ToPixels(), Parameters.PlateHeight.ToPixels() + Parameters.PlateOffset.ToPixels());
            location = Point.Add(p, new Size(0, (int)(Layout.Height.ToPixels() - size.Height)));
        }
        r = new Rectangle(location, size.ToSize());
        g.DrawRectangle(Pens.Black, r);

        // The inset places one anchor circle on each side, ArcRadius apart and ArcCenter above the
        // bottom edge. For example, width 400 and ArcRadius 200 give an inset of 100 and circles
        // at x = 100 and 300.
        float inset = (Layout.Width.ToPixels() - Parameters.ArcRadius.ToPixels()) / 2f;
        Point left = Point.Add(p, new Size((int)inset, (int)Layout.Height.ToPixels()));
        Parameters.ExtentSize.DrawCircle(Point.Subtract(left, new Size(0, (int)Parameters.ArcCenter.ToPixels())), g);
        Point right = Point.Add(p, new Size((int)(Layout.Width.ToPixels() - inset), (int)Layout.Height.ToPixels()));
        Parameters.ExtentSize.DrawCircle(Point.Subtract(right, new Size(0, (int)Parameters.ArcCenter.ToPixels())), g);

        // Only the pipe variant gets a second pair, spaced SideWidth apart at BottomPad height.
        if (Parameters.Alignment != ArrowKind.TwoPostPipe)
            return;

        inset = (Layout.Width.ToPixels() - Parameters.SideWidth.ToPixels()) / 2f;
        left = Point.Add(p, new Size((int)inset, (int)Layout.Height.ToPixels()));
        Parameters.ExtentSize.DrawCircle(Point.Subtract(left, new Size(0, (int)Parameters.BottomPad.ToPixels())), g);
        right = Point.Add(p, new Size((int)(Layout.Width.ToPixels() - inset), (int)Layout.Height.ToPixels()));
        Parameters.ExtentSize.DrawCircle(Point.Subtract(right, new Size(0, (int)Parameters.BottomPad.ToPixels())), g);
    }

    /// <summary>
    /// <para>Draws the terminal and bolt markers.</para>
    /// </summary>
    /// <param name="p">The upper-left position to use as a reference for drawing.</param>
    /// <param name="g">The graphics context to which to draw the markers.</param>
    protected void DrawTerminals(Point p, Graphics g) {
        // Terminal markers are half the bolt base size and sit on the vertical centre line. Two
        // are placed at a quarter and three quarters of DefaultOffset from the top, and one at
        // DefaultOffset plus half the thickness above the bottom edge.
        if (layout.DrawBackPost) {
            Marker terminal = new Marker(new Dimension(layout.BoltGeometry.Base.ToInches() * 0.5f, DimensionUnit.Fraction));
            // The Three frame type skips the upper quarter marker.
            if (Parameters.FrameType != BoltCount.Three) {
                terminal.DrawArrow(Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)(Parameters.DefaultOffset.ToPixels() * 0.25f))), g);
            }
            terminal.DrawArrow(Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)(Parameters.DefaultOffset.ToPixels() * 0.75f))), g);
            terminal.DrawArrow(Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f), (int)(layout.Height.ToPixels() - Parameters.DefaultOffset.ToPixels() - layout.Thickness.ToPixels() / 2f))), g);
        }

        // Bolt markers are three quarters of the bolt base size and all share one y. The two
        // arrows sit Spacing plus half a base in from each side, and the two dots sit 3.75 in
        // either side of centre.
        Marker bolt = new Marker(new Dimension(layout.BoltGeometry.Base.ToInches() * 0.75f, DimensionUnit.Fraction));
        bolt.DrawArrow(Point.Add(p, new Size((int)(Parameters.Spacing.ToPixels() + layout.BoltGeometry.Base.ToPixels() / 2f), (int)(layout.Height.ToPixels() - Parameters.DefaultOffset.ToPixels() / 2f + layout.BoltGeometry.Base.ToPixels() / 2f))), g);
        bolt.DrawArrow(Point.Add(p, new Size((int)(layout.Width.ToPixels() - (Parameters.Spacing.ToPixels() + layout.BoltGeometry.Base.ToPixels() / 2f)), (int)(layout.Height.ToPixels() - Parameters.DefaultOffset.ToPixels() / 2f + layout.BoltGeometry.Base.ToPixels() / 2f))), g);
        bolt.DrawDot(Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f + Dimension.FromInches(3.75f)), (int)(layout.Height.ToPixels() - Parameters.DefaultOffset.ToPixels() / 2f + layout.BoltGeometry.Base.ToPixels() / 2f))), g);
        bolt.DrawDot(Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2f - Dimension.FromInches(3.75f)), (int)(layout.Height.ToPixels() - Parameters.DefaultOffset.ToPixels() / 2f + layout.BoltGeometry.Base.ToPixels() / 2f))), g);
    }

    /// <summary>
    /// <para>Measures the caption below the diagram.</para>
    /// <param name="p">The upper-left position to use as a reference for drawing.</param>
    /// <param name="g">The graphics context to use to measure the caption.</param>
    /// </summary>
    protected void DrawCaption(Point p, Graphics g) {
        // The caption text is measured in the label font. Its height is converted with
        // Dimension.ToUnits and scaled by 1.5, and point is the bottom-centre of the diagram.
        SizeF size = g.MeasureString(StringTable.GetText2(46204), SketchBase.GetLabelFont());
        float h = Dimension.ToUnits(size.Height) * 1.5f;
        Point point = Point.Add(p, new Size((int)(layout.Width.ToPixels() / 2.0f), (int)layout.Height.ToPixels()));
    }

    /// <summary>
    /// <para>Draws the four mounting plates and their labels.</para>
    /// </summary>
    /// <param name="p">The reference upper-left corner location for drawing.</param>
    /// <param name="g">The graphics context to use for drawing the mounting plates.</param>
    private void DrawLabels2(Point p, Graphics g) {
        Point q2;
        // halfSpan is the distance from the left edge to the start of the bolt, plus 2 in. With
        // width 400 px and BoltLength 200 px it is 100 px plus the pixel value of 2 in.
        float halfSpan = layout.Width.ToPixels() / 2f - Parameters.BoltLength.ToPixels() / 2f + Dimension.FromInches(2);
        Dimension minLength = new Dimension(halfSpan, DimensionUnit.None);
        // highestElevation starts at zero. For each pair of plates (1 and 4 on top, 2 and 3 below)
        // it becomes the larger NominalSize of the plates present, so both labels of a pair sit at
        // the same offset.
        Dimension highestElevation = new Dimension(0.0f, DimensionUnit.Fraction);

        if (layout.MountPlate1 != null && layout.MountPlate4 != null) {
            highestElevation = layout.MountPlate4.NominalSize.ToPixels() > layout.MountPlate1.NominalSize.ToPixels() ? layout.MountPlate4.NominalSize : layout.MountPlate1.NominalSize;
        } else {
            if (layout.MountPlate1 != null)
                highestElevation = layout.MountPlate1.NominalSize;
            if (layout.MountPlate4 != null)
                highestElevation = layout.MountPlate4.NominalSize;
        }

        if (layout.MountPlate1 != null) {
            // If 1.5 × NominalSize + Length falls short of minLength, Length is raised so the sum
            // equals minLength, and it is never shortened. For example, minLength 150, nominal 20
            // and length 50 give 80 < 150, so Length becomes 120. The change is stored in the
            // layout.
            if (minLength.ToPixels() > layout.MountPlate1.NominalSize.ToPixels() * 1.5f + layout.MountPlate1.Length.ToPixels())
                layout.MountPlate1.Length = new Dimension(minLength.ToPixels() - layout.MountPlate1.NominalSize.ToPixels() * 1.5f, DimensionUnit.None);

            // Plate 1 sits at the left end of the bolt, EdgeMargin plus EdgeSpacing above the
            // bottom edge. Plate 4 mirrors it at the right end, where an elbow uses the outline
            // rather than the seat.
            q2 = Point.Add(p, new Size((int)((layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2.0f), (int)(layout.Height.ToPixels() - (Parameters.EdgeMargin.ToPixels() + Parameters.EdgeSpacing.ToPixels()))));
            if (layout.MountPlate1.IsElbow)
                layout.MountPlate1.DrawFlangeSeat(BoltSide.Top, q2, g);
            else
                layout.MountPlate1.DrawFlangeWithLabel(BoltSide.Top, q2, g);

            // Top-pair labels are printed below their plate, offset by highestElevation.
            SketchBase.PrintString(StringTable.GetText2(102606), Point.Add(q2, new Size(0, (int)highestElevation.ToPixels())), g);
        }

        if (layout.MountPlate4 != null) {
            if (minLength.ToPixels() > layout.MountPlate4.NominalSize.ToPixels() * 1.5f + layout.MountPlate4.Length.ToPixels())
                layout.MountPlate4.Length = new Dimension(minLength.ToPixels() - layout.MountPlate4.NominalSize.ToPixels() * 1.5f, DimensionUnit.None);

            q2 = Point.Add(p, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2.0f), (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels() - Parameters.EdgeSpacing.ToPixels())));
            if (layout.MountPlate4.IsElbow)
                layout.MountPlate4.DrawFlangeOutline(BoltSide.Top, q2, g);
            else
                layout.MountPlate4.DrawFlangeWithLabel(BoltSide.Top, q2, g);

            SketchBase.PrintString(StringTable.GetText2(102615), Point.Add(q2, new Size(0, (int)highestElevation.ToPixels())), g);
        }

        // highestElevation is recomputed for the lower pair. If neither plate 2 nor plate 3 exists
        // it keeps the top pair's value, but then no lower label is printed.
        if (layout.MountPlate2 != null && layout.MountPlate3 != null) {
            highestElevation = layout.MountPlate3.NominalSize.ToPixels() > layout.MountPlate2.NominalSize.ToPixels() ? layout.MountPlate3.NominalSize : layout.MountPlate2.NominalSize;
        } else {
            if (layout.MountPlate2 != null)
                highestElevation = layout.MountPlate2.NominalSize;
            if (layout.MountPlate3 != null)
                highestElevation = layout.MountPlate3.NominalSize;
        }

        if (layout.MountPlate2 != null) {
            if (minLength.ToPixels() > layout.MountPlate2.NominalSize.ToPixels() * 1.5f + layout.MountPlate2.Length.ToPixels())
                layout.MountPlate2.Length = new Dimension(minLength.ToPixels() - layout.MountPlate2.NominalSize.ToPixels() * 1.5f, DimensionUnit.None);

            // The lower plates sit only EdgeMargin above the bottom edge, EdgeSpacing below the
            // top pair, and are drawn on the Bottom side.
            q2 = Point.Add(p, new Size((int)((layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2.0f), (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels())));
            if (layout.MountPlate2.IsElbow)
                layout.MountPlate2.DrawFlangeSeat(BoltSide.Bottom, q2, g);
            else
                layout.MountPlate2.DrawFlangeWithLabel(BoltSide.Bottom, q2, g);

            // Lower-pair labels are printed above their plate, using Subtract rather than Add.
            SketchBase.PrintString(StringTable.GetText2(102609), Point.Subtract(q2, new Size(0, (int)highestElevation.ToPixels())), g);
        }

        if (layout.MountPlate3 != null) {
            if (minLength.ToPixels() > layout.MountPlate3.NominalSize.ToPixels() * 1.5f + layout.MountPlate3.Length.ToPixels())
                layout.MountPlate3.Length = new Dimension(minLength.ToPixels() - layout.MountPlate3.NominalSize.ToPixels() * 1.5f, DimensionUnit.None);

            q2 = Point.Add(p, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2.0f), (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels())));
            if (layout.MountPlate3.IsElbow)
                layout.MountPlate3.DrawFlangeOutline(BoltSide.Bottom, q2, g);
            else
                layout.MountPlate3.DrawFlangeWithLabel(BoltSide.Bottom, q2, g);

            SketchBase.PrintString(StringTable.GetText2(102612), Point.Subtract(q2, new Size(0, (int)highestElevation.ToPixels())), g);
        }
    }
}
