/*
 * Draws dashed guide lines on a Graphics, in groups of four spaced gm apart around an origin
 * point. MeasureSecond draws horizontal lines below origin. MeasureFirst reuses it after shifting
 * origin up four steps, so its lines end on origin's row instead. MeasureThird and MeasureFourth
 * draw vertical lines to the left and to the right of origin. Each drawing measure returns its
 * one-argument overload, which returns 0, so no call reports any extent. PaintFirst paints the
 * same circle-and-cross marker as MarkerOverlay.
 */
using System;
using System.Drawing;

public class TickOverlay : SpanCalculator
{
    /// <summary>
    /// Quarter-inch step between successive lines in every group, read in float form through
    /// ToAlternateValue.
    /// </summary>
    Measurement2 gm = 
        new Measurement2(0.25f, DimensionUnit.Inch);
    public TickOverlay() { }
    public override float MeasureSecond(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        // The dash pattern {6, 4} is in multiples of the pen width, so this 1-wide pen draws
        // 6-unit dashes with 4-unit gaps.
        float width = cell.ToAlternateValue(); Pen pen;
        pen = new Pen(Brushes.Black);
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        pen.DashPattern = new float[] { 6, 4 };
        // Subtracting a negated size adds it. Each line runs from x + width/2 to x + 1.5·width at
        // y + k·step for k = 1..4. For width 40 and step 24, that is x+20 to x+60 at y+24, +48,
        // +72 and +96.
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size(-(int)(width / 2), -(int)(gm.ToAlternateValue()))), Point.Add(origin, new System.Drawing.Size((int)(width * 1.5f), (int)(gm.ToAlternateValue()))));
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size(-(int)(width / 2), -(int)(2 * gm.ToAlternateValue()))), Point.Add(origin, new System.Drawing.Size((int)(width * 1.5f), (int)(2 * gm.ToAlternateValue()))));
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size(-(int)(width / 2), -(int)(3 * gm.ToAlternateValue()))), Point.Add(origin, new System.Drawing.Size((int)(width * 1.5f), (int)(3 * gm.ToAlternateValue()))));
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size(-(int)(width / 2), -(int)(4 * gm.ToAlternateValue()))), Point.Add(origin, new System.Drawing.Size((int)(width * 1.5f), (int)(4 * gm.ToAlternateValue()))));
        return this.MeasureSecond(cell);
    }
    public override float MeasureFirst(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        // Moving origin up 4·step turns MeasureSecond's rows into y-3·step through y.
        // Convert.ToInt32 rounds here, while MeasureSecond truncates with (int) casts, so a
        // fractional step can leave the last line a pixel off origin's row.
        origin = Point.Subtract(origin, new Size(0, Convert.ToInt32(gm.ToAlternateValue() * 4)));
        return this.MeasureSecond(cell, span, origin, graphics);
    }
    public override float MeasureThird(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        float height = cell.ToAlternateValue();
        float offset = span.ToAlternateValue();
        Pen pen;
        pen = new Pen(Brushes.Black);
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        pen.DashPattern = new float[] { 6, 4 };
        // Each vertical line sits at x − (int)(offset − k·step) and spans height/2 above and below
        // origin. For offset 120, step 24 and height 40, lines fall at x-96, -72, -48 and -24,
        // each from y-20 to y+20.
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size((int)(offset - gm.ToAlternateValue()), (int)(height / 2))), Point.Subtract(origin, new System.Drawing.Size((int)(offset - gm.ToAlternateValue()), -(int)(height / 2))));
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size((int)(offset - 2 * gm.ToAlternateValue()), (int)(height / 2))), Point.Subtract(origin, new System.Drawing.Size((int)(offset - 2 * gm.ToAlternateValue()), -(int)(height / 2))));
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size((int)(offset - 3 * gm.ToAlternateValue()), (int)(height / 2))), Point.Subtract(origin, new System.Drawing.Size((int)(offset - 3 * gm.ToAlternateValue()), -(int)(height / 2))));
        graphics.DrawLine(pen, Point.Subtract(origin, new System.Drawing.Size((int)(offset - 4 * gm.ToAlternateValue()), (int)(height / 2))), Point.Subtract(origin, new System.Drawing.Size((int)(offset - 4 * gm.ToAlternateValue()), -(int)(height / 2))));
        // Returns the one-argument MeasureThird result, which is 0.
        return this.MeasureThird(cell); }
    public override float MeasureFourth(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        float height = cell.ToAlternateValue();
        float offset = span.ToAlternateValue();
        Pen pen;
        pen = new Pen(Brushes.Black);
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
        pen.DashPattern = new float[] { 6, 4 };
        // This mirrors MeasureThird with Point.Add, so the same example lands at x+96, +72, +48
        // and +24.
        graphics.DrawLine(pen, Point.Add(origin, new System.Drawing.Size((int)(offset - gm.ToAlternateValue()), (int)(height / 2))), Point.Add(origin, new System.Drawing.Size((int)(offset - gm.ToAlternateValue()), -(int)(height / 2))));
        graphics.DrawLine(pen, Point.Add(origin, new System.Drawing.Size((int)(offset - 2 * gm.ToAlternateValue()), (int)(height / 2))), Point.Add(origin, new System.Drawing.Size((int)(offset - 2 * gm.ToAlternateValue()), -(int)(height / 2))));
        graphics.DrawLine(pen, Point.Add(origin, new System.Drawing.Size((int)(offset - 3 * gm.ToAlternateValue()), (int)(height / 2))), Point.Add(origin, new System.Drawing.Size((int)(offset - 3 * gm.ToAlternateValue()), -(int)(height / 2))));
        graphics.DrawLine(pen, Point.Add(origin, new System.Drawing.Size((int)(offset - 4 * gm.ToAlternateValue()), (int)(height / 2))), Point.Add(origin, new System.Drawing.Size((int)(offset - 4 * gm.ToAlternateValue()), -(int)(height / 2))));
        return this.MeasureFourth(cell);
    }
    public override void PaintFirst(Measurement2 cell, Point center, Graphics graphics)
    {
        // Same geometry as MarkerOverlay.PaintFirst: a circle of diameter size/2 and a cross of
        // total length size/6, both centred on center.
        float size = cell.ToAlternateValue(); PointF corner = PointF.Subtract(center, new SizeF(size / 2f, size / 2f));
        graphics.FillEllipse(Brushes.White, new RectangleF(PointF.Add(corner, new SizeF(size / 4f, size / 4f)), new SizeF(size / 2f, size / 2f)));
        graphics.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(corner, new SizeF(size / 4f, size / 4f)), new SizeF(size / 2f, size / 2f)));
        graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(size / 2f, size * 5f / 12f)), PointF.Add(corner, new SizeF(size / 2f, size * 7f / 12f)));
        graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(size * 5f / 12f, size / 2f)), PointF.Add(corner, new SizeF(size * 7f / 12f, size / 2f))); }
    /// <summary>
    /// These one-argument measures return 0, and that value is what every drawing measure above
    /// passes back.
    /// </summary>
    public override float MeasureFirst(Measurement2 cell)
    {
        return 0;
    }
    public override float MeasureSecond(Measurement2 cell)
    {
        return 0;
    }
    public override float MeasureThird(Measurement2 cell)
    {
        return 0;
    }
    public override float MeasureFourth(Measurement2 cell)
    {
        return 0;
    }
}
