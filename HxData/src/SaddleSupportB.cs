/*
 * Sets up a support variant with fixed sizing and leaves all drawing to ShellSketch. The
 * constructor picks the dimensions, and both drawing hooks only forward to the base.
 */
using System.Drawing;

public class SaddleSupportB : ShellSketch
{
	public SaddleSupportB(NozzleFlange par, NozzleFlange p_Name, NozzleFlange it, NozzleFlange od, NozzleFlange id, NozzleFlange dt, NozzleFlange rid, NozzleFlange nsb, Measurement2 wx, int num_of_supports, Measurement2 ln, Measurement2 T, bool blnSBE, int supported_on, bool isSimplified, Measurement2 RSO = null, Measurement2 RSI = null) :
		base(par, p_Name, it, od, id, dt, rid, nsb, wx, num_of_supports, ln, T, T, true, false, supported_on, isSimplified, RSO, RSI)
	{

        // These run after the base constructor and override its values. ShellDiameter2 is fixed at
        // 24 inches, and SupportLength is 14.
        BaseInset = new Measurement2(1, DimensionUnit.Inch);
        DimensionOffset = new Measurement2(205, DimensionUnit.Millimeter);
        ShellDiameter2 = new Measurement2(24, DimensionUnit.Inch);
        SupportLength = new Measurement2(14, DimensionUnit.Inch);
        PlateSpan = new Measurement2(0.5f, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1, DimensionUnit.Inch);
        Scale = 0.101f;
    }

    /// <summary>
    /// Runs once, before the first instance, so the resolver is in place before any drawing.
    /// </summary>
    static SaddleSupportB()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    /// <summary>
    /// Only delegates, so the plate layout and returned offset are ShellSketch's own.
    /// </summary>
    protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
