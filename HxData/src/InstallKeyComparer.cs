/// <summary>
/// Compares two lists of install identifiers by their hashed values, ignoring order.
/// </summary>
public class InstallKeyComparer : IInstallKeyComparer
{
    public InstallKeyComparer()
    {
    }

    public bool AreEquivalent(System.Collections.Generic.IList<ZenvoRix.InstallKey.Common.InstallIdentifier> a, System.Collections.Generic.IList<ZenvoRix.InstallKey.Common.InstallIdentifier> b)
    {
        // Lists of different lengths are never equivalent.
        if (a.Count != b.Count) {
            return false;
        }
        System.Collections.Generic.List<string> hashes = new System.Collections.Generic.List<string>();
        foreach (ZenvoRix.InstallKey.Common.InstallIdentifier identifier in a) {
            hashes.Add(identifier.HashedValue);
        }
        // Only membership is checked, not counts, so a = {x, y} and b = {x, x} returns true.
        foreach (ZenvoRix.InstallKey.Common.InstallIdentifier identifier in b) {
            if (!hashes.Contains(identifier.HashedValue)) {
                return false;
            }
        }
        return true;
    }
}
