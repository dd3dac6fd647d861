/// <summary>
/// Supplies one fixed frame configuration in millimetres: the constructor assigns all settings
/// regardless of SketchBase.CurrentMode, and the BasePanel getters return a constant 100 by 555 by
/// 90 mm panel. It is the only layout among these that sets ArcRadius, ArcCenter and BoltPadding or
/// uses AlignKind.Near. With no OnFrameChanged override, pressure class does not affect it.
/// </summary>
internal sealed class SecondaryLayout : FrameConfigBase
{
    public SecondaryLayout()
    {
        RightEndType = BoltMode.Single;
        Alignment = ArrowKind.None;
        ShelfWidth = new Dimension(10, DimensionUnit.mm);
        MountType = ClampKind.Default;
        LabelSize = new Dimension(20, DimensionUnit.mm);
        RightOffset = new Dimension(69, DimensionUnit.mm);
        LabelOffset = new Dimension(20, DimensionUnit.mm);
        ArcRadius = new Dimension(185, DimensionUnit.mm);
        ArcCenter = new Dimension(25, DimensionUnit.mm);
        FrameType = BoltCount.Default;
        ShowLabel = true;
        SecondarySupport = new Dimension(42.5f, DimensionUnit.mm);
        DefaultOffset = new Dimension(41, DimensionUnit.mm);
        LeftOffset = new Dimension(39, DimensionUnit.mm);
        BoltOffset = new Dimension(67, DimensionUnit.mm);
        BoltPadding = new Dimension(80, DimensionUnit.mm);
        FrameStyle = AlignKind.Near;
    }

    /// <summary>
    /// A new Dimension is built on each read, independent of mode or frame.
    /// </summary>
    internal override Dimension BasePanelWidth
    {
        get
        {
            return new Dimension(100, DimensionUnit.mm);
        }
    }

    internal override Dimension BasePanelHeight
    {
        get
        {
            return new Dimension(555, DimensionUnit.mm);
        }
    }

    internal override Dimension BasePanelDepth
    {
        get
        {
            return new Dimension(90, DimensionUnit.mm);
        }
    }
}
