/// <summary>
/// A BaseExchanger subtype that declares no members of its own.
/// </summary>
internal sealed class ShellExchanger : BaseExchanger
{
}
