/// <summary>
/// Frame variant built on FrameVariantBase that sets its own layout values and reports fixed
/// extents in millimetres. SeparatorWidth, ItemSpacing, IsExpanded, State and IsCompact are not set
/// here, so they keep the base values of 1 in, 1.31 in, true, Stage.First and false.
/// </summary>
internal sealed class FrameVariantFour : FrameVariantBase
{
    public FrameVariantFour()
    {
        Direction = ChangerKind.Standard;
        Alignment = AlignmentMode.Far;
        Mode = FlangeKind.Welded;
        HeaderKind = ArrangementMode.Inline;
        Anchor = SortOrder.None;
        Style = Priority.High;
        // These two sizes are in millimetres while the margins below are in inches, so the values
        // carry mixed units.
        DefaultSize = new Measurement2(100f, DimensionUnit.Millimeters);
        ThumbPosition = new Measurement2(150f, DimensionUnit.Millimeters);
        RightMargin = new Measurement2(2f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(6f, DimensionUnit.Inches);
        // Unlike FrameVariantThree, this sets Inset rather than Offset, and its Origin is 44.5 in
        // instead of 35.7 in.
        Inset = new Measurement2(2f, DimensionUnit.Inches);
        Origin = new Measurement2(44.5f, DimensionUnit.Inches);
    }

    internal override Measurement2 MinorExtent
    {
        get { return new Measurement2(225f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 MajorExtent
    {
        get { return new Measurement2(719f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 ExtraExtent
    {
        get { return new Measurement2(208f, DimensionUnit.Millimeters); }
    }
}
