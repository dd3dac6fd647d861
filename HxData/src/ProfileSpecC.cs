/*
 * Configures a millimetre layout profile with fixed constructor values and fixed extents that do
 * not depend on the sketch style.
 */
using HxData.Model;

internal sealed class ProfileSpecC : ProfileSpecBase
{
    public ProfileSpecC()
    {
        // SeparatorHeight is not assigned, so it keeps the 2-inch value from the ProfileSpecBase
        // constructor beside these millimetre values.
        Anchor = SortOrder.Descending;
        RightMargin = new Measurement2(23f, DimensionUnit.Millimeter);
        SeparatorWidth = new Measurement2(13f, DimensionUnit.Millimeter);
        State = Stage.Detailed;
        LeftMargin = new Measurement2(46f, DimensionUnit.Millimeter);
        ItemSpacing = new Measurement2(13f, DimensionUnit.Millimeter);
        IsExpanded = true;
        Alignment = AlignmentMode.Center;
        Direction = ChangerKind.Vertical;
        HeaderOffset = new Measurement2(25f, DimensionUnit.Millimeter);
        FooterOffset = new Measurement2(130f, DimensionUnit.Millimeter);
        DefaultSize = new Measurement2(44f, DimensionUnit.Millimeter);
        ThumbPosition = new Measurement2(54f, DimensionUnit.Millimeter);
        IsCompact = false;
        BodyWidth = new Measurement2(0f, DimensionUnit.Millimeter);
    }

    protected override void OnFrameChanged()
    {
        // A frame with pressure class S switches Alignment from Center to Far, and this override
        // never sets it back for a later frame of another class.
        if (Frame.PressureClass == PressureClassCodes.S)
        {
            Alignment = AlignmentMode.Far;
        }
        // Runs afterwards, so the base DrawBackPost rule may still replace Direction Vertical.
        base.OnFrameChanged();
    }

    internal override Measurement2 MinorExtent
    {
        get { return new Measurement2(60f, DimensionUnit.Millimeter); }
    }

    internal override Measurement2 MajorExtent
    {
        get { return new Measurement2(640f, DimensionUnit.Millimeter); }
    }

    internal override Measurement2 ExtraExtent
    {
        get { return new Measurement2(72f, DimensionUnit.Millimeter); }
    }
}
