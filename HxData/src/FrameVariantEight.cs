/// <summary>
/// Describes one fixed frame variant. The constructor replaces the inherited layout settings with
/// its own values, and the three overall-size properties return constant inch values that do not
/// depend on those settings.
/// </summary>
internal sealed class FrameVariantEight : SizedFrameBase
{
    public FrameVariantEight()
    {
        Anchor = SortOrder.None;
        Mode = FlangeKind.Bolted;
        Direction = ChangerKind.Standard;
        RightMargin = new Measurement2(4.9f, DimensionUnit.Inches);
        SeparatorWidth = new Measurement2(4.62f, DimensionUnit.Inches);
        IsExpanded = true;
        LeftMargin = new Measurement2(10.5f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(2f, DimensionUnit.Inches);
        IsVisible = false;
        DefaultSize = new Measurement2(4.2f, DimensionUnit.Inches);
        ThumbPosition = new Measurement2(7.44f, DimensionUnit.Inches);
        Offset = new Measurement2(6f, DimensionUnit.Inches);
        Inset = new Measurement2(2.16f, DimensionUnit.Inches);
    }

    /// <summary>
    /// A new Measurement2 is built on each read; width and depth are the same as in FrameVariantTen
    /// and FrameVariantEleven, so only the height tells these three apart.
    /// </summary>
    internal override Measurement2 OverallWidth
    {
        get { return new Measurement2(14.1875f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallHeight
    {
        get { return new Measurement2(79.9375f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(13.5f, DimensionUnit.Inches); }
    }
}
