/*
 * Groups settable temperature, vapor fraction and property values for a stream side, as single
 * values, value sets and inlet/outlet pairs, with a property model and internal phase results and
 * coefficient arrays; no member computes anything.
 */
#pragma warning disable 1591
using Common;
using Measurements;

internal sealed class StreamState
{
    public InOut<Temperature> InletTemperature { get; set; }
    public Temperature Temperature { get; set; }

    public InOut<VaporFraction> VaporFractionInOut { get; set; }
    public VaporFraction VaporFraction { get; set; }

    public ValueSet<ThermalConductivity> ThermalConductivities { get; set; }
    public ValueSet<Density> Densities { get; set; }
    public ValueSet<Viscosity> Viscosities { get; set; }
    public ValueSet<IHeat> HeatValues { get; set; }

    public InOut<ValueSet<ThermalConductivity>> ThermalConductivityInOut { get; set; }
    public InOut<ValueSet<IHeat>> HeatInOut { get; set; }
    public InOut<ValueSet<Density>> DensityInOut { get; set; }
    public InOut<ValueSet<Viscosity>> ViscosityInOut { get; set; }

    /// <summary>
    /// This is the only property the constructor fills; every other property keeps its default
    /// until a caller assigns it.
    /// </summary>
    public ThermalPropertyModel PropertyModel { get; set; }
    internal ValueSet<ChannelResult> PhaseList { get; set; }
    internal ValueSet<double[]> Coefficients { get; set; }

    /// <summary>
    /// Creates an instance.
    /// </summary>
    public StreamState() => this.PropertyModel = new ThermalPropertyModel();
}
