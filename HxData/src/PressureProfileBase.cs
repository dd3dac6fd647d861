/*
 * Holds the shared defaults and frame handling for the pressure profiles. The constructor fills
 * one of two property sets according to the global SketchRenderer.SketchStyle, and derived
 * constructors, which run afterwards, override individual values. Derived OnFrameChanged handlers
 * do their own assignments and then call this class's handler. That handler validates the pressure
 * class in imperial style, passes on to LayoutBase, and finally derives Origin from the frame
 * height.
 */
using System; 
    
/// <summary>
/// Overrides none of the extent properties; derived classes supply MinorExtent, MajorExtent and
/// ExtraExtent.
/// </summary>
abstract class PressureProfileBase : LayoutBase
{
	public PressureProfileBase()
	{
    // Imperial set. RightMargin is negative here (-7), while the metric set uses 0.
    if (SketchRenderer.SketchStyle != global::Alignment.metric)
    {
      HeaderKind = ArrangementMode.black;
      Offset = new Measurement2(15f, DimensionUnit.imperial);
      Direction = ChangerKind.thickness;
      SeparatorWidth = new Measurement2(16f, DimensionUnit.imperial);
      SeparatorHeight = new Measurement2(4f, DimensionUnit.imperial);
      RightMargin = new Measurement2(-7f, DimensionUnit.imperial);
      LeftMargin = new Measurement2(10.8f, DimensionUnit.imperial);
      ItemSpacing = new Measurement2(3.75f, DimensionUnit.imperial);
      Anchor = SortOrder.vertical;
      LabelOffset = new Measurement2(2.25f, DimensionUnit.imperial);
    }
    else
    {
      // Metric set. Derived classes change only Gap, Kind and the per-class sizes on top of it.
      HeaderKind = ArrangementMode.codeBlack;
      FooterKind = ArrangementMode.codeBlack;
      ContentWidth = new Measurement2(160f, DimensionUnit.metric);
      ContentHeight = new Measurement2(80f, DimensionUnit.metric);
      Anchor = SortOrder.upper;
      RightMargin = new Measurement2(0f, DimensionUnit.metric);
      SeparatorWidth = new Measurement2(300f, DimensionUnit.metric);
      SeparatorHeight = new Measurement2(60f, DimensionUnit.metric);
      LeftMargin = new Measurement2(232f, DimensionUnit.metric);
      ItemSpacing = new Measurement2(90f, DimensionUnit.metric);
      IsVisible = false;
      Axis = Orientation2.no;
      Alignment = AlignmentMode.center;
      DefaultSize = new Measurement2(320f, DimensionUnit.metric);
      ThumbPosition = new Measurement2(250f, DimensionUnit.metric);
      IsCompact = true;
      Layout = ExportFormat.inch;
      Mode = FlangeKind.typeD;
      LabelScale = new Glyph(20f, DimensionUnit.metric);
      LabelOffset = new Measurement2(68f, DimensionUnit.metric);
      Radius = new Measurement2(12f, DimensionUnit.metric);
      Style = Priority.low;
      Inset = new Measurement2(100f, DimensionUnit.metric);
      Offset = new Measurement2(220f, DimensionUnit.metric);
      BodyWidth = new Measurement2(90f, DimensionUnit.metric);
      BorderWidth = new Measurement2(72f, DimensionUnit.metric);
      Direction = ChangerKind.pressure;
    }
	}
  
  protected override void OnFrameChanged()
  { 
    if (SketchRenderer.SketchStyle != global::Alignment.metric)
    {
      // Imperial style rejects classes F, R and V by throwing, with the message taken from
      // StringTable. A derived handler has already made its assignments by then, so they stay
      // applied.
      switch (Frame.PressureClass)
      {
        case HxData.Model.PressureClassCodes.F:
        case HxData.Model.PressureClassCodes.R:
        case HxData.Model.PressureClassCodes.V:
        throw new System.Exception(StringTable.tne(110930));
      }
      
      // Reset on every accepted imperial frame change, replacing any HeaderKind set since
      // construction.
      HeaderKind = ArrangementMode.black;
    }
    
    base.OnFrameChanged();
    
    // Runs in both styles and after the LayoutBase handler, so for every frame that is not
    // rejected Origin ends up built from Frame.Height.
    Origin = Frame.Height.Clone();
  }
       
       
} 
