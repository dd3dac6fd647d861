// The texts UnitSystemForm shows in its file dialogs and messages.

internal static class MsgResources
{
    public static string FileError
    {
        get { return "File Error"; }
    }

    public static string CouldNotSaveToFile
    {
        // {0} takes the file path through string.Format.
        get { return "Could not save the unit system to '{0}'."; }
    }

    public static string UnitSystemFileCorrupt
    {
        get { return "The file could not be loaded. Its format may be invalid or incompatible."; }
    }
}

internal static class ConfigurationResources
{
    /// <summary>
    /// Filter entries come in description and pattern pairs separated by '|'. The first pair is the
    /// default.
    /// </summary>
    public static string FileFilter_BIN
    {
        get { return "Unit System Files (*.bin)|*.bin|All Files (*.*)|*.*"; }
    }
}

internal static class CommonResources
{
    public static string LoadUnitSystem
    {
        get { return "Load Unit System"; }
    }

    public static string SaveUnitSystem
    {
        get { return "Save Unit System"; }
    }
}
