/*
 * Abstract base that declares four measure operations, in two overloads each, and a paint
 * operation over Measurement2 values. It also holds a shared helper that maps a size to a scale
 * factor in inches.
 */
using System.Drawing;

public abstract class SpanCalculator
{
    public abstract float MeasureFirst(Measurement2 first, Measurement2 second, Point origin, Graphics g);
    public abstract float MeasureSecond(Measurement2 first, Measurement2 second, Point origin, Graphics g);
    public abstract float MeasureThird(Measurement2 first, Measurement2 second, Point origin, Graphics g);
    public abstract float MeasureFourth(Measurement2 first, Measurement2 second, Point origin, Graphics g);
    public abstract float MeasureFirst(Measurement2 value);
    public abstract float MeasureSecond(Measurement2 value);
    public abstract float MeasureThird(Measurement2 value);
    public abstract float MeasureFourth(Measurement2 value);
    public abstract void PaintFirst(Measurement2 value, Point origin, Graphics g);

    protected SpanCalculator()
    {
    }

    /// <summary>
    /// Each threshold includes its upper bound: a display value of 2 gives 0.75 in, 8 gives 1, 10
    /// gives 1.4375, and anything above 16 gives 1.875.
    /// </summary>
    public static Measurement2 GetScaleFactor(Measurement2 size)
    {
        float factor = 0f;

        if (size.ToDisplayValue() <= 2f)
        {
            factor = 0.75f;
        }
        else if (size.ToDisplayValue() <= 8f)
        {
            factor = 1f;
        }
        else if (size.ToDisplayValue() <= 16f)
        {
            factor = 1.4375f;
        }
        else
        {
            factor = 1.875f;
        }

        return new Measurement2(factor, DimensionUnit.Inch);
    }
}
