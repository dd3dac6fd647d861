using Common;
using Measurements;

/// <summary>
/// One side of one section as the section solve gathers it: its temperatures and vapour fractions
/// in and out, the duty it takes and the mass flow through it.
/// </summary>
internal sealed class StreamNode
{
    public InOut<Temperature> Temperatures { get; set; }

    public InOut<VaporFraction> VaporFractions { get; set; }

    public HeatUnit DutyChange { get; set; }

    public MassFlow MassFlow { get; set; }
}
