using Measurements;

/// <summary>
/// The platecoil's own volume and masses, as the sizer works them out and the platecoil report's
/// measurement rows print them.
/// </summary>
public partial class CalculationResult
{
    public Volume PlateVolume { get; set; }
    public Mass PlateMass { get; set; }
    public Mass TotalMass { get; set; }
}
