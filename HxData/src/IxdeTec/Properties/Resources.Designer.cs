namespace IxdeTec.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal sealed partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IxdeTec.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap ImageResource01 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62151), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource02 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62161), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource04 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62178), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource05 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62192), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource06 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62209), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource07 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62224), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource08 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62246), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource09 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62261), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource10 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62272), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource11 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62289), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource12 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62295), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource13 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62309), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource14 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62319), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource15 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62338), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource16 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62346), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource17 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62353), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource18 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62364), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource19 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62374), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource20 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62385), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource21 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62397), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource22 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62426), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource23 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62442), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource24 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62456), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon IconResource26 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62492), resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource27 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62511), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource28 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62525), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource29 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62541), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource30 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62558), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource31 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62569), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource32 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62585), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource33 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62591), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource34 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62601), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource35 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62612), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource36 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62625), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource37 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62631), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource38 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62646), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource39 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62658), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource40 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62674), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource41 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62684), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource42 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62694), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource43 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62702), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource44 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62709), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource45 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62718), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource46 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62734), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource47 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62745), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource48 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62751), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource49 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62767), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource50 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62775), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource51 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62788), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource52 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62800), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon IconResource53 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62817), resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource54 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62829), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] BinaryResource55 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62842), resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource56 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62857), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource57 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62868), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource58 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62887), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource59 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62896), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ImageResource60 {
            get {
                object obj = ResourceManager.GetObject(StringTable.tne(62903), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
