#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class PressureStageSetup : ConfigurableLayout
{
protected override void OnFrameChanged()
{
// Set before the base call so ConfigurableLayout's frame handling sees these values.
if(SketchBase.CurrentMode == ComponentMode.Metric && (int)base.OwnerFrame.PressureClass == 12)
{
this.SupportDepth = new Dimension(55f , DimensionUnit.Millimeter);
this.ClearanceOffset = new Dimension(72f , DimensionUnit.Millimeter);
this.PlateMode = Anchor3.Center;
}
base.OnFrameChanged();
}
internal override BoltMode LeftEndType
{
get
{
// In metric the stored value is ignored. The setter still stores it, and it is returned only in
// imperial mode.
if(SketchBase.CurrentMode == ComponentMode.Metric)
return BoltMode.Standard;
else
return base.LeftEndType;
}
set
{
base.LeftEndType = value;
}
}
internal override Dimension BasePanelWidth
{
get
{
// Only metric class P has its own width; every other case falls back to ConfigurableLayout.
if(SketchBase.CurrentMode == ComponentMode.Metric && base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.P)
return new Dimension(285f , DimensionUnit.Millimeter);
return base.BasePanelWidth;
}
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(89.75f , DimensionUnit.Inch);
else
return new Dimension(2280f , DimensionUnit.Millimeter);
}
}
}
}
