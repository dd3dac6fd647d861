using System.Collections.Generic;
using System.Linq;
using ZenvoRix.InstallKey.Common;

/// <summary>
/// Matches a stored surety's machine identifiers against this machine's, like IdentifierMatchRule,
/// leaving out the identifier types named here: at least the threshold of the other identifiers
/// must match.
/// </summary>
public class RetryPolicy : IInstallKeyComparer
{
    private readonly IdentifierMatchRule rule;
    private readonly string[] ignoredTypes;

    public RetryPolicy(int threshold, string[] ignoredTypes)
    {
        this.rule = new IdentifierMatchRule(threshold);
        this.ignoredTypes = ignoredTypes;
    }

    public bool AreEquivalent(IList<InstallIdentifier> savedIds, IList<InstallIdentifier> currentIds)
    {
        return rule.AreEquivalent(Counted(savedIds), Counted(currentIds));
    }

    private IList<InstallIdentifier> Counted(IList<InstallIdentifier> ids)
    {
        return ids.Where(id => !ignoredTypes.Contains(id.IdentifierType)).ToList();
    }
}
