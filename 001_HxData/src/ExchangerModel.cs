using System.Collections.Generic;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// The sizing request of a run: the process, the chosen models and their options, limits and
/// report settings, as the model selection screen fills it and the calculators and reports read it.
/// </summary>
public partial class ExchangerModel
{
    public ExchangerModel()
    {
        AlternateMaterials = new List<ModelComb>();
        FrameMatlCode = new List<MetalMatlCode>();
        PlateMatlCode = new List<MetalMatlCode>();
        PlateThickness = new List<PlateThickness>();
        SupportTypeCode = new List<SupportTypeCode>();
        PressureClassCode = new List<PressureClassCode>();
        StudDiameters = new List<Length>();
        SpiralSide1ShellNozzle1Diameter = new List<NominalSize>();
        SpiralSide2ShellNozzle1Diameter = new List<NominalSize>();
        wkn = new List<InputModelMapper>();
        wko = new List<InputModelMapper>();
        wom = new List<LengthMeasure>();
    }

    public int ActiveCase { get; set; }
    public int BatchCase { get; set; }
    public int ContinuousCase { get; set; }
    public List<ModelComb> AlternateMaterials { get; set; }
    public Volume BatchCapacity { get; set; }
    public Time BatchDuration { get; set; }
    public HeatExchangerSide BatchSide { get; set; }
    public int HotSide { get; set; }
    public int ColdSide { get; set; }
    public int HotSideIndex { get; set; }
    public int ColdSideIndex { get; set; }
    public HeatExchangerSide MainSide { get; set; }
    public HeatExchangerSide OtherSide { get; set; }
    public int MainSideIndex { get; set; }
    public int OtherSideIndex { get; set; }
    public Length CorrosionAllowance { get; set; }
    public Pressure DesignPressure { get; set; }
    public Temperature DesignTemperature { get; set; }
    public Pressure DynamicCaseMaximumPressure { get; set; }
    public Length EndCoverCorrosionAllowance { get; set; }
    public MetalMatlCode endCoverMaterial { get; set; }
    public EngineeringStandard EngineeringStandard { get; set; }
    public HxResistance FoulingResistance { get; set; }
    public List<MetalMatlCode> FrameMatlCode { get; set; }
    public List<MetalMatlCode> PlateMatlCode { get; set; }
    public List<PlateThickness> PlateThickness { get; set; }
    public List<SupportTypeCode> SupportTypeCode { get; set; }
    public List<PressureClassCode> PressureClassCode { get; set; }
    public bool HasHeatDuty { get; set; }
    public HeatUnit HeatDuty { get; set; }
    public IntendedUse IntendedUse { get; set; }
    public bool IsDoubleUnit { get; set; }
    public bool IsPlateDesign { get; set; }
    public bool IsSpiral { get; set; }
    public bool SkipChannelDetails { get; set; }
    public bool SkipConstruction { get; set; }
    public bool SupportsModules { get; set; }
    public bool UseModularConstruction { get; set; }
    public bool UseActualMinimumTemperature { get; set; }
    public bool SpiralLayout { get; set; }
    public Length[] LengthStudPitches { get; set; }
    public Length[] WidthStudPitches { get; set; }
    public List<Length> StudDiameters { get; set; }
    // The flow direction the model selection screen sets (wkx), as the nozzle layout reads it.
    public FlowDirectionFluid NozzleArrangement { get { return wkx; } set { wkx = value; } }
    public Length NozzleLocationCorrosionAllowance { get; set; }
    public Length NozzleLocationMaximumOffset { get; set; }
    public int NumberOfPlates { get; set; }
    public double OptionValue { get; set; }
    public FlowDirectionFluid OutletShellNozzlePosition { get; set; }
    public ProductionLocation ProductionLocation { get; set; }
    public string Reference { get; set; }
    public string ReferenceNumber { get; set; }
    public RunType RunType { get; set; }
    public int SequenceIndex { get; set; }
    public Length ShellTolerance { get; set; }
    public Length UndermilledTolerance { get; set; }
    public int UnitCount { get; set; }
    public HxMiddleLayer.Spiral.ChannelClosure[] ChannelClosures { get; set; }
    public WeldType WeldType { get; set; }
    public Velocity TargetLiquidVelocity { get; set; }
    public Velocity TargetVaporVelocity { get; set; }
    public Temperature TemperatureTend { get; set; }
    public List<NominalSize> SpiralSide1ShellNozzle1Diameter { get; set; }
    public List<NominalSize> SpiralSide2ShellNozzle1Diameter { get; set; }
    public bool wkl { get; set; }
    public List<InputModelMapper> wkn { get; set; }
    public List<InputModelMapper> wko { get; set; }
    public HeatUnit wkt { get; set; }
    public bool wku { get; set; }
    public RunType wkv { get; set; }
    public string wkw { get; set; }
    public FlowDirectionFluid wkx { get; set; }
    public int wky { get; set; }
    public int wkz { get; set; }
    public double wlb { get; set; }
    public string wlc { get; set; }
    public TemperatureInterval wle { get; set; }
    public HxResistance wlf { get; set; }
    public double wlg { get; set; }
    public bool wlh { get; set; }
    public bool wli { get; set; }
    public bool wlj { get; set; }
    public bool wlk { get; set; }
    public HeatExchangerSide wlp { get; set; }
    public int wlr { get; set; }
    public int wls { get; set; }
    public bool wlt { get; set; }
    public bool wlu { get; set; }
    public Pressure wlv { get; set; }
    public Temperature wlw { get; set; }
    public Velocity wlx { get; set; }
    public Velocity wly { get; set; }
    public Velocity wlz { get; set; }
    public Velocity wma { get; set; }
    public Velocity wmb { get; set; }
    public Velocity wmc { get; set; }
    public int wmd { get; set; }
    public IntendedUse wme { get; set; }
    public ModelFlowType wmf { get; set; }
    public FlowArrangement wmg { get; set; }
    public int wmh { get; set; }
    public bool woc { get; set; }
    public Length[] wod { get; set; }
    public int woe { get; set; }
    public Length[] wof { get; set; }
    public Length[] wog { get; set; }
    public bool woh { get; set; }
    public bool woi { get; set; }
    public Length woj { get; set; }
    public Length[] wok { get; set; }
    public List<LengthMeasure> wom { get; set; }
    public Length won { get; set; }
    public HxResistance woo { get; set; }
    public bool woq { get; set; }
    public int wor { get; set; }
    public bool wos { get; set; }
    public bool wot { get; set; }
    public Length wou { get; set; }
    public Length wov { get; set; }
    public Length wow { get; set; }
    public Length wox { get; set; }
    public bool woy { get; set; }
    public bool woz { get; set; }
    public bool wpa { get; set; }
    public int wpb { get; set; }
}
