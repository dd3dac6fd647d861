using System;
using Measurements;

/// <summary>
/// The selectors AreaCalculator2's pieces cache on first use.
/// </summary>
public partial class AreaCalculator2
{
    private static Func<CalculationCase, bool> aaoFilter;

    private static Func<Nozzle2, Mass> WeightSelector;

    private static Mass yco(Nozzle2 nozzle)
    {
        return nozzle.Weight;
    }
}
