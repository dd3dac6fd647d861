/// <summary>
/// Whether the plate-exchanger report adds its nozzle table; every report clears it before it
/// draws its images.
/// </summary>
internal static class FlagHolder
{
    public static bool IncludeNozzleDetails { get; set; }
}
