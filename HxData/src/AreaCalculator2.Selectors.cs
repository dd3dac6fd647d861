using System;
using Measurements;

/// <summary>
/// The selectors AreaCalculator2's pieces cache on first use.
/// </summary>
public partial class AreaCalculator2
{
    private static Func<CalculationCase, bool> duplicateCombFilter;

    private static Func<Nozzle2, Mass> WeightSelector;

    private static Mass GetNozzleWeight(Nozzle2 nozzle)
    {
        return nozzle.Weight;
    }
}
