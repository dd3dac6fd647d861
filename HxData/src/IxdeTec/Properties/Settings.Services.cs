namespace IxdeTec.Properties {
    
    // The settings the service clients read beside the ones of Settings.Designer.cs.
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Application-scoped, so there is no setter and the value is read-only at run time; with
        /// no entry in the config file the default "False" applies.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSecureBinding {
            get {
                return ((bool)(this["UseSecureBinding"]));
            }
        }
        
        /// <summary>
        /// Marked as a web service URL setting; with no entry in the config file, the loopback
        /// address below is used.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731/EmailService.asmx")]
        public string Common_EmailService_EmailService {
            get {
                return ((string)(this["Common_EmailService_EmailService"]));
            }
        }
    }
}
