/*
 * Specializes ConfigurableLayout for metric use with deeper supports, a 3420 mm span, a 270 mm
 * label and a metric flange width. It also sets a panel height for each mode. Imperial
 * construction keeps the base values.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class TrackSetup : ConfigurableLayout
{
public TrackSetup()
{
if(SketchBase.CurrentMode == ComponentMode.Metric)
{
this.SupportDepth = new Dimension(195f , DimensionUnit.Millimeter);
this.SecondarySupport = new Dimension(100f , DimensionUnit.Millimeter);
this.TopGap = new Dimension(100f , DimensionUnit.Millimeter);
this.SpanLength = new Dimension(3420f , DimensionUnit.Millimeter);
this.DefaultOffset = new Dimension(242.5f , DimensionUnit.Millimeter);
this.PlateMode = Anchor3.Both;
this.LabelSize = new Dimension(270f , DimensionUnit.Millimeter);
this.LayoutMode = BoltPattern.None;
}
}
protected override void OnFrameChanged()
{
// FlangeWidth is set after the base call, so in metric mode it stays 210 mm whatever the base
// frame handling assigns.
base.OnFrameChanged();
if(SketchBase.CurrentMode == ComponentMode.Metric)
this.FlangeWidth = new Dimension(210f , DimensionUnit.Millimeter);
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(104.3125f , DimensionUnit.Inch);
else
return new Dimension(2650f , DimensionUnit.Millimeter);
}
}
}
}
