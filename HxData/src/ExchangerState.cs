using Common;
using Measurements;

/// <summary>
/// The batch state ExchangerSpecification.ComputeState works out once: the heat load (vzy), and
/// for the two passes the temperature pairs (vzw) and vapour fraction pairs (vzx).
/// </summary>
internal sealed class ExchangerState
{
    internal HeatUnit vzy;

    internal InOut<Temperature>[] vzw = new InOut<Temperature>[2];

    internal InOut<VaporFraction>[] vzx = new InOut<VaporFraction>[2];

    // The plate calculator's names for the same values.
    internal HeatUnit Duty { get { return vzy; } }
    internal InOut<Temperature>[] Temperatures { get { return vzw; } }
    internal InOut<VaporFraction>[] VaporQualities { get { return vzx; } }
}
