/// <summary>
/// Compact, centred frame variant without flanges that returns fixed inch dimensions; it matches
/// FrameVariantFive except for its taller 21.0625 in height.
/// </summary>
internal sealed class FrameVariantSeven : SizedFrameBase
{
    public FrameVariantSeven()
    {
        Direction = ChangerKind.Compact;
        Alignment = AlignmentMode.Center;
        Mode = FlangeKind.None;
    }

    internal override Measurement2 OverallWidth
    {
        get { return new Measurement2(4.5f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallHeight
    {
        get { return new Measurement2(21.0625f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(3.9375f, DimensionUnit.Inches); }
    }
}
