/// <summary>
/// Contains data used between cases in multisplit
/// </summary>
internal sealed class TemperatureValue
{
    #region Fields
    /// <summary>
    /// Stores the entering temperature
    /// </summary>
    private Measurements.Temperature entering;


    /// <summary>
    /// Stores the flow rate
    /// </summary>
    private double flowRate;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor called by the serializer
    /// </summary>
    public TemperatureValue() { }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the entering temperature
    /// </summary>
    public Measurements.Temperature Reading
    {
        get { return this.entering; }
        set { this.entering = value; }
    }

    /// <summary>
    /// Gets or sets the flowrate of the line
    /// </summary>
    public double Amount { get => this.flowRate; set => this.flowRate = value; }
    #endregion

    #region Overrides
    /// <summary>
    /// Two values are equal only when the temperatures compare equal with == and the flow rates
    /// match exactly as doubles. Null or any other type gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        TemperatureValue val = obj as TemperatureValue;
        return (val != null && (val.entering == entering && val.flowRate == flowRate));
    }
    #endregion
}
