/// <summary>
/// The sequencing tool's switch: its start sets Enabled off before the main window is built, as
/// the other version of its start does with its startup flag.
/// </summary>
internal static partial class AppFlags
{
    public static bool Enabled;
}
