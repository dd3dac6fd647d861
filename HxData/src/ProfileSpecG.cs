/// <summary>
/// Configures a small-format layout profile in inches, following the same pattern as ProfileSpecF
/// but with a larger separator, margins and dimensions, and with IsVisible cleared.
/// </summary>
internal sealed class ProfileSpecG : ProfileSpecSmallBase
{
    public ProfileSpecG()
    {
        State = Stage.Detailed;
        SeparatorWidth = new Measurement2(4f, DimensionUnit.Inch);
        ItemSpacing = new Measurement2(1.5f, DimensionUnit.Inch);
        RightMargin = new Measurement2(5.5f, DimensionUnit.Inch);
        LeftMargin = new Measurement2(11f, DimensionUnit.Inch);
        Mode = FlangeKind.Threaded;
        IsVisible = false;
        DefaultSize = new Measurement2(5f, DimensionUnit.Inch);
        ThumbPosition = new Measurement2(6.7f, DimensionUnit.Inch);
        Offset = new Measurement2(6f, DimensionUnit.Inch);
        IsCompact = false;
    }

    /// <summary>
    /// The three dimensions are constants independent of sketch style and frame, so these inch
    /// values apply even when the metric style is active.
    /// </summary>
    internal override Measurement2 FirstDimension
    {
        get { return new Measurement2(14.1875f, DimensionUnit.Inch); }
    }

    internal override Measurement2 SecondDimension
    {
        get { return new Measurement2(58.25f, DimensionUnit.Inch); }
    }

    internal override Measurement2 ThirdDimension
    {
        get { return new Measurement2(14.25f, DimensionUnit.Inch); }
    }
}
