    
/// <summary>
/// Carries the same two style-dependent property sets as CompactPanelProfileA, chosen once in the
/// constructor from the global SketchRenderer.SketchStyle and assigned to FittingBase properties.
/// The extent getters re-read the style on each call and build a new Measurement2 every time. A
/// style change after construction therefore affects the extents but not the properties set here.
/// The only value that differs from profile A is the imperial major extent.
/// </summary>
sealed class CompactPanelProfileB : FittingBase
{
	public CompactPanelProfileB()
	{
    // Every non-metric style lands in this imperial branch. Several properties, among them
    // FooterKind, ContentHeight and IsCompact, are set only on the metric path below.
    if (SketchRenderer.SketchStyle != global::Alignment.metric)
    {
      Direction = ChangerKind.thickness;
      Alignment = AlignmentMode.center;
      Mode = FlangeKind.typeC;
      HeaderKind = ArrangementMode.black;
      Anchor = SortOrder.upper;
      Style = Priority.normal;
      SeparatorWidth = new Measurement2(5f, DimensionUnit.imperial);
      SeparatorHeight = new Measurement2(2f, DimensionUnit.imperial);
      ItemSpacing = new Measurement2(2f, DimensionUnit.imperial);
      LeftMargin = new Measurement2(7.5899f, DimensionUnit.imperial);
      Offset = new Measurement2(6f, DimensionUnit.imperial);
      Inset = new Measurement2(2f, DimensionUnit.imperial);
      BorderWidth = new Measurement2(3.125f, DimensionUnit.imperial);
      BodyWidth = new Measurement2(2.2874f, DimensionUnit.imperial);
      LabelOffset = new Measurement2(1.25f, DimensionUnit.imperial);
      Radius = new Measurement2(0.25f, DimensionUnit.imperial);
    }
    else
    {
      // Metric branch. It leaves BorderWidth, LabelOffset and Radius untouched, hides the element
      // through IsVisible and turns IsCompact on.
      Mode = FlangeKind.typeA;
      HeaderKind = ArrangementMode.black;
      FooterKind = ArrangementMode.codeBlack;
      ContentHeight = new Measurement2(80f, DimensionUnit.metric);
      Axis = Orientation2.no;
      Alignment = AlignmentMode.start;
      IsVisible = false;
      DefaultSize = new Measurement2(58f, DimensionUnit.metric);
      ThumbPosition = new Measurement2(74f, DimensionUnit.metric);
      Style = Priority.normal;
      Inset = new Measurement2(42f, DimensionUnit.metric);
      Offset = new Measurement2(65f, DimensionUnit.metric);
      Anchor = SortOrder.upper;
      SeparatorWidth = new Measurement2(50f, DimensionUnit.metric);
      SeparatorHeight = new Measurement2(40f, DimensionUnit.metric);
      RightMargin = new Measurement2(15.5f, DimensionUnit.metric);
      ItemSpacing = new Measurement2(50f, DimensionUnit.metric);
      LeftMargin = new Measurement2(98.5f, DimensionUnit.metric);
      Direction = ChangerKind.pressure;
      IsCompact = true;
      BodyWidth = new Measurement2(26f, DimensionUnit.metric);
    }
  
	}
  
  /// <summary>
  /// Yields 387 metric or 27 imperial, constructing a fresh value per read.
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
        return new Measurement2(27f, DimensionUnit.imperial);
      }
		}
	}
  
  
  /// <summary>
  /// The imperial result of 77.1875 is what sets this profile apart from CompactPanelProfileA,
  /// which returns 54.38889. The metric result of 1607 is the same in both.
  /// </summary>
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
        return new Measurement2(77.1875f, DimensionUnit.imperial);
      }
		}
	}
  
  
  /// <summary>
  /// Yields 325 metric, otherwise 19.685 imperial.
  /// </summary>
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
        return new Measurement2(19.685f, DimensionUnit.imperial);
      }
		}
	}
} 
