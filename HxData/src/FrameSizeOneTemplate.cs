/// <summary>
/// Frame template built on FrameSizeBase. Its constructor sets three bolts, slotted left ends, a
/// smaller label, and new label and side offsets, and keeps the base fixed mount, shown label and
/// IsSimple false. DefaultOffset and BoltOffset are in millimeters and the other offsets in
/// sixteenths. Its settings match FrameSizeTwoTemplate's, and only the panel height and depth
/// differ: 381 and 86 mm here against 656 and 85.
/// </summary>
internal sealed class FrameSizeOneTemplate : FrameSizeBase
{
    public FrameSizeOneTemplate()
    {
        Alignment = ArrowKind.Both;
        FrameStyle = AlignKind.Right;
        PlateMode = Anchor3.Bottom;
        LeftEndType = BoltMode.Slotted;
        FrameType = BoltCount.Triple;
        Direction = Emphasis.Bold;
        DefaultOffset = new Dimension(30f, DimensionUnit.Millimeters);
        BoltOffset = new Dimension(110f, DimensionUnit.Millimeters);
        LabelSize = new Dimension(0.75f, DimensionUnit.Sixteenths);
        LeftOffset = new Dimension(1f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(0.75f, DimensionUnit.Sixteenths);
        RightOffset = new Dimension(4f, DimensionUnit.Sixteenths);
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(70f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(381f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(86f, DimensionUnit.Millimeters); }
    }
}
