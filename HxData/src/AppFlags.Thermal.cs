using System.ComponentModel;

internal static partial class AppFlags
{
    /// <summary>True while a control is hosted by the forms designer rather than the running program.</summary>
    public static bool IsDesignMode
    {
        get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
    }
}
