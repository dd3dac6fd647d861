/// <summary>
/// Configures a small-format layout profile entirely in inches, with constructor values and three
/// fixed dimension properties that check neither the sketch style nor the frame.
/// </summary>
internal sealed class ProfileSpecF : ProfileSpecSmallBase
{
    public ProfileSpecF()
    {
        State = Stage.Detailed;
        SeparatorWidth = new Measurement2(2.5f, DimensionUnit.Inch);
        ItemSpacing = new Measurement2(1.5f, DimensionUnit.Inch);
        RightMargin = new Measurement2(4.168f, DimensionUnit.Inch);
        LeftMargin = new Measurement2(8f, DimensionUnit.Inch);
        // Threaded mode with IsCompact false, and unlike ProfileSpecG, IsVisible keeps its
        // inherited value.
        Mode = FlangeKind.Threaded;
        DefaultSize = new Measurement2(3.7f, DimensionUnit.Inch);
        ThumbPosition = new Measurement2(6.8f, DimensionUnit.Inch);
        Offset = new Measurement2(8f, DimensionUnit.Inch);
        IsCompact = false;
    }

    internal override Measurement2 FirstDimension
    {
        get { return new Measurement2(9.84375f, DimensionUnit.Inch); }
    }

    internal override Measurement2 SecondDimension
    {
        get { return new Measurement2(39.375f, DimensionUnit.Inch); }
    }

    internal override Measurement2 ThirdDimension
    {
        get { return new Measurement2(9.875f, DimensionUnit.Inch); }
    }
}
