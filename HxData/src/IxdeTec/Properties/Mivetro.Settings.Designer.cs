namespace IxdeTec.Properties {
    
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public Settings()
        {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
        {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
        }

        public static Settings Instance {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int MaxNumThreads {
            get {
                return ((int)(this["MaxNumThreads"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=db.example;Initial Catalog=Ralriro")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string RalriroConnectionString {
            get {
                return ((string)(this["RalriroConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=db.example;Initial Catalog=Conductor;Integrated Security=True")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string ConductorConnectionString {
            get {
                return ((string)(this["ConductorConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("@USERNAME@")]
        public string User {
            get {
                return ((string)(this["User"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("@UpdateSource@")]
        public string UpdateSource {
            get {
                return ((string)(this["UpdateSource"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool useGenericMatls {
            get {
                return ((bool)(this["useGenericMatls"]));
            }
            set {
                this["useGenericMatls"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("QUJYbzV5YUtNcVhnV1NHWHh5aGU1eHVlYnNJM1JLNnMrOEJWUnZuckJKL0hCSXBqYW0xN0FjK0psM" +
            "kUyR3dzY0NRWT0=")]
        public string Location {
            get {
                return ((string)(this["Location"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WriteLog {
            get {
                return ((bool)(this["WriteLog"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("aRL063t36olp7u0X70VAoaXTyBbZMsucS/72WEObc8jEl9h83xujgyzdo4UYtcjFd33hIbjYAJenj3S7Hh0NnT" +
            "TzEZasOvFqDMF1CLlNVxAUhD88WFqM+uuh7ZM5XRsBfcr4CxlVQ5syS2//Jy3ZEIhPTvf2zviDjpAZWIR" +
            "Uo7S2bkGAf9fghQhWLqotQseC")]
        public string SQLiteConnectionString {
            get {
                return ((string)(this["SQLiteConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseSQLite {
            get {
                return ((bool)(this["UseSQLite"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EndpointAddress {
            get {
                return ((string)(this["EndpointAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("websync.sync-service.example")]
        public string USEndpointAddress {
            get {
                return ((string)(this["USEndpointAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sync-se.sync-service.example")]
        public string EuEndpointAddress {
            get {
                return ((string)(this["EuEndpointAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sync-acn.sync-service.example")]
        public string IndiaEndpointAddress {
            get {
                return ((string)(this["IndiaEndpointAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.10")]
        public string USIpAddress {
            get {
                return ((string)(this["USIpAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.20")]
        public string EuIpAddress {
            get {
                return ((string)(this["EuIpAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.30")]
        public string IndiaIpAddress {
            get {
                return ((string)(this["IndiaIpAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("203.0.113.31")]
        public string ChinaIpAddress {
            get {
                return ((string)(this["ChinaIpAddress"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sync-cn.sync-service.example")]
        public string ChinaEndpointAddress {
            get {
                return ((string)(this["ChinaEndpointAddress"]));
            }
        }
    }
}
