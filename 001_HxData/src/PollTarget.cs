/// <summary>
/// Receives the result of each connection check that PollingService makes.
/// </summary>
public delegate void PollTarget(bool connected);
