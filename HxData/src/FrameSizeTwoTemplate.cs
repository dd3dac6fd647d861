/// <summary>
/// Frame template built on FrameSizeBase, with the same constructor settings as
/// FrameSizeOneTemplate. These are three bolts, slotted left ends, millimeter default and bolt
/// offsets, and sixteenth-unit label and side offsets. The base fixed mount, shown label and
/// IsSimple false carry through unchanged. Panel width matches FrameSizeOneTemplate at 70 mm, with
/// a height of 656 mm and a depth of 85 mm, each returned as a new Dimension on every read.
/// </summary>
internal sealed class FrameSizeTwoTemplate : FrameSizeBase
{
    public FrameSizeTwoTemplate()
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
        get { return new Dimension(656f, DimensionUnit.Millimeters); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(85f, DimensionUnit.Millimeters); }
    }
}
