/// <summary>
/// A result's price, style, and shell-side and tube-side sizing.
/// </summary>
public partial class CalculationResult
{
    public Money Price { get; set; }
    public LabelledItem Style { get; set; }
    public SizingResult ShellSide { get; set; }
    public SizingResult TubeSide { get; set; }
}
