/*
 * Holds process-wide environment helpers and one shared credential holder. EnvironmentInfo keeps
 * colours, runtime version thresholds and region lookups, with its strings taken from StringTable,
 * plus helpers that read a machine registry flag and format a Version with zero padding per field.
 * CredentialStore has one lazily created instance. PromptForCredentials shows a CredentialDialog
 * prefilled from that instance and an optional saved file, stores the accepted name and password
 * on the instance, and then writes or deletes the saved file. Both static constructors call
 * CachedAssemblyResolver.RegisterResolver before any other member of their class runs.
 */
using Common;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Text;
using System.Windows.Forms;

public static class EnvironmentInfo
{
    internal const double SpacingFactor = 8.020833333;
    public const int InvalidIndex = -1;
    public const string BestFitMode = "Best Fit";
    private static string fcolumns;
    public static Color AccentColor;
    public static Color HighlightColor;
    /// <summary>
    /// Each is parsed once in the static constructor; a table string that is not a valid version
    /// makes type initialization fail.
    /// </summary>
    private static readonly Version TasldSupported;
    private static readonly Version PowerShellSearchSupported;
    private static readonly Version FileOperationSearchSupported;

    public static string SharedText
    {
        get
        {
            return fcolumns;
        }
        set
        {
            fcolumns = value;
        }
    }

    static EnvironmentInfo()
    {
        // Runs first so the resolver is registered before StringTable or any other referenced type
        // is loaded by the lines below.
        CachedAssemblyResolver.RegisterResolver();
        AccentColor = Color.Tomato;
        HighlightColor = Color.RoyalBlue;
        TasldSupported = new Version(StringTable.tne(893));
        PowerShellSearchSupported = new Version(StringTable.tne(908));
        FileOperationSearchSupported = new Version(StringTable.tne(923));
    }

    /// <summary>
    /// Any value outside the four listed regions falls to the default table string, while
    /// RegionLabel and RegionEndpoint return an empty string for it.
    /// </summary>
    public static string RegionCode(this Regions region)
    {
        switch (region)
        {
            case Regions.US:
                return StringTable.tne(938);
            case Regions.EU:
                return StringTable.tne(941);
            case Regions.IN:
                return StringTable.tne(948);
            case Regions.CN:
                return StringTable.tne(954);
            default:
                return StringTable.tne(960);
        }
    }

    public static string RegionLabel(this Regions region)
    {
        switch (region)
        {
            case Regions.US:
                return StringTable.tne(975);
            case Regions.EU:
                return StringTable.tne(990);
            case Regions.IN:
                return StringTable.tne(1003);
            case Regions.CN:
                return StringTable.tne(1017);
            default:
                return string.Empty;
        }
    }

    public static string RegionEndpoint(this Regions region)
    {
        switch (region)
        {
            case Regions.US:
                return StringTable.tne(1031);
            case Regions.EU:
                return StringTable.tne(1052);
            case Regions.IN:
                return StringTable.tne(1073);
            case Regions.CN:
                return StringTable.tne(1095);
            default:
                return string.Empty;
        }
    }

    public static CultureInfo LocaleCulture
    {
        get
        {
            return CultureInfo.GetCultureInfo(StringTable.tne(1116));
        }
    }

    public static bool IsNet4OrLater
    {
        get
        {
            // Compares the running CLR version against the threshold parsed in the static
            // constructor.
            return Environment.Version >= PowerShellSearchSupported;
        }
    }

    public static bool IsNet45OrLater
    {
        get
        {
            return Environment.Version >= FileOperationSearchSupported;
        }
    }

