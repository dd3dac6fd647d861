/// <summary>
/// Behaves as StandardFrame except for a shorter MajorExtent: 52 inches in English style, 1320 mm
/// otherwise, instead of 1800.
/// </summary>
sealed class ShortFrame : StandardFrame
{
    public ShortFrame()
    {
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                return new Measurement2(52f, DimensionUnit.Inches);
            }
            return new Measurement2(1320f, DimensionUnit.Millimeters);
        }
    }
}
