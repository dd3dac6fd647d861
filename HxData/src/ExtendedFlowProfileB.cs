    
/// <summary>
/// Reuses StandardFlowProfile's settings and replaces only the metric Origin, the Axis and the
/// extents. Because the base constructor runs first, Origin becomes 2850 instead of 1615 or 1610.
/// The inherited OnFrameChanged then overwrites Origin with Frame.Height in metric style. Its major
/// extent (2197) and extra extent (330) are larger than those of ExtendedFlowProfileA.
/// </summary>
sealed class ExtendedFlowProfileB : StandardFlowProfile
{

  public ExtendedFlowProfileB() : base()
  {
    if (SketchRenderer.SketchStyle == global::Alignment.metric)
    {
      Origin = new Measurement2(2850f, DimensionUnit.metric);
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
        return new Measurement2(2197f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(86.5354f, DimensionUnit.imperial);
      }
		}
	}
  
  
  internal override Measurement2 ExtraExtent
  { 
    get
    {
      if ((SketchRenderer.SketchStyle == global::Alignment.metric))
      {
        return new Measurement2(330f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(12.7165f, DimensionUnit.imperial);
      }
		}
	}
  
} 
