/// <summary>
/// A shared switch of the sketches, which each report turns off before it draws its images.
/// </summary>
internal static class FlagHolder
{
    public static bool Enabled { get; set; }
}
