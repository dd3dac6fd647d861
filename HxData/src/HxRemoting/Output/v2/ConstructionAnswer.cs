using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// The construction answer of one sized exchanger as saved to file and sent to the services
    /// (version 2 of the contract), one member for each value ConstructionQuote carries.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SPWAnswer)), KnownType(typeof(MaxchangerAnswer)), KnownType(typeof(ModularSPWAnswer)), KnownType(typeof(SpiralAnswer)), KnownType(typeof(SuperchangerAnswer))]
    public partial class ConstructionAnswer
    {
        /// <summary>
        /// Only members marked DataMember are serialized, so a property added without the attribute
        /// is silently dropped from saved files and service messages. Each derived answer must also
        /// be listed in KnownType on this class, or an answer typed as ConstructionAnswer fails to
        /// serialize as that subclass.
        /// </summary>
        [DataMember] public Measurements.Mass FloodedWeightPerUnit { get; set; }
        [DataMember] public string FlowDiverter { get; set; }
        /// <summary>
        /// Entity types carried here, such as ModelComb and MetalMatlCode, travel whole and must
        /// themselves be serializable by the data contract serializer.
        /// </summary>
        [DataMember] public HxData.Model.ModelComb ModelComb { get; set; }
        /// <summary>
        /// Deserialization runs no constructor, so any member absent from a saved file comes back
        /// as null, 0 or false.
        /// </summary>
        [DataMember] public int NoOfPlates { get; set; }
        [DataMember] public ComponentPricing NozzlePricePerUnit { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode PlateMatl { get; set; }
        [DataMember] public ComponentPricing PlatePricePerUnit { get; set; }
        [DataMember] public HxData.Model.PlateThickness PlateThickness { get; set; }
        /// <summary>
        /// Source order does not matter on the wire. Without an Order setting, base-class members
        /// are written first, then each class's members sorted by name.
        /// </summary>
        [DataMember] public ComponentPricing PricePerUnit { get; set; }
        [DataMember] public HxData.Model.ProductionLocation ProductionLocation { get; set; }
        [DataMember] public ComponentPricing TotalPrice { get; set; }
        [DataMember] public Measurements.Mass WeightPerUnit { get; set; }
    }

    /// <summary>
    /// The construction answer of a welded plate-and-shell unit.
    /// </summary>
    [DataContract]
    public class SPWAnswer : ConstructionAnswer
    {
        [DataMember] public bool IsRemoveableCore { get; set; }
        [DataMember] public bool IsSpringLoaded { get; set; }
        [DataMember] public CoverPlate LeftCoverPlate { get; set; }
        [DataMember] public CoverPlate RightCoverPlate { get; set; }
        [DataMember] public Shell Shell { get; set; }
        [DataMember] public ComponentPricing ShellPrice { get; set; }
    }

    /// <summary>
    /// The construction answer of a Maxchanger.
    /// </summary>
    [DataContract]
    public class MaxchangerAnswer : ConstructionAnswer
    {
        [DataMember] public string CornerAngleDescription { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode MetalMatlCode { get; set; }
        [DataMember] public string CoverPlateDescription { get; set; }
    }

    /// <summary>
    /// The construction answer of a modular welded plate-and-shell unit, with its part numbers.
    /// </summary>
    [DataContract]
    public class ModularSPWAnswer : ConstructionAnswer
    {
        /// <summary>
        /// Property names are the serialized element names, case included. Renaming one, even only
        /// to change its casing, leaves saved answers unable to fill it.
        /// </summary>
        [DataMember] public bool IsAsmeAdderAdded { get; set; }
        [DataMember] public bool IsPlateElbowAdded { get; set; }
        [DataMember] public bool IsPlateReducerAdded { get; set; }
        [DataMember] public bool IsShellElbowAdded { get; set; }
        [DataMember] public bool IsShellReducerAdded { get; set; }
        [DataMember] public bool IsUnitSuppotAdded { get; set; }
        [DataMember] public string ModularBaffleShroudPartNo { get; set; }
        [DataMember] public string ModularBypassPreventionPartNo { get; set; }
        [DataMember] public string ModularCombPartNo { get; set; }
        [DataMember] public string ModularDeadManPlatePartNo { get; set; }
        [DataMember] public string ModularEndCoverOnePartNo { get; set; }
        [DataMember] public string ModularEndCoverTwoPartNo { get; set; }
        [DataMember] public string ModularFlowControlPartNo { get; set; }
        [DataMember] public string ModularFlowDiverterSinglePartNo { get; set; }
        [DataMember] public string ModularFlowDiverterSymetricalPartNo { get; set; }
        [DataMember] public string ModularFlowDiverterUpperPartNo { get; set; }
        [DataMember] public string ModularFlowDiverterlowerPartNo { get; set; }
        [DataMember] public string ModularLegBracketPartNo { get; set; }
        [DataMember] public string ModularLugPartNo { get; set; }
        [DataMember] public string ModularPlatePartNo { get; set; }
        [DataMember] public string ModularRopePartNo { get; set; }
        [DataMember] public string ModularShellPartNo { get; set; }
        [DataMember] public string ModularTieRodAssyPartNo { get; set; }
        [DataMember] public string ModularTieRodPartNo { get; set; }
        [DataMember] public string ModularTieRodWasherPartNo { get; set; }
        [DataMember] public string ModularUnitSupportBracePartNo { get; set; }
        [DataMember] public string ModularUnitSupportCrossMemberPartNo { get; set; }
        [DataMember] public string ModularUnitSupportFootPartNo { get; set; }
        [DataMember] public string ModularUnitSupportLegPartNo { get; set; }
        [DataMember] public string ModularUnitSupportPartNo { get; set; }
        [DataMember] public string modularClampingPlateOnePartNo { get; set; }
        [DataMember] public string modularClampingPlateTwoPartNo { get; set; }
        [DataMember] public string modularCoreCoverOnePartNo { get; set; }
        [DataMember] public string modularCoreCoverTwoPartNo { get; set; }
        /// <summary>
        /// Unlike the other part numbers, this one is an int. Changing its type stops answers saved
        /// with the int from reading.
        /// </summary>
        [DataMember] public int ModularSuperMaxModelPartNo { get; set; }
        [DataMember] public string PlateCeCategory { get; set; }
        [DataMember] public string PlateCeModule { get; set; }
        [DataMember] public string ShellCeCategory { get; set; }
        [DataMember] public string ShellCeModule { get; set; }
        /// <summary>
        /// The quantities, the Is...Added flags and the fitting lists are set independently.
        /// Nothing here keeps a count equal to its list's length, or at zero when its flag is
        /// false.
        /// </summary>
        [DataMember] public int PlateElbowQty { get; set; }
        [DataMember] public int PlateReduceQty { get; set; }
        [DataMember] public int ShellElbowQty { get; set; }
        [DataMember] public int ShellReducerQty { get; set; }
        [DataMember] public List<HxData.Model.ModularFittings> ShellReducerList { get; set; }
        [DataMember] public List<HxData.Model.ModularFittings> plateReducerList { get; set; }
        /// <summary>
        /// The pricing object is the key and the text the value, so lookups use ComponentPricing's
        /// Equals and GetHashCode.
        /// </summary>
        [DataMember] public SerializableDictionary<ComponentPricing, string> modularSPWMaterialAdderCosts { get; set; }
    }

    /// <summary>
    /// The construction answer of a spiral exchanger.
    /// </summary>
    [DataContract]
    public class SpiralAnswer : ConstructionAnswer
    {
        /// <summary>
        /// Each Is flag and its count are separate members, so a nonzero count with a false flag is
        /// not prevented here.
        /// </summary>
        [DataMember] public int AnchorBolts { get; set; }
        [DataMember] public bool IsAnchorBolts { get; set; }
        [DataMember] public bool IsIsolierClips { get; set; }
        [DataMember] public bool IsSpiralCostomizedNameplate { get; set; }
        [DataMember] public bool IsSpiralDrying { get; set; }
        [DataMember] public bool IsSpiralGroundingStrap { get; set; }
        [DataMember] public int IsolierClips { get; set; }
        [DataMember] public int SpiralDrying { get; set; }
        [DataMember] public int SpiralGroundingStrap { get; set; }
        /// <summary>
        /// These lower-case names stay as written because they are serialized element names.
        /// </summary>
        [DataMember] public Measurements.Length bodyFlangeThickness { get; set; }
        [DataMember] public Measurements.Length bodyFlangeWidth { get; set; }
        [DataMember] public Measurements.Length coreDiameter { get; set; }
        [DataMember] public Measurements.Length endCoverThickness { get; set; }
        [DataMember] public Measurements.Length externalSpiralDiameter { get; set; }
        [DataMember] public Measurements.Length shellOutsideDiameter { get; set; }
        [DataMember] public Measurements.Length shellThickness { get; set; }
        [DataMember] public Measurements.Length spiralPlateLength { get; set; }
        [DataMember] public Measurements.Length spiralPlateWidth { get; set; }
    }

    /// <summary>
    /// The construction answer of a Superchanger, with its frame and gaskets.
    /// </summary>
    [DataContract]
    public class SuperchangerAnswer : ConstructionAnswer
    {
        /// <summary>
        /// Values are stored as given; nothing here checks that ADim lies between ADimMin and
        /// ADimMax.
        /// </summary>
        [DataMember] public Measurements.Length ADim { get; set; }
        [DataMember] public Measurements.Length ADimMin { get; set; }
        [DataMember] public Measurements.Length ADimMax { get; set; }
        [DataMember] public Frame Frame { get; set; }
        [DataMember] public ComponentPricing FramePricePerUnit { get; set; }
        /// <summary>
        /// The gasket array and NoOfGaskets are independent, so the count is not derived from the
        /// array length. Likewise, NoOfLFrames sits beside a single LFrame.
        /// </summary>
        [DataMember] public HxData.Model.GasketMatlCode[] Gasket { get; set; }
        [DataMember] public int NoOfGaskets { get; set; }
        [DataMember] public HxData.Model.ModelLFrame LFrame { get; set; }
        [DataMember] public ComponentPricing LFramePricePerUnit { get; set; }
        [DataMember] public ComponentPricing ShroudPricePerUnit { get; set; }
        [DataMember] public int NoOfLFrames { get; set; }
        [DataMember] public Measurements.Length LooseDimension { get; set; }
    }

    /// <summary>
    /// One cover plate of a welded unit.
    /// </summary>
    [DataContract]
    public class CoverPlate
    {
        [DataMember] public HxData.Model.MetalMatlCode MatlCode { get; set; }
        [DataMember] public Measurements.Length Thickness { get; set; }
    }

    /// <summary>
    /// The shell of a welded unit.
    /// </summary>
    [DataContract]
    public class Shell
    {
        [DataMember] public Measurements.Length InsideDiameter { get; set; }
        [DataMember] public Measurements.Length Thickness { get; set; }
        [DataMember] public Measurements.Length Length { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode MatlCode { get; set; }
    }

    /// <summary>
    /// The frame assembly of a gasketed unit.
    /// </summary>
    [DataContract]
    public class Frame
    {
        /// <summary>
        /// Frame travels inside SuperchangerAnswer, so its member names are part of the same saved
        /// contract.
        /// </summary>
        [DataMember] public Measurements.Length BDim { get; set; }
        [DataMember] public Measurements.Length CDim { get; set; }
        [DataMember] public HxData.Model.SupportTypeCode SupportTypeCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode BoltMatlCode { get; set; }
        [DataMember] public Measurements.Length UpperGuidebarLength { get; set; }
        [DataMember] public Measurements.Length LowerGuidebarLength { get; set; }
        [DataMember] public Measurements.Length LongBoltLength { get; set; }
        [DataMember] public Measurements.Length ShortBoltLength { get; set; }
        [DataMember] public Measurements.Length MoveThickness { get; set; }
        [DataMember] public int ShortBoltQty { get; set; }
        [DataMember] public int LongBoltQty { get; set; }
        [DataMember] public HxData.Model.PressureClassCode PressureClassCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode MetalMatlCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode FrameSupportMatlCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode LowerGuideBarMatlCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode UpperGuideBarMatlCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode RollerAssyMatlCode { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode FootPadMatlCode { get; set; }
        [DataMember] public HxData.Model.SurfaceTypeCode FrameSurfaceTypeCode { get; set; }
        [DataMember] public HxData.Model.SurfaceTypeCode FrameSupportSurfaceTypeCode { get; set; }
        [DataMember] public HxData.Model.SurfaceTypeCode BoltAssySurfaceTypeCode { get; set; }
        [DataMember] public HxData.Model.SurfaceTypeCode LowerGuideBarSurfaceTypeCode { get; set; }
        [DataMember] public HxData.Model.SurfaceTypeCode UpperGuideBarSurfaceTypeCode { get; set; }
        [DataMember] public HxData.Model.SurfaceTypeCode FootPadSurfaceTypeCode { get; set; }
        [DataMember] public HxData.Model.SurfaceColorCode FrameSurfaceColorCode { get; set; }
        [DataMember] public HxData.Model.SurfaceColorCode FrameSupportSurfaceColorCode { get; set; }
        [DataMember] public HxData.Model.SurfaceColorCode LowerGuideBarSurfaceColorCode { get; set; }
        [DataMember] public HxData.Model.SurfaceColorCode UpperGuideBarSurfaceColorCode { get; set; }
        [DataMember] public HxData.Model.SurfaceColorCode FootPadSurfaceColorCode { get; set; }
        /// <summary>
        /// This carries the whole bolt diameter row. Its boltDiameter value has no unit of its own
        /// and is read as the database unit by GetBoltDiameter.
        /// </summary>
        [DataMember] public HxData.Model.BoltDiameterCode BoltDiameterCode { get; set; }
        [DataMember] public Measurements.Length Width { get; set; }
        [DataMember] public Measurements.Length StatFrameHeight { get; set; }
        [DataMember] public Measurements.Length StatFrameThickness { get; set; }
        [DataMember] public Measurements.Length MoveFrameHeight { get; set; }
        [DataMember] public string FrameAssyFlag { get; set; }
        [DataMember] public bool isUpperGuideBarReinforced { get; set; }
        [DataMember] public bool isLowerGuideBarReinforced { get; set; }
    }
}
