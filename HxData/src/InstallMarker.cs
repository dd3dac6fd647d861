/// <summary>
/// Holds no state or behaviour; constructing it has no effect.
/// </summary>
internal sealed class InstallMarker
{
	public InstallMarker()
	{
	}
}
