/// <summary>
/// Staggered-header, welded frame variant built on FrameVariantBase. It repeats FrameVariantOne's
/// constructor exactly and differs only in MajorExtent (656 against 381 mm) and ExtraExtent (85
/// against 86 mm).
/// </summary>
internal sealed class FrameVariantTwo : FrameVariantBase
{
    public FrameVariantTwo()
    {
        Direction = ChangerKind.Standard;
        Alignment = AlignmentMode.Far;
        Mode = FlangeKind.Welded;
        HeaderKind = ArrangementMode.Staggered;
        Anchor = SortOrder.Descending;
        Style = Priority.High;
        // These two sizes are in millimetres while the spacing and margins below are in inches.
        DefaultSize = new Measurement2(30f, DimensionUnit.Millimeters);
        ThumbPosition = new Measurement2(110f, DimensionUnit.Millimeters);
        SeparatorWidth = new Measurement2(0.75f, DimensionUnit.Inches);
        RightMargin = new Measurement2(1f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(0.75f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(4f, DimensionUnit.Inches);
    }

    internal override Measurement2 MinorExtent
    {
        get { return new Measurement2(70f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 MajorExtent
    {
        get { return new Measurement2(656f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 ExtraExtent
    {
        get { return new Measurement2(85f, DimensionUnit.Millimeters); }
    }
}
