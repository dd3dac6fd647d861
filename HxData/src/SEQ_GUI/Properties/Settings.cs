namespace SEQ_GUI.Properties {
    
    // The sequencing tool reads its settings as Settings.Default as well as Settings.Instance.
    internal sealed partial class Settings {
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
