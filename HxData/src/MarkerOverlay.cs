/*
 * Paints a small marker and reserves no space. PaintFirst draws a white-filled, black-outlined
 * circle with a small plus sign centred on the given point. Every Measure overload, with or
 * without the span, origin and graphics arguments, returns 0 and draws nothing.
 */
using System.Drawing;


public class MarkerOverlay : SpanCalculator
{
    public MarkerOverlay()
    {
    }

    /// <summary>
    /// All four span-aware measures ignore their arguments, so this overlay adds no extent in any
    /// direction.
    /// </summary>
    public override float MeasureSecond(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        return 0;
    }
    public override float MeasureFirst(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        return 0;
    }
    public override float MeasureThird(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        return 0;
    }
    public override float MeasureFourth(Measurement2 cell, Measurement2 span, Point origin, Graphics graphics)
    {
        return 0;
    }
    public override void PaintFirst(Measurement2 cell, Point center, Graphics graphics)
    {
        // corner is the top-left of a size-by-size box centred on center. The circle is inset by
        // size/4, so its diameter is size/2. The cross arms run from 5/12 to 7/12 of size. For
        // size 24 this gives a circle 12 across and a cross reaching 2 units either side of
        // center.
        float size = cell.ToAlternateValue(); PointF corner = PointF.Subtract(center, new SizeF(size / 2f, size / 2f));
        graphics.FillEllipse(Brushes.White, new RectangleF(PointF.Add(corner, new SizeF(size / 4f, size / 4f)), new SizeF(size / 2f, size / 2f)));
        graphics.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(corner, new SizeF(size / 4f, size / 4f)), new SizeF(size / 2f, size / 2f)));
        graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(size / 2f, size * 5f / 12f)), PointF.Add(corner, new SizeF(size / 2f, size * 7f / 12f)));
        graphics.DrawLine(Pens.Black, PointF.Add(corner, new SizeF(size * 5f / 12f, size / 2f)), PointF.Add(corner, new SizeF(size * 7f / 12f, size / 2f))); }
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
