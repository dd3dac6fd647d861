/*
 * Draws the flanged ends of a frame outline and provides small drawing and formatting helpers for
 * the painter. DrawFrame builds up to three rectangles against the frame's left edge, one at the
 * top, one in the middle and one at the bottom. It paints each one white through
 * DrawMachinedFlange to hide the outline beneath, then traces its profile in black lines. It then
 * moves the same rectangle to the right edge and traces the mirrored profile. DrawBoltPair joins
 * two DrawBoltGroove2 arrow heads, and the Format methods turn inch lengths into text in the
 * sketch's current unit.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    private void DrawFrame(Rectangle frameRect, Graphics g)
    {
        // Only the Double and Single end types have flanges, and any other value leaves the frame
        // untouched. Double draws six flange pieces, while Single draws only the two middle ones.
        if (Parameters.BottomEndType != BoltMode.Double && Parameters.BottomEndType != BoltMode.Single)
            return;

        // extraHeight is the depth of the top flange's profile: the default offset plus the depth
        // of the first bolt assembly. The top rectangle is this height plus Scale(50).
        float extraHeight = Parameters.DefaultOffset.Scaled() + Layout.BoltAssembly.First.Depth.Scaled();
        // With a Single left end, the top SupportDepth band is cut off the frame, so each flange
        // is placed within the remaining height and the top profile loses the same depth.
        // frameRect is a value copy, so the caller's rectangle is unchanged.
        if (Parameters.LeftEndType == BoltMode.Single)
        {
            frameRect.Height -= (int)Parameters.SupportDepth.Scaled();
            frameRect.Offset(0, (int)Parameters.SupportDepth.Scaled());
            extraHeight -= (int)Parameters.SupportDepth.Scaled();
        }

        // additionalY is the bottom bolt line, measured from the frame top. additionalX works out
        // to BoltOffset + Scale(50), so the bottom rectangle starts Scale(50) above that line and
        // ends at the frame bottom. Example: Height 400 and BoltOffset 100 put the line at 300;
        // the rectangle starts at 300 - s, is 100 + s tall and reaches 400.
        float additionalY = frameRect.Height - Parameters.BoltOffset.Scaled();
        float topFlangeHeight = extraHeight + Dimension.Scale(50f);
        float additionalX = frameRect.Height - additionalY + Dimension.Scale(50f);
        float flangeThickness = Parameters.RightMargin.Scaled();
        float innerHeight = Parameters.LeftPanelWidth.Scaled();

        // The top rectangle sits in the frame's top-left corner and is as wide as layout2's
        // LeftMargin.
        Point offset = frameRect.Location;
        SizeF offsetsize = new SizeF(layout2.LeftMargin.Scaled(), topFlangeHeight);
        Rectangle leftExtraFlange = new Rectangle(offset, offsetsize.ToSize());

        offset = frameRect.Location;
        // The middle rectangle is centred vertically. With Height 400 and a thickness of 60, its
        // top is at 170 and its bottom at 230. SizeF.ToSize truncates any fractions.
        offsetsize = new SizeF(0, (frameRect.Height - flangeThickness) / 2);
        Point offsetpoint = Point.Add(offset, offsetsize.ToSize());
        offsetsize = new SizeF(layout2.LeftMargin.Scaled(), flangeThickness);
        Rectangle bottomFlange = new Rectangle(offsetpoint, offsetsize.ToSize());

        offset = frameRect.Location;
        offsetsize = new SizeF(0, additionalY - Dimension.Scale(50f));
        offsetpoint = Point.Add(offset, offsetsize.ToSize());
        offsetsize = new SizeF(layout2.LeftMargin.Scaled(), additionalX);
        Rectangle rightExtraFlange = new Rectangle(offsetpoint, offsetsize.ToSize());

        if (Parameters.BottomEndType == BoltMode.Double)
        {
            // The rectangle is painted before the lines are drawn, because the white fill erases
            // the frame outline so only the profile shows. The profile runs from the rectangle's
            // top-right corner down by extraHeight, then slants to its bottom-left corner.
            DrawMachinedFlange(g, leftExtraFlange, BoltSide.Left | BoltSide.Top);
            Point lineTopLeft = Point.Add(leftExtraFlange.Location, new Size(leftExtraFlange.Width, 0));
            offsetsize = new SizeF(0, extraHeight);
            Point lineTopMiddle = Point.Add(lineTopLeft, offsetsize.ToSize());
            Point lineDownLeft = Point.Add(leftExtraFlange.Location, new Size(0, leftExtraFlange.Height));
            g.DrawLine(Pens.Black, lineTopLeft, lineTopMiddle);
            g.DrawLine(Pens.Black, lineTopMiddle, lineDownLeft);
        }

        // The middle profile tapers from the full flangeThickness at the outer edge to innerHeight
        // at the inner edge. It runs diagonally from the top-left corner to (width, (thickness -
        // inner)/2), straight down by innerHeight, then back to the bottom-left corner. Example:
        // thickness 60 and inner 20 give an inner edge from +20 to +40.
        DrawMachinedFlange(g, bottomFlange, BoltSide.Left);
        Point middleTop = bottomFlange.Location;
        offsetsize = new SizeF(bottomFlange.Width, (flangeThickness - innerHeight) / 2);
        Point middleStep1 = Point.Add(middleTop, offsetsize.ToSize());
        offsetsize = new SizeF(0, innerHeight);
        Point middleStep2 = Point.Add(middleStep1, offsetsize.ToSize());
        Point middleBottom = Point.Add(middleTop, new Size(0, bottomFlange.Height));
        g.DrawLine(Pens.Black, middleTop, middleStep1);
        g.DrawLine(Pens.Black, middleStep1, middleStep2);
        g.DrawLine(Pens.Black, middleStep2, middleBottom);

        if (Parameters.BottomEndType == BoltMode.Double)
        {
            // The bottom profile runs from the top-left corner diagonally to the inner edge
            // Scale(50) down, then to the bottom-right corner.
            DrawMachinedFlange(g, rightExtraFlange, BoltSide.Left | BoltSide.Bottom);
            Point lineDownMiddle1 = rightExtraFlange.Location;
            offsetsize = new SizeF(rightExtraFlange.Width, Dimension.Scale(50f));
            Point lineDownMiddle2 = Point.Add(lineDownMiddle1, offsetsize.ToSize());
            Point lineDownRight = Point.Add(lineDownMiddle1, new Size(rightExtraFlange.Width, rightExtraFlange.Height));
            g.DrawLine(Pens.Black, lineDownMiddle1, lineDownMiddle2);
            g.DrawLine(Pens.Black, lineDownMiddle2, lineDownRight);
        }

        // On the right side, each rectangle is shifted by the frame Width minus its own width, so
        // its right edge meets the frame's. Offset changes the local struct, which is why each
        // left-side piece must be drawn before its rectangle is moved.
        if (Parameters.BottomEndType == BoltMode.Double)
        {
            leftExtraFlange.Offset(frameRect.Width - leftExtraFlange.Width, 0);
            DrawMachinedFlange(g, leftExtraFlange, BoltSide.Right | BoltSide.Top);
            Point frameTopRight = leftExtraFlange.Location;
            offsetsize = new SizeF(0, extraHeight);
            Point lineTopMiddle = Point.Add(frameTopRight, offsetsize.ToSize());
            Point frameRightBottom = Point.Add(leftExtraFlange.Location, new Size(leftExtraFlange.Width, leftExtraFlange.Height));
            g.DrawLine(Pens.Black, frameTopRight, lineTopMiddle);
            g.DrawLine(Pens.Black, lineTopMiddle, frameRightBottom);
        }

        bottomFlange.Offset(frameRect.Width - bottomFlange.Width, 0);
        DrawMachinedFlange(g, bottomFlange, BoltSide.Right);
        // This is the mirrored taper. It starts at the outer top-right corner and steps in along
        // the rectangle's left edge, which is the inner side at this end.
        Point frameRightMiddle = Point.Add(bottomFlange.Location, new Size(bottomFlange.Width, 0));
        offsetsize = new SizeF(0, (flangeThickness - innerHeight) / 2);
        Point rightStep1 = Point.Add(bottomFlange.Location, offsetsize.ToSize());
        offsetsize = new SizeF(0, innerHeight);
        Point rightStep2 = Point.Add(rightStep1, offsetsize.ToSize());
        offsetsize = new SizeF(0, flangeThickness);
        Point frameRightMiddleBottom = Point.Add(frameRightMiddle, offsetsize.ToSize());
        g.DrawLine(Pens.Black, frameRightMiddle, rightStep1);
        g.DrawLine(Pens.Black, rightStep1, rightStep2);
        g.DrawLine(Pens.Black, rightStep2, frameRightMiddleBottom);

        // Single stops here, once both middle flanges are drawn.
        if (Parameters.BottomEndType != BoltMode.Double)
            return;

        rightExtraFlange.Offset(frameRect.Width - rightExtraFlange.Width, 0);
        // This mirrors the left bottom profile: from the top-right corner to the inner edge
        // Scale(50) down, then to the bottom-left corner.
        DrawMachinedFlange(g, rightExtraFlange, BoltSide.Right | BoltSide.Bottom);
        Point lineBottomTop = Point.Add(rightExtraFlange.Location, new Size(rightExtraFlange.Width, 0));
        offsetsize = new SizeF(0, Dimension.Scale(50f));
        Point lineBottomStep = Point.Add(rightExtraFlange.Location, offsetsize.ToSize());
        Point lineBottomEnd = Point.Add(rightExtraFlange.Location, new Size(0, rightExtraFlange.Height));
        g.DrawLine(Pens.Black, lineBottomTop, lineBottomStep);
        g.DrawLine(Pens.Black, lineBottomStep, lineBottomEnd);
    }

    /// <summary>
    /// Paints white over the flange area before its edge lines are drawn, so the frame outline
    /// underneath is hidden. Each named side grows by 1 px per edge and then shifts 2 px outward.
    /// That edge moves 3 px out and the opposite edge 1 px in. Flags combine, and the rectangle is
    /// a copy, so the caller's stays unchanged. BoltFrameDrawer's flanges are painted here too.
    /// </summary>
    internal static void DrawMachinedFlange(Graphics g, Rectangle rFrame, BoltSide position)
    {
        // Example for Left: a 40 px wide rectangle spanning x 10..50 is inflated to 9..51 and then
        // shifted to 7..49.
        if ((position & BoltSide.Left) == BoltSide.Left)
        {
            rFrame.Inflate(1, 0);
            rFrame.Offset(-2, 0);
        }
        if ((position & BoltSide.Right) == BoltSide.Right)
        {
            rFrame.Inflate(1, 0);
            rFrame.Offset(2, 0);
        }
        if ((position & BoltSide.Top) == BoltSide.Top)
        {
            rFrame.Inflate(0, 1);
            rFrame.Offset(0, -2);
        }
        if ((position & BoltSide.Bottom) == BoltSide.Bottom)
        {
            rFrame.Inflate(0, 1);
            rFrame.Offset(0, 2);
        }

        g.FillRectangle(Brushes.White, rFrame);
    }

    /// <summary>
    /// Passes the three points straight to Parameters.DrawOverlay; this method draws nothing
    /// itself.
    /// </summary>
    protected void DrawGuideLink(Point start, Point middle, Point end, Graphics g)
    {
        Parameters.DrawOverlay(start, middle, end, g);
    }

    /// <summary>
    /// Picks the longest of the four support plates by scaled length and skips null plates. A new
    /// Nozzle is the starting value and is returned when no plate is longer. Because the test is
    /// strictly greater, a tie goes to the plate checked first, in the order 4, 1, 3, 2.
    /// </summary>
    private Nozzle FindWidestSection(FrameLayout2 layout)
    {
        Nozzle widest = new Nozzle();
        if (layout.SupportPlate4 != null && layout.SupportPlate4.Length.Scaled() > widest.Length.Scaled())
            widest = layout.SupportPlate4;
        if (layout.SupportPlate1 != null && layout.SupportPlate1.Length.Scaled() > widest.Length.Scaled())
            widest = layout.SupportPlate1;
        if (layout.SupportPlate3 != null && layout.SupportPlate3.Length.Scaled() > widest.Length.Scaled())
            widest = layout.SupportPlate3;
        if (layout.SupportPlate2 != null && layout.SupportPlate2.Length.Scaled() > widest.Length.Scaled())
            widest = layout.SupportPlate2;
        return widest;
    }

    /// <summary>
    /// Draws an arrow head 10 px wide and 15 px long with its tip on location, a 15 px stem beyond
    /// its base, and a crossbar through the tip. The crossbar is 14 px wide for Top and Bottom and
    /// 22 px for Left and Right. These sizes are fixed pixels and are not scaled like the frame.
    /// BoltFrameDrawer's dimension arrows are drawn here too.
    /// </summary>
    internal static void DrawBoltGroove2(BoltSide side, Point location, Graphics graphics)
    {
        float borderSize = 10f;
        float hTop = 15f;

        Point top = new Point();
        Point right = new Point();
        Point left = new Point();

        switch (side)
        {
            // Top: the tip is at location and the base 15 px below it, so the head points up. The
            // stem runs down to 30 px, and the crossbar reaches ±7 px (10 × 0.75, truncated).
            case BoltSide.Top:
                top = location;
                right = Point.Subtract(location, new Size((int)(borderSize / 2f), -(int)hTop));
                left = Point.Add(location, new Size((int)(borderSize / 2f), (int)hTop));
                graphics.DrawLine(Pens.Black, Point.Add(location, new Size(0, (int)hTop)),
                    Point.Add(location, new Size(0, (int)(2f * hTop))));
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size((int)(borderSize * 0.75f), 0)),
                    Point.Add(location, new Size((int)(borderSize * 0.75f), 0)));
                break;

            // Bottom: the head points down, with its base 15 px above the tip and the stem running
            // up to 30 px above.
            case BoltSide.Bottom:
                top = Point.Subtract(location, new Size((int)(borderSize / 2f), (int)hTop));
                right = location;
                left = Point.Add(location, new Size((int)(borderSize / 2f), -(int)hTop));
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(0, (int)hTop)),
                    Point.Subtract(location, new Size(0, (int)(2f * hTop))));
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size((int)(borderSize * 0.75f), 0)),
                    Point.Add(location, new Size((int)(borderSize * 0.75f), 0)));
                break;

            // Left: the head points left, with its base 15 px to the right of the tip. The
            // crossbar is vertical and reaches ±11 px (15 × 0.75, truncated).
            case BoltSide.Left:
                top = location;
                right = Point.Add(location, new Size((int)hTop, -(int)(borderSize / 2f)));
                left = Point.Add(location, new Size((int)hTop, (int)(borderSize / 2f)));
                graphics.DrawLine(Pens.Black, Point.Add(location, new Size((int)hTop, 0)),
                    Point.Add(location, new Size((int)(2f * hTop), 0)));
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(0, (int)(hTop * 0.75f))),
                    Point.Add(location, new Size(0, (int)(hTop * 0.75f))));
                break;

            // Right: the head points right, with its base and stem to the left of the tip.
            case BoltSide.Right:
                top = Point.Subtract(location, new Size((int)hTop, (int)(borderSize / 2f)));
                right = Point.Subtract(location, new Size((int)hTop, -(int)(borderSize / 2f)));
                left = location;
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size((int)hTop, 0)),
                    Point.Subtract(location, new Size((int)(2f * hTop), 0)));
                graphics.DrawLine(Pens.Black, Point.Subtract(location, new Size(0, (int)(hTop * 0.75f))),
                    Point.Add(location, new Size(0, (int)(hTop * 0.75f))));
                break;

            default:
                break;
        }

        GraphicsPath graphicsPath = new GraphicsPath();
        // The point list closes back on the tip, which makes a triangle. It is filled white before
        // it is outlined, so the stem or any line under the head is covered.
        graphicsPath.AddLines(new Point[] { top, right, left, top });

        graphics.FillPath(Brushes.White, graphicsPath);
        graphics.DrawPath(Pens.Black, graphicsPath);
    }

    /// <summary>
    /// The dimension is read in inches and shown with its unit.
    /// </summary>
    protected string FormatDimension(Dimension dimension)
    {
        return FormatLength(dimension.Inches());
    }

    protected string FormatLength(float length)
    {
        return FormatLengthWithUnit(length, true);
    }

    protected string FormatLengthWithUnit(float length, bool withUnit)
    {
        // Lengths arrive in inches and are converted to SketchBase.Units. Inch output keeps three
        // decimals and any other unit keeps none, so 2.5 inches shows with three decimals in
        // inches but as a whole number otherwise.
        double value = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(
            Measurements.LengthType.Inch, SketchBase.Units, (double)length);
        int decimals = SketchBase.Units == Measurements.LengthType.Inch ? 3 : 0;

        if (withUnit)
            return FormatHelper.Format(value, decimals,
                Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(SketchBase.Units));

        return FormatHelper.Format(value, decimals);
    }

    protected void DrawBoltPair(BoltSide firstSide, Point first, BoltSide secondSide, Point second, bool connect, Graphics graphics)
    {
        // The connecting line is drawn first, so each arrow head's white fill paints over the
        // line's ends.
        if (connect)
            graphics.DrawLine(Pens.Black, first, second);

        DrawBoltGroove2(firstSide, first, graphics);
        DrawBoltGroove2(secondSide, second, graphics);
    }
}
