/*
 * Exposes the application's Settings singleton as ApplicationSettingsBase through a static
 * property.
 */
using System.Configuration;

public class SettingsAccessor
{
    public SettingsAccessor()
    {
    }

    public static ApplicationSettingsBase AppSettings
    {
        get
        {
            return IxdeTec.Properties.Settings.Instance;
        }
    }
}
