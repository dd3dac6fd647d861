namespace SEQ_GUI.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Instance {
            get {
                return defaultInstance;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string outputType {
            get {
                return ((string)(this[StringTable.tne(101397)]));
            }
            set {
                this[StringTable.tne(101397)] = value;
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FgityBQXrtLVJHr/x6xIrKpKEJTycHF1vzAMgbmzk3upfK1P0Jf9qX7iAoaAY+xwA1nsakIH/hkCXpuDjJX08SobMFPhJ2" +
            "HkNLPXc/VllvksWJIlUR8/EVmcRHZVRd8L")]
        public string Location {
            get {
                return ((string)(this[StringTable.tne(10547)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        public string USEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63045)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        public string EuEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63063)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        public string IndiaEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63081)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string USIpAddress {
            get {
                return ((string)(this[StringTable.tne(63102)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        public string EuIpAddress {
            get {
                return ((string)(this[StringTable.tne(63114)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string IndiaIpAddress {
            get {
                return ((string)(this[StringTable.tne(63126)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string EndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63029)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        public string ChinaIpAddress {
            get {
                return ((string)(this[StringTable.tne(63141)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8731")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string ChinaEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63156)]));
            }
        }
    }
}
