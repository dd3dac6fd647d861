/// <summary>
/// Configures a frame layout with fixed metric values: two bolts, centered style, a single clamp,
/// inside arrows and a visible label, plus millimeter offsets, paddings and arc sizes set once in
/// the constructor.
/// </summary>
internal sealed class LargeLayout : FrameConfigBase
{
    public LargeLayout()
    {
        FrameType = BoltCount.Two;
        FrameStyle = AlignKind.Center;
        DefaultOffset = new Dimension(42f, DimensionUnit.Millimeter);
        BoltOffset = new Dimension(70.5f, DimensionUnit.Millimeter);
        LeftOffset = new Dimension(29f, DimensionUnit.Millimeter);
        LabelSize = new Dimension(15f, DimensionUnit.Millimeter);
        MountType = ClampKind.Single;
        RightOffset = new Dimension(57f, DimensionUnit.Millimeter);
        LabelOffset = new Dimension(15f, DimensionUnit.Millimeter);
        ShowLabel = true;
        Alignment = ArrowKind.Inside;
        BoltPadding = new Dimension(80f, DimensionUnit.Millimeter);
        BottomPad = new Dimension(40f, DimensionUnit.Millimeter);
        TopPad = new Dimension(6f, DimensionUnit.Millimeter);
        SideWidth = new Dimension(50f, DimensionUnit.Millimeter);
        ArcCenter = new Dimension(25f, DimensionUnit.Millimeter);
        ArcRadius = new Dimension(130f, DimensionUnit.Millimeter);
        ShelfWidth = new Dimension(0f, DimensionUnit.Millimeter);
    }

    /// <summary>
    /// The base panel size is fixed at 60 × 357 × 82 mm; each read of these properties builds a new
    /// Dimension.
    /// </summary>
    internal override Dimension BasePanelWidth => new Dimension(60f, DimensionUnit.Millimeter);

    internal override Dimension BasePanelHeight => new Dimension(357f, DimensionUnit.Millimeter);

    internal override Dimension BasePanelDepth => new Dimension(82f, DimensionUnit.Millimeter);
}
