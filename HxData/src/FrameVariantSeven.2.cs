/// <summary>
/// Support set that sets left end type, plate mode, label and side offsets, bolt offset and top
/// clearance. It leaves bolt count, alignment, label visibility, gap and layout to SupportSetBase.
/// Its offsets nearly match FrameVariantSix's (LeftOffset 5 against 4.9), and its panel is the
/// shortest of the three at 47.875 sixteenths.
/// </summary>
internal sealed class FrameVariantSeven : SupportSetBase
{
    public FrameVariantSeven()
    {
        LeftEndType = BoltMode.None;
        PlateMode = Anchor3.Center;
        LeftOffset = new Dimension(5f, DimensionUnit.Sixteenths);
        LabelSize = new Dimension(4.62f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(2f, DimensionUnit.Sixteenths);
        RightOffset = new Dimension(10.5f, DimensionUnit.Sixteenths);
        DefaultOffset = new Dimension(4.2f, DimensionUnit.Sixteenths);
        BoltOffset = new Dimension(7.5f, DimensionUnit.Sixteenths);
        TopClearance = new Dimension(6f, DimensionUnit.Sixteenths);
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(14.1875f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(47.875f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(13.5f, DimensionUnit.Sixteenths); }
    }
}
