/// <summary>
/// Abstract base that gives every frame variant derived from it a shared set of layout defaults;
/// derived constructors run after this one, so any property they assign replaces the value set
/// here.
/// </summary>
internal abstract class FrameVariantBase : LayoutBase
{
    public FrameVariantBase()
    {
        Anchor = SortOrder.Descending;
        Direction = ChangerKind.Manual;
        RightMargin = new Measurement2(2.25f, DimensionUnit.Inches);
        SeparatorWidth = new Measurement2(1f, DimensionUnit.Inches);
        State = Stage.First;
        LeftMargin = new Measurement2(3.5f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(1.31f, DimensionUnit.Inches);
        IsExpanded = true;
        DefaultSize = new Measurement2(0.92f, DimensionUnit.Inches);
        ThumbPosition = new Measurement2(1.625f, DimensionUnit.Inches);
        IsCompact = false;
    }
}
