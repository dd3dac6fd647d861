using Measurements.UnitSystems;

internal static partial class AppSettings
{
    /// <summary>The input unit system the fluid dialogs open with, as AppSettings2 keeps it.</summary>
    public static UnitSystems UnitSystemName
    {
        get { return AppSettings2.UnitSystemName; }
    }
}
