/*
 * Holds the inputs of a heat exchanger sizing run, both for two-sided exchangers and for platecoil
 * tank applications, and converts them to and from the HxRemoting v2 Input and plateCoilInput
 * transfer objects. Each transfer constructor fills one group of properties, and ToInput or
 * ToPlateCoilInput writes that group back; CreateCopy round-trips through Input. ComputeState runs
 * HeatExchangerCalculator and then HeatExchangerBalance on entries 0 and 1 of Sides. It caches the
 * result in a volatile field under a lock and writes the batch energy that the Energy property
 * returns. ClassifyFlowArrangement separately compares each side's inlet and outlet vapor quality
 * to name the exchanger kind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Fluids;
using Measurements;
using Common;
using System.Linq;

using HxData.Model;
using HxRemoting.Input.v2;

public partial class ExchangerSpecification  {
		/// <summary>
		/// Set by both transfer constructors from the input's isPlatecoilInput flag;
		/// ToPlateCoilInput writes it back, ToInput does not.
		/// </summary>
		public bool IsPlatecoilInput { get; set; }
		/// <summary>
		/// The default constructor makes this a two-element array, and ComputeState and
		/// ClassifyFlowArrangement index it at 0 and 1. The Input constructor sizes it from
		/// oInput.Side, and the platecoil constructor leaves it null.
		/// </summary>
		public ChannelSpec[] Sides { get; set; }
		/// <summary>
		/// Models and FilteredOutModels are converted one by one from the input's arrays and back
		/// in ToInput; the platecoil constructor leaves both null.
		/// </summary>
		public List<CalculationCase> Models { get; set; }
		public List<CalculationCase> FilteredOutModels { get; set; }
		/// <summary>
		/// Defaults to Indeterminate; ComputeState passes it to the calculator, and Side1 selects a
		/// different temperature mapping from any other value.
		/// </summary>
		public Common.HeatExchangerSide BatchSide { get; set; }
		public Measurements.Volume BatchSize { get; set; }
		public Measurements.Time BatchTime { get; set; }

		/// <summary>
		/// Only in a Batch run does reading this try to fill energy: if the field is null or its
		/// value is still open, ComputeState runs. Because ComputeState does nothing once state is
		/// cached, energy is only written by the first computation. For other run types the field
		/// is returned as it stands, initially a new empty Energy.
		/// </summary>
		public Measurements.Energy Energy {
			get {
				if (RunType == Common.RunType.Batch) {
					if (energy == null || energy.IsValueOpen) {
						ComputeState();
					}
				}
				return energy;
			}
		}

		public Measurements.HeatUnit Heatload { get; set; }
		public bool HeatloadUserSpecified { get; set; }
		/// <summary>
		/// Decides whether reading Energy triggers ComputeState, and is passed on to
		/// SolveExchanger.
		/// </summary>
		public Common.RunType RunType { get; set; }
		public string ChnlCombination { get; set; }
		public Common.FlowDirectionFluid FlowDirectionFluid { get; set; }
		public int NoOfParallelUnits { get; set; }
		public int NoOfSerialUnits { get; set; }
		/// <summary>
		/// PlateMatlCode, PlateThickness, ProductionLocation and Customer are filled by both
		/// constructors and written by both ToInput and ToPlateCoilInput, so they belong to both
		/// property groups.
		/// </summary>
		public List<HxData.Model.MetalMatlCode> PlateMatlCode { get; set; }
		public List<HxData.Model.PlateThickness> PlateThickness { get; set; }
		public List<PlatecoilCatalog.PlateDimension> ExtraItems { get; set; }
		public double PlateExpansion { get; set; }
		public string FlowDiverter { get; set; }
		public PerformanceFactorSet PerformanceFactor { get; set; }
		public Measurements.HxResistance FoulingResistance { get; set; }
		public double Oversurface { get; set; }
		public bool OverrideMaxPlates { get; set; }
		public bool OverridePressure { get; set; }
		public bool OverrideTemperature { get; set; }
		public bool OverrideConstruction { get; set; }
		public bool IsFlagged { get; set; }
		public double PressureDropAllowance { get; set; }
		public HxData.Model.EngineeringStandard EngineeringStandard { get; set; }
		public List<HxData.Model.MetalMatlCode> FrameMatlCode { get; set; }
		public List<HxData.Model.PressureClassCode> PressureClassCode { get; set; }
		public List<HxData.Model.SupportTypeCode> SupportTypeCode { get; set; }
		public PlatecoilRemark Remarks { get; set; }
		public HxRemoting.Input.v2.Customer Customer { get; set; }
		/// <summary>
		/// Passed to the calculator as the hot side and, through HotSideIndex, selects which
		/// vapor-quality pair ClassifyFlowArrangement tests for Evaporator versus Condenser.
		/// </summary>
		public Common.HeatExchangerSide HotSide { get; set; }

		/// <summary>
		/// Side1 maps to Side2; any other HotSide value, Side2 or not, maps to Side1.
		/// </summary>
		public HeatExchangerSide ComplementSide {
			get {
				if (HotSide != HeatExchangerSide.Side1) {
					return HeatExchangerSide.Side1;
				} else {
					return HeatExchangerSide.Side2;
				}
			}
		}

		/// <summary>
		/// The enum value itself is the index; ClassifyFlowArrangement uses it on a two-element
		/// array, so only underlying values 0 and 1 index it without an IndexOutOfRangeException.
		/// </summary>
		public int HotSideIndex {
			get {
				return (int)HotSide;
			}
		}

		/// <summary>
		/// Because ComplementSide returns only Side1 or Side2, this cast only yields the integer
		/// values of those two members.
		/// </summary>
		public int ComplementSideIndex {
			get {
				return (int)ComplementSide;
			}
		}

		public HxData.Model.ProductionLocation ProductionLocation { get; set; }
		public bool IsRemovableCore { get; set; }
		public bool IsSpringLoaded { get; set; }

		/// <summary>
		/// Largest DesignPressure over every entry of Sides, found by Enumerable.Max; it throws
		/// when Sides is null, as it is after the platecoil constructor.
		/// </summary>
		public Measurements.Pressure MaxSidePressure {
			get {
				return Sides.Max((ChannelSpec s) => s.DesignPressure);
			}
		}

		/// <summary>
		/// Same as MaxSidePressure, for DesignTemperature.
		/// </summary>
		public Measurements.Temperature MaxSideTemperature {
			get {
				return Sides.Max((ChannelSpec s) => s.DesignTemperature);
			}
		}

		public Measurements.Velocity MaxChannelVelocityGas { get; set; }
		public Measurements.Velocity MaxNozzleVelocityGas { get; set; }
		public Measurements.Velocity MaxPortVelocityGas { get; set; }
		public Measurements.Velocity MaxChannelVelocityLiquid { get; set; }
		public Measurements.Velocity MaxNozzleVelocityLiquid { get; set; }
		public Measurements.Velocity MaxPortVelocityLiquid { get; set; }
		public int SequenceNumber { get; set; }
		public Common.IntendedUse IntendedUse { get; set; }
		public Common.ModelFlowType ModelFlowType { get; set; }
		public FlowArrangement MultiPassAlgorithm { get; set; }
		public int ApplicationTypeBit { get; set; }
		public int LayoutCode { get; set; }
		public string ExtraNotes { get; set; }
		public System.Version SoftwareVersion { get; set; }
		public bool IsSingleEmbossed { get; set; }
		public bool IsSerpentine { get; set; }
		public Measurements.Length PlatecoilFittingLength { get; set; }
		public Measurements.Pressure DesignPressure { get; set; }
		public Measurements.Temperature DesignTemperature { get; set; }
		public int Style { get; set; }
		public bool IsEconocoil { get; set; }
		public string CertificationDescription { get; set; }
		public bool IsImmersionApplication { get; set; }
		public Measurements.Time HeatUpCoolDownPeriod { get; set; }
		public Measurements.HeatUnit AdditionalLoad { get; set; }
		public Measurements.Length ImpellerDiameter { get; set; }
		public Measurements.Velocity AirVelocity { get; set; }
		public Fluids.Fluid TankFluid { get; set; }
		public Fluids.Fluid PlatecoilFluid { get; set; }
		public Measurements.Temperature PlatecoilInletTemperature { get; set; }
		public Measurements.Temperature PlatecoilOutletTemperature { get; set; }
		public Measurements.Temperature TankInletTemperature { get; set; }
		public Measurements.Temperature TankOutletTemperature { get; set; }
		public Measurements.Temperature AmbientTemperature { get; set; }
		public Measurements.Temperature StartingTemperature { get; set; }
		public int ImpellerRotationSpeed { get; set; }
		public bool IsAgitated { get; set; }
		public bool IsHeatingApplication { get; set; }
		public Measurements.MassFlow ThruputMassFlowRate { get; set; }
		public Measurements.Temperature ThruputTemperature { get; set; }
		public bool ThroughputProvided { get; set; }
		public bool IsMaintainApplication { get; set; }
		public Measurements.HeatUnit LoadOverride { get; set; }
		public Measurements.Volume FluidVolume { get; set; }
		public Measurements.VolumeFlow VolumetricFlowRate { get; set; }
		public bool IsTankCovered { get; set; }
		public int TankType { get; set; }
		public Measurements.Length TankHeight { get; set; }
		public Measurements.Length TankLength { get; set; }
		public Measurements.Length TankWidthOrDiameter { get; set; }
		public Measurements.Length TankDepthOrConeHeight { get; set; }
		public Measurements.Length WallThickness { get; set; }
		public bool HasInsulation { get; set; }
		public Measurements.Length LiquidHeight { get; set; }
		public List<HxData.Model.Platecoil> Platecoils { get; set; }
		public Measurements.HxResistance HxResistance { get; set; }
		public int? PlatecoilLength { get; set; }
		public int? PlatecoilWidth { get; set; }
		public bool IsSpiral { get; set; }
		/// <summary>
		/// ChannelHeight, the stud arrays and ChannelClosure hold one slot per side. The default
		/// constructor sizes them at two, while the Input constructor and ToInput assign the arrays
		/// directly, without ToArray.
		/// </summary>
		public Measurements.Length[] ChannelHeight { get; set; }
		public int NoOfCoils { get; set; }
		public Measurements.Length[] LengthStudPitch { get; set; }
		public Measurements.Length[] WidthStudPitch { get; set; }
		public bool IsSide1StudSpacingCheckBox { get; set; }
		public bool IsSide2StudSpacingCheckBox { get; set; }
		public Measurements.Length CoreDiameter { get; set; }
		public Measurements.Length[] StudDiameter { get; set; }
		public int? SpiralPlateWidth { get; set; }
		public List<LengthSize> ChannelSpacers { get; set; }
		public Measurements.Length SpiralPlateLength { get; set; }
		public Measurements.HxResistance Side2FoulingResistance { get; set; }
		public int[] ChannelClosure { get; set; }
		public List<HxData.Model.NominalSize> SpiralSide1ShellNozzle1Diameter { get; set; }
		public List<HxData.Model.NominalSize> SpiralSide2ShellNozzle1Diameter { get; set; }
		public List<HxData.Model.NominalSize> SpiralSide1ShellNozzle2Diameter { get; set; }
		public List<HxData.Model.NominalSize> SpiralSide2ShellNozzle2Diameter { get; set; }
		public bool SpiralDoubleShellNozzle { get; set; }
		public HxData.Model.MetalMatlCode endCoverMaterial { get; set; }
		public int WeldingMethod { get; set; }
		public bool ChannelSpacing1BestFit { get; set; }
		public bool ChannelSpacing2BestFit { get; set; }
		public Measurements.Length EndCoverCorrosionAllowance { get; set; }
		public Measurements.Length ShellCorrosionAllowance { get; set; }
		public Measurements.Length CoilCorrosionAllowance { get; set; }
		public Measurements.Length MillingTolerance { get; set; }
		public bool IsSpareFlag { get; set; }
		public bool IsModular { get; set; }
		public int SpareNumber { get; set; }

    /// <summary>
    /// Gives the exchanger lists, per-side arrays and measurements fresh empty values, so those
    /// properties can be filled without null checks. The platecoil-only properties, such as the
    /// tank, temperature and design fields, are not set here and keep their type defaults.
    /// </summary>
    public ExchangerSpecification()
    {
        Models = new List<CalculationCase>();
        FilteredOutModels = new List<CalculationCase>();
        // Two sides, matching the fixed indices 0 and 1 used by ComputeState and
        // ClassifyFlowArrangement.
        Sides = new ChannelSpec[] { new ChannelSpec(), new ChannelSpec() };
        // Indeterminate makes ComputeState take its non-Side1 temperature mapping.
        BatchSide = Common.HeatExchangerSide.Indeterminate;
        BatchSize = new Measurements.Volume();
        BatchTime = new Measurements.Time();
        Heatload = new Measurements.HeatUnit();
        PlateMatlCode = new List<HxData.Model.MetalMatlCode>();
        PlateThickness = new List<HxData.Model.PlateThickness>();
        PerformanceFactor = new PerformanceFactorSet();
        FoulingResistance = new Measurements.HxResistance();
        FrameMatlCode = new List<HxData.Model.MetalMatlCode>();
        PressureClassCode = new List<HxData.Model.PressureClassCode>();
        SupportTypeCode = new List<HxData.Model.SupportTypeCode>();
        Remarks = new PlatecoilRemark();
        Customer = new HxRemoting.Input.v2.Customer();
        MaxChannelVelocityGas = new Measurements.Velocity();
        MaxNozzleVelocityGas = new Measurements.Velocity();
        MaxPortVelocityGas = new Measurements.Velocity();
        MaxChannelVelocityLiquid = new Measurements.Velocity();
        MaxNozzleVelocityLiquid = new Measurements.Velocity();
        MaxPortVelocityLiquid = new Measurements.Velocity();
        IntendedUse = Common.IntendedUse.Heating;
        ModelFlowType = Common.ModelFlowType.Optimum;
        MultiPassAlgorithm = FlowArrangement.Optimum;
        ApplicationTypeBit = 0;
        LayoutCode = 0;
        ExtraNotes = "";
        // Two slots each, whose entries stay at the element type's default until filled.
        ChannelHeight = new Measurements.Length[2];
        LengthStudPitch = new Measurements.Length[2];
        WidthStudPitch = new Measurements.Length[2];
        StudDiameter = new Measurements.Length[2];
        ChannelSpacers = new List<LengthSize>();
        SpiralPlateLength = new Measurements.Length();
        Side2FoulingResistance = new Measurements.HxResistance();
        ChannelClosure = new int[2];
        SpiralSide1ShellNozzle1Diameter = new List<HxData.Model.NominalSize>();
        SpiralSide2ShellNozzle1Diameter = new List<HxData.Model.NominalSize>();
        SpiralSide1ShellNozzle2Diameter = new List<HxData.Model.NominalSize>();
        SpiralSide2ShellNozzle2Diameter = new List<HxData.Model.NominalSize>();
        endCoverMaterial = new HxData.Model.MetalMatlCode();
        EndCoverCorrosionAllowance = new Measurements.Length();
        ShellCorrosionAllowance = new Measurements.Length();
        CoilCorrosionAllowance = new Measurements.Length();
        MillingTolerance = new Measurements.Length();
    }
    /// <summary>
    /// Copies the exchanger group of properties from oInput; platecoil-only properties keep their
    /// defaults. Collections that the input holds as arrays become new Lists through ToList, so
    /// adding to them here does not resize the input's arrays.
    /// </summary>
    public ExchangerSpecification(HxRemoting.Input.v2.Input oInput)
    {

        BatchSide = oInput.BatchSide;
        BatchSize = oInput.BatchSize;
        BatchTime = oInput.BatchTime;
        ChnlCombination = oInput.ChnlCombination;
        this.EngineeringStandard = oInput.EngineeringStandard;
        FlowDirectionFluid = oInput.FlowDirectionFluid;
        FlowDiverter = oInput.FlowDiverter;
        FoulingResistance = oInput.FoulingResistance;
        this.FrameMatlCode = oInput.FrameMatlCode.ToList();
        Heatload = oInput.Heatload;
        HeatloadUserSpecified = oInput.HeatloadUserSpecified;
        HotSide = oInput.HotSide;
        IsRemovableCore = oInput.IsRemovableCore;
        IsSpringLoaded = oInput.IsSpringLoaded;
        MaxChannelVelocityGas = oInput.MaxChannelVelocityGas;
        MaxNozzleVelocityGas = oInput.MaxNozzleVelocityGas;
        MaxPortVelocityGas = oInput.MaxPortVelocityGas;
        MaxChannelVelocityLiquid = oInput.MaxChannelVelocityLiquid;
        MaxNozzleVelocityLiquid = oInput.MaxNozzleVelocityLiquid;
        MaxPortVelocityLiquid = oInput.MaxPortVelocityLiquid;
        // Each InputModel is wrapped in a new CalculationCase in the input's order; ToInput
        // converts back with ToInputModel.
        Models = oInput.Models.Select((InputModel l) => new CalculationCase(l)).ToList();
        FilteredOutModels = oInput.FilteredOutModels.Select((InputModel l) => new CalculationCase(l)).ToList();
        NoOfParallelUnits = oInput.NoOfParallelUnits;
        NoOfSerialUnits = oInput.NoOfSerialUnits;
        OverrideMaxPlates = oInput.OverrideMaxPlates;
        OverrideTemperature = oInput.OverrideTemperature;
        OverridePressure = oInput.OverridePressure;
        OverrideConstruction = oInput.OverrideConstruction;
        Oversurface = oInput.Oversurface;
        // Built from the input's performance factor; ToInput converts back with
        // ToPerformanceFactor.
        PerformanceFactor = new PerformanceFactorSet(oInput.PerformanceFactor);
        PlateExpansion = oInput.PlateExpansion;
        this.PlateMatlCode = oInput.PlateMatlCode.ToList();
        this.PlateThickness = oInput.PlateThickness.ToList();
        this.PressureClassCode = oInput.PressureClassCode.ToList();
        PressureDropAllowance = oInput.PressureDropAllowance;
        ProductionLocation = oInput.ProductionLocation;
        RunType = oInput.RunType;
        // Sides takes whatever length oInput.Side has, and later code indexes 0 and 1. With fewer
        // than two sides, ComputeState and ClassifyFlowArrangement throw.
        Sides = oInput.Side.Select((HxRemoting.Input.v2.InputSide l) => new ChannelSpec(l)).ToArray();

        EndCoverCorrosionAllowance = oInput.endCoverCorrosionAllowance;
        ModelFlowType = oInput.ModelFlowType;
        ChannelClosure = oInput.ChannelClosure;
        SpiralPlateLength = oInput.SpiralPlateLength;
        SpiralPlateWidth = oInput.SpiralPlateWidth;
        ChannelHeight = oInput.ChannelHeight;
        IsModular = oInput.isModular;
        SpiralSide1ShellNozzle1Diameter = oInput.SpiralSide1ShellNozzle1Diameter;
        WeldingMethod = oInput.weldingMethodEnum;
        IntendedUse = oInput.IntendedUse;
        IsSide2StudSpacingCheckBox = oInput.IsSide2StudSpacingCheckBox;
        ShellCorrosionAllowance = oInput.shellCorrosionAllowance;
        Side2FoulingResistance = oInput.Side2FoulingResistance;
        SpiralSide1ShellNozzle2Diameter = oInput.SpiralSide1ShellNozzle2Diameter;
        CoreDiameter = oInput.CoreDiameter;
        StudDiameter = oInput.StudDiameter;
        CoilCorrosionAllowance = oInput.coilCorrosionAllowance;
        SpiralDoubleShellNozzle = oInput.SpiralDoubleShellNozzle;
        ApplicationTypeBit = oInput.ApplicationTypeBit;
        // The input stores the arrangement as an int; a C# enum cast does not check that the value
        // is a defined FlowArrangement member, and ToInput casts it back to int.
        MultiPassAlgorithm = (FlowArrangement)oInput.MultiPassAlgorithm;
        SpiralSide2ShellNozzle1Diameter = oInput.SpiralSide2ShellNozzle1Diameter;
        MillingTolerance = oInput.millingTolerance;
        IsSpiral = oInput.IsSpiral;
        ChannelSpacing2BestFit = oInput.channelSpacing2BestFit;
        // Wrapped in a new PlatecoilRemark; ToInput converts back with ToRemarks.
        Remarks = new PlatecoilRemark(oInput.Remarks);
        LengthStudPitch = oInput.LengthStudPitch;
        SpiralSide2ShellNozzle2Diameter = oInput.SpiralSide2ShellNozzle2Diameter;
        endCoverMaterial = oInput.endCoverMaterial;
        SupportTypeCode = oInput.SupportTypeCode.ToList();
        IsSide1StudSpacingCheckBox = oInput.IsSide1StudSpacingCheckBox;
        Customer = oInput.Customer;
        NoOfCoils = oInput.NoOfCoils;

        IsPlatecoilInput = oInput.isPlatecoilInput;
		
        ChannelSpacing1BestFit = oInput.channelSpacing1BestFit;
        WidthStudPitch = oInput.WidthStudPitch;

    }
		
	/// <summary>
	/// Copies only the platecoil group from aplateCoilInput. Sides, Models, FilteredOutModels,
	/// PerformanceFactor, Remarks and the exchanger measurements stay null here. MaxSidePressure,
	/// ComputeState, ToInput and CreateCopy read some of these without null checks, so they need
	/// them set first.
	/// </summary>
	public ExchangerSpecification(HxRemoting.Input.v2.plateCoilInput aplateCoilInput){
        IsSingleEmbossed = aplateCoilInput.IsSingleEmbossed;
        AmbientTemperature = aplateCoilInput.AmbientTemperature;
        IsSerpentine = aplateCoilInput.IsSerpentine;
        TankOutletTemperature = aplateCoilInput.TankOutletTemperature;
        PlatecoilFittingLength = aplateCoilInput.PlatecoilFittingLength;
        TankWidthOrDiameter = aplateCoilInput.TankWidthOrDiameter;
        IsHeatingApplication = aplateCoilInput.IsHeatingApplication;
        IsPlatecoilInput = aplateCoilInput.isPlatecoilInput;
        HxResistance = aplateCoilInput.HxResistance;
        TankType = aplateCoilInput.tankType;
        IsAgitated = aplateCoilInput.IsAgitated;
        VolumetricFlowRate = aplateCoilInput.VolumetricFlowRate;
        IsImmersionApplication = aplateCoilInput.IsImmersionApplication;
        PlateMatlCode = aplateCoilInput.PlatecoilMatlCode;
        LoadOverride = aplateCoilInput.LoadOverride;
        ProductionLocation = aplateCoilInput.productionLocation;
        FluidVolume = aplateCoilInput.FluidVolume;
        DesignTemperature = aplateCoilInput.DesignTemperature;
        ThroughputProvided = aplateCoilInput.ThroughputProvided;
        LiquidHeight = aplateCoilInput.LiquidHeight;
        AdditionalLoad = aplateCoilInput.Additionaload;
        PlatecoilFluid = aplateCoilInput.PlatecoilFluid;
        PlateThickness = aplateCoilInput.PlatecoilThickness;
        TankLength = aplateCoilInput.TankLength;
        HeatUpCoolDownPeriod = aplateCoilInput.HeatUpCoolDownPeriod;
        ThruputTemperature = aplateCoilInput.ThruputTemperature;
        Customer = aplateCoilInput.Customer;
        TankInletTemperature = aplateCoilInput.TankInletTemperature;
        CertificationDescription = aplateCoilInput.CertificationDescription;
        IsTankCovered = aplateCoilInput.IsTankCovered;
        TankDepthOrConeHeight = aplateCoilInput.TankDepthOrConeHeight;
        // isEconocoil is an int on the input: exactly 1 gives true, and 0 or any other value gives
        // false. ToPlateCoilInput writes back 1 or 0, so a 2 read here returns as 0.
        IsEconocoil = (aplateCoilInput.isEconocoil == 1) ? true : false;
        TankFluid = aplateCoilInput.TankFluid;
        TankHeight = aplateCoilInput.TankHeight;
        ThruputMassFlowRate = aplateCoilInput.ThruputMassFlowRate;
        PlatecoilInletTemperature = aplateCoilInput.PlatecoilInletTemperature;
        Style = aplateCoilInput.Style;
        HasInsulation = aplateCoilInput.HasInsulation;
        PlatecoilOutletTemperature = aplateCoilInput.PlatecoilOutletTemperature;
        ImpellerDiameter = aplateCoilInput.ImpellerDiameter;
        StartingTemperature = aplateCoilInput.startingTemperature;
        IsMaintainApplication = aplateCoilInput.IsMaintainApplication;
        AirVelocity = aplateCoilInput.AirVelocity;
        WallThickness = aplateCoilInput.WallThickness;
        PlatecoilWidth = aplateCoilInput.platecoilWidth;
        DesignPressure = aplateCoilInput.DesignPressure;
        ImpellerRotationSpeed = aplateCoilInput.ImpellerRotationSpeed;
        PlatecoilLength = aplateCoilInput.platecoilLength;
        
	}

    /// <summary>
    /// Static, so one lock serves every instance: the first computations of different
    /// specifications run one at a time, not only those on the same object.
    /// </summary>
    private static readonly object syncRoot = new object();
    /// <summary>
    /// Cached result of ComputeState, null until the first computation finishes. volatile makes the
    /// unlocked first check see a state published by another thread only after that thread has
    /// filled it.
    /// </summary>
    private volatile ExchangerState state;
    /// <summary>
    /// Starts as an empty Energy rather than null, so in a Batch run the Energy getter relies on
    /// IsValueOpen to decide whether to compute; CalculateHeatTransfer updates it by ref.
    /// </summary>
    private Measurements.Energy energy = new Measurements.Energy();

    /// <summary>
    /// Computes the thermal state once and caches it: later calls return the same object even if
    /// Sides, BatchSide, RunType or other inputs have changed since. The check, lock, check
    /// sequence lets concurrent first callers wait while one of them runs the calculation; the
    /// others then find state set and skip it. The calculator fills energy and raw temperatures,
    /// and the balance solver turns the per-side temperatures, flows and vapor fractions into final
    /// values and duty.
    /// </summary>
    internal ExchangerState ComputeState()
    {
        if (this.state == null)
        {
            lock (syncRoot)
            {
                if (this.state == null)
                {
                    // Filled by CalculateHeatTransfer through ref; BatchSide then decides which of
                    // its hot and cold fields go into each slot.
                    HeatExchangerTemperatures temperatures = default(HeatExchangerTemperatures);

                    // A local copy, because SolveExchanger writes its out side parameter into it;
                    // HotSide itself is not changed and the solved side is not kept in the state.
                    Common.HeatExchangerSide side = this.HotSide;

                    // For each side, VolumeFlowUserSpecified picks which flow, VolumeFlow or MassFlow, goes into the
                    // calculation. SolveExchanger may later update these entries by ref.
                    Measurements.IFlow[] flowsOut = new Measurements.IFlow[2];
                    if (this.Sides[0].VolumeFlowUserSpecified)
                    {
                        flowsOut[0] = this.Sides[0].VolumeFlow;
                    }
                    else
                    {
                        flowsOut[0] = this.Sides[0].MassFlow;
                    }
                    if (this.Sides[1].VolumeFlowUserSpecified)
                    {
                        flowsOut[1] = this.Sides[1].VolumeFlow;
                    }
                    else
                    {
                        flowsOut[1] = this.Sides[1].MassFlow;
                    }

                    // Each is set in one of the two branches below before SolveExchanger reads and
                    // updates it by ref.
                    Measurements.Temperature tSide1 = null;
                    Measurements.Temperature tSide2 = null;
                    Measurements.Temperature tSide1SpiralOut = null;
                    Measurements.Temperature tSide2SpiralOut = null;

                    // Reads both fluids, the four side temperatures, the chosen flows, the hot
                    // side and the batch settings, and writes this.energy and temperatures by ref.
                    HeatExchangerCalculator.CalculateHeatTransfer((IFluid)this.Sides[0].Fluid, (IFluid)this.Sides[1].Fluid, this.Sides[0].Inlet, this.Sides[0].Outlet, this.Sides[1].Inlet, this.Sides[1].Outlet, flowsOut[0], flowsOut[1], side, BatchSide, BatchTime, BatchSize, ref this.energy, ref temperatures);

                    // With the batch on Side1, slot 0 gets the hot outlet plus an empty
                    // temperature, and the cold inlet and outlet form the spiral-out pair. For any
                    // other BatchSide, including the Indeterminate default, slot 0 gets the cold
                    // inlet and outlet, and the spiral-out pair gets the hot outlet plus an empty
                    // temperature.
                    if (BatchSide == Common.HeatExchangerSide.Side1)
                    {
                        tSide1 = temperatures.HotOutletTemperature.Clone();
                        tSide2 = new Measurements.Temperature();
                        tSide1SpiralOut = temperatures.ColdInletTemperature.Clone();
                        tSide2SpiralOut = temperatures.ColdOutletTemperature.Clone();
                    }
                    else
                    {
                        tSide1 = temperatures.ColdInletTemperature.Clone();
                        tSide2 = temperatures.ColdOutletTemperature.Clone();
                        tSide1SpiralOut = temperatures.HotOutletTemperature.Clone();
                        tSide2SpiralOut = new Measurements.Temperature();
                    }

                    // Fresh vapor fractions and heat load passed by ref for SolveExchanger to
                    // fill.
                    Measurements.VaporFraction vfSide1 = new Measurements.VaporFraction();
                    Measurements.VaporFraction vfSide2 = new Measurements.VaporFraction();
                    Measurements.VaporFraction vfSide1SpiralOut = new Measurements.VaporFraction();
                    Measurements.VaporFraction vfSide2SpiralOut = new Measurements.VaporFraction();
                    Measurements.HeatUnit heatLoad = new Measurements.HeatUnit();

                    // Takes the two fluids, the flows chosen above and the temperatures mapped
                    // from BatchSide, together with FlowDirectionFluid and RunType. Through ref it
                    // can update the flows, temperatures and vapor fractions, and it writes the
                    // duty into heatLoad.
                    HeatExchangerBalance.SolveExchanger((IFluid)Sides[0].Fluid, (IFluid)Sides[1].Fluid, ref vfSide1, ref vfSide2, ref flowsOut[0], ref tSide1, ref tSide2, ref vfSide1SpiralOut, ref vfSide2SpiralOut, ref flowsOut[1], ref tSide1SpiralOut, ref tSide2SpiralOut, ref heatLoad, out side, FlowDirectionFluid, RunType);

                    // Slot 0 of Temperatures and VaporQualities holds the pairs built from tSide1/tSide2
                    // and vfSide1/vfSide2. Slot 1 holds the SpiralOut pairs.
                    ExchangerState newState = new ExchangerState();
                    newState.duty = heatLoad;
                    newState.Temperatures[0] = new Common.InOut<Measurements.Temperature>(tSide1, tSide2);
                    newState.Temperatures[1] = new Common.InOut<Measurements.Temperature>(tSide1SpiralOut, tSide2SpiralOut);
                    newState.VaporQualities[0] = new Common.InOut<Measurements.VaporFraction>(vfSide1, vfSide2);
                    newState.VaporQualities[1] = new Common.InOut<Measurements.VaporFraction>(vfSide1SpiralOut, vfSide2SpiralOut);
                    // Assigned only after every slot is filled, so a thread reading state without
                    // the lock never sees a half-built object. This assignment is also what stops
                    // later calls from recomputing.
                    this.state = newState;
                }
            }
        }
        return this.state;
    }

    /// <summary>
    /// Names the phase behavior of the two sides from their inlet and outlet vapor qualities,
    /// recomputed on every call and not cached. Comparisons use exact double equality, so any
    /// change in quality counts as a phase change. Example: with HotSideIndex 0, side 0 going from
    /// 1.0 to 0.0 and side 1 staying at 0.0, neither two-sided test matches and the hot side
    /// changes, so the result is Condenser; if only side 1 changed instead, it would be Evaporator.
    /// </summary>
    public ExchangerKind ClassifyFlowArrangement()
    {
        Common.InOut<double>[] vaporFractions = new Common.InOut<double>[2];

        for (int i = 0; i < 2; ++i)
        {
            ChannelSpec channel = this.Sides[i];
            vaporFractions[i] = new Common.InOut<double>();

            // Both ends are converted to the mass basis with the side's Fluid, so ends given on
            // different bases are compared on the same scale.
            vaporFractions[i].Inlet = channel.InletVaporQuality.Convert(Measurements.VaporFractionType.Mass, channel.Fluid);
            vaporFractions[i].Outlet = channel.OutletVaporQuality.Convert(Measurements.VaporFractionType.Mass, channel.Fluid);
        }

        // A converted value of -1 is treated as a missing quality; one such end on either side
        // returns Unknown before any other test.
        bool anyNull = vaporFractions[0].Inlet == -1 || vaporFractions[0].Outlet == -1 || vaporFractions[1].Inlet == -1 || vaporFractions[1].Outlet == -1;
        if (anyNull)
        {
            return ExchangerKind.Unknown;
        }

        // Neither side changes quality, so no phase change happens anywhere.
        if (vaporFractions[0].Inlet == vaporFractions[0].Outlet && vaporFractions[1].Inlet == vaporFractions[1].Outlet)
        {
            return ExchangerKind.SinglePhase;
        }

        // Both sides change quality.
        if (vaporFractions[0].Inlet != vaporFractions[0].Outlet && vaporFractions[1].Inlet != vaporFractions[1].Outlet)
        {
            return ExchangerKind.EvaporatorCondenser;
        }

        // Exactly one side changes quality here. If the hot side keeps its quality, the cold side
        // is the one changing and the result is Evaporator; otherwise the hot side is changing and
        // the result is Condenser.
        if (vaporFractions[HotSideIndex].Inlet == vaporFractions[HotSideIndex].Outlet)
        {
            return ExchangerKind.Evaporator;
        }
        else
        {
            return ExchangerKind.Condenser;
        }
    }

    /// <summary>
    /// Writes the exchanger group into a new Input: Lists become new arrays, and models,
    /// performance factor, sides and remarks convert back through their own methods. Platecoil-only
    /// properties, isPlatecoilInput, and ones neither direction maps (such as SequenceNumber,
    /// IsFlagged, SoftwareVersion, LayoutCode, ExtraNotes and the spare fields) are not written.
    /// Models, FilteredOutModels, PerformanceFactor, Remarks, Sides and the Lists are read without
    /// null checks.
    /// </summary>
    public HxRemoting.Input.v2.Input ToInput()
    {
        HxRemoting.Input.v2.Input input = new HxRemoting.Input.v2.Input();
        input.BatchSide = BatchSide;
        input.BatchSize = BatchSize;
        input.BatchTime = BatchTime;
        input.ChnlCombination = ChnlCombination;
        input.EngineeringStandard = EngineeringStandard;
        input.FlowDirectionFluid = FlowDirectionFluid;
        input.FlowDiverter = FlowDiverter;
        input.FoulingResistance = FoulingResistance;
        input.FrameMatlCode = FrameMatlCode.ToArray();
        input.Heatload = Heatload;
        input.HeatloadUserSpecified = HeatloadUserSpecified;
        input.HotSide = HotSide;
        input.IsRemovableCore = IsRemovableCore;
        input.IsSpringLoaded = IsSpringLoaded;
        input.MaxChannelVelocityGas = MaxChannelVelocityGas;
        input.MaxNozzleVelocityGas = MaxNozzleVelocityGas;
        input.MaxPortVelocityGas = MaxPortVelocityGas;
        input.MaxChannelVelocityLiquid = MaxChannelVelocityLiquid;
        input.MaxNozzleVelocityLiquid = MaxNozzleVelocityLiquid;
        input.MaxPortVelocityLiquid = MaxPortVelocityLiquid;
        input.Models = Models.Select((CalculationCase m) => m.ToInputModel()).ToArray();
        input.FilteredOutModels = FilteredOutModels.Select((CalculationCase m) => m.ToInputModel()).ToArray();
        input.NoOfParallelUnits = NoOfParallelUnits;
        input.NoOfSerialUnits = NoOfSerialUnits;
        input.OverrideMaxPlates = OverrideMaxPlates;
        input.OverrideTemperature = OverrideTemperature;
        input.OverridePressure = OverridePressure;
        input.OverrideConstruction = OverrideConstruction;
        input.Oversurface = Oversurface;
        input.PerformanceFactor = PerformanceFactor.ToPerformanceFactor();
        input.PlateExpansion = PlateExpansion;
        input.PlateMatlCode = PlateMatlCode.ToArray();
        input.PlateThickness = PlateThickness.ToArray();
        input.PressureClassCode = PressureClassCode.ToArray();
        input.PressureDropAllowance = PressureDropAllowance;
        input.ProductionLocation = ProductionLocation;
        input.RunType = RunType;
        input.Side = Sides.Select((ChannelSpec s) => s.ToInputSide()).ToArray();

        input.endCoverCorrosionAllowance = EndCoverCorrosionAllowance;
        input.ModelFlowType = ModelFlowType;
        input.ChannelClosure = ChannelClosure;
        input.SpiralPlateLength = SpiralPlateLength;
        input.SpiralPlateWidth = SpiralPlateWidth;
        input.ChannelHeight = ChannelHeight;
        input.isModular = IsModular;
        input.SpiralSide1ShellNozzle1Diameter = SpiralSide1ShellNozzle1Diameter;
        input.weldingMethodEnum = WeldingMethod;
        input.IntendedUse = IntendedUse;
        input.IsSide2StudSpacingCheckBox = IsSide2StudSpacingCheckBox;
        input.shellCorrosionAllowance = ShellCorrosionAllowance;
        input.Side2FoulingResistance = Side2FoulingResistance;
        input.SpiralSide1ShellNozzle2Diameter = SpiralSide1ShellNozzle2Diameter;
        input.CoreDiameter = CoreDiameter;
        input.StudDiameter = StudDiameter;
        input.coilCorrosionAllowance = CoilCorrosionAllowance;
        input.SpiralDoubleShellNozzle = SpiralDoubleShellNozzle;
        input.ApplicationTypeBit = ApplicationTypeBit;
        // Enum back to int, matching the cast in the Input constructor.
        input.MultiPassAlgorithm = (int)MultiPassAlgorithm;
        input.SpiralSide2ShellNozzle1Diameter = SpiralSide2ShellNozzle1Diameter;
        input.millingTolerance = MillingTolerance;
        input.IsSpiral = IsSpiral;
        input.channelSpacing2BestFit = ChannelSpacing2BestFit;
        input.Remarks = Remarks.ToRemarks();
        input.LengthStudPitch = LengthStudPitch;
        input.SpiralSide2ShellNozzle2Diameter = SpiralSide2ShellNozzle2Diameter;
        input.endCoverMaterial = endCoverMaterial;
        input.SupportTypeCode = SupportTypeCode.ToArray();
        input.IsSide1StudSpacingCheckBox = IsSide1StudSpacingCheckBox;
        input.Customer = Customer;
        input.NoOfCoils = NoOfCoils;
        input.channelSpacing1BestFit = ChannelSpacing1BestFit;
        input.WidthStudPitch = WidthStudPitch;
        return input;
    }

    /// <summary>
    /// Writes the same properties the platecoil constructor reads, with IsEconocoil turned back
    /// into 1 or 0. Exchanger-group properties are not written, and unset values pass through as
    /// they stand, without checks.
    /// </summary>
    public HxRemoting.Input.v2.plateCoilInput ToPlateCoilInput()
    {
        HxRemoting.Input.v2.plateCoilInput plateCoilInput = new HxRemoting.Input.v2.plateCoilInput();
        plateCoilInput.IsSingleEmbossed = IsSingleEmbossed;
        plateCoilInput.AmbientTemperature = AmbientTemperature;
        plateCoilInput.IsSerpentine = IsSerpentine;
        plateCoilInput.TankOutletTemperature = TankOutletTemperature;
        plateCoilInput.PlatecoilFittingLength = PlatecoilFittingLength;
        plateCoilInput.TankWidthOrDiameter = TankWidthOrDiameter;
        plateCoilInput.IsHeatingApplication = IsHeatingApplication;
        plateCoilInput.isPlatecoilInput = IsPlatecoilInput;
        plateCoilInput.HxResistance = HxResistance;
        plateCoilInput.tankType = TankType;
        plateCoilInput.IsAgitated = IsAgitated;
        plateCoilInput.VolumetricFlowRate = VolumetricFlowRate;
        plateCoilInput.IsImmersionApplication = IsImmersionApplication;
        plateCoilInput.PlatecoilMatlCode = PlateMatlCode;
        plateCoilInput.LoadOverride = LoadOverride;
        plateCoilInput.productionLocation = ProductionLocation;
        plateCoilInput.FluidVolume = FluidVolume;
        plateCoilInput.DesignTemperature = DesignTemperature;
        plateCoilInput.ThroughputProvided = ThroughputProvided;
        plateCoilInput.LiquidHeight = LiquidHeight;
        plateCoilInput.Additionaload = AdditionalLoad;
        plateCoilInput.PlatecoilFluid = PlatecoilFluid;
        plateCoilInput.PlatecoilThickness = PlateThickness;
        plateCoilInput.TankLength = TankLength;
        plateCoilInput.HeatUpCoolDownPeriod = HeatUpCoolDownPeriod;
        plateCoilInput.ThruputTemperature = ThruputTemperature;
        plateCoilInput.Customer = Customer;
        plateCoilInput.TankInletTemperature = TankInletTemperature;
        plateCoilInput.CertificationDescription = CertificationDescription;
        plateCoilInput.IsTankCovered = IsTankCovered;
        plateCoilInput.TankDepthOrConeHeight = TankDepthOrConeHeight;
        plateCoilInput.isEconocoil = IsEconocoil ? 1 : 0;
        plateCoilInput.TankFluid = TankFluid;
        plateCoilInput.TankHeight = TankHeight;
        plateCoilInput.ThruputMassFlowRate = ThruputMassFlowRate;
        plateCoilInput.PlatecoilInletTemperature = PlatecoilInletTemperature;
        plateCoilInput.Style = Style;
        plateCoilInput.HasInsulation = HasInsulation;
        plateCoilInput.PlatecoilOutletTemperature = PlatecoilOutletTemperature;
        plateCoilInput.ImpellerDiameter = ImpellerDiameter;
        plateCoilInput.startingTemperature = StartingTemperature;
        plateCoilInput.IsMaintainApplication = IsMaintainApplication;
        plateCoilInput.AirVelocity = AirVelocity;
        plateCoilInput.WallThickness = WallThickness;
        plateCoilInput.platecoilWidth = PlatecoilWidth;
        plateCoilInput.DesignPressure = DesignPressure;
        plateCoilInput.ImpellerRotationSpeed = ImpellerRotationSpeed;
        plateCoilInput.platecoilLength = PlatecoilLength;
        return plateCoilInput;
    }

    /// <summary>
    /// Round-trips through ToInput and the Input constructor, so the copy carries only what both
    /// map. Platecoil-only properties, SequenceNumber, IsFlagged and the other unmapped properties
    /// come out at their defaults. The copy's cached state is null and its energy is a new empty
    /// Energy, so ComputeState runs again on the copy. Lists are rebuilt by ToArray then ToList,
    /// while arrays such as ChannelClosure pass through without ToArray.
    /// </summary>
    public ExchangerSpecification CreateCopy()
    {
        return new ExchangerSpecification(ToInput());
    }
}
