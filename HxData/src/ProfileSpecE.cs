/*
 * Configures a layout profile with an inch set for the Imperial sketch style and a millimetre set
 * otherwise. Each time the frame changes, it reshapes the metric layout for pressure classes S and
 * P. Within that metric path, BoltFrameDrawer.ShowDetails chooses between two further layouts at
 * frame time, with P and S differing in size, thumb position and Gap. Outside the Imperial style,
 * the extent properties also read Frame.PressureClass, so their results follow the current frame.
 */
using System;
using HxData.Model;

internal sealed class ProfileSpecE : ProfileSpecBase
{
    public ProfileSpecE()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            // Direction Imperial is also what the base frame handler would set under this style
            // when DrawBackPost is true.
            Direction = ChangerKind.Imperial;
            Alignment = AlignmentMode.Far;
            Anchor = SortOrder.None;
            Mode = FlangeKind.SlipOn;
            LeftMargin = new Measurement2(7.5878f, DimensionUnit.Inch);
            SeparatorWidth = new Measurement2(5f, DimensionUnit.Inch);
            SeparatorHeight = new Measurement2(2f, DimensionUnit.Inch);
            ItemSpacing = new Measurement2(2f, DimensionUnit.Inch);
            BorderWidth = new Measurement2(4.625f, DimensionUnit.Inch);
            HeaderKind = ArrangementMode.Double;
            BodyWidth = new Measurement2(2.2874f, DimensionUnit.Inch);
            Offset = new Measurement2(6f, DimensionUnit.Inch);
            // The 1.25 inch LabelOffset lasts only until the first frame change, which replaces it
            // with Frame.Clearance.
            LabelOffset = new Measurement2(1.25f, DimensionUnit.Inch);
            Radius = new Measurement2(0.25f, DimensionUnit.Inch);
        }
        else
        {
            // Every base inch measurement is replaced here, whereas the Imperial branch leaves
            // RightMargin at the base 0.25 inch.
            Style = Priority.Normal;
            SeparatorHeight = new Measurement2(40f, DimensionUnit.Millimeter);
            RightMargin = new Measurement2(16f, DimensionUnit.Millimeter);
            LeftMargin = new Measurement2(99f, DimensionUnit.Millimeter);
            SeparatorWidth = new Measurement2(50f, DimensionUnit.Millimeter);
            ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeter);
            Inset = new Measurement2(42f, DimensionUnit.Millimeter);
            Offset = new Measurement2(65f, DimensionUnit.Millimeter);
            Axis = Orientation2.Horizontal;
            Alignment = AlignmentMode.Center;
            Direction = ChangerKind.Metric;
            IsVisible = false;
            DefaultSize = new Measurement2(58f, DimensionUnit.Millimeter);
            ThumbPosition = new Measurement2(74f, DimensionUnit.Millimeter);
            BodyWidth = new Measurement2(26f, DimensionUnit.Millimeter);
            FooterKind = ArrangementMode.Single;
            ContentHeight = new Measurement2(80f, DimensionUnit.Millimeter);
        }
        // Set after both branches, so every instance starts compact.
        IsCompact = true;
    }

    protected override void OnFrameChanged()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            LabelOffset = Frame.Clearance;
        }
        else if (SketchRenderer.SketchStyle == global::Alignment.Metric
            && (Frame.PressureClass == PressureClassCodes.S || Frame.PressureClass == PressureClassCodes.P))
        {
            // Reached only for the Metric style with class S or P; other classes keep the
            // constructor values. Without details, S and P share margins and spacing and differ
            // only in DefaultSize and ThumbPosition: 106 and 120 mm for P against 333 and 366 mm
            // for S.
            if (!BoltFrameDrawer.ShowDetails)
            {
                BorderWidth = new Measurement2(60f, DimensionUnit.Millimeter);
                BodyWidth = new Measurement2(73.5f, DimensionUnit.Millimeter);
                HeaderKind = ArrangementMode.Single;
                FooterKind = ArrangementMode.Single;
                RightMargin = new Measurement2(4f, DimensionUnit.Millimeter);
                LeftMargin = new Measurement2(160f, DimensionUnit.Millimeter);
                SeparatorWidth = new Measurement2(120f, DimensionUnit.Millimeter);
                ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeter);
                Inset = new Measurement2(25f, DimensionUnit.Millimeter);
                Offset = new Measurement2(80f, DimensionUnit.Millimeter);
                if (Frame.PressureClass == PressureClassCodes.P)
                {
                    DefaultSize = new Measurement2(106f, DimensionUnit.Millimeter);
                    ThumbPosition = new Measurement2(120f, DimensionUnit.Millimeter);
                }
                else
                {
                    DefaultSize = new Measurement2(333f, DimensionUnit.Millimeter);
                    ThumbPosition = new Measurement2(366f, DimensionUnit.Millimeter);
                }
                Alignment = AlignmentMode.Far;
                ContentWidth = new Measurement2(80f, DimensionUnit.Millimeter);
            }
            else
            {
                // The details layout sets Direction Horizontal, which the base handler leaves
                // alone here because it only acts under Imperial or without ShowDetails.
                BorderWidth = new Measurement2(33f, DimensionUnit.Millimeter);
                BodyWidth = new Measurement2(73f, DimensionUnit.Millimeter);
                TitleWidth = new Measurement2(80f, DimensionUnit.Millimeter);
                HeaderKind = ArrangementMode.Double;
                FooterKind = ArrangementMode.Double;
                Direction = ChangerKind.Horizontal;
                RightMargin = new Measurement2(4f, DimensionUnit.Millimeter);
                LeftMargin = new Measurement2(160f, DimensionUnit.Millimeter);
                SeparatorWidth = new Measurement2(120f, DimensionUnit.Millimeter);
                ItemSpacing = new Measurement2(50f, DimensionUnit.Millimeter);
                Inset = new Measurement2(45f, DimensionUnit.Millimeter);
                Offset = new Measurement2(80f, DimensionUnit.Millimeter);
                Alignment = AlignmentMode.Far;
                DefaultSize = new Measurement2(116f, DimensionUnit.Millimeter);
                ThumbPosition = new Measurement2(110f, DimensionUnit.Millimeter);
                // Only S gets a Gap; under P this override leaves Gap at whatever value it already
                // had, and nothing here resets it when the class changes from S to P.
                if (Frame.PressureClass == PressureClassCodes.S)
                {
                    Gap = new AnchoredPoint(AnchorKind.Start, 250f, DimensionUnit.Millimeter);
                }
            }
        }
        // Called last so the base DrawBackPost rule runs on the updated values; without details
        // under Metric it sets Direction to Metric, matching the constructor.
        base.OnFrameChanged();
    }

    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(9f, DimensionUnit.Inch);
            }
            // Outside Imperial, S is the only class with a wider minor extent, 237 mm against 226
            // mm for every other class.
            if (Frame.PressureClass == PressureClassCodes.S)
            {
                return new Measurement2(237f, DimensionUnit.Millimeter);
            }
            return new Measurement2(226f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(30.6875f, DimensionUnit.Inch);
            }
            return new Measurement2(779f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 ExtraExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(9.8125f, DimensionUnit.Inch);
            }
            // Classes N, P and S share 220 mm, and any other class yields a zero extent expressed
            // in inches.
            switch (Frame.PressureClass)
            {
                case PressureClassCodes.N:
                case PressureClassCodes.P:
                case PressureClassCodes.S:
                    return new Measurement2(220f, DimensionUnit.Millimeter);
                default:
                    return new Measurement2(0f, DimensionUnit.Inch);
            }
        }
    }
}
