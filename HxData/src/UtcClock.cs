/// <summary>
/// Supplies the current UTC time as a timestamp.
/// </summary>
public class UtcClock : ITimestamped
{
    public UtcClock()
    {
    }

    public System.DateTime GetTimestamp()
    {
        return System.DateTime.UtcNow;
    }
}
