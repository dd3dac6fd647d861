/*
 * Builds a larger support variant with fixed sizes; its two drawing overrides pass straight
 * through to ShellSketch. Only the values assigned in the constructor set it apart.
 */
using System.Drawing;

public class SaddleSupportC : ShellSketch
{
	public SaddleSupportC(NozzleFlange par, NozzleFlange p_Name, NozzleFlange it, NozzleFlange od, NozzleFlange id, NozzleFlange dt, NozzleFlange rid, NozzleFlange nsb, Measurement2 wx, int num_of_supports, Measurement2 ln, Measurement2 T, bool blnSBE, int supported_on, bool isSimplified, Measurement2 RSO = null, Measurement2 RSI = null) :
		base(par, p_Name, it, od, id, dt, rid, nsb, wx, num_of_supports, ln, T, T, true, false, supported_on, isSimplified, RSO, RSI)
	{
        // Applied after the base constructor, these replace its defaults: a 38 inch
        // ShellDiameter2, 31 inch SupportLength and a scale of 0.106.
        BaseInset = new Measurement2(2, DimensionUnit.Inch);
        DimensionOffset = new Measurement2(295, DimensionUnit.Millimeter);
        ShellDiameter2 = new Measurement2(38, DimensionUnit.Inch);
        PlateSpan = new Measurement2(0.75f, DimensionUnit.Inch);
        SupportLength = new Measurement2(31, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1.5f, DimensionUnit.Inch);
        Scale = 0.106f;
	}

    /// <summary>
    /// Runs once per type before first use, so every instance sees the resolver registered.
    /// </summary>
    static SaddleSupportC()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
	
	
	protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
	{
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
	}

    /// <summary>
    /// Leg drawing is entirely the base class's.
    /// </summary>
    protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
	{
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
	}
	
}
