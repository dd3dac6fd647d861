/*
 * Holds the version-2 data contracts for sizing input, with no logic or constructors. Input is the
 * main root: it nests InputSide entries in Side, InputModel entries in Models and
 * FilteredOutModels, and one each of PerformanceFactor, Remarks and Customer. plateCoilInput is a
 * separate root for platecoil and tank values, and it shares only the Customer type with Input.
 * Every class is a DataContract whose properties are all DataMembers with no Name, Order or
 * IsRequired set. So each property name is its serialized element name, and an element missing
 * from the data leaves that property at its type's default.
 */
using System.Runtime.Serialization;

namespace HxRemoting.Input.v2
{
    /// <summary>
    /// The sizing input as saved to file and sent to the services (version 2 of the contract), one member for each value ExchangerSpecification carries.
    /// </summary>
    [DataContract]
    public class Input
    {
        /// <summary>
        /// No Namespace is given on the contract, so the serialized namespace comes from the CLR
        /// namespace HxRemoting.Input.v2. Moving these classes changes the contract, and data
        /// already written would no longer bind.
        /// </summary>
        [DataMember] public Common.HeatExchangerSide BatchSide { get; set; }
        [DataMember] public Measurements.Volume BatchSize { get; set; }
        [DataMember] public Measurements.Time BatchTime { get; set; }
        /// <summary>
        /// Strings deserialize as null when the element is absent, so readers of ChnlCombination
        /// and FlowDiverter must allow null as well as empty.
        /// </summary>
        [DataMember] public string ChnlCombination { get; set; }
        [DataMember] public HxData.Model.EngineeringStandard EngineeringStandard { get; set; }
        [DataMember] public Common.FlowDirectionFluid FlowDirectionFluid { get; set; }
        [DataMember] public string FlowDiverter { get; set; }
        [DataMember] public Measurements.HxResistance FoulingResistance { get; set; }
        /// <summary>
        /// An absent array member comes back as null, not as an empty array, and
        /// DataContractSerializer writes a null array as a nil element. Code that reads
        /// FrameMatlCode or any other array here has to check for null first.
        /// </summary>
        [DataMember] public HxData.Model.MetalMatlCode[] FrameMatlCode { get; set; }
        [DataMember] public Measurements.HeatUnit Heatload { get; set; }
        /// <summary>
        /// A missing bool member deserializes as false, so older data without this element reads as
        /// not user-specified.
        /// </summary>
        [DataMember] public bool HeatloadUserSpecified { get; set; }
        [DataMember] public Common.HeatExchangerSide HotSide { get; set; }
        [DataMember] public bool IsRemovableCore { get; set; }
        [DataMember] public bool IsSpringLoaded { get; set; }
        [DataMember] public Measurements.Velocity MaxChannelVelocityGas { get; set; }
        [DataMember] public Measurements.Velocity MaxNozzleVelocityGas { get; set; }
        [DataMember] public Measurements.Velocity MaxPortVelocityGas { get; set; }
        [DataMember] public Measurements.Velocity MaxChannelVelocityLiquid { get; set; }
        [DataMember] public Measurements.Velocity MaxNozzleVelocityLiquid { get; set; }
        [DataMember] public Measurements.Velocity MaxPortVelocityLiquid { get; set; }
        /// <summary>
        /// Models and FilteredOutModels share the InputModel element type but are separate arrays,
        /// each serialized in full. Nothing in this class keeps an entry from appearing in both.
        /// </summary>
        [DataMember] public InputModel[] Models { get; set; }
        [DataMember] public InputModel[] FilteredOutModels { get; set; }
        /// <summary>
        /// Plain int counts read as 0 when absent, and no range is enforced here; any int value,
        /// including a negative one, round-trips unchanged.
        /// </summary>
        [DataMember] public int NoOfParallelUnits { get; set; }
        [DataMember] public int NoOfSerialUnits { get; set; }
        [DataMember] public bool OverrideMaxPlates { get; set; }
        [DataMember] public bool OverrideTemperature { get; set; }
        [DataMember] public bool OverridePressure { get; set; }
        [DataMember] public bool OverrideConstruction { get; set; }
        [DataMember] public double Oversurface { get; set; }
        [DataMember] public PerformanceFactor PerformanceFactor { get; set; }
        [DataMember] public double PlateExpansion { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode[] PlateMatlCode { get; set; }
        [DataMember] public HxData.Model.PlateThickness[] PlateThickness { get; set; }
        [DataMember] public HxData.Model.PressureClassCode[] PressureClassCode { get; set; }
        [DataMember] public double PressureDropAllowance { get; set; }
        [DataMember] public HxData.Model.ProductionLocation ProductionLocation { get; set; }
        [DataMember] public Common.RunType RunType { get; set; }
        /// <summary>
        /// Side is an array with no fixed length, so the number of InputSide entries is whatever
        /// the data holds. Callers that index it by position must check its length.
        /// </summary>
        [DataMember] public InputSide[] Side { get; set; }
        /// <summary>
        /// Element names are case-sensitive, so lowercase names such as endCoverCorrosionAllowance
        /// must keep their exact casing. Renaming one to PascalCase would stop it matching data
        /// already stored under the old name.
        /// </summary>
        [DataMember] public Measurements.Length endCoverCorrosionAllowance { get; set; }
        [DataMember] public Common.ModelFlowType ModelFlowType { get; set; }
        /// <summary>
        /// A plain int array, so any values and any length pass through deserialization unchecked.
        /// </summary>
        [DataMember] public int[] ChannelClosure { get; set; }
        [DataMember] public Measurements.Length SpiralPlateLength { get; set; }
        /// <summary>
        /// Nullable, unlike the other integer members, so an absent element reads as null rather
        /// than 0, and callers can tell "not given" apart from zero.
        /// </summary>
        [DataMember] public int? SpiralPlateWidth { get; set; }
        [DataMember] public Measurements.Length[] ChannelHeight { get; set; }
        /// <summary>
        /// Lowercase isModular and isPlatecoilInput are the wire names as written. isPlatecoilInput
        /// also appears as a separate member of plateCoilInput, and the two are not linked by any
        /// code here.
        /// </summary>
        [DataMember] public bool isModular { get; set; }
        [DataMember] public bool isPlatecoilInput { get; set; }
        /// <summary>
        /// These four List members serialize like arrays. Each reads as null when absent, and each
        /// can hold any number of NominalSize values.
        /// </summary>
        [DataMember] public System.Collections.Generic.List<HxData.Model.NominalSize> SpiralSide1ShellNozzle1Diameter { get; set; }
        /// <summary>
        /// Despite its name, weldingMethodEnum is stored as a plain int, so the serializer does no
        /// enum-name check and any integer is accepted.
        /// </summary>
        [DataMember] public int weldingMethodEnum { get; set; }
        [DataMember] public Common.IntendedUse IntendedUse { get; set; }
        [DataMember] public bool IsSide2StudSpacingCheckBox { get; set; }
        [DataMember] public Measurements.Length shellCorrosionAllowance { get; set; }
        [DataMember] public Measurements.HxResistance Side2FoulingResistance { get; set; }
        [DataMember] public System.Collections.Generic.List<HxData.Model.NominalSize> SpiralSide1ShellNozzle2Diameter { get; set; }
        [DataMember] public Measurements.Length CoreDiameter { get; set; }
        [DataMember] public Measurements.Length[] StudDiameter { get; set; }
        [DataMember] public Measurements.Length coilCorrosionAllowance { get; set; }
        [DataMember] public bool SpiralDoubleShellNozzle { get; set; }
        /// <summary>
        /// ApplicationTypeBit and MultiPassAlgorithm are plain ints with no validation in this
        /// contract, so interpreting their values is left to the code that reads them.
        /// </summary>
        [DataMember] public int ApplicationTypeBit { get; set; }
        [DataMember] public int MultiPassAlgorithm { get; set; }
        [DataMember] public System.Collections.Generic.List<HxData.Model.NominalSize> SpiralSide2ShellNozzle1Diameter { get; set; }
        [DataMember] public Measurements.Length millingTolerance { get; set; }
        [DataMember] public bool IsSpiral { get; set; }
        [DataMember] public bool channelSpacing2BestFit { get; set; }
        /// <summary>
        /// Input carries a single Remarks object, not a collection, so only one Intials, Remark and
        /// ItemNumber set travels with each input.
        /// </summary>
        [DataMember] public Remarks Remarks { get; set; }
        [DataMember] public Measurements.Length[] LengthStudPitch { get; set; }
        [DataMember] public System.Collections.Generic.List<HxData.Model.NominalSize> SpiralSide2ShellNozzle2Diameter { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode endCoverMaterial { get; set; }
        [DataMember] public HxData.Model.SupportTypeCode[] SupportTypeCode { get; set; }
        [DataMember] public bool IsSide1StudSpacingCheckBox { get; set; }
        /// <summary>
        /// The same Customer contract type is nested here and in plateCoilInput, so changing that
        /// type affects both roots.
        /// </summary>
        [DataMember] public Customer Customer { get; set; }
        [DataMember] public int NoOfCoils { get; set; }
        [DataMember] public bool channelSpacing1BestFit { get; set; }
        [DataMember] public Measurements.Length[] WidthStudPitch { get; set; }
    }

    /// <summary>
    /// The platecoil and tank input (version 2 of the contract).
    /// </summary>
    [DataContract]
    public class plateCoilInput
    {
        /// <summary>
        /// These are ordinary settable properties with no defaults of their own. A plateCoilInput
        /// deserialized from data lacking an element keeps false, 0 or null for it, since the
        /// serializer runs no constructor.
        /// </summary>
        [DataMember] public bool IsSingleEmbossed { get; set; }
        [DataMember] public Measurements.Temperature AmbientTemperature { get; set; }
        [DataMember] public bool IsSerpentine { get; set; }
        [DataMember] public Measurements.Temperature TankOutletTemperature { get; set; }
        [DataMember] public Measurements.Length PlatecoilFittingLength { get; set; }
        [DataMember] public Measurements.Length TankWidthOrDiameter { get; set; }
        [DataMember] public bool IsHeatingApplication { get; set; }
        [DataMember] public bool isPlatecoilInput { get; set; }
        [DataMember] public Measurements.HxResistance HxResistance { get; set; }
        /// <summary>
        /// tankType, isEconocoil and Style are plain ints, so values are not checked against any
        /// enum when read or written.
        /// </summary>
        [DataMember] public int tankType { get; set; }
        [DataMember] public bool IsAgitated { get; set; }
        [DataMember] public Measurements.VolumeFlow VolumetricFlowRate { get; set; }
        [DataMember] public bool IsImmersionApplication { get; set; }
        /// <summary>
        /// PlatecoilMatlCode and PlatecoilThickness are Lists here, whereas Input uses arrays for
        /// its material and thickness members. Both shapes serialize as collections, but code
        /// copying between the two roots must convert them.
        /// </summary>
        [DataMember] public System.Collections.Generic.List<HxData.Model.MetalMatlCode> PlatecoilMatlCode { get; set; }
        [DataMember] public Measurements.HeatUnit LoadOverride { get; set; }
        [DataMember] public HxData.Model.ProductionLocation productionLocation { get; set; }
        [DataMember] public Measurements.Volume FluidVolume { get; set; }
        [DataMember] public Measurements.Temperature DesignTemperature { get; set; }
        [DataMember] public bool ThroughputProvided { get; set; }
        [DataMember] public Measurements.Length LiquidHeight { get; set; }
        /// <summary>
        /// Additionaload is the serialized name exactly as spelled, so it must stay unchanged for
        /// stored data to bind to it.
        /// </summary>
        [DataMember] public Measurements.HeatUnit Additionaload { get; set; }
        [DataMember] public Fluids.Fluid PlatecoilFluid { get; set; }
        [DataMember] public System.Collections.Generic.List<HxData.Model.PlateThickness> PlatecoilThickness { get; set; }
        [DataMember] public Measurements.Length TankLength { get; set; }
        [DataMember] public Measurements.Time HeatUpCoolDownPeriod { get; set; }
        [DataMember] public Measurements.Temperature ThruputTemperature { get; set; }
        [DataMember] public Customer Customer { get; set; }
        [DataMember] public Measurements.Temperature TankInletTemperature { get; set; }
        [DataMember] public string CertificationDescription { get; set; }
        [DataMember] public bool IsTankCovered { get; set; }
        [DataMember] public Measurements.Length TankDepthOrConeHeight { get; set; }
        /// <summary>
        /// isEconocoil is an int, not a bool, so its stored value is a number and any integer
        /// deserializes.
        /// </summary>
        [DataMember] public int isEconocoil { get; set; }
        [DataMember] public Fluids.Fluid TankFluid { get; set; }
        [DataMember] public Measurements.Length TankHeight { get; set; }
        [DataMember] public Measurements.MassFlow ThruputMassFlowRate { get; set; }
        [DataMember] public Measurements.Temperature PlatecoilInletTemperature { get; set; }
        [DataMember] public int Style { get; set; }
        [DataMember] public bool HasInsulation { get; set; }
        [DataMember] public Measurements.Temperature PlatecoilOutletTemperature { get; set; }
        [DataMember] public Measurements.Length ImpellerDiameter { get; set; }
        [DataMember] public Measurements.Temperature startingTemperature { get; set; }
        [DataMember] public bool IsMaintainApplication { get; set; }
        [DataMember] public Measurements.Velocity AirVelocity { get; set; }
        [DataMember] public Measurements.Length WallThickness { get; set; }
        /// <summary>
        /// platecoilWidth and platecoilLength are nullable, so an absent element reads as null
        /// rather than 0.
        /// </summary>
        [DataMember] public int? platecoilWidth { get; set; }
        [DataMember] public Measurements.Pressure DesignPressure { get; set; }
        [DataMember] public int ImpellerRotationSpeed { get; set; }
        [DataMember] public int? platecoilLength { get; set; }
    }

    /// <summary>
    /// One side of the sizing input: fluid, flows, temperatures, pressures and nozzles.
    /// </summary>
    [DataContract]
    public class InputSide
    {
        /// <summary>
        /// The material, connection and size members of a side are arrays, and each reads as null
        /// when absent. Their lengths are not tied to one another by this contract.
        /// </summary>
        [DataMember] public HxData.Model.GasketMatlCode[] GasketMatlCode { get; set; }
        [DataMember] public bool ConsiderDoubleInlet { get; set; }
        [DataMember] public HxData.Model.ConnectionCode[] NozzleTypeInlet { get; set; }
        [DataMember] public HxData.Model.NominalSize[] NozzleDiameterInlet { get; set; }
        /// <summary>
        /// Each bool flag such as PhaseChangeTemperatureUserSpecified is its own element, read as
        /// false when absent. No code in this class links the flag to the value it sits beside, so
        /// the two are set independently.
        /// </summary>
        [DataMember] public bool PhaseChangeTemperatureUserSpecified { get; set; }
        [DataMember] public Measurements.Pressure TestPressure { get; set; }
        [DataMember] public HxData.Model.NominalSize[] NozzleDiameterOutlet { get; set; }
        [DataMember] public Measurements.VolumeFlow VolumeFlow { get; set; }
        [DataMember] public bool OutletUserSpecified { get; set; }
        [DataMember] public bool IsTwoPhase { get; set; }
        [DataMember] public bool InletUserSpecified { get; set; }
        [DataMember] public bool MassFlowUserSpecified { get; set; }
        [DataMember] public Measurements.VaporFraction InletVaporQuality { get; set; }
        /// <summary>
        /// The split channel and pass counts are plain ints that default to 0 when missing, and no
        /// range is enforced here.
        /// </summary>
        [DataMember] public int NoOfChannelsSplit1 { get; set; }
        [DataMember] public Fluids.Fluid Fluid { get; set; }
        [DataMember] public Measurements.VaporFraction OutletVaporQuality { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode[] NozzleMatlCodeOutlet { get; set; }
        [DataMember] public Measurements.Temperature Inlet { get; set; }
        [DataMember] public HxData.Model.ConnectionCode[] NozzleTypeOutlet { get; set; }
        [DataMember] public bool ConsiderDoubleOutlet { get; set; }
        [DataMember] public Measurements.Pressure DesignPressure { get; set; }
        [DataMember] public bool InletVaporQualityUserSpecified { get; set; }
        [DataMember] public Measurements.Temperature Outlet { get; set; }
        [DataMember] public bool OperatingPressureUserDefined { get; set; }
        [DataMember] public Measurements.Pressure OperatingPressure { get; set; }
        [DataMember] public Measurements.Pressure MaxPressureDrop { get; set; }
        [DataMember] public bool OutletVaporQualityUserSpecified { get; set; }
        [DataMember] public bool VolumeFlowUserSpecified { get; set; }
        [DataMember] public Measurements.Temperature PhaseChangeTemperature { get; set; }
        [DataMember] public Measurements.MassFlow MassFlow { get; set; }
        [DataMember] public Measurements.Temperature DesignTemperature { get; set; }
        [DataMember] public int NoOfPassesSplit1 { get; set; }
        [DataMember] public int NoOfPassesSplit2 { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode[] NozzleMatlCodeInlet { get; set; }
        [DataMember] public int NoOfChannelsSplit2 { get; set; }
    }

    /// <summary>
    /// One model chosen for the run, with its option.
    /// </summary>
    [DataContract]
    public class InputModel
    {
        /// <summary>
        /// Each entry carries its own ModelComb and ModelOption. An entry missing either element
        /// keeps that member at its type's default.
        /// </summary>
        [DataMember] public HxData.Model.ModelComb ModelComb { get; set; }
        [DataMember] public HxData.Model.ModelOptionType ModelOption { get; set; }
    }

    /// <summary>
    /// The performance factors of the run.
    /// </summary>
    [DataContract]
    public class PerformanceFactor
    {
        /// <summary>
        /// PerformanceFactorValue is a plain int and reads as 0 when absent.
        /// </summary>
        [DataMember] public int PerformanceFactorValue { get; set; }
        /// <summary>
        /// A, B and C are nullable doubles, so each reads as null when its element is absent
        /// instead of 0.0.
        /// </summary>
        [DataMember] public double? A { get; set; }
        [DataMember] public double? B { get; set; }
        [DataMember] public double? C { get; set; }
    }

    /// <summary>
    /// One remark line of the input.
    /// </summary>
    [DataContract]
    public class Remarks
    {
        /// <summary>
        /// Intials is the serialized element name as spelled, so it has to stay as written for
        /// stored remarks to bind to it.
        /// </summary>
        [DataMember] public string Intials { get; set; }
        [DataMember] public string Remark { get; set; }
        [DataMember] public string ItemNumber { get; set; }
    }
}
