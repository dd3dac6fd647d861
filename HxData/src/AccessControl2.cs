using System.IO;
using System.Windows.Forms;

/// <summary>
/// The selected-version file marks the program copy that holds the install: the copy that starts
/// first writes its own path into it, and a second copy waits (FileWatchDialog) until the file is
/// deleted.
/// </summary>
internal static class AccessControl2
{
    public static readonly string SELECTED_VERSION_FILE = Path.Combine(Directory.GetParent(Application.CommonAppDataPath).FullName, "SelectedVersion.txt");

    /// <summary>
    /// True when the file names this copy of the program.
    /// </summary>
    public static bool CheckAccess()
    {
        return File.Exists(SELECTED_VERSION_FILE) && File.ReadAllText(SELECTED_VERSION_FILE) == CurrentProgram;
    }

    /// <summary>
    /// Writes this copy into the file, taking the install over.
    /// </summary>
    public static void RequestAccess()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SELECTED_VERSION_FILE));
        File.WriteAllText(SELECTED_VERSION_FILE, CurrentProgram);
    }

    /// <summary>
    /// After the start-up checks pass: this copy holds the install from now on.
    /// </summary>
    public static void Apply()
    {
        if (!CheckAccess())
            RequestAccess();
    }

    /// <summary>
    /// After a database sync: the file is written again, so a copy started meanwhile sees it.
    /// </summary>
    public static void Refresh()
    {
        RequestAccess();
    }

    private static string CurrentProgram
    {
        get { return Application.ExecutablePath; }
    }
}
