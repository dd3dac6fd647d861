/*
 * Holds the thermal and flow data for one stream as plain get/set properties, with no validation
 * and nothing derived. Each setter stores its value as given, and each getter returns it
 * unchanged. The constructor gives only Workspace a value, a new ThermalPropertyModel. Every other
 * property keeps its type's default until a caller assigns it.
 */
using Measurements;
using Fluids;

internal sealed class StreamProperties
{
    /// <summary>
    /// Inlet temperature is stored as an InOut pair, while the outlet is a single value; vapor
    /// fraction below follows the same split.
    /// </summary>
    private Common.InOut<Measurements.Temperature> inletTemperature;
    private Measurements.Temperature outletTemperature;
    private Common.InOut<Measurements.VaporFraction> inletVaporFraction;
    private Measurements.VaporFraction outletVaporFraction;
    /// <summary>
    /// Property sets hold a single ValueSet each; the Range fields further down hold an InOut pair
    /// of the same set types.
    /// </summary>
    private ValueSet<Measurements.ThermalConductivity> thermalConductivity;
    private ValueSet<Measurements.Density> density;
    private ValueSet<Measurements.Viscosity> viscosity;
    private ValueSet<Measurements.IHeat> heat;
    /// <summary>
    /// Each range wraps two whole ValueSets in an InOut, not two scalar limits.
    /// </summary>
    private Common.InOut<ValueSet<Measurements.ThermalConductivity>> thermalConductivityRange;
    private Common.InOut<ValueSet<Measurements.IHeat>> heatRange;
    private Common.InOut<ValueSet<Measurements.Density>> densityRange;
    private Common.InOut<ValueSet<Measurements.Viscosity>> viscosityRange;
    /// <summary>
    /// This is the only field the constructor initializes.
    /// </summary>
    private ThermalPropertyModel workspace;
    private ValueSet<ChannelFlowResult> composition;
    private ValueSet<double[]> coefficients;

    public StreamProperties()
    {
        // Every other field starts at its default, so readers must allow for unset values until a
        // caller assigns them.
        Workspace = new ThermalPropertyModel();
    }

    public Common.InOut<Measurements.Temperature> InletTemperature
    {
        get
        {
            return inletTemperature;
        }

        set
        {
            inletTemperature = value;
        }
    }

    public Measurements.Temperature OutletTemperature
    {
        get
        {
            return outletTemperature;
        }

        set
        {
            outletTemperature = value;
        }
    }

    public Common.InOut<Measurements.VaporFraction> InletVaporFraction
    {
        get
        {
            return inletVaporFraction;
        }

        set
        {
            inletVaporFraction = value;
        }
    }

    public Measurements.VaporFraction OutletVaporFraction
    {
        get
        {
            return outletVaporFraction;
        }

        set
        {
            outletVaporFraction = value;
        }
    }

    public ValueSet<Measurements.ThermalConductivity> ThermalConductivity
    {
        get
        {
            return thermalConductivity;
        }

        set
        {
            thermalConductivity = value;
        }
    }

    public ValueSet<Measurements.Density> Density
    {
        get
        {
            return density;
        }

        set
        {
            density = value;
        }
    }

    public ValueSet<Measurements.Viscosity> Viscosity
    {
        get
        {
            return viscosity;
        }

        set
        {
            viscosity = value;
        }
    }

    public ValueSet<Measurements.IHeat> Heat
    {
        get
        {
            return heat;
        }

        set
        {
            heat = value;
        }
    }

    public Common.InOut<ValueSet<Measurements.ThermalConductivity>> ThermalConductivityRange
    {
        get
        {
            return thermalConductivityRange;
        }

        set
        {
            thermalConductivityRange = value;
        }
    }

    public Common.InOut<ValueSet<Measurements.IHeat>> HeatRange
    {
        get
        {
            return heatRange;
        }

        set
        {
            heatRange = value;
        }
    }

    public Common.InOut<ValueSet<Measurements.Density>> DensityRange
    {
        get
        {
            return densityRange;
        }

        set
        {
            densityRange = value;
        }
    }

    public Common.InOut<ValueSet<Measurements.Viscosity>> ViscosityRange
    {
        get
        {
            return viscosityRange;
        }

        set
        {
            viscosityRange = value;
        }
    }

    /// <summary>
    /// Workspace can be replaced after construction, so the instance created in the constructor is
    /// not guaranteed to be the one in use.
    /// </summary>
    public ThermalPropertyModel Workspace
    {
        get
        {
            return workspace;
        }

        // The setter does no check, so a null assigned here is returned as is by the getter.
        set
        {
            workspace = value;
        }
    }

    /// <summary>
    /// Composition and Coefficients are internal and visible only inside this assembly, unlike the
    /// public properties above.
    /// </summary>
    internal ValueSet<ChannelFlowResult> Composition
    {
        get
        {
            return composition;
        }

        set
        {
            composition = value;
        }
    }

    internal ValueSet<double[]> Coefficients
    {
        get
        {
            return coefficients;
        }

        set
        {
            coefficients = value;
        }
    }
}
