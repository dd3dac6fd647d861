/*
 * Defines a frame configuration with separate millimetre and inch defaults, chosen in the
 * constructor from SketchBase.CurrentMode, plus pressure-class adjustments applied whenever the
 * owning frame changes. The millimetre defaults, OnFrameChanged and BasePanel code match
 * WideLayout's, except that this constructor also sets Alignment. OnFrameChanged makes its
 * adjustments before calling the base handler, so the base logic runs with the adjusted offsets.
 */
using HxData.Model;

internal sealed class ExtendedLayout : FrameConfigBase
{
    public ExtendedLayout()
    {
        // Any mode other than Imperial takes this millimetre branch, whereas OnFrameChanged
        // adjusts only for Metric, so a mode that is neither would get these defaults without the
        // pressure-class changes.
        if (SketchBase.CurrentMode != ComponentMode.Imperial)
        {
            LeftEndType = BoltMode.Single;
            RightEndType = BoltMode.Single;
            SupportDepth = new Dimension(55, DimensionUnit.mm);
            LayoutMode = BoltPattern.Standard;
            FrameStyle = AlignKind.Center;
            DefaultOffset = new Dimension(116.5f, DimensionUnit.mm);
            BoltOffset = new Dimension(191.5f, DimensionUnit.mm);
            LeftOffset = new Dimension(0, DimensionUnit.mm);
            LabelSize = new Dimension(120, DimensionUnit.mm);
            ExtraOffset = new Dimension(40, DimensionUnit.mm);
            RightOffset = new Dimension(210, DimensionUnit.mm);
            LabelOffset = new Dimension(50, DimensionUnit.mm);
            Alignment = ArrowKind.Filled;
            IsSimple = true;
            Orientation = Anchor2.Default;
            PlateMode = Anchor3.Default;
            Direction = Emphasis.Default;
            TopGap = new Dimension(45, DimensionUnit.mm);
            TopClearance = new Dimension(80, DimensionUnit.mm);
            ClearanceOffset = new Dimension(44.5f, DimensionUnit.mm);
            ShelfWidth = new Dimension(110, DimensionUnit.mm);
            IsAutoLayout = false;
        }
        else
        {
            // The inch branch assigns no RightEndType, DefaultOffset, BoltOffset, SupportDepth or
            // LayoutMode, so those keep whatever FrameConfigBase provides.
            Alignment = ArrowKind.Closed;
            ClearanceOffset = new Dimension(5, DimensionUnit.@in);
            FrameStyle = AlignKind.Center;
            PlateMode = Anchor3.Alternate;
            LeftEndType = BoltMode.Double;
            FrameType = BoltCount.None;
            Direction = Emphasis.Default;
            LabelSize = new Dimension(5, DimensionUnit.@in);
            ExtraOffset = new Dimension(2, DimensionUnit.@in);
            LabelOffset = new Dimension(2, DimensionUnit.@in);
            RightOffset = new Dimension(8.105f, DimensionUnit.@in);
            TopClearance = new Dimension(6, DimensionUnit.@in);
            TopGap = new Dimension(2.437f, DimensionUnit.@in);
            ShelfWidth = new Dimension(3.7156f, DimensionUnit.@in);
            GuideGap = new Dimension(2, DimensionUnit.@in);
            InnerMargin = new Dimension(0.25f, DimensionUnit.@in);
        }

        // Runs after either branch, so FrameType ends as BoltCount.None in both modes.
        FrameType = BoltCount.None;
    }

    protected override void OnFrameChanged()
    {
        if (SketchBase.CurrentMode == ComponentMode.Metric)
        {
            // Classes M and P replace the constructor's 116.5, 191.5 and 50 mm DefaultOffset,
            // BoltOffset and LabelOffset and set PlateMode to Reversed; M also sets a Double left
            // end. Example: a metric frame of class P gets 90.5, 184.5 and 85 mm. Any other class
            // leaves current values as they are, and nothing here restores the constructor values
            // when the class later changes away from M or P.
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

            // 11.8125 is 11 13/16 in and 11.375 is 11 3/8 in.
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
