/// <summary>
/// Frame variant built on FrameVariantBase with a staggered header, welded flanges and extents in
/// millimetres. It is the same as FrameVariantTwo except for MajorExtent (381 against 656 mm) and
/// ExtraExtent (86 against 85 mm).
/// </summary>
internal sealed class FrameVariantOne : FrameVariantBase
{
    public FrameVariantOne()
    {
        Direction = ChangerKind.Standard;
        Alignment = AlignmentMode.Far;
        Mode = FlangeKind.Welded;
        HeaderKind = ArrangementMode.Staggered;
        Anchor = SortOrder.Descending;
        Style = Priority.High;
        // Millimetre sizes sit alongside the inch margins below, so this variant mixes units.
        DefaultSize = new Measurement2(30f, DimensionUnit.Millimeters);
        ThumbPosition = new Measurement2(110f, DimensionUnit.Millimeters);
        SeparatorWidth = new Measurement2(0.75f, DimensionUnit.Inches);
        RightMargin = new Measurement2(1f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(0.75f, DimensionUnit.Inches);
        // State, IsExpanded and IsCompact are not set, so Stage.First, true and false come from
        // the base.
        LeftMargin = new Measurement2(4f, DimensionUnit.Inches);
    }

    internal override Measurement2 MinorExtent
    {
        get { return new Measurement2(70f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 MajorExtent
    {
        get { return new Measurement2(381f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 ExtraExtent
    {
        get { return new Measurement2(86f, DimensionUnit.Millimeters); }
    }
}
