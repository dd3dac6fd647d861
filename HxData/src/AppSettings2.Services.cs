/// <summary>The settings the service clients of the services part read.</summary>
internal static partial class AppSettings2
{
    /// <summary>
    /// The flag handed to WcfBindingFactory.CreateHttpBinding.
    /// </summary>
    public static bool UseSecureBinding
    {
        get { return IxdeTec.Properties.Settings.Instance.UseSecureBinding; }
    }
}
