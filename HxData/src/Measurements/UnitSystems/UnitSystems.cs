namespace Measurements.UnitSystems
{
    /// <summary>
    /// The unit systems the program offers: the US, SI and metric presets and the user's custom
    /// input and output systems (UnitSystem.CreateInstance makes each).
    /// </summary>
    public enum UnitSystems
    {
        US,
        SI,
        Metric,
        CustomInput,
        CustomOutput
    }
}
