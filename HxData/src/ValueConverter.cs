/*
 * Keeps an input and two delegates. Each compute method passes the current Input to its own
 * delegate and returns the resulting number.
 */
using System;

using Fluids;

/// <summary>
/// Converter that calculates values from a stored input through delegates.
/// </summary>
internal sealed class ValueConverter<T0> : ConverterBase
{
    private Func<T0, double> _contextCalc;
    private Func<T0, double> _propertyCalc;
    private T0 _input;

    public ValueConverter(T0 input, Func<T0, double> contextCalc, Func<T0, double> propertyCalc)
    {
        _contextCalc = contextCalc;
        Input = input;
        _propertyCalc = propertyCalc;
    }

    /// <summary>
    /// Read on every call, so setting a new input changes later results without rebuilding the
    /// converter.
    /// </summary>
    public T0 Input
    {
        get { return _input; }
        set { _input = value; }
    }

    public double ComputeWithContext(FluidContext context, YFluidProperty property)
    {
        return _contextCalc(Input);
    }

    public double ComputeProperty(YFluidProperty property)
    {
        return _propertyCalc(Input);
    }
}
