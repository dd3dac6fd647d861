using Common;


/// <summary>
/// Holds a list of thermal state entries together with their heat unit
/// </summary>
public class ThermalUnitPorts
{
    /// <summary>
    /// List of InOut objects
    /// </summary>
    private Common.InOut<ThermalState>[] ports;

    /// <summary>
    /// The heat unit of measurement that goes with the entries
    /// </summary>
    private Measurements.HeatUnit unit;

    #region Structors

    /// <summary>
    /// Initializes a new instance of the <see cref="ThermalUnitPorts" /> class.
    /// </summary>
    public ThermalUnitPorts()
    {
        this.Heat = new Measurements.HeatUnit();
    }

    // Static structor to register the assembly resolver
    static ThermalUnitPorts()
    {
        // Runs once per AppDomain, before the first instance is built, so the resolver is
        // registered before any container is used.
        CachedAssemblyResolver.RegisterResolver();
    }

    #endregion

    #region Function

    /// <summary>
    /// The list of thermal state entries
    /// </summary>
    public Common.InOut<ThermalState>[] Ports
    {
        get
        {
            // Returns the stored array itself, which stays null until set internally; outside
            // callers can still change its elements.
            return this.ports;
        }

        internal set
        {
            this.ports = value;
        }
    }

    /// <summary>
    /// Gets or sets the heat unit (BTUH/kW/W) of the entries
    /// </summary>
    public Measurements.HeatUnit Heat
    {
        get
        {
            return this.unit;
        }

        internal set
        {
            this.unit = value;
        }
    }

    #endregion
}
