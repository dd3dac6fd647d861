/*
 * Configures a FrameModel with fixed inch values that do not depend on the mode. The constructor
 * sets the label, offsets and mounting. Each frame change derives BoltOffset and SpanLength from
 * the owner frame before the base handling runs. The panel sizes are constant inches.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class RearSetup : FrameModel
{
public RearSetup()
{
this.PlateMode = Anchor3.None;
this.FrameType = BoltCount.Two;
this.MountType = ClampKind.Bolted;
this.ShowLabel = true;
this.LabelSize = new Dimension(1.181f , DimensionUnit.Inch);
this.LabelOffset = new Dimension(1.181f , DimensionUnit.Inch);
this.LeftOffset = new Dimension(2f , DimensionUnit.Inch);
this.RightOffset = new Dimension(4.9f , DimensionUnit.Inch);
this.Direction = Emphasis.Normal;
this.TopGap = new Dimension(0.375f , DimensionUnit.Inch);
this.Alignment = ArrowKind.Top;
this.DefaultOffset = new Dimension(2f , DimensionUnit.Inch);
}
protected override void OnFrameChanged()
{
// BoltOffset is 4.9 in, the same figure as RightOffset, minus the frame's bolt base value. For
// example, a base value of 1.5 gives 3.4 in.
this.BoltOffset = new Dimension(4.9f-base.OwnerFrame.BoltGeometry.Base.GetValue() , DimensionUnit.Inch);
this.SpanLength = base.OwnerFrame.Height.Copy();
base.OnFrameChanged();
}
internal override Dimension BasePanelWidth
{
get
{
return new Dimension(4.9375f , DimensionUnit.Inch);
}
}
internal override Dimension BasePanelHeight
{
get
{
return new Dimension(31.875f , DimensionUnit.Inch);
}
}
internal override Dimension BasePanelDepth
{
get
{
return new Dimension(6.5625f , DimensionUnit.Inch);
}
}
}
}
