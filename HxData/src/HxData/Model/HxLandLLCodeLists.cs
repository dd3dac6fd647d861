/*
 * Product and costing codes. Engineering standards, flange locations and metal groups are bit
 * flags, and two interfaces expose such masks as plain ints. Numbered codes cover gasket
 * materials, gasket flow, calculation methods, product families, connections, flange types and
 * cost items. No type here carries logic; meaning lives in the numbers. In the flag enums each
 * member has its own power of two, so several can share one int and be tested with bitwise AND.
 */
using System;
using System.Xml.Serialization;

namespace HxData.Model
{
    #region      CODES AND LL CODES
    #region Optimzation codes

    /// <summary>
    /// Each standard owns one bit, so a set fits in one int. ASME | PED is 1 + 4 = 5; 5 &amp;
    /// (int)PED is nonzero while 5 &amp; (int)IS is 0.
    /// </summary>
    [Flags]
    public enum EngineeringStandards
    {
        ASME = 1,
        NonCode = 2,
        PED = 4,
        IS = 8,
        NBT47004 = 16,
        GB150 = 32,
        EN13445 = 64,
        NBT47006 = 128,
        GostR52857 = 256,
        
    }

    /// <summary>
    /// The mask is a plain int rather than EngineeringStandards, so testing a standard means ANDing
    /// it with the enum value cast to int.
    /// </summary>
    public interface IEngineeringStandard
    {
        int engineeringStandardBitMask
        {
            get;
        }
    }
    #region flange location

    /// <summary>
    /// NotSet is a bit of its own (16), not zero. A value of 0 therefore carries no location at
    /// all, and NotSet can be combined with other locations like any flag.
    /// </summary>
    [Flags]
    public enum FlangeLocation
    {
        StationaryFrame = 1,
        MoveableFrame = 2,
        ShellSide = 4,
        PlateSide = 8,
        NotSet=16,
        Maxchanger = 32
    }

    #endregion
    #endregion

    #region production locatation code

    /// <summary>
    /// Fourteen single-bit groups from 1 to 8192; all of them together make 16383, and Plate |
    /// Gasket is 2 + 1024 = 1026.
    /// </summary>
    [Flags]
    public enum MetalGroups
    {
        Frame = 1,
        Plate = 2,
        Nozzle = 4,
        Bolt = 8,
        Nut = 16,
        GuideBar = 32,
        Shroud = 64,
        FrameSupport = 128,
        RollAssy = 256,
        FootPad = 512,
        Gasket = 1024,
        LFrame = 2048,
        Platecoil=4096,
        SpiralMatl=8192,
    }

    /// <summary>
    /// Exposes a bit mask as a plain int, in the same shape as IEngineeringStandard; the interface
    /// itself does not name which enum its bits follow.
    /// </summary>
    public interface IProductionLocation
    {
        int productionLocationBitMask
        {
            get;
        }
    }

    #endregion
    #region Other codes with LL codes

    /// <summary>
    /// Numbers are explicit and not in declaration order: 10–16 carry NBR names, 20–26 EPDM and
    /// 30–33 FKM. NBR_LP (43), EPDM_LP (42) and AFLAS (35) are declared last, and a new member
    /// given a number already in use would alias it.
    /// </summary>
    public enum GasketMatlCodes
    {
        NA = 0,
        NBR_S = 10,
        NBR = 11,
        NBR_LT = 12,
        HNBR = 13,
        SNBR = 14,
        FDA_NBR = 15,
        FDA_NBR_Full = 16,
        EPDM_S = 20,
        EPDM = 21,
        EPDM_XH = 22,
        FDA_EPDM = 23,
        FDA_EPDM_Full = 24,
        EPDM_RH = 25,
        EPDM_WrC = 26,
        FKM = 30,
        FKM_B = 31,
        FKM_GF = 32,
        FKM_FDA = 33,
        Neoprene = 40,
        RC_Butyl = 50,
        Hypalon = 60,
        Silicon = 70,
        Silastic = 71,
        PTFE_Encapsulated_NBR = 80,
        PTFE_Cushioned_NBR = 81,
        PTFE_Encapsulated_EPDM = 82,
        PTFE_Cushioned_EPDM = 83,
        NBR_LP = 43,
        EPDM_LP = 42,
        AFLAS = 35
    }


    /// <summary>
    /// Parallel has no explicit number and follows Diagonal as 2. ModelFlowType also uses 1 and 2
    /// for Diagonal and Parallel, but its 0 is Optimum where this one's is NotSet.
    /// </summary>
    public enum GasketFlowDirection
    {
        NotSet=0,
        Diagonal=1,
        Parallel
    }

    public enum CalcMethods
    {
        Normal = 0,
        SingleMix = 1,
        DoubleMix = 2,
        Spiral = 3
    }

    /// <summary>
    /// Declaration order does not follow the numbers: GT to FKG are 17–20 but are declared after
    /// SpiralTypeA's 111. Only the explicit values count when these codes are stored or compared.
    /// </summary>
    public enum FamilyCodes
    {
        GX = 0,
        GC = 1,
        GL = 2,
        GF = 3,
        GW = 4,
        GM = 5,
        GD = 6,
        UM = 7,
        UD = 8,
        UX = 9,
        SX = 10,
        HX = 11,
        LX = 12,
        EX = 13,
        SD = 14,
        TL = 15,
        UFD = 16,
        Maxchanger = 30,
        UltraMax = 31,
        WideMax = 32,
        SuperMax = 33,
        BoxUltraMaxSmallClass = 34,
        BoxUltraMaxLargeClass = 35,
        SPW = 37,
        DPW = 39,
        HPW = 40,
        CPW = 41,
        SpiralTypeA = 111,
        GT=17,
        EZ = 18,
        Size150Plus = 19,
        FKG = 20,
        // The first all-welded family: Model.IsAllWelded counts every code from here on.
        RW = 29,

    }


