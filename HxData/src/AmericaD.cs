/*
 * Defines two fixed-size support-set frame models that share defaults from an abstract base, with
 * every dimension given in inches. When a set is built, the SupportSetBase constructor runs first
 * and the derived constructor then overwrites most of the same properties. On a frame change, the
 * derived OnFrameChanged sets its class-specific values and then calls the base. The base adds the
 * Filled-alignment adjustments and calls FrameModel's handler. After that call returns, the
 * derived class sets ArcRadius, so its value replaces any ArcRadius set further up the chain.
 */
using HxData.Model;
using System.Xml.Serialization;
using System.Windows.Forms;
internal sealed class LargeSupportSet : SupportSetBase
{
    /// <summary>
    /// Runs after SupportSetBase's constructor, so each assignment here replaces the base default;
    /// for example, FrameType ends as BoltCount.One rather than Two, and IsSimple ends as true.
    /// </summary>
    public LargeSupportSet()
    {
        LeftEndType = BoltMode.None;
        FrameType = BoltCount.One;
        GuideGap = new Dimension(3.3125f, DimensionUnit.Inch);
        TopGap = new Dimension(3f, DimensionUnit.Inch);
        TopClearance = new Dimension(10f, DimensionUnit.Inch);
        IsSimple = true;
        MountType = ClampKind.None;
        LeftOffset = new Dimension(0.7f, DimensionUnit.Inch);
        LabelSize = new Dimension(7.88f, DimensionUnit.Inch);
        ExtraOffset = new Dimension(3f, DimensionUnit.Inch);
        LabelOffset = new Dimension(3f, DimensionUnit.Inch);
        RightOffset = new Dimension(9.42f, DimensionUnit.Inch);
        IsAutoLayout = false;
        DefaultOffset = new Dimension(7.2f, DimensionUnit.Inch);
        BoltOffset = new Dimension(9.7f, DimensionUnit.Inch);
        ClearanceOffset = new Dimension(2.0625f, DimensionUnit.Inch);
    }
    protected override void OnFrameChanged()
    {
        // Dereferences OwnerFrame, so an owner frame must already be attached when this runs.
        PressureClassCodes pressure_class = OwnerFrame.PressureClass;
        switch (pressure_class)
        {
            // Only PressureClassClassD assigns LinkSettings; any other class keeps whatever
            // LinkSettings already held.
            case PressureClassCodes.PressureClassClassD:
                LinkSettings = new AnchoredShape(Anchor.Start, 16.382f, DimensionUnit.Inch);
                break;

            default:
                break;
        }
        base.OnFrameChanged();
        ArcRadius = new Dimension(43.75f, DimensionUnit.Inch);
    }
    internal override Dimension BasePanelWidth => new Dimension(24.8125f, DimensionUnit.Inch);
    internal override Dimension BasePanelHeight => new Dimension(73.25f, DimensionUnit.Inch);
    internal override Dimension BasePanelDepth => new Dimension(16.1875f, DimensionUnit.Inch);
}
internal sealed class SmallSupportSet : SupportSetBase
{
    /// <summary>
    /// Unlike the large set, this constructor also sets GuideSize and does not touch LeftEndType;
    /// its LeftOffset is negative.
    /// </summary>
    public SmallSupportSet()
    {
        FrameType = BoltCount.One;
        GuideGap = new Dimension(3f, DimensionUnit.Inch);
        GuideSize = new Marker(0.75f, DimensionUnit.Inch);
        TopGap = new Dimension(3f, DimensionUnit.Inch);
        TopClearance = new Dimension(10f, DimensionUnit.Inch);
        IsSimple = true;
        MountType = ClampKind.None;
        LeftOffset = new Dimension(-1.63f, DimensionUnit.Inch);
        LabelSize = new Dimension(12.25f, DimensionUnit.Inch);
        ExtraOffset = new Dimension(4f, DimensionUnit.Inch);
        LabelOffset = new Dimension(6.18f, DimensionUnit.Inch);
        RightOffset = new Dimension(13.33f, DimensionUnit.Inch);
        IsAutoLayout = false;
        DefaultOffset = new Dimension(9.5f, DimensionUnit.Inch);
        BoltOffset = new Dimension(12f, DimensionUnit.Inch);
        ClearanceOffset = new Dimension(9.75f, DimensionUnit.Inch);
    }
    protected override void OnFrameChanged()
    {
        base.OnFrameChanged();
        ArcRadius = new Dimension(56.3125f, DimensionUnit.Inch);
    }
    internal override Dimension BasePanelWidth => new Dimension(28.375f, DimensionUnit.Inch);
    internal override Dimension BasePanelHeight => new Dimension(94.25f, DimensionUnit.Inch);
    internal override Dimension BasePanelDepth => new Dimension(21.5625f, DimensionUnit.Inch);
}
internal abstract class SupportSetBase : FrameModel
{
    /// <summary>
    /// These are defaults for both sets; the derived constructors overwrite most of them, but
    /// Alignment (Open) and ShowLabel (true) are set only here.
    /// </summary>
    public SupportSetBase()
    {
        FrameType = BoltCount.Two;
        Alignment = ArrowKind.Open;
        LeftOffset = new Dimension(2.25f, DimensionUnit.Inch);
        LabelSize = new Dimension(1f, DimensionUnit.Inch);
        MountType = ClampKind.Clamped;
        RightOffset = new Dimension(3.5f, DimensionUnit.Inch);
        LabelOffset = new Dimension(1.31f, DimensionUnit.Inch);
        ShowLabel = true;
        DefaultOffset = new Dimension(0.92f, DimensionUnit.Inch);
        BoltOffset = new Dimension(1.625f, DimensionUnit.Inch);
        IsSimple = false;
    }
    protected override void OnFrameChanged()
    {
        // No constructor in this file sets Alignment to Filled, so this block runs only after
        // Alignment has been changed elsewhere.
        if (Alignment == ArrowKind.Filled)
        {
            TopPad = new Dimension(0.25f, DimensionUnit.Inch);
            ExtentSize = new Marker(0.5f, DimensionUnit.Inch);
            BoltPadding = new Dimension(2.25f, DimensionUnit.Inch);
            SideWidth = new Dimension(1.3125f, DimensionUnit.Inch);
            // Division binds before subtraction, so this is RightOffset minus half of LabelOffset;
            // with the large set's defaults that gives 9.42 − 3 / 2 = 7.92 in.
            ArcCenter = new Dimension(RightOffset.ToInches() - LabelOffset.ToInches() / 2f, DimensionUnit.Inch);
        }
        // Called after the Filled adjustments, so FrameModel's handling runs with them already in
        // place.
        base.OnFrameChanged();
    }
}
