    
/// <summary>
/// A PressureProfileBase with a fixed imperial BorderWidth and, in metric style, sizes chosen per
/// pressure class. The constructor runs after the base one. OnFrameChanged assigns its
/// class-dependent values before the base handler validates imperial classes and sets Origin. Its
/// members match PressureProfileVariantC value for value.
/// </summary>
sealed class PressureProfileVariantB : PressureProfileBase
{
	public PressureProfileVariantB()
	{
		// Only imperial style changes anything here. The metric defaults from PressureProfileBase
		// stay until a frame is attached.
		if (SketchRenderer.SketchStyle != global::Alignment.metric)
		{
			BorderWidth = new Measurement2(11.1875f, DimensionUnit.imperial);
			LabelOffset = new Measurement2(2.25f, DimensionUnit.imperial);
		}
	} 
	
	protected override void OnFrameChanged()
	{ 
    // Handles only metric frames whose class is not X. Imperial frames and class X keep the values
    // already present.
    if (SketchRenderer.SketchStyle == global::Alignment.metric && Frame.PressureClass != HxData.Model.PressureClassCodes.X)
    {
      Kind = ArrangementMode.codeBlack;
      // Class N gives width 2694, shadow 2556, icon 65 and gap 440. Any other non-X class gives
      // 2794, 2626, 80 and gap 380.
      if (Frame.PressureClass == HxData.Model.PressureClassCodes.N)
      {
        MinimumWidth = new Measurement2(2694f, DimensionUnit.metric);
        ShadowSize = new Measurement2(2556f, DimensionUnit.metric);
        IconSize = new Measurement2(65f, DimensionUnit.metric);
        Gap = new AnchoredPoint(AnchorKind.headNut, 440f, DimensionUnit.metric);
      }
      else
      {
        MinimumWidth = new Measurement2(2794f, DimensionUnit.metric);
        ShadowSize = new Measurement2(2626f, DimensionUnit.metric);
        IconSize = new Measurement2(80f, DimensionUnit.metric);
        Gap = new AnchoredPoint(AnchorKind.headNut, 380f, DimensionUnit.metric);
      }
    }
		
    // Called after the class-specific values so the base handler's Origin assignment and imperial
    // class check come last.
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
        // Major extent of 3310 metric, larger than HighPressureProfileA's 2700, while the minor
        // and extra extents are the same.
        return new Measurement2(3310f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(130.3125f, DimensionUnit.imperial);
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
