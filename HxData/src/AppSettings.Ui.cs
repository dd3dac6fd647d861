/// <summary>The settings the input controls of the ui part read.</summary>
internal static partial class AppSettings
{
    /// <summary>
    /// While set, the combo-box hosts skip their EnabledChanged and VisibleChanged handling;
    /// nothing in the program sets it, so it stays off.
    /// </summary>
    public static bool twv;

    /// <summary>The culture (LCID) of the translated texts, chosen on the language page.</summary>
    public static int Lcid
    {
        get { return IxdeTec.Properties.Settings.Instance.Lcid; }
        set { IxdeTec.Properties.Settings.Instance.Lcid = value; }
    }
}
