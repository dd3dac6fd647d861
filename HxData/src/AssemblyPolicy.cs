/*
 * Exposes whether the COM assembly was loaded and which extension to use, both fixed when the
 * static constructor runs, and forwards processing to AssemblyLoader.
 */
using System.IO;

public static class AssemblyPolicy
{
    private static bool _isOfficeInstalled;
    private static string _fallbackExtension;

    /// <summary>
    /// Runs once, on first use of the class, so a ComAssembly assigned afterwards changes neither
    /// property.
    /// </summary>
    static AssemblyPolicy()
    {
        var isInstalled = IsComAssemblyLoaded();
        AssemblyAvailable = isInstalled;

        if (AssemblyAvailable)
            FallbackExtension = AssemblyLoader.DefaultExtension;
        else
            FallbackExtension = StringTable.Get(14237);
    }

    public static bool AssemblyAvailable
    {
        get
        {
            return _isOfficeInstalled;
        }

        private set
        {
            _isOfficeInstalled = value;
        }
    }

    public static string FallbackExtension
    {
        get
        {
            return _fallbackExtension;
        }

        private set
        {
            _fallbackExtension = value;
        }
    }

    private static bool IsComAssemblyLoaded()
    {
        return (AssemblyLoader.ComAssembly != null);
    }

    public static void ProcessAssembly(string sourceName, ref string pdfName, bool confirmDialog)
    {
        AssemblyLoader.RegisterComAssembly(sourceName, ref pdfName, confirmDialog);
    }

    /// <summary>
    /// The extension argument applies only when the assembly is unavailable; in that case, a.txt
    /// with .x gives a.x.
    /// </summary>
    public static string ChangeExtensionOrDefault(string path, string extension)
    {
        return Path.ChangeExtension(path, AssemblyAvailable ? AssemblyLoader.DefaultExtension : extension);
    }
}
