/*
 * Draws two mirrored outline symbols, one opening to the right and one to the left, in black on a
 * GDI+ Graphics. The size comes from the Measurement2's alternate value, used as a diameter.
 */
using System.Drawing;

internal sealed class SymbolPainter
{
    public SymbolPainter()
    {
    }
    /// <summary>
    /// Moves the point half a diameter to the left, truncated to whole pixels, and uses it as the
    /// centre. It draws the left half arc (a 180° sweep from 90°), an inner circle of half the
    /// diameter, and two horizontal lines running right from the arc's top and bottom.
    /// </summary>
    public void DrawLeftSymbol(Measurement2 mixsize, Point topline, Graphics gra)
    {
        float mDiameter = mixsize.ToAlternateValue();
        topline = Point.Subtract(topline, new Size((int)(mDiameter / 2f), 0));
        gra.DrawArc(Pens.Black, new RectangleF(PointF.Subtract(topline, new SizeF(mDiameter / 2f, mDiameter / 2f)),
            new SizeF(mDiameter, mDiameter)), 90f, 180f);
        gra.DrawEllipse(Pens.Black, new RectangleF(PointF.Subtract(topline, new SizeF(mDiameter / 4f, mDiameter / 4f)),
            new SizeF(mDiameter / 2f, mDiameter / 2f)));
        gra.DrawLine(Pens.Black, PointF.Subtract(topline, new SizeF(0f, mDiameter / 2f)),
            PointF.Add(topline, new SizeF(mDiameter / 2f, -(mDiameter / 2f))));
        gra.DrawLine(Pens.Black, PointF.Subtract(topline, new SizeF(0f, -(mDiameter / 2f))),
            PointF.Add(topline, new SizeF(mDiameter / 2f, mDiameter / 2f)));
    }
    /// <summary>
    /// Mirror of DrawLeftSymbol: the centre moves right by half a diameter, the arc is the right
    /// half (a 180° sweep from -90°), and the two lines run left from its top and bottom.
    /// </summary>
    public void DrawRightSymbol(Measurement2 mixsize, Point center, Graphics gra)
    {
        float mDiameter = mixsize.ToAlternateValue();
        Point mpoint = Point.Add(center, new Size((int)(mDiameter / 2f), 0));
        center = mpoint;
        gra.DrawArc(Pens.Black, new RectangleF(PointF.Subtract(center, new SizeF(mDiameter / 2f, mDiameter / 2f)),
            new SizeF(mDiameter, mDiameter)), -90f, 180f);
        gra.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(center, new SizeF(-(mDiameter / 4f), -(mDiameter / 4f))),
            new SizeF(mDiameter / 2f, mDiameter / 2f)));
        gra.DrawLine(Pens.Black, PointF.Add(center, new SizeF(-(mDiameter / 2f), mDiameter / 2f)),
            PointF.Add(center, new SizeF(0f, mDiameter / 2f)));
        gra.DrawLine(Pens.Black, PointF.Add(center, new SizeF(0f, -(mDiameter / 2f))),
            PointF.Add(center, new SizeF(-(mDiameter / 2f), -(mDiameter / 2f))));
    }
}
