/*
 * Draws a framed diagram onto a System.Drawing Graphics surface in pixels, converting the
 * Dimension values read from Parameters and Layout (and the layout and baseLength fields) with
 * ToPixels or the Dimension inch and millimetre helpers. DrawFrame builds the fullest picture: a
 * clamp, the upper guide bar, optional ribs, a slot or a hole rail, a rear guide head chosen by
 * PlateMode with its markers, then the lower bar. DrawSymbol, DrawBody and DrawTopEdge each draw a
 * smaller set of the same parts from the same settings. None of the methods keeps state between
 * calls. Within each method, shapes filled white cover whatever was drawn before them, so the
 * order of the steps decides what shows.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    internal virtual void DrawFrame(
        Point anchorPoint, Point framePoint, Graphics g, int markerCount)
    {
        // LeftOffset, in pixels, is the vertical distance from framePoint down to the top of the
        // clamp and upper bar.
        int topOffset = (int)this.Parameters.LeftOffset.ToPixels();

        // The clamp sits one frame Thickness right of framePoint and is half an inch wide and
        // LabelSize tall. Its location is the reference point for the bar, the slot and the holes
        // below.
        Rectangle clampRect = new Rectangle(
            Point.Add(framePoint, new Size((int)this.Layout.Thickness.ToPixels(), topOffset)),
            new Size((int)Dimension.InchesToPixels(0.5f), (int)this.Parameters.LabelSize.ToPixels()));

        // Open and Ribbed mounts get no visible clamp. Setting the width to zero lets the upper
        // bar start at the clamp location instead of after it.
        if (this.Parameters.MountType == ClampKind.Open || this.Parameters.MountType == ClampKind.Ribbed) {
            clampRect.Width = 0;
        } else {
            g.DrawRectangle(Pens.Black, clampRect);
        }

        // The bar starts at the clamp's right edge and is shortened by the clamp width. Its right
        // end therefore stays at clampRect.X + UpperGuideBarLength with or without a clamp: a
        // half-inch clamp shifts the bar half an inch right and makes it half an inch shorter.
        Rectangle upperBar = new Rectangle(
            Point.Add(clampRect.Location, new Size(clampRect.Width, 0)),
            new Size((int)(this.Layout.UpperGuideBarLength.ToPixels() - clampRect.Width), clampRect.Height));
        g.DrawRectangle(Pens.Black, upperBar);

        // Ribbed mounts get three full-width lines at 0.25, 1.75 and 1.91 inches below the bar's
        // top. They are drawn at these fixed depths whatever LabelSize makes the bar's height.
        if (this.Parameters.MountType == ClampKind.Ribbed) {
            g.DrawLine(Pens.Black,
                Point.Add(upperBar.Location, new Size(0, (int)Dimension.InchesToPixels(0.25f))),
                Point.Add(upperBar.Location, new Size(upperBar.Width, (int)Dimension.InchesToPixels(0.25f))));
            g.DrawLine(Pens.Black,
                Point.Add(upperBar.Location, new Size(0, (int)Dimension.InchesToPixels(1.75f))),
                Point.Add(upperBar.Location, new Size(upperBar.Width, (int)Dimension.InchesToPixels(1.75f))));
            g.DrawLine(Pens.Black,
                Point.Add(upperBar.Location, new Size(0, (int)Dimension.InchesToPixels(1.91f))),
                Point.Add(upperBar.Location, new Size(upperBar.Width, (int)Dimension.InchesToPixels(1.91f))));
        }

        if (this.Parameters.IsSimple) {
            if (this.Parameters.Orientation == Anchor2.Slot) {
                float slotWidth = upperBar.Width - Dimension.InchesToPixels(3f);
                if (this.Layout.DrawBackPost) {
                    slotWidth -= this.Parameters.TopGap.ToPixels();
                }

                Rectangle slot = new Rectangle(
                    Point.Add(clampRect.Location, new Size((int)Dimension.InchesToPixels(0.0625f), clampRect.Height)),
                    new Size((int)slotWidth, (int)Dimension.InchesToPixels(1.5f)));
                g.DrawRectangle(Pens.Black, slot);
                g.DrawLine(Pens.Black,
                    Point.Add(slot.Location, new Size(0, (int)Dimension.InchesToPixels(1.25f))),
                    Point.Add(slot.Location, new Size(slot.Width, (int)Dimension.InchesToPixels(1.25f))));
            } else if (this.Parameters.Orientation == Anchor2.Holes) {
                // The rail width is the bar width less 35 mm, and less TopGap with a back post.
                // The rail sits under the holes, one hole height (35 mm) below the clamp's bottom,
                // and is 5 mm tall after rounding.
                float railWidth = upperBar.Width - Dimension.MillimetersToPixels(35f);
                if (this.Layout.DrawBackPost) {
                    railWidth -= this.Parameters.TopGap.ToPixels();
                }

                var railHeight = new Dimension(5f, DimensionUnit.Millimeter);
                var holeHeight = new Dimension(35f, DimensionUnit.Millimeter);

                Rectangle rail = new Rectangle(
                    Point.Add(clampRect.Location, new Size(0, (int)(clampRect.Height + holeHeight.ToPixels()))),
                    new Size((int)railWidth, (int)Math.Round((double)railHeight.ToPixels())));
                g.DrawRectangle(Pens.Black, rail);

                var holePitch = new Dimension(200f, DimensionUnit.Millimeter);
                var holeMargin = new Dimension(50f, DimensionUnit.Millimeter);
                var holeWidth = new Dimension(17f, DimensionUnit.Millimeter);
                // Every hole is 17 mm wide and 35 mm tall, and its top is at the clamp's bottom
                // edge.
                SizeF holeSize = new SizeF(holeWidth.ToPixels(), holeHeight.ToPixels());

                Point firstHole = Point.Add(clampRect.Location, new Size((int)holeMargin.ToPixels(), clampRect.Height));
                g.DrawRectangle(Pens.Black, new Rectangle(firstHole, holeSize.ToSize()));

                // The first and last holes are drawn outside the loop, which adds holes at whole
                // pitches after the first. In millimetre terms, a 1050 mm rail gives (1050 - 100)
                // / 200 = 4.75, rounded to 5, so the loop draws holes at 250, 450, 650 and 850.
                // Together with the first at 50 and the last at 1000 that is six holes. A count of
                // 0 or 1 skips the loop.
                int holeCount = (int)Math.Round((double)((railWidth - holeMargin.ToPixels() * 2f) / holePitch.ToPixels()), 0);
                for (int i = 1; i < holeCount; i++) {
                    Point hole = Point.Add(firstHole, new Size((int)(holePitch.ToPixels() * i), 0));
                    g.DrawRectangle(Pens.Black, new Rectangle(hole, holeSize.ToSize()));
                }

                // The last hole's left edge is placed railWidth minus the margin from the clamp's
                // left. It is not one pitch after the previous hole, so its spacing to that hole
                // can differ from the pitch.
                Point lastHole = Point.Add(clampRect.Location, new Size((int)(railWidth - holeMargin.ToPixels()), clampRect.Height));
                g.DrawRectangle(Pens.Black, new Rectangle(lastHole, holeSize.ToSize()));
            }
        }

        // Only Center, Left, Right and Both plate modes draw a rear guide; any other PlateMode
        // draws none.
        if (this.Layout.HasRearGuide) {
            if (this.Parameters.PlateMode == Anchor3.Center) {
                // Without a back post, a half-inch stop square sits just above the upper bar. Its
                // left edge is 0.75 inch in from the bar's right end, which leaves a quarter inch
                // to the end.
                if (!this.Layout.DrawBackPost) {
                    Point stopPoint = Point.Add(upperBar.Location, new Size(
                        (int)(upperBar.Width - Dimension.InchesToPixels(0.75f)),
                        -(int)Dimension.InchesToPixels(0.5f)));
                    Rectangle stop = new Rectangle(stopPoint, new Size(
                        (int)Dimension.InchesToPixels(0.5f),
                        (int)Dimension.InchesToPixels(0.5f)));
                    g.DrawRectangle(Pens.Black, stop);
                }

                // The head starts GuideGap left of anchorPoint and is Thickness + 2 × GuideGap
                // wide, so it overhangs the Thickness-wide piece at the anchor by GuideGap on each
                // side. It begins 2.5 inches above the anchor and is 4.75 inches tall.
                Rectangle head = new Rectangle(
                    Point.Subtract(anchorPoint, new Size((int)this.Parameters.GuideGap.ToPixels(), (int)Dimension.InchesToPixels(2.5f))),
                    new Size(
                        (int)(this.Layout.Thickness.ToPixels() + this.Parameters.GuideGap.ToPixels() * 2f),
                        (int)Dimension.InchesToPixels(4.75f)));
                // A negative LeftOffset raises the top while the bottom stays fixed. For an offset
                // of -20 px the height grows by 20 and the rectangle moves up by 20.
                if (this.Parameters.LeftOffset.GetValue() < 0f) {
                    head.Height += (int)Math.Abs(this.Parameters.LeftOffset.ToPixels());
                    head.Offset(0, (int)this.Parameters.LeftOffset.ToPixels());
                }
                // The white fill first hides whatever lies under the head, such as the upper bar,
                // before the outline is drawn.
                g.FillRectangle(Brushes.White, head);
                g.DrawRectangle(Pens.Black, head);

                // One marker is centred across the head; two are placed half a GuideGap in from
                // each side. Both sit 1.75 inches below the head's top, which has already been
                // raised if LeftOffset was negative. Any other markerCount draws no markers.
                if (markerCount == 1) {
                    Point centerMarker = Point.Add(head.Location, new Size(
                        (int)(head.Width / 2f),
                        (int)Dimension.InchesToPixels(1.75f)));
                    this.Parameters.GuideSize.DrawCircle(centerMarker, g);
                } else if (markerCount == 2) {
                    Point leftMarker = Point.Add(head.Location, new Size(
                        (int)(this.Parameters.GuideGap.ToPixels() / 2f),
                        (int)Dimension.InchesToPixels(1.75f)));
                    this.Parameters.GuideSize.DrawCircle(leftMarker, g);
                    Point rightMarker = Point.Add(head.Location, new Size(
                        (int)(head.Width - this.Parameters.GuideGap.ToPixels() / 2f),
                        (int)Dimension.InchesToPixels(1.75f)));
                    this.Parameters.GuideSize.DrawCircle(rightMarker, g);
                }
            } else if (this.Parameters.PlateMode == Anchor3.Left) {
                var headDrop = new Dimension(35f, DimensionUnit.Millimeter);
                var headHeight = this.Parameters.ResolvedOffset.Copy();
                var neckWidth = this.Parameters.InnerMargin.Copy();

                // The head hangs from 35 mm above the anchor. It is GuideGap wide and
                // ResolvedOffset tall, before the negative-offset adjustment.
                Rectangle head = new Rectangle(
                    Point.Subtract(anchorPoint, new Size(0, (int)headDrop.ToPixels())),
                    new Size((int)this.Parameters.GuideGap.ToPixels(), (int)headHeight.ToPixels()));
                if (this.Parameters.LeftOffset.GetValue() < 0f) {
                    head.Height += (int)Math.Abs(this.Parameters.LeftOffset.ToPixels());
                    head.Offset(0, (int)this.Parameters.LeftOffset.ToPixels());
                }
                // Shifting left by the neck width puts the head's left part, the neck, immediately
                // left of the anchor.
                head.Offset(-(int)neckWidth.ToPixels(), 0);
                g.FillRectangle(Brushes.White, head);
                g.DrawRectangle(Pens.Black, head);

                // The same rectangle, narrowed to the neck width, is redrawn over the head's left
                // end to outline the neck.
                head.Width = (int)neckWidth.ToPixels();
                g.FillRectangle(Brushes.White, head);
                g.DrawRectangle(Pens.Black, head);

                var markerInset = new Dimension(17f, DimensionUnit.Millimeter);
                // Because head.X is anchorPoint.X minus the neck width, this puts the marker 17 mm
                // right of the anchor and 17 mm below the head's top.
                Point markerPoint = Point.Add(head.Location, new Size(
                    (int)(markerInset.ToPixels() + neckWidth.ToPixels()),
                    (int)markerInset.ToPixels()));
                this.Parameters.GuideSize.DrawCircle(markerPoint, g);
            } else if (this.Parameters.PlateMode == Anchor3.Right) {
                var headDrop = new Dimension(35f, DimensionUnit.Millimeter);
                var headHeight = this.Parameters.ResolvedOffset.Copy();
                var neckWidth = this.Parameters.InnerMargin.Copy();

                Rectangle head = new Rectangle(
                    Point.Subtract(anchorPoint, new Size(0, (int)headDrop.ToPixels())),
                    new Size((int)this.Parameters.GuideGap.ToPixels(), (int)headHeight.ToPixels()));
                if (this.Parameters.LeftOffset.GetValue() < 0f) {
                    head.Height += (int)Math.Abs(this.Parameters.LeftOffset.ToPixels());
                    head.Offset(0, (int)this.Parameters.LeftOffset.ToPixels());
                }
                g.FillRectangle(Brushes.White, head);
                g.DrawRectangle(Pens.Black, head);

                // The neck is copied from the head after the negative-offset adjustment, so it
                // shares that top and height. It sits directly right of the head.
                Rectangle neck = head;
                neck.Offset(head.Width, 0);
                neck.Width = (int)neckWidth.ToPixels();
                g.FillRectangle(Brushes.White, neck);
                g.DrawRectangle(Pens.Black, neck);

                var markerInset = new Dimension(17f, DimensionUnit.Millimeter);
                Point markerPoint = Point.Add(head.Location, new Size(
                    (int)markerInset.ToPixels(),
                    (int)markerInset.ToPixels()));
                this.Parameters.GuideSize.DrawCircle(markerPoint, g);
            } else if (this.Parameters.PlateMode == Anchor3.Both) {
                var headDrop = new Dimension(35f, DimensionUnit.Millimeter);
                var headHeight = this.Parameters.ResolvedOffset.Copy();
                var neckWidth = this.Parameters.InnerMargin.Copy();
                var markerInset = new Dimension(17f, DimensionUnit.Millimeter);

                // The left head ends at anchorPoint's x. Its neck also ends there but uses the
                // unadjusted ResolvedOffset height and the 35 mm drop.
                Rectangle head = new Rectangle(
                    Point.Subtract(anchorPoint, new Size((int)this.Parameters.GuideGap.ToPixels(), (int)headDrop.ToPixels())),
                    new Size((int)this.Parameters.GuideGap.ToPixels(), (int)headHeight.ToPixels()));
                if (this.Parameters.LeftOffset.GetValue() < 0f) {
                    head.Height += (int)Math.Abs(this.Parameters.LeftOffset.ToPixels());
                    head.Offset(0, (int)this.Parameters.LeftOffset.ToPixels());
                }
                g.FillRectangle(Brushes.White, head);
                g.DrawRectangle(Pens.Black, head);

                Rectangle neck = new Rectangle(
                    Point.Subtract(anchorPoint, new Size((int)neckWidth.ToPixels(), (int)headDrop.ToPixels())),
                    new Size((int)neckWidth.ToPixels(), (int)headHeight.ToPixels()));
                g.FillRectangle(Brushes.White, neck);
                g.DrawRectangle(Pens.Black, neck);

                Point markerPoint = Point.Add(head.Location, new Size(
                    (int)markerInset.ToPixels(),
                    (int)markerInset.ToPixels()));
                this.Parameters.GuideSize.DrawCircle(markerPoint, g);

                // The second head starts one Thickness right of the anchor, mirroring the first
                // across the piece.
                head = new Rectangle(
                    Point.Add(anchorPoint, new Size((int)this.Layout.Thickness.ToPixels(), -(int)headDrop.ToPixels())),
                    new Size((int)this.Parameters.GuideGap.ToPixels(), (int)headHeight.ToPixels()));
                if (this.Parameters.LeftOffset.GetValue() < 0f) {
                    head.Height += (int)Math.Abs(this.Parameters.LeftOffset.ToPixels());
                    head.Offset(0, (int)this.Parameters.LeftOffset.ToPixels());
                }
                g.FillRectangle(Brushes.White, head);
                g.DrawRectangle(Pens.Black, head);

                // This neck takes the head's adjusted top but the unadjusted height.
                neck = new Rectangle(head.Location, new Size((int)neckWidth.ToPixels(), (int)headHeight.ToPixels()));
                g.FillRectangle(Brushes.White, neck);
                g.DrawRectangle(Pens.Black, neck);

                // The marker is moved past the neck so that it lands 17 mm beyond the neck's right
                // edge.
                markerPoint = Point.Add(head.Location, new Size(
                    (int)(markerInset.ToPixels() + neckWidth.ToPixels()),
                    (int)markerInset.ToPixels()));
                this.Parameters.GuideSize.DrawCircle(markerPoint, g);
            }
        }

        // The lower bar is drawn last, as an outline only. It sits Thickness right of framePoint
        // and Height minus RightOffset below it, and is LowerGuideBarLength wide and LabelOffset
        // tall.
        Rectangle lowerBar = new Rectangle(
            Point.Add(framePoint, new Size(
                (int)layout.Thickness.ToPixels(),
                (int)(this.Layout.Height.ToPixels() - this.Parameters.RightOffset.ToPixels()))),
            new Size((int)this.Layout.LowerGuideBarLength.ToPixels(), (int)this.Parameters.LabelOffset.ToPixels()));
        g.DrawRectangle(Pens.Black, lowerBar);
    }

    internal virtual void DrawSymbol(
        Point anchorPoint, Point framePoint, Graphics g)
    {
        // The dash pattern is 10 units on, 10 off, measured in pen widths; it is used only for the
        // ellipse below.
        Pen dashedPen = new Pen(Brushes.Black);
        dashedPen.DashStyle = DashStyle.Custom;
        dashedPen.DashPattern = new float[] { 10f, 10f };

        // The post is the number from baseLength less 2, read as inches; a value of 10 gives an
        // 8-inch post.
        var postLength = new Dimension(baseLength.GetValue() - 2f, DimensionUnit.Inch);
        int topOffset = (int)this.Parameters.LeftOffset.ToPixels();

        // The post is filled white before PaintScale runs, so the scale is drawn on top of the
        // post.
        if (layout.DrawBackPost) {
            Rectangle post = new Rectangle(framePoint, new Size((int)postLength.ToPixels(), topOffset));
            g.FillRectangle(Brushes.White, post);
            g.DrawRectangle(Pens.Black, post);
            this.PaintScale(anchorPoint, g, postLength, this.Parameters.LeftOffset);
        }

        if (layout.HasRearGuide) {
            // The guide starts half a Thickness left of the anchor and is 2 × Thickness wide,
            // which centres it on the Thickness-wide piece at the anchor. It runs from 2.5 inches
            // above the anchor and is 5 inches tall.
            Rectangle guide = new Rectangle(
                Point.Subtract(anchorPoint, new Size(
                    (int)(layout.Thickness.ToPixels() / 2f),
                    (int)Dimension.InchesToPixels(2.5f))),
                new Size(
                    (int)(2f * layout.Thickness.ToPixels()),
                    (int)Dimension.InchesToPixels(5f)));
            g.FillRectangle(Brushes.White, guide);
            g.DrawRectangle(Pens.Black, guide);

            Marker arrowMarker = new Marker(new Dimension(layout.BoltGeometry.Base.GetValue() * 0.65f, DimensionUnit.Inch));
            // Subtracting a negative x moves the arrow right by half a Thickness, onto the piece's
            // centre line, and 1 inch up.
            arrowMarker.DrawArrow(Point.Subtract(anchorPoint, new Size(
                -(int)(layout.Thickness.ToPixels() / 2f),
                (int)Dimension.InchesToPixels(1f))), g);

            // The dashed ellipse fills a Thickness-wide, 2-inch-tall box whose bottom edge is
            // level with the anchor.
            g.DrawEllipse(dashedPen, new Rectangle(
                Point.Subtract(anchorPoint, new Size(0, (int)Dimension.InchesToPixels(2f))),
                new Size((int)layout.Thickness.ToPixels(), (int)Dimension.InchesToPixels(2f))));
        }

        Marker boltMarker = new Marker(new Dimension(layout.BoltGeometry.Base.GetValue() * 0.5f, DimensionUnit.Inch));

        // A strip one third of the bolt base wide and topOffset tall, placed right of the frame
        // Thickness.
        g.DrawRectangle(Pens.Black, new Rectangle(
            Point.Add(framePoint, new Size((int)layout.Thickness.ToPixels(), 0)),
            new Size((int)(layout.BoltGeometry.Base.ToPixels() / 3f), topOffset)));

        // Two bolt frames sit at the strip's right edge, at a quarter and three quarters of
        // topOffset; with topOffset 100 they land at 25 and 75 px after truncation.
        boltMarker.DrawFrame(true, Point.Add(framePoint, new Size(
            (int)(layout.Thickness.ToPixels() + layout.BoltGeometry.Base.ToPixels() / 3f),
            (int)(topOffset * 0.25f))), g);
        boltMarker.DrawFrame(true, Point.Add(framePoint, new Size(
            (int)(layout.Thickness.ToPixels() + layout.BoltGeometry.Base.ToPixels() / 3f),
            (int)(topOffset * 0.75f))), g);

        // Sliders are drawn at framePoint's x, at the same two heights as the bolt frames.
        boltMarker.DrawSlider(false, Point.Add(framePoint, new Size(0, (int)(topOffset * 0.25f))), g);
        boltMarker.DrawSlider(false, Point.Add(framePoint, new Size(0, (int)(topOffset * 0.75f))), g);
    }

    /// <summary>
    /// Draws the same lower bar as DrawFrame, and an upper bar without a clamp, so the upper bar
    /// starts right after the Thickness and runs its full UpperGuideBarLength.
    /// </summary>
    internal virtual void DrawBody(Point origin, Graphics g)
    {
        int topOffset = (int)this.Parameters.LeftOffset.ToPixels();

        Rectangle upperBar = new Rectangle(
            Point.Add(origin, new Size((int)layout.Thickness.ToPixels(), topOffset)),
            new Size((int)this.Layout.UpperGuideBarLength.ToPixels(), (int)this.Parameters.LabelSize.ToPixels()));
        g.DrawRectangle(Pens.Black, upperBar);

        Rectangle lowerBar = new Rectangle(
            Point.Add(origin, new Size(
                (int)layout.Thickness.ToPixels(),
                (int)(this.Layout.Height.ToPixels() - this.Parameters.RightOffset.ToPixels()))),
            new Size((int)this.Layout.LowerGuideBarLength.ToPixels(), (int)this.Parameters.LabelOffset.ToPixels()));
        g.DrawRectangle(Pens.Black, lowerBar);
    }

    internal virtual void DrawTopEdge(
        Point anchorPoint, Point framePoint, Graphics g)
    {
        var postLength = new Dimension(baseLength.GetValue() - 2f, DimensionUnit.Inch);
        int topOffset = (int)this.Parameters.LeftOffset.ToPixels();

        if (this.Layout.DrawBackPost) {
            // The scale is painted before the post so that the post's white fill covers the part
            // of the scale under it.
            this.PaintScale(anchorPoint, g, postLength, this.Parameters.LeftOffset);

            // The post starts 5 px below half of topOffset and is 4 px less than half tall. With
            // topOffset 40 it spans y 25 to 41, ending 1 px past topOffset.
            Rectangle post = new Rectangle(
                Point.Add(framePoint, new Size((int)this.Layout.Thickness.ToPixels(), (int)(topOffset / 2f) + 5)),
                new Size((int)postLength.ToPixels(), (int)(topOffset / 2f) - 4));
            g.FillRectangle(Brushes.White, post);
            g.DrawRectangle(Pens.Black, post);
        }

        // A line as wide as the piece, at topOffset below the anchor, marks the top edge.
        g.DrawLine(Pens.Black,
            Point.Add(anchorPoint, new Size(0, topOffset)),
            Point.Add(anchorPoint, new Size((int)this.Layout.Thickness.ToPixels(), topOffset)));
    }
}
