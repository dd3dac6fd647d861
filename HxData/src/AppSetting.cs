using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HxDataModel = HxData.Model;

/// <summary>Setting object. Extended by database setting object HxData.Model.Setting.</summary>
internal sealed class AppSetting {
    /// <summary>
    /// The dictionary must exist before LoadSettings, which checks its count.
    /// </summary>
    static AppSetting() {
        Settings = new Dictionary<string, AppSetting>();
        LoadSettings();
    }

    /// <summary>Setting id (setting id refers to name, not numeric id)</summary>
    public string Key {
        get { return m_Setting; }
        private set { m_Setting = value; }
    }

    /// <summary>Setting value</summary>
    public string Value {
        get { return m_Value; }
        private set { m_Value = value; }
    }

    /// <summary>Creates a setting object cache, so settings are read only once from database</summary>
    internal static void LoadSettings() {
        if (Settings.Count == 0) {
            foreach (var setting in (new CurrencyCatalog()).Settings) {
                // Dictionary.Add throws on a repeated setting name. Inside the static constructor,
                // that throws TypeInitializationException, and the type stays unusable.
                Settings.Add(setting.setting, new AppSetting {
                    Key = setting.setting,
                    Value = setting.value
                });
            }
        }
    }

    /// <summary>Check if setting value is equal to string specified</summary>
    /// <param name="value">string to check against</param>
    /// <returns>True if setting value is equal to string compared against</returns>
    internal bool MatchesValue(string value) {
        // The comparison is ordinal and case-sensitive.
        return this.Value.Equals(value);
    }

    /// <summary>Convert setting to double</summary>
    internal double AsDouble() {
        // The invariant culture makes "1.5" parse the same under any user locale.
        return Convert.ToDouble(this.Value, CredentialHelpers.DefaultCulture);
    }

    /// <summary>Convert setting to int32</summary>
    internal int AsInt() {
        return Convert.ToInt32(this.Value, CredentialHelpers.DefaultCulture);
    }

    internal static bool IsFirstFlagSet {
        // The indexer throws KeyNotFoundException when the setting is absent.
        get { return Settings[StringTable.GetString(23633)].MatchesValue(StringTable.GetString(4018)); }
    }

    internal static bool IsSecondFlagSet {
        // Unlike the other flags, a missing setting reads as off here instead of throwing.
        get { return Settings.ContainsKey(StringTable.GetString(23646)) && Settings[StringTable.GetString(23646)].MatchesValue(StringTable.GetString(4018)); }
    }

    internal static bool IsThirdFlagSet {
        get { return Settings[StringTable.GetString(23672)].MatchesValue(StringTable.GetString(4018)); }
    }

    internal static bool IsFourthFlagSet {
        get { return Settings[StringTable.GetString(15797)].MatchesValue(StringTable.GetString(4018)); }
    }

    internal static bool IsFifthFlagSet {
        get { return Settings[StringTable.GetString(23692)].MatchesValue(StringTable.GetString(4018)); }
    }

    internal static int ConfiguredIntValue {
        get { return Settings[StringTable.GetString(23710)].AsInt(); }
    }

    internal static Money FirstPrice {
        get { return ParsePrice(StringTable.GetString(23736)); }
    }

    internal static Money SecondPrice {
        get { return ParsePrice(StringTable.GetString(23756)); }
    }

    internal static Money ThirdPrice {
        get { return ParsePrice(StringTable.GetString(23780)); }
    }

    internal static Money FourthPrice {
        get { return ParsePrice(StringTable.GetString(23797)); }
    }

    private static Money ParsePrice(string value) {
        string priceString = Settings[value].Value;
        // The value is stored as "amount;symbol", for example "12.50;€". A value without ';'
        // throws IndexOutOfRangeException, and an unknown symbol throws NullReferenceException.
        string priceValueString = priceString.Split(';')[0];
        string priceCurrencyString = priceString.Split(';')[1];
        return new Money(CurrencyInfo.FindCurrency(priceCurrencyString).DbCurrency, Convert.ToDouble(priceValueString, CredentialHelpers.DefaultCulture));
    }

    /// <summary>Check whether the run type is enabled in the run type mask setting</summary>
    internal static bool IsRunTypeEnabled(Common.RunType runType) {
        // Each run type owns bit n, worth 2^n. A mask of 5 (binary 101) enables run types 0 and 2.
        int mask = Settings[StringTable.GetString(23818)].AsInt();
        double value = Math.Pow(2, (int)runType);
        return (mask & (int)value) == (int)value;
    }

    internal static HxDataModel.ProductionLocations UserProfileLocation {
        get {
            string s = Settings[StringTable.GetString(23834)].Value;
            int locationId;
            // Non-numeric text falls back to location 1. Numbers that are not enum members are
            // still cast unchanged.
            if (!Int32.TryParse(s, out locationId))
                locationId = 1;
            return (HxDataModel.ProductionLocations)locationId;
        }
    }

    /// <summary>Cache of the setting table, by setting id</summary>
    public static Dictionary<string, AppSetting> Settings;
    private string m_Setting;
    private string m_Value;
}
