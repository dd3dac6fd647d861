/// <summary>
/// Supplies one fixed frame configuration: the constructor assigns every layout setting in
/// millimetres, and the three BasePanel getters return a constant 226 by 1188.5 by 220 mm panel.
/// Nothing here reads SketchBase.CurrentMode, so the same metric values apply under any unit mode.
/// With no OnFrameChanged override, a change of the owning frame does not alter any of these
/// settings here.
/// </summary>
internal sealed class CompactLayout : FrameConfigBase
{
    public CompactLayout()
    {
        LeftEndType = BoltMode.Single;
        RightEndType = BoltMode.Single;
        ShelfWidth = new Dimension(73.5f, DimensionUnit.mm);
        ClearanceOffset = new Dimension(36, DimensionUnit.mm);
        FrameStyle = AlignKind.Center;
        LayoutMode = BoltPattern.Standard;
        RightOffset = new Dimension(160, DimensionUnit.mm);
        LabelOffset = new Dimension(50, DimensionUnit.mm);
        LeftOffset = new Dimension(4, DimensionUnit.mm);
        LabelSize = new Dimension(120, DimensionUnit.mm);
        Direction = Emphasis.Default;
        BoltOffset = new Dimension(120, DimensionUnit.mm);
        ExtraOffset = new Dimension(40, DimensionUnit.mm);
        Orientation = Anchor2.Default;
        IsSimple = true;
        Alignment = ArrowKind.Filled;
        TopClearance = new Dimension(80, DimensionUnit.mm);
        PlateMode = Anchor3.Default;
        TopGap = new Dimension(45, DimensionUnit.mm);
        DefaultOffset = new Dimension(106, DimensionUnit.mm);
        SupportDepth = new Dimension(80, DimensionUnit.mm);
    }

    /// <summary>
    /// A new Dimension is constructed on each read of these getters, and no mode or frame state is
    /// consulted.
    /// </summary>
    internal override Dimension BasePanelWidth
    {
        get
        {
            return new Dimension(226, DimensionUnit.mm);
        }
    }

    internal override Dimension BasePanelHeight
    {
        get
        {
            return new Dimension(1188.5f, DimensionUnit.mm);
        }
    }

    internal override Dimension BasePanelDepth
    {
        get
        {
            return new Dimension(220, DimensionUnit.mm);
        }
    }
}
