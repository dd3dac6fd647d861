using System;

// Stand-in for the protector's hidden dispatch (AssemblyLocator.Invoke), through which LicenseText
// encodes and decodes the program's protected files (credentials, exported lists). What each key
// runs is hidden and stays hidden: this stand-in runs nothing, decodes nothing and refuses every
// call, so the callers take their failure paths.
internal static class AssemblyLocator
{
    public static object Invoke(string key, object[] args)
    {
        throw new NotSupportedException("The protected text routines are not part of this build.");
    }
}
