/// <summary>
/// Adds nothing to ModelInputs; only the separate type is gained.
/// </summary>
internal sealed class PressureDropModel : ModelInputs
{
    public PressureDropModel()
    {
    }
}
