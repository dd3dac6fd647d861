/// <summary>
/// Sets metric dimensions for a ProfileSpecB fitting. Under the Metric style the constructor fills
/// in the content size, inset, origin, default size and separator width, with LapJoint mode and a
/// horizontal Axis. Each OnFrameChanged call runs the base handler first and then sets TitleWidth
/// to 210 mm, so that value replaces anything the base step assigns. MajorExtent is 104.3125 in for
/// Imperial and 2650 mm for any other style. The class sets nothing else under Imperial.
/// </summary>
internal sealed class CouplingFitting : ProfileSpecB
{
    public CouplingFitting()
    {
        if (SketchRenderer.SketchStyle == global::Alignment.Metric)
        {
            ContentWidth = new Measurement2(195f, DimensionUnit.Millimeter);
            ContentHeight = new Measurement2(100f, DimensionUnit.Millimeter);
            Inset = new Measurement2(100f, DimensionUnit.Millimeter);
            Origin = new Measurement2(3420f, DimensionUnit.Millimeter);
            DefaultSize = new Measurement2(242.5f, DimensionUnit.Millimeter);
            Mode = FlangeKind.LapJoint;
            SeparatorWidth = new Measurement2(270f, DimensionUnit.Millimeter);
            Axis = Orientation2.Horizontal;
        }
    }

    protected override void OnFrameChanged()
    {
        base.OnFrameChanged();
        if (SketchRenderer.SketchStyle == global::Alignment.Metric)
        {
            TitleWidth = new Measurement2(210f, DimensionUnit.Millimeter);
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(104.3125f, DimensionUnit.Inch);
            }
            return new Measurement2(2650f, DimensionUnit.Millimeter);
        }
    }
}
