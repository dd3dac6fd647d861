using System.Collections.Generic;
using System.Management;
using ZenvoRix.InstallKey.Common;

internal sealed class WmiTertiarySource : IdentifierSourceBase
{
    private string _query = "SELECT IdentifyingNumber FROM Win32_ComputerSystemProduct";
    public override void PopulateInstallIdentifiers()
    {
        IList<string> properties = this.ReadWmiValues(this._query);
        // Cleared each call; values are tagged with the same key that WmiPrimarySource uses.
        this.InstallIdentifiers.Clear();
        foreach (string value in properties)
        {
            InstallIdentifier value2 = new InstallIdentifier("nLs4g22dm3FvJeOv8bnIcg==", value);
            this.InstallIdentifiers.Add(value2);
        }
    }
}
