using System.Collections.Generic;
using ZenvoRix.InstallKey.Common;

public class MachineNameSource : INamed
{
    static MachineNameSource()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public string Name
    {
        get
        {
            return "StandardIdentifierKeyResolver";
        }
    }
    /// <summary>
    /// Always returns exactly one identifier, the machine name; Name here is a fixed string, not
    /// the type name.
    /// </summary>
    public IList<InstallIdentifier> GetIdentifiers()
    {
        var ids = new List<InstallIdentifier>();
        var id = new InstallIdentifier("rKdRF+7Kqo5/gute33MeFw==", System.Environment.MachineName);
        ids.Add(id);
        return ids;
    }
}
