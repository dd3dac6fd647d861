/// <summary>
/// Configures a frame layout in inches whose constructor values apply only when the sketch mode is
/// Standard; in other modes the base class's values stay. When the frame changes in Standard mode,
/// the arrow alignment follows whether the owning frame draws a back post.
/// </summary>
internal sealed class SmallLayout : FrameConfigBase
{
    public SmallLayout()
    {
        if (SketchBase.CurrentMode == ComponentMode.Standard)
        {
            FrameStyle = AlignKind.Center;
            BoltLength = new Dimension(18f, DimensionUnit.Inch);
            MinorGap = new Dimension(1.5f, DimensionUnit.Inch);
            EdgeMargin = new Dimension(3f, DimensionUnit.Inch);
            IsSimple = false;
            MountType = ClampKind.Single;
            ShowLabel = true;
            LeftOffset = new Dimension(3.25f, DimensionUnit.Inch);
            RightOffset = new Dimension(5.971f, DimensionUnit.Inch);
            LabelSize = new Dimension(1.188f, DimensionUnit.Inch);
            LabelOffset = new Dimension(1.188f, DimensionUnit.Inch);
            FrameType = BoltCount.Two;
        }
    }

    /// <summary>
    /// Alignment is set before base.OnFrameChanged runs, so the base handler sees the updated
    /// value: Left with a back post, Right without.
    /// </summary>
    protected override void OnFrameChanged()
    {
        if (SketchBase.CurrentMode == ComponentMode.Standard)
        {
            if (OwnerFrame.DrawBackPost)
            {
                Alignment = ArrowKind.Left;
            }
            else
            {
                Alignment = ArrowKind.Right;
            }
        }
        base.OnFrameChanged();
    }

    /// <summary>
    /// Offsets and base panel sizes are fixed inch values, returned regardless of mode; each read
    /// builds a new Dimension.
    /// </summary>
    public override Dimension DefaultOffset => new Dimension(3.625f, DimensionUnit.Inch);

    internal override Dimension BoltOffset => new Dimension(4.5f, DimensionUnit.Inch);

    internal override Dimension BasePanelWidth => new Dimension(5.5f, DimensionUnit.Inch);

    internal override Dimension BasePanelHeight => new Dimension(25.1875f, DimensionUnit.Inch);

    internal override Dimension BasePanelDepth => new Dimension(6.8125f, DimensionUnit.Inch);
}
