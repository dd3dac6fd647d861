/// <summary>
/// The service of an exchanger by the phases on its two sides.
/// </summary>
public enum ExchangerKind
{
    Unknown,
    SinglePhase,
    LiquidToLiquid,
    GasToLiquid,
    GasToGas,
    Condenser,
    Evaporator,
    CondenserEvaporator,
    EvaporatorCondenser,
    TwoPhaseMainSide,
    TwoPhaseBothSides,
    Shell_And_Tube
}
