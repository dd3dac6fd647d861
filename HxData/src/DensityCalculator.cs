/// <summary>
/// The density a flow's conversion between volume and mass takes, for a side's fluid at its
/// temperatures (the sizing panels and the model selection call it): the plate calculator's rule.
/// </summary>
internal static class DensityCalculator
{
    public static Measurements.Density GetDensity(Fluids.Fluid fluid, Measurements.Temperature inletTemperature, Measurements.VaporFraction vaporFraction, Measurements.Temperature outletTemperature)
    {
        return PlateExchangerCalculator.GetFluidDensity(fluid, inletTemperature, vaporFraction, outletTemperature);
    }

    public static Measurements.Density Calculate(Fluids.Fluid fluid, Measurements.Temperature inletTemperature, Measurements.VaporFraction vaporFraction, Measurements.Temperature outletTemperature)
    {
        return GetDensity(fluid, inletTemperature, vaporFraction, outletTemperature);
    }
}
