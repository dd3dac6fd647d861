/*
 * Keeps an in-memory table of named string settings and exposes typed views of particular entries.
 * The table is filled once from CurrencyRepository when the class is first used. The static
 * properties look up keys through StringTable.GetText2. They then read the stored string as an
 * on/off flag, an integer, a bit mask, an enum value or a price paired with a currency, which is
 * resolved through CurrencyItem. Every reader shares the static Settings dictionary. All but
 * IsSecondarySettingOn index it directly, so a missing key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using Common;
using HxData.Model;

internal sealed class AppSetting
{
    /// <summary>
    /// Keyed by setting name with the default ordinal, case-sensitive comparer. Being public and
    /// mutable, any change made here is seen by every reader below.
    /// </summary>
    public static Dictionary<string, AppSetting> Settings;

    public string Name { get; private set; }

    public string Value { get; private set; }

    internal static bool IsPrimarySettingOn
    {
        get
        {
            return Settings[StringTable.GetText2(23369)].ValueEquals(StringTable.GetText2(4018));
        }
    }

    internal static bool IsSecondarySettingOn
    {
        get
        {
            // Unlike the other flags, this returns false when the key is absent instead of
            // throwing.
            return Settings.ContainsKey(StringTable.GetText2(23382)) && Settings[StringTable.GetText2(23382)].ValueEquals(StringTable.GetText2(4018));
        }
    }

    internal static bool IsTertiarySettingOn
    {
        get
        {
            return Settings[StringTable.GetText2(23408)].ValueEquals(StringTable.GetText2(4018));
        }
    }

    internal static bool IsQuaternarySettingOn
    {
        get
        {
            return Settings[StringTable.GetText2(15603)].ValueEquals(StringTable.GetText2(4018));
        }
    }

    internal static bool IsQuinarySettingOn
    {
        get
        {
            return Settings[StringTable.GetText2(23428)].ValueEquals(StringTable.GetText2(4018));
        }
    }

    internal static int ConfiguredLimit
    {
        get
        {
            return Settings[StringTable.GetText2(23446)].GetInt();
        }
    }

    internal static CurrencyAmount DefaultPrice
    {
        get
        {
            return ParseAmount(StringTable.GetText2(23472));
        }
    }

    internal static CurrencyAmount MinimumPrice
    {
        get
        {
            return ParseAmount(StringTable.GetText2(23492));
        }
    }

    internal static CurrencyAmount MaximumPrice
    {
        get
        {
            return ParseAmount(StringTable.GetText2(23516));
        }
    }

    internal static CurrencyAmount FallbackPrice
    {
        get
        {
            return ParseAmount(StringTable.GetText2(23533));
        }
    }

    internal static ProductionLocations UserProfileLocation
    {
        get
        {
            string text = Settings[StringTable.GetText2(23570)].Value;
            int value;
            // A value that is not an integer, including null, falls back to 1. Any integer that
            // parses is cast as is, even if the enum defines no such member.
            if (!int.TryParse(text, out value))
            {
                value = 1;
            }
            return (ProductionLocations)value;
        }
    }

    /// <summary>
    /// The value holds the amount, then ';', then a currency description. Without a ';' this throws
    /// IndexOutOfRangeException. The amount is parsed with CredentialHelpers.DefaultCulture.
    /// </summary>
    private static CurrencyAmount ParseAmount(string key)
    {
        string b = Settings[key].Value;
        // Split runs twice on the same string. Index 0 of the result is taken as the amount, and
        // index 1 as the description handed to FindCurrency.
        string s = b.Split(new char[]{';'})[0];
        string qv = b.Split(new char[]{';'})[1];
        // If no loaded currency matches the description, FindCurrency returns null and reading
        // DbCurrency throws NullReferenceException.
        return new CurrencyAmount(CurrencyItem.FindCurrency(qv).DbCurrency, Convert.ToDouble(s, CredentialHelpers.DefaultCulture));
    }

    static AppSetting()
    {
        Settings = new Dictionary<string, AppSetting>();
        // Runs once, on first access to any static member, so the repository is read at that point
        // and not again unless Settings is emptied.
        LoadSettings();
    }

    internal static void LoadSettings()
    {
        // The guard makes repeated calls do nothing while the table holds entries. A setting name
        // that repeats makes Dictionary.Add throw ArgumentException.
        if (Settings.Count == 0)
        {
            AppSetting item;
            foreach (Setting setting in new CurrencyRepository().Settings)
            {
                Dictionary<string, AppSetting> dictionary = Settings;
                string key = setting.setting;
                item = new AppSetting();
                item.Name = setting.setting;
                item.Value = setting.value;
                dictionary.Add(key, item);
            }
        }
    }

    internal static bool HasRunTypeFlag(RunType runType)
    {
		int num = Settings[StringTable.GetText2(23554)].GetInt();
		// Bit test: runType 3 gives 2^3 = 8. A stored mask of 10 (binary 1010) gives 10 & 8 = 8,
		// so the flag is set, while a mask of 5 gives 0 and returns false.
		double num2 = Math.Pow(2.0, (double)((int)runType));
		return (num & (int)num2) == (int)num2;
    }

    internal bool ValueEquals(string value)
    {
        // Ordinal, case-sensitive comparison. A null Value throws NullReferenceException here.
        if (Value.Equals(value))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parses with CredentialHelpers.DefaultCulture, as ParseAmount does.
    /// </summary>
    internal double GetDouble()
    {
        return Convert.ToDouble(Value, CredentialHelpers.DefaultCulture);
    }

    internal int GetInt()
    {
        return Convert.ToInt32(Value, CredentialHelpers.DefaultCulture);
    }
}
