/// <summary>
/// Which side of a jacketed vessel a coefficient is for: the vessel contents (0) or the jacket (1),
/// as ExchangerCell.SolveSegment asks for them by number.
/// </summary>
public enum FlowArrangement2
{
    Vessel,
    Jacket
}
