/*
 * Builds a support variant whose shell diameter can come from the caller, with every drawing step
 * handled by ShellSketch. T, b and blnSBE go to the base constructor, and the body then sets this
 * variant's sizes.
 */
using System.Drawing;

public class SaddleSupportG : ShellSketch
{
	public SaddleSupportG(NozzleFlange par, NozzleFlange p_Name, NozzleFlange it, NozzleFlange od, NozzleFlange id, NozzleFlange dt, NozzleFlange rid, NozzleFlange nsb, Measurement2 wx, int num_of_supports, Measurement2 ln, Measurement2 T, Measurement2 b, Measurement2 s, bool blnSBE, int supported_on, bool isSimplified, Measurement2 RSO = null, Measurement2 RSI = null) :
		base(par, p_Name, it, od, id, dt, rid, nsb, wx, num_of_supports, ln, T, b, false, blnSBE, supported_on, isSimplified, RSO, RSI)
	{
        // A null s selects the 368 mm default; a given s is stored without conversion.
        if (s == null)
        {
            ShellDiameter2 = new Measurement2(368, DimensionUnit.Millimeter);
        }
        else
        {
            ShellDiameter2 = s;
        }
        PlateSpan = new Measurement2(0.25f, DimensionUnit.Inch);
        BaseInset = new Measurement2(1, DimensionUnit.Inch);
        // DimensionOffset (108 mm) and SupportLength (18 inches) replace the base constructor's
        // values.
        DimensionOffset = new Measurement2(108, DimensionUnit.Millimeter);
        SupportLength = new Measurement2(18, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1, DimensionUnit.Inch);
        Scale = 0.106f;
	    
	}

    /// <summary>
    /// Registers the resolver once before this type is first used.
    /// </summary>
    static SaddleSupportG()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
	
	
	protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
	{
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
	}

	/// <summary>
	/// Delegates leg drawing to ShellSketch unchanged.
	/// </summary>
	protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
	{
	    base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
	}
	
}
