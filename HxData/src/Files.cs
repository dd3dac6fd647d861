/// <summary>
/// The files of the sequencing tool. CultureFile holds the culture the tool starts in, the one its
/// language dialog reads and writes.
/// </summary>
internal static class Files
{
    public static string CultureFile
    {
        get { return StringTable.Get(101111); }
    }
}

namespace SEQ_GUI.Properties
{
    /// <summary>
    /// The tool's resources at its start: English, the name of the culture it starts in when no
    /// culture file has been written yet.
    /// </summary>
    internal static class Resources
    {
        public static string English
        {
            get { return "en"; }
        }
    }
}
