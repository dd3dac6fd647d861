/*
 * Configures a two-bolt, bolted, labelled DamperSetup. The constructor sets shared values and then
 * mode-specific sizes, and it sets the metric offsets immediately. In imperial mode the offsets
 * wait for OnFrameChanged because they depend on the owner frame's pressure class. Panel width and
 * height depend on the mode alone, while the imperial depth also checks class H.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class CompactSetup : DamperSetup
{
public CompactSetup()
{
this.FrameType = BoltCount.Two;
this.MountType = ClampKind.Bolted;
this.ShowLabel = true;
this.LeftEndType = BoltMode.Extended;
// In imperial mode LeftOffset, RightOffset, DefaultOffset and BoltOffset are not set here;
// OnFrameChanged supplies them.
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
this.LabelSize = new Dimension(1.25f , DimensionUnit.Inch);
this.LabelOffset = new Dimension(1.25f , DimensionUnit.Inch);
this.BoltLength = new Dimension(20f , DimensionUnit.Inch);
this.EdgeMargin = new Dimension(3f , DimensionUnit.Inch);
this.MinorGap = new Dimension(1.5f , DimensionUnit.Inch);
this.TopClearance = new Dimension(3f , DimensionUnit.Inch);
this.TopGap = new Dimension(1.5f , DimensionUnit.Inch);
this.IsSimple = false;
}
else
{
this.LabelSize = new Dimension(30f , DimensionUnit.Millimeter);
this.LabelOffset = new Dimension(30f , DimensionUnit.Millimeter);
this.LeftOffset = new Dimension(56f , DimensionUnit.Millimeter);
this.RightOffset = new Dimension(126f , DimensionUnit.Millimeter);
this.DefaultOffset = new Dimension(15f , DimensionUnit.Millimeter);
this.BoltOffset = new Dimension(75f , DimensionUnit.Millimeter);
this.FrameStyle = AlignKind.Center;
this.Alignment = ArrowKind.Left;
this.RightEndType = BoltMode.Standard;
}
}
protected override void OnFrameChanged()
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
// Pressure class code 2 gets the smaller offset set. Any other imperial class, for example code 5,
// gets 4.75, 7.8, 2.5 and 5.3 in.
if((int)base.OwnerFrame.PressureClass == 2)
{
this.LeftOffset = new Dimension(3.25f , DimensionUnit.Inch);
this.RightOffset = new Dimension(6f , DimensionUnit.Inch);
this.DefaultOffset = new Dimension(2f , DimensionUnit.Inch);
this.BoltOffset = new Dimension(4.25f , DimensionUnit.Inch);
}
else
{
this.LeftOffset = new Dimension(4.75f , DimensionUnit.Inch);
this.RightOffset = new Dimension(7.8f , DimensionUnit.Inch);
this.DefaultOffset = new Dimension(2.5f , DimensionUnit.Inch);
this.BoltOffset = new Dimension(5.3f , DimensionUnit.Inch);
}
}
// This runs after the offsets are assigned so the base handling sees them. In metric mode the
// method adds nothing before this call.
base.OnFrameChanged();
}
internal override Dimension BasePanelWidth
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(5.3125f , DimensionUnit.Inch);
else
return new Dimension(135f , DimensionUnit.Millimeter);
}
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(32.3125f , DimensionUnit.Inch);
else
return new Dimension(822f , DimensionUnit.Millimeter);
}
}
internal override Dimension BasePanelDepth
{
get
{
// Metric depth ignores the pressure class. Imperial depth is 6.5 in for class H and 8.3125 in for
// every other class.
if(SketchBase.CurrentMode != ComponentMode.Imperial)
return new Dimension(140f , DimensionUnit.Millimeter);
if(base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.H)
return new Dimension(6.5f , DimensionUnit.Inch);
return new Dimension(8.3125f , DimensionUnit.Inch);
}
}
}
}
