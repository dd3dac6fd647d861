/// <summary>
/// Frame variant that only changes direction, alignment and flange mode and returns fixed inch
/// dimensions; it matches FrameVariantSeven except for height, 15.375 against 21.0625.
/// </summary>
internal sealed class FrameVariantFive : SizedFrameBase
{
    public FrameVariantFive()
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
        get { return new Measurement2(15.375f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(3.9375f, DimensionUnit.Inches); }
    }
}
