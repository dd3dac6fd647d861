/*
 * Adjusts a StandardFrame for the Metric style. Class M frames get their own content width, border
 * width and WeldNeck mode, the header arrangement reads as Simple, and class P gets a smaller
 * minor extent.
 */
using HxData.Model;

internal sealed class PressureClassFitting : StandardFrame
{
    protected override void OnFrameChanged()
    {
        // Applied before the base handler so the base builds on these values; other classes and
        // styles pass through unchanged.
        if (SketchRenderer.SketchStyle == global::Alignment.Metric
            && Frame.PressureClass == PressureClassCodes.M)
        {
            ContentWidth = new Measurement2(55f, DimensionUnit.Millimeter);
            BorderWidth = new Measurement2(72f, DimensionUnit.Millimeter);
            Mode = FlangeKind.WeldNeck;
        }
        base.OnFrameChanged();
    }

    internal override ArrangementMode HeaderKind
    {
        get
        {
            // Under Metric the getter ignores the stored value. The setter always stores into the
            // base, so a value set while the style is Metric shows up once the style is no longer
            // Metric.
            if (SketchRenderer.SketchStyle == global::Alignment.Metric)
            {
                return ArrangementMode.Simple;
            }
            return base.HeaderKind;
        }
        set
        {
            base.HeaderKind = value;
        }
    }

    internal override Measurement2 MinorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Metric
                && Frame.PressureClass == PressureClassCodes.P)
            {
                // Metric class P gives 285 mm; every other case defers to the base extent.
                return new Measurement2(285f, DimensionUnit.Millimeter);
            }
            return base.MinorExtent;
        }
    }

    internal override Measurement2 MajorExtent
    {
        get
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
            {
                return new Measurement2(89.75f, DimensionUnit.Inch);
            }
            return new Measurement2(2280f, DimensionUnit.Millimeter);
        }
    }
}
