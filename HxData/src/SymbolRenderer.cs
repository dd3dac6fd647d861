/*
 * Draws one symbol in five views onto a Graphics, sized from sym.ToAlternateValue (diam) and from
 * the value GetScaleFactor returns for sym (widest). Four views are stacks of a cap, a body and an
 * edge line: two vertical, which grow down from p, and two horizontal, which are centred on p.Y
 * and placed from wall's value. Each drawing overload returns its matching single-argument
 * measure. That measure depends only on widest.
 */
using System;
using System.Drawing;

public class SymbolRenderer : SpanCalculator
{
    public SymbolRenderer()
    {

    }

    /// <summary>
    /// Draws the line along the top, then a body 2*diam wide one pixel lower, then a cap under the
    /// body. The cap's 0.375*diam offset centres it, since 0.375+1.25/2=1 is half the body width.
    /// </summary>
    public override float MeasureSecond(Measurement2 sym, Measurement2 wall, Point p, Graphics g)
    {
        float diam = sym.ToAlternateValue();
        wall.ToAlternateValue();
        float widest = GetScaleFactor(sym).ToAlternateValue();
        g.DrawLine(Pens.Black, Point.Add(p, new Size((int)(0.125 * diam), 0)), Point.Add(p, new Size((int)(1.875 * diam), 0)));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(p, new Size(0, 1)), new Size((int)(diam * 2f), (int)widest)));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(p, new Size((int)(0.375 * diam), (int)(widest + 1f))), new Size((int)(diam * 1.25), (int)(widest / 2f))));
        return MeasureSecond(sym);
    }

    /// <summary>
    /// Mirror of MeasureSecond, with the cap on top and the line one pixel below the body. With
    /// diam=8 and widest=10, the cap is at x=3 with size 10x5, the body is at y=5 with size 16x10,
    /// and the line runs at y=16 from x=1 to x=15; the method returns 16.
    /// </summary>
    public override float MeasureFirst(Measurement2 sym, Measurement2 wall, Point p, Graphics g)
    {
        float diam = sym.ToAlternateValue();
        wall.ToAlternateValue();
        float widest = GetScaleFactor(sym).ToAlternateValue();
        Rectangle cap = new Rectangle(Point.Add(p, new Size((int)(0.375 * diam), 0)), new Size((int)(diam * 1.25), (int)(widest / 2f)));
        Rectangle body = new Rectangle(Point.Add(p, new Size(0, cap.Height)), new Size((int)(diam * 2f), (int)widest));
        g.DrawRectangle(Pens.Black, cap);
        g.DrawRectangle(Pens.Black, body);
        g.DrawLine(Pens.Black, Point.Add(p, new Size((int)(0.125 * diam), 1 + cap.Height + body.Height)), Point.Add(p, new Size((int)(1.875 * diam), 1 + cap.Height + body.Height)));
        return MeasureFirst(sym);
    }

    /// <summary>
    /// Steps left by wall's value and draws the edge line there, then draws the body and cap one
    /// pixel to its right, stacked horizontally. Each shape is filled white before it is outlined,
    /// so it hides whatever was drawn beneath.
    /// </summary>
    public override float MeasureThird(Measurement2 sym, Measurement2 wall, Point p, Graphics g)
    {
        float diam = sym.ToAlternateValue();
        float length = wall.ToAlternateValue();
        float widest = GetScaleFactor(sym).ToAlternateValue();
        p.X -= (int)length;
        g.DrawLine(Pens.Black, Point.Subtract(p, new Size(0, (int)(diam * 1.25 / 2d))), Point.Add(p, new Size(0, (int)(diam * 1.25 / 2d))));
        p.X += 1;
        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size(0, (int)diam)), new Size((int)widest, (int)(diam * 2f))));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size(0, (int)diam)), new Size((int)widest, (int)(diam * 2f))));
        p.X += (int)widest;
        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size(0, (int)(diam * 1.25 / 2d))), new Size((int)(widest / 2f), (int)(diam * 1.25))));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size(0, (int)(diam * 1.25 / 2d))), new Size((int)(widest / 2f), (int)(diam * 1.25))));
        return MeasureThird(sym);
    }

    /// <summary>
    /// Mirror of MeasureThird. Starting from p.X+length-1.5*widest places the cap and then the body
    /// so that they end at p.X+length, and the edge line sits one pixel past that.
    /// </summary>
    public override float MeasureFourth(Measurement2 sym, Measurement2 wall, Point p, Graphics g)
    {
        float diam = sym.ToAlternateValue();
        float length = wall.ToAlternateValue();
        float widest = GetScaleFactor(sym).ToAlternateValue();
        p.X += (int)(length - (widest / 2f + widest));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size(0, (int)(diam * 1.25 / 2d))), new Size((int)(widest / 2f), (int)(diam * 1.25))));
        p.X += (int)(widest / 2f);
        Rectangle body = new Rectangle(Point.Subtract(p, new Size(0, (int)diam)), new Size((int)widest, (int)(diam * 2f)));
        g.FillRectangle(Brushes.White, body);
        g.DrawRectangle(Pens.Black, body);
        p.X += (int)widest;
        p.X += 1;
        g.DrawLine(Pens.Black, Point.Subtract(p, new Size(0, (int)(diam * 1.25 / 2d))), Point.Add(p, new Size(0, (int)(diam * 1.25 / 2d))));
        return MeasureFourth(sym);
    }

    /// <summary>
    /// Draws a top view centred on p: an outer circle, three inner rings and a ring of small
    /// circles, with a cross at the centre.
    /// </summary>
    public override void PaintFirst(Measurement2 sym, Point p, Graphics g)
    {
        float diam = sym.ToAlternateValue();

        // pt is the top-left corner of the outer circle's bounding box, so all the offsets below
        // are measured from it.
        PointF pt = PointF.Subtract((PointF)p, new SizeF(diam / 2f, diam / 2f));
        g.FillEllipse(Brushes.White, new RectangleF(pt, new SizeF(diam - 1f, diam - 1f)));
        g.DrawEllipse(Pens.Black, new RectangleF(pt, new SizeF(diam - 1f, diam - 1f)));

        g.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(pt, new SizeF(diam / 6f, diam / 6f)), new SizeF(2f * diam / 3f, 2f * diam / 3f)));
        g.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(pt, new SizeF(diam / 4f, diam / 4f)), new SizeF(diam / 2f, diam / 2f)));
        g.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(pt, new SizeF(diam * 17f / 60f, diam * 17f / 60f)), new SizeF(diam * 13f / 29.5f, diam * 13f / 29.5f)));

        float radius = diam * 5f / 12f;
        int ballsInACircle = 8;
        double circumfrance = 2 * Math.PI * radius;
        double offSetAngle = Math.PI / ballsInACircle;
        double innerCircleDiam = diam / 10f;
        if (ballsInACircle > (float)(circumfrance / innerCircleDiam))
        {
            ballsInACircle = (int)Math.Floor(circumfrance / innerCircleDiam);
        }
        double incrementAngle = 2d * Math.PI / ballsInACircle;
        // Each small circle is turned a further 2π/count, starting half a step (π/8) off the axis.
        for (int counter = 0; counter < ballsInACircle; counter++)
        {
            // Positions lie on a circle centred at (radius, radius) from pt. Y is subtracted
            // because screen Y grows downward. The diam/30 shift centres the ring: for diam=60,
            // 25+2+3=30, which is half the diameter.
            double x = radius * Math.Cos(offSetAngle) + radius;
            double y = radius - radius * Math.Sin(offSetAngle);
            g.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(pt, new SizeF((float)x + diam / 30f, (float)y + diam / 30f)), new SizeF((float)innerCircleDiam, (float)innerCircleDiam)));
            offSetAngle += incrementAngle;
        }

        // Short cross marking the centre, from 5/12 to 7/12 of diam on each axis.
        g.DrawLine(Pens.Black, PointF.Add(pt, new SizeF(diam / 2f, diam * 5f / 12f)), PointF.Add(pt, new SizeF(diam / 2f, diam * 7f / 12f)));
        g.DrawLine(Pens.Black, PointF.Add(pt, new SizeF(diam * 5f / 12f, diam / 2f)), PointF.Add(pt, new SizeF(diam * 7f / 12f, diam / 2f)));
    }

    /// <summary>
    /// Returns 1.5*widest for body plus cap, and 1 more for the pixel gap before the edge line.
    /// </summary>
    public override float MeasureFirst(Measurement2 sym)
    {
        float widest = GetScaleFactor(sym).ToAlternateValue();
        return 1.5f * widest + 1f;
    }

    /// <summary>
    /// Returns 1.5*widest, which leaves out the one-pixel shift of the body under the line.
    /// </summary>
    public override float MeasureSecond(Measurement2 sym)
    {
        float widest = GetScaleFactor(sym).ToAlternateValue();
        return 1.5f * widest;
    }

    /// <summary>
    /// Returns 1.5*widest plus the one-pixel step after the edge line.
    /// </summary>
    public override float MeasureThird(Measurement2 sym)
    {
        float widest = GetScaleFactor(sym).ToAlternateValue();
        return widest + widest / 2f + 1f;
    }

    /// <summary>
    /// Returns 1.5*widest, with nothing added for the line drawn one pixel past the body.
    /// </summary>
    public override float MeasureFourth(Measurement2 sym)
    {
        float widest = GetScaleFactor(sym).ToAlternateValue();
        return widest + widest / 2f;
    }
}
