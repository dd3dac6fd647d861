/// <summary>
/// How the results window prices a candidate, chosen by family, layout and settings (or stored as
/// a number in the settings): by cost under one of the cost schemes, each with its pricing tab, by
/// manual entry on the amount panel, or as a quote whose unit prices the user types. The results
/// windows of the two main-window versions name the manual-entry and quote schemes differently.
/// </summary>
public enum PricingSchema
{
    HEDH_ByCost = 0,
    ManualEntry = 1,
    VPoweredApproximation = ManualEntry,
    Panel = ManualEntry,
    Shah_ByCost = 2,
    ALTERNATIVE_ByCost = 3,
    TEMA_ByCost = 4,
    BasicPlanner = 5,
    Quote = BasicPlanner
}
