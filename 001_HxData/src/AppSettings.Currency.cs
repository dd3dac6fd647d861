/// <summary>
/// The working currency's name under the short name the platecoil lists, the fitting filter and
/// the amount panel read: the currency the settings name (AppSettings2.Currency).
/// </summary>
internal static partial class AppSettings
{
    public static string vwo { get { return AppSettings2.Currency; } }
}
