/// <summary>
/// A frame preset given by its overall width, height and depth: the minor, major and extra
/// extents of the layout.
/// </summary>
internal abstract class SizedFrameBase : LayoutBase
{
    internal abstract Measurement2 OverallWidth { get; }

    internal abstract Measurement2 OverallHeight { get; }

    internal abstract Measurement2 OverallDepth { get; }

    internal override Measurement2 MinorExtent { get { return OverallWidth; } }

    internal override Measurement2 MajorExtent { get { return OverallHeight; } }

    internal override Measurement2 ExtraExtent { get { return OverallDepth; } }
}

/// <summary>
/// A profile preset given by its three dimensions: the minor, major and extra extents of the
/// layout.
/// </summary>
internal abstract class ProfileSpecSmallBase : ProfileSpecBase
{
    internal abstract Measurement2 FirstDimension { get; }

    internal abstract Measurement2 SecondDimension { get; }

    internal abstract Measurement2 ThirdDimension { get; }

    internal override Measurement2 MinorExtent { get { return FirstDimension; } }

    internal override Measurement2 MajorExtent { get { return SecondDimension; } }

    internal override Measurement2 ExtraExtent { get { return ThirdDimension; } }
}
