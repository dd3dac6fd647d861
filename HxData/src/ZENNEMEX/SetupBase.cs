/*
 * Abstract FrameModel base that holds the presets shared by its subclasses, such as FrontSetup.
 * Its constructor sets imperial or metric values. Its frame-change step refuses some imperial
 * pressure classes and then ties SpanLength to the frame height. A subclass constructor runs after
 * this one, so its assignments replace these presets.
 */
using System;

#pragma warning disable 1591

namespace ZENNEMEX
{
internal abstract class SetupBase : FrameModel
{
public SetupBase()
{
// Imperial mode sets only a few fields; the rest keep whatever FrameModel gives them unless a
// subclass sets them.
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
this.LeftEndType = BoltMode.Extended;
this.TopClearance = new Dimension(15f , DimensionUnit.Inch);
this.Alignment = ArrowKind.Top;
this.LabelSize = new Dimension(16f , DimensionUnit.Inch);
this.ExtraOffset = new Dimension(4f , DimensionUnit.Inch);
this.LeftOffset = new Dimension(-7f , DimensionUnit.Inch);
this.RightOffset = new Dimension(10.8f , DimensionUnit.Inch);
this.LabelOffset = new Dimension(3.75f , DimensionUnit.Inch);
this.FrameType = BoltCount.One;
this.GuideGap = new Dimension(2.25f , DimensionUnit.Inch);
}
else
{
this.LeftEndType = BoltMode.Standard;
this.RightEndType = BoltMode.Standard;
this.SupportDepth = new Dimension(160f , DimensionUnit.Millimeter);
this.SecondarySupport = new Dimension(80f , DimensionUnit.Millimeter);
this.FrameType = BoltCount.None;
this.LeftOffset = new Dimension(0f , DimensionUnit.Millimeter);
this.LabelSize = new Dimension(300f , DimensionUnit.Millimeter);
this.ExtraOffset = new Dimension(60f , DimensionUnit.Millimeter);
this.RightOffset = new Dimension(232f , DimensionUnit.Millimeter);
this.LabelOffset = new Dimension(90f , DimensionUnit.Millimeter);
this.IsAutoLayout = false;
this.LayoutMode = BoltPattern.None;
this.FrameStyle = AlignKind.Center;
this.DefaultOffset = new Dimension(320f , DimensionUnit.Millimeter);
this.BoltOffset = new Dimension(250f , DimensionUnit.Millimeter);
this.IsSimple = true;
this.Orientation = Anchor2.Horizontal;
this.PlateMode = Anchor3.Both;
this.GuideSize = new Marker(20f , DimensionUnit.Millimeter);
this.GuideGap = new Dimension(68f , DimensionUnit.Millimeter);
this.InnerMargin = new Dimension(12f , DimensionUnit.Millimeter);
this.Direction = Emphasis.Normal;
this.TopGap = new Dimension(100f , DimensionUnit.Millimeter);
this.TopClearance = new Dimension(220f , DimensionUnit.Millimeter);
this.ShelfWidth = new Dimension(90f , DimensionUnit.Millimeter);
this.ClearanceOffset = new Dimension(72f , DimensionUnit.Millimeter);
this.Alignment = ArrowKind.Bottom;
}
}
protected override void OnFrameChanged()
{
if(SketchBase.CurrentMode == ComponentMode.Imperial)
{
// Imperial frames of classes F, R and V are refused with an exception whose text comes from the
// string table. The exception is thrown before LeftEndType or the base handling is touched, so the
// frame change does not finish for these classes.
switch(base.OwnerFrame.PressureClass)
{
case HxData.Model.PressureClassCodes.F:
case HxData.Model.PressureClassCodes.R:
case HxData.Model.PressureClassCodes.V:
throw new System.Exception(StringTable.GetText2(109473));
}
// This is reapplied on every accepted imperial frame change, so a LeftEndType changed since
// construction is put back to Extended.
this.LeftEndType = BoltMode.Extended;
}
base.OnFrameChanged();
// This is set after the base call, so the frame height replaces any SpanLength set by the base
// handling or by a subclass before it.
this.SpanLength = base.OwnerFrame.Height.Copy();
}
}
}
