using HxData.Model;
using Measurements;

/// <summary>
/// The request of a platecoil (tank heating or cooling) calculation, as the conversion screen
/// fills it and the platecoil report reads it. The short names stand for the same values.
/// </summary>
public partial class CalculationInput
{
    public bool IsCustom { get { return Immersion; } set { Immersion = value; } }
    public bool IsPlatecoilRequest { get { return IsPreview; } set { IsPreview = value; } }
    public bool IsEconocoil { get { return IsRefreshPending; } set { IsRefreshPending = value; } }
    public ProductionLocation ProductionLocation { get; set; }
    public MetalMatlCode PlatecoilMatlCode { get; set; }
    public int Quantity { get; set; }
    public Length PlateSize { get; set; }
    public Length FirstConnection { get; set; }
    public Length SecondConnection { get; set; }
    public Length ThirdConnection { get; set; }
    public MassFlow MassFlow { get; set; }
    public MassFlow FlowRate { get { return MassFlow; } set { MassFlow = value; } }
    public HeatUnit HeatLoad { get; set; }
    public Fluids.Fluid HotFluid { get; set; }
    public Fluids.Fluid ColdFluid { get; set; }
    public Fluids.Fluid Fluid { get { return HotFluid; } set { HotFluid = value; } }
    public Fluids.Fluid wii { get { return HotFluid; } set { HotFluid = value; } }
    public Fluids.Fluid wij { get { return ColdFluid; } set { ColdFluid = value; } }
    public Temperature InitialTemperature { get; set; }
    public Temperature FinalTemperature { get; set; }
    public Temperature wik { get { return InitialTemperature; } set { InitialTemperature = value; } }
    public Temperature wil { get { return FinalTemperature; } set { FinalTemperature = value; } }
    public Temperature MediaInletTemperature { get; set; }
    public Temperature MediaOutletTemperature { get; set; }
    public Temperature wim { get { return MediaInletTemperature; } set { MediaInletTemperature = value; } }
    public Temperature win { get { return MediaOutletTemperature; } set { MediaOutletTemperature = value; } }
    public Temperature ShellInletTemperature { get { return HotTemperature; } set { HotTemperature = value; } }
    public Temperature ShellOutletTemperature { get { return InletTemperature; } set { InletTemperature = value; } }
    public Temperature TubeInletTemperature { get { return TargetTemperature; } set { TargetTemperature = value; } }
    public Temperature TubeOutletTemperature { get { return ColdTemperature; } set { ColdTemperature = value; } }
    public Temperature SteamTemperature { get; set; }
    public MassFlow SteamFlow { get; set; }
    public Time wie { get; set; }
    public int TankCount { get; set; }
    public Length TankHeight { get; set; }
    public bool HasSteamSupply { get; set; }
    public bool IsDoublePipe { get; set; }
    public bool HasTankDimensions { get; set; }
    public bool IsBoxAnneal { get; set; }
    public bool IsPolished { get; set; }
    public bool AlternateSideNames { get; set; }
    public bool ShowSecondaryValues { get; set; }
    public bool UseModelPrefix { get; set; }
    public bool whw { get { return IsDoublePipe; } set { IsDoublePipe = value; } }
    public bool wir { get { return IsBoxAnneal; } set { IsBoxAnneal = value; } }
    public bool wiv { get { return IsPolished; } set { IsPolished = value; } }
}
