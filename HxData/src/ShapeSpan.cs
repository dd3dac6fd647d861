using System.Drawing;

/// <summary>
/// A flange symbol of the <see cref="Measurement2"/> sketches drawn by its twin among the
/// <see cref="Dimension"/> symbols: the sizes are handed on in inches, at the
/// <see cref="Measurement2"/> scale. First, second, third and fourth are the twin's spacing,
/// offset, skew and taper, and PaintFirst is its RenderAt.
/// </summary>
public abstract class ShapeSpan : SpanCalculator
{
    private readonly ShapeScaler shape;

    protected ShapeSpan(ShapeScaler shape)
    {
        this.shape = shape;
    }

    private static Dimension Inches(Measurement2 value)
    {
        return new Dimension(value.ToDisplayValue(), DimensionUnit.Inch);
    }

    private delegate float Measure(Dimension first, Dimension second);

    /// <summary>
    /// Runs one measure or drawing of the twin at this family's scale, then puts the
    /// <see cref="Dimension"/> scale back.
    /// </summary>
    private static float AtScale(Measurement2 first, Measurement2 second, Measure measure)
    {
        float scale = Dimension.PixelsPerInch;
        Dimension.PixelsPerInch = Measurement2.UnitScale;
        try
        {
            return measure(Inches(first), second == null ? null : Inches(second));
        }
        finally
        {
            Dimension.PixelsPerInch = scale;
        }
    }

    public override float MeasureFirst(Measurement2 first, Measurement2 second, Point origin, Graphics g)
    {
        return AtScale(first, second, (a, b) => shape.ComputeSpacing(a, b, origin, g));
    }

    public override float MeasureSecond(Measurement2 first, Measurement2 second, Point origin, Graphics g)
    {
        return AtScale(first, second, (a, b) => shape.ComputeOffset(a, b, origin, g));
    }

    public override float MeasureThird(Measurement2 first, Measurement2 second, Point origin, Graphics g)
    {
        return AtScale(first, second, (a, b) => shape.ComputeSkew(a, b, origin, g));
    }

    public override float MeasureFourth(Measurement2 first, Measurement2 second, Point origin, Graphics g)
    {
        return AtScale(first, second, (a, b) => shape.ComputeTaper(a, b, origin, g));
    }

    public override float MeasureFirst(Measurement2 value)
    {
        return AtScale(value, null, (a, b) => shape.ComputeSpacingOf(a));
    }

    public override float MeasureSecond(Measurement2 value)
    {
        return AtScale(value, null, (a, b) => shape.ComputeOffsetOf(a));
    }

    public override float MeasureThird(Measurement2 value)
    {
        return AtScale(value, null, (a, b) => shape.ComputeSkewOf(a));
    }

    public override float MeasureFourth(Measurement2 value)
    {
        return AtScale(value, null, (a, b) => shape.ComputeTaperOf(a));
    }

    public override void PaintFirst(Measurement2 value, Point origin, Graphics g)
    {
        AtScale(value, null, (a, b) =>
        {
            shape.RenderAt(a, origin, g);
            return 0f;
        });
    }
}

/// <summary>
/// The weld-neck flange symbol (the <see cref="NodeShapeRenderer"/> drawing).
/// </summary>
public class ComponentSymbolRenderer : ShapeSpan
{
    public ComponentSymbolRenderer()
        : base(new NodeShapeRenderer())
    {
    }
}

/// <summary>
/// The studded flange symbol (the <see cref="EmptyNodeRenderer"/> drawing).
/// </summary>
public class NullSymbolRenderer : ShapeSpan
{
    public NullSymbolRenderer()
        : base(new EmptyNodeRenderer())
    {
    }
}

/// <summary>
/// The lap-joint flange symbol (the <see cref="GlyphPainter"/> drawing).
/// </summary>
public class LapJointFlange : ShapeSpan
{
    public LapJointFlange()
        : base(new GlyphPainter())
    {
    }

    /// <summary>
    /// The length of the lap ring's stub, as <see cref="GlyphPainter.CreateScaledMetric"/> gives it.
    /// </summary>
    public static Measurement2 GetStubLength(Measurement2 nominalSize)
    {
        Dimension stub = GlyphPainter.CreateScaledMetric(new Dimension(nominalSize.ToDisplayValue(), DimensionUnit.Inch));
        return new Measurement2(stub.ToMillimeters(), DimensionUnit.Millimeter);
    }
}
