    
/// <summary>
/// Inherits every StandardFlowProfile setting and changes only the metric Origin, the Axis and the
/// three extents. The base constructor runs first, so its metric Origin of 1615 or 1610 is replaced
/// by 2190 here. StandardFlowProfile.OnFrameChanged then sets Origin to Frame.Height in metric
/// style, so 2190 lasts only until the first frame change.
/// </summary>
sealed class ExtendedFlowProfileA : StandardFlowProfile
{

  public ExtendedFlowProfileA() : base()
  {
    if (SketchRenderer.SketchStyle == global::Alignment.metric)
    {
      Origin = new Measurement2(2190f, DimensionUnit.metric);
      Axis = Orientation2.no;
    }
  }
  
  internal override Measurement2 MinorExtent
  {
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(387f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(15.2756f, DimensionUnit.imperial);
      }
		
    }
	
  }    
  
  
  internal override Measurement2 MajorExtent
  { 
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(1607f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(63.3071f, DimensionUnit.imperial);
      }
		}
	}
  
  
  internal override Measurement2 ExtraExtent
  { 
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(325f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(12.9528f, DimensionUnit.imperial);
      }
		}
	}
  
} 
