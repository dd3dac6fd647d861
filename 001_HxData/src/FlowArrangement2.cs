/// <summary>
/// Which side of a jacketed vessel a coefficient is for: the jacket or the vessel contents.
/// </summary>
public enum FlowArrangement2
{
    Vessel,
    Jacket
}
