using System.Configuration;

namespace IxdeTec.Properties
{
    /// <summary>The user settings the main window keeps.</summary>
    internal sealed partial class Settings
    {
        /// <summary>Whether the unit drop-downs of measurement inputs take the Tab key.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool TabStopComboBox
        {
            get { return (bool)this["TabStopComboBox"]; }
            set { this["TabStopComboBox"] = value; }
        }

        /// <summary>How many candidate models a sizing run keeps (CandidateSelector.MaxCandidates).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("6")]
        public int MaxCandidates
        {
            get { return (int)this["MaxCandidates"]; }
            set { this["MaxCandidates"] = value; }
        }

        /// <summary>The sales region whose server the program talks to.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("US")]
        public Common.Regions Region
        {
            get { return (Common.Regions)this["Region"]; }
            set { this["Region"] = value; }
        }

        /// <summary>The region a user falls back to when the stored one is not allowed.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("US")]
        public Common.Regions DefaultRegion
        {
            get { return (Common.Regions)this["DefaultRegion"]; }
        }

        /// <summary>The product code the release information is asked for.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ProductCode
        {
            get { return (string)this["ProductCode"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseEnterKeyAsTab
        {
            get { return (bool)this["UseEnterKeyAsTab"]; }
            set { this["UseEnterKeyAsTab"] = value; }
        }

        /// <summary>Whether the results window's long model names leave out the pressure and support code.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ModelNameFormat
        {
            get { return (bool)this["ModelNameFormat"]; }
            set { this["ModelNameFormat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseMetricPrefixes
        {
            get { return (bool)this["UseMetricPrefixes"]; }
            set { this["UseMetricPrefixes"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MetricPrefixes
        {
            get { return (bool)this["MetricPrefixes"]; }
            set { this["MetricPrefixes"] = value; }
        }

        /// <summary>The folder of the custom unit systems.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UnitSystemFilePath
        {
            get { return (string)this["UnitSystemFilePath"]; }
            set { this["UnitSystemFilePath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Currency
        {
            get { return (string)this["Currency"]; }
            set { this["Currency"] = value; }
        }

        /// <summary>The recalled run numbers of each version, latest first, comma-separated.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ConductorIIRunNumbers
        {
            get { return (string)this["ConductorIIRunNumbers"]; }
            set { this["ConductorIIRunNumbers"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ConductorIIIRunNumbers
        {
            get { return (string)this["ConductorIIIRunNumbers"]; }
            set { this["ConductorIIIRunNumbers"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PlatecoilRunNumbers
        {
            get { return (string)this["PlatecoilRunNumbers"]; }
            set { this["PlatecoilRunNumbers"] = value; }
        }

        /// <summary>The unit system the user chose (a preset or the custom one).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("US")]
        public UnitSystemChoice UnitChoice
        {
            get { return (UnitSystemChoice)this["UnitChoice"]; }
            set { this["UnitChoice"] = value; }
        }

        /// <summary>Whether the last recalled run number has been used for a new run.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool RunNumberUsed
        {
            get { return (bool)this["RunNumberUsed"]; }
            set { this["RunNumberUsed"] = value; }
        }
    }
}
