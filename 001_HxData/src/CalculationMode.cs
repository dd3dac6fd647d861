/// <summary>
/// The kind of calculation a run does: single phase, two phase or design.
/// </summary>
public enum CalculationMode
{
    SinglePhase,
    TwoPhase,
    Design
}
