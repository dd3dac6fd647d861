/*
 * Configures a millimetre layout profile entirely in its constructor, with fixed extents and no
 * frame handler of its own, so frame changes go straight to the ProfileSpecBase handler.
 */
using System;

internal sealed class ProfileSpecD : ProfileSpecBase
{
    public ProfileSpecD()
    {
        Alignment = AlignmentMode.Center;
        FooterKind = ArrangementMode.Single;
        Anchor = SortOrder.Descending;
        // SeparatorHeight is not assigned, so it stays at the base 2-inch default.
        SeparatorWidth = new Measurement2(20f, DimensionUnit.Millimeter);
        RightMargin = new Measurement2(39f, DimensionUnit.Millimeter);
        State = Stage.Detailed;
        LeftMargin = new Measurement2(69f, DimensionUnit.Millimeter);
        ItemSpacing = new Measurement2(20f, DimensionUnit.Millimeter);
        IsExpanded = true;
        DefaultSize = new Measurement2(41f, DimensionUnit.Millimeter);
        ThumbPosition = new Measurement2(67f, DimensionUnit.Millimeter);
        Gap = new AnchoredPoint(AnchorKind.Start, 166f, DimensionUnit.Millimeter);
        // Horizontal holds only until a frame with DrawBackPost is applied, when the inherited
        // handler sets Imperial or, without ShowDetails, Metric.
        Direction = ChangerKind.Horizontal;
        ContentWidth = new Measurement2(42.5f, DimensionUnit.Millimeter);
        BodyWidth = new Measurement2(10f, DimensionUnit.Millimeter);
    }

    internal override Measurement2 MinorExtent
    {
        get { return new Measurement2(100f, DimensionUnit.Millimeter); }
    }

    internal override Measurement2 MajorExtent
    {
        get { return new Measurement2(555f, DimensionUnit.Millimeter); }
    }

    internal override Measurement2 ExtraExtent
    {
        get { return new Measurement2(90f, DimensionUnit.Millimeter); }
    }
}
