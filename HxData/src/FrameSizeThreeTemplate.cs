/// <summary>
/// Frame template built on FrameSizeBase. It sets one bolt, no left end type, millimeter default
/// and bolt offsets and sixteenth-unit side offsets, and keeps the base label size, label offset
/// and fixed mount. FrameSizeFourTemplate shares these core settings, but this template also sets
/// TopClearance, uses a TopGap of 1 rather than 2 sixteenths, and uses a span of 35.7 rather than
/// 44.5. The panel is fixed at 126 by 695 by 130 millimeters.
/// </summary>
internal sealed class FrameSizeThreeTemplate : FrameSizeBase
{
    public FrameSizeThreeTemplate()
    {
        Alignment = ArrowKind.Both;
        FrameStyle = AlignKind.Right;
        PlateMode = Anchor3.Bottom;
        LeftEndType = BoltMode.None;
        FrameType = BoltCount.Single;
        Direction = Emphasis.Bold;
        DefaultOffset = new Dimension(100f, DimensionUnit.Millimeters);
        BoltOffset = new Dimension(150f, DimensionUnit.Millimeters);
        LeftOffset = new Dimension(2f, DimensionUnit.Sixteenths);
        RightOffset = new Dimension(6f, DimensionUnit.Sixteenths);
        TopClearance = new Dimension(2f, DimensionUnit.Sixteenths);
        TopGap = new Dimension(1f, DimensionUnit.Sixteenths);
        SpanLength = new Dimension(35.7f, DimensionUnit.Sixteenths);
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(126f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(695f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(130f, DimensionUnit.Millimeters); }
    }
}
