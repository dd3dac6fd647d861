/// <summary>
/// Supplies fixed sizes for a ProfileSpecB fitting by sketch style. Under Metric the constructor
/// sets Origin to 2850 mm and the Axis to Horizontal. MajorExtent is 81.5 in under Imperial and
/// 2070 mm for any other style.
/// </summary>
internal sealed class CapFitting : ProfileSpecB
{
    public CapFitting()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Metric)
        {
            Origin = new Measurement2(2850f, DimensionUnit.Millimeter);
            Axis = Orientation2.Horizontal;
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(81.5f, DimensionUnit.Inch);
            }
            return new Measurement2(2070f, DimensionUnit.Millimeter);
        }
    }
}
