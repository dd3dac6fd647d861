/// <summary>
/// Computes one fluid property as a double, either at a state given by an Axis or without one.
/// </summary>
internal interface IFluidPropertyCalculator
{
    double CalculatePropertyAtState(Axis axis, Fluids.YFluidProperty property);

    double CalculateProperty(Fluids.YFluidProperty property);
}
