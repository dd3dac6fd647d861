/// <summary>
/// Configures an elbow layout on top of FittingBase, whose constructor has already run and set inch
/// defaults before this one. Under Imperial the constructor writes a set of inch values and returns
/// early, leaving RightMargin at the base 0.25 in. Any other style takes the metric path, which
/// replaces every value the base constructor set with millimetre or enum values, turns IsVisible
/// off and IsCompact on, and sets Direction to Rotated. FittingBase.OnFrameChanged can still change
/// Direction later when the frame draws a back post. The extents are fixed per style and do not
/// read the frame: Minor is 27.0625 in or 387 mm, Major is 99.4375 in or 1607 mm, and Extra is
/// 19.685 in or 325 mm. The inch figure applies only to Imperial and the millimetre figure to every
/// other style.
/// </summary>
internal sealed class ElbowFitting : FittingBase
{
    public ElbowFitting()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            Direction = ChangerKind.Vertical;
            Alignment = AlignmentMode.End;
            Mode = FlangeKind.Threaded;
            HeaderKind = ArrangementMode.Detailed;
            Anchor = SortOrder.None;
            Style = Priority.Normal;
            SeparatorWidth = new Measurement2(5f, DimensionUnit.Inch);
            SeparatorHeight = new Measurement2(2f, DimensionUnit.Inch);
            ItemSpacing = new Measurement2(2f, DimensionUnit.Inch);
            LeftMargin = new Measurement2(7.5899f, DimensionUnit.Inch);
            Offset = new Measurement2(6f, DimensionUnit.Inch);
            Inset = new Measurement2(2f, DimensionUnit.Inch);
            BorderWidth = new Measurement2(3.125f, DimensionUnit.Inch);
            BodyWidth = new Measurement2(2.2874f, DimensionUnit.Inch);
            LabelOffset = new Measurement2(1.25f, DimensionUnit.Inch);
            Radius = new Measurement2(0.25f, DimensionUnit.Inch);
            return;
        }

        Mode = FlangeKind.SlipOn;
        HeaderKind = ArrangementMode.Detailed;
        FooterKind = ArrangementMode.Simple;
        ContentHeight = new Measurement2(80f, DimensionUnit.Millimeter);
        Axis = Orientation2.Horizontal;
        Alignment = AlignmentMode.Center;
        IsVisible = false;
        DefaultSize = new Measurement2(58f, DimensionUnit.Millimeter);
        ThumbPosition = new Measurement2(74f, DimensionUnit.Millimeter);
        Style = Priority.Normal;
        Inset = new Measurement2(42f, DimensionUnit.Millimeter);
        Offset = new Measurement2(65f, DimensionUnit.Millimeter);
        Anchor = SortOrder.None;
        SeparatorWidth = new Measurement2(50f, DimensionUnit.Millimeter);
        SeparatorHeight = new Measurement2(40f, DimensionUnit.Millimeter);
        RightMargin = new Measurement2(15.5f, DimensionUnit.Millimeter);
        ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeter);
        LeftMargin = new Measurement2(98.5f, DimensionUnit.Millimeter);
        Direction = ChangerKind.Rotated;
        IsCompact = true;
        BodyWidth = new Measurement2(26f, DimensionUnit.Millimeter);
    }

    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(27.0625f, DimensionUnit.Inch);
            }
            return new Measurement2(387f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(99.4375f, DimensionUnit.Inch);
            }
            return new Measurement2(1607f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(19.685f, DimensionUnit.Inch);
            }
            return new Measurement2(325f, DimensionUnit.Millimeter);
        }
    }
}
