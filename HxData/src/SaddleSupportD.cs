/*
 * Configures a support variant whose shell diameter the caller may supply, leaving drawing to
 * ShellSketch. T and b go to the base as separate arguments, and blnSBE is passed on after a false
 * flag. The constructor body then overrides the base's sizing members.
 */
using System.Drawing;

public class SaddleSupportD : ShellSketch
{
	public SaddleSupportD(NozzleFlange par, NozzleFlange p_Name, NozzleFlange it, NozzleFlange od, NozzleFlange id, NozzleFlange dt, NozzleFlange rid, NozzleFlange nsb, Measurement2 wx, int num_of_supports, Measurement2 ln, Measurement2 T, Measurement2 b, Measurement2 s, bool blnSBE, int supported_on, bool isSimplified, Measurement2 RSO = null, Measurement2 RSI = null) :
		base(par, p_Name, it, od, id, dt, rid, nsb, wx, num_of_supports, ln, T, b, false, blnSBE, supported_on, isSimplified, RSO, RSI)
	{

	    // A null s falls back to 1120 mm. Otherwise the caller's Measurement2 is stored as given,
	    // without conversion.
	    if (s == null)
        {
	      ShellDiameter2 = new Measurement2(1120, DimensionUnit.Millimeter);
        }
	    else
	    {
	        ShellDiameter2 = s;
	    }
	    PlateSpan = new Measurement2(0.75f, DimensionUnit.Inch);
	    BaseInset = new Measurement2(2, DimensionUnit.Inch);
	    // DimensionOffset is given in inches here. Both override the base constructor's values.
	    DimensionOffset = new Measurement2(14.25f, DimensionUnit.Inch);
	    SupportLength = new Measurement2(31, DimensionUnit.Inch);
	    ExtraLength = new Measurement2(1.5f, DimensionUnit.Inch);
	    Scale = 0.106f;
	}

    /// <summary>
    /// Registers the resolver once, before any instance of this type exists.
    /// </summary>
    static SaddleSupportD()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
	
	
	/// <summary>
	/// Pure pass-through to the ShellSketch implementation.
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
