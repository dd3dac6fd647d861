/*
 * Configures one layout profile by assigning measurements and mode flags inherited from
 * ProfileSpecBase, choosing inch or millimetre values from the global SketchRenderer.SketchStyle.
 * The constructor sets a starting set of values after the base constructor's defaults have run.
 * OnFrameChanged then patches a few values for the current Frame's pressure class before handing
 * on to the base override. The three extent properties return fixed sizes for each style.
 */
using System;
using HxData.Model;

internal sealed class ProfileSpecA : ProfileSpecBase
{
    public ProfileSpecA()
    {
        // Only four properties are set here, so RightMargin, LeftMargin, SeparatorWidth,
        // SeparatorHeight and ItemSpacing keep the inch defaults from the ProfileSpecBase
        // constructor.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            HeaderKind = ArrangementMode.None;
            FooterKind = ArrangementMode.Double;
            IsExpanded = true;
            BorderWidth = new Measurement2(5f, DimensionUnit.Inch);
        }
        else
        {
            // Any style other than Imperial lands here, and every base inch measurement is
            // replaced by a millimetre value.
            HeaderKind = ArrangementMode.Single;
            FooterKind = ArrangementMode.Single;
            ContentWidth = new Measurement2(55f, DimensionUnit.Millimeter);
            Axis = Orientation2.Horizontal;
            Alignment = AlignmentMode.Far;
            DefaultSize = new Measurement2(116.5f, DimensionUnit.Millimeter);
            ThumbPosition = new Measurement2(191.5f, DimensionUnit.Millimeter);
            RightMargin = new Measurement2(0f, DimensionUnit.Millimeter);
            SeparatorWidth = new Measurement2(120f, DimensionUnit.Millimeter);
            SeparatorHeight = new Measurement2(40f, DimensionUnit.Millimeter);
            LeftMargin = new Measurement2(210f, DimensionUnit.Millimeter);
            ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeter);
            IsCompact = true;
            Layout = ExportFormat.Standard;
            Mode = FlangeKind.WeldNeck;
            Style = Priority.Normal;
            Inset = new Measurement2(45f, DimensionUnit.Millimeter);
            Offset = new Measurement2(80f, DimensionUnit.Millimeter);
            BorderWidth = new Measurement2(44.5f, DimensionUnit.Millimeter);
            BodyWidth = new Measurement2(110f, DimensionUnit.Millimeter);
            IsVisible = false;
        }
    }

    protected override void OnFrameChanged()
    {
        // Unlike the constructor, this tests for Metric explicitly, and classes other than S and P
        // change nothing. This override does not put values back when a later frame has another
        // class, so a switch from S to P leaves HeaderKind at Double.
        if (SketchRenderer.SketchStyle == global::Alignment.Metric)
        {
            if (Frame.PressureClass == PressureClassCodes.S)
            {
                HeaderKind = ArrangementMode.Double;
                Mode = FlangeKind.Blind;
                DefaultSize = new Measurement2(79f, DimensionUnit.Millimeter);
                ThumbPosition = new Measurement2(173f, DimensionUnit.Millimeter);
                ItemSpacing = new Measurement2(85f, DimensionUnit.Millimeter);
            }
            else if (Frame.PressureClass == PressureClassCodes.P)
            {
                Mode = FlangeKind.Blind;
                DefaultSize = new Measurement2(90.5f, DimensionUnit.Millimeter);
                ThumbPosition = new Measurement2(184.5f, DimensionUnit.Millimeter);
                ItemSpacing = new Measurement2(85f, DimensionUnit.Millimeter);
            }
        }
        // Called last so the ProfileSpecBase rule on DrawBackPost can still overwrite Direction
        // after the class-specific values are in place.
        base.OnFrameChanged();
    }

    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(11.8125f, DimensionUnit.Inch);
            }
            return new Measurement2(300f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(45f, DimensionUnit.Inch);
            }
            return new Measurement2(1143f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(11.375f, DimensionUnit.Inch);
            }
            return new Measurement2(300f, DimensionUnit.Millimeter);
        }
    }
}
