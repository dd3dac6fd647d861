/// <summary>
/// Support set with a top-anchored plate, a sliding mount, one bolt and sixteenth-unit offsets,
/// including ExtraOffset and LabelPosition. OnFrameChanged ties Alignment to whether the owning
/// frame is reversed, then hands off to the base handler. The panel size is constant.
/// </summary>
internal sealed class FrameVariantTwo : SupportSetBase
{
    public FrameVariantTwo()
    {
        FrameType = BoltCount.Single;
        PlateMode = Anchor3.Top;
        MountType = ClampKind.Sliding;
        LeftOffset = new Dimension(2.65f, DimensionUnit.Sixteenths);
        LabelSize = new Dimension(2f, DimensionUnit.Sixteenths);
        ExtraOffset = new Dimension(1.6f, DimensionUnit.Sixteenths);
        RightOffset = new Dimension(6.5f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(1.18f, DimensionUnit.Sixteenths);
        LabelPosition = new Dimension(1.18f, DimensionUnit.Sixteenths);
        DefaultOffset = new Dimension(3f, DimensionUnit.Sixteenths);
        BoltOffset = new Dimension(6f, DimensionUnit.Sixteenths);
        BoltLength = new Dimension(15f, DimensionUnit.Sixteenths);
    }

    protected override void OnFrameChanged()
    {
        // Both branches assign Alignment, so when the owner goes from reversed back to normal,
        // Alignment resets to None rather than keeping Both.
        if (OwnerFrame.IsReversed)
        {
            Alignment = ArrowKind.Both;
        }
        else
        {
            Alignment = ArrowKind.None;
        }
        base.OnFrameChanged();
    }

    internal override Dimension BasePanelWidth
    {
        get { return new Dimension(7.3125f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelHeight
    {
        get { return new Dimension(29.9375f, DimensionUnit.Sixteenths); }
    }

    internal override Dimension BasePanelDepth
    {
        get { return new Dimension(8.4375f, DimensionUnit.Sixteenths); }
    }
}
