/// <summary>
/// Empty public class holding no state, only a parameterless constructor.
/// </summary>
public class SetupHelper
{
    public SetupHelper()
    {
    }
}
