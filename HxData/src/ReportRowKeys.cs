/// <summary>
/// Rows of a report's item (summary) table.
/// </summary>
public enum ItemKey
{
    Header,
    Heading,
    Configuration,
    Volume,
    Dimensions,
    Area,
    Flow,
    HeatLoad,
    TemperatureRise,
    Time,
    OuterCoefficient,
    PressureDrop,
    Fouling
}

/// <summary>
/// Rows of a report's tank and steam table.
/// </summary>
public enum MeasureRowKind
{
    Heading,
    Temperatures,
    TankHeight,
    TankCount,
    SteamTemperature,
    SteamFlow,
    HeatLoad,
    FlowRate
}

/// <summary>
/// Rows of a report's connection table.
/// </summary>
public enum DimensionRowKind
{
    Heading,
    FlowType,
    Connections,
    Size,
    Finish
}

/// <summary>
/// Rows of a report's free-text table.
/// </summary>
public enum TextKey
{
    Heading
}
