/// <summary>The settings the service clients of the services part read.</summary>
internal static partial class AppSettings
{
    /// <summary>
    /// The flag handed to BindingFactory.CreateBinding.
    /// </summary>
    public static bool UseSecureBinding
    {
        get { return IxdeTec.Properties.Settings.Instance.UseSecureBinding; }
    }
}
