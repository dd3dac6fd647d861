/// <summary>
/// Frame template built on FrameSizeBase. Its constructor replaces alignment, bolt count, left end
/// type, the offsets, the gap and the span, and keeps the base label size, label offset, fixed
/// mount, shown label and IsSimple false. DefaultOffset and BoltOffset switch to millimeters here,
/// while the other offsets stay in sixteenths. Each read of the three panel dimensions returns a
/// new millimeter Dimension.
/// </summary>
internal sealed class FrameSizeFourTemplate : FrameSizeBase
{
    public FrameSizeFourTemplate()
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
        TopGap = new Dimension(2f, DimensionUnit.Sixteenths);
        SpanLength = new Dimension(44.5f, DimensionUnit.Sixteenths);
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(225f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(719f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(208f, DimensionUnit.Millimeters); }
    }
}
