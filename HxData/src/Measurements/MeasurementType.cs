namespace Measurements
{
    /// <summary>
    /// The kinds of measurement a fluid-property grid column or input can hold.
    /// </summary>
    public enum MeasurementType
    {
        Density,
        HeatUnit,
        LatentHeat,
        Pressure,
        SpecificHeat,
        Temperature,
        ThermalConductivity,
        Viscosity
    }
}
