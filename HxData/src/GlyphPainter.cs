/*
 * Draws a small technical glyph with GDI+ in black outline on white fill, in pixel sizes derived
 * from Dimension values. The line width comes from a.ToPixels(), and box heights come from
 * ShapeScaler.PickScaleStep(a). The four Compute* drawing overrides each draw stacked or
 * side-by-side boxes at a point. Each then returns the matching Compute*Of value so the caller can
 * advance past the drawn shape. RenderAt draws a round marker made of concentric rings, a ring of
 * dots and a centre cross.
 */
using System;
using System.Drawing;

internal sealed class GlyphPainter : ShapeScaler
{
    public GlyphPainter()
        : base()
    {
    }


    /// <summary>
    /// Draws downward from c: a bar at c.Y spanning 0.125 to 1.875 line widths, then a box 2 line
    /// widths wide and one step tall starting one pixel lower, then a box 1.25 wide and half a step
    /// tall directly beneath it. The pixel value of b is computed but not used.
    /// </summary>
    public override float ComputeOffset(Dimension a,
        Dimension b, Point c, Graphics d)
    {
        float measurement = 0f;
        float lineWidth = a.ToPixels();

        b.ToPixels();
        measurement = ShapeScaler.PickScaleStep(a).ToPixels();

        d.DrawLine(Pens.Black,
            Point.Add(c, new Size((int)(0.125 * lineWidth), 0)),
            Point.Add(c, new Size((int)(1.875 * lineWidth), 0)));

        d.DrawRectangle(Pens.Black, new Rectangle(Point.Add(c, new Size(0, 1)),
            new Size((int)(lineWidth * 2), (int)measurement)));

        d.DrawRectangle(Pens.Black
            , new Rectangle(Point.Add(c, new Size(
            (int)(0.375 * lineWidth),
            (int)(measurement + 1f))),
            new Size((int)(lineWidth * 1.25), (int)(measurement / 2f))));

        return ComputeOffsetOf(a);
    }


    /// <summary>
    /// Draws the same three parts as ComputeOffset in reverse vertical order: the narrow half-step
    /// box on top, then the full-width box, then the bar.
    /// </summary>
    public override float ComputeSpacing(Dimension a, Dimension b,
        Point c, Graphics d)
    {
        float measurement = 0;
        float lineWidth = a.ToPixels();

        b.ToPixels();
        measurement = ShapeScaler.PickScaleStep(a).ToPixels();

        d.DrawRectangle(Pens.Black, new Rectangle(Point.Add(c, new Size(
            (int)(0.375 * lineWidth),
            0)),
            new Size((int)(lineWidth * 1.25),
            (int)(measurement / 2f))));

        c = Point.Add(c, new Size(0, (int)(measurement / 2f)));

        d.DrawRectangle(Pens.Black, new Rectangle(c, new Size((int)(lineWidth * 2),
            (int)measurement)));

        // The bar sits one pixel below the big box, at m/2 + m + 1 from the start, which is the
        // 1.5m + 1 that ComputeSpacingOf returns.
        Point p = Point.Add(c, new Size(0, (int)(measurement + 1f)));

        c = p;

        d.DrawLine(Pens.Black,
            Point.Add(c, new Size((int)(0.125 * lineWidth), 0)),
            Point.Add(c, new Size((int)(1.875 * lineWidth), 0)));

        return ComputeSpacingOf(a);
    }


