/// <summary>
/// Contains the flow and heat unit to use for a splitter
/// </summary>
public class HeatSetting
{
    static HeatSetting()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    /// <summary>
    /// Unit is created here so it is never null after construction. HeatInput stays null until it
    /// is set.
    /// </summary>
    public HeatSetting()
    {
        this.Unit = new Measurements.HeatUnit();
    }

    #region Properties
    /// <summary>
    /// Gets or sets the flow to use for sizing
    /// </summary>
    public Common.InOut<double> HeatInput { get; set; }
    /// <summary>
    /// Gets or sets the heatunit to use for sizing
    /// </summary>
    public Measurements.HeatUnit Unit { get; set; }
    #endregion
}
