using Measurements.UnitSystems;

/// <summary>
/// The settings the fluid property dialog reads under its own names.
/// </summary>
internal static partial class AppSettings2
{
    public static bool EnterKeyAsTab
    {
        get { return UseEnterKeyAsTab; }
    }

    public static UnitSystems UnitRegion
    {
        get { return UnitSystem; }
    }
}
