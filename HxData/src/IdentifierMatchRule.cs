using System;
using System.Collections.Generic;
using ZenvoRix.InstallKey.Common;

public class IdentifierMatchRule : IInstallKeyComparer
{
    private int _threshold;
    public IdentifierMatchRule(int threshold)
    {
        this.MinimumMatches = threshold;
    }
    static IdentifierMatchRule()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public int MinimumMatches
    {
        get
        {
            return this._threshold;
        }
        set
        {
            this._threshold = value;
        }
    }
    /// <summary>
    /// True once MinimumMatches current hashes are found among saved ones, e.g. threshold 2, saved
    /// {a,b,c}, current {a,x,b}: true at b. An empty current list gives false; repeated hashes each
    /// count.
    /// </summary>
    public bool AreEquivalent(IList<InstallIdentifier> savedIds, IList<InstallIdentifier> currentIds)
    {
        List<string> hashValues = new List<string>();
        foreach (InstallIdentifier id in savedIds)
        {
            hashValues.Add(id.HashedValue);
        }
        int total = 0;
        foreach (InstallIdentifier id in currentIds)
        {
            if (hashValues.Contains(id.HashedValue))
            {
                total++;
                if (total >= this.MinimumMatches)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