    /// <summary>
    /// Places a narrow box and then a wide box, both centred vertically on c.Y, so that the wide
    /// box ends at b's pixel distance from the shifted origin. Example: with b = 100 px and step =
    /// 10 px, X moves by 85, the narrow box covers 85–90 and the wide box covers 90–100.
    /// </summary>
    public override float ComputeTaper(Dimension a,
        Dimension b, Point c, Graphics d)
    {
        float measurement;
        float lineWidth = a.ToPixels();

        measurement = b.ToPixels();
        float symbolWidth = ShapeScaler.PickScaleStep(a).ToPixels();

        c = Point.Subtract(c, new Size((int)Dimension.Scale(1.5f), 0));

        int premodifiedPointY = c.X + (int)(measurement - (symbolWidth / 2
            + symbolWidth));

        c.X = premodifiedPointY;

        Rectangle pA = new Rectangle(Point.Subtract(c, new Size(0,
            (int)((lineWidth) * 1.25 / 2))),
            new Size((int)(symbolWidth / 2f),
            (int)((lineWidth) * 1.25)));

        // Filling white before outlining blanks out whatever was already drawn under the box.
        d.FillRectangle(Brushes.White, pA);
        d.DrawRectangle(Pens.Black, pA);

        c.X += (int)(symbolWidth / 2f);

        Rectangle pB = new Rectangle(Point.Subtract(c, new Size(0, (int)lineWidth)),
                new Size((int)symbolWidth, (int)(lineWidth * 2)));

        d.FillRectangle(Brushes.White, pB);
        d.DrawRectangle(Pens.Black, pB);

        c.X += (int)symbolWidth;
        c.X += 1;

        return ComputeTaperOf(a);
    }

    /// <summary>
    /// Mirrors ComputeTaper from the other end: X moves right by Dimension.Scale(1.5f), then back
    /// by b's pixel distance, plus one pixel. The wide box comes first and the narrow box sits to
    /// its right.
    /// </summary>
    public override float ComputeSkew(Dimension a,
        Dimension b, Point c, Graphics d)
    {
        float measurement = a.ToPixels();
        float totalDistance = b.ToPixels();
        float symbolWidth = ShapeScaler.PickScaleStep(a).ToPixels();

        c = Point.Add(c, new Size((int)Dimension.Scale(1.5f), 0));
        c = Point.Add(c, new Size(0, 0));
        c.X -= (int)totalDistance;
        c.X += 1;

        Rectangle pointB = new Rectangle(Point.Subtract(c, new Size(0, (int)measurement)),
            new Size((int)symbolWidth, (int)(measurement * 2)));
        d.FillRectangle(Brushes.White, pointB);
        d.DrawRectangle(Pens.Black, pointB);

        int premodifiedPointX = c.X + (int)symbolWidth;
        c.X = premodifiedPointX;

        Rectangle pointA = new Rectangle(Point.Subtract(c,
            new Size(0, (int)(measurement * 1.25 / 2))),
            new Size((int)(symbolWidth / 2f), (int)(measurement * 1.25)));
        d.FillRectangle(Brushes.White, pointA);
        d.DrawRectangle(Pens.Black, pointA);

        return ComputeSkewOf(a);
    }

