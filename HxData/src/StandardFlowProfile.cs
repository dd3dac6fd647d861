    
/// <summary>
/// Base fitting profile for the flow profiles. It is not sealed, so ExtendedFlowProfileA and B
/// inherit its settings. The constructor picks one of three property sets: imperial, metric with
/// BoltFrameDrawer.ShowDetails, or metric without it. Both metric sets then share a common block of
/// assignments. On every frame change in metric style Origin becomes the frame height, so any
/// Origin written by a constructor lasts only until the first frame change.
/// </summary>
class StandardFlowProfile : FittingBase
{
	public StandardFlowProfile()
	{
    // The imperial block ends with a return, so none of the metric assignments below run,
    // including Layout, Mode, LabelOffset and Radius.
    if (SketchRenderer.SketchStyle != global::Alignment.metric)
    {
      HeaderKind = ArrangementMode.black;
      FooterKind = ArrangementMode.black;
      BorderWidth = new Measurement2(3.6272f, DimensionUnit.imperial);
      LeftMargin = new Measurement2(8.359f, DimensionUnit.imperial);
      RightMargin = new Measurement2(-0.877f, DimensionUnit.imperial);
      SeparatorWidth = new Measurement2(8f, DimensionUnit.imperial);
      SeparatorHeight = new Measurement2(4f, DimensionUnit.imperial);
      Inset = new Measurement2(3f, DimensionUnit.imperial);
      Offset = new Measurement2(10f, DimensionUnit.imperial);
      LabelScale = new Glyph(1f, DimensionUnit.imperial);
      Direction = ChangerKind.pressure;
      Alignment = AlignmentMode.center;
      Anchor = SortOrder.vertical;
      BodyWidth = new Measurement2(3.75f, DimensionUnit.imperial);
      DefaultSize = new Measurement2(7.5669f, DimensionUnit.imperial);
      ThumbPosition = new Measurement2(7.5669f, DimensionUnit.imperial);
      return;
    }
    
    // ShowDetails is a static flag read only here. Changing it later does not alter a profile that
    // has already been built.
    if (BoltFrameDrawer.ShowDetails)
    {
      // Detail view. It sets ContentHeight and a high Style, whereas the plain view below sets
      // ContentWidth, RightMargin and a low Style.
      HeaderKind = ArrangementMode.black;
      FooterKind = ArrangementMode.codeBlack;
      ContentHeight = new Measurement2(10f, DimensionUnit.metric);
      IsVisible = false;
      Alignment = AlignmentMode.center;
      DefaultSize = new Measurement2(192f, DimensionUnit.metric);
      ThumbPosition = new Measurement2(172f, DimensionUnit.metric);
      SeparatorWidth = new Measurement2(200f, DimensionUnit.metric);
      SeparatorHeight = new Measurement2(100f, DimensionUnit.metric);
      Style = Priority.high;
      Inset = new Measurement2(80f, DimensionUnit.metric);
      Offset = new Measurement2(220f, DimensionUnit.metric);
      // 1615 here against 1610 in the plain view. Derived constructors and OnFrameChanged can
      // replace it.
      Origin = new Measurement2(1615f, DimensionUnit.metric);
      BorderWidth = new Measurement2(74f, DimensionUnit.metric);
      BodyWidth = new Measurement2(120f, DimensionUnit.metric);
    }
    else
    {
      HeaderKind = ArrangementMode.codeBlack;
      FooterKind = ArrangementMode.codeBlack;
      ContentWidth = new Measurement2(125f, DimensionUnit.metric);
      IsVisible = false;
      Alignment = AlignmentMode.center;
      DefaultSize = new Measurement2(172.5f, DimensionUnit.metric);
      ThumbPosition = new Measurement2(191.5f, DimensionUnit.metric);
      RightMargin = new Measurement2(5f, DimensionUnit.metric);
      SeparatorWidth = new Measurement2(200f, DimensionUnit.metric);
      SeparatorHeight = new Measurement2(60f, DimensionUnit.metric);
      Style = Priority.low;
      Inset = new Measurement2(80f, DimensionUnit.metric);
      Offset = new Measurement2(220f, DimensionUnit.metric);
      Origin = new Measurement2(1610f, DimensionUnit.metric);
      BorderWidth = new Measurement2(70f, DimensionUnit.metric);
      BodyWidth = new Measurement2(120f, DimensionUnit.metric);
    }
    
    // Shared metric block, reached by both ShowDetails branches.
    Direction = ChangerKind.pressure;
    LeftMargin = new Measurement2(235f, DimensionUnit.metric);
    ItemSpacing = new Measurement2(90f, DimensionUnit.metric);
    IsCompact = true;
    
    Layout = ExportFormat.inch;
    Mode = FlangeKind.typeB;
    // 20 metric, compared with 1 imperial in the early-return branch.
    LabelScale = new Glyph(20f, DimensionUnit.metric);
    LabelOffset = new Measurement2(68f, DimensionUnit.metric);
    Radius = new Measurement2(12f, DimensionUnit.metric);
  
	}
  
  protected override void OnFrameChanged()
  { 
    // Only metric style copies the frame height into Origin. Imperial style leaves Origin as it
    // was, since neither constructor path here assigns it.
    if (SketchRenderer.SketchStyle == global::Alignment.metric)
    {
      Origin = Frame.Height;
    }
    
    // Runs after Origin is updated, so any use of Origin in the base handler sees the frame
    // height.
    base.OnFrameChanged();
  }
  
  /// <summary>
  /// The extents do not depend on ShowDetails. ExtendedFlowProfileA and B override all three.
  /// </summary>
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
        // 1017 metric, otherwise 40.0787 imperial, the smallest major extent of the flow profiles.
        return new Measurement2(1017f, DimensionUnit.metric);
      }
      else
      {
        return new Measurement2(40.0787f, DimensionUnit.imperial);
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
        return new Measurement2(11.9685f, DimensionUnit.imperial);
      }
		}
	}
       
       
} 
