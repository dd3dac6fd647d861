/// <summary>
/// Abstract base that gives derived fittings inch defaults for direction, alignment, anchor,
/// margins, separators and spacing, which derived constructors may overwrite. On each frame change
/// it adjusts Direction only when the frame draws a back post: Vertical under Imperial, Rotated
/// when details are hidden, and otherwise unchanged. It then calls the base handler, so the base
/// sees the updated Direction.
/// </summary>
internal abstract class FittingBase : LayoutBase
{
    public FittingBase()
    {
        Direction = ChangerKind.Diagonal;
        Alignment = AlignmentMode.Start;
        Anchor = SortOrder.None;
        RightMargin = new Measurement2(0.25f, DimensionUnit.Inch);
        LeftMargin = new Measurement2(6.75f, DimensionUnit.Inch);
        SeparatorWidth = new Measurement2(5f, DimensionUnit.Inch);
        SeparatorHeight = new Measurement2(2f, DimensionUnit.Inch);
        ItemSpacing = new Measurement2(2f, DimensionUnit.Inch);
    }

    protected override void OnFrameChanged()
    {
        if (Frame.DrawBackPost)
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                Direction = ChangerKind.Vertical;
            }
            else if (!BoltFrameDrawer.ShowDetails)
            {
                Direction = ChangerKind.Rotated;
            }
        }
        base.OnFrameChanged();
    }
}
