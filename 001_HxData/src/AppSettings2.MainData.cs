/// <summary>
/// The main window's reading of the program's stored settings (the AppSetting table).
/// </summary>
internal static partial class AppSettings2
{
    /// <summary>
    /// The program's stored setting of this name (the AppSetting table), or an empty text.
    /// </summary>
    public static string ReadValue(string name)
    {
        AppSetting setting;
        if (AppSetting.Settings != null && AppSetting.Settings.TryGetValue(name, out setting) && setting != null)
        {
            return setting.Value;
        }
        return string.Empty;
    }
}
