/// <summary>
/// Sizes a ProfileSpecB fitting by sketch style. The Metric constructor sets Origin to 2190 mm and
/// the Axis to Horizontal. MajorExtent is 58.6875 in under Imperial and 1490 mm for any other
/// style.
/// </summary>
internal sealed class ReducerFitting : ProfileSpecB
{
    public ReducerFitting()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Metric)
        {
            Origin = new Measurement2(2190f, DimensionUnit.Millimeter);
            Axis = Orientation2.Horizontal;
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(58.6875f, DimensionUnit.Inch);
            }
            return new Measurement2(1490f, DimensionUnit.Millimeter);
        }
    }
}
