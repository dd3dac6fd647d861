/// <summary>
/// Support set that sets one bolt, a centered plate, a shown label, no left end type, automatic
/// layout off, and fixed sixteenth-unit offsets, clearance and gap, leaving alignment to
/// SupportSetBase. It differs from FrameVariantFour in alignment, left end type, a 4.635 label size
/// and a 7.5 bolt offset. Width and depth are shared with FrameVariantFour and FrameVariantSeven,
/// and the height is 59.8125 sixteenths.
/// </summary>
internal sealed class FrameVariantSix : SupportSetBase
{
    public FrameVariantSix()
    {
        PlateMode = Anchor3.Center;
        FrameType = BoltCount.Single;
        LeftOffset = new Dimension(4.9f, DimensionUnit.Sixteenths);
        LabelSize = new Dimension(4.635f, DimensionUnit.Sixteenths);
        RightOffset = new Dimension(10.5f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(2f, DimensionUnit.Sixteenths);
        ShowLabel = true;
        IsAutoLayout = false;
        DefaultOffset = new Dimension(4.2f, DimensionUnit.Sixteenths);
        BoltOffset = new Dimension(7.5f, DimensionUnit.Sixteenths);
        TopClearance = new Dimension(6f, DimensionUnit.Sixteenths);
        TopGap = new Dimension(2.16f, DimensionUnit.Sixteenths);
        LeftEndType = BoltMode.None;
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(14.1875f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(59.8125f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(13.5f, DimensionUnit.Sixteenths); }
    }
}
