/*
 * Sets up the medium saddle support sketch on top of ShellSketch. The constructor forwards the
 * flanges and dimensions to the base, always passing false for the base parameter between
 * dimension3 and flag1, and then assigns this size's fixed measurements. DrawBase and DrawLegs
 * only delegate to the base methods with the same arguments.
 */
using System.Drawing;

public class SaddleSupportMedium : ShellSketch
{
    public SaddleSupportMedium(NozzleFlange flange1, NozzleFlange flange2, NozzleFlange flange3, NozzleFlange flange4, NozzleFlange flange5, NozzleFlange flange6, NozzleFlange flange7, NozzleFlange flange8, Measurement2 length1, int count1, Measurement2 dimension1, Measurement2 dimension2, Measurement2 dimension3, Measurement2 shellDiameter, bool flag1, int count2, bool flag2, Measurement2 dimension4, Measurement2 dimension5) : base(flange1, flange2, flange3, flange4, flange5, flange6, flange7, flange8, length1, count1, dimension1, dimension2, dimension3, false, flag1, count2, flag2, dimension4, dimension5)
    {
        // shellDiameter is kept out of the base call; when it is null, ShellDiameter2 defaults to
        // 646 mm.
        if (shellDiameter == null)
        {
            ShellDiameter2 = new Measurement2(646f, DimensionUnit.Millimeter);
        }
        else
        {
            ShellDiameter2 = shellDiameter;
        }
        // Assigned after the base constructor, so these overwrite any base values; the medium size
        // uses a 24 inch SupportLength and the same Scale as the small class.
        PlateSpan = new Measurement2(0.5f, DimensionUnit.Inch);
        SupportLength = new Measurement2(24f, DimensionUnit.Inch);
        BaseInset = new Measurement2(1f, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1f, DimensionUnit.Inch);
        DimensionOffset = new Measurement2(210f, DimensionUnit.Millimeter);
        Scale = 0.212f;
    }

    protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
