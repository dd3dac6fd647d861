using System;
using System.Linq;
using System.Collections.Generic;
using HxData.Model;
using HxRemoting.Output.v2;

public partial class ModularSpwModel : CalcState
{
    private HxData.Model.ModularBaffleShroud mkx;
    private HxData.Model.ModularBypassPrevention mky;
    private HxData.Model.ModularComb mkz;
    private HxData.Model.modularCoreClosing mla;

    private HxData.Model.modularCoreClosing mlc;

    private HxData.Model.modularCoreClosing mld;

    private HxData.Model.modularCoreClosing mle;

    private HxData.Model.ModularPlate mlf;

    private HxData.Model.ModularSuperMaxModels mlg;

    private HxData.Model.ModularDeadManPlate mlh;

    private HxData.Model.ModularEndCover mli;

    private HxData.Model.ModularEndCover mlj;

    private HxData.Model.ModularFlowControl mlk;

    private HxData.Model.ModularFlowDiverterlower mll;

    private HxData.Model.ModularFlowDiverterSingle mlm;

    private HxData.Model.ModularFlowDiverterSymetrical mln;

    private HxData.Model.ModularFlowDiverterUpper mlo;

    private HxData.Model.modularLegBracket mlp;

    private HxData.Model.ModularLug mlq;

    private HxData.Model.ModularRope mlr;

    private HxData.Model.ModularShell mls;

    private HxData.Model.ModularTieRod mlt;

    private HxData.Model.ModularTieRodAssy mlu;

    private HxData.Model.ModularTieRodWasher mlv;

    private HxData.Model.ModularUnitSupport mlw;

    private HxData.Model.ModularUnitSupportBrace mlx;

    private HxData.Model.ModularUnitSupportCrossMember mly;

    private HxData.Model.ModularUnitSupportFoot mlz;

    private HxData.Model.ModularUnitSupportLeg mma;
    private Dictionary<Pricing2, string> mmb;

    private bool mmc;

    private bool mmd;

    private bool mme;

    private bool mmf;

    private bool mmg;

    private bool mmh;
    private int mmi;

    private int mmj;

    private int mmk;

    private int mml;
    private List<HxData.Model.ModularFittings> mmm;

    private List<HxData.Model.ModularFittings> mmn;
    private string mmo;

    private string mmp;

    private string mmq;

    private string mmr;
    private List<HxData.Model.ModularUnitSupport> mms;

    static ModularSpwModel()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public ModularSpwModel() { }

    /// <summary>
    /// The plate count (NoOfPlates, CalcState.PlateCount) under the name the modular construction
    /// sets it by: the plate pack's, which the shell-length map is matched on, then the plates the
    /// chosen shell holds, by which the modular costing scales the per-plate parts.
    /// </summary>
    public int MaxLength { get { return NoOfPlates; } set { NoOfPlates = value; } }

