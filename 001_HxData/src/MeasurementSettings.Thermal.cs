/// <summary>
/// The members of the measurement settings that the thermal sizing reads.
/// </summary>
public partial class MeasurementSettings
{
    /// <summary>
    /// The two counts whose integer quotient, plus one, gives a nozzle's open area in quarter
    /// square inches (ExchangerSizing.CreateNozzleSpec).
    /// </summary>
    public int wtd { get; set; }

    public int wte { get; set; }
}
