/*
 * Draws four outline variants of a shape and a ringed circular figure in black with
 * System.Drawing, and measures the extent each variant takes. Each variant converts its dimension
 * to pixels, gets a step length from ShapeScaler.PickScaleStep and draws relative to the origin,
 * either downward or sideways. It then returns the result of its matching measuring method, so the
 * drawn extent and the reported extent come from the same step. RenderAt stands apart and centres
 * its figure on the given point.
 */
using System;
using System.Drawing;

public class ShapeRenderer : ShapeScaler
{
    #region METHODS
    #region DRAWING
    public override float ComputeOffset(Dimension dimension, Dimension other,
                                          Point origin, Graphics graphics)
    {
        // The size sets the widths and the step sets the heights. For size 20 and step 16, the top
        // line runs from x 2 to 37, the body is 40 by 16, and the foot is 25 by 8.
        float size = dimension.GetPixels();
        other.GetPixels();
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        //Top line across the shape
        graphics.DrawLine(Pens.Black,
            Point.Add(origin, new Size((int)(0.125 * size), 0)),
            Point.Add(origin, new Size((int)(1.875 * size), 0)));
        //Main body
        graphics.DrawRectangle(Pens.Black, new Rectangle(
            Point.Add(origin, new Size(0, 1)),
            new Size((int)(size * 2f), (int)step)));
        //Narrow foot below the body
        graphics.DrawRectangle(Pens.Black, new Rectangle(
            Point.Add(origin, new Size((int)(0.375 * size), (int)(step + 1f))),
            new Size((int)(size * 1.25), (int)(step / 2f))));
        // This is 1.5 times the step, covering the body and the half-step foot. A step of 16 gives
        // 24.
        return ComputeOffsetOf(dimension);
    }

    public override float ComputeSpacing(Dimension dimension, Dimension other,
                                         Point origin, Graphics graphics)
    {
        float size = dimension.GetPixels();
        other.GetPixels();
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        //Narrow head on top
        Rectangle head = new Rectangle(
            Point.Add(origin, new Size((int)(0.375 * size), 0)),
            new Size((int)(size * 1.25), (int)(step / 2f)));
        //Main body below the head
        Rectangle body = new Rectangle(
            Point.Add(origin, new Size(0, head.Height)),
            new Size((int)(size * 2f), (int)step));
        // The body starts at head.Height, so the head and the body share an edge.
        graphics.DrawRectangle(Pens.Black, head);
        graphics.DrawRectangle(Pens.Black, body);
        //Bottom line across the shape
        graphics.DrawLine(Pens.Black,
            Point.Add(origin, new Size((int)(0.125 * size),
                1 + head.Height + body.Height)),
            Point.Add(origin, new Size((int)(1.875 * size),
                1 + head.Height + body.Height)));
        // This is 1.5 times the step plus 1, for the head, the body and the bottom line drawn one
        // pixel below them.
        return ComputeSpacingOf(dimension);
    }

    public override float ComputeSkew(Dimension dimension, Dimension other,
                                      Point origin, Graphics graphics)
    {
        float size = dimension.GetPixels();
        float length = other.GetPixels();
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        // This variant starts length pixels to the left of the origin and builds rightward: an end
        // line, then the wide block, then the narrow tip.
        origin.X -= (int)length;
        //Vertical end line
        graphics.DrawLine(Pens.Black,
            Point.Subtract(origin, new Size(0, (int)(size * 1.25 / 2d))),
            Point.Add(origin, new Size(0, (int)(size * 1.25 / 2d))));
        // This one-pixel shift keeps the block's left edge off the end line.
        origin.X += 1;
        //Wide block
        Rectangle block = new Rectangle(
            Point.Subtract(origin, new Size(0, (int)size)),
            new Size((int)step, (int)(size * 2f)));
        // Filling with white before outlining hides anything already drawn under the block.
        graphics.FillRectangle(Brushes.White, block);
        graphics.DrawRectangle(Pens.Black, block);
        origin.X += (int)step;
        //Narrow block after the wide one
        Rectangle tip = new Rectangle(
            Point.Subtract(origin, new Size(0, (int)(size * 1.25 / 2d))),
            new Size((int)(step / 2f), (int)(size * 1.25)));
        graphics.FillRectangle(Brushes.White, tip);
        graphics.DrawRectangle(Pens.Black, tip);
        // This is the block, the tip and the one-pixel gap. A step of 16 gives 16 + 8 + 1 = 25.
        return ComputeSkewOf(dimension);
    }

