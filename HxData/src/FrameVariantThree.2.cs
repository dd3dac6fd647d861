/// <summary>
/// Support set with the same constructor as FrameVariantOne: start-side arrows, a centered style
/// and no plate anchoring. The only difference is a taller fixed panel, 21.0625 sixteenths high
/// against 15.375.
/// </summary>
internal sealed class FrameVariantThree : SupportSetBase
{
    public FrameVariantThree()
    {
        Alignment = ArrowKind.Start;
        FrameStyle = AlignKind.Center;
        PlateMode = Anchor3.None;
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(4.5f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(21.0625f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(3.9375f, DimensionUnit.Sixteenths); }
    }
}
