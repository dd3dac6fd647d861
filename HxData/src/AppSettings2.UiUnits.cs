using Measurements.UnitSystems;

/// <summary>The unit systems the options pages of the ui part read and write.</summary>
internal static partial class AppSettings2
{
    public static UnitSystems UnitSystem
    {
        get { return IxdeTec.Properties.Settings.Instance.UnitSystem; }
        set { IxdeTec.Properties.Settings.Instance.UnitSystem = value; }
    }

    public static UnitSystems ActiveUnitSystem
    {
        get { return IxdeTec.Properties.Settings.Instance.ActiveUnitSystem; }
        set { IxdeTec.Properties.Settings.Instance.ActiveUnitSystem = value; }
    }
}
