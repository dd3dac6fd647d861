/*
 * Sets up a flange frame in one of three variants chosen at construction: Imperial, non-Imperial
 * with BoltFrameDrawer.ShowDetails on, and non-Imperial with it off. The constructor runs exactly
 * one branch, so the variants share no assignments. Each frame change first applies settings for
 * the variant and the frame's PressureClass, then runs the base handler, and under Imperial
 * finally copies Frame.Height into Origin. The extents depend only on whether the style is
 * Imperial.
 */
using HxData.Model;

internal sealed class FlangeFitting : FrameBase
{
    public FlangeFitting()
    {
        // Imperial variant, entirely in inches. The early return keeps both metric branches from
        // running. Origin, Axis, ContentWidth/Height, IsVisible, IsCompact and Layout are not set
        // here; Origin is instead taken from Frame.Height on each frame change.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            Direction = ChangerKind.Vertical;
            HeaderKind = ArrangementMode.Detailed;
            FooterKind = ArrangementMode.Detailed;
            SeparatorWidth = new Measurement2(8f, DimensionUnit.Inch);
            SeparatorHeight = new Measurement2(4f, DimensionUnit.Inch);
            // The negative right margin is kept as given; the metric variants also use negative
            // values, -5 mm and -10 mm.
            RightMargin = new Measurement2(-1f, DimensionUnit.Inch);
            ItemSpacing = new Measurement2(2f, DimensionUnit.Inch);
            LeftMargin = new Measurement2(7.16f, DimensionUnit.Inch);
            Style = Priority.Normal;
            Inset = new Measurement2(2.88f, DimensionUnit.Inch);
            Offset = new Measurement2(10f, DimensionUnit.Inch);
            Mode = FlangeKind.LapJoint;
            Radius = new Measurement2(0.25f, DimensionUnit.Inch);
            LabelOffset = new Measurement2(2.25f, DimensionUnit.Inch);
            Margin = new Measurement2(7.25f, DimensionUnit.Inch);
            LabelScale = new Glyph(0.75f, DimensionUnit.Inch);
            BorderWidth = new Measurement2(3.8f, DimensionUnit.Inch);
            BodyWidth = new Measurement2(3.2126f, DimensionUnit.Inch);
            Alignment = AlignmentMode.End;
            DefaultSize = new Measurement2(6.36f, DimensionUnit.Inch);
            ThumbPosition = new Measurement2(6.36f, DimensionUnit.Inch);
            return;
        }

        // Detailed metric variant. Compared with the plain variant below, it uses ContentHeight 10
        // mm instead of ContentWidth 100 mm, a Detailed header, High style, Origin 2487 mm and
        // BodyWidth 83 mm. It also sets a TitleWidth of 93 mm, which the plain variant never sets.
        if (BoltFrameDrawer.ShowDetails)
        {
            HeaderKind = ArrangementMode.Detailed;
            FooterKind = ArrangementMode.Simple;
            ContentHeight = new Measurement2(10f, DimensionUnit.Millimeter);
            Axis = Orientation2.Horizontal;
            Alignment = AlignmentMode.End;
            IsVisible = false;
            DefaultSize = new Measurement2(168.5f, DimensionUnit.Millimeter);
            ThumbPosition = new Measurement2(157.5f, DimensionUnit.Millimeter);
            RightMargin = new Measurement2(-5f, DimensionUnit.Millimeter);
            SeparatorWidth = new Measurement2(200f, DimensionUnit.Millimeter);
            SeparatorHeight = new Measurement2(60f, DimensionUnit.Millimeter);
            LeftMargin = new Measurement2(198f, DimensionUnit.Millimeter);
            ItemSpacing = new Measurement2(90f, DimensionUnit.Millimeter);
            IsCompact = true;
            Layout = ExportFormat.Default;
            Mode = FlangeKind.LapJoint;
            LabelScale = new Glyph(20f, DimensionUnit.Millimeter);
            LabelOffset = new Measurement2(68f, DimensionUnit.Millimeter);
            Radius = new Measurement2(12f, DimensionUnit.Millimeter);
            Style = Priority.High;
            Inset = new Measurement2(80f, DimensionUnit.Millimeter);
            Offset = new Measurement2(220f, DimensionUnit.Millimeter);
            Origin = new Measurement2(2487f, DimensionUnit.Millimeter);
            BorderWidth = new Measurement2(82f, DimensionUnit.Millimeter);
            BodyWidth = new Measurement2(83f, DimensionUnit.Millimeter);
            TitleWidth = new Measurement2(93f, DimensionUnit.Millimeter);
            return;
        }

