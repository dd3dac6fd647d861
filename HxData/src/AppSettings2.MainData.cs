/// <summary>
/// The main window's reading of the program's stored settings (the Setting table).
/// </summary>
internal static partial class AppSettings2
{
    /// <summary>
    /// The program's stored setting of this name, read from the Setting table as
    /// AppSetting.LoadSettings reads it (not from its cache), or an empty text.
    /// </summary>
    public static string ReadValue(string name)
    {
        HxData.Model.Setting setting = new CurrencyCatalog().Settings.GetSetting(name);
        if (setting != null)
        {
            return setting.value;
        }
        return string.Empty;
    }
}
