/*
 * Exposes three application-scoped settings (WriteLog, UseMelnoNia, User) as typed read-only
 * properties over ApplicationSettingsBase. Each one falls back to its DefaultSettingValue when the
 * configuration has no entry. A single instance is built when the type initializes, and Instance
 * returns it.
 */
namespace Mivetro.Properties {
    using System.Configuration;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// ApplicationSettingsBase.Synchronized wraps the new instance for synchronized access from
        /// multiple threads. This static initializer is the only place an instance is created.
        /// </summary>
        private static Settings _Default = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Instance {
            get {
                return _Default;
            }
        }
        
        /// <summary>
        /// Application-scoped settings have no setter here, so the value cannot be changed through
        /// this property at runtime.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WriteLog {
            get {
                // The indexer returns object, and the cast expects a bool. Without a config entry,
                // the default "False" supplies that bool.
                return ((bool)(this["WriteLog"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseMelnoNia {
            get {
                return ((bool)(this["UseMelnoNia"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sampleuser")]
        public string User {
            get {
                // Returns the configured string, or the declared default "sampleuser" when the
                // configuration has no User entry.
                return ((string)(this["User"]));
            }
        }
    }
}
