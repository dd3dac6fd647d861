/*
 * Applies fixed DamperSetup layout values that depend on the drawing mode. The constructor fills
 * one of three presets: imperial, metric while DiagramPainter.IsLocked, or plain metric.
 * OnFrameChanged then adds values that depend on the owner frame's pressure class and hands off to
 * the base handling. The imperial test always comes first, so IsLocked only chooses between the
 * two metric presets. The BasePanel properties return fixed panel sizes for each mode.
 */
#pragma warning disable 1591

namespace ZENNEMEX
{
internal sealed class ComfortSetup : DamperSetup
{
public ComfortSetup()
{
// The mode is read once, here, so these presets follow the mode in force when the object is built.
// The BasePanel getters below read the mode again on every access.
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
this.Alignment = ArrowKind.Top;
this.LeftEndType = BoltMode.Extended;
this.RightEndType = BoltMode.Extended;
this.LabelSize = new Dimension(8f , DimensionUnit.Inch);
this.ExtraOffset = new Dimension(4f , DimensionUnit.Inch);
this.LeftOffset = new Dimension(-1f , DimensionUnit.Inch);
this.LabelOffset = new Dimension(2f , DimensionUnit.Inch);
this.RightOffset = new Dimension(7.16f , DimensionUnit.Inch);
this.Direction = Emphasis.Light;
this.TopGap = new Dimension(2.88f , DimensionUnit.Inch);
this.TopClearance = new Dimension(10f , DimensionUnit.Inch);
this.PlateMode = Anchor3.Both;
this.InnerMargin = new Dimension(0.25f , DimensionUnit.Inch);
this.GuideGap = new Dimension(2.25f , DimensionUnit.Inch);
this.ResolvedOffset = new Dimension(7.25f , DimensionUnit.Inch);
this.GuideSize = new Marker(0.75f , DimensionUnit.Inch);
this.ClearanceOffset = new Dimension(3.8f , DimensionUnit.Inch);
this.ShelfWidth = new Dimension(3.2126f , DimensionUnit.Inch);
this.FrameStyle = AlignKind.Center;
this.DefaultOffset = new Dimension(6.36f , DimensionUnit.Inch);
this.BoltOffset = new Dimension(6.36f , DimensionUnit.Inch);
}
else if(DiagramPainter.IsLocked)
{
// This locked metric preset differs from the plain metric one below in several values:
// LeftEndType, SecondarySupport instead of SupportDepth, DefaultOffset 168.5 vs 165.5 mm,
// BoltOffset 157.5 vs 164.5 mm, LeftOffset -5 vs -10 mm, Direction, SpanLength 2487 vs 2475 mm and
// ShelfWidth 83 vs 90 mm. It also adds a FlangeWidth of 93 mm.
this.LeftEndType = BoltMode.Extended;
this.RightEndType = BoltMode.Standard;
this.SecondarySupport = new Dimension(10f , DimensionUnit.Millimeter);
this.LayoutMode = BoltPattern.None;
this.FrameStyle = AlignKind.Center;
this.IsAutoLayout = false;
this.DefaultOffset = new Dimension(168.5f , DimensionUnit.Millimeter);
this.BoltOffset = new Dimension(157.5f , DimensionUnit.Millimeter);
this.LeftOffset = new Dimension(-5f , DimensionUnit.Millimeter);
this.LabelSize = new Dimension(200f , DimensionUnit.Millimeter);
this.ExtraOffset = new Dimension(60f , DimensionUnit.Millimeter);
this.RightOffset = new Dimension(198f , DimensionUnit.Millimeter);
this.LabelOffset = new Dimension(90f , DimensionUnit.Millimeter);
this.IsSimple = true;
this.Orientation = Anchor2.Horizontal;
this.PlateMode = Anchor3.Both;
this.GuideSize = new Marker(20f , DimensionUnit.Millimeter);
this.GuideGap = new Dimension(68f , DimensionUnit.Millimeter);
this.InnerMargin = new Dimension(12f , DimensionUnit.Millimeter);
this.Direction = Emphasis.Strong;
this.TopGap = new Dimension(80f , DimensionUnit.Millimeter);
this.TopClearance = new Dimension(220f , DimensionUnit.Millimeter);
this.SpanLength = new Dimension(2487f , DimensionUnit.Millimeter);
this.ClearanceOffset = new Dimension(82f , DimensionUnit.Millimeter);
this.ShelfWidth = new Dimension(83f , DimensionUnit.Millimeter);
this.FlangeWidth = new Dimension(93f , DimensionUnit.Millimeter);
}
else
{
// This is the plain metric preset, used only when the mode is not imperial and the painter is not
// locked.
this.LeftEndType = BoltMode.Standard;
this.RightEndType = BoltMode.Standard;
this.SupportDepth = new Dimension(100f , DimensionUnit.Millimeter);
this.IsAutoLayout = false;
this.LayoutMode = BoltPattern.None;
this.FrameStyle = AlignKind.Center;
this.DefaultOffset = new Dimension(165.5f , DimensionUnit.Millimeter);
this.BoltOffset = new Dimension(164.5f , DimensionUnit.Millimeter);
this.LeftOffset = new Dimension(-10f , DimensionUnit.Millimeter);
this.LabelSize = new Dimension(200f , DimensionUnit.Millimeter);
this.ExtraOffset = new Dimension(60f , DimensionUnit.Millimeter);
this.RightOffset = new Dimension(198f , DimensionUnit.Millimeter);
this.LabelOffset = new Dimension(90f , DimensionUnit.Millimeter);
this.IsSimple = true;
this.Orientation = Anchor2.Horizontal;
this.PlateMode = Anchor3.Both;
this.GuideSize = new Marker(20f , DimensionUnit.Millimeter);
this.GuideGap = new Dimension(68f , DimensionUnit.Millimeter);
this.InnerMargin = new Dimension(12f , DimensionUnit.Millimeter);
this.Direction = Emphasis.Normal;
this.TopGap = new Dimension(80f , DimensionUnit.Millimeter);
this.TopClearance = new Dimension(220f , DimensionUnit.Millimeter);
this.SpanLength = new Dimension(2475f , DimensionUnit.Millimeter);
this.ClearanceOffset = new Dimension(82f , DimensionUnit.Millimeter);
this.ShelfWidth = new Dimension(90f , DimensionUnit.Millimeter);
}
}
/// <summary>
/// These values are assigned before base.OnFrameChanged so the base handling runs with them. In
/// imperial mode, only pressure class code 11 gets a LinkSettings here; any other imperial class
/// leaves LinkSettings as it was.
/// </summary>
protected override void OnFrameChanged()
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
if((int)base.OwnerFrame.PressureClass == 11)
this.LinkSettings = new AnchoredShape(Anchor.Left , new Dimension(17.75f , DimensionUnit.Inch));
}
else if(DiagramPainter.IsLocked)
{
// Locked metric mode sets the 444 mm link whatever the pressure class is. The S, T and P branches
// below therefore apply only when the painter is unlocked.
this.LinkSettings = new AnchoredShape(Anchor.Left , 444f , DimensionUnit.Millimeter);
}
else if(base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.S)
{
// Metric class S sets its end type and margins instead of a link. It also replaces the
// constructor's 82 mm ClearanceOffset with 85 mm. Metric classes other than S, T and P set nothing
// in this method before the base call.
this.BottomEndType = BoltMode.Closed;
this.RightMargin = new Dimension(1361f , DimensionUnit.Millimeter);
this.LeftMargin = new Dimension(125f , DimensionUnit.Millimeter);
this.ClearanceOffset = new Dimension(85f , DimensionUnit.Millimeter);
}
else if(base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.T)
this.LinkSettings = new AnchoredShape(Anchor.Left , 398f , DimensionUnit.Millimeter);
else if(base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.P)
this.LinkSettings = new AnchoredShape(Anchor.Left , 430f , DimensionUnit.Millimeter);
base.OnFrameChanged();
// This runs after the base call, so in imperial mode SpanLength follows the owner frame's Height
// even if the base handling assigned it.
if(SketchBase.CurrentMode == ComponentMode.Imperial)
this.SpanLength = base.OwnerFrame.Height;
}
/// <summary>
/// The panel sizes are constants per mode, for example 22.4375 in or 570 mm wide. They do not
/// depend on the pressure class.
/// </summary>
internal override Dimension BasePanelWidth
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(22.4375f , DimensionUnit.Inch);
else
return new Dimension(570f , DimensionUnit.Millimeter);
}
}
internal override Dimension BasePanelHeight
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(67.6875f , DimensionUnit.Inch);
else
return new Dimension(1720f , DimensionUnit.Millimeter);
}
}
internal override Dimension BasePanelDepth
{
get
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
return new Dimension(15.25f , DimensionUnit.Inch);
else
return new Dimension(360f , DimensionUnit.Millimeter);
}
}
}
}
