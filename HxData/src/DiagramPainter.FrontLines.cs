/*
 * Draws parts of a front-view dimensioned diagram onto a System.Drawing Graphics: a boxed post
 * base, centre guides with two arrows, dimension lines with length labels on the left, bottom and
 * right of the figure, and labelled flanges for up to four support plates in two rows. Each method
 * takes an anchor point and places everything by adding pixel offsets converted from the layout
 * and Parameters sizes. SelectPrimaryLabel and SelectSecondaryLabel pick the mount plate that
 * reaches farthest on each side. DrawFrontLines and DrawDashedGuides use that reach to push their
 * lines clear of the plate.
 */
using System;
using System.Drawing;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    /// <summary>
    /// Draws a white box of width TopPad, centred on a and rising e + i above it, with a divider i
    /// above a and a circle ArcCenter above a. For example, TopPad 20, PlateHeight 30 and
    /// PlateOffset 10 (all in pixels, non-Round) give a 20×40 box from (a.X−10, a.Y−40) and a
    /// divider at a.Y−10.
    /// </summary>
    private void DrawPostBase(Point a, Graphics b)
    {
        ArrowKind c = Parameters.Alignment;
        // The upper part's height depends on Alignment: Round uses RightOffset, every other kind
        // uses PlateHeight.
        float e = c == ArrowKind.Round ? Parameters.RightOffset.ToPixels() : Parameters.PlateHeight.ToPixels();
        float h = Parameters.TopPad.ToPixels();
        float i = Parameters.PlateOffset.ToPixels();
        Rectangle d = new Rectangle(Point.Add(a,
            new Size(-(int)(h / 2), -(int)(e + i))),
            new Size((int)h, (int)(e + i)));
        // Fill comes before the outline so the black border is not painted over.
        b.FillRectangle(Brushes.White, d);
        b.DrawRectangle(Pens.Black, d);
        b.DrawLine(Pens.Black, Point.Add(a, new Size(-(int)(h / 2), -(int)i)), Point.Add(a, new Size((int)(h / 2), -(int)i)));
        Parameters.ExtentSize.DrawCircle(Point.Subtract(a, new Size(0, (int)Parameters.ArcCenter.ToPixels())), b);
    }

    /// <summary>
    /// Draws the centre guides below anchor a. With the legacy layout it first adds an open
    /// trapezoid, a gray guide and a dashed centre line. In every layout it then draws two arrows
    /// on the width centre.
    /// </summary>
    protected void DrawDashedGuides(Point a,
        Graphics b)
    {
        // Gray pen with 10-on/10-off dashes for the horizontal guide; the black pen below uses a
        // long-short dash for the centre line.
        Pen c = new Pen(Brushes.Gray);
        c.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

        c.DashPattern = new float[] { 10, 10 };
        Pen d = new Pen(Brushes.Black);
        d.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        d.DashPattern = new float[] { 75, 15, 30, 15 };

        if (layout.IsLegacyLayout)
        {
            // Blanks a strip one pixel larger on each side than the trapezoid so earlier drawing
            // under it is cleared.
            b.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(a, new Size(1, 1)), new Size((int)layout.Width.ToPixels() + 2, (int)Dimension.ToPixels(.95f) + 2)));

            // The two slanted sides run from the bottom corners, .95 units down, up to 30% and 70%
            // of the width at a's level. The line after them closes the top.
            b.DrawLine(Pens.Black, Point.Add(a, new Size(0, (int)Dimension.ToPixels(.95f))),
                Point.Add(a, new Size((int)(layout.Width.ToPixels() * .3f), 0)));
            b.DrawLine(Pens.Black, Point.Add(a, new Size((int)layout.Width.ToPixels(), (int)Dimension.ToPixels(.95f))),
                Point.Add(a, new Size((int)(layout.Width.ToPixels() * .7f), 0)));
            b.DrawLine(Pens.Black, Point.Add(a, new Size((int)(layout.Width.ToPixels() * .3f), 0)),
                Point.Add(a, new Size((int)(layout.Width.ToPixels() * .7f), 0)));

            // Subtracting a size built from −CenteredOffset puts the start left of a by the
            // primary label's reach (1.5 × NominalSize + Length), plus 4 units, less
            // CenteredOffset. The guide ends at the width centre.
            b.DrawLine(c, Point.Subtract(a, new Size((int)(-layout.CenteredOffset.ToPixels()
                + Dimension.ToPixels(4) + 1.5f * SelectPrimaryLabel().NominalSize.ToPixels() + SelectPrimaryLabel().Length.ToPixels()), 0)),
                Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2), 0)));

            b.DrawLine(d, Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2), 0)),
                Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2), (int)layout.Height.ToPixels())));
        }

        // The marker size comes from three quarters of the bolt geometry's Base.
        Marker e = new Marker(new Dimension(layout.BoltGeometry.Base.ToInches() * .75f, DimensionUnit.Centimeters));
        // The arrows sit at one quarter and three quarters of DefaultOffset, on the width centre.
        e.DrawArrow(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2), (int)(Parameters.DefaultOffset.ToPixels() * .25f))), b);
        e.DrawArrow(Point.Add(a, new Size((int)(layout.Width.ToPixels() / 2), (int)(Parameters.DefaultOffset.ToPixels() * .75f))), b);
    }

    /// <summary>
    /// Draws three groups of dimensions around the figure at p. A height line sits left of the
    /// primary mount plate's reach. BoltLength and Width rows sit below the base. EdgeSpacing and
    /// EdgeMargin spans sit right of the secondary plate's reach. Each line gets an end mark from
    /// DrawBoltGroove2 and a length label.
    /// </summary>
    protected virtual void DrawFrontLines(Point p, Graphics g)
    {
        Point a, b;
        // c is the bottom-left corner of the figure, the origin for both bottom rows.
        Point c = Point.Add(p, new Size(0, (int)layout.Height.ToPixels()));
        Nozzle d = SelectPrimaryLabel();
        Nozzle e = SelectSecondaryLabel();
        Dimension f = layout.CenteredOffset;
        // The measured sample string only supplies a text height for spacing the bottom rows.
        SizeF x = g.MeasureString(StringTable.GetText2(46204), SketchBase.GetDefaultFont());
        // i is one and a half text heights; l steps by i, so the BoltLength row sits at i below the base
        // and the width row at 2i.
        float i = Dimension.FromPixels(x.Height) * 1.5f, l = i;

        // m is how far the primary plate reaches left. A Length under one pixel, as with the empty
        // Nozzle from SelectPrimaryLabel, falls back to .75 cm. For example, NominalSize 20,
        // Length 30 and CenteredOffset 10 pixels give m = −10 + 30 + 30 = 50 pixels.
        Dimension m = d.Length.ToPixels()
            < 1 ? new Dimension(.75f, DimensionUnit.Centimeters) : new Dimension(-f.ToPixels()
            + (1.5f * d.NominalSize.ToPixels() + d.Length.ToPixels()), DimensionUnit.Pixels);
        float r = 0, s = 0;

        float t = 0;
        // The height line only extends above p by r when there is a rear guide. A negative LeftOffset
        // lengthens it by its magnitude. The printed height adds s, not r.
        if (Layout.HasRearGuide) switch (Parameters.PlateMode)
        {
            case Anchor3.Inline:
                r = Dimension.ToPixels(2.5f);
                if (Parameters.LeftOffset.ToPixels()
                    < 0)
                    r += Math.Abs(Parameters.LeftOffset.ToPixels());
                s = Parameters.ClearanceOffset.ToInches();
                break;
            case Anchor3.Offset:
            case Anchor3.Angled:
            case Anchor3.Split:
                r = Dimension.MillimetersToPixels(35);
                if (Parameters.LeftOffset.ToPixels()
                    < 0)
                    r += Math.Abs(Parameters.LeftOffset.ToPixels());
                s = Parameters.ClearanceOffset.ToInches();
                break;
        }

        // The height line stands 3 units plus m left of p and runs from r above p down to the
        // base.
        a = Point.Subtract(p, new Size((int)(Dimension.ToPixels(3) + m.ToPixels()), (int)r));
        b = Point.Add(p, new Size(-(int)(Dimension.ToPixels(3) + m.ToPixels()), (int)layout.Height.ToPixels()));
        g.DrawLine(Pens.Black, a, b);
        DrawBoltGroove2(BoltSide.Top, a, g);
        DrawBoltGroove2(BoltSide.Bottom, b, g);
        // The label sits halfway down the figure height and reads Height plus s in inches, so it
        // can differ from the drawn length.
        SketchBase.DrawLabel(this.FormatLength(layout.Height.ToInches() + s), Point.Add(a, new Size(0, (int)(layout.Height.ToPixels() / 2))), g);

        // The BoltLength pair is centred on the width centre and half BoltLength either side of
        // it, on the first row l below the base.
        this.DrawBoltPair(BoltSide.Left, Point.Add(c, new Size((int)(layout.Width.ToPixels() / 2 - Parameters.BoltLength.ToPixels() / 2), (int)Dimension.ToPixels(l))),
            BoltSide.Right, Point.Add(c, new Size((int)(layout.Width.ToPixels() / 2 + Parameters.BoltLength.ToPixels() / 2), (int)Dimension.ToPixels(l))), true, g);
        // Labels sit .35 i above their row so the text clears the line.
        SketchBase.DrawLabel(this.FormatLength(Parameters.BoltLength.ToInches()), Point.Add(c, new Size((int)(layout.Width.ToPixels() / 2), (int)Dimension.ToPixels(l - i * .35f))), g);

        // Moves to the second row, 2i below the base, for the overall width.
        l += i;
        a = Point.Add(c, new Size(0, (int)Dimension.ToPixels(l)));
        b = Point.Add(c, new Size((int)layout.Width.ToPixels(), (int)Dimension.ToPixels(l)));
        g.DrawLine(Pens.Black, a, b);
        DrawBoltGroove2(BoltSide.Left, a, g);
        DrawBoltGroove2(BoltSide.Right, b, g);
        SketchBase.DrawLabel(this.FormatLength(layout.Width.ToInches()), Point.Add(c, new Size((int)(layout.Width.ToPixels() / 2), (int)Dimension.ToPixels(l - i * .35f))), g);

        // t is the gap, in units, between the secondary plate's reach and the right-hand dimension
        // lines.
        t = 2.5f;
        // Mirrors m for the secondary plate, but the test is "more than one pixel". At exactly one
        // pixel this uses the 2 cm fallback, while m would use the computed reach.
        Dimension w = e.Length.ToPixels() > 1
            ? new Dimension(1.5f * e.NominalSize.ToPixels() + e.Length.ToPixels() - f.ToPixels(), DimensionUnit.Pixels)
            : new Dimension(2, DimensionUnit.Centimeters);

        // The EdgeSpacing span is only dimensioned when at least one of these four plates exists; the EdgeMargin
        // bolt pair below is always drawn.
        if (!(layout.SupportPlate4 == null && layout.SupportPlate1 == null &&
            layout.MountPlate4 == null && layout.MountPlate1 == null))
        {
            // The EdgeSpacing span runs from Height − (EdgeMargin + EdgeSpacing) down to Height −
            // EdgeMargin, at x = Width + w + t right of p.
            a = Point.Add(p, new Size((int)(layout.Width.ToPixels() + w.ToPixels() + Dimension.ToPixels(t)),
                    (int)(layout.Height.ToPixels() - (Parameters.EdgeMargin.ToPixels() + Parameters.EdgeSpacing.ToPixels()))));
            b = Point.Subtract(c, new Size(-(int)(layout.Width.ToPixels() + w.ToPixels() + Dimension.ToPixels(t)),
                    (int)Parameters.EdgeMargin.ToPixels()));
            g.DrawLine(Pens.Black, a, b);
            DrawBoltGroove2(BoltSide.Top, a, g);
            DrawBoltGroove2(BoltSide.Bottom, b, g);
            // This label is placed 5 units right and at half the figure height, not at the middle
            // of the span.
            SketchBase.DrawLabel(this.FormatLength(this.Parameters.EdgeSpacing.ToInches()), Point.Add(p, new Size((int)(layout.Width.ToPixels() + w.ToPixels() + Dimension.ToPixels(5)), (int)(layout.Height.ToPixels() / 2))), g);
        }

        // The EdgeMargin pair spans from Height − EdgeMargin to the base on the same vertical.
        this.DrawBoltPair(BoltSide.Top, Point.Add(p, new Size((int)(layout.Width.ToPixels() + w.ToPixels() + Dimension.ToPixels(t)), (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels()))),
                BoltSide.Bottom, Point.Add(p, new Size((int)(layout.Width.ToPixels() + w.ToPixels() + Dimension.ToPixels(t)), (int)layout.Height.ToPixels())), true, g);

        SketchBase.DrawLabel(this.FormatLength(this.Parameters.EdgeMargin.ToInches()), Point.Add(p, new Size((int)(layout.Width.ToPixels() + w.ToPixels() + Dimension.ToPixels(t)), (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels() / 2))), g);
    }

    /// <summary>
    /// Picks the farther-reaching of MountPlate4 and MountPlate3, measured as 1.5 × NominalSize +
    /// Length. With a true, only elbow plates qualify; with a false, any non-null plate does. Ties
    /// go to MountPlate3: 10 + 20 against 20 + 5 reach 35 each and return MountPlate3. If neither
    /// qualifies, a new Nozzle is returned, which callers detect through its Length.
    /// </summary>
    private Nozzle SelectPrimaryLabel(bool a = true)
    {
        Nozzle b;
        if
         ((layout.MountPlate4 != null) && ((layout.MountPlate4.IsElbow == true) || (a == false))
            && (layout.MountPlate3 != null) && ((layout.MountPlate3.IsElbow == true) || (a == false)))
            b = layout.MountPlate4.NominalSize.ToPixels() * 1.5f + layout.MountPlate4.Length.ToPixels()
              > layout.MountPlate3.NominalSize.ToPixels() * 1.5f + layout.MountPlate3.Length.ToPixels()
                ? layout.MountPlate4 : layout.MountPlate3;
        else if
            ((layout.MountPlate4 != null) && ((layout.MountPlate4.IsElbow == true) || (a == false)))
            b = layout.MountPlate4;
        else if
           ((layout.MountPlate3 != null) && ((layout.MountPlate3.IsElbow == true) || (a == false)))
            b = layout.MountPlate3;
        else b = new Nozzle();
        return b;
    }

    /// <summary>
    /// Same rule as SelectPrimaryLabel for MountPlate1 and MountPlate2. Here a tie returns
    /// MountPlate2.
    /// </summary>
    public Nozzle SelectSecondaryLabel(bool a = true)
    {
        Nozzle b;
        if
           ((layout.MountPlate1 != null) && ((layout.MountPlate1.IsElbow == true) || (a == false))
            && (layout.MountPlate2 != null) && ((layout.MountPlate2.IsElbow == true) || (a == false)))
            b = layout.MountPlate1.NominalSize.ToPixels() * 1.5f + layout.MountPlate1.Length.ToPixels()
              > layout.MountPlate2.NominalSize.ToPixels() * 1.5f + layout.MountPlate2.Length.ToPixels()
                ? layout.MountPlate1 : layout.MountPlate2;
        else if
            ((layout.MountPlate1 != null) && ((layout.MountPlate1.IsElbow == true) || (a == false)))
            b = layout.MountPlate1;
        else if
            ((layout.MountPlate2 != null) && ((layout.MountPlate2.IsElbow == true) || (a == false)))
            b = layout.MountPlate2;
        else b = new Nozzle();
        return b;
    }

    /// <summary>
    /// Draws support plate flanges in two rows, each row at c1 (x = (Width − BoltLength)/2) and c2
    /// (the mirrored x). The top row holds SupportPlate4 at c1 and SupportPlate1 at c2, with labels
    /// below. The bottom row holds SupportPlate3 at c1 and SupportPlate2 at c2, with labels above.
    /// Label offsets use the row's larger NominalSize so both labels line up.
    /// </summary>
    private void DrawLabels(Point a, Graphics b)
    {
        // Zero stays in use only if neither top-row plate exists, in which case no top label is
        // drawn.
        Dimension d = new Dimension(0, DimensionUnit.Centimeters);

        if (layout.SupportPlate4 != null && layout.SupportPlate1 != null)
            d = layout.SupportPlate1.NominalSize.ToPixels() > layout.SupportPlate4.NominalSize.ToPixels()
                ? layout.SupportPlate1.NominalSize : layout.SupportPlate4.NominalSize;
        else
        {
            // Only one plate is non-null here, so the order of these two checks does not matter.
            if (layout.SupportPlate4 != null) d = layout.SupportPlate4.NominalSize;
            if (layout.SupportPlate1 != null) d = layout.SupportPlate1.NominalSize;
        }

        // c1 and c2 are symmetric about the width centre, BoltLength apart; e.g. Width 200, BoltLength 120 gives
        // x = 40 and x = 160.
        Point c1 = Point.Add(a, new Size((int)((layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2),
            (int)(layout.Height.ToPixels() - (Parameters.EdgeMargin.ToPixels() + Parameters.EdgeSpacing.ToPixels()))));
        Point c2 = Point.Add(a, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2),
            (int)(layout.Height.ToPixels() - (Parameters.EdgeMargin.ToPixels() + Parameters.EdgeSpacing.ToPixels()))));

        if (layout.SupportPlate4 != null && layout.SupportPlate1 != null)
        {
            // The shorter plate is drawn first so the longer one is painted over it. On equal
            // lengths SupportPlate1 goes first.
            if (layout.SupportPlate4.Length.ToInches() < layout.SupportPlate1.Length.ToInches())
            {
                layout.SupportPlate4.DrawFlangeWithLabel(BoltSide.Top, c1, b);
                SketchBase.DrawLabel(StringTable.GetText2(102603), Point.Add(c1, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
                layout.SupportPlate1.DrawFlangeWithLabel(BoltSide.Top, c2, b);
                SketchBase.DrawLabel(StringTable.GetText2(48087), Point.Add(c2, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
            }
            else
            {
                layout.SupportPlate1.DrawFlangeWithLabel(BoltSide.Top, c2, b);
                SketchBase.DrawLabel(StringTable.GetText2(48087), Point.Add(c2, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
                layout.SupportPlate4.DrawFlangeWithLabel(BoltSide.Top, c1, b);
                SketchBase.DrawLabel(StringTable.GetText2(102603), Point.Add(c1, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
            }
        }
        else if (layout.SupportPlate4 != null)
        {
            layout.SupportPlate4.DrawFlangeWithLabel(BoltSide.Top, c1, b);
            SketchBase.DrawLabel(StringTable.GetText2(102603), Point.Add(c1, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
        }
        else if (layout.SupportPlate1 != null)
        {
            layout.SupportPlate1.DrawFlangeWithLabel(BoltSide.Top, c2, b);
            SketchBase.DrawLabel(StringTable.GetText2(48087), Point.Add(c2, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
        }

        // d is recomputed for the bottom row; if both bottom plates are null, the return below
        // ends the method first.
        if (layout.SupportPlate3 != null && layout.SupportPlate2 != null)
            d = layout.SupportPlate2.NominalSize.ToPixels() > layout.SupportPlate3.NominalSize.ToPixels()
                ? layout.SupportPlate2.NominalSize : layout.SupportPlate3.NominalSize;
        else
        {
            if (layout.SupportPlate3 != null) d = layout.SupportPlate3.NominalSize;
            if (layout.SupportPlate2 != null) d = layout.SupportPlate2.NominalSize;
        }

        // Nothing is drawn for the bottom row when both of its plates are null.
        if ((layout.SupportPlate3 == null) && (layout.SupportPlate2 == null))
            return;

        // The bottom row lies EdgeSpacing below the top row, at Height − EdgeMargin.
        c1 = Point.Add(a, new Size((int)((layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2),
            (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels())));
        c2 = Point.Add(a, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() - Parameters.BoltLength.ToPixels()) / 2),
            (int)(layout.Height.ToPixels() - Parameters.EdgeMargin.ToPixels())));

        if (layout.SupportPlate3 != null && layout.SupportPlate2 != null)
        {
            if (layout.SupportPlate3.Length.ToInches() < layout.SupportPlate2.Length.ToInches())
            {
                layout.SupportPlate3.DrawFlangeWithLabel(BoltSide.Bottom, c1, b);
                SketchBase.DrawLabel(StringTable.GetText2(102600), Point.Subtract(c1, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
                layout.SupportPlate2.DrawFlangeWithLabel(BoltSide.Bottom, c2, b);
                SketchBase.DrawLabel(StringTable.GetText2(48090), Point.Subtract(c2, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
            }
            else
            {
                layout.SupportPlate2.DrawFlangeWithLabel(BoltSide.Bottom, c2, b);
                SketchBase.DrawLabel(StringTable.GetText2(48090), Point.Subtract(c2, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
                layout.SupportPlate3.DrawFlangeWithLabel(BoltSide.Bottom, c1, b);
                SketchBase.DrawLabel(StringTable.GetText2(102600), Point.Subtract(c1, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
            }
        }
        else if (layout.SupportPlate3 != null)
        {
            layout.SupportPlate3.DrawFlangeWithLabel(BoltSide.Bottom, c1, b);
            SketchBase.DrawLabel(StringTable.GetText2(102600), Point.Subtract(c1, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
        }
        else
        {
            // Only SupportPlate2 can be non-null here, because the early return ruled out both
            // being null.
            layout.SupportPlate2.DrawFlangeWithLabel(BoltSide.Bottom, c2, b);
            SketchBase.DrawLabel(StringTable.GetText2(48090), Point.Subtract(c2, new Size(0, (int)(d.ToPixels() + Dimension.ToPixels(1.5f)))), b);
        }
    }
}
