/// <summary>
/// A control that enters or computes flow rates (the rate calculator and the reading panel).
/// </summary>
public interface FlowRates
{
}
