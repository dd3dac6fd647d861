/*
 * Groups a heat quantity, a mass flow rate, InOut pairs of temperature and vapor fraction, and an
 * integer state index into one mutable value-type record.
 */
using Measurements;

/// <summary>
/// Struct HeatState
/// </summary>
internal struct HeatState
{
    public HeatUnit Heat { get; set; }

    public MassFlow MassFlowRate { get; set; }

    public Common.InOut<Temperature> TemperatureState { get; set; }

    public Common.InOut<VaporFraction> VaporFractionState { get; set; }

    public int StateIndex { get; set; }
}
