using System;
using System.Collections.Generic;
using System.Management;
using ZenvoRix.InstallKey.Common;

/// <summary>
/// Name is the runtime type name, so renaming a subclass changes it.
/// </summary>
internal abstract class IdentifierSourceBase : INamed
{
    private List<InstallIdentifier> _installIds;
    public IdentifierSourceBase()
    {
        this._installIds = new List<InstallIdentifier>();
    }
    public string Name
    {
        get
        {
            return this.GetType().Name;
        }
    }
    public List<InstallIdentifier> InstallIdentifiers
    {
        get
        {
            return this._installIds;
        }
    }
    public abstract void PopulateInstallIdentifiers();
    public IList<InstallIdentifier> GetIdentifiers()
    {
        // Returns a copy, so callers cannot alter InstallIdentifiers through it.
        List<InstallIdentifier> installIds = new List<InstallIdentifier>();
        this.PopulateInstallIdentifiers();
        installIds.AddRange(this.InstallIdentifiers);
        return installIds;
    }
    protected internal List<string> ReadWmiValues(string query)
    {
        // Takes the text from index 7 to the next space as the property, e.g. "SELECT MACAddress
        // FROM ..." reads MACAddress. With no space after it, this throws outside the try.
        string WMIClassProperty = query.Substring(7, query.IndexOf(" ", 7) - 7);
        List<string> values = new List<string>();
        try
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            {
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    foreach (ManagementObject info in collection)
                    {
                        try
                        {
                            // Null, blank and duplicate values are dropped; an object lacking the
                            // property is skipped.
                            string prop = info[WMIClassProperty].ToString().Trim();
                            if (prop.Length > 0)
                            {
                                if (!values.Contains(prop))
                                {
                                    values.Add(prop);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        catch
        {
        }
        // WMI failures yield an empty list rather than an exception.
        return values;
    }
}
