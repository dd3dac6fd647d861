using Measurements;

/// <summary>
/// The frame under the names the results window (ExchangerDataForm) reads and writes. The other
/// version of that window (FittingFilterForm) shows the same fields in the same order: after the
/// tightening dimensions the guide bar and long bolt lengths, then the frame dimensions, with the
/// upper and lower guide bar reinforcement as the two check boxes.
/// </summary>
public partial class FrameAssembly
{
    public Length FrameLength { get { return UpperGuideBarLength; } }

    public Length ShellLength { get { return LowerGuideBarLength; } }

    public Length TubeLength { get { return LongBoltLength; } }

    public Length MaxLength { get { return BDimension; } }

    public Length MinLength { get { return CDimension; } }

    public Length Height { get { return StatFrameHeight; } }

    public bool HeightEnabled { get { return IsUpperGuideBarReinforced; } }

    public bool WidthEnabled { get { return IsLowerGuideBarReinforced; } }

    public bool IsHeightFixed { get { return IsUpperGuideBarReinforced; } set { IsUpperGuideBarReinforced = value; } }

    public bool IsWidthFixed { get { return IsLowerGuideBarReinforced; } set { IsLowerGuideBarReinforced = value; } }
}
