/*
 * Draws pieces of a diagram onto a System.Drawing Graphics surface using white fills and black
 * outlines. Each method places its shapes at pixel offsets from a given origin point, sized from
 * layout and parameter dimensions. Drawing order matters throughout, because a later white fill
 * hides earlier black lines wherever they overlap.
 */
using System;
using System.Drawing;

public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    /// <summary>
    /// Picks a shape by BoltMode, with b as the top-left origin. StraightWithTicks draws ticks and
    /// then repeats the Straight case.
    /// </summary>
    internal virtual void PaintStage(BoltMode a, Point b, Graphics c)
    {
        switch (a)
        {
            case BoltMode.Chamfered:
                {
                    // d is the horizontal run of each chamfer, 22.5% of the width; e is its
                    // vertical drop, d times the tangent of the fixed angle. For a width of 200
                    // px, d = 45 and e ≈ 16.4.
                    float d = layout.Width.ToPixels() * 0.225f;
                    float e;
                    Point f;
                    Point g;
                    float i;
                    Rectangle l;
                    Rectangle m;
                    Rectangle p;
                    Point[] r;
                    Point[] s;
                    Point[] ac;
                    Point[] ap;
                    e = d * (float)System.Math.Tan(0.34906584f);
                    // Clears a strip one pixel wider on each side and starting one pixel higher,
                    // so earlier strokes along the border are wiped before the chamfers are drawn.
                    c.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(b, new Size(1, 1)), new Size((int)layout.Width.ToPixels() + 2, (int)e)));
                    // Two mirrored diagonals run from (0, e) and (width, e) up to the top edge at
                    // d and width - d, and the third line joins their tops.
                    c.DrawLine(Pens.Black, Point.Add(b, new Size(0, (int)e)), Point.Add(b, new Size((int)d, 0)));
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)layout.Width.ToPixels(), (int)e)), Point.Add(b, new Size((int)(layout.Width.ToPixels() - d), 0)));
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)d, 0)), Point.Add(b, new Size((int)(layout.Width.ToPixels() - d), 0)));
                    // f and g are the top-left corners of two posts, at 11.5% and 86.5% of the
                    // width.
                    f = Point.Add(b, new Size((int)(layout.Width.ToPixels() * 0.115), 0));
                    g = Point.Add(b, new Size((int)(layout.Width.ToPixels() * 0.865), 0));
                    // i is computed the same way as e, so each post is as tall as the chamfer
                    // drop.
                    i = layout.Width.ToPixels() * 0.225f * (float)System.Math.Tan(0.34906584f);
                    l = new Rectangle(f, new Size((int)(layout.Width.ToPixels() * 0.02f), (int)i));
                    c.FillRectangle(Brushes.White, l);
                    c.DrawRectangle(Pens.Black, l);
                    // The ellipse sits 1.75% of the width left of the post and 0.65i down, and is
                    // 0.6i by 0.4i in size, so it sticks out below the post.
                    m = new Rectangle(Point.Add(f, new Size(-(int)(layout.Width.ToPixels() * 0.0175f), (int)(i * 0.65f))), new Size((int)(i * 0.6f), (int)(i * 0.4f)));
                    c.FillEllipse(Brushes.White, m);
                    c.DrawEllipse(Pens.Black, m);
                    // Inset 1 px at the sides and 3 px from the top, this white fill blanks the
                    // post's interior and the part of the ellipse outline inside it. The post's
                    // top edge and sides stay visible.
                    p = new Rectangle(Point.Add(f, new Size(1, 3)), new Size((int)(layout.Width.ToPixels() * 0.02f) - 2, (int)(i * 0.75f)));
                    c.FillRectangle(Brushes.White, p);
                    // Same post, ellipse and inner fill for the right post at g.
                    l = new Rectangle(g, new Size((int)(layout.Width.ToPixels() * 0.02f), (int)i));
                    c.FillRectangle(Brushes.White, l);
                    c.DrawRectangle(Pens.Black, l);
                    m = new Rectangle(Point.Add(g, new Size(-(int)(layout.Width.ToPixels() * 0.0175f), (int)(i * 0.65f))), new Size((int)(i * 0.6f), (int)(i * 0.4f)));
                    c.FillEllipse(Brushes.White, m);
                    c.DrawEllipse(Pens.Black, m);
                    p = new Rectangle(Point.Add(g, new Size(1, 3)), new Size((int)(layout.Width.ToPixels() * 0.02f) - 2, (int)(i * 0.75f)));
                    c.FillRectangle(Brushes.White, p);
                    // This triangle covers the area outside the right chamfer, from the corner
                    // down to i - 1 and along the row above the origin, erasing anything left
                    // beyond the cut.
                    ac = new Point[3];
                    ac[0] = Point.Add(b, new Size((int)layout.Width.ToPixels(), (int)(i - 1f)));
                    ac[1] = Point.Add(b, new Size((int)(layout.Width.ToPixels() - (layout.Width.ToPixels() * 0.225f)), -1));
                    ac[2] = Point.Add(b, new Size((int)layout.Width.ToPixels(), -1));
                    r = ac;
                    c.FillPolygon(Brushes.White, r);
                    // Mirror triangle for the left chamfer.
                    ap = new Point[3];
                    ap[0] = Point.Add(b, new Size(0, (int)(i - 1f)));
                    ap[1] = Point.Add(b, new Size((int)(layout.Width.ToPixels() * 0.225f), -1));
                    ap[2] = Point.Add(b, new Size(0, -1));
                    s = ap;
                    c.FillPolygon(Brushes.White, s);
                    // These white outlines start one pixel inside each post's left side and are
                    // sized by Dimension.Scale rather than layout width. Their top edge paints
                    // over the post's black top line between its sides.
                    c.DrawRectangle(Pens.White, new Rectangle(Point.Add(f, new Size(1, 0)), new Size((int)Dimension.Scale(0.2f) - 2, (int)Dimension.Scale(1.5f))));
                    c.DrawRectangle(Pens.White, new Rectangle(Point.Add(g, new Size(1, 0)), new Size((int)Dimension.Scale(0.2f) - 2, (int)Dimension.Scale(1.5f))));
                    break;
                }
            case BoltMode.Straight:
                {
                    Dimension t;
                    t = this.Parameters.SupportDepth.Copy();
                    // In this case t is the depth. White blocks clear the outer 20% on each side,
                    // shifted up one pixel; the right block extends 5 px past the width.
                    Rectangle w = new Rectangle(Point.Subtract(b, new Size(1, 1)), new Size((int)(Layout.Width.ToPixels() * 0.2f), (int)t.ToPixels()));
                    c.FillRectangle(Brushes.White, w);
                    Rectangle x = new Rectangle(Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.8f), -1)), new Size((int)(Layout.Width.ToPixels() * 0.2f) + 5, (int)t.ToPixels()));
                    c.FillRectangle(Brushes.White, x);
                    // A circle of diameter t/2 starts at 20% of the width, 0.7t down. The white
                    // strip below it, 2 px further left, t/3 wide and 0.09t tall at 0.9t, cuts a
                    // gap through the circle's lower part.
                    c.DrawEllipse(Pens.Black, new Rectangle(Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.2f), (int)(t.ToPixels() * 0.7f))), new Size((int)(t.ToPixels() / 2), (int)(t.ToPixels() / 2))));
                    c.FillRectangle(Brushes.White, new Rectangle(Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.2f - 2), (int)(t.ToPixels() * 0.9f))), new Size((int)(t.ToPixels() / 3), (int)(t.ToPixels() * 0.09f))));
                    // The right circle is shifted left by its diameter, so its right edge lands at
                    // 80% of the width.
                    c.DrawEllipse(Pens.Black, new Rectangle(Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.8f - t.ToPixels() / 2), (int)(t.ToPixels() * 0.7f))), new Size((int)(t.ToPixels() / 2), (int)(t.ToPixels() / 2))));
                    c.FillRectangle(Brushes.White, new Rectangle(Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.8f) - 2, (int)(t.ToPixels() * 0.9f))), new Size((int)(t.ToPixels() / 3), (int)(t.ToPixels() * 0.09f))));
                    // The bottom edges run at depth t across the outer 20% on each side.
                    c.DrawLine(Pens.Black, Point.Add(b, new Size(0, (int)t.ToPixels())), Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.2f), (int)t.ToPixels())));
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.8f), (int)t.ToPixels())), Point.Add(b, new Size((int)Layout.Width.ToPixels(), (int)t.ToPixels())));
                    // These slanted lines go from the top at 20% and 80% outward to 17% and 83% at
                    // 0.9t. The next two short lines close each foot back to 20% and 80%.
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.2f), 0)), Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.17f), (int)(t.ToPixels() * 0.9f))));
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.8f), 0)), Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.83f), (int)(t.ToPixels() * 0.9f))));
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.2f), (int)(t.ToPixels() * 0.9f))), Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.17f), (int)(t.ToPixels() * 0.9f))));
                    c.DrawLine(Pens.Black, Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.8f), (int)(t.ToPixels() * 0.9f))), Point.Add(b, new Size((int)(Layout.Width.ToPixels() * 0.83f), (int)(t.ToPixels() * 0.9f))));
                    break;
                }
            case BoltMode.StraightWithTicks:
                {
                    // DrawTicks runs first, so the Straight case's white fills cover its output
                    // wherever they overlap.
                    DrawTicks(b, c);
                    this.PaintStage(BoltMode.Straight, b, c);
                    return;
                }
        }
    }

    /// <summary>
    /// When c is false, only the trapezoid is drawn; when c is true, the inner lines and rectangles
    /// follow.
    /// </summary>
    internal virtual void PaintBarFrame(System.Drawing.Point a, System.Drawing.Graphics b, bool c)
    {
        // Nothing is drawn unless the right end type is Straight.
        if (this.Parameters.RightEndType != BoltMode.Straight)
        {
            return;
        }
        // d is the height of the bottom band and e is its top, measured from a.
        float d = this.Parameters.SecondarySupport.ToPixels();
        float e;
        float f;
        float g;
        float i;
        float l;
        Rectangle m;
        Point p;
        Point r;
        Point s;
        Point t;
        float w;
        // g insets the frame 20% on each side and i is the top span; l is what remains on each
        // side. For a width of 200: g = 40, i = 100, l = 10.
        e = this.Layout.Height.ToPixels() - d;
        f = this.Layout.Width.ToPixels();
        g = f * 0.2f;
        i = f * 0.5f;
        l = (f - g * 2 - i) / 2;
        // The clearing rectangle is offset 3 px down, so it reaches below the frame's bottom edge.
        m = new Rectangle(Point.Add(a, new SizeF(g, e).ToSize()), new SizeF(f - g * 2, d).ToSize());
        m.Offset(0, 3);
        b.FillRectangle(Brushes.White, m);
        // Trapezoid for a width of 200: the top runs from p (50, e) to r (150, e), and the sides
        // drop to s (40, height) and t (160, height).
        p = Point.Add(a, new SizeF(g + l, e).ToSize());
        r = Point.Add(p, new SizeF(i, 0).ToSize());
        b.DrawLine(Pens.Black, p, r);
        s = Point.Add(a, new SizeF(g, this.Layout.Height.ToPixels()).ToSize());
        t = Point.Add(s, new SizeF(i + l * 2, 0).ToSize());
        b.DrawLine(Pens.Black, s, p);
        b.DrawLine(Pens.Black, r, t);
        if (c == false)
        {
            return;
        }
        // This runs when the space below the moveable frame plus flange (w) is smaller than d. x
        // is the side slant angle and y is how far the side moves outward over the drop d - w, so
        // ac lies on the left side. Example: d = 40, w = 20, l = 10 gives y = 5, so ac is at x 45
        // and the line is 110 px long.
        if ((this.Layout.Height.ToPixels() - (this.Layout.MoveableFrameHeight.ToPixels() + this.Parameters.FlangeWidth.ToPixels())) < d)
        {
            w = this.Layout.Height.ToPixels() - (this.Layout.MoveableFrameHeight.ToPixels() + this.Parameters.FlangeWidth.ToPixels());
            double x = System.Math.Atan(l / d);
            double y = (d - w) * System.Math.Tan(x);
            Point ac = Point.Add(a, new SizeF(g + (float)(l - y), this.Layout.MoveableFrameHeight.ToPixels() + this.Parameters.FlangeWidth.ToPixels()).ToSize());
            Point ap = Point.Add(ac, new SizeF(i + (float)(y * 2), 0).ToSize());
            b.DrawLine(Pens.Black, ac, ap);
            // e and d are reset to the shortened band so the rectangles below fit between this
            // line and the bottom.
            e = this.Layout.MoveableFrameHeight.ToPixels() + this.Parameters.FlangeWidth.ToPixels();
            d = w;
        }
        if (layout.DrawBackPost == true)
        {
            float j = 0;
            float h;
            Rectangle k;
            j = this.Parameters.TopClearance.ToPixels();
            h = f / 2;
            // This rectangle is TopClearance wide, centred on the frame's midpoint and as tall as
            // the band. The return afterwards skips the alignment rectangle.
            k = new Rectangle(Point.Add(a, new SizeF(h - j / 2, e).ToSize()), new SizeF(j, d).ToSize());
            b.DrawRectangle(Pens.Black, k);
            return;
        }
        if ((this.Parameters.Alignment == ArrowKind.Start) || (this.Parameters.Alignment == ArrowKind.Both))
        {
            float u = 0;
            Rectangle v;
            u = this.Parameters.TopPad.ToPixels();
            // The rectangle is TopPad wide and centred at the BoltPadding offset from the left.
            v = new Rectangle(Point.Add(a, new SizeF(this.Parameters.BoltPadding.ToPixels() - u / 2, e).ToSize()), new SizeF(u, d).ToSize());
            b.DrawRectangle(Pens.Black, v);
        }
    }

    internal virtual Dimension ComputeWidth(bool a)
    {
        float b;
        if (a == false)
        {
            // When a is false, one layout thickness is taken off the base size: 100 px base and 4
            // px thickness give 96 px.
            b = baseSize.ToPixels() - layout.Thickness.ToPixels();
        }
        else
        {
            b = baseSize.ToPixels();
        }
        return new Dimension(b, DimensionUnit.Pixel);
    }

    internal virtual void PaintScale(Point a, Graphics b, Dimension c, Dimension d)
    {
        // The bar starts one thickness in and Scale(0.85) below d. Its width is 75% of c minus
        // three thicknesses and one cell.
        Rectangle e = new Rectangle(Point.Add(a, new Size((int)this.Layout.Thickness.ToPixels(), (int)(d.ToPixels() + Dimension.Scale(0.85f)))), new Size((int)((c.ToPixels() - 3 * this.Layout.Thickness.ToPixels() - cellSize.ToPixels()) * 0.75f), (int)Dimension.Scale(0.2f)));
        // Using the same available width, f is 55% of it divided by Scale(1.5), truncated.
        // Example: 300 px available and Scale(1.5) = 15 give f = 11.
        int f = (int)((c.ToPixels() - 3 * this.Layout.Thickness.ToPixels() - cellSize.ToPixels()) * 0.55 / Dimension.Scale(1.5f));
        Marker g = new Marker(new Dimension(0.25f, DimensionUnit.Millimeter));
        e.Location = Point.Add(e.Location, new Size(0, 0));
        // The bound is inclusive, so f + 1 marks are drawn, Scale(2) apart, starting one thickness
        // in.
        for (int i = 0; i <= f; i++)
        {
            Point l = Point.Add(a, new Size((int)(this.Layout.Thickness.ToPixels() + Dimension.Scale(2) * i), (int)d.ToPixels()));
            Rectangle m;
            // Each mark is centred on its x position, Scale(0.55) wide and a quarter of the
            // clearance gap tall, with a 0.25 mm tab drawn Scale(1.15) below it.
            m = new Rectangle(Point.Subtract(l, new Size((int)(Dimension.Scale(0.55f) / 2), 0)), new Size((int)Dimension.Scale(0.55f), (int)(this.Layout.ClearanceGap.ToPixels() * 0.25f)));
            b.FillRectangle(Brushes.White, m);
            b.DrawRectangle(Pens.Black, m);
            g.DrawTab(Point.Add(l, new Size(0, (int)Dimension.Scale(1.15f))), b);
        }
        // The bar is painted last, so it covers any marks or tabs it overlaps.
        b.FillRectangle(Brushes.White, e);
        b.DrawRectangle(Pens.Black, e);
    }

    internal virtual void PaintCell(Rectangle a, Graphics b, bool c)
    {
        // The fill comes before the outline, so the black border stays visible.
        b.FillRectangle(Brushes.White, a);
        b.DrawRectangle(Pens.Black, a);
    }
}
