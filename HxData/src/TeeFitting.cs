/// <summary>
/// Configures a tee layout on LayoutBase entirely in inches, with no check of the sketch style, so
/// the same values and extents (Minor 4.9375, Major 31.875, Extra 6.5625 in) apply under every
/// style. On each frame change, before the base handler runs, it sets ThumbPosition to 4.9 in minus
/// the bolt diameter's display value, read as inches. For example, a diameter shown as 0.75 gives
/// 4.15 in. It also sets Origin to a clone of Frame.Height, so Frame and its BoltSetItem must be
/// set by then.
/// </summary>
internal sealed class TeeFitting : LayoutBase
{
    public TeeFitting()
    {
        Mode = FlangeKind.None;
        Anchor = SortOrder.Descending;
        State = Stage.Final;
        IsExpanded = true;
        SeparatorWidth = new Measurement2(1.181f, DimensionUnit.Inch);
        ItemSpacing = new Measurement2(1.181f, DimensionUnit.Inch);
        RightMargin = new Measurement2(2f, DimensionUnit.Inch);
        LeftMargin = new Measurement2(4.9f, DimensionUnit.Inch);
        Style = Priority.Low;
        Inset = new Measurement2(0.375f, DimensionUnit.Inch);
        Direction = ChangerKind.Vertical;
        DefaultSize = new Measurement2(2f, DimensionUnit.Inch);
    }

    protected override void OnFrameChanged()
    {
        ThumbPosition = new Measurement2(4.9f - Frame.BoltSetItem.Diameter.ToDisplayValue(), DimensionUnit.Inch);
        Origin = Frame.Height.Clone();
        base.OnFrameChanged();
    }

    internal override Measurement2 MinorExtent
    {
        get
        {
            return new Measurement2(4.9375f, DimensionUnit.Inch);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            return new Measurement2(31.875f, DimensionUnit.Inch);
        }
    }

    internal override Measurement2 ExtraExtent
    {
        get
        {
            return new Measurement2(6.5625f, DimensionUnit.Inch);
        }
    }
}
