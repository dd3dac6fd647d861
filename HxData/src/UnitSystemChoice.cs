/// <summary>Which unit system the user chose: a preset (US, SI) or the custom one.</summary>
public enum UnitSystemChoice
{
    US,
    SI,
    Custom
}

/// <summary>
/// What the user is doing, or which unit system a form shows: the US or SI preset, the custom
/// unit system, or data entry.
/// </summary>
public enum ActivityState
{
    US,
    SI,
    Custom,
    DataEntry
}
