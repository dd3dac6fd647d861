/*
 * Draws a support with its own base plates and bent legs, overriding both drawing hooks of
 * ShellSketch rather than using the base versions. The constructor body runs after the base
 * constructor, so its values replace the base's sizing members. DrawBase places one plate outside
 * each support and returns an offset. DrawLegs outlines both legs, bends each foot outward with a
 * quarter-circle band, then paints white strips over parts of what it drew. Left-side shapes are
 * offsets from p and right-side ones from pAfterPlates.
 */
using System.Windows.Forms;
using System.Drawing;

public class SaddleSupportA : ShellSketch
{
	public SaddleSupportA(NozzleFlange par, NozzleFlange p_Name, NozzleFlange it, NozzleFlange od, NozzleFlange id, NozzleFlange dt, NozzleFlange rid, NozzleFlange nsb, Measurement2 wx, int num_of_supports, Measurement2 ln, Measurement2 T, bool blnSBE, int supported_on, bool isSimplified, Measurement2 RSO = null, Measurement2 RSI = null) :
		base(par, p_Name, it, od, id, dt, rid, nsb, wx, num_of_supports, ln, T, T, true, false, supported_on, isSimplified, RSO, RSI)
	{
        
        // These values replace whatever the ShellSketch constructor set. ShellDiameter2 is a fixed
        // 14 inches here, not a parameter.
        BaseInset                                       = new Measurement2(1, DimensionUnit.Inch);
        DimensionOffset                                 = new Measurement2(113, DimensionUnit.Millimeter);
        ShellDiameter2                                  = new Measurement2(14,   DimensionUnit.Inch);
        PlateSpan                                       = new Measurement2(0.5f, DimensionUnit.Inch);
        SupportLength                                   = new Measurement2(9, DimensionUnit.Inch);
        ExtraLength                                     = new Measurement2(1, DimensionUnit.Inch);
        Scale                                           = 0.098f;
    }

    /// <summary>
    /// Runs once per type, before the first instance is created, so the resolver is registered
    /// before any drawing.
    /// </summary>
    static SaddleSupportA()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
	
	protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
	{
        // A Size with a negative height moves the point down. The plate spans from ScaleUp(4.5) to
        // ScaleUp(0.5) left of the ToLeftEdgeOfLeftSupport offset, leaving a ScaleUp(0.5) gap.
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new System.Drawing.Size( (int)(ToLeftEdgeOfLeftSupport + Measurement2.ScaleUp(4.5f)) , -(int)(shellDiameter.ToAlternateValue()/2 + SupportLength.ToAlternateValue()- Measurement2.ScaleUp(0.5f)) )), new System.Drawing.Size((int)Measurement2.ScaleUp(4), (int)supportThickness.ToAlternateValue())));

        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(pAfterPlates, new System.Drawing.Size((int)(ToLeftEdgeOfRightSupport + supportThickness.ToAlternateValue() + Measurement2.ScaleUp(0.5f)), (int)(shellDiameter.ToAlternateValue() / 2 + SupportLength.ToAlternateValue() - Measurement2.ScaleUp(0.5f)))), new System.Drawing.Size((int)Measurement2.ScaleUp(4)+1, (int)supportThickness.ToAlternateValue())));

        // The result is the right plate's far end (start ToLeftEdgeOfRightSupport + thickness +
        // ScaleUp(0.5), plus width ScaleUp(4)), pulled back by ScaleUpInt(6).
        return ToLeftEdgeOfRightSupport + supportThickness.ToAlternateValue() + Measurement2.ScaleUp(4.5f) - Measurement2.ScaleUpInt(6); 
	}

    protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // The white fill erases earlier drawing under the leg before the outline goes on. The fill
        // is ScaleUp(0.5) shorter than the outline, so the strip at the leg's foot is not erased.
        g.FillRectangle(Brushes.White,new Rectangle(Point.Subtract(p, new System.Drawing.Size((int)ToLeftEdgeOfLeftSupport, -(int)(shellDiameter.ToAlternateValue() / 4))), new System.Drawing.Size((int)supportThickness.ToAlternateValue(), (int)(ToBase - shellDiameter.ToAlternateValue() / 4 - Measurement2.ScaleUp(1)))));

        g.DrawRectangle(Pens.Black,new Rectangle(Point.Subtract(p, new System.Drawing.Size((int)ToLeftEdgeOfLeftSupport, -(int)(shellDiameter.ToAlternateValue() / 4))),new System.Drawing.Size((int)supportThickness.ToAlternateValue(),(int)(ToBase - (shellDiameter.ToAlternateValue() / 4) - Measurement2.ScaleUp(0.5f)))));

        g.FillRectangle(Brushes.White, new Rectangle(Point.Add(pAfterPlates, new System.Drawing.Size((int)ToLeftEdgeOfRightSupport, (int)(shellDiameter.ToAlternateValue()/4))), new System.Drawing.Size((int)supportThickness.ToAlternateValue(), (int)(ToBase - (int)(shellDiameter.ToAlternateValue() / 4) - Measurement2.ScaleUp(1)))));
 
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(pAfterPlates, new System.Drawing.Size((int)ToLeftEdgeOfRightSupport, (int)(shellDiameter.ToAlternateValue()/4))), new System.Drawing.Size((int)supportThickness.ToAlternateValue(), (int)(ToBase - (int)(shellDiameter.ToAlternateValue() / 4) - Measurement2.ScaleUp(0.5f)))));

        Point legPos;
        Point rightLegPos;
        Rectangle arcRect;
        Rectangle centerRect;
        
        // The outer radius is ScaleUp(0.5) plus the thickness. Shrinking the arc square by the
        // thickness leaves an inner radius near ScaleUp(0.5), so the band is as wide as the leg.
        float Radius = (float)(Measurement2.ScaleUp(0.5f)  + supportThickness.ToAlternateValue());
        // This puts the left arc's center ScaleUp(0.5) left of the leg and ScaleUp(0.5) above
        // ToBase. With y pointing down, the arc from 0 to 90 degrees starts on the leg's two sides
        // and curves left, ending at ToBase + thickness (outer) and ToBase (inner).
        legPos = Point.Add(p, new System.Drawing.Size((int)(-ToLeftEdgeOfLeftSupport - Measurement2.ScaleUp(0.5f) - Radius), (int)(ToBase - Measurement2.ScaleUp(0.5f) - Radius)));
        rightLegPos = Point.Add(pAfterPlates, new System.Drawing.Size((int)ToLeftEdgeOfRightSupport, (int)(ToBase - Measurement2.ScaleUp(0.5f) - Radius)));
        // From here on, Radius is the side of each arc's bounding square.
        Radius *= 2;
        arcRect = new Rectangle(legPos, new System.Drawing.Size((int)Radius, (int)Radius));
        centerRect = arcRect;
        // Rectangle is a value type, so this shrinks only the copy. Inflating by minus half the
        // size collapses it to a zero- or one-pixel rectangle at the arc's center.
        centerRect.Inflate(new System.Drawing.Size(-centerRect.Size.Width / 2, -centerRect.Size.Height / 2));
        g.DrawRectangle(Pens.Black, centerRect);
        g.DrawArc(Pens.Black, arcRect, 0, 90);
        arcRect.Inflate(new System.Drawing.Size(-(int)supportThickness.ToAlternateValue(), -(int)supportThickness.ToAlternateValue()));
        g.DrawArc(Pens.Black, arcRect, 0, 90);

    	arcRect = new Rectangle(rightLegPos, new System.Drawing.Size((int)Radius, (int)Radius));
    	// Start 180 with sweep -90 runs counterclockwise from the leftmost point to the bottom, so
    	// this foot curves right.
    	g.DrawArc(Pens.Black, arcRect, 180, -90);
        arcRect.Inflate(new System.Drawing.Size(-(int)supportThickness.ToAlternateValue(), -(int)supportThickness.ToAlternateValue()));
    	g.DrawArc(Pens.Black, arcRect, 180, -90);

        // Whites out a ScaleUp(0.75) wide piece of the foot band, ScaleUp(1) to ScaleUp(0.25) left
        // of the leg. The one-pixel inset keeps the lines at ToBase and ToBase + thickness.
        g.FillRectangle(Brushes.White,new Rectangle(Point.Add(p, new System.Drawing.Size((int)(-ToLeftEdgeOfLeftSupport - Measurement2.ScaleUp(1)), (int)(ToBase + 1))), new System.Drawing.Size((int)Measurement2.ScaleUp(0.75f), (int)supportThickness.ToAlternateValue() - 2)));
    
    	g.FillRectangle(Brushes.White,new Rectangle(Point.Add(pAfterPlates, new System.Drawing.Size((int)(ToLeftEdgeOfRightSupport + Measurement2.ScaleUp(1) - 2f), (int)(ToBase + 1))), new System.Drawing.Size((int)Measurement2.ScaleUp(0.75f), (int)(supportThickness.ToAlternateValue() - 2f))));

        // Whites out a ScaleUp(1) tall band inside each leg that ends ScaleUp(0.4) above the
        // plates' top. The one-pixel side insets keep the leg outlines.
        g.FillRectangle(Brushes.White, new Rectangle(Point.Add(p,new System.Drawing.Size((int)(-ToLeftEdgeOfLeftSupport + 1),(int)(shellDiameter.ToAlternateValue()/2 + SupportLength.ToAlternateValue()- Measurement2.ScaleUp(1.9f)))), new System.Drawing.Size((int)(supportThickness.ToAlternateValue()-2),(int)Measurement2.ScaleUp(1))));
 
		g.FillRectangle(Brushes.White,new Rectangle(Point.Add(pAfterPlates, new System.Drawing.Size((int)(ToLeftEdgeOfRightSupport + 1), (int)(shellDiameter.ToAlternateValue() / 2 + SupportLength.ToAlternateValue() - Measurement2.ScaleUp(1.9f)))), new System.Drawing.Size((int)(supportThickness.ToAlternateValue()-2), (int)Measurement2.ScaleUp(1))));
 	
 	}

	
}
