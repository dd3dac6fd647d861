using Common;
using Measurements;

/// <summary>
/// The batch state ExchangerSpecification.ComputeState works out once: the heat load (Duty), and
/// for the two passes the temperature pairs and vapour fraction pairs.
/// </summary>
internal sealed class ExchangerState
{
    internal HeatUnit duty;

    private InOut<Temperature>[] temperatures = new InOut<Temperature>[2];

    private InOut<VaporFraction>[] vaporQualities = new InOut<VaporFraction>[2];

    // The plate calculator's names for the same values.
    internal HeatUnit Duty { get { return duty; } }
    internal InOut<Temperature>[] Temperatures { get { return temperatures; } }
    internal InOut<VaporFraction>[] VaporQualities { get { return vaporQualities; } }
}
