using System;
using System.Drawing;

/// <summary>
/// Every offset, spacing, skew and taper method draws nothing and returns zero, so RenderAt is the
/// only method that produces output.
/// </summary>
public class NullTickRenderer:ShapeScaler{
	public override float ComputeOffset (Dimension srcComponent, Dimension dstComponent, Point dstLocation, Graphics g)
	{
		return 0f;
	}
	public override float ComputeSpacing (Dimension srcComponent, Dimension destComponent, Point dstLocation, Graphics g)
	{
		return 0f;
	}
	public override float ComputeSkew (Dimension srcComponent, Dimension destComponent, Point dstLocation, Graphics g)
	{
		return 0f;
	}
	public override float ComputeTaper (Dimension srcComponent, Dimension destComponent, Point dstLocation, Graphics g)
	{
		return 0f;
	}
	public override void RenderAt (Dimension srcComponent, Point dstLocation, Graphics g)
	{
		// loc is the top-left corner of an r-by-r box centred on dstLocation. The circle has
		// diameter r/2 and is inset by r/4, so it is also centred on dstLocation. For r = 24, loc
		// = dstLocation − (12,12) and the circle is 12 px across.
		PointF loc = PointF.Subtract(dstLocation,new SizeF(srcComponent.ToPixels()/2,srcComponent.ToPixels()/2));
		float r = srcComponent.ToPixels();
		g.FillEllipse(new SolidBrush(Color.White),new RectangleF(PointF.Add(loc,new SizeF(r/4,r/4)),new SizeF(r/2,r/2)));
		g.DrawEllipse(new Pen(Brushes.Black),new RectangleF(PointF.Add(loc,new SizeF(r/4,r/4)),new SizeF(r/2,r/2)));
		// The two lines form a cross through the centre, each r/6 long (from 5r/12 to 7r/12). With
		// r = 24, each line reaches 2 px either side of the centre.
		g.DrawLine(new Pen(Brushes.Black),PointF.Add(loc, new SizeF(r/2,r*5f/12)),PointF.Add(loc, new SizeF(r/2,r*7f/12)));
		g.DrawLine(new Pen(Brushes.Black),PointF.Add(loc, new SizeF(r*5f/12,r/2)),PointF.Add(loc, new SizeF(r*7f/12,r/2)));
	}
	/// <summary>
	/// These size queries all return zero, so no room is reserved for this renderer.
	/// </summary>
	public override float ComputeSpacingOf (Dimension srcComponent)
	{
		return 0f;
	}
	public override float ComputeOffsetOf (Dimension srcComponent)
	{
		return 0f;
	}
	public override float ComputeSkewOf (Dimension srcComponent)
	{
		return 0f;
	}
	public override float ComputeTaperOf (Dimension srcComponent)
	{
		return 0f;
	}
}
/// <summary>
/// Draws groups of four dashed lines spaced one endCap apart around a point, plus the same marker
/// as NullTickRenderer. Each Compute method returns the value of its matching ...Of method, which
/// is zero here.
/// </summary>
public class TickMarkRenderer:ShapeScaler{
	/// <summary>
	/// The step between successive lines in ComputeOffset and ComputeSpacing. ComputeSkew and
	/// ComputeTaper each build their own cap with the same value.
	/// </summary>
	Dimension endCap = new Dimension(0.25f,DimensionUnit.SQUARE);
	/// <summary>
	/// Draws four horizontal dashes, each srcComponent pixels long, running from x + d/2 to x +
	/// 1.5d. They sit at 1, 2, 3 and 4 endCap steps below dstLocation.
	/// </summary>
	public override float ComputeOffset (Dimension srcComponent, Dimension dstComponent, Point dstLocation, Graphics g)
	{
		System.Drawing.Pen p = new Pen(Brushes.Black);
		float desOffset = srcComponent.ToPixels();
		
		p.DashStyle=(System.Drawing.Drawing2D.DashStyle.Custom);
		p.DashPattern=(new float[]{6f,4f});
		// Subtracting negated sizes adds them. With d = 20 and endCap = 5 px, the lines run from
		// x+10 to x+30 at y+5, y+10, y+15 and y+20. Each offset is truncated to int on its own.
		g.DrawLine(p,Point.Subtract(dstLocation,new Size(-(int)(desOffset/2), -(int)(endCap.ToPixels()))),Point.Add(dstLocation,new Size((int)(desOffset*1.5), (int)(endCap.ToPixels()))));
		g.DrawLine(p,Point.Subtract(dstLocation,new Size(-(int)(desOffset/2), -(int)(2*endCap.ToPixels()))),Point.Add(dstLocation,new Size((int)(desOffset*1.5), (int)(2*endCap.ToPixels()))));
		g.DrawLine(p,Point.Subtract(dstLocation,new Size(-(int)(desOffset/2), -(int)(3*endCap.ToPixels()))),Point.Add(dstLocation,new Size((int)(desOffset*1.5), (int)(3*endCap.ToPixels()))));
		g.DrawLine(p,Point.Subtract(dstLocation,new Size(-(int)(desOffset/2), -(int)(4*endCap.ToPixels()))),Point.Add(dstLocation,new Size((int)(desOffset*1.5), (int)(4*endCap.ToPixels()))));
		return ComputeOffsetOf(srcComponent);
	}
	/// <summary>
	/// Moves the anchor up by four endCap steps before delegating, so the four lines end at the
	/// anchor instead of starting below it. With endCap = 5 px they fall at y−15, y−10, y−5 and y.
	/// Convert.ToInt32 rounds while ComputeOffset truncates, so for a fractional endCap the last
	/// line can miss y by a pixel.
	/// </summary>
	public override float ComputeSpacing (Dimension srcComponent, Dimension destComponent, Point dstLocation, Graphics g)
	{
		int rear = Convert.ToInt32(endCap.ToPixels()*4);
		dstLocation = Point.Subtract(dstLocation,new Size(0,rear));
		return ComputeOffset(srcComponent, destComponent,dstLocation,g);
	}
	/// <summary>
	/// Draws four vertical dashes of height srcComponent, centred on dstLocation.Y, at x = X − xPos
	/// + k·cap for k = 1 to 4. With xPos = 40 and cap = 5 px they sit at X−35, X−30, X−25 and X−20.
	/// </summary>
	public override float ComputeSkew (Dimension srcComponent, Dimension destComponent, Point dstLocation, Graphics g)
	{
		float xPos = destComponent.ToPixels();
		System.Drawing.Pen p2 = new Pen(Brushes.Black);
		Dimension cap= new Dimension(0.25f,DimensionUnit.SQUARE);
		float top = srcComponent.ToPixels();
		p2.DashStyle=(System.Drawing.Drawing2D.DashStyle.Custom);
		p2.DashPattern=(new float[]{6f,4f});
		g.DrawLine(p2,Point.Subtract(dstLocation,new Size((int)(xPos-cap.ToPixels()),(int)(top/2))),Point.Subtract(dstLocation,new Size((int)(xPos-cap.ToPixels()),-(int)(top/2))));
		g.DrawLine(p2,Point.Subtract(dstLocation,new Size((int)(xPos-2*cap.ToPixels()),(int)(top/2))),Point.Subtract(dstLocation,new Size((int)(xPos-2*cap.ToPixels()),-(int)(top/2))));
		g.DrawLine(p2,Point.Subtract(dstLocation,new Size((int)(xPos-3*cap.ToPixels()),(int)(top/2))),Point.Subtract(dstLocation,new Size((int)(xPos-3*cap.ToPixels()),-(int)(top/2))));
		g.DrawLine(p2,Point.Subtract(dstLocation,new Size((int)(xPos-4*cap.ToPixels()),(int)(top/2))),Point.Subtract(dstLocation,new Size((int)(xPos-4*cap.ToPixels()),-(int)(top/2))));
		return ComputeSkewOf(srcComponent);
	}
	/// <summary>
	/// Mirrors ComputeSkew by adding instead of subtracting, so the same dashes fall to the right
	/// of the anchor, at X+35 down to X+20 in that example.
	/// </summary>
	public override float ComputeTaper (Dimension srcComponent, Dimension destComponent, Point dstLocation, Graphics g)
	{
		float xPos = destComponent.ToPixels();
		Dimension cap= new Dimension(0.25f,DimensionUnit.SQUARE);
		float top = srcComponent.ToPixels();
		Pen p2 = new Pen(Brushes.Black);
		p2.DashStyle=(System.Drawing.Drawing2D.DashStyle.Custom);
		p2.DashPattern=(new float[]{6f,4f});
		g.DrawLine(p2,Point.Add(dstLocation,new Size((int)(xPos-cap.ToPixels()),(int)(top/2))),Point.Add(dstLocation,new Size((int)(xPos-cap.ToPixels()),-(int)(top/2))));
		g.DrawLine(p2,Point.Add(dstLocation,new Size((int)(xPos-2*cap.ToPixels()),(int)(top/2))),Point.Add(dstLocation,new Size((int)(xPos-2*cap.ToPixels()),-(int)(top/2))));
		g.DrawLine(p2,Point.Add(dstLocation,new Size((int)(xPos-3*cap.ToPixels()),(int)(top/2))),Point.Add(dstLocation,new Size((int)(xPos-3*cap.ToPixels()),-(int)(top/2))));
		g.DrawLine(p2,Point.Add(dstLocation,new Size((int)(xPos-4*cap.ToPixels()),(int)(top/2))),Point.Add(dstLocation,new Size((int)(xPos-4*cap.ToPixels()),-(int)(top/2))));
		return ComputeTaperOf(srcComponent);
	}
	/// <summary>
	/// Same drawing as NullTickRenderer.RenderAt: a white circle with a cross, centred on
	/// dstLocation.
	/// </summary>
	public override void RenderAt (Dimension srcComponent, Point dstLocation, Graphics g)
	{
		PointF loc = PointF.Subtract(dstLocation,new SizeF(srcComponent.ToPixels()/2,srcComponent.ToPixels()/2));
		float r = srcComponent.ToPixels();
		g.FillEllipse(new SolidBrush(Color.White),new RectangleF(PointF.Add(loc,new SizeF(r/4,r/4)),new SizeF(r/2,r/2)));
		g.DrawEllipse(new Pen(Brushes.Black),new RectangleF(PointF.Add(loc,new SizeF(r/4,r/4)),new SizeF(r/2,r/2)));
		g.DrawLine(new Pen(Brushes.Black),PointF.Add(loc, new SizeF(r/2,r*5f/12)),PointF.Add(loc, new SizeF(r/2,r*7f/12)));
		g.DrawLine(new Pen(Brushes.Black),PointF.Add(loc, new SizeF(r*5f/12,r/2)),PointF.Add(loc, new SizeF(r*7f/12,r/2)));
	}
	/// <summary>
	/// All zero, so the drawing done by the Compute methods never changes the values they return.
	/// </summary>
	public override float ComputeSpacingOf (Dimension srcComponent)
	{
		return 0f;
	}
	public override float ComputeOffsetOf (Dimension srcComponent)
	{
		return 0f;
	}
	public override float ComputeSkewOf (Dimension srcComponent)
	{
		return 0f;
	}
	public override float ComputeTaperOf (Dimension srcComponent)
	{
		return 0f;
	}
}
