/*
 * Abstract base whose subclasses compute spacing, offset, skew and taper from dimensions, and
 * render at an origin; the only shared code is a static step picker.
 */
using System.Drawing;

public abstract class ShapeScaler
{
    public abstract float ComputeSpacing(Dimension unitBase, Dimension senseBase, Point origin, Graphics graphics);
    public abstract float ComputeOffset(Dimension unitBase, Dimension senseBase, Point origin, Graphics graphics);
    public abstract float ComputeSkew(Dimension unitBase, Dimension senseBase, Point origin, Graphics graphics);
    public abstract float ComputeTaper(Dimension unitBase, Dimension senseBase, Point origin, Graphics graphics);
    public abstract float ComputeSpacingOf(Dimension spec);
    public abstract float ComputeOffsetOf(Dimension spec);
    public abstract float ComputeSkewOf(Dimension spec);
    public abstract float ComputeTaperOf(Dimension spec);
    public abstract void RenderAt(Dimension unitBase, Point origin, Graphics graphics);

    protected ShapeScaler()
    {
    }

    /// <summary>
    /// Compares only the raw numeric value of senseBase, whatever its unit: up to 2 gives 0.75, up
    /// to 8 gives 1, up to 16 gives 1.4375, and anything larger gives 1.875; e.g. 10 gives 1.4375
    /// inches.
    /// </summary>
    public static Dimension PickScaleStep(Dimension senseBase)
    {
        float num = 0f;

        if (senseBase.GetValue() <= 2f)
        {
            num = 0.75f;
        }
        else if (senseBase.GetValue() <= 8f)
        {
            num = 1f;
        }
        else if (senseBase.GetValue() <= 16f)
        {
            num = 1.4375f;
        }
        else
        {
            num = 1.875f;
        }

        return new Dimension(num, DimensionUnit.Inch);
    }
}
