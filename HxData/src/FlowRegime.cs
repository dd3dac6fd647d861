/// <summary>
/// How a channel's pressure drop is found: the segment solver that a geometry's flow type
/// selects, and the nozzle case of the discharge coefficient.
/// </summary>
public enum FlowRegime
{
    Pressure,
    Balanced,
    Velocity,
    Viscous,
    Density,
    Outlet,
    OutletBypass,
    Laminar,
    Nozzle
}

/// <summary>
/// The flow type of a geometry as the older calculation chain names it; each member stands for
/// the FlowRegime of the same value.
/// </summary>
public enum CoefficientKind
{
    StagePressure = FlowRegime.Pressure,
    IterativeStage = FlowRegime.Balanced,
    VelocityOnly = FlowRegime.Velocity,
    Viscous = FlowRegime.Viscous,
    InletOutlet = FlowRegime.Density,
    ZonedOutlet = FlowRegime.Outlet,
    ZonedOutletAlternate = FlowRegime.OutletBypass,
    FullStage = FlowRegime.Laminar,
    AreaDependent = FlowRegime.Nozzle
}

/// <summary>
/// Which side, and which temperature difference, a heat transfer coefficient refers to.
/// </summary>
public enum ReferenceMode
{
    Inside,
    Outside,
    WallReference,
    WallInlet,
    InletDifference,
    ReferenceFluid
}
