using System.Collections.Generic;
using System.Management;
using ZenvoRix.InstallKey.Common;

internal sealed class WmiPrimarySource : IdentifierSourceBase
{
    private string _query;
    private string _fallbackQuery;
    public WmiPrimarySource()
    {
        this._query = "SELECT Anonymity, CreationClassName, Roles, UniqueID FROM Win32_ComputerSystemProduct";
        this._fallbackQuery = StringTable.tne(94871);
    }
    public override void PopulateInstallIdentifiers()
    {
        IList<string> properties = this.ReadWmiValues(this._query);
        // Cleared each call, so results replace earlier ones instead of adding to them.
        this.InstallIdentifiers.Clear();
        foreach (string value in properties)
        {
            InstallIdentifier value2 = new InstallIdentifier("nLs4g22dm3FvJeOv8bnIcg==", value);
            this.InstallIdentifiers.Add(value2);
        }
        // The fallback runs only when the first query gave no usable values; both tag values with
        // the same key.
        if (this.InstallIdentifiers.Count == 0)
        {
            properties = this.ReadWmiValues(this._fallbackQuery);
            foreach (string value in properties)
            {
                InstallIdentifier value2 = new InstallIdentifier("nLs4g22dm3FvJeOv8bnIcg==", value);
                this.InstallIdentifiers.Add(value2);
            }
        }
    }
}
