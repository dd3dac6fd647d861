/// <summary>
/// Process-wide switches the input controls read. ufs, while set, mutes their error and info
/// icons and their EnabledChanged handling; nothing in the program sets it, so it stays off.
/// </summary>
internal static partial class AppFlags
{
    public static bool ufs;
}