    public static bool IsRegistryFlagSet
    {
        get
        {
            try
            {
                // Opens the key read-only; a missing key yields null and so false.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(StringTable.tne(1122), RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                if (key != null)
                {
                    // Only a stored integer 1 counts as set; a missing value gives null, the call
                    // throws and the catch returns false.
                    return key.GetValue(StringTable.tne(1175)).Equals(1);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
    }

    public static string FormatVersion(this Version version, string pattern)
    {
        string[] parts = pattern.Split('.');
        List<int> widths = new List<int>(4);
        for (int i = 0; i < parts.Length; i++)
        {
            widths.Add(parts[i].Length);
        }
        // Missing leading fields get width 0, so they are written without padding.
        while (widths.Count < 4)
        {
            widths.Insert(0, 0);
        }
        StringBuilder builder = new StringBuilder();
        builder.Append(version.Major.ToString().PadLeft(widths[0], '0'));
        builder.Append(StringTable.tne(1183));
        builder.Append(version.Minor.ToString().PadLeft(widths[1], '0'));
        builder.Append(StringTable.tne(1183));
        builder.Append(version.Build.ToString().PadLeft(widths[2], '0'));
        builder.Append(StringTable.tne(1183));
        builder.Append(version.Revision.ToString().PadLeft(widths[3], '0'));
        return builder.ToString();
    }

    public static bool Is64BitProcess
    {
        get
        {
            return IntPtr.Size == 8;
        }
    }
}

public sealed class CredentialStore
{
    private const string CredentialsFileName = "Credentials.ini";
    private string password = string.Empty;
    private string username = string.Empty;

    private CredentialStore()
    {
    }

    static CredentialStore()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public string Username
    {
        get
        {
            return username;
        }
        set
        {
            username = value;
        }
    }

    public string GetPassword()
    {
        return password;
    }

    public static DialogResult PromptForCredentials(string target)
    {
        return PromptForCredentials(null, target, false);
    }

    public static DialogResult PromptForCredentials(IWin32Window owner, string target, bool flag)
    {
        return PromptForCredentials(null, target, false, false);
    }

    public static DialogResult PromptForCredentials(IWin32Window owner, string target, bool flag, bool allowSave)
    {
        return PromptForCredentials(null, target, false, allowSave, false);
    }

    public static DialogResult PromptForCredentials(IWin32Window owner, string target, bool flag, bool allowSave, bool loadSaved)
    {
        // The file sits in the parent of the per-user application data folder, so it is shared by
        // every version folder under it.
        string path = Path.Combine(Directory.GetParent(Application.LocalUserAppDataPath).FullName, StringTable.tne(1185));
        string savedPassword = string.Empty;
        string savedUser = string.Empty;
        bool remembered = false;
        // The saved file is read only when the caller asks for it; otherwise the dialog opens with
        // an empty password.
        if (File.Exists(path) && loadSaved)
        {
            try
            {
                string content = LicenseText.ResolveValue(File.ReadAllText(path));
                // The content is expected as name|password; without a separator, indexing [1]
                // throws and the catch leaves the password empty.
                savedUser = content.Split('|')[0];
                savedPassword = content.Split('|')[1];
                // The remember box starts checked only when the saved name matches the name
                // already held by the instance.
                remembered = savedUser == Instance.Username;
            }
            catch
            {
                savedPassword = string.Empty;
            }
        }

        DialogResult result = DialogResult.Cancel;
        CredentialDialog dialog = new CredentialDialog(target, string.Format(StringTable.tne(1201), target), string.Format(StringTable.tne(1216), target));
        dialog.ufd = false;
        dialog.ufe = true;
        dialog.uff = false;
        dialog.ufh = Instance.Username;
        dialog.ufi = savedPassword;
        dialog.ufk = allowSave;
        dialog.ufj = remembered;
        // On any result other than OK, Cancel is returned and neither the instance nor the file
        // changes.
        if (dialog.faq(owner) != DialogResult.OK)
        {
            return result;
        }

        result = DialogResult.OK;
        CredentialStore store = Instance;
        // The stored name is lower-cased, but the file and the comparison below use the name as
        // typed.
        store.username = dialog.ufh.ToLower(CultureInfo.CurrentCulture);
        store.password = dialog.ufi;
        // The credentials are saved only when the user ticked remember and the caller allowed
        // saving.
        if (dialog.ufj && allowSave)
        {
            string content = string.Concat(dialog.ufh, StringTable.tne(1229), dialog.ufi);
            File.WriteAllText(path, LicenseText.DecodeText(content));
        }
        else if (dialog.ufh == savedUser)
        {
            // Unticking remember for the same saved user removes the file, so the credentials are
            // not offered again.
            File.Delete(path);
        }
        return result;
    }

    public static CredentialStore Instance
    {
        get
        {
            return InstanceHolder.instance;
        }
    }

    /// <summary>
    /// Nested holder whose static constructor builds the instance on first access of Instance, with
    /// thread-safe initialization from the runtime.
    /// </summary>
    private sealed class InstanceHolder
    {
        internal static readonly CredentialStore instance;

        static InstanceHolder()
        {
            instance = new CredentialStore();
        }

        public InstanceHolder()
        {
        }
    }
}
