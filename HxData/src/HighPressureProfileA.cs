    
/// <summary>
/// Specializes PressureProfileBase for a profile whose metric sizes depend on the pressure class of
/// the attached Frame. The constructor adjusts Gap or LabelOffset after the base constructor has
/// filled in its defaults. OnFrameChanged sets the class-dependent values and then hands control to
/// the base handler. That handler can reject some imperial classes and finally sets Origin from the
/// frame height.
/// </summary>
sealed class HighPressureProfileA : PressureProfileBase
{
	public HighPressureProfileA()
	{
		if (SketchRenderer.SketchStyle == global::Alignment.metric)
		{
			Gap = new AnchoredPoint(AnchorKind.headNut, 625f, DimensionUnit.metric);
		}
		else
		{
			LabelOffset = new Measurement2(2.5f, DimensionUnit.imperial);
		}
	} 
	
	protected override void OnFrameChanged()
	{ 
    // In imperial style only classes H, W and U set BorderWidth. Any other class keeps the
    // previous BorderWidth, possibly one left by an earlier frame.
    if (SketchRenderer.SketchStyle != global::Alignment.metric)
    {
      switch (Frame.PressureClass)
      {
        case HxData.Model.PressureClassCodes.H:
        BorderWidth = new Measurement2(11.25f, DimensionUnit.imperial);
        break;
        
        case HxData.Model.PressureClassCodes.W:
        BorderWidth = new Measurement2(9.8125f, DimensionUnit.imperial);
        break;
        
        case HxData.Model.PressureClassCodes.U:
        BorderWidth = new Measurement2(9.6875f, DimensionUnit.imperial);
        break;
      }
    }
    else if (Frame.PressureClass != HxData.Model.PressureClassCodes.X)
    {
      Kind = ArrangementMode.codeBlack;
      // Class N gets the narrower set: width 2084, shadow 1950, icon 60 and gap 440. Every other
      // non-X class gets 2184, 2016, 80 and gap 380.
      if (Frame.PressureClass == HxData.Model.PressureClassCodes.N)
      {
        MinimumWidth = new Measurement2(2084f, DimensionUnit.metric);
        ShadowSize = new Measurement2(1950f, DimensionUnit.metric);
        IconSize = new Measurement2(60f, DimensionUnit.metric);
        Gap = new AnchoredPoint(AnchorKind.headNut, 440f, DimensionUnit.metric);
      }
      else
      {
        MinimumWidth = new Measurement2(2184f, DimensionUnit.metric);
        ShadowSize = new Measurement2(2016f, DimensionUnit.metric);
        IconSize = new Measurement2(80f, DimensionUnit.metric);
        Gap = new AnchoredPoint(AnchorKind.headNut, 380f, DimensionUnit.metric);
      }
    }
		
    // Called last, so the base handler can throw for imperial classes F, R and V and then
    // overwrite Origin after the assignments above.
    base.OnFrameChanged();
	}
  
  
  internal override Measurement2 MinorExtent
  { 
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(700f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(27.5625f, DimensionUnit.imperial);
      }
		}
	}
  
  
  internal override Measurement2 MajorExtent
  { 
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(2700f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(106.4375f, DimensionUnit.imperial);
      }
		}
	}
  
  
  internal override Measurement2 ExtraExtent
  { 
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(450f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(19.375f, DimensionUnit.imperial);
      }
		}
	}
} 
