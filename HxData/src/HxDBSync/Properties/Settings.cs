/*
 * Exposes two read-only application-scoped string settings through one process-wide synchronized
 * instance, each read through the settings indexer under a key returned by StringTable.GetString.
 */
namespace HxDBSync.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so concurrent reads of the indexer are serialized;
        /// the cast restores the Settings type for callers.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings SharedInstance
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Application scope means the setting is read-only at run time, so this property has no
        /// setter.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("M+4W3l1ZNvhKPvekPP/jRsaswE3qXtsNPug3GF5hoX42dERdKj0AEAOpoebEwyLQpRcRva4bozlw/2beHx" +
            "+3DgyTZxxLUYe6gc51g3TbgLz8v2bJehywmGiyBoP4bZvoYeBdly7MuPzFGUgiO6OE9lMBkE6PI6AEMZR8NHI43LwcU" +
            "uV37Tf1n+yQYyp2jECY6NOD/pJcRHvm5fETzR4hTw==")]
        public string string1
        {
            get
            {
                // The indexer returns object, so the value is cast to string here.
                return ((string)(this[StringTable.GetString(10539)]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FgityBQXrtLVJHr/x6xIrKpKEJTycHF1vzAMgbmzk3upfK1P0Jf9qX7iAoaAY+xwA1nsakIH/hkCXpuDj" +
            "JX08SobMFPhJ2HkNLPXc/VllvksWJIlUR8/EVmcRHZVRd8L")]
        public string Location
        {
            get
            {
                // Reads the same way as string1, under a different StringTable entry.
                return ((string)(this[StringTable.GetString(10547)]));
            }
        }
    }
}
