/*
 * Adds to ConfigurableLayout a metric span of 2850 mm with no bolt pattern, and a panel height of
 * 81.5 in or 2070 mm depending on the mode. Imperial construction keeps the base values.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class TouringSpringSetup : ConfigurableLayout
{
public TouringSpringSetup()
{
if(SketchBase.CurrentMode == ComponentMode.Metric)
{
this.SpanLength = new Dimension(2850f , DimensionUnit.Millimeter);
this.LayoutMode = BoltPattern.None;
}
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(81.5f , DimensionUnit.Inch);
else
return new Dimension(2070f , DimensionUnit.Millimeter);
}
}
}
}