    public override float ComputeTaper(Dimension dimension, Dimension other,
                                       Point origin, Graphics graphics)
    {
        float size = dimension.GetPixels();
        float length = other.GetPixels();
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        // The start is set back 1.5 steps from origin.X + length, so the blocks end at that point.
        // With length 100 and step 16, the narrow block spans 76 to 84, the wide block spans 84 to
        // 100, and the end line sits at 101.
        origin.X += (int)(length - (step / 2f + step));
        //Narrow block first
        graphics.DrawRectangle(Pens.Black, new Rectangle(
            Point.Subtract(origin, new Size(0, (int)(size * 1.25 / 2d))),
            new Size((int)(step / 2f), (int)(size * 1.25))));
        origin.X += (int)(step / 2f);
        //Wide block after the narrow one
        Rectangle block = new Rectangle(
            Point.Subtract(origin, new Size(0, (int)size)),
            new Size((int)step, (int)(size * 2f)));
        graphics.FillRectangle(Brushes.White, block);
        graphics.DrawRectangle(Pens.Black, block);
        origin.X += (int)step;
        origin.X += 1;
        //Vertical end line
        graphics.DrawLine(Pens.Black,
            Point.Subtract(origin, new Size(0, (int)(size * 1.25 / 2d))),
            Point.Add(origin, new Size(0, (int)(size * 1.25 / 2d))));
        return ComputeTaperOf(dimension);
    }

    public override void RenderAt(Dimension dimension, Point center,
                                  Graphics graphics)
    {
        float size = dimension.GetPixels();
        // The corner is the top-left of the size-by-size square. Every ring, dot and cross offset
        // below is measured from it.
        PointF corner = PointF.Subtract(center,
            new SizeF(size / 2f, size / 2f));
        //Outer ring
        graphics.FillEllipse(Brushes.White,
            new RectangleF(corner, new SizeF(size - 1f, size - 1f)));
        graphics.DrawEllipse(Pens.Black,
            new RectangleF(corner, new SizeF(size - 1f, size - 1f)));
        //Inner rings
        graphics.DrawEllipse(Pens.Black, new RectangleF(
            PointF.Add(corner, new SizeF(size / 6f, size / 6f)),
            new SizeF(2f * size / 3f, 2f * size / 3f)));
        graphics.DrawEllipse(Pens.Black, new RectangleF(
            PointF.Add(corner, new SizeF(size / 4f, size / 4f)),
            new SizeF(size / 2f, size / 2f)));
        graphics.DrawEllipse(Pens.Black, new RectangleF(
            PointF.Add(corner, new SizeF(size * 17f / 60f, size * 17f / 60f)),
            new SizeF(size * 13f / 29.5f, size * 13f / 29.5f)));
        //Ring of dots, as many as fit on the circle
        float radius = size * 5f / 12f;
        // The count starts at 8 dots and is capped at the number of dots of size/10 that fit along
        // the circumference of a circle of radius 5/12 of the size.
        int count = 8;
        double circumference = 2 * Math.PI * radius;
        // The first dot sits half a step past angle zero. With 8 dots that is pi/8, so the dots
        // fall between the arms of the cross.
        double angle = Math.PI / count;
        double dotSize = size / 10f;
        if (count > circumference / dotSize)
        {
            count = (int)Math.Floor(circumference / dotSize);
        }
        double angleStep = 2 * Math.PI / count;
        for (int t = 0; t < count; t++)
        {
            // Adding the radius moves the circle's centre to (radius, radius). With the extra
            // size/30 and half a dot, a dot centre lands at 25/60 + 2/60 + 3/60 = size/2 from the
            // corner, plus the cosine and sine terms.
            double x = radius * Math.Cos(angle) + radius;
            double y = radius - radius * Math.Sin(angle);
            graphics.DrawEllipse(Pens.Black, new RectangleF(
                PointF.Add(corner, new SizeF((float)x + size / 30f,
                                             (float)y + size / 30f)),
                new SizeF((float)dotSize, (float)dotSize)));
            angle += angleStep;
        }
        //Cross in the middle
        graphics.DrawLine(Pens.Black,
            PointF.Add(corner, new SizeF(size / 2f, size * 5f / 12f)),
            PointF.Add(corner, new SizeF(size / 2f, size * 7f / 12f)));
        graphics.DrawLine(Pens.Black,
            PointF.Add(corner, new SizeF(size * 5f / 12f, size / 2f)),
            PointF.Add(corner, new SizeF(size * 7f / 12f, size / 2f)));
    }
    #endregion
    #region MEASURING
    /// <summary>
    /// These measuring methods depend only on the step, so a layout can be sized before anything is
    /// drawn.
    /// </summary>
    public override float ComputeSpacingOf(Dimension dimension)
    {
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        return 1.5f * step + 1f;
    }

    public override float ComputeOffsetOf(Dimension dimension)
    {
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        return 1.5f * step;
    }

    /// <summary>
    /// The extra 1 accounts for the one-pixel gap between the end line and the wide block.
    /// </summary>
    public override float ComputeSkewOf(Dimension dimension)
    {
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        return step + step / 2f + 1f;
    }

    public override float ComputeTaperOf(Dimension dimension)
    {
        float step = ShapeScaler.PickScaleStep(dimension).GetPixels();
        return step + step / 2f;
    }
    #endregion
    #endregion
}
