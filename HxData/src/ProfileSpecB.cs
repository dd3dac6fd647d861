/*
 * Configures a layout profile whose constructor picks one of three value sets: an inch set for the
 * Imperial sketch style, or one of two millimetre sets chosen by BoltFrameDrawer.ShowDetails. Both
 * millimetre sets are followed by millimetre values they share. On a frame change it copies
 * Frame.Height into Origin under the Imperial style, then defers to ProfileSpecBase. Its extent
 * properties return fixed sizes for each style.
 */
using System;

internal class ProfileSpecB : ProfileSpecBase
{
    public ProfileSpecB()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            HeaderKind = ArrangementMode.Double;
            FooterKind = ArrangementMode.Double;
            // The inch set overrides every base default measurement except ItemSpacing, which
            // stays at 2 inches.
            BorderWidth = new Measurement2(3.6272f, DimensionUnit.Inch);
            LeftMargin = new Measurement2(8.359f, DimensionUnit.Inch);
            RightMargin = new Measurement2(-0.877f, DimensionUnit.Inch);
            SeparatorWidth = new Measurement2(8f, DimensionUnit.Inch);
            SeparatorHeight = new Measurement2(4f, DimensionUnit.Inch);
            Inset = new Measurement2(3f, DimensionUnit.Inch);
            Offset = new Measurement2(10f, DimensionUnit.Inch);
            LabelScale = new Glyph(1f, DimensionUnit.Inch);
            // Direction starts as Metric even in the inch set, and the ProfileSpecBase frame
            // handler turns it to Imperial when Frame.DrawBackPost is true under this style.
            Direction = ChangerKind.Metric;
            Alignment = AlignmentMode.Far;
            Anchor = SortOrder.Ascending;
            BodyWidth = new Measurement2(3.75f, DimensionUnit.Inch);
            DefaultSize = new Measurement2(7.5669f, DimensionUnit.Inch);
            ThumbPosition = new Measurement2(7.5669f, DimensionUnit.Inch);
        }
        else
        {
            // ShowDetails is read once here, so changing it later does not swap between the two
            // millimetre sets, although the base frame handler reads it again on every frame
            // change.
            if (BoltFrameDrawer.ShowDetails)
            {
                HeaderKind = ArrangementMode.Double;
                FooterKind = ArrangementMode.Single;
                ContentHeight = new Measurement2(10f, DimensionUnit.Millimeter);
                IsVisible = false;
                Alignment = AlignmentMode.Far;
                DefaultSize = new Measurement2(192f, DimensionUnit.Millimeter);
                ThumbPosition = new Measurement2(172f, DimensionUnit.Millimeter);
                SeparatorWidth = new Measurement2(200f, DimensionUnit.Millimeter);
                SeparatorHeight = new Measurement2(100f, DimensionUnit.Millimeter);
                Style = Priority.High;
                Inset = new Measurement2(80f, DimensionUnit.Millimeter);
                Offset = new Measurement2(220f, DimensionUnit.Millimeter);
                Origin = new Measurement2(1615f, DimensionUnit.Millimeter);
                BorderWidth = new Measurement2(74f, DimensionUnit.Millimeter);
                BodyWidth = new Measurement2(120f, DimensionUnit.Millimeter);
            }
            else
            {
                // Without details, ContentWidth is set instead of ContentHeight and RightMargin
                // becomes 5 mm, while the details set leaves RightMargin at the base 0.25 inch.
                HeaderKind = ArrangementMode.Single;
                FooterKind = ArrangementMode.Single;
                ContentWidth = new Measurement2(125f, DimensionUnit.Millimeter);
                IsVisible = false;
                Alignment = AlignmentMode.Far;
                DefaultSize = new Measurement2(172.5f, DimensionUnit.Millimeter);
                ThumbPosition = new Measurement2(191.5f, DimensionUnit.Millimeter);
                RightMargin = new Measurement2(5f, DimensionUnit.Millimeter);
                SeparatorWidth = new Measurement2(200f, DimensionUnit.Millimeter);
                SeparatorHeight = new Measurement2(60f, DimensionUnit.Millimeter);
                Style = Priority.Low;
                Inset = new Measurement2(80f, DimensionUnit.Millimeter);
                Offset = new Measurement2(220f, DimensionUnit.Millimeter);
                Origin = new Measurement2(1610f, DimensionUnit.Millimeter);
                BorderWidth = new Measurement2(70f, DimensionUnit.Millimeter);
                BodyWidth = new Measurement2(120f, DimensionUnit.Millimeter);
            }
            // These assignments follow both ShowDetails branches, so they apply to every
            // non-Imperial instance; LeftMargin and ItemSpacing replace base inch defaults that
            // neither branch touches.
            Direction = ChangerKind.Metric;
            LeftMargin = new Measurement2(235f, DimensionUnit.Millimeter);
            ItemSpacing = new Measurement2(90f, DimensionUnit.Millimeter);
            IsCompact = true;
            Layout = ExportFormat.Standard;
            Mode = FlangeKind.WeldNeck;
            LabelScale = new Glyph(20f, DimensionUnit.Millimeter);
            LabelOffset = new Measurement2(68f, DimensionUnit.Millimeter);
            Radius = new Measurement2(12f, DimensionUnit.Millimeter);
        }
    }

    protected override void OnFrameChanged()
    {
        // The Imperial constructor sets no Origin, so under that style its value comes from the
        // frame each time, while other styles keep the constructor's 1615 or 1610 mm Origin.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            Origin = Frame.Height;
        }
        base.OnFrameChanged();
    }

    /// <summary>
    /// As in the constructor, any style other than Imperial takes the millimetre value.
    /// </summary>
    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(16.5625f, DimensionUnit.Inch);
            }
            return new Measurement2(420f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(35.8125f, DimensionUnit.Inch);
            }
            return new Measurement2(910f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(13.9375f, DimensionUnit.Inch);
            }
            return new Measurement2(350f, DimensionUnit.Millimeter);
        }
    }
}
