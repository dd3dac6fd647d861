/// <summary>
/// The second set of static settings accessors over IxdeTec.Properties.Settings, as AppSettings.
/// Partial: each part adds the settings its files read in its own piece (AppSettings2.Part.cs).
/// </summary>
internal static partial class AppSettings2
{
    /// <summary>
    /// Writes the changed user settings to the user's configuration file.
    /// </summary>
    public static void Save()
    {
        IxdeTec.Properties.Settings.Instance.Save();
    }
}
