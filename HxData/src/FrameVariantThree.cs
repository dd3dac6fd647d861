/// <summary>
/// Welded, inline-header frame variant built on FrameVariantBase with millimetre extents. It is set
/// up like FrameVariantFour, but it has Offset 2 in and Inset 1 in, a 35.7 in Origin and different
/// extents.
/// </summary>
internal sealed class FrameVariantThree : FrameVariantBase
{
    public FrameVariantThree()
    {
        Direction = ChangerKind.Standard;
        Alignment = AlignmentMode.Far;
        Mode = FlangeKind.Welded;
        HeaderKind = ArrangementMode.Inline;
        Anchor = SortOrder.None;
        Style = Priority.High;
        // Millimetre sizes are mixed with the inch margins that follow.
        DefaultSize = new Measurement2(100f, DimensionUnit.Millimeters);
        ThumbPosition = new Measurement2(150f, DimensionUnit.Millimeters);
        RightMargin = new Measurement2(2f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(6f, DimensionUnit.Inches);
        // FrameVariantFour sets Inset 2 in with no Offset.
        Offset = new Measurement2(2f, DimensionUnit.Inches);
        Inset = new Measurement2(1f, DimensionUnit.Inches);
        Origin = new Measurement2(35.7f, DimensionUnit.Inches);
    }

    internal override Measurement2 MinorExtent
    {
        get { return new Measurement2(126f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 MajorExtent
    {
        get { return new Measurement2(695f, DimensionUnit.Millimeters); }
    }

    internal override Measurement2 ExtraExtent
    {
        get { return new Measurement2(130f, DimensionUnit.Millimeters); }
    }
}
