/*
 * Configures a valve frame whose anchor, stage, expansion and header are the same for every style,
 * with inch or millimetre spacing chosen at construction. Under Imperial the margins, default size
 * and thumb position are left to OnFrameChanged, which picks them from the frame's pressure class
 * before calling the base handler. Metric frames fix these values in the constructor, and
 * OnFrameChanged leaves them alone. ExtraExtent is the only extent that depends on the pressure
 * class.
 */
using HxData.Model;

internal sealed class ValveFitting : FrameBase
{
    public ValveFitting()
    {
        Anchor = SortOrder.Descending;
        State = Stage.Final;
        IsExpanded = true;
        HeaderKind = ArrangementMode.Detailed;
        // The Imperial branch returns early without setting RightMargin, LeftMargin, DefaultSize
        // or ThumbPosition. This class gives them no value until the first frame change.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            SeparatorWidth = new Measurement2(1.25f, DimensionUnit.Inch);
            ItemSpacing = new Measurement2(1.25f, DimensionUnit.Inch);
            MarkerOffset = new Measurement2(20f, DimensionUnit.Inch);
            TickOffset = new Measurement2(3f, DimensionUnit.Inch);
            MarkerSize = new Measurement2(1.5f, DimensionUnit.Inch);
            Offset = new Measurement2(3f, DimensionUnit.Inch);
            Inset = new Measurement2(1.5f, DimensionUnit.Inch);
            IsCompact = false;
            return;
        }

        // Non-Imperial path: spacing, margins, sizes, direction and footer are all fixed here, in
        // millimetres or enum values.
        SeparatorWidth = new Measurement2(30f, DimensionUnit.Millimeter);
        ItemSpacing = new Measurement2(30f, DimensionUnit.Millimeter);
        RightMargin = new Measurement2(56f, DimensionUnit.Millimeter);
        LeftMargin = new Measurement2(126f, DimensionUnit.Millimeter);
        DefaultSize = new Measurement2(15f, DimensionUnit.Millimeter);
        ThumbPosition = new Measurement2(75f, DimensionUnit.Millimeter);
        Alignment = AlignmentMode.End;
        Direction = ChangerKind.Forward;
        FooterKind = ArrangementMode.Simple;
    }

    protected override void OnFrameChanged()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            // Class C gets the smaller set: margins of 3.25 and 6 in, size 2 in and thumb 4.25 in.
            // Every other class value takes the larger set below. Each call rewrites all four
            // values, so a change of class fully replaces them.
            if (Frame.PressureClass == PressureClassCodes.C)
            {
                RightMargin = new Measurement2(3.25f, DimensionUnit.Inch);
                LeftMargin = new Measurement2(6f, DimensionUnit.Inch);
                DefaultSize = new Measurement2(2f, DimensionUnit.Inch);
                ThumbPosition = new Measurement2(4.25f, DimensionUnit.Inch);
            }
            else
            {
                RightMargin = new Measurement2(4.75f, DimensionUnit.Inch);
                LeftMargin = new Measurement2(7.8f, DimensionUnit.Inch);
                DefaultSize = new Measurement2(2.5f, DimensionUnit.Inch);
                ThumbPosition = new Measurement2(5.3f, DimensionUnit.Inch);
            }
        }
        base.OnFrameChanged();
    }

    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(5.3125f, DimensionUnit.Inch);
            }
            return new Measurement2(135f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(32.3125f, DimensionUnit.Inch);
            }
            return new Measurement2(822f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 ExtraExtent
    {
        get
        {
            // Any style other than Imperial gets 140 mm. Under Imperial, class H gives 6.5 in and
            // every other class gives 8.3125 in.
            if (SketchRenderer.SketchStyle != global::Alignment.Imperial)
            {
                return new Measurement2(140f, DimensionUnit.Millimeter);
            }
            if (Frame.PressureClass == PressureClassCodes.H)
            {
                return new Measurement2(6.5f, DimensionUnit.Inch);
            }
            return new Measurement2(8.3125f, DimensionUnit.Inch);
        }
    }
}
