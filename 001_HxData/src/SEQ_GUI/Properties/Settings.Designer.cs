namespace SEQ_GUI.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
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
        [global::System.Configuration.DefaultSettingValueAttribute("websync.vendorhost.example")]
        public string USEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63045)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sync-se.vendorhost.example")]
        public string EuEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63063)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sync-acn.vendorhost.example")]
        public string IndiaEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63081)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.10")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string USIpAddress {
            get {
                return ((string)(this[StringTable.tne(63102)]));
            }
        }
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.20")]
        public string EuIpAddress {
            get {
                return ((string)(this[StringTable.tne(63114)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.30")]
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
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.31")]
        public string ChinaIpAddress {
            get {
                return ((string)(this[StringTable.tne(63141)]));
            }
        }
        [global::System.Configuration.DefaultSettingValueAttribute("sync-cn.vendorhost.example")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string ChinaEndpointAddress {
            get {
                return ((string)(this[StringTable.tne(63156)]));
            }
        }
    }
}
