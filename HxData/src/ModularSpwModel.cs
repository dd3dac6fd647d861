/*
 * Holds the full parts selection for a modular unit as a CalcState: one loaded part record for
 * each component slot, plus material adder costs, fitting flags, fitting quantities and reducer
 * lists. The ModularSPWAnswer constructor rebuilds that state by looking up each part number the
 * answer carries. CreateConstructionAnswer goes the other way: it writes each loaded part's number
 * into a fresh answer, then lets the base FillAnswer add the rest. Fitting quantities travel in
 * either direction only when their matching "added" flag is set. GetLongModelName builds a display
 * name from the base model data, the plate count and the pass counts in a ModelOutput.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using HxData.Model;
using HxRemoting.Output.v2;

public partial class ModularSpwModel : CalcState
{
    /// <summary>
    /// Each part field is either null or a record fetched by part number in the answer constructor.
    /// CreateConstructionAnswer reads its partNo back, so a null field simply leaves the matching
    /// answer field at its default.
    /// </summary>
    private HxData.Model.ModularBaffleShroud _modularBaffleShroud;
    private HxData.Model.ModularBypassPrevention _modularBypassPrevention;
    private HxData.Model.ModularComb _modularComb;
    /// <summary>
    /// One type, modularCoreClosing, backs four slots: both core covers and both clamping plates.
    /// All four are fetched through modularCoreClosing and differ only in which answer property
    /// supplies the part number.
    /// </summary>
    private HxData.Model.modularCoreClosing _modularCoreCoverOne;

    private HxData.Model.modularCoreClosing _modularCoreCoverTwo;

    private HxData.Model.modularCoreClosing _modularClampingPlateOne;

    private HxData.Model.modularCoreClosing _modularClampingPlateTwo;

    private HxData.Model.ModularPlate _modularPlate;

    private HxData.Model.ModularSuperMaxModels _modularSuperMaxModel;

    private HxData.Model.ModularDeadManPlate _modularDeadManPlate;

    private HxData.Model.ModularEndCover _modularEndCoverOne;

    private HxData.Model.ModularEndCover _modularEndCoverTwo;

    private HxData.Model.ModularFlowControl _modularFlowControl;

    private HxData.Model.ModularFlowDiverterlower _modularFlowDiverterlower;

    private HxData.Model.ModularFlowDiverterSingle _modularFlowDiverterSingle;

    private HxData.Model.ModularFlowDiverterSymetrical _modularFlowDiverterSymetrical;

    private HxData.Model.ModularFlowDiverterUpper _modularFlowDiverterUpper;

    private HxData.Model.modularLegBracket _modularLegBracket;

    private HxData.Model.ModularLug _modularLug;

    private HxData.Model.ModularRope _modularRope;

    private HxData.Model.ModularShell _modularShell;

    private HxData.Model.ModularTieRod _modularTieRod;

    private HxData.Model.ModularTieRodAssy _modularTieRodAssy;

    private HxData.Model.ModularTieRodWasher _modularTieRodWasher;

    private HxData.Model.ModularUnitSupport _modularUnitSupport;

    private HxData.Model.ModularUnitSupportBrace _modularUnitSupportBrace;

    private HxData.Model.ModularUnitSupportCrossMember _modularUnitSupportCrossMember;

    private HxData.Model.ModularUnitSupportFoot _modularUnitSupportFoot;

    private HxData.Model.ModularUnitSupportLeg _modularUnitSupportLeg;
    /// <summary>
    /// Maps a Pricing2 key, which carries both a cost and a price, to a string value. Both
    /// directions of conversion rebuild the keys: the constructor wraps each ComponentPricing in a
    /// Pricing2, and CreateConstructionAnswer splits each Pricing2 back into two Pricing objects.
    /// </summary>
    private Dictionary<Pricing2, string> _materialAdderCosts;

    /// <summary>
    /// Each flag gates a group of data. The elbow and reducer flags decide whether the matching
    /// quantity is copied in and out; the unit support and ASME flags are only carried between
    /// model and answer here.
    /// </summary>
    private bool _isUnitSupportAdded;

    private bool _isPlateElbowAdded;

    private bool _isShellElbowAdded;

    private bool _isPlateReducerAdded;

    private bool _isShellReducerAdded;

    private bool _isAsmeAdderAdded;
    /// <summary>
    /// These quantities are read from or written to an answer only when the matching Is...Added
    /// flag is true. With the flag false they stay at whatever they already hold, which is 0 on a
    /// new instance.
    /// </summary>
    private int _plateElbowQty;

    private int _shellElbowQty;

    private int _plateReduceQty;

    private int _shellReducerQty;
    /// <summary>
    /// Reducer lists are assigned straight from and to the answer, whatever the reducer flags say.
    /// A null list in the answer therefore stays null here.
    /// </summary>
    private List<HxData.Model.ModularFittings> _plateReducerList;

    private List<HxData.Model.ModularFittings> _shellReducerList;
    /// <summary>
    /// CE category and module strings are copied into an answer only when non-empty. A null or
    /// empty value leaves the answer's own field untouched.
    /// </summary>
    private string _plateCeCategory;

    private string _plateCeModule;

    private string _shellCeCategory;

    private string _shellCeModule;
    private List<HxData.Model.ModularUnitSupport> _modularUnitSupportList;

    /// <summary>
    /// Runs once, before the first instance is created or a static member is used, so the assembly
    /// resolver is registered before any part lookup runs.
    /// </summary>
    static ModularSpwModel()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    /// <summary>
    /// Leaves every part slot null, every flag false and every quantity 0. The caller must fill the
    /// state before CreateConstructionAnswer is useful.
    /// </summary>
    public ModularSpwModel() { }

    /// <summary>
    /// The plate count (NoOfPlates, CalcState.PlateCount) under the name the modular construction
    /// sets it by: the plate pack's, which the shell-length map is matched on, then the plates the
    /// chosen shell holds, by which the modular costing scales the per-plate parts.
    /// </summary>
    public int MaxLength { get { return NoOfPlates; } set { NoOfPlates = value; } }

    /// <summary>
    /// Rebuilds the model from a saved answer. The base constructor runs first with the same
    /// answer, then each slot is filled independently. Any part whose lookup returns nothing simply
    /// ends up with that result in its slot; no lookup here depends on another.
    /// </summary>
    public ModularSpwModel(ModularSPWAnswer a)
        : base(a)
    {
        new CurrencyCatalog();
        // Every string part number follows the same pattern. A non-null number is wrapped between
        // a fixed prefix and suffix from StringTable to form the lookup id, and that id is passed
        // to GetById through the DataQuery of a fresh, otherwise unused instance of the part type.
        // A null number skips the lookup and leaves the slot null.
        if (a.ModularEndCoverOnePartNo != null)
        {
            this.ModularEndCoverOne = new ModularEndCover().DataQuery.GetById<ModularEndCover>(String.Concat(StringTable.tne(83109), a.ModularEndCoverOnePartNo, StringTable.tne(3580)));
        }

        if (a.ModularEndCoverTwoPartNo != null)
        {
            this.ModularEndCoverTwo = new ModularEndCover().DataQuery.GetById<ModularEndCover>(String.Concat(StringTable.tne(83109), a.ModularEndCoverTwoPartNo, StringTable.tne(3580)));
        }

        if (a.ModularLegBracketPartNo != null)
        {
            this.modularLegBracket = new modularLegBracket().DataQuery.GetById<modularLegBracket>(String.Concat(StringTable.tne(83109), a.ModularLegBracketPartNo, StringTable.tne(3580)));
        }

        if (a.ModularShellPartNo != null)
        {
            this.ModularShell = new ModularShell().DataQuery.GetById<ModularShell>(String.Concat(StringTable.tne(83109), a.ModularShellPartNo, StringTable.tne(3580)));
        }

        if (a.ModularUnitSupportPartNo != null)
        {
            this.ModularUnitSupport = new ModularUnitSupport().DataQuery.GetById<ModularUnitSupport>(String.Concat(StringTable.tne(83109), a.ModularUnitSupportPartNo, StringTable.tne(3580)));
        }

        if (a.ModularBaffleShroudPartNo != null)
        {
            this.ModularBaffleShroud = new ModularBaffleShroud().DataQuery.GetById<ModularBaffleShroud>(String.Concat(StringTable.tne(83109), a.ModularBaffleShroudPartNo, StringTable.tne(3580)));
        }

        if (a.ModularBypassPreventionPartNo != null)
        {
            this.ModularBypassPrevention = new ModularBypassPrevention().DataQuery.GetById<ModularBypassPrevention>(String.Concat(StringTable.tne(83109), a.ModularBypassPreventionPartNo, StringTable.tne(3580)));
        }

        if (a.ModularCombPartNo != null)
        {
            this.ModularComb = new ModularComb().DataQuery.GetById<ModularComb>(String.Concat(StringTable.tne(83109), a.ModularCombPartNo, StringTable.tne(3580)));
        }

        if (a.modularCoreCoverOnePartNo != null)
        {
            this.modularCoreCoverOne = new modularCoreClosing().DataQuery.GetById<modularCoreClosing>(String.Concat(StringTable.tne(83109), a.modularCoreCoverOnePartNo, StringTable.tne(3580)));
        }

        if (a.modularCoreCoverTwoPartNo != null)
        {
            this.modularCoreCoverTwo = new modularCoreClosing().DataQuery.GetById<modularCoreClosing>(String.Concat(StringTable.tne(83109), a.modularCoreCoverTwoPartNo, StringTable.tne(3580)));
        }

        if (a.modularClampingPlateOnePartNo != null)
        {
            this.modularClampingPlateOne = new modularCoreClosing().DataQuery.GetById<modularCoreClosing>(String.Concat(StringTable.tne(83109), a.modularClampingPlateOnePartNo, StringTable.tne(3580)));
        }

        if (a.modularClampingPlateTwoPartNo != null)
        {
            this.modularClampingPlateTwo = new modularCoreClosing().DataQuery.GetById<modularCoreClosing>(String.Concat(StringTable.tne(83109), a.modularClampingPlateTwoPartNo, StringTable.tne(3580)));
        }

        if (a.ModularPlatePartNo != null)
        {
            this.ModularPlate = new ModularPlate().DataQuery.GetById<ModularPlate>(String.Concat(StringTable.tne(83109), a.ModularPlatePartNo, StringTable.tne(3580)));
        }

        // The SuperMax model is keyed by an integer id rather than a string part number, so
        // "present" means greater than 0. Its lookup id uses a different prefix and no suffix. For
        // example, id 7 becomes that prefix followed by "7".
        if (a.ModularSuperMaxModelPartNo > 0)
        {
            this.ModularSuperMaxModel = new ModularSuperMaxModels().DataQuery.GetById<ModularSuperMaxModels>(String.Concat(StringTable.tne(83121), a.ModularSuperMaxModelPartNo));
        }

        if (a.ModularDeadManPlatePartNo != null)
        {
            this.ModularDeadManPlate = new ModularDeadManPlate().DataQuery.GetById<ModularDeadManPlate>(String.Concat(StringTable.tne(83109), a.ModularDeadManPlatePartNo, StringTable.tne(3580)));
        }

        if (a.ModularFlowControlPartNo != null)
        {
            this.ModularFlowControl = new ModularFlowControl().DataQuery.GetById<ModularFlowControl>(String.Concat(StringTable.tne(83109), a.ModularFlowControlPartNo, StringTable.tne(3580)));
        }

        if (a.ModularFlowDiverterlowerPartNo != null)
        {
            this.ModularFlowDiverterlower = new ModularFlowDiverterlower().DataQuery.GetById<ModularFlowDiverterlower>(String.Concat(StringTable.tne(83109), a.ModularFlowDiverterlowerPartNo, StringTable.tne(3580)));
        }

        if (a.ModularFlowDiverterSinglePartNo != null)
        {
            this.ModularFlowDiverterSingle = new ModularFlowDiverterSingle().DataQuery.GetById<ModularFlowDiverterSingle>(String.Concat(StringTable.tne(83109), a.ModularFlowDiverterSinglePartNo, StringTable.tne(3580)));
        }

        if (a.ModularFlowDiverterSymetricalPartNo != null)
        {
            this.ModularFlowDiverterSymetrical = new ModularFlowDiverterSymetrical().DataQuery.GetById<ModularFlowDiverterSymetrical>(String.Concat(StringTable.tne(83109), a.ModularFlowDiverterSymetricalPartNo, StringTable.tne(3580)));
        }

        if (a.ModularFlowDiverterUpperPartNo != null)
        {
            this.ModularFlowDiverterUpper = new ModularFlowDiverterUpper().DataQuery.GetById<ModularFlowDiverterUpper>(String.Concat(StringTable.tne(83109), a.ModularFlowDiverterUpperPartNo, StringTable.tne(3580)));
        }

        if (a.ModularLugPartNo != null)
        {
            this.ModularLug = new ModularLug().DataQuery.GetById<ModularLug>(String.Concat(StringTable.tne(83109), a.ModularLugPartNo, StringTable.tne(3580)));
        }

        if (a.ModularRopePartNo != null)
        {
            this.ModularRope = new ModularRope().DataQuery.GetById<ModularRope>(String.Concat(StringTable.tne(83109), a.ModularRopePartNo, StringTable.tne(3580)));
        }

        if (a.ModularTieRodPartNo != null)
        {
            this.ModularTieRod = new ModularTieRod().DataQuery.GetById<ModularTieRod>(String.Concat(StringTable.tne(83109), a.ModularTieRodPartNo, StringTable.tne(3580)));
        }

        if (a.ModularTieRodAssyPartNo != null)
        {
            this.ModularTieRodAssy = new ModularTieRodAssy().DataQuery.GetById<ModularTieRodAssy>(String.Concat(StringTable.tne(83109), a.ModularTieRodAssyPartNo, StringTable.tne(3580)));
        }

        if (a.ModularTieRodWasherPartNo != null)
        {
            this.ModularTieRodWasher = new ModularTieRodWasher().DataQuery.GetById<ModularTieRodWasher>(String.Concat(StringTable.tne(83109), a.ModularTieRodWasherPartNo, StringTable.tne(3580)));
        }

        if (a.ModularUnitSupportBracePartNo != null)
        {
            this.ModularUnitSupportBrace = new ModularUnitSupportBrace().DataQuery.GetById<ModularUnitSupportBrace>(String.Concat(StringTable.tne(83109), a.ModularUnitSupportBracePartNo, StringTable.tne(3580)));
        }

        // After the lookup, the unit support record's partNo is replaced with the answer's part
        // number. The value that CreateConstructionAnswer later writes back is then exactly the
        // one that came in.
        if (this.ModularUnitSupport != null)
        {
            this.ModularUnitSupport.partNo = a.ModularUnitSupportPartNo;
        }

        // The answer must carry a non-null adder map. Enumerable.ToDictionary throws on a null
        // source and also throws if two converted Pricing2 keys compare equal.
        SerializableDictionary<ComponentPricing, String> adderCosts = a.modularSPWMaterialAdderCosts;
        this.MaterialAdderCosts = adderCosts.ToDictionary(pair => new Pricing2(pair.Key), pair => pair.Value);
        // Flags and reducer lists are copied unconditionally. The quantities below depend on these
        // flags, so the flags must be set first.
        this.IsUnitSupportAdded = a.IsUnitSuppotAdded;
        this.IsShellReducerAdded = a.IsShellReducerAdded;
        this.IsPlateElbowAdded = a.IsPlateElbowAdded;
        this.IsShellElbowAdded = a.IsShellElbowAdded;
        this.IsPlateReducerAdded = a.IsPlateReducerAdded;
        this.plateReducerList = a.plateReducerList;
        this.ShellReducerList = a.ShellReducerList;
        this.IsAsmeAdderAdded = a.IsAsmeAdderAdded;
        // A quantity is taken from the answer only when its flag is set. For example,
        // IsPlateElbowAdded false with PlateElbowQty 3 in the answer leaves PlateElbowQty at 0 on
        // this new instance.
        if (this.IsPlateElbowAdded)
        {
            this.PlateElbowQty = a.PlateElbowQty;
        }

        if (this.IsShellElbowAdded)
        {
            this.ShellElbowQty = a.ShellElbowQty;
        }

        if (this.IsPlateReducerAdded)
        {
            this.PlateReduceQty = a.PlateReduceQty;
        }

        if (this.IsShellReducerAdded)
        {
            this.ShellReducerQty = a.ShellReducerQty;
        }
    }

    public HxData.Model.ModularBaffleShroud ModularBaffleShroud { get { return this._modularBaffleShroud; } set { this._modularBaffleShroud = value; } }

    public HxData.Model.ModularBypassPrevention ModularBypassPrevention { get { return this._modularBypassPrevention; } set { this._modularBypassPrevention = value; } }

    public HxData.Model.ModularComb ModularComb { get { return this._modularComb; } set { this._modularComb = value; } }

    public HxData.Model.modularCoreClosing modularCoreCoverOne { get { return this._modularCoreCoverOne; } set { this._modularCoreCoverOne = value; } }

    public HxData.Model.modularCoreClosing modularCoreCoverTwo { get { return this._modularCoreCoverTwo; } set { this._modularCoreCoverTwo = value; } }

    public HxData.Model.modularCoreClosing modularClampingPlateOne { get { return this._modularClampingPlateOne; } set { this._modularClampingPlateOne = value; } }

    public HxData.Model.modularCoreClosing modularClampingPlateTwo { get { return this._modularClampingPlateTwo; } set { this._modularClampingPlateTwo = value; } }

    public HxData.Model.ModularPlate ModularPlate { get { return this._modularPlate; } set { this._modularPlate = value; } }

    public HxData.Model.ModularSuperMaxModels ModularSuperMaxModel { get { return this._modularSuperMaxModel; } set { this._modularSuperMaxModel = value; } }

    public HxData.Model.ModularDeadManPlate ModularDeadManPlate { get { return this._modularDeadManPlate; } set { this._modularDeadManPlate = value; } }

    public HxData.Model.ModularEndCover ModularEndCoverOne { get { return this._modularEndCoverOne; } set { this._modularEndCoverOne = value; } }

    public HxData.Model.ModularEndCover ModularEndCoverTwo { get { return this._modularEndCoverTwo; } set { this._modularEndCoverTwo = value; } }

    public HxData.Model.ModularFlowControl ModularFlowControl { get { return this._modularFlowControl; } set { this._modularFlowControl = value; } }

    public HxData.Model.ModularFlowDiverterlower ModularFlowDiverterlower { get { return this._modularFlowDiverterlower; } set { this._modularFlowDiverterlower = value; } }

    public HxData.Model.ModularFlowDiverterSingle ModularFlowDiverterSingle { get { return this._modularFlowDiverterSingle; } set { this._modularFlowDiverterSingle = value; } }

    public HxData.Model.ModularFlowDiverterSymetrical ModularFlowDiverterSymetrical { get { return this._modularFlowDiverterSymetrical; } set { this._modularFlowDiverterSymetrical = value; } }

    public HxData.Model.ModularFlowDiverterUpper ModularFlowDiverterUpper { get { return this._modularFlowDiverterUpper; } set { this._modularFlowDiverterUpper = value; } }

    public HxData.Model.modularLegBracket modularLegBracket { get { return this._modularLegBracket; } set { this._modularLegBracket = value; } }

    public HxData.Model.ModularLug ModularLug { get { return this._modularLug; } set { this._modularLug = value; } }

    public HxData.Model.ModularRope ModularRope { get { return this._modularRope; } set { this._modularRope = value; } }

    public HxData.Model.ModularShell ModularShell { get { return this._modularShell; } set { this._modularShell = value; } }

    public HxData.Model.ModularTieRod ModularTieRod { get { return this._modularTieRod; } set { this._modularTieRod = value; } }

    public HxData.Model.ModularTieRodAssy ModularTieRodAssy { get { return this._modularTieRodAssy; } set { this._modularTieRodAssy = value; } }

    public HxData.Model.ModularTieRodWasher ModularTieRodWasher { get { return this._modularTieRodWasher; } set { this._modularTieRodWasher = value; } }

    public HxData.Model.ModularUnitSupport ModularUnitSupport { get { return this._modularUnitSupport; } set { this._modularUnitSupport = value; } }

    public HxData.Model.ModularUnitSupportBrace ModularUnitSupportBrace { get { return this._modularUnitSupportBrace; } set { this._modularUnitSupportBrace = value; } }

    public HxData.Model.ModularUnitSupportCrossMember ModularUnitSupportCrossMember { get { return this._modularUnitSupportCrossMember; } set { this._modularUnitSupportCrossMember = value; } }

    public HxData.Model.ModularUnitSupportFoot ModularUnitSupportFoot { get { return this._modularUnitSupportFoot; } set { this._modularUnitSupportFoot = value; } }

    public HxData.Model.ModularUnitSupportLeg ModularUnitSupportLeg { get { return this._modularUnitSupportLeg; } set { this._modularUnitSupportLeg = value; } }

    public Dictionary<Pricing2, string> MaterialAdderCosts { get { return this._materialAdderCosts; } set { this._materialAdderCosts = value; } }

    public bool IsUnitSupportAdded { get { return this._isUnitSupportAdded; } set { this._isUnitSupportAdded = value; } }

    public bool IsPlateElbowAdded { get { return this._isPlateElbowAdded; } set { this._isPlateElbowAdded = value; } }

    public bool IsShellElbowAdded { get { return this._isShellElbowAdded; } set { this._isShellElbowAdded = value; } }

    public bool IsPlateReducerAdded { get { return this._isPlateReducerAdded; } set { this._isPlateReducerAdded = value; } }

    public bool IsShellReducerAdded { get { return this._isShellReducerAdded; } set { this._isShellReducerAdded = value; } }

    public bool IsAsmeAdderAdded { get { return this._isAsmeAdderAdded; } set { this._isAsmeAdderAdded = value; } }

    public int PlateElbowQty { get { return this._plateElbowQty; } set { this._plateElbowQty = value; } }

    public int ShellElbowQty { get { return this._shellElbowQty; } set { this._shellElbowQty = value; } }

    public int PlateReduceQty { get { return this._plateReduceQty; } set { this._plateReduceQty = value; } }

    public int ShellReducerQty { get { return this._shellReducerQty; } set { this._shellReducerQty = value; } }

    public List<HxData.Model.ModularFittings> plateReducerList { get { return this._plateReducerList; } set { this._plateReducerList = value; } }

    public List<HxData.Model.ModularFittings> ShellReducerList { get { return this._shellReducerList; } set { this._shellReducerList = value; } }

    public String PlateCeCategory { get { return this._plateCeCategory; } set { this._plateCeCategory = value; } }

    public String PlateCeModule { get { return this._plateCeModule; } set { this._plateCeModule = value; } }

    public String ShellCeCategory { get { return this._shellCeCategory; } set { this._shellCeCategory = value; } }

    public String ShellCeModule { get { return this._shellCeModule; } set { this._shellCeModule = value; } }

    public List<HxData.Model.ModularUnitSupport> ModularUnitSupportList { get { return this._modularUnitSupportList; } set { this._modularUnitSupportList = value; } }

    public static void ConfigureQuery<T>(IQueryable<T> query, String path) { }

    /// <summary>
    /// Builds a new answer from the current state in the reverse order of the answer constructor.
    /// Part slots come first, then adder costs, flags, gated quantities and non-empty CE strings.
    /// The answer is passed to FillAnswer last, so anything FillAnswer sets takes precedence over
    /// the fields set here.
    /// </summary>
    public override ConstructionAnswer CreateConstructionAnswer()
    {
        ModularSPWAnswer answer = new ModularSPWAnswer();
        // Each slot contributes its part number only when loaded. Missing parts leave the answer
        // field null, which the answer constructor reads as "no part".
        if (this.ModularBaffleShroud != null)
        {
            answer.ModularBaffleShroudPartNo = this.ModularBaffleShroud.partNo;
        }

        if (this.ModularBypassPrevention != null)
        {
            answer.ModularBypassPreventionPartNo = this.ModularBypassPrevention.partNo;
        }

        if (this.ModularComb != null)
        {
            answer.ModularCombPartNo = this.ModularComb.partNo;
        }

        if (this.modularCoreCoverOne != null)
        {
            answer.modularCoreCoverOnePartNo = this.modularCoreCoverOne.partNo;
        }

        if (this.modularCoreCoverTwo != null)
        {
            answer.modularCoreCoverTwoPartNo = this.modularCoreCoverTwo.partNo;
        }

        if (this.modularClampingPlateOne != null)
        {
            answer.modularClampingPlateOnePartNo = this.modularClampingPlateOne.partNo;
        }

        if (this.modularClampingPlateTwo != null)
        {
            answer.modularClampingPlateTwoPartNo = this.modularClampingPlateTwo.partNo;
        }

        if (this.ModularPlate != null)
        {
            answer.ModularPlatePartNo = this.ModularPlate.partNo;
        }

        // SuperMax is written back as modularModelId, the integer the answer constructor tests
        // with "> 0". A null slot leaves the answer's id at its default, so that slot is skipped
        // when the answer is read back in.
        if (this.ModularSuperMaxModel != null)
        {
            answer.ModularSuperMaxModelPartNo = this.ModularSuperMaxModel.modularModelId;
        }

        if (this.ModularDeadManPlate != null)
        {
            answer.ModularDeadManPlatePartNo = this.ModularDeadManPlate.partNo;
        }

        if (this.ModularEndCoverOne != null)
        {
            answer.ModularEndCoverOnePartNo = this.ModularEndCoverOne.partNo;
        }

        if (this.ModularEndCoverTwo != null)
        {
            answer.ModularEndCoverTwoPartNo = this.ModularEndCoverTwo.partNo;
        }

        if (this.ModularFlowControl != null)
        {
            answer.ModularFlowControlPartNo = this.ModularFlowControl.partNo;
        }

        if (this.ModularFlowDiverterlower != null)
        {
            answer.ModularFlowDiverterlowerPartNo = this.ModularFlowDiverterlower.partNo;
        }

        if (this.ModularFlowDiverterSingle != null)
        {
            answer.ModularFlowDiverterSinglePartNo = this.ModularFlowDiverterSingle.partNo;
        }

        if (this.ModularFlowDiverterSymetrical != null)
        {
            answer.ModularFlowDiverterSymetricalPartNo = this.ModularFlowDiverterSymetrical.partNo;
        }

        if (this.ModularFlowDiverterUpper != null)
        {
            answer.ModularFlowDiverterUpperPartNo = this.ModularFlowDiverterUpper.partNo;
        }

        if (this.modularLegBracket != null)
        {
            answer.ModularLegBracketPartNo = this.modularLegBracket.partNo;
        }

        if (this.ModularLug != null)
        {
            answer.ModularLugPartNo = this.ModularLug.partNo;
        }

        if (this.ModularRope != null)
        {
            answer.ModularRopePartNo = this.ModularRope.partNo;
        }

        if (this.ModularShell != null)
        {
            answer.ModularShellPartNo = this.ModularShell.partNo;
        }

        if (this.ModularTieRod != null)
        {
            answer.ModularTieRodPartNo = this.ModularTieRod.partNo;
        }

        if (this.ModularTieRodAssy != null)
        {
            answer.ModularTieRodAssyPartNo = this.ModularTieRodAssy.partNo;
        }

        if (this.ModularTieRodWasher != null)
        {
            answer.ModularTieRodWasherPartNo = this.ModularTieRodWasher.partNo;
        }

        if (this.ModularUnitSupport != null)
        {
            answer.ModularUnitSupportPartNo = this.ModularUnitSupport.partNo;
        }

        if (this.ModularUnitSupportBrace != null)
        {
            answer.ModularUnitSupportBracePartNo = this.ModularUnitSupportBrace.partNo;
        }

        if (this.ModularUnitSupportCrossMember != null)
        {
            answer.ModularUnitSupportCrossMemberPartNo = this.ModularUnitSupportCrossMember.partNo;
        }

        if (this.ModularUnitSupportFoot != null)
        {
            answer.ModularUnitSupportFootPartNo = this.ModularUnitSupportFoot.partNo;
        }

        if (this.ModularUnitSupportLeg != null)
        {
            answer.ModularUnitSupportLegPartNo = this.ModularUnitSupportLeg.partNo;
        }

        // A null MaterialAdderCosts leaves modularSPWMaterialAdderCosts unset on the answer.
        // Otherwise a new map is built with one entry per pair.
        if (this.MaterialAdderCosts != null)
        {
            answer.modularSPWMaterialAdderCosts = new SerializableDictionary<ComponentPricing, String>();
            foreach (KeyValuePair<Pricing2, String> adderCost in this.MaterialAdderCosts)
            {
                // Each key is split into a ComponentPricing holding two new Pricing objects, one
                // for cost and one for price. Only Value and Currency are copied onto each of
                // them.
                ComponentPricing componentPricing = new ComponentPricing();
                HxRemoting.Output.v2.Pricing cost = new HxRemoting.Output.v2.Pricing();
                HxRemoting.Output.v2.Pricing price = new HxRemoting.Output.v2.Pricing();
                cost.Value = adderCost.Key.Cost.Value;
                cost.Currency = adderCost.Key.Cost.Currency;
                price.Value = adderCost.Key.Price.Value;
                price.Currency = adderCost.Key.Price.Currency;
                componentPricing.Cost = cost;
                componentPricing.Price = price;
                answer.modularSPWMaterialAdderCosts.Add(componentPricing, adderCost.Value);
            }
        }

        // Flags and reducer lists are written regardless of their values, mirroring how the answer
        // constructor reads them.
        answer.IsUnitSuppotAdded = this.IsUnitSupportAdded;
        answer.IsShellReducerAdded = this.IsShellReducerAdded;
        answer.IsPlateElbowAdded = this.IsPlateElbowAdded;
        answer.IsShellElbowAdded = this.IsShellElbowAdded;
        answer.IsPlateReducerAdded = this.IsPlateReducerAdded;
        answer.plateReducerList = this.plateReducerList;
        answer.ShellReducerList = this.ShellReducerList;
        answer.IsAsmeAdderAdded = this.IsAsmeAdderAdded;
        // As on the way in, each quantity is written only when its flag is true. An answer built
        // with IsShellReducerAdded false keeps its own default ShellReducerQty.
        if (this.IsPlateElbowAdded)
        {
            answer.PlateElbowQty = this.PlateElbowQty;
        }

        if (this.IsShellElbowAdded)
        {
            answer.ShellElbowQty = this.ShellElbowQty;
        }

        if (this.IsPlateReducerAdded)
        {
            answer.PlateReduceQty = this.PlateReduceQty;
        }

        if (this.IsShellReducerAdded)
        {
            answer.ShellReducerQty = this.ShellReducerQty;
        }

        // An empty-string check alongside the null check keeps blank CE values from overwriting
        // the answer's defaults.
        if (this.PlateCeCategory != null && this.PlateCeCategory != String.Empty)
        {
            answer.PlateCeCategory = this.PlateCeCategory;
        }

        if (this.PlateCeModule != null && this.PlateCeModule != String.Empty)
        {
            answer.PlateCeModule = this.PlateCeModule;
        }

        if (this.ShellCeCategory != null && this.ShellCeCategory != String.Empty)
        {
            answer.ShellCeCategory = this.ShellCeCategory;
        }

        if (this.ShellCeModule != null && this.ShellCeModule != String.Empty)
        {
            answer.ShellCeModule = this.ShellCeModule;
        }

        this.FillAnswer(answer);
        return answer;
    }

    /// <summary>
    /// Builds the long model name by filling a StringTable format with seven values: nominal model,
    /// first letter of the first channel name, plate thickness times ten, plate count, the two pass
    /// totals, and a core-type marker. Output must have at least two sides, each with at least two
    /// NoOfPasses entries, and side 0 must have a non-empty first channel name.
    /// </summary>
    public override String GetLongModelName(Boolean isDorrevia, Boolean isQuaranexCasa, ModelOutput output, Boolean isHvacMode, ProductionLocations userProfileLocation)
    {
        String nominalModel = this.ModelComb.nominalModel;
        String firstSidePasses = String.Empty;
        String secondSidePasses = String.Empty;
        String longName = String.Empty;
        // Convert.ToInt32 rounds to the nearest integer rather than truncating. For example, a
        // thickness of 0.6 gives 6, and 0.58 gives 5.8, which rounds to 6.
        Int32 thickness = Convert.ToInt32(this.PlateThickness.thickness * 10);
        String firstSide = output.Performance.Sides[0].ChannelName[0];
        // The suffix of side 0's first channel name decides the order of the pass totals. Each
        // total adds the side's first two NoOfPasses entries. For example, with side 0 at [2,1]
        // and side 1 at [1,1], a matching suffix gives "3" then "2"; any other suffix swaps them
        // to "2" then "3".
        if (firstSide.EndsWith(StringTable.tne(10202)))
        {
            Int32 firstSum = output.Performance.Sides[0].NoOfPasses[0] + output.Performance.Sides[0].NoOfPasses[1];
            Int32 secondSum = output.Performance.Sides[1].NoOfPasses[0] + output.Performance.Sides[1].NoOfPasses[1];
            firstSidePasses = firstSum.ToString();
            secondSidePasses = secondSum.ToString();
        }
        else
        {
            Int32 secondSum = output.Performance.Sides[1].NoOfPasses[0] + output.Performance.Sides[1].NoOfPasses[1];
            Int32 firstSum = output.Performance.Sides[0].NoOfPasses[0] + output.Performance.Sides[0].NoOfPasses[1];
            firstSidePasses = secondSum.ToString();
            secondSidePasses = firstSum.ToString();
        }

        // The format must accept seven arguments in the order filled below. String.Format throws
        // if it references an index above 6.
        String format = StringTable.tne(83140);
        Object[] args = new Object[7];
        args[0] = nominalModel;
        // Takes a single char, the first character of the channel name, not the whole name.
        args[1] = firstSide[0];
        args[2] = thickness;
        // NoOfPlates is the same value exposed as MaxLength.
        args[3] = this.NoOfPlates;
        args[4] = firstSidePasses;
        args[5] = secondSidePasses;
        // Three cases are chosen from two input flags. Removable and spring-loaded gives one
        // marker. Not removable gives a second marker, whatever the spring flag is. Removable
        // without spring loading gives the third.
        args[6] = (output.Input.IsRemovableCore && output.Input.IsSpringLoaded) ? StringTable.tne(83175) : ((!output.Input.IsRemovableCore) ? StringTable.tne(10231) : (StringTable.tne(10206)));
        longName = String.Format(format, args);
        // Only for the Vanersborg production location, a separator and the input's sequence number
        // are appended to the formatted name. Other locations get the name unchanged.
        if (userProfileLocation.Equals(ProductionLocations.Vanersborg))
        {
            longName = String.Concat(longName, StringTable.tne(3506), output.Input.SequenceNumber);
        }

        return longName;
    }
}
