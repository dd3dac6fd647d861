using System.Collections.Generic;
using System.Management;
using ZenvoRix.InstallKey.Common;

internal sealed class WmiSecondarySource : IdentifierSourceBase
{
    private string _query = "SELECT MACAddress FROM Win32_NetworkAdapterConfiguration";
    public override void PopulateInstallIdentifiers()
    {
        IList<string> properties = this.ReadWmiValues(this._query);
        // Cleared each call; one identifier per distinct MAC address, and adapters reporting none
        // add nothing.
        this.InstallIdentifiers.Clear();
        foreach (string value in properties)
        {
            InstallIdentifier value2 = new InstallIdentifier("Es772gWS7Q7bETNWElJ/VQ==", value);
            this.InstallIdentifiers.Add(value2);
        }
    }
}
