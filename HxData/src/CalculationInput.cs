using HxData.Model;
using Measurements;

/// <summary>
/// The request of a platecoil (tank heating or cooling) calculation under the names the platecoil
/// report reads. The platecoil form fills the request under its own names (CalculationInput.Conversion.cs);
/// each name here stands for the box the report's twin in ReportBuilder reads under the other
/// platecoil form's names (CalculationRunner maps those box for box).
/// </summary>
public partial class CalculationInput
{
    /// <summary>
    /// Several names share one backing property, so setting one changes the other. IsCustom and
    /// IsBoxAnneal both use Immersion, HasTankDimensions and ShowSecondaryValues both use Agitated,
    /// and IsEconocoil and UseModelPrefix both use IsRefreshPending.
    /// </summary>
    public bool IsCustom { get { return Immersion; } set { Immersion = value; } }
    public bool IsPlatecoilRequest { get { return IsPreview; } set { IsPreview = value; } }
    public bool IsEconocoil { get { return IsRefreshPending; } set { IsRefreshPending = value; } }
    public ProductionLocation ProductionLocation { get; set; }
    public MetalMatlCode PlatecoilMatlCode { get; set; }
    public int Quantity { get { return RunNumber; } set { RunNumber = value; } }
    public Volume PlateSize { get { return Volume; } set { Volume = value; } }
    public Length FirstConnection { get { return ConeHeight; } set { ConeHeight = value; } }
    public Length SecondConnection { get { return Diameter; } set { Diameter = value; } }
    public Length ThirdConnection { get { return CylinderLength; } set { CylinderLength = value; } }
    public MassFlow MassFlow { get; set; }
    public Velocity FlowRate { get { return Velocity; } set { Velocity = value; } }
    public Temperature HeatLoad { get { return Temperature; } set { Temperature = value; } }
    public Fluids.Fluid HotFluid { get; set; }
    public Fluids.Fluid ColdFluid { get; set; }
    /// <summary>
    /// Fluid is ColdFluid. HotFluid has no second name here.
    /// </summary>
    public Fluids.Fluid Fluid { get { return ColdFluid; } set { ColdFluid = value; } }
    /// <summary>
    /// The inlet and outlet names pair up on four stored temperatures. InitialTemperature and
    /// TubeInletTemperature are TargetTemperature, and FinalTemperature and TubeOutletTemperature
    /// are ColdTemperature.
    /// </summary>
    public Temperature InitialTemperature { get { return TargetTemperature; } set { TargetTemperature = value; } }
    public Temperature FinalTemperature { get { return ColdTemperature; } set { ColdTemperature = value; } }
    /// <summary>
    /// MediaInletTemperature and ShellInletTemperature are both HotTemperature, and both outlet
    /// names below are InletTemperature. A report reading the shell names therefore sees the media
    /// values.
    /// </summary>
    public Temperature MediaInletTemperature { get { return HotTemperature; } set { HotTemperature = value; } }
    public Temperature MediaOutletTemperature { get { return InletTemperature; } set { InletTemperature = value; } }
    public Temperature ShellInletTemperature { get { return HotTemperature; } set { HotTemperature = value; } }
    public Temperature ShellOutletTemperature { get { return InletTemperature; } set { InletTemperature = value; } }
    public Temperature TubeInletTemperature { get { return TargetTemperature; } set { TargetTemperature = value; } }
    public Temperature TubeOutletTemperature { get { return ColdTemperature; } set { ColdTemperature = value; } }
    public Temperature SteamTemperature { get { return AltTemperature; } set { AltTemperature = value; } }
    /// <summary>
    /// SteamFlow is the stored MassFlow, so steam flow and mass flow are always one value.
    /// </summary>
    public MassFlow SteamFlow { get { return MassFlow; } set { MassFlow = value; } }
    public int TankCount { get { return Count; } set { Count = value; } }
    public Length TankHeight { get { return FourthLength; } set { FourthLength = value; } }
    public bool HasSteamSupply { get { return UseMassFlow; } set { UseMassFlow = value; } }
    public bool HasTankDimensions { get { return Agitated; } set { Agitated = value; } }
    public bool IsBoxAnneal { get { return Immersion; } set { Immersion = value; } }
    public bool IsPolished { get { return ExportResults; } set { ExportResults = value; } }
    public bool AlternateSideNames { get { return ColdBelowHot; } set { ColdBelowHot = value; } }
    public bool ShowSecondaryValues { get { return Agitated; } set { Agitated = value; } }
    public bool UseModelPrefix { get { return IsRefreshPending; } set { IsRefreshPending = value; } }
}
