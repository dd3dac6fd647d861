/// <summary>
/// Read-only pairing of a temperature with a vapor quality that together describe one thermal
/// state.
/// </summary>
internal interface IThermalState
{
    Measurements.Temperature Temperature { get; }

    Measurements.VaporFraction VaporQuality { get; }
}
