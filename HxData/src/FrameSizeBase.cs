/// <summary>
/// Abstract base that fills a FrameModel with shared starting values. Base constructors run first,
/// so each derived template's constructor replaces only the settings it assigns and inherits the
/// rest from here.
/// </summary>
internal abstract class FrameSizeBase : FrameModel
{
    public FrameSizeBase()
    {
        FrameType = BoltCount.Triple;
        Alignment = ArrowKind.End;
        LeftOffset = new Dimension(2.25f, DimensionUnit.Sixteenths);
        LabelSize = new Dimension(1f, DimensionUnit.Sixteenths);
        MountType = ClampKind.Fixed;
        RightOffset = new Dimension(3.5f, DimensionUnit.Sixteenths);
        LabelOffset = new Dimension(1.31f, DimensionUnit.Sixteenths);
        ShowLabel = true;
        DefaultOffset = new Dimension(0.92f, DimensionUnit.Sixteenths);
        BoltOffset = new Dimension(1.625f, DimensionUnit.Sixteenths);
        IsSimple = false;
    }
}
