/*
 * Shared base for frame layouts. Its constructor sets a Straight anchor for every style, plus
 * English defaults that subclass constructors may overwrite. OnFrameChanged adjusts Direction for
 * back-post frames before handing on to LayoutBase.
 */
using HxData.Model;

abstract class FrameBase : LayoutBase
{
    public FrameBase()
    {
        this.Anchor = SortOrder.Straight;
        if (SketchRenderer.SketchStyle == global::Alignment.English)
        {
            this.Style = Priority.NotAllowed;
            this.Direction = ChangerKind._6_Sides;
            this.SeparatorWidth = new Measurement2(5f, DimensionUnit.Inches);
            this.SeparatorHeight = new Measurement2(2f, DimensionUnit.Inches);
            this.RightMargin = new Measurement2(0.25f, DimensionUnit.Inches);
            this.ItemSpacing = new Measurement2(2.5625f, DimensionUnit.Inches);
            this.LeftMargin = new Measurement2(7.5f, DimensionUnit.Inches);
            this.HeaderKind = ArrangementMode.Flat;
            this.Offset = new Measurement2(6f, DimensionUnit.Inches);
            this.Inset = new Measurement2(2f, DimensionUnit.Inches);
        }
    }

    /// <summary>
    /// Subclass overrides call this after their own assignments, so Direction set here replaces
    /// theirs. It becomes _4_Sides in English and _8_Sides in other styles, the latter only when
    /// details are hidden.
    /// </summary>
    protected override void OnFrameChanged()
    {
        if (Frame.DrawBackPost)
        {
            if (SketchRenderer.SketchStyle == global::Alignment.English)
            {
                this.Direction = ChangerKind._4_Sides;
            }
            else if (!BoltFrameDrawer.ShowDetails)
            {
                this.Direction = ChangerKind._8_Sides;
            }
        }
        base.OnFrameChanged();
    }
}
