/// <summary>
/// Receives the result of each connection check that ConnectionMonitor makes.
/// </summary>
public delegate void ActionCallback(bool connected);
