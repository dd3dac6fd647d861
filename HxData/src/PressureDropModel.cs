/// <summary>
/// Adds nothing to BaseExchanger; only the separate type is gained.
/// </summary>
internal sealed class PressureDropModel : BaseExchanger
{
    public PressureDropModel()
    {
    }
}
