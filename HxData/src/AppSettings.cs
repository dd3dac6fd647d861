/// <summary>
/// The program's settings as static accessors, kept in IxdeTec.Properties.Settings. Partial: each
/// part adds the settings its files read in its own piece (AppSettings.Part.cs).
/// </summary>
internal static partial class AppSettings
{
    /// <summary>
    /// Writes the changed user settings to the user's configuration file.
    /// </summary>
    public static void Save()
    {
        IxdeTec.Properties.Settings.Instance.Save();
    }
}
