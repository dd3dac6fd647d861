using System.Configuration;

namespace IxdeTec.Properties
{
    /// <summary>The user settings the options pages of the ui part keep.</summary>
    internal sealed partial class Settings
    {
        /// <summary>File name template of automatic exports.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AutoExportFileName
        {
            get { return (string)this["AutoExportFileName"]; }
            set { this["AutoExportFileName"] = value; }
        }

        /// <summary>Folder of automatic exports.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string AutoExportDirectory
        {
            get { return (string)this["AutoExportDirectory"]; }
            set { this["AutoExportDirectory"] = value; }
        }

        /// <summary>Language of the labels and fluid names.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LcdName
        {
            get { return (string)this["LcdName"]; }
            set { this["LcdName"] = value; }
        }

        /// <summary>Culture (LCID) of the translated texts, English by default.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("9")]
        public int Lcid
        {
            get { return (int)this["Lcid"]; }
            set { this["Lcid"] = value; }
        }
    }
}
