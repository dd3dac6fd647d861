/// <summary>The settings the options pages of the ui part read and write.</summary>
internal static partial class AppSettings2
{
    /// <summary>
    /// Pass-throughs with no default or check. Whatever the user setting holds reaches the options
    /// pages unchanged.
    /// </summary>
    public static string AutoExportFileName
    {
        get { return IxdeTec.Properties.Settings.Instance.AutoExportFileName; }
        set { IxdeTec.Properties.Settings.Instance.AutoExportFileName = value; }
    }

    public static string AutoExportDirectory
    {
        get { return IxdeTec.Properties.Settings.Instance.AutoExportDirectory; }
        set { IxdeTec.Properties.Settings.Instance.AutoExportDirectory = value; }
    }

    public static string LcdName
    {
        get { return IxdeTec.Properties.Settings.Instance.LcdName; }
        set { IxdeTec.Properties.Settings.Instance.LcdName = value; }
    }
}
