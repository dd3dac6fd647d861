/// <summary>
/// Frame variant with an inline header and bolted flanges whose constructor overrides a subset of
/// the layout values. Properties it leaves alone, such as Anchor, Direction, Inset and IsVisible,
/// keep what the base class gives them.
/// </summary>
internal sealed class FrameVariantEleven : SizedFrameBase
{
    public FrameVariantEleven()
    {
        HeaderKind = ArrangementMode.Inline;
        Mode = FlangeKind.Bolted;
        RightMargin = new Measurement2(5f, DimensionUnit.Inches);
        SeparatorWidth = new Measurement2(4.62f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(2f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(10.5f, DimensionUnit.Inches);
        DefaultSize = new Measurement2(4.2f, DimensionUnit.Inches);
        ThumbPosition = new Measurement2(7.5f, DimensionUnit.Inches);
        Offset = new Measurement2(6f, DimensionUnit.Inches);
    }

    internal override Measurement2 OverallWidth
    {
        get { return new Measurement2(14.1875f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallHeight
    {
        // This is the shortest of the three variants that share the 14.1875 by 13.5 inch
        // footprint.
        get { return new Measurement2(47.875f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(13.5f, DimensionUnit.Inches); }
    }
}
