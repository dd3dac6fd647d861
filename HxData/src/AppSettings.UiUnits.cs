using Measurements.UnitSystems;

/// <summary>The unit system the Advanced options page of the ui part reads and writes.</summary>
internal static partial class AppSettings
{
    /// <summary>Unit system of the outputs: the setting AppSettings2.ActiveUnitSystem keeps.</summary>
    public static UnitSystems OutputUnitSystem
    {
        get { return IxdeTec.Properties.Settings.Instance.ActiveUnitSystem; }
        set { IxdeTec.Properties.Settings.Instance.ActiveUnitSystem = value; }
    }
}
