/// <summary>
/// Where this version of the program looks for its updates.
/// </summary>
internal static class VersionInformation
{
    /// <summary>
    /// The update source setting.
    /// </summary>
    public static string UpdateUrl
    {
        get { return IxdeTec.Properties.Settings.Instance.UpdateSource; }
    }
}