        // Plain metric variant, reached by any non-Imperial style when details are off. Here
        // DefaultSize 165.5 mm and ThumbPosition 164.5 mm are 1 mm apart, against 11 mm apart in
        // the detailed variant (168.5 and 157.5).
        HeaderKind = ArrangementMode.Simple;
        FooterKind = ArrangementMode.Simple;
        ContentWidth = new Measurement2(100f, DimensionUnit.Millimeter);
        IsVisible = false;
        Axis = Orientation2.Horizontal;
        Alignment = AlignmentMode.End;
        DefaultSize = new Measurement2(165.5f, DimensionUnit.Millimeter);
        ThumbPosition = new Measurement2(164.5f, DimensionUnit.Millimeter);
        RightMargin = new Measurement2(-10f, DimensionUnit.Millimeter);
        SeparatorWidth = new Measurement2(200f, DimensionUnit.Millimeter);
        SeparatorHeight = new Measurement2(60f, DimensionUnit.Millimeter);
        LeftMargin = new Measurement2(198f, DimensionUnit.Millimeter);
        ItemSpacing = new Measurement2(90f, DimensionUnit.Millimeter);
        IsCompact = true;
        Layout = ExportFormat.Default;
        Mode = FlangeKind.LapJoint;
        LabelScale = new Glyph(20f, DimensionUnit.Millimeter);
        LabelOffset = new Measurement2(68f, DimensionUnit.Millimeter);
        Radius = new Measurement2(12f, DimensionUnit.Millimeter);
        Style = Priority.Low;
        Inset = new Measurement2(80f, DimensionUnit.Millimeter);
        Offset = new Measurement2(220f, DimensionUnit.Millimeter);
        Origin = new Measurement2(2475f, DimensionUnit.Millimeter);
        BorderWidth = new Measurement2(82f, DimensionUnit.Millimeter);
        BodyWidth = new Measurement2(90f, DimensionUnit.Millimeter);
    }

    protected override void OnFrameChanged()
    {
        // These settings are applied before base.OnFrameChanged so the base handler works with
        // them. The checks are ordered: under Imperial only class L sets anything, and for other
        // styles ShowDetails takes precedence over the pressure class, so classes S, T and P
        // matter only when details are off. This method never resets Gap or the other values, so
        // any case matching no branch keeps whatever an earlier call set.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            if (Frame.PressureClass == PressureClassCodes.L)
            {
                // Gap is measured 17.75 in from the start anchor; every other Imperial class
                // leaves Gap untouched.
                Gap = new AnchoredPoint(AnchorKind.Start, new Measurement2(17.75f, DimensionUnit.Inch));
            }
        }
        else if (BoltFrameDrawer.ShowDetails)
        {
            // Detailed metric frames get a 444 mm gap whatever the pressure class.
            Gap = new AnchoredPoint(AnchorKind.Start, 444f, DimensionUnit.Millimeter);
        }
        else if (Frame.PressureClass == PressureClassCodes.S)
        {
            // Class S sets no Gap. Instead it switches to the Extended arrangement with a minimum
            // width of 1361 mm, and raises BorderWidth from the constructor's 82 mm to 85 mm.
            Kind = ArrangementMode.Extended;
            MinimumWidth = new Measurement2(1361f, DimensionUnit.Millimeter);
            IconSize = new Measurement2(125f, DimensionUnit.Millimeter);
            BorderWidth = new Measurement2(85f, DimensionUnit.Millimeter);
        }
        else if (Frame.PressureClass == PressureClassCodes.T)
        {
            // For example, a metric frame with details off and class T gets a gap of 398 mm from
            // the start; class P below gets 430 mm.
            Gap = new AnchoredPoint(AnchorKind.Start, 398f, DimensionUnit.Millimeter);
        }
        else if (Frame.PressureClass == PressureClassCodes.P)
        {
            Gap = new AnchoredPoint(AnchorKind.Start, 430f, DimensionUnit.Millimeter);
        }

        base.OnFrameChanged();

        // Runs after the base handler, so under Imperial this call ends with Origin equal to
        // Frame.Height, whatever the base step left in it.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            Origin = Frame.Height;
        }
    }

    /// <summary>
    /// Fixed per style: 22.4375 in under Imperial, and 570 mm for every other style.
    /// </summary>
    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(22.4375f, DimensionUnit.Inch);
            }
            return new Measurement2(570f, DimensionUnit.Millimeter);
        }
    }

    /// <summary>
    /// 67.6875 in under Imperial, otherwise 1720 mm, independent of the frame.
    /// </summary>
    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(67.6875f, DimensionUnit.Inch);
            }
            return new Measurement2(1720f, DimensionUnit.Millimeter);
        }
    }

    /// <summary>
    /// 15.25 in under Imperial, otherwise 360 mm.
    /// </summary>
    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(15.25f, DimensionUnit.Inch);
            }
            return new Measurement2(360f, DimensionUnit.Millimeter);
        }
    }
}
