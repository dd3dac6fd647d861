/*
 * Draws one slot-style diagram section onto a GDI+ surface, measuring every shape from an origin
 * point and from a second anchor, barOrigin, placed Thickness plus cellSize to its right. DrawSlot
 * runs the whole sequence: the fixed frame, plates, the moveable cell, arrows and labels from
 * DrawDimensions and DrawLabel, the scale bar from DrawScale, connectors from DrawTicks, and a
 * final dimension line. Heights are mostly counted up from the bottom edge (origin.Y plus
 * layout.Height): plate rows sit EdgeMargin and EdgeMargin plus EdgeSpacing above it. Later
 * drawing lands on top of earlier drawing, so white fills made late in the sequence cover lines
 * drawn before them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    protected void DrawSlot(Point origin, Graphics graphics)
    {
        // With Thickness 10 px and cellSize 200 px, barOrigin sits 210 px right of origin, on the
        // far side of the cell.
        Point barOrigin = Point.Add(origin, new Size((int)(this.layout.Thickness.Pixels() + this.cellSize.Pixels()), 0));
        // The fixed frame is Thickness wide and the full Height tall, with its top-left corner at
        // origin.
        Rectangle frame = new Rectangle(origin, new Size((int)this.layout.Thickness.Pixels(), (int)this.layout.Height.Pixels()));
        this.PaintCell(frame, graphics, true);

        if (this.layout.MountPlate4 != null)
        {
            // Plates 4 and 3 sit Thickness past barOrigin (cellSize plus two Thickness from
            // origin); plate 4 takes the upper row, EdgeMargin plus EdgeSpacing above the bottom.
            Point upperPlate = Point.Add(
                origin, new Size(
                    (int)(this.cellSize.Pixels() + 2f * this.layout.Thickness.Pixels()),
                    (int)(this.layout.Height.Pixels() - (this.Parameters.EdgeMargin.Pixels() + this.Parameters.EdgeSpacing.Pixels()))));

            // Elbow plates get a gate symbol; other plates get bolts on the LeftBottom side at the
            // same point.
            if (this.layout.MountPlate4.IsElbow)
            {
                this.layout.MountPlate4.DrawGateSymbol(upperPlate, graphics);
            }
            else
            {
                this.layout.MountPlate4.DrawFlangeBolts(BoltSide.LeftBottom, upperPlate, graphics);
            }
        }

        if (this.layout.MountPlate3 != null)
        {
            // Plate 3 takes the lower row, EdgeMargin above the bottom, which is EdgeSpacing below
            // plate 4.
            Point lowerPlate = Point.Add(
                origin, new Size(
                    (int)(this.cellSize.Pixels() + 2f * this.layout.Thickness.Pixels()),
                    (int)(this.layout.Height.Pixels() - this.Parameters.EdgeMargin.Pixels())));

            if (this.layout.MountPlate3.IsElbow)
            {
                this.layout.MountPlate3.DrawGateSymbol(lowerPlate, graphics);
            }
            else
            {
                this.layout.MountPlate3.DrawFlangeBolts(BoltSide.LeftBottom, lowerPlate, graphics);
            }
        }

        // DrawByKind gets both anchors and runs before the moveable cell, so the cell and
        // everything after it is drawn over its output.
        this.DrawByKind(barOrigin, origin, graphics);
        // The moveable cell is read from Layout rather than layout: it is Layout.Thickness wide
        // and MoveableFrameHeight tall, with its top-left corner at barOrigin.
        Rectangle cell = new Rectangle(barOrigin, new Size(
                (int)this.Layout.Thickness.Pixels(), (int)this.Layout.MoveableFrameHeight.Pixels()));

        // The test reads GetValue, but the shift uses Pixels; zero or negative offsets leave the
        // cell at the top.
        if (this.Parameters.CellOffset.GetValue() > 0f)
        {
            cell.Offset(0, (int)this.Parameters.CellOffset.Pixels());
        }

        this.PaintCell(cell, graphics, false);

        this.DrawFlangeEdges(barOrigin, origin, graphics);
        this.DrawDimensions(origin, barOrigin, graphics);

        // The back post label box is drawn only when the layout asks for a back post.
        if (this.layout.DrawBackPost)
        {
            // The box's reference x is UpperGuideBarLength plus Thickness right of origin.
            float left = this.Layout.UpperGuideBarLength.Pixels() + this.Layout.Thickness.Pixels();
            Dimension labelHeight = this.Parameters.LabelHeight.Copy();
            // The box sits on the bottom edge: its top is LabelHeight above it, and it is
            // LabelWidth wide.
            Rectangle label = new Rectangle(
                Point.Add(origin,
                    new Size((int)left, (int)(this.Layout.Height.Pixels() - labelHeight.Pixels()))),
                new Size((int)this.Parameters.LabelWidth.Pixels(), (int)labelHeight.Pixels()));

            // Only the Before and After directions add an arrow label; any other direction draws
            // just the box.
            if (this.Parameters.Direction == Emphasis.Before
                || this.Parameters.Direction == Emphasis.After)
            {
                if (this.Parameters.Direction == Emphasis.Before)
                {
                    // Before moves the box one width left, so its right edge meets the reference
                    // x; After leaves it starting there.
                    label.Offset(-(int)this.Parameters.LabelWidth.Pixels(), 0);
                }

                // No secondary Left label is drawn when Alignment is None.
                if (this.Parameters.Alignment != ArrowKind.None)
                {
                    Point labelOrigin = Point.Add(origin, new Size((int)left, 0));
                    this.DrawLabel(labelOrigin, graphics, BoltSide.Left, false);
                }
            }

            // The box is filled white before it is outlined, so it covers any earlier lines under
            // it, including the label just drawn.
            graphics.FillRectangle(Brushes.White, label);
            graphics.DrawRectangle(Pens.Black, label);
        }

        this.DrawScale(barOrigin, origin, graphics);

        // Support plates sit at origin's x: plates 4 and 1 on the upper row, 3 and 2 on the lower;
        // 4 and 3 seat on RightVertical, 1 and 2 on LeftVertical.
        if (this.layout.SupportPlate4 != null)
        {
            this.layout.SupportPlate4.DrawFlangeSeat(BoltSide.RightVertical, Point.Add(
                    origin, new Size(0, (int)(this.layout.Height.Pixels() - (this.Parameters.EdgeMargin.Pixels() + this.Parameters.EdgeSpacing.Pixels()))))
                , graphics);
        }
        if (this.layout.SupportPlate3 != null)
        {
            this.layout.SupportPlate3.DrawFlangeSeat(BoltSide.RightVertical, Point.Add(
                    origin, new Size(0, (int)(this.layout.Height.Pixels() - this.Parameters.EdgeMargin.Pixels())))
                , graphics);
        }
        if (this.layout.SupportPlate1 != null)
        {
            this.layout.SupportPlate1.DrawFlangeSeat(BoltSide.LeftVertical, Point.Add(
                    origin, new Size(0, (int)(this.layout.Height.Pixels() - (this.Parameters.EdgeMargin.Pixels() + this.Parameters.EdgeSpacing.Pixels()))))
                , graphics);
        }
        if (this.layout.SupportPlate2 != null)
        {
            this.layout.SupportPlate2.DrawFlangeSeat(BoltSide.LeftVertical, Point.Add(
                    origin, new Size(0, (int)(this.layout.Height.Pixels() - this.Parameters.EdgeMargin.Pixels())))
                , graphics);
        }

        // The connectors go on after the support plates and before mount plates 1 and 2.
        this.DrawTicks(origin, barOrigin, graphics);

        // Plates 1 and 2 use the same positions as plates 4 and 3, but elbow plates here get a
        // check symbol instead of a gate symbol.
        if (this.layout.MountPlate1 != null)
        {
            Point upperMount = Point.Add(
                origin, new Size(
                    (int)(this.cellSize.Pixels() + 2f * this.layout.Thickness.Pixels()),
                    (int)(this.layout.Height.Pixels() - (this.Parameters.EdgeMargin.Pixels() + this.Parameters.EdgeSpacing.Pixels()))));
            if (this.layout.MountPlate1.IsElbow)
            {
                this.layout.MountPlate1.DrawCheckSymbol(upperMount, graphics);
            }
            else
            {
                this.layout.MountPlate1.DrawFlangeBolts(BoltSide.LeftBottom, upperMount, graphics);
            }
        }
        if (this.layout.MountPlate2 != null)
        {
            Point lowerMount = Point.Add(
                origin, new Size(
                    (int)(this.cellSize.Pixels() + 2f * this.layout.Thickness.Pixels()),
                    (int)(this.layout.Height.Pixels() - this.Parameters.EdgeMargin.Pixels())));

            if (this.layout.MountPlate2.IsElbow)
            {
                this.layout.MountPlate2.DrawCheckSymbol(lowerMount, graphics);
            }
            else
            {
                this.layout.MountPlate2.DrawFlangeBolts(BoltSide.LeftBottom, lowerMount, graphics);
            }
        }

        // The final dimension line is measured from cellSize at origin.
        this.DrawDimensionLine(this.cellSize, origin, graphics);
    }

    /// <summary>
    /// Places connectors along the height: interior connectors first, in a crowded layout or an
    /// even layout, and then the two end connectors near the top and bottom. Each is drawn with
    /// either mirrored or its inverse.
    /// </summary>
    internal virtual void DrawTicks(Point origin, Point barOrigin, Graphics graphics)
    {
        // The interior span is Height less the top and bottom offsets; BoltCount minus two gives
        // the interior count, because the two end connectors come at the end. Height 400 px,
        // margins 40 px and BoltCount 5 give span 360, count 3, step 90.
        float margins = this.Parameters.DefaultOffset.Pixels() + this.Parameters.BoltOffset.Pixels();
        float span = this.layout.Height.Pixels() - margins;
        int count = this.layout.BoltCount - 2;
        float step = span / (count + 1);
        // The inset is EdgeMargin minus DefaultOffset, built in inches.
        Dimension inset = new Dimension(
                this.Parameters.EdgeMargin.Length() - this.Parameters.DefaultOffset.Length(),
                DimensionUnit.Inch);
        // A connector's flag is mirrored or !mirrored; Orientation 0 sets mirrored.
        bool mirrored = this.Parameters.Orientation == 0;
        Point position;

        // This first step is used only for this test: if interior connectors would be closer than
        // two insets, they are packed against the two plate rows instead.
        if (step < 2f * inset.Pixels())
        {
            // The first crowded connector sits one inset above the lower row and is inverted.
            position = Point.Add(origin,
                new Size(0, (int)(this.layout.Height.Pixels() - this.Parameters.EdgeMargin.Pixels() - inset.Pixels())));

            this.DrawConnector(this.cellSize, !mirrored, position, barOrigin, graphics);

            // The second sits one inset above the upper row and keeps the plain orientation.
            position = Point.Add(origin,
                new Size(0, (int)(this.layout.Height.Pixels() - (this.Parameters.EdgeMargin.Pixels() + this.Parameters.EdgeSpacing.Pixels()) - inset.Pixels())));

            this.DrawConnector(this.cellSize, mirrored, position, barOrigin, graphics);

            // The lower-row connector uses up one interior slot; the rest spread over EdgeSpacing
            // less two insets. Count 3 becomes 2; with EdgeSpacing 100 and inset 10 the span is 80
            // and the step 40.
            count--;
            span = this.Parameters.EdgeSpacing.Pixels() - 2f * inset.Pixels();
            step = span / count;

            // Steps are taken from one inset above the lower row; the last lands an inset below
            // the upper row and is inverted to match the lower one. A count of zero skips the
            // loop.
            for (int index = 1; index <= count; index++)
            {
                position = Point.Add(origin,
                    new Size(0,
                            (int)(this.layout.Height.Pixels() - (this.Parameters.EdgeMargin.Pixels() + inset.Pixels()) - index * step)));

                if (index == count)
                {
                    this.DrawConnector(this.cellSize, !mirrored, position, barOrigin, graphics);
                }
                else
                {
                    this.DrawConnector(this.cellSize, mirrored, position, barOrigin, graphics);
                }
            }
        }
        else
        {
            // In the even layout the interior step comes from EdgeSpacing plus two insets over
            // count plus one: EdgeSpacing 100, inset 10 and count 3 give a step of 30, counted up
            // from Height less DefaultOffset.
            span = this.Parameters.EdgeSpacing.Pixels() + 2f * inset.Pixels();
            step = span / (count + 1);

            for (int index = 1; index <= count; index++)
            {
                position = Point.Add(origin, new Size(0, (int)(this.layout.Height.Pixels() - this.Parameters.DefaultOffset.Pixels() - index * step)));

                // With BoltCount 3 the single interior connector is plain; otherwise the first and
                // last interior connectors are inverted and the middle ones are plain.
                if (this.layout.BoltCount == 3)
                {
                    this.DrawConnector(this.cellSize, mirrored, position, barOrigin, graphics);
                }
                else if (index == 1 || index == count)
                {
                    this.DrawConnector(this.cellSize, !mirrored, position, barOrigin, graphics);
                }
                else
                {
                    this.DrawConnector(this.cellSize, mirrored, position, barOrigin, graphics);
                }
            }
        }

        // When arrangement.FirstSize is above 2, the top end connector (DefaultOffset plus half a
        // bolt diameter down) and the bottom one (BoltOffset plus half a diameter up) are both
        // drawn, and the mode switch below is skipped.
        if (this.arrangement.FirstSize > 2)
        {
            if (this.layout.BoltCount == 3)
            {
                // With three bolts both end connectors are inverted; otherwise both are plain.
                this.DrawConnector(this.cellSize, !mirrored,
                    Point.Add(
                        origin, new Size(0, (int)(this.Parameters.DefaultOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f))),
                    barOrigin, graphics);

                this.DrawConnector(this.cellSize, !mirrored,
                    Point.Add(
                        origin,
                        new Size(0, (int)(this.layout.Height.Pixels()
                        - (this.Parameters.BoltOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f)))),
                    barOrigin, graphics);
                return;
            }

            this.DrawConnector(this.cellSize, mirrored,
                Point.Add(
                    origin,
                    new Size(
                        0,
                        (int)(this.Parameters.DefaultOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f))),
                barOrigin, graphics);

            this.DrawConnector(this.cellSize, mirrored,
                Point.Add(
                    origin,
                    new Size(
                        0,
                        (int)(this.layout.Height.Pixels() - (this.Parameters.BoltOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f)))),
                barOrigin, graphics);
            return;
        }

        // In the remaining case the top end connector is plain and the bottom one depends on
        // SketchBase.CurrentMode.
        this.DrawConnector(this.cellSize, mirrored,
            Point.Add(
                origin,
                new Size(
                    0,
                    (int)(this.Parameters.DefaultOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f))),
            barOrigin, graphics);

        switch (SketchBase.CurrentMode)
        {
            case ComponentMode.Standard:
                // Standard mode puts a plain connector at the bottom end.
                this.DrawConnector(this.cellSize, mirrored,
                        Point.Add(
                            origin,
                            new Size(0, (int)(this.layout.Height.Pixels() - (this.Parameters.BoltOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f)))),
                        barOrigin, graphics);
                return;

            case ComponentMode.Extended:
                // Extended mode without a staggered bottom end inverts the bottom connector but
                // keeps its position.
                if (this.Parameters.BottomEndType != BoltMode.Staggered)
                {
                    this.DrawConnector(this.cellSize, !mirrored,
                            Point.Add(
                                origin,
                                new Size(0, (int)(this.layout.Height.Pixels() - (this.Parameters.BoltOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f)))),
                            barOrigin, graphics);
                    return;
                }

                // A staggered bottom end is raised by 6.2 percent of the height in inches: a 20 in
                // height lifts it 1.24 in.
                Dimension lift = new Dimension(
                    this.layout.Height.Length() * 0.062f,
                    DimensionUnit.Inch);

                this.DrawConnector(this.cellSize, !mirrored,
                    Point.Add(
                        origin,
                        new Size(
                            0,
                            (int)(this.layout.Height.Pixels() - lift.Pixels() - (this.Parameters.BoltOffset.Pixels() + this.layout.BoltGeometry.Diameter.Pixels() / 2f)))),
                    barOrigin, graphics);
                return;

            default:
                // Any other mode throws, with its message from the string table.
                throw new Exception(StringTable.GetText2(109445));
        }
    }

    /// <summary>
    /// Turns Parameters.Alignment into one or two DrawLabel calls. Primary labels are anchored
    /// Thickness right of origin; secondary ones Thickness right of barOrigin, except with Half.
    /// None draws nothing.
    /// </summary>
    internal virtual void DrawDimensions(Point origin, Point barOrigin, Graphics graphics)
    {
        if (this.Parameters.Alignment == ArrowKind.None)
        {
            return;
        }

        // Half puts its secondary Left label LowerGuideBarLength further right than the primary,
        // rather than at barOrigin.
        if (this.Parameters.Alignment == ArrowKind.Half)
        {
            this.DrawLabel(Point.Add(origin, new Size((int)this.layout.Thickness.Pixels(), 0)), graphics, BoltSide.Right, true);
            this.DrawLabel(Point.Add(origin,
                new Size((int)(this.layout.Thickness.Pixels() + this.Layout.LowerGuideBarLength.Pixels()), 0))
                , graphics, BoltSide.Left, false);
            return;
        }

        // Both Double kinds draw two primary labels at the same point; the LeftBottom one takes
        // DrawLabel's Double branch with its tab.
        if (this.Parameters.Alignment == ArrowKind.Double || this.Parameters.Alignment == ArrowKind.DoubleClosed)
        {
            this.DrawLabel(Point.Add(origin, new Size((int)this.layout.Thickness.Pixels(), 0))
                , graphics, BoltSide.LeftBottom, true);
            this.DrawLabel(Point.Add(origin, new Size((int)this.layout.Thickness.Pixels(), 0))
                , graphics, BoltSide.Right, true);
            return;
        }

        if (this.Parameters.Alignment == ArrowKind.Closed)
        {
            this.DrawLabel(Point.Add(origin, new Size((int)this.layout.Thickness.Pixels(), 0))
                , graphics, BoltSide.Right, true);

            // With a back post, Closed leaves the secondary Left label to DrawSlot's back post
            // code, which draws it only for the Before and After directions.
            if (!this.Layout.DrawBackPost)
            {
                this.DrawLabel(Point.Add(barOrigin, new Size((int)this.layout.Thickness.Pixels(), 0))
                     , graphics, BoltSide.Left, false);
            }
            return;
        }

        if (this.Parameters.Alignment == ArrowKind.Open)
        {
            this.DrawLabel(Point.Add(origin, new Size((int)this.layout.Thickness.Pixels(), 0))
                , graphics, BoltSide.Right, true);
            this.DrawLabel(Point.Add(barOrigin, new Size((int)this.layout.Thickness.Pixels(), 0))
                 , graphics, BoltSide.Left, false);
            return;
        }

        // Every other alignment draws a primary Left label, and adds the secondary one only when
        // ArrowReach is less than ArrowLength.
        this.DrawLabel(Point.Add(origin, new Size((int)this.layout.Thickness.Pixels(), 0))
            , graphics, BoltSide.Left, true);
        if (this.Parameters.ArrowReach.GetValue() < this.Parameters.ArrowLength.GetValue())
        {
            this.DrawLabel(Point.Add(barOrigin, new Size((int)this.layout.Thickness.Pixels(), 0))
                 , graphics, BoltSide.Left, false);
        }
    }

    /// <summary>
    /// Draws an arrow of a shaft and a head, standing on the bottom edge below origin. It then adds
    /// a box, a slider and a frame from Parameters.GuideSize, chosen by alignment and by whether
    /// the label is primary.
    /// </summary>
    internal virtual void DrawLabel(Point origin, Graphics graphics, BoltSide side, bool primary)
    {
        // This offset is how far up from the bottom the box, slider and frame are centered or
        // placed.
        int offset = (int)this.Parameters.ArrowOffset.Pixels();
        Point bottom = Point.Add(origin, new Size(0, (int)this.layout.Height.Pixels()));
        // The anchor sits Thickness left of the bottom point, so a Right arrow ends against the
        // left inner face.
        Point anchor = Point.Subtract(bottom, new Size((int)this.layout.Thickness.Pixels(), 0));

        if (!primary && this.Layout.DrawBackPost)
        {
            // A secondary label with a back post is anchored a fixed 0.125, converted by
            // Dimension.ToPixels, left of the bottom point instead.
            anchor = Point.Subtract(bottom, new Size((int)Dimension.ToPixels(0.125f), 0));
        }

        // The shaft is ArrowWidth wide and ArrowLength plus ArrowWidth tall; Half replaces its
        // height with ArrowHeight.
        Size shaft = new Size((int)this.Parameters.ArrowWidth.Pixels(),
            (int)(this.Parameters.ArrowLength.Pixels() + this.Parameters.ArrowWidth.Pixels()));

        if (this.Parameters.Alignment == ArrowKind.Half)
        {
            shaft.Height = (int)this.Parameters.ArrowHeight.Pixels();
        }

        // The head lies flat: ArrowSpan plus ArrowWidth wide and ArrowWidth tall.
        Size head = new Size((int)(this.Parameters.ArrowSpan.Pixels() + this.Parameters.ArrowWidth.Pixels()),
                (int)this.Parameters.ArrowWidth.Pixels());
        // The box is 25 passed through Dimension.MetricToPixels wide and one GuideSize diameter
        // tall.
        Size box = new Size((int)Dimension.MetricToPixels(25f), (int)this.Parameters.GuideSize.Diameter.Pixels());

        if (side == BoltSide.Right)
        {
            // Subtracting each size from the anchor puts both rectangles' bottom-right corners on
            // the anchor, so the arrow grows up and to the left.
            Rectangle shaftRect = new Rectangle(Point.Subtract(anchor, shaft), shaft);
            graphics.DrawRectangle(Pens.Black, shaftRect);

            Rectangle headRect = new Rectangle(Point.Subtract(anchor, head), head);
            graphics.DrawRectangle(Pens.Black, headRect);

            // Both outlines are drawn before either interior is filled white. Filling a 1 px inset
            // wipes the lines where shaft and head overlap, leaving one combined outline.
            shaftRect.Inflate(-1, -1);
            headRect.Inflate(-1, -1);

            graphics.FillRectangle(Brushes.White, shaftRect);
            graphics.FillRectangle(Brushes.White, headRect);
        }
        else if (side == BoltSide.Left)
        {
            // On the Left side both rectangles stand with their bottom-left corner on the bottom
            // point and grow up and to the right.
            Rectangle shaftRect = new Rectangle(Point.Subtract(bottom, new Size(0, shaft.Height)), shaft);
            graphics.DrawRectangle(Pens.Black, shaftRect);

            Rectangle headRect = new Rectangle(Point.Subtract(bottom, new Size(0, head.Height)), head);
            graphics.DrawRectangle(Pens.Black, headRect);

            shaftRect.Inflate(-1, -1);
            headRect.Inflate(-1, -1);

            graphics.FillRectangle(Brushes.White, shaftRect);
            graphics.FillRectangle(Brushes.White, headRect);
        }
        else if (this.Parameters.Alignment == ArrowKind.Double
            || this.Parameters.Alignment == ArrowKind.DoubleClosed)
        {
            // On other sides only the Double kinds draw anything here, a shaft with a tab to its
            // right, and they return without a box. Any other alignment falls through with no
            // shaft.
            Rectangle shaftRect = new Rectangle(Point.Subtract(bottom, new Size(0, shaft.Height)), shaft);
            graphics.DrawRectangle(Pens.Black, shaftRect);
            shaftRect.Inflate(-1, -1);
            graphics.FillRectangle(Brushes.White, shaftRect);

            // The tab's left edge meets the shaft's right edge, and its top is TabHeight above the
            // bottom.
            Point tabOrigin = Point.Add(bottom,
                new Size(
                    shaft.Width,
                    -(int)this.Parameters.TabHeight.Pixels()));

            Rectangle tab = new Rectangle(
                tabOrigin, new Size((int)this.Parameters.TabWidth.Pixels(), (int)this.Parameters.TabHeight.Pixels()));
            graphics.DrawRectangle(Pens.Black, tab);
            return;
        }

        if (primary)
        {
            // The primary box is centered vertically on the offset height, starting at the bottom
            // point's x.
            Rectangle boxRect = new Rectangle(Point.Subtract(bottom,
                    new Size(0, offset + box.Height / 2)),
                box);

            // Closed, Open and Double share one layout: the box, a slider one shaft width left of
            // the anchor, and a frame at the bottom point. Double moves the box and frame one
            // ArrowWidth right.
            if (this.Parameters.Alignment == ArrowKind.Closed
                || this.Parameters.Alignment == ArrowKind.Open
                || this.Parameters.Alignment == ArrowKind.Double)
            {
                if (this.Parameters.Alignment == ArrowKind.Double)
                {
                    boxRect.Offset((int)this.Parameters.ArrowWidth.Pixels(), 0);
                }

                graphics.DrawRectangle(Pens.Black, boxRect);

                this.Parameters.GuideSize.DrawSlider(true, Point.Subtract(
                    anchor, new Size(shaft.Width, offset)), graphics);

                if (this.Parameters.Alignment == ArrowKind.Double)
                {
                    this.Parameters.GuideSize.DrawFrame(
                        true, Point.Subtract(
                            bottom, new Size(-(int)this.Parameters.ArrowWidth.Pixels(), offset)),
                        graphics);
                    return;
                }

                this.Parameters.GuideSize.DrawFrame(true,
                    Point.Subtract(bottom, new Size(0, offset)), graphics);
                return;
            }

            if (this.Parameters.Alignment == ArrowKind.DoubleClosed)
            {
                // DoubleClosed outlines only the shifted copy of the box, and draws frames at both
                // the shifted and unshifted points with the slider between them.
                Rectangle shifted = new Rectangle(boxRect.Location, boxRect.Size);
                shifted.Offset((int)this.Parameters.ArrowWidth.Pixels(), 0);
                graphics.DrawRectangle(Pens.Black, shifted);

                this.Parameters.GuideSize.DrawFrame(true, Point.Subtract(
                    bottom, new Size(-(int)this.Parameters.ArrowWidth.Pixels(), offset)),
                    graphics);
                this.Parameters.GuideSize.DrawSlider(true, Point.Subtract(
                    anchor, new Size(shaft.Width, offset)), graphics);
                this.Parameters.GuideSize.DrawFrame(true, Point.Subtract(bottom, new Size(0, offset)), graphics);
                return;
            }

            if (this.Parameters.Alignment == ArrowKind.Half)
            {
                // A primary Half label adds only a slider at the anchor.
                this.Parameters.GuideSize.DrawSlider(true, Point.Subtract(anchor, new Size(0, offset)), graphics);
                return;
            }

            // Other alignments move the box one box width right, put the slider at the anchor and
            // the frame just right of the shaft.
            boxRect.Offset(box.Width, 0);
            graphics.DrawRectangle(Pens.Black, boxRect);

            this.Parameters.GuideSize.DrawSlider(true,
                Point.Subtract(anchor, new Size(0, offset)),
                graphics);
            this.Parameters.GuideSize.DrawFrame(true,
                Point.Add(bottom, new Size(shaft.Width, -offset)), graphics);
            return;
        }

        if (this.Parameters.Alignment == ArrowKind.Half)
        {
            // A secondary Half label adds only the frame.
            this.Parameters.GuideSize.DrawFrame(
                true, Point.Add(bottom, new Size(shaft.Width, -offset)), graphics);
            return;
        }

        // Other secondary labels end the box at the anchor, so it reaches left of it, and then add
        // the frame and slider.
        Rectangle backRect = new Rectangle(
            Point.Subtract(
                anchor, new Size(box.Width, offset + box.Height / 2)),
            box);

        graphics.DrawRectangle(Pens.Black, backRect);

        this.Parameters.GuideSize.DrawFrame(true,
            Point.Add(bottom, new Size(shaft.Width, -offset)), graphics);

        this.Parameters.GuideSize.DrawSlider(true,
            Point.Subtract(anchor, new Size(0, offset)), graphics);
    }

    /// <summary>
    /// Draws the holder bar across the cell and hatches it with short ticks from both ends and both
    /// long edges.
    /// </summary>
    private void DrawScale(Point barOrigin, Point origin, Graphics graphics)
    {
        Dimension overhang;
        Dimension lift;
        Point corner;
        Rectangle bar;

        // The overhang is half of what the holder exceeds EdgeSpacing by, so the bar reaches that
        // far past both plate rows. Holder 3, EdgeSpacing 2 and EdgeMargin 1.5 give an overhang of
        // 0.5 and a lift of 1.0, and the bar spans 1.0 to 4.0 above the bottom.
        overhang = new Dimension(
            (this.header.Holder.Size.Length() - this.Parameters.EdgeSpacing.Length()) / 2f,
            DimensionUnit.Inch);

        lift = new Dimension(
            this.Parameters.EdgeMargin.Length() - overhang.Length(),
            DimensionUnit.Inch);

        corner = Point.Add(origin,
                new Size(
                    (int)this.layout.Thickness.Pixels(),
                    (int)(this.layout.Height.Pixels() - (lift.Pixels() + this.header.Holder.Size.Pixels()))));

        // The bar starts at the frame's inner face and is cellSize long.
        bar = new Rectangle(corner, new Size((int)this.cellSize.Pixels(), (int)this.header.Holder.Size.Pixels()));

        graphics.DrawRectangle(Pens.Black, bar);
        // The bar is outlined and then filled white inside its outline, covering connectors and
        // labels already drawn inside it.
        bar.Inflate(-1, -1);
        graphics.FillRectangle(Brushes.White, bar);

        // Thirteen ticks at 0.4 spacing cover 5.2. For cells narrower than three times that each
        // side's ticks cover about a third of the cell, truncated: a 3.6 cell gives 3 ticks per
        // side.
        int tickCount = 13;

        // Cells of 15.6 or more keep all 13 ticks; a zero-length cell gets none, and the loop is
        // skipped.
        if (this.cellSize.Length() < 3 * 5.2f)
        {
            tickCount = (int)(this.cellSize.Length() / 3f / 0.4f);
        }

        // Each tick draws four lines: from the top and bottom edges of the bar, at both its left
        // and right ends. Tick n is 13 minus n units long, so tick 1 is 12 long and tick 13 has no
        // length.
        for (int tick = 1; tick <= tickCount; tick++)
        {
            // Top edge, left end: the line runs down from the bar's top, n times 0.4 right of the
            // frame.
            graphics.DrawLine(Pens.Black,
                Point.Add(
                    origin,
                    new Size(
                        (int)(this.layout.Thickness.Pixels() + tick * Dimension.ToPixels(0.4f)),
                        (int)(this.layout.Height.Pixels() - (lift.Pixels() + this.header.Holder.Size.Pixels())))),
                Point.Add(
                    origin,
                    new Size(
                        (int)(this.layout.Thickness.Pixels() + tick * Dimension.ToPixels(0.4f)),
                        (int)(this.layout.Height.Pixels() - (lift.Pixels() + this.header.Holder.Size.Pixels())
                        + (Dimension.ToPixels(13) - tick * Dimension.ToPixels(1f))))));

            // Top edge, right end: the same line mirrored, n times 0.4 left of barOrigin.
            graphics.DrawLine(Pens.Black,
                Point.Add(
                    barOrigin,
                    new Size(
                        -(int)(tick * Dimension.ToPixels(0.4f)),
                        (int)(this.layout.Height.Pixels() - (lift.Pixels() + this.header.Holder.Size.Pixels())))),
                Point.Add(
                    barOrigin,
                    new Size(
                        -(int)(tick * Dimension.ToPixels(0.4f)),
                        (int)(this.layout.Height.Pixels() - (lift.Pixels() + this.header.Holder.Size.Pixels())
                        + (Dimension.ToPixels(13) - tick * Dimension.ToPixels(1f))))));

            // Bottom edge, left end: the line runs up from the bar's bottom edge.
            graphics.DrawLine(Pens.Black,
                Point.Add(
                    origin,
                    new Size(
                        (int)(this.layout.Thickness.Pixels() + tick * Dimension.ToPixels(0.4f)),
                        (int)(this.layout.Height.Pixels() - lift.Pixels()))),
                Point.Add(
                    origin,
                    new Size(
                        (int)(this.layout.Thickness.Pixels() + tick * Dimension.ToPixels(0.4f)),
                        (int)(this.layout.Height.Pixels() - (lift.Pixels() + (Dimension.ToPixels(13) - tick * Dimension.ToPixels(1f)))))));

            // Bottom edge, right end: subtracting a negative height moves down to the bottom edge,
            // and the line runs up from there.
            graphics.DrawLine(Pens.Black,
                Point.Subtract(
                    barOrigin,
                    new Size(
                        (int)(tick * Dimension.ToPixels(0.4f)),
                        -(int)(this.layout.Height.Pixels() - lift.Pixels()))),
                Point.Subtract(
                    barOrigin,
                    new Size(
                        (int)(tick * Dimension.ToPixels(0.4f)),
                        -(int)(this.layout.Height.Pixels() - (lift.Pixels() + (Dimension.ToPixels(13) - tick * Dimension.ToPixels(1f)))))));
        }
    }
}
