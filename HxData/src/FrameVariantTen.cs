/// <summary>
/// Bolted, inline-header frame variant with the 14.1875 by 13.5 inch footprint shared with
/// FrameVariantEight and FrameVariantEleven. Its constructor sets layout values close to
/// FrameVariantEight, but it leaves Direction at the base value and uses a different separator
/// width.
/// </summary>
internal sealed class FrameVariantTen : SizedFrameBase
{
    public FrameVariantTen()
    {
        Mode = FlangeKind.Bolted;
        Anchor = SortOrder.None;
        RightMargin = new Measurement2(4.9f, DimensionUnit.Inches);
        // This is 4.635 in here, against 4.62 in for FrameVariantEight and FrameVariantEleven.
        SeparatorWidth = new Measurement2(4.635f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(10.5f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(2f, DimensionUnit.Inches);
        IsExpanded = true;
        IsVisible = false;
        DefaultSize = new Measurement2(4.2f, DimensionUnit.Inches);
        ThumbPosition = new Measurement2(7.5f, DimensionUnit.Inches);
        Offset = new Measurement2(6f, DimensionUnit.Inches);
        Inset = new Measurement2(2.16f, DimensionUnit.Inches);
        HeaderKind = ArrangementMode.Inline;
    }

    internal override Measurement2 OverallWidth
    {
        get { return new Measurement2(14.1875f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallHeight
    {
        // The height is between FrameVariantEleven (47.875) and FrameVariantEight (79.9375).
        get { return new Measurement2(59.8125f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(13.5f, DimensionUnit.Inches); }
    }
}
