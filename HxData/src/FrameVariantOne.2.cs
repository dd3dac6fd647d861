/// <summary>
/// Small support set that sets only start-side arrows, a centered style and no plate anchoring,
/// leaving every other setting to SupportSetBase. Its fixed sixteenth-unit panel matches
/// FrameVariantThree in width and depth.
/// </summary>
internal sealed class FrameVariantOne : SupportSetBase
{
    public FrameVariantOne()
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
        get { return new Dimension(15.375f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(3.9375f, DimensionUnit.Sixteenths); }
    }
}
