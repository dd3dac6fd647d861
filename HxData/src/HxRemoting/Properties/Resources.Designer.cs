namespace MelnoNia.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MelnoNia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   The search pattern of the program's dll files.
        /// </summary>
        internal static string HxFileDllExt {
            get {
                return ResourceManager.GetString("HxFileDllExt");
            }
        }
        
        /// <summary>
        ///   The search pattern of the program's ocx files.
        /// </summary>
        internal static string HxFileOcxExt {
            get {
                return ResourceManager.GetString("HxFileOcxExt");
            }
        }
    }
}
