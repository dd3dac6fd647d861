using HxData.Model;

/// <summary>
/// Bolted, inline-header frame variant whose constructor sets a full set of layout sizes, and whose
/// alignment and direction also follow the attached Frame. Each time the frame changes, the
/// override recomputes Alignment from the pressure class and may switch Direction before handing on
/// to the base class.
/// </summary>
internal sealed class FrameVariantNine : SizedFrameBase
{
    public FrameVariantNine()
    {
        Anchor = SortOrder.None;
        Mode = FlangeKind.Bolted;
        Direction = ChangerKind.Extended;
        HeaderKind = ArrangementMode.Inline;
        Offset = new Measurement2(5f, DimensionUnit.Inches);
        Inset = new Measurement2(2f, DimensionUnit.Inches);
        IsVisible = false;
        DefaultSize = new Measurement2(3.1875f, DimensionUnit.Inches);
        ThumbPosition = new Measurement2(5f, DimensionUnit.Inches);
        RightMargin = new Measurement2(5.17f, DimensionUnit.Inches);
        SeparatorWidth = new Measurement2(2.5f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(7.9f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(1.5f, DimensionUnit.Inches);
        ButtonSize = new Measurement2(2.5f, DimensionUnit.Inches);
        TickSize = new Measurement2(8.25f, DimensionUnit.Inches);
        MarkerOffset = new Measurement2(15f, DimensionUnit.Inches);
    }

    /// <summary>
    /// Alignment is always rewritten here, so the Center set by no constructor line is never kept
    /// from an earlier frame.
    /// </summary>
    protected override void OnFrameChanged()
    {
        // Pressure class R centres the alignment; every other pressure class gets Near.
        if (Frame.PressureClass == PressureClassCodes.R)
        {
            Alignment = AlignmentMode.Center;
        }
        else
        {
            Alignment = AlignmentMode.Near;
        }

        // Only the standard case writes Direction; otherwise it keeps its current value, which is
        // Extended from the constructor unless an earlier call set it to Standard.
        if (Frame.IsStandard)
        {
            Direction = ChangerKind.Standard;
        }
        // The base handler runs after both properties are updated, so anything it does with them
        // sees the values chosen here.
        base.OnFrameChanged();
    }

    internal override Measurement2 OverallWidth
    {
        get { return new Measurement2(10.25f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallHeight
    {
        get { return new Measurement2(43.3125f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(9.25f, DimensionUnit.Inches); }
    }
}
