/// <summary>
/// How a custom two-phase fluid gives up its heat: one latent heat at one phase-change
/// temperature, a table of enthalpy against vapour quality (average duty), or that table with the
/// duty taken from the inlet mass flow. The form pieces name the three kinds in four ways; the
/// conversion settings form calls the enum Corner.
/// </summary>
public enum HeatReleaseKind
{
    PhaseChange,
    ConstantAverage,
    ConstantInlet,

    SpecificHeat = PhaseChange,
    Tabulated = ConstantAverage,
    MassFlow = ConstantInlet,

    Temperature = PhaseChange,
    VaporQuality = ConstantAverage,
    Enthalpy = ConstantInlet,

    Combined = PhaseChange,
    Sensible = ConstantAverage,
    Latent = ConstantInlet,

    Both = PhaseChange,
    Inlet = ConstantAverage,
    Outlet = ConstantInlet,

    Mass = PhaseChange,
    ANDT = ConstantAverage,
    Table = ConstantAverage,
    Bulk = ConstantInlet,
    NTUDischargePressureANDHeat = ConstantInlet
}
