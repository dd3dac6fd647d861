/// <summary>
/// Frame variant with heavy flanges and the second stage, whose constructor sets its layout sizes
/// and whose Direction is chosen only when the attached Frame changes. The fixed overall dimensions
/// do not depend on the frame.
/// </summary>
internal sealed class FrameVariantSix : SizedFrameBase
{
    public FrameVariantSix()
    {
        // Direction is not set here, so until the first frame change it keeps whatever the base
        // class gives it.
        Anchor = SortOrder.None;
        Mode = FlangeKind.Heavy;
        State = Stage.Second;
        RightMargin = new Measurement2(2.65f, DimensionUnit.Inches);
        SeparatorWidth = new Measurement2(2f, DimensionUnit.Inches);
        SeparatorHeight = new Measurement2(1.6f, DimensionUnit.Inches);
        LeftMargin = new Measurement2(6.5f, DimensionUnit.Inches);
        ItemSpacing = new Measurement2(1.18f, DimensionUnit.Inches);
        ButtonSize = new Measurement2(1.18f, DimensionUnit.Inches);
        DefaultSize = new Measurement2(3f, DimensionUnit.Inches);
        ThumbPosition = new Measurement2(6f, DimensionUnit.Inches);
        MarkerOffset = new Measurement2(15f, DimensionUnit.Inches);
    }

    /// <summary>
    /// Both branches assign Direction, so after any frame change it is Standard for a standard
    /// frame and Extended for every other frame, whatever it was before.
    /// </summary>
    protected override void OnFrameChanged()
    {
        if (Frame.IsStandard)
        {
            Direction = ChangerKind.Standard;
        }
        else
        {
            Direction = ChangerKind.Extended;
        }
        // The base handler runs last, after Direction is settled.
        base.OnFrameChanged();
    }

    internal override Measurement2 OverallWidth
    {
        get { return new Measurement2(7.3125f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallHeight
    {
        get { return new Measurement2(29.9375f, DimensionUnit.Inches); }
    }

    internal override Measurement2 OverallDepth
    {
        get { return new Measurement2(8.4375f, DimensionUnit.Inches); }
    }
}
