/*
 * Defines a frame configuration whose millimetre defaults, OnFrameChanged pressure-class
 * adjustments and BasePanel sizes are identical to ExtendedLayout's, apart from Alignment, which
 * this constructor leaves unset. The inch setup assigns just four settings before an early return.
 * OnFrameChanged applies its changes for Metric only and then calls the base handler, so the base
 * logic runs with the adjusted values.
 */
using HxData.Model;

internal sealed class WideLayout : FrameConfigBase
{
    public WideLayout()
    {
        // Only the two end types, ShowLabel and ClearanceOffset are set for inches; every other
        // setting keeps what FrameConfigBase provides, and the early return skips all the
        // millimetre assignments below.
        if (SketchBase.CurrentMode == ComponentMode.Imperial)
        {
            LeftEndType = BoltMode.None;
            RightEndType = BoltMode.Double;
            ShowLabel = true;
            ClearanceOffset = new Dimension(5, DimensionUnit.@in);
            return;
        }

        // Reached for any mode other than Imperial, including any mode that OnFrameChanged does
        // not adjust.
        LeftEndType = BoltMode.Single;
        RightEndType = BoltMode.Single;
        IsAutoLayout = false;
        FrameStyle = AlignKind.Center;
        DefaultOffset = new Dimension(116.5f, DimensionUnit.mm);
        BoltOffset = new Dimension(191.5f, DimensionUnit.mm);
        LeftOffset = new Dimension(0, DimensionUnit.mm);
        LabelSize = new Dimension(120, DimensionUnit.mm);
        SupportDepth = new Dimension(55, DimensionUnit.mm);
        Direction = Emphasis.Default;
        Orientation = Anchor2.Default;
        RightOffset = new Dimension(210, DimensionUnit.mm);
        LabelOffset = new Dimension(50, DimensionUnit.mm);
        IsSimple = true;
        ExtraOffset = new Dimension(40, DimensionUnit.mm);
        TopClearance = new Dimension(80, DimensionUnit.mm);
        PlateMode = Anchor3.Default;
        TopGap = new Dimension(45, DimensionUnit.mm);
        ClearanceOffset = new Dimension(44.5f, DimensionUnit.mm);
        ShelfWidth = new Dimension(110, DimensionUnit.mm);
        LayoutMode = BoltPattern.Standard;
    }

    protected override void OnFrameChanged()
    {
        if (SketchBase.CurrentMode == ComponentMode.Metric)
        {
            // Classes M and P override the constructor's 116.5 mm DefaultOffset, 191.5 mm
            // BoltOffset and 50 mm LabelOffset and set PlateMode to Reversed; for example class M
            // gives 79, 173 and 85 mm and a Double left end. Other classes change nothing.
            switch (OwnerFrame.PressureClass)
            {
                case PressureClassCodes.M:
                    LeftEndType = BoltMode.Double;
                    PlateMode = Anchor3.Reversed;
                    DefaultOffset = new Dimension(79, DimensionUnit.mm);
                    BoltOffset = new Dimension(173, DimensionUnit.mm);
                    LabelOffset = new Dimension(85, DimensionUnit.mm);
                    break;
                case PressureClassCodes.P:
                    PlateMode = Anchor3.Reversed;
                    DefaultOffset = new Dimension(90.5f, DimensionUnit.mm);
                    BoltOffset = new Dimension(184.5f, DimensionUnit.mm);
                    LabelOffset = new Dimension(85, DimensionUnit.mm);
                    break;
            }
        }

        base.OnFrameChanged();
    }

    internal override Dimension BasePanelWidth
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                return new Dimension(300, DimensionUnit.mm);
            }

            return new Dimension(11.8125f, DimensionUnit.@in);
        }
    }

    internal override Dimension BasePanelHeight
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                return new Dimension(1143, DimensionUnit.mm);
            }

            return new Dimension(45, DimensionUnit.@in);
        }
    }

    internal override Dimension BasePanelDepth
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                return new Dimension(300, DimensionUnit.mm);
            }

            return new Dimension(11.375f, DimensionUnit.@in);
        }
    }
}