    public ModularSpwModel(ModularSPWAnswer a)
        : base(a)
    {
        new CurrencyCatalog();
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

        if (this.ModularUnitSupport != null)
        {
            this.ModularUnitSupport.partNo = a.ModularUnitSupportPartNo;
        }

        SerializableDictionary<ComponentPricing, String> adderCosts = a.modularSPWMaterialAdderCosts;
        this.MaterialAdderCosts = adderCosts.ToDictionary(pair => new Pricing2(pair.Key), pair => pair.Value);
        this.IsUnitSupportAdded = a.IsUnitSuppotAdded;
        this.IsShellReducerAdded = a.IsShellReducerAdded;
        this.IsPlateElbowAdded = a.IsPlateElbowAdded;
        this.IsShellElbowAdded = a.IsShellElbowAdded;
        this.IsPlateReducerAdded = a.IsPlateReducerAdded;
        this.plateReducerList = a.plateReducerList;
        this.ShellReducerList = a.ShellReducerList;
        this.IsAsmeAdderAdded = a.IsAsmeAdderAdded;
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

    public HxData.Model.ModularBaffleShroud ModularBaffleShroud { get { return this.mkx; } set { this.mkx = value; } }

    public HxData.Model.ModularBypassPrevention ModularBypassPrevention { get { return this.mky; } set { this.mky = value; } }

    public HxData.Model.ModularComb ModularComb { get { return this.mkz; } set { this.mkz = value; } }

    public HxData.Model.modularCoreClosing modularCoreCoverOne { get { return this.mla; } set { this.mla = value; } }

    public HxData.Model.modularCoreClosing modularCoreCoverTwo { get { return this.mlc; } set { this.mlc = value; } }

    public HxData.Model.modularCoreClosing modularClampingPlateOne { get { return this.mld; } set { this.mld = value; } }

    public HxData.Model.modularCoreClosing modularClampingPlateTwo { get { return this.mle; } set { this.mle = value; } }

    public HxData.Model.ModularPlate ModularPlate { get { return this.mlf; } set { this.mlf = value; } }

    public HxData.Model.ModularSuperMaxModels ModularSuperMaxModel { get { return this.mlg; } set { this.mlg = value; } }

    public HxData.Model.ModularDeadManPlate ModularDeadManPlate { get { return this.mlh; } set { this.mlh = value; } }

    public HxData.Model.ModularEndCover ModularEndCoverOne { get { return this.mli; } set { this.mli = value; } }

    public HxData.Model.ModularEndCover ModularEndCoverTwo { get { return this.mlj; } set { this.mlj = value; } }

    public HxData.Model.ModularFlowControl ModularFlowControl { get { return this.mlk; } set { this.mlk = value; } }

    public HxData.Model.ModularFlowDiverterlower ModularFlowDiverterlower { get { return this.mll; } set { this.mll = value; } }

    public HxData.Model.ModularFlowDiverterSingle ModularFlowDiverterSingle { get { return this.mlm; } set { this.mlm = value; } }

    public HxData.Model.ModularFlowDiverterSymetrical ModularFlowDiverterSymetrical { get { return this.mln; } set { this.mln = value; } }

    public HxData.Model.ModularFlowDiverterUpper ModularFlowDiverterUpper { get { return this.mlo; } set { this.mlo = value; } }

    public HxData.Model.modularLegBracket modularLegBracket { get { return this.mlp; } set { this.mlp = value; } }

    public HxData.Model.ModularLug ModularLug { get { return this.mlq; } set { this.mlq = value; } }

    public HxData.Model.ModularRope ModularRope { get { return this.mlr; } set { this.mlr = value; } }

    public HxData.Model.ModularShell ModularShell { get { return this.mls; } set { this.mls = value; } }

    public HxData.Model.ModularTieRod ModularTieRod { get { return this.mlt; } set { this.mlt = value; } }

    public HxData.Model.ModularTieRodAssy ModularTieRodAssy { get { return this.mlu; } set { this.mlu = value; } }

    public HxData.Model.ModularTieRodWasher ModularTieRodWasher { get { return this.mlv; } set { this.mlv = value; } }

    public HxData.Model.ModularUnitSupport ModularUnitSupport { get { return this.mlw; } set { this.mlw = value; } }

    public HxData.Model.ModularUnitSupportBrace ModularUnitSupportBrace { get { return this.mlx; } set { this.mlx = value; } }

    public HxData.Model.ModularUnitSupportCrossMember ModularUnitSupportCrossMember { get { return this.mly; } set { this.mly = value; } }

    public HxData.Model.ModularUnitSupportFoot ModularUnitSupportFoot { get { return this.mlz; } set { this.mlz = value; } }

    public HxData.Model.ModularUnitSupportLeg ModularUnitSupportLeg { get { return this.mma; } set { this.mma = value; } }

    public Dictionary<Pricing2, string> MaterialAdderCosts { get { return this.mmb; } set { this.mmb = value; } }

    public bool IsUnitSupportAdded { get { return this.mmc; } set { this.mmc = value; } }

    public bool IsPlateElbowAdded { get { return this.mmd; } set { this.mmd = value; } }

    public bool IsShellElbowAdded { get { return this.mme; } set { this.mme = value; } }

    public bool IsPlateReducerAdded { get { return this.mmf; } set { this.mmf = value; } }

    public bool IsShellReducerAdded { get { return this.mmg; } set { this.mmg = value; } }

    public bool IsAsmeAdderAdded { get { return this.mmh; } set { this.mmh = value; } }

    public int PlateElbowQty { get { return this.mmi; } set { this.mmi = value; } }

    public int ShellElbowQty { get { return this.mmj; } set { this.mmj = value; } }

    public int PlateReduceQty { get { return this.mmk; } set { this.mmk = value; } }

    public int ShellReducerQty { get { return this.mml; } set { this.mml = value; } }

    public List<HxData.Model.ModularFittings> plateReducerList { get { return this.mmm; } set { this.mmm = value; } }

    public List<HxData.Model.ModularFittings> ShellReducerList { get { return this.mmn; } set { this.mmn = value; } }

    public String PlateCeCategory { get { return this.mmo; } set { this.mmo = value; } }

    public String PlateCeModule { get { return this.mmp; } set { this.mmp = value; } }

    public String ShellCeCategory { get { return this.mmq; } set { this.mmq = value; } }

    public String ShellCeModule { get { return this.mmr; } set { this.mmr = value; } }

    public List<HxData.Model.ModularUnitSupport> ModularUnitSupportList { get { return this.mms; } set { this.mms = value; } }

    public static void ConfigureQuery<T>(IQueryable<T> query, String path) { }

    public override ConstructionAnswer CreateConstructionAnswer()
    {
        ModularSPWAnswer answer = new ModularSPWAnswer();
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

        if (this.MaterialAdderCosts != null)
        {
            answer.modularSPWMaterialAdderCosts = new SerializableDictionary<ComponentPricing, String>();
            foreach (KeyValuePair<Pricing2, String> adderCost in this.MaterialAdderCosts)
            {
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

        answer.IsUnitSuppotAdded = this.IsUnitSupportAdded;
        answer.IsShellReducerAdded = this.IsShellReducerAdded;
        answer.IsPlateElbowAdded = this.IsPlateElbowAdded;
        answer.IsShellElbowAdded = this.IsShellElbowAdded;
        answer.IsPlateReducerAdded = this.IsPlateReducerAdded;
        answer.plateReducerList = this.plateReducerList;
        answer.ShellReducerList = this.ShellReducerList;
        answer.IsAsmeAdderAdded = this.IsAsmeAdderAdded;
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

    public override String GetLongModelName(Boolean isDorrevia, Boolean isQuaranexCasa, ModelOutput output, Boolean isHvacMode, ProductionLocations userProfileLocation)
    {
        String nominalModel = this.ModelComb.nominalModel;
        String firstSidePasses = String.Empty;
        String secondSidePasses = String.Empty;
        String longName = String.Empty;
        Int32 thickness = Convert.ToInt32(this.PlateThickness.thickness * 10);
        String firstSide = output.Performance.Sides[0].ChannelName[0];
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

        String format = StringTable.tne(83140);
        Object[] args = new Object[7];
        args[0] = nominalModel;
        args[1] = firstSide[0];
        args[2] = thickness;
        args[3] = this.NoOfPlates;
        args[4] = firstSidePasses;
        args[5] = secondSidePasses;
        args[6] = (output.Input.IsRemovableCore && output.Input.IsSpringLoaded) ? StringTable.tne(83175) : ((!output.Input.IsRemovableCore) ? StringTable.tne(10231) : (StringTable.tne(10206)));
        longName = String.Format(format, args);
        if (userProfileLocation.Equals(ProductionLocations.Vanersborg))
        {
            longName = String.Concat(longName, StringTable.tne(3506), output.Input.SequenceNumber);
        }

        return longName;
    }
}
