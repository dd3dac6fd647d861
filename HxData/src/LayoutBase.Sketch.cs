/// <summary>
/// The drawing sizes the bolted frame drawing (BoltFrameDrawer) reads that no preset, table or
/// recompute sets: FrameModel.Sketch.cs's sizes under the names this drawing gives them, with the
/// same defaults (inches). An offset that is zero moves nothing.
/// </summary>
public abstract partial class LayoutBase
{
    /// <summary>The height of the post marker and of the base plate under a two-post frame.</summary>
    internal Measurement2 PlateHeight { get; set; } = new Measurement2(0.75f, DimensionUnit.Inches);

    /// <summary>The base of the post marker; added to PlateHeight for the base plate.</summary>
    internal Measurement2 PlateOffset { get; set; } = new Measurement2(0.25f, DimensionUnit.Inches);

    /// <summary>How far the side-view frame is moved down; only a positive value moves it.</summary>
    internal Measurement2 FrameOffset { get; set; } = new Measurement2(0f, DimensionUnit.Inches);

    /// <summary>The back post box beside the side view.</summary>
    internal Measurement2 BackPostWidth { get; set; } = new Measurement2(2f, DimensionUnit.Inches);

    internal Measurement2 BackPostHeight { get; set; } = new Measurement2(3f, DimensionUnit.Inches);

    /// <summary>The guide bar profile at the foot of the frame: its bar width, the height above it,
    /// the length beside it, a raised profile's height and the bolt's drop.</summary>
    internal Measurement2 ChangerWidth { get; set; } = new Measurement2(0.5f, DimensionUnit.Inches);

    internal Measurement2 ChangerHeight { get; set; } = new Measurement2(2f, DimensionUnit.Inches);

    internal Measurement2 ChangerLength { get; set; } = new Measurement2(1.5f, DimensionUnit.Inches);

    internal Measurement2 RaisedChangerHeight { get; set; } = new Measurement2(1f, DimensionUnit.Inches);

    internal Measurement2 BoltOffset { get; set; } = new Measurement2(0.25f, DimensionUnit.Inches);

    /// <summary>The opening of the profile; a second profile is drawn only when it is lower than
    /// ChangerHeight.</summary>
    internal Measurement2 OpeningHeight { get; set; } = new Measurement2(2f, DimensionUnit.Inches);

    /// <summary>The plate beside a double profile.</summary>
    internal Measurement2 ChangerPlateWidth { get; set; } = new Measurement2(1f, DimensionUnit.Inches);

    internal Measurement2 ChangerPlateHeight { get; set; } = new Measurement2(0.5f, DimensionUnit.Inches);

    /// <summary>What the upper guide bar reaches past its length, with and without a back post.</summary>
    internal Measurement2 BackPostGap { get; set; } = new Measurement2(0f, DimensionUnit.Inches);

    internal Measurement2 PriorityGap { get; set; } = new Measurement2(0f, DimensionUnit.Inches);

    /// <summary>The dashed height line rises by TopLevel less BottomLevel.</summary>
    internal Measurement2 TopLevel { get; set; } = new Measurement2(0f, DimensionUnit.Inches);

    internal Measurement2 BottomLevel { get; set; } = new Measurement2(0f, DimensionUnit.Inches);

    /// <summary>The nut below a double bottom end; its edges are drawn at 0.9 and 1.0 of it.</summary>
    internal Measurement2 DividerOffset { get; set; } = new Measurement2(1f, DimensionUnit.Inches);
}