    /// <summary>
    /// Members are grouped by kind, not by number; the LJSE codes 13–15 are listed after the
    /// threaded codes 16–20.
    /// </summary>
    public enum ConnectionCodes
    {
        NA = 0,

        StuddedPort_welded = 8,
        StuddedPort_NoLiner = 9,
        StuddedPort_SplitLiner = 10,
        StuddedPort_FormedLiner = 11,
        StuddedPort_RubberLiner = 12,

        ThreadedPipe = 16,
        ThreadedPipeExtended = 17,
        ThreadedPipeElbow = 18,
        Threaded7_1R = 19,

        LJSE_Flange = 13,
        LJSE_ExtendedFlange = 14,
        LJSE_ElbowFlange = 15,

        WeldConnection = 20,

        ThreadedISOG = 21,//DIN ISO 228 Male Thread G
        VictualicConnection = 22,

        DrainVentOther = 25,
        DrainVentCS = 26,

        RFSO = 30,
        RFWN = 31,
        PEP = 32,
        PEPExtended = 33,
        PEPElbow = 34,

        spoolPiece = 35,
    }

    /// <summary>
    /// A separate numbering from ConnectionCodes: PEP is 2 here but 32 there, and RFWN is 3 against
    /// 31. Casting one enum to the other by number does not keep the meaning.
    /// </summary>
    public enum FlangeTypes
    {
        None = 0,
        THREADED = 1,
        PEP = 2,
        RFWN = 3,
        RFSO = 4,
        LJSE = 5,
        STUDDED = 6,
        SPOOL_PIECE = 7
    }

    #endregion

    #region CostingMetrics

    /// <summary>
    /// After BaseCost = 1 each member takes the previous number plus one. Inserting a member before
    /// ParallelGasketAdder shifts every code up to ShroudLabor, which is now 66.
    /// </summary>
    public enum CostTypes
    {
        None = 0,
        BaseCost,
        LaborCost,
        ElbowAdder,
        MultipassAdder,
        DxLanzeAdder,
        SpecialPlateMaterialAdder,
        TwoPassAdder,
        ThreePassAdder,
        CarbonSteelInsulation100PlatesAdder,
        CarbonSteelInsulation150PlatesAdder,
        CarbonSteelInsulation200PlatesAdder,
        CarbonSteelInsulation300PlatesAdder,
        CarbonSteelInsulation500PlatesAdder,
        CarbonSteelInsulation800PlatesAdder,
        StainlessSteelInsulation100PlatesAdder,
        StainlessSteelInsulation150PlatesAdder,
        StainlessSteelInsulation200PlatesAdder,
        StainlessSteelInsulation300PlatesAdder,
        StainlessSteelInsulation500PlatesAdder,
        StainlessSteelInsulation800PlatesAdder,
        EccentricShellAdder,
        RemovableShellAdder,
        ShellAdder16Bar,
        ShellAdder25Bar,
        ShellAdder40Bar,
        ShellAdder65Bar,
        ShroudAdder,
        OtherGasketAdder,
        HeatTreatmentAdder,
        Plate60CountAdder16Bar,
        Plate300CountAdder16Bar,
        Plate500CountAdder16Bar,
        Plate60CountAdder25Bar,
        Plate300CountAdder25Bar,
        Plate500CountAdder25Bar,
        SpringLoaded100PlateAdder,
        SpringLoaded300PlateAdder,
        SpringLoaded500PlateAdder,
        GluingLabor,
        ClipOnLabor,
        ShellAdder200Bar,
        TierodAdder,
        FlowDiverterAdder,
        CombAdder,
        WireMeshAdder,
        ClampingPlateAdder,
        PlatePackCoverAdder,
        CostPerMMAdder,
        PlateAdder,
        FlowDiverterLaborAdder,
        TieRodsLaborAdder,
        FabricationLaborAdder,
        Mx12LongCover,
        Mx24LongCover,
        MxCorner12Plates,
        MxCorner20Plates,
        MxCorner28Plates,
        MxCorner40Plates,
        MxCorner48Plates,
        MxCorner56Plates,
        MxCorner64Plates,
        MxCorner72Plates,
        MxCorner80Plates,
        AsmeAdder,
        ShroudAdderPerMM,
        ShroudLabor,
        /// <summary>
        /// Pinned at 69, leaving 67 and 68 without a name; the members after it count on from here,
        /// so HeliumLeakTestAdder is 70 and EndCoverPivotArm 85.
        /// </summary>
        ParallelGasketAdder = 69,
        HeliumLeakTestAdder,
        SpiralMaterialBaseCost,
        SpiralMaterialSurchargeCost,
        SpiralClampingBoltCost,
        SpiralFlangeCost,
        SpiralPerHourLaborRate,
        SpiralGroundingStrapRalriroStandard,
        SpiralGroundingStrapCustomized,
        IsolierClips,
        IsolierRings,
        SpiralcustomizedNameplate,
        SpiralDrying,
        AnchorBoltsIncludingCalc,
        AnchorBoltsCalcOnly,
        PrisanoCraneCost,
        EndCoverPivotArm,
        /// <summary>
        /// Pinned at 88, past EndCoverPivotArm's 85, so 86 and 87 have no name.
        /// </summary>
        ModularSpwAsmeAdder = 88
    }
    #endregion


    #endregion
}
