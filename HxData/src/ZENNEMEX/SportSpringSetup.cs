/*
 * Adds to ConfigurableLayout a metric span of 2190 mm with no bolt pattern, and a panel height of
 * 58.6875 in or 1490 mm depending on the mode. Imperial construction keeps the base values.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class SportSpringSetup : ConfigurableLayout
{
public SportSpringSetup()
{
if(SketchBase.CurrentMode == ComponentMode.Metric)
{
this.SpanLength = new Dimension(2190f , DimensionUnit.Millimeter);
this.LayoutMode = BoltPattern.None;
}
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(58.6875f , DimensionUnit.Inch);
else
return new Dimension(1490f , DimensionUnit.Millimeter);
}
}
}
}
