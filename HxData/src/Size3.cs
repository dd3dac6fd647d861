/// <summary>
/// Whether a connection is made (ConnectionEventArgs.Mode).
/// </summary>
public enum Size3
{
    Disconnected,
    Connected
}
