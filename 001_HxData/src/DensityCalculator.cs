/// <summary>
/// The density a flow's conversion between volume and mass takes, for a side's fluid at its
/// temperatures (the sizing panels and the model selection call it).
/// </summary>
internal static class DensityCalculator
{
    /// <summary>
    /// A two-phase fluid at the first temperature; another at the mean of both when both are
    /// known (20 and 60 give 40), else at the one known, else at a default Temperature.
    /// </summary>
    public static Measurements.Density GetDensity(Fluids.Fluid fluid, Measurements.Temperature inletTemperature, Measurements.VaporFraction vaporFraction, Measurements.Temperature outletTemperature)
    {
        Measurements.Temperature temperature = new Measurements.Temperature();
        bool inletKnown = inletTemperature != null && !inletTemperature.IsValueOpen;
        bool outletKnown = outletTemperature != null && !outletTemperature.IsValueOpen;

        if (fluid.IsTwoPhase)
            temperature = inletTemperature;
        else if (inletKnown && outletKnown)
            temperature = (inletTemperature + outletTemperature) / 2d;
        else if (inletKnown)
            temperature = inletTemperature;
        else if (outletKnown)
            temperature = outletTemperature;

        return fluid.GetDensity(temperature, vaporFraction).Tertiary;
    }

    public static Measurements.Density Calculate(Fluids.Fluid fluid, Measurements.Temperature inletTemperature, Measurements.VaporFraction vaporFraction, Measurements.Temperature outletTemperature)
    {
        return GetDensity(fluid, inletTemperature, vaporFraction, outletTemperature);
    }
}
