using System;

/// <summary>
/// One table item seen through a key and a value selector, so that FluidTableInterpolator can
/// bracket and interpolate any item type.
/// </summary>
internal class WeightedSample<T> : IFluidPropertyCalculator
{
    private readonly Func<T, double> keySelector;
    private readonly Func<T, double> valueSelector;

    public WeightedSample(T item, Func<T, double> keySelector, Func<T, double> valueSelector)
    {
        Item = item;
        this.keySelector = keySelector;
        this.valueSelector = valueSelector;
    }

    public T Item { get; private set; }

    public double CalculatePropertyAtState(Axis axis, Fluids.YFluidProperty property)
    {
        return keySelector(Item);
    }

    public double CalculateProperty(Fluids.YFluidProperty property)
    {
        return valueSelector(Item);
    }
}
