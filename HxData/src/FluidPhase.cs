/// <summary>
/// The phase a fluid is in, or that a property set describes. Bulk fluid data describe the
/// two-phase state. LoadAsNeeded asks for the properties to be computed when first read.
/// </summary>
public enum FluidPhase
{
    Liquid,
    Vapor,
    TwoPhase,
    LoadAsNeeded
}
