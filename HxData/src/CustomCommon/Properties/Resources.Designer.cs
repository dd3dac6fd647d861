namespace CustomCommon.Properties {
    
    /// <summary>
    ///   The icons of the tooltip and help marks (Resources.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CustomCommon.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon BlackTipIcon {
            get {
                object obj = ResourceManager.GetObject("tum", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon WhiteTipIcon {
            get {
                object obj = ResourceManager.GetObject("tuo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon HelpIcon {
            get {
                object obj = ResourceManager.GetObject("tlp", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon InfoIcon {
            get {
                object obj = ResourceManager.GetObject("tlr", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
