/// <summary>
/// Shared parent of the profile layouts. Its instance constructor sets inch defaults that derived
/// constructors run after and may overwrite, and its static constructor registers the assembly
/// resolver once before first use. Its frame handler sets Direction when Frame.DrawBackPost is
/// true: Imperial under that style, otherwise Metric when ShowDetails is off.
/// </summary>
public abstract class ProfileSpecBase : LayoutBase
{
    public ProfileSpecBase()
    {
        Direction = ChangerKind.Standard;
        Alignment = AlignmentMode.Near;
        Anchor = SortOrder.None;
        RightMargin = new Measurement2(0.25f, DimensionUnit.Inch);
        LeftMargin = new Measurement2(6.75f, DimensionUnit.Inch);
        SeparatorWidth = new Measurement2(5f, DimensionUnit.Inch);
        SeparatorHeight = new Measurement2(2f, DimensionUnit.Inch);
        ItemSpacing = new Measurement2(2f, DimensionUnit.Inch);
    }

    static ProfileSpecBase()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    protected override void OnFrameChanged()
    {
        if (Frame.DrawBackPost)
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                Direction = ChangerKind.Imperial;
            }
            else if (!BoltFrameDrawer.ShowDetails)
            {
                Direction = ChangerKind.Metric;
            }
        }
        base.OnFrameChanged();
    }
}
