/// <summary>
/// The drawing sizes the frame painters read that no preset, table or recompute sets. They keep
/// these defaults (inches) until a preset sets them; an offset that is zero moves nothing.
/// </summary>
public abstract partial class FrameModel
{
  /// <summary>The height of the post marker and of the base plate under a two-post frame.</summary>
  internal Dimension PlateHeight { get; set; } = new Dimension(0.75f, DimensionUnit.Imperial);

  /// <summary>The base of the post marker; added to PlateHeight for the base plate.</summary>
  internal Dimension PlateOffset { get; set; } = new Dimension(0.25f, DimensionUnit.Imperial);

  /// <summary>How far the side-view cell is moved down; only a positive value moves it.</summary>
  internal Dimension CellOffset { get; set; } = new Dimension(0f, DimensionUnit.Imperial);

  /// <summary>The back post label box beside the side view.</summary>
  internal Dimension LabelWidth { get; set; } = new Dimension(2f, DimensionUnit.Imperial);

  internal Dimension LabelHeight { get; set; } = new Dimension(3f, DimensionUnit.Imperial);

  /// <summary>The guide bar profile drawn at the foot of the frame: its bar width, the shaft length
  /// above it, the head span beside it, a half profile's height and the pointer's drop.</summary>
  internal Dimension ArrowWidth { get; set; } = new Dimension(0.5f, DimensionUnit.Imperial);

  internal Dimension ArrowLength { get; set; } = new Dimension(2f, DimensionUnit.Imperial);

  internal Dimension ArrowSpan { get; set; } = new Dimension(1.5f, DimensionUnit.Imperial);

  internal Dimension ArrowHeight { get; set; } = new Dimension(1f, DimensionUnit.Imperial);

  internal Dimension ArrowOffset { get; set; } = new Dimension(0.25f, DimensionUnit.Imperial);

  /// <summary>The reach of the profile; a second profile is drawn only when it is shorter than
  /// ArrowLength.</summary>
  internal Dimension ArrowReach { get; set; } = new Dimension(2f, DimensionUnit.Imperial);

  /// <summary>The tab beside a double profile.</summary>
  internal Dimension TabWidth { get; set; } = new Dimension(1f, DimensionUnit.Imperial);

  internal Dimension TabHeight { get; set; } = new Dimension(0.5f, DimensionUnit.Imperial);

  /// <summary>What the upper guide bar reaches past its length, with and without a back post.</summary>
  internal Dimension BackPostLength { get; set; } = new Dimension(0f, DimensionUnit.Imperial);

  internal Dimension GuideOverhang { get; set; } = new Dimension(0f, DimensionUnit.Imperial);

  /// <summary>The dashed height line rises by TotalHeight less BaseHeight.</summary>
  internal Dimension TotalHeight { get; set; } = new Dimension(0f, DimensionUnit.Imperial);

  internal Dimension BaseHeight { get; set; } = new Dimension(0f, DimensionUnit.Imperial);

  /// <summary>The nut below a double bottom end; its edges are drawn at 0.9 and 1.0 of it.</summary>
  internal Dimension NutHeight { get; set; } = new Dimension(1f, DimensionUnit.Imperial);
}
