/*
 * Extension methods that find a Setting by exact name in a sequence and convert its string value
 * to bool, double or int, each getter scanning the sequence through GetSetting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HxData.Model;

/// <summary>
/// Helper methods for Settings
/// </summary>
public static class SettingExtensions
{
    public static Setting GetSetting(this IEnumerable<Setting> settings, string setting)
    {
        // Ordinal, case-sensitive match returning the first hit or null; on null the getters below
        // throw NullReferenceException.
        return settings.FirstOrDefault( s => s.setting == setting );
    }

    public static bool GetBool(this IEnumerable<Setting> settings, string setting, string valueEquals)
    {
        // Case-sensitive comparison, so value "True" checked against "true" gives false.
        return settings.GetSetting(setting).value.Equals(valueEquals)?true:false;
    }

    public static double GetDouble(this IEnumerable<Setting> settings, string setting)
    {
        // InvariantCulture makes "1.5" parse as 1.5 whatever the machine's culture.
        return Convert.ToDouble(settings.GetSetting(setting).value, CultureInfo.InvariantCulture);
    }

    public static int GetInt32(this IEnumerable<Setting> settings, string setting)
    {
        // A value such as "12.5" throws FormatException; one outside Int32 range throws
        // OverflowException.
        return Convert.ToInt32(settings.GetSetting(setting).value, CultureInfo.InvariantCulture);
    }
    
}