    /// <summary>
    /// Draws a marker centred on b: correctPoint is the top-left of a circle of diameter lineWidth
    /// - 1, and every other shape is offset from that corner.
    /// </summary>
    public override void RenderAt(Dimension a, Point b, Graphics c)
    {
        float lineWidth = a.ToPixels();
        PointF correctPoint = PointF.Subtract((PointF)b, new SizeF(lineWidth / 2, lineWidth / 2));

        c.FillEllipse(Brushes.White, new RectangleF(correctPoint, new SizeF(lineWidth - 1, lineWidth - 1)));
        c.DrawEllipse(Pens.Black, new RectangleF(correctPoint, new SizeF(lineWidth - 1, lineWidth - 1)));

        // Offset 1/6 plus half of 2/3 puts this ring's centre at 1/2 a line width, the same centre
        // as the outer circle; the next ring uses 1/4 + 1/4 the same way.
        c.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(correctPoint, new SizeF(lineWidth / 6,
            lineWidth / 6)), new SizeF(2*lineWidth/3, 2*lineWidth/3)));

        c.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(correctPoint, new SizeF(lineWidth / 4,
            lineWidth / 4)), new SizeF(lineWidth / 2, lineWidth / 2)));

        c.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(correctPoint, new SizeF(
            (lineWidth) * 17 / 60f, (lineWidth) * 17 / 60f)), new SizeF((lineWidth) * 13 / 29.5f,
            (lineWidth) * 13 / 29.5f)));

        float filledMeasurement = lineWidth * 5 / 12;
        int numberRotations = 8;
        // The dot ring has radius 5/12 of the line width, and originDistance is its circumference.
        double originDistance = 2 * Math.PI * filledMeasurement;
        double theta = Math.PI / numberRotations;

        double x = 0;
        double y = 0;

        double dotSize = lineWidth / 10f;

        // Circumference over dot size is 2π·(5/12)/(1/10), about 26 for any positive lineWidth, so
        // the count of 8 is kept.
        if (numberRotations > (float)(originDistance / dotSize))
        {
            numberRotations = (int)Math.Floor(originDistance / dotSize);
        }

        // With 8 dots the step is π/4, and theta starts at π/8, so the dots sit at π/8, 3π/8, …
        // and none lies on an axis.
        double distanceGap = (2 * Math.PI
            / numberRotations);
        int numberStepsMade = 0;

        while (numberStepsMade < numberRotations)
        {
            x = filledMeasurement * Math.Cos(theta) + filledMeasurement;

            // Subtracting the sine flips the y axis, because screen y grows downward.
            y = filledMeasurement - filledMeasurement * Math.Sin(theta);

            // The offset lineWidth/30 plus half the dot size (lineWidth/20) adds lineWidth/12 to
            // the radius of 5/12, which puts each dot's centre on a circle about the marker centre
            // at 1/2.
            c.DrawEllipse(Pens.Black, new RectangleF(PointF.Add(correctPoint,
                new SizeF( (float) x + lineWidth / 30, (float) y + lineWidth / 30)),
                new SizeF( (float) dotSize, (float) dotSize)));

            theta += distanceGap;


            numberStepsMade++;
        }

        // Makes the vertical stroke of the centre cross, from 5/12 to 7/12 of the line width.
        c.DrawLine(Pens.Black, PointF.Add(correctPoint, new SizeF((lineWidth) / 2f,
            ((lineWidth) * 5 / 12f))), PointF.Add(correctPoint, new
            SizeF((lineWidth) / 2f, (lineWidth) * 7 / 12f)));

        //Make horizontal line
        c.DrawLine(Pens.Black, PointF.Add(correctPoint, new SizeF((lineWidth) * 5 / 12f,
            (lineWidth) / 2f)), PointF.Add(correctPoint, new SizeF((lineWidth) * 7 / 12f,
            (lineWidth) / 2f)));
    }


    /// <summary>
    /// Picks a width in millimetres from a.Scale(): 0.1 up to 2, 0.145 above 2 up to 12, and 0.25
    /// above 12. For example, 12 gives 0.145 and 13 gives 0.25.
    /// </summary>
    public static Dimension CreateScaledMetric(Dimension a)
    {
        float measurement= 0f;

        if (a.Scale() > 2)
        {
            if (a.Scale() <= 12)
            {
                measurement = (float)(0.145);
            }
            else
            {
                measurement = (float)(0.25);
            }
        }
        else
        {
            measurement = (float)(0.1);
        }

        return new Dimension(measurement,
            DimensionUnit.Millimeter);
    }


    public override float ComputeSpacingOf(Dimension a)
    {
        float measurement = ShapeScaler.PickScaleStep(a).ToPixels();
        return 1.5f * measurement + 1f;
    }


    /// <summary>
    /// This is the height of the two boxes (step + step/2), without the one-pixel gap that
    /// ComputeOffset leaves below its bar.
    /// </summary>
    public override float ComputeOffsetOf(Dimension a)
    {
        float measurement = ShapeScaler.PickScaleStep(a).ToPixels();
        return 1.5f * measurement;
    }


    public override float ComputeSkewOf(Dimension a)
    {
        return 0f;
    }


    public override float ComputeTaperOf(Dimension a)
    {
        return 0f;
    }
}
