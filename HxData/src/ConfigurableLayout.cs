/// <summary>
/// Builds a frame configuration whose defaults depend on two global switches read once in the
/// constructor: SketchBase.CurrentMode chooses inch or millimetre values, and in millimetres
/// DiagramPainter.IsLocked chooses between two variants. The BasePanel getters re-check CurrentMode
/// on every read instead of reusing the constructor's choice, so they follow the mode in force at
/// the time of the call. OnFrameChanged keeps SpanLength tied to the owning frame's height in inch
/// mode, then passes control to the base handler.
/// </summary>
internal class ConfigurableLayout : FrameConfigBase
{
    public ConfigurableLayout()
    {
        // The inch branch returns early, so the shared assignments at the end of the constructor
        // apply only to the millimetre variants; GuideSize therefore keeps 1 in here rather than
        // the 20 mm set below.
        if (SketchBase.CurrentMode == ComponentMode.Imperial)
        {
            LeftEndType = BoltMode.Double;
            RightEndType = BoltMode.Double;
            ClearanceOffset = new Dimension(3.6272f, DimensionUnit.@in);
            RightOffset = new Dimension(8.359f, DimensionUnit.@in);
            LeftOffset = new Dimension(-0.877f, DimensionUnit.@in);
            LabelSize = new Dimension(8, DimensionUnit.@in);
            ExtraOffset = new Dimension(4, DimensionUnit.@in);
            TopGap = new Dimension(3, DimensionUnit.@in);
            TopClearance = new Dimension(10, DimensionUnit.@in);
            GuideSize = new Marker(1, DimensionUnit.@in);
            Alignment = ArrowKind.Filled;
            FrameStyle = AlignKind.Center;
            FrameType = BoltCount.Single;
            ShelfWidth = new Dimension(3.75f, DimensionUnit.@in);
            DefaultOffset = new Dimension(7.5669f, DimensionUnit.@in);
            BoltOffset = new Dimension(7.5669f, DimensionUnit.@in);
            return;
        }

        // Both millimetre variants share FrameStyle, IsAutoLayout, LabelSize, TopGap, TopClearance
        // and ShelfWidth; they differ in end types, offsets, Direction, SpanLength (1615 vs 1610
        // mm) and ClearanceOffset (74 vs 70 mm), and the locked one sets SecondarySupport where
        // the other sets SupportDepth and LeftOffset.
        if (DiagramPainter.IsLocked)
        {
            LeftEndType = BoltMode.Double;
            RightEndType = BoltMode.Single;
            SecondarySupport = new Dimension(10, DimensionUnit.mm);
            IsAutoLayout = false;
            FrameStyle = AlignKind.Center;
            DefaultOffset = new Dimension(192, DimensionUnit.mm);
            BoltOffset = new Dimension(172, DimensionUnit.mm);
            LabelSize = new Dimension(200, DimensionUnit.mm);
            ExtraOffset = new Dimension(100, DimensionUnit.mm);
            Direction = Emphasis.Strong;
            TopGap = new Dimension(80, DimensionUnit.mm);
            TopClearance = new Dimension(220, DimensionUnit.mm);
            SpanLength = new Dimension(1615, DimensionUnit.mm);
            ClearanceOffset = new Dimension(74, DimensionUnit.mm);
            ShelfWidth = new Dimension(120, DimensionUnit.mm);
        }
        else
        {
            LeftEndType = BoltMode.Single;
            RightEndType = BoltMode.Single;
            SupportDepth = new Dimension(125, DimensionUnit.mm);
            IsAutoLayout = false;
            FrameStyle = AlignKind.Center;
            DefaultOffset = new Dimension(172.5f, DimensionUnit.mm);
            BoltOffset = new Dimension(191.5f, DimensionUnit.mm);
            LeftOffset = new Dimension(5, DimensionUnit.mm);
            LabelSize = new Dimension(200, DimensionUnit.mm);
            ExtraOffset = new Dimension(60, DimensionUnit.mm);
            Direction = Emphasis.None;
            TopGap = new Dimension(80, DimensionUnit.mm);
            TopClearance = new Dimension(220, DimensionUnit.mm);
            SpanLength = new Dimension(1610, DimensionUnit.mm);
            ClearanceOffset = new Dimension(70, DimensionUnit.mm);
            ShelfWidth = new Dimension(120, DimensionUnit.mm);
        }

        // Reached only when CurrentMode is not Imperial; these settings are common to both
        // millimetre variants.
        Alignment = ArrowKind.Filled;
        RightOffset = new Dimension(235, DimensionUnit.mm);
        LabelOffset = new Dimension(90, DimensionUnit.mm);
        IsSimple = true;
        Orientation = Anchor2.Default;
        PlateMode = Anchor3.Default;
        GuideSize = new Marker(20, DimensionUnit.mm);
        GuideGap = new Dimension(68, DimensionUnit.mm);
        InnerMargin = new Dimension(12, DimensionUnit.mm);
    }

    internal override Dimension BasePanelWidth
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                return new Dimension(420, DimensionUnit.mm);
            }

            // The inch panel sizes are whole sixteenths: 16.5625 is 16 9/16, 35.8125 is 35 13/16
            // and 13.9375 is 13 15/16.
            return new Dimension(16.5625f, DimensionUnit.@in);
        }
    }

    internal override Dimension BasePanelHeight
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                return new Dimension(910, DimensionUnit.mm);
            }

            return new Dimension(35.8125f, DimensionUnit.@in);
        }
    }

    internal override Dimension BasePanelDepth
    {
        get
        {
            if (SketchBase.CurrentMode != ComponentMode.Imperial)
            {
                return new Dimension(350, DimensionUnit.mm);
            }

            return new Dimension(13.9375f, DimensionUnit.@in);
        }
    }

    protected override void OnFrameChanged()
    {
        // Only in inch mode is SpanLength refreshed from OwnerFrame.Height on each frame change;
        // the millimetre variants keep the constructor's 1615 or 1610 mm here. The update comes
        // before base.OnFrameChanged so the base handler already sees the new span.
        if (SketchBase.CurrentMode == ComponentMode.Imperial)
        {
            SpanLength = OwnerFrame.Height;
        }

        base.OnFrameChanged();
    }
}
