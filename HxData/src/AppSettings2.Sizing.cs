using Common;
using Settings = IxdeTec.Properties.Settings;

/// <summary>
/// The settings the sizing form (HeatExchangerForm) reads and writes.
/// </summary>
internal static partial class AppSettings2
{
    /// <summary>The parallel units a new sizing starts with.</summary>
    public static int DefaultMinimum
    {
        get { return Settings.Instance.DefaultParallelUnits; }
    }

    /// <summary>The flow type the sizing form's flow choice starts on.</summary>
    public static ModelFlowType DefaultFlowType
    {
        get { return Settings.Instance.DefaultFlowType; }
    }

    /// <summary>Whether the user has put the fouling-resistance group away.</summary>
    public static bool ResistanceGroupHidden
    {
        get { return Settings.Instance.ResistanceGroupHidden; }
        set { Settings.Instance.ResistanceGroupHidden = value; }
    }
}
