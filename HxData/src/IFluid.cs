/// <summary>
/// Contract for a fluid that extends IVaporFractionConverter with property and phase queries.
/// Properties at a state take a temperature and a vapor fraction and come back as ValueSet results
/// for density, specific gravity, specific heat, thermal conductivity and viscosity. Phase-change
/// queries work from pressure or temperature, and GetBubTemperature and GetDewTemperature also have
/// parameterless overloads. HasEnthalpy and HasSurfaceTension pair with GetEnthalpy and
/// GetSurfaceTension, and the min and max members give the temperature, concentration, vapor
/// quality and operating pressure ranges. Clone returns the concrete Fluids.Fluid type rather than
/// the interface.
/// </summary>
public interface IFluid : Measurements.IVaporFractionConverter
{
    string Display { get; }

    Fluids.FluidAccessLevel FluidAccessLevel { get; set; }

    bool IsCustomFluid { get; }

    bool IsMultiCompFluid { get; }

    bool IsIsoThermal { get; }

    bool IsSinglePhase { get; }

    bool IsTwoPhase { get; }

    bool IsGas { get; set; }

    int FluidNumber { get; set; }

    bool TranslateFluidName { get; set; }

    Fluids.CeFluidGroup CeFluidGroup { get; set; }

    string Name { get; set; }

    double Concentration { get; set; }

    Tier Package { get; }

    bool IsFluidHackSteam { get; }

    Measurements.Pressure OperatingPressure { get; set; }

    Measurements.Temperature GetMaxTemp();

    Measurements.Temperature GetMinTemp();

    double GetMaxConc();

    double GetMinConc();

    Fluids.Fluid Clone();

    ValueSet<Measurements.Density> GetDensity(Measurements.Temperature temp, Measurements.VaporFraction vaporQual);

    ValueSet<double> GetSpecificGravity(Measurements.Temperature temp, Measurements.VaporFraction vaporQual);

    ValueSet<Measurements.IHeat> GetSpecificHeat(Measurements.Temperature temp, Measurements.VaporFraction vaporQual);

    ValueSet<Measurements.ThermalConductivity> GetThermalConductivity(Measurements.Temperature temp, Measurements.VaporFraction vaporQual);

    ValueSet<Measurements.Viscosity> GetViscosity(Measurements.Temperature temp, Measurements.VaporFraction vaporQual);

    Measurements.VaporFraction MinVaporQuality { get; }

    Measurements.VaporFraction MaxVaporQuality { get; }

    Measurements.Temperature MaxPhaseChangeTemp { get; }

    Measurements.Temperature MinPhaseChangeTemp { get; }

    Measurements.Pressure MinOperatingPressure { get; }

    Measurements.Pressure MaxOperatingPressure { get; }

    Measurements.Temperature GetBubTemperature(Measurements.Pressure pressure);

    Measurements.Temperature GetBubTemperature();

    Measurements.Pressure GetDewPressure(Measurements.Temperature temp);

    Measurements.Temperature GetDewTemperature(Measurements.Pressure pressure);

    Measurements.Temperature GetDewTemperature();

    Measurements.Pressure CritialPressure { get; }

    Measurements.Temperature CriticalTemperature { get; }

    Measurements.LatentHeat GetLatentHeat(Measurements.Temperature temp);

    double GetSurfaceTension(Measurements.Temperature temp, Measurements.VaporFraction phFrac);

    LatentHeatProfile GetEnthalpy(Measurements.Temperature temp, Measurements.VaporFraction phFrac);

    Measurements.Temperature GetTemperature(Measurements.VaporFraction vaporQuality);

    Measurements.VaporFraction GetVaporQuality(Measurements.Temperature temp);

    bool HasEnthalpy { get; }

    bool HasSurfaceTension { get; }

    Measurements.Temperature GetInitialPhaseChangeTemperature(bool isHotSide);

    Measurements.Temperature GetEndingPhaseChangeTemperature(bool isHotSide);
}
