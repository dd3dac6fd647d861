/// <summary>
/// The kind of calculation a run does: single phase or two phase. Design is the mode the sizing
/// form starts its fluid panels in: single phase, as the form's reset checks their single-phase radios.
/// </summary>
public enum CalculationMode
{
    SinglePhase,
    TwoPhase,
    Design = SinglePhase
}
