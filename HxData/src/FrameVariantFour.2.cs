/// <summary>
/// Support set with fixed constructor values: one bolt, a centered plate, arrows at both ends, a
/// shown label, automatic layout off, and offsets, clearance and gap in sixteenths. Alignment is
/// set only in the constructor, so it does not follow the owner frame's reversal. Width and depth
/// match FrameVariantSix and FrameVariantSeven, and only the 79.9375 height differs.
/// </summary>
internal sealed class FrameVariantFour : SupportSetBase
{
    public FrameVariantFour()
    {
        FrameType = BoltCount.Single;
        PlateMode = Anchor3.Center;
        Alignment = ArrowKind.Both;
        LeftOffset = new Dimension(4.9f, DimensionUnit.Sixteenths);
        LabelSize = new Dimension(4.62f, DimensionUnit.Sixteenths);
        ShowLabel = true;
        RightOffset = new Dimension(10.5f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(2f, DimensionUnit.Sixteenths);
        IsAutoLayout = false;
        DefaultOffset = new Dimension(4.2f, DimensionUnit.Sixteenths);
        BoltOffset = new Dimension(7.44f, DimensionUnit.Sixteenths);
        TopClearance = new Dimension(6f, DimensionUnit.Sixteenths);
        TopGap = new Dimension(2.16f, DimensionUnit.Sixteenths);
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(14.1875f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(79.9375f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(13.5f, DimensionUnit.Sixteenths); }
    }
}
