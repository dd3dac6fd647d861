/*
 * Extends SetupBase for a front panel. The constructor adds two imperial sizes on top of the
 * SetupBase presets, which it runs first. OnFrameChanged sets margins, the left panel width and
 * the link for metric frames, then the shared SetupBase frame handling runs.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class FrontSetup : SetupBase
{
public FrontSetup()
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
this.ClearanceOffset = new Dimension(11.1875f , DimensionUnit.Inch);
this.GuideGap = new Dimension(2.25f , DimensionUnit.Inch);
}
}
protected override void OnFrameChanged()
{
// Metric frames with pressure class code 13 skip this block and keep the values they already have.
// Class N gets 2694, 2556 and 65 mm with a 440 mm link. Any other class gets 2794, 2626 and 80 mm
// with a 380 mm link.
if(SketchBase.CurrentMode == ComponentMode.Metric && (int)base.OwnerFrame.PressureClass != 13)
{
this.BottomEndType = BoltMode.Standard;
if(base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.N)
{
this.RightMargin = new Dimension(2694f , DimensionUnit.Millimeter);
this.LeftPanelWidth = new Dimension(2556f , DimensionUnit.Millimeter);
this.LeftMargin = new Dimension(65f , DimensionUnit.Millimeter);
this.LinkSettings = new AnchoredShape(Anchor.Left , 440f , DimensionUnit.Millimeter);
}
else
{
this.RightMargin = new Dimension(2794f , DimensionUnit.Millimeter);
this.LeftPanelWidth = new Dimension(2626f , DimensionUnit.Millimeter);
this.LeftMargin = new Dimension(80f , DimensionUnit.Millimeter);
this.LinkSettings = new AnchoredShape(Anchor.Left , 380f , DimensionUnit.Millimeter);
}
}
// SetupBase.OnFrameChanged follows, so its imperial class check and its SpanLength assignment come
// after these values.
base.OnFrameChanged();
}
internal override Dimension BasePanelWidth
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(27.5625f , DimensionUnit.Inch);
else
return new Dimension(700f , DimensionUnit.Millimeter);
}
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(130.3125f , DimensionUnit.Inch);
else
return new Dimension(3310f , DimensionUnit.Millimeter);
}
}
internal override Dimension BasePanelDepth
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(19.375f , DimensionUnit.Inch);
else
return new Dimension(450f , DimensionUnit.Millimeter);
}
}
}
}
