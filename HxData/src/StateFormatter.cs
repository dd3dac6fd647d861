using System.Collections.Generic;

/// <summary>
/// The format strings the sketches' labels are written with, by name.
/// </summary>
internal sealed class StateFormatter
{
    private static readonly StateFormatter instance = new StateFormatter();

    private readonly Dictionary<string, string> items = new Dictionary<string, string>
    {
        { "StandardLoadPercentPSF", "{0} %" },
    };

    internal static StateFormatter Instance
    {
        get { return instance; }
    }

    internal IDictionary<string, string> Items
    {
        get { return items; }
    }
}
