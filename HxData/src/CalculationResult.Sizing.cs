/// <summary>
/// The members of CalculationResult whose types come with other waiting files (Money, SizingResult,
/// LabelledItem).
/// </summary>
public partial class CalculationResult
{
    public Money Price { get; set; }
    public LabelledItem Style { get; set; }
    public SizingResult ShellSide { get; set; }
    public SizingResult TubeSide { get; set; }
}
