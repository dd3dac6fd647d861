/*
 * Prices the shell and the plate cage of an exchanger, and runs a background processing task for a
 * batch of calculators. Both pricing routines load effective cost details for a production
 * location into dictionaries keyed by CostTypes. They then choose adders from the input flags, and
 * each chosen adder is added by ref into a running Pricing that starts as null. Each adder is also
 * written to a field of the caller's CostBreakdown2. Most of the remaining static members either
 * return one field or compare a single code. The nested InputProcessor creates its task unstarted
 * in the constructor; ProcessItems starts it, waits on it, ignores cancellation and returns the
 * selector's candidate list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using HxData.Model;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    /// <summary>
    /// Builds the shell total one adder at a time, and every adder helper receives the same
    /// shellPrice by ref. Each result is stored in a breakDown field chosen by position, not by
    /// name, so ShellInsulation holds the per-millimetre adder and ShellLabels holds the heat
    /// treatment adder. breakDown is written in every branch, so it must be non-null.
    /// </summary>
    private static Pricing GetShellPricingInfo(ProductionLocation productionLocation, ModelComb modelComb, Length shellLength,
        ModelShell shell, PressureClassMapping mapping, bool isSpringLoaded, bool isRemovableCore, int totalNoOfPlates,
        int extraPasses, CostBreakdown2 breakDown, Model model, bool isCostBreakdownRequired)
    {
        // Null means nothing has been added yet. The first adder found then becomes the starting
        // total, instead of being added to an existing value.
        Pricing shellPrice = null;
        Dictionary<CostTypes, ModelShellCost> shellCosts =
            CostDetailExt.ToDictionary<ModelShellCost>(shell.GetEffectiveCostDetails(productionLocation, (DateTime?)null, true));
        // This cost is fetched for every location but only read in the branch below.
        // GetModelAdderCost reads its fields without a check, so it must be non-null for that
        // location.
        CostDetail heliumLeakCost = model.GetEffectiveCost(productionLocation, CostTypes.HeliumLeakTestAdder, (DateTime?)null, false);

        // Only the Vanersborg location charges the helium leak test adder, and it charges it once.
        if (productionLocation.Location.Equals(ProductionLocations.Vanersborg))
        {
            breakDown.ShellAccessories = GetModelAdderCost(heliumLeakCost, ref shellPrice, 1d);
        }

        // The per-millimetre and fabrication labour adders are only summed when a breakdown is
        // requested. Without one, they are left out of the total, not just left out of the record.
        if (isCostBreakdownRequired)
        {
            // The multiplier is the shell length in millimetres, so a 1.5 m shell counts the
            // per-mm adder 1500 times.
            breakDown.ShellInsulation = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.CostPerMMAdder, false, ref shellPrice,
                shellLength.Convert(LengthType.MilliMeter));
            breakDown.ShellBase = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.FabricationLaborAdder, false, ref shellPrice, 1d);
        }

        // The plate count picks one of three spring-loaded adders: up to 100, 101 to 300, or more
        // than 300. These lookups use defaults, so a missing entry records Pricing.Zero rather
        // than null.
        if (isSpringLoaded)
        {
            // Example: 250 plates fails the first test, passes the second and selects the
            // 300-plate adder.
            if (totalNoOfPlates <= 100)
                breakDown.ShellGasket = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.SpringLoaded100PlateAdder, true, ref shellPrice, 1d);
            else if (totalNoOfPlates <= 300)
                breakDown.ShellGasket = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.SpringLoaded300PlateAdder, true, ref shellPrice, 1d);
            else
                breakDown.ShellGasket = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.SpringLoaded500PlateAdder, true, ref shellPrice, 1d);
        }

        // With no pressure class mapping, neither the removable-core adder nor the pressure class
        // adder is applied.
        if (mapping != null)
        {
            Dictionary<CostTypes, PressureClassMappingCost> mappingCosts =
                CostDetailExt.ToDictionary<PressureClassMappingCost>(mapping.GetEffectiveCostDetails(productionLocation, (DateTime?)null, true));
            // A removable core replaces the pressure class adder. When a mapping exists, only one
            // of ShellSealant or ShellFixings is set.
            if (isRemovableCore)
                breakDown.ShellSealant = GetShellAdderCost<PressureClassMappingCost>(mappingCosts, CostTypes.RemovableShellAdder, true, ref shellPrice, 1d);
            else
                breakDown.ShellFixings = GetShellAdderCost<PressureClassMappingCost>(mappingCosts, mapping.PressureClassAdderCostType, true, ref shellPrice, 1d);
        }

        // The lookup runs without defaults, so if the shell costs lack this entry, ShellFrame is
        // null and the total is unchanged.
        if (shell.IsEccentric)
        {
            breakDown.ShellFrame = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.EccentricShellAdder, false, ref shellPrice, 1d);
        }

        // This lookup runs for every shell, but it only adds to the total when the shell costs
        // contain a heat treatment entry.
        breakDown.ShellLabels = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.HeatTreatmentAdder, false, ref shellPrice, 1d);

        if (extraPasses > 0)
        {
            // The multipass adder is scaled by the number of extra passes: 2 extra passes add it
            // twice.
            breakDown.ShellPackaging = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.MultipassAdder, false, ref shellPrice, extraPasses);
        }

        // For this model number with a mapping, a bracket adder is chosen by plate band (up to 60,
        // 61 to 300, above 300) and by pressure class. Any pressure class other than the 16 and 25
        // bar adders adds nothing here.
        if (modelComb.Model.model == 42 && mapping != null)
        {
            CostTypes pressureClass = mapping.PressureClassAdderCostType;
            if (totalNoOfPlates <= 60)
            {
                if (pressureClass == CostTypes.ShellAdder16Bar)
                    breakDown.ShellBrackets = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.Plate60CountAdder16Bar, false, ref shellPrice, 1d);
                else if (pressureClass == CostTypes.ShellAdder25Bar)
                    breakDown.ShellBrackets = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.Plate60CountAdder25Bar, false, ref shellPrice, 1d);
            }
            else if (totalNoOfPlates <= 300)
            {
                if (pressureClass == CostTypes.ShellAdder16Bar)
                    breakDown.ShellBrackets = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.Plate300CountAdder16Bar, false, ref shellPrice, 1d);
                else if (pressureClass == CostTypes.ShellAdder25Bar)
                    breakDown.ShellBrackets = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.Plate300CountAdder25Bar, false, ref shellPrice, 1d);
            }
            else
            {
                if (pressureClass == CostTypes.ShellAdder16Bar)
                    breakDown.ShellBrackets = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.Plate500CountAdder16Bar, false, ref shellPrice, 1d);
                else if (pressureClass == CostTypes.ShellAdder25Bar)
                    breakDown.ShellBrackets = GetShellAdderCost<ModelShellCost>(shellCosts, CostTypes.Plate500CountAdder25Bar, false, ref shellPrice, 1d);
            }
        }

        // The method returns an empty Pricing instead of null, so callers get an object even when
        // no adder matched.
        if (shellPrice == null)
        {
            shellPrice = new Pricing();
        }
        return shellPrice;
    }

    /// <summary>
    /// Turns the dictionary entry into a Pricing through an explicit conversion from CostDetail. A
    /// missing entry gives Pricing.Zero when useDefaultValues is true; otherwise it returns null
    /// before touching the total. The total receives adder × multiplier, but the adder is returned
    /// unscaled.
    /// </summary>
    private static Pricing GetShellAdderCost<C>(Dictionary<CostTypes, C> adderCostInfo, CostTypes costType, bool useDefaultValues,
        ref Pricing shellPrice, double multiplier = 1d) where C : CostDetail
    {
        Pricing adderPrice = null;
        if (adderCostInfo.ContainsKey(costType))
        {
            adderPrice = (Pricing)(CostDetail)adderCostInfo[costType];
        }
        else if (useDefaultValues)
        {
            adderPrice = Pricing.Zero;
        }
        else
        {
            // This early return leaves shellPrice unchanged, so an absent optional adder neither
            // starts nor changes the total.
            return adderPrice;
        }

        // The first contribution sets the total; later ones add to it. This keeps null as the
        // marker for "empty".
        if (shellPrice == null)
            shellPrice = adderPrice * multiplier;
        else
            shellPrice = shellPrice + adderPrice * multiplier;
        return adderPrice;
    }

    /// <summary>
    /// Builds a Pricing from the detail's cost and price in its own currency, with no dictionary
    /// lookup. It follows the same accumulate-by-ref pattern and returns the unscaled adder.
    /// </summary>
    private static Pricing GetModelAdderCost(CostDetail adderCostInfo, ref Pricing shellPrice, double multiplier = 1d)
    {
        Money cost = new Money(adderCostInfo.Currency, adderCostInfo.cost);
        Money price = new Money(adderCostInfo.Currency, adderCostInfo.Price);
        Pricing adderPrice = new Pricing(cost, price);

        if (shellPrice == null)
            shellPrice = adderPrice * multiplier;
        else
            shellPrice = shellPrice + adderPrice * multiplier;
        return adderPrice;
    }

    /// <summary>
    /// Prices the plate cage for one model and location. The cage is selected by shell material,
    /// plate metal material and plate thickness. If no cage matches, no adder is summed and an
    /// empty Pricing is returned.
    /// </summary>
    private static Pricing GetLanvaroPlateCostInfo(ProductionLocation productionLocation, ModelComb modelComb, ModelShell shell,
        Length shellLength, ModelPlate plate, int totalNoOfPlates, CostBreakdown2 breakDown, bool isCostBreakdownRequired)
    {
        Pricing platePrice = null;
        double priceMultiplier = 1d;
        double wireMeshMultiplier = 1d;
        // Nominal models that start with the looked-up text triple the wire mesh adder. Every
        // other factor keeps its default of 1.
        if (modelComb.nominalModel.StartsWith(StringTable.GetText2(48099)))
        {
            priceMultiplier = 1d;
            wireMeshMultiplier = 3d;
        }

        Cage cage = CageLookup.GetCage(modelComb.Model, productionLocation, shell.MatlCode, plate.MetalMatlCode, plate.PlateThickness);
        if (cage != null)
        {
            Dictionary<CostTypes, CageCost> cageCosts =
                CostDetailExt.ToDictionary<CageCost>(cage.GetEffectiveCostDetails(productionLocation, (DateTime?)null, true));
            // With a breakdown, adders are spread across the plate pack. lengthPerPlate = shell mm
            // / plates, so 1500 mm over 300 plates gives 5. perPlate = 1 / plates gives 1/300,
            // which spreads an assembly-wide adder across each plate.
            if (isCostBreakdownRequired)
            {
                double lengthPerPlate = shellLength.Convert(LengthType.MilliMeter) / totalNoOfPlates;
                double perPlate = 1d / totalNoOfPlates;
                breakDown.PlateInsulation = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.TierodAdder, priceMultiplier, lengthPerPlate, ref platePrice);
                breakDown.PlateFixings = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.TieRodsLaborAdder, priceMultiplier, perPlate, ref platePrice);
                breakDown.PlateSealant = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.FlowDiverterAdder, priceMultiplier, lengthPerPlate, ref platePrice);
                breakDown.PlateGasket = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.FlowDiverterLaborAdder, priceMultiplier, perPlate, ref platePrice);
                breakDown.PlateBase = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.PlateAdder, priceMultiplier, 1d, ref platePrice);
                breakDown.PlateLabels = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.ClampingPlateAdder, priceMultiplier, perPlate, ref platePrice);
                breakDown.PlateFrame = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.CombAdder, priceMultiplier, lengthPerPlate, ref platePrice);
                breakDown.PlatePackaging = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.PlatePackCoverAdder, priceMultiplier, perPlate, ref platePrice);
                // The wire mesh adder is not divided per plate. Only the wire mesh and price
                // multipliers scale it.
                breakDown.PlateBrackets = GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.WireMeshAdder, wireMeshMultiplier * priceMultiplier, 1d, ref platePrice);
            }
            else
            {
                // Without a breakdown, only the BaseCost entry is summed, unscaled, and the
                // breakDown fields are left untouched.
                GetLanvaroPlateAdderCost<CageCost>(cageCosts, CostTypes.BaseCost, 1d, 1d, ref platePrice);
            }
        }

        if (platePrice == null)
        {
            platePrice = new Pricing();
        }
        return platePrice;
    }

    /// <summary>
    /// When costType is present, adds adder × perPlateConversion × priceMultiplier to platePrice.
    /// It returns adder × priceMultiplier without the per-plate factor. Example: adder 10, perPlate
    /// 1/200, multiplier 1 adds 0.05 to the total and returns 10.
    /// </summary>
    private static Pricing GetLanvaroPlateAdderCost<C>(Dictionary<CostTypes, C> adderCostInfo, CostTypes costType,
        double priceMultiplier, double perPlateConversion, ref Pricing platePrice) where C : CostDetail
    {
        Pricing adderPrice = null;
        if (adderCostInfo.ContainsKey(costType))
        {
            adderPrice = (Pricing)(CostDetail)adderCostInfo[costType];
            if (platePrice == null)
                platePrice = adderPrice * perPlateConversion * priceMultiplier;
            else
                platePrice = platePrice + adderPrice * perPlateConversion * priceMultiplier;
        }

        // A missing entry returns an empty Pricing instead of null, so the breakdown fields set
        // from this method always receive an object.
        if (adderPrice == null)
        {
            adderPrice = new Pricing();
        }
        return adderPrice * priceMultiplier;
    }

    private static double FrameThickness(ModelFrameLink m)
    {
        return m.Frame.statThickness;
    }

    private static bool IsEnabled(bool value)
    {
        return value;
    }

    private static bool IsDuplicateComb(CalculationCase calculationCase)
    {
        return calculationCase.ModelComb.IsDuplicate;
    }

    private static bool IsStainless316L(MetalMatlCode mc)
    {
        return mc.Code == MetalMatlCodes.m316L_SS;
    }

    /// <summary>
    /// Uses exact double equality with 0.6 and also requires the millimetre flag, so 0.6 in another
    /// unit does not match.
    /// </summary>
    private static bool IsSixTenthsMM(PlateThickness pt)
    {
        return pt.thickness == 0.6 && pt.IsMM;
    }

    private static bool IsGasketNotApplicable(GasketMatlCode c)
    {
        return c.Code == GasketMatlCodes.NA;
    }

    private static bool IsGasketNotApplicableAlt(GasketMatlCode c)
    {
        return c.Code == GasketMatlCodes.NA;
    }

    /// <summary>
    /// Compares against text taken from the string table at call time, not against a literal.
    /// </summary>
    private static bool IsDefaultPlateTheta(ModularShellLengthPlateMap m)
    {
        return m.plateTheta == StringTable.GetText2(24548);
    }

    private static int GetPlateCount(ModularShellLengthPlateMap i)
    {
        return i.numOfPlates;
    }

    private static ModularShellLengthPlateMap SelectPlateMap(ModularShellLengthPlateMap max)
    {
        return max;
    }

    /// <summary>
    /// The exact complement of IsDefaultPlateTheta for the same looked-up text.
    /// </summary>
    private static bool IsNonDefaultPlateTheta(ModularShellLengthPlateMap m)
    {
        return m.plateTheta != StringTable.GetText2(24548);
    }

    private static int GetPlateCountAlt(ModularShellLengthPlateMap i)
    {
        return i.numOfPlates;
    }

    private static ModularShellLengthPlateMap SelectPlateMapAlt(ModularShellLengthPlateMap max)
    {
        return max;
    }

    /// <summary>
    /// Each schedule check compares the description with a different string-table entry.
    /// </summary>
    private static bool IsScheduleDescriptionOne(Schedule s)
    {
        return s.description == StringTable.GetText2(89668);
    }

    private static bool IsScheduleDescriptionTwo(Schedule s)
    {
        return s.description == StringTable.GetText2(89677);
    }

    private static bool IsScheduleDescriptionThree(Schedule s)
    {
        return s.description == StringTable.GetText2(89684);
    }

    /// <summary>
    /// Each InOut gets the same size for both its in and out values, so each input size is used at
    /// both ends.
    /// </summary>
    private static ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>> MakeInOutPair(ScheduleNominalSize s1In, ScheduleNominalSize s2In)
    {
        return new ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>>(
            new Common.InOut<ScheduleNominalSize>(s1In, s1In), new Common.InOut<ScheduleNominalSize>(s2In, s2In));
    }

    private static ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>> MakeInOutPairAlt(ScheduleNominalSize s1In, ScheduleNominalSize s2In)
    {
        return new ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>>(
            new Common.InOut<ScheduleNominalSize>(s1In, s1In), new Common.InOut<ScheduleNominalSize>(s2In, s2In));
    }

    /// <summary>
    /// Uses the single size for both members of the pair and for both ends of each.
    /// </summary>
    private static ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>> MakeSingleInOutPair(ScheduleNominalSize s1In)
    {
        return new ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>>(
            new Common.InOut<ScheduleNominalSize>(s1In, s1In), new Common.InOut<ScheduleNominalSize>(s1In, s1In));
    }

    private static double GetPlateThicknessValue(PlateThickness t)
    {
        return t.thickness;
    }

    private static double GetPlateThicknessValueAlt(PlateThickness t)
    {
        return t.thickness;
    }

    private static double GetPlateThicknessValueThird(PlateThickness t)
    {
        return t.thickness;
    }

    private static bool IsHotInletFlow(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.HotInlet;
    }

    private static bool IsHotOutletFlow(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.HotOutlet;
    }

    private static bool IsColdInletFlow(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.ColdInlet;
    }

    private static bool IsColdOutletFlow(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.ColdOutlet;
    }

    /// <summary>
    /// True for side S1 or S4. IsSideTwoOrThree covers the other two sides, so together they cover
    /// S1 to S4.
    /// </summary>
    private static bool IsSideOneOrFour(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S1 || nozzle.Location == Common.NozzleLocation.S4;
    }

    private static Common.NozzleLocation GetNozzleLocation1(Nozzle2 nozzle)
    {
        return nozzle.Location;
    }

    private static bool IsSideTwoOrThree(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S2 || nozzle.Location == Common.NozzleLocation.S3;
    }

    private static Common.NozzleLocation GetNozzleLocation2(Nozzle2 nozzle)
    {
        return nozzle.Location;
    }

    /// <summary>
    /// Delegates entirely to RequiresStaggerCheck on the nozzle's connection code.
    /// </summary>
    private static bool NeedsStaggerCheck(Nozzle2 nozzle)
    {
        return ConnectionCodeExt.RequiresStaggerCheck(nozzle.ConnectionCode);
    }

    private static bool NeedsStaggerCheckAlt(Nozzle2 nozzle)
    {
        return ConnectionCodeExt.RequiresStaggerCheck(nozzle.ConnectionCode);
    }

    private static Pricing GetNozzlePrice(Nozzle2 nozzle)
    {
        return nozzle.Cost;
    }

    private static Mass GetNozzleMass(Nozzle2 nozzle)
    {
        return nozzle.Weight;
    }

    private static bool IsSideOneOrFourAlt(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S1 || nozzle.Location == Common.NozzleLocation.S4;
    }

    private static Common.NozzleLocation GetNozzleLocation3(Nozzle2 nozzle)
    {
        return nozzle.Location;
    }

    private static bool IsSideTwoOrThreeAlt(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S2 || nozzle.Location == Common.NozzleLocation.S3;
    }

    private static Common.NozzleLocation GetNozzleLocation4(Nozzle2 nozzle)
    {
        return nozzle.Location;
    }

    private static bool NeedsStaggerCheckThird(Nozzle2 nozzle)
    {
        return ConnectionCodeExt.RequiresStaggerCheck(nozzle.ConnectionCode);
    }

    private static bool NeedsStaggerCheckFourth(Nozzle2 nozzle)
    {
        return ConnectionCodeExt.RequiresStaggerCheck(nozzle.ConnectionCode);
    }

    private static Mass GetNozzleMassAlt(Nozzle2 nozzle)
    {
        return nozzle.Weight;
    }

    private static Pricing GetNozzlePriceAlt(Nozzle2 nozzle)
    {
        return nozzle.Cost;
    }

    /// <summary>
    /// Forms a key from plate material id and thickness id. MakeMatlThicknessKeyModel builds the
    /// same shape from a ModelPlate, so ratings and model plates produce keys in matching order.
    /// </summary>
    private static TwoValues<int, int> MakeMatlThicknessKey(PlateAssemblyRating pa)
    {
        return new TwoValues<int, int>(pa.plateMatlCodeId, pa.plateThicknessId);
    }

    private static TwoValues<int, int> MakeMatlThicknessKeyModel(ModelPlate mp)
    {
        return new TwoValues<int, int>(mp.matlCodeId, mp.plateThicknessId);
    }

    private static ValuePair<PlateAssemblyRating, ModelPlate> MakePlateAssemblyPair(PlateAssemblyRating pa, ModelPlate mp)
    {
        return new ValuePair<PlateAssemblyRating, ModelPlate>(pa, mp);
    }

    private static int GetPlateCountThird(ModularShellLengthPlateMap i)
    {
        return i.numOfPlates;
    }

    /// <summary>
    /// Returns the pass count as stored, a bit mask, without decoding it.
    /// </summary>
    private static int GetPassBitMask(modularCoreClosing i)
    {
        return i.numOfPassesBitMask;
    }

    private static int GetPassBitMaskAlt(modularCoreClosing i)
    {
        return i.numOfPassesBitMask;
    }

    private static ModularBaffleShroud SelectBaffleShroud(ModularBaffleShroud mbf)
    {
        return mbf;
    }

    private static int GetPortDiameterId(ModularEndCover i)
    {
        return i.platePortDiameterId;
    }

    private static string GetLugPartNo(ModularLug i)
    {
        return i.partNo;
    }

    private static string GetLugPartNoAlt(ModularLug i)
    {
        return i.partNo;
    }

    private static int GetLaborSequence(ModularSPWLaborTime lt)
    {
        return lt.sequence;
    }

    /// <summary>
    /// Pairs sides differently from IsSideOneOrFour: here S3 with S4 and S1 with S2.
    /// </summary>
    private static bool IsSideThreeOrFour(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S3 || nozzle.Location == Common.NozzleLocation.S4;
    }

    private static bool IsSideTwoOrOne(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S2 || nozzle.Location == Common.NozzleLocation.S1;
    }

    private static bool IsSideThreeOrFourAlt(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S3 || nozzle.Location == Common.NozzleLocation.S4;
    }

    private static Common.NozzleLocation GetNozzleLocation5(Nozzle2 nozzle)
    {
        return nozzle.Location;
    }

    private static bool IsSideTwoOrOneAlt(Nozzle2 nozzle)
    {
        return nozzle.Location == Common.NozzleLocation.S2 || nozzle.Location == Common.NozzleLocation.S1;
    }

    private static Common.NozzleLocation GetNozzleLocation6(Nozzle2 nozzle)
    {
        return nozzle.Location;
    }

    private static Mass GetNozzleMassThird(Nozzle2 nozzle)
    {
        return nozzle.Weight;
    }

    private static Pricing GetNozzlePriceThird(Nozzle2 nozzle)
    {
        return nozzle.Cost;
    }

    private static bool IsMatlCodeFive(ModelPlate matl)
    {
        return matl.matlCodeId == 5;
    }

    private static Mass GetNozzleMassFourth(Nozzle2 nozzle)
    {
        return nozzle.Weight;
    }

    /// <summary>
    /// Converts through the Measurements Length type, so the result is in metres whatever unit was
    /// stored.
    /// </summary>
    private static double GetLengthInMeters(Length length)
    {
        return length.Convert(LengthType.Meter);
    }

    private static double GetLengthInMetersAlt(Length length)
    {
        return length.Convert(LengthType.Meter);
    }

    private static bool IsNaMetalCode(MetalMatlCode m)
    {
        return m.Code == MetalMatlCodes.NA;
    }

    private static bool IsNaMetalCodeAlt(MetalMatlCode m)
    {
        return m.Code == MetalMatlCodes.NA;
    }

    /// <summary>
    /// The comparison is strict: exactly 5 returns false.
    /// </summary>
    private static bool IsGreaterThanFive(double value)
    {
        return value > 5d;
    }

    private static bool IsHotInletFlowAlt(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.HotInlet;
    }

    private static bool IsColdInletFlowAlt(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.ColdInlet;
    }

    private static bool IsHotInletFlowThird(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.HotInlet;
    }

    private static bool IsColdInletFlowThird(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.ColdInlet;
    }

    private static bool IsHotInletFlowFourth(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.HotInlet;
    }

    private static bool IsColdInletFlowFourth(Nozzle2 nozzle)
    {
        return nozzle.Flow == Common.NozzleFlow.ColdInlet;
    }

    #region Per-thread input processor

    internal partial class InputProcessor
    {
        /// <summary>
        /// The fields below belong to one InputProcessor instance and its single processing task.
        /// </summary>
        private readonly object syncLock = new object();
        private List<PlateExchangerCalculator> items;
        private IList<PlateExchangerCalculator> itemsView;
        /// <summary>
        /// ConcurrentBag allows adds from several threads without an outside lock.
        /// </summary>
        private ConcurrentBag<ModelOutput> results;
        private CandidateSelector source;
        private Func<PlateExchangerCalculator, ModelOutput> converter;

        // The task that we run on a separate thread to handle the inputs

        private Task processingTask;

        private bool hasStarted;
        private Func<bool> cancelCheck;

        private Action callback;

        private ParallelOptions parallelOptions;

        /// <summary>
        /// Created unsignalled, so a Wait on it blocks until Set is called.
        /// </summary>
        private ManualResetEventSlim completionSignal = new ManualResetEventSlim(false);

        private bool isPaused;

        /// <summary>
        /// Stores the delegates and options and creates the task unstarted ("cold"). Nothing runs
        /// until ProcessItems calls Start.
        /// </summary>
        public InputProcessor(Func<PlateExchangerCalculator, ModelOutput> processRow, CandidateSelector processor,
            Action progress, ParallelOptions parOpts, Func<bool> validateRow)
        {
            results = new ConcurrentBag<ModelOutput>();
            items = new List<PlateExchangerCalculator>();
            converter = processRow;
            source = processor;
            // The task is bound to the options' cancellation token. Because it is
            // AttachedToParent, a parent task that creates this object waits for it to finish.
            processingTask = new Task(RunProcessing, parOpts.CancellationToken, TaskCreationOptions.AttachedToParent);
            callback = progress;
            parallelOptions = parOpts;
            cancelCheck = validateRow;
        }

        public IList<PlateExchangerCalculator> Items
        {
            // When itemsView is unset, a new empty list is returned on each read, and additions to
            // it are not kept.
            get { return itemsView ?? new List<PlateExchangerCalculator>(); }
        }

        public bool IsPaused
        {
            get { return isPaused; }
            set { isPaused = value; }
        }

        // Execute each input using an input processor and collect the resulting outputs.
        // This is a threaded call, so we need to run using Task's

        internal List<ModelOutput> ProcessItems(bool runFlag)
        {
            // When runFlag is false, no work runs and the current candidate list is returned
            // unchanged.
            if (runFlag)
            {
                IsPaused = true;
                // A Task can only be started once, and a second Start throws
                // InvalidOperationException. This guard protects against that.
                if (!hasStarted)
                    processingTask.Start();

                try
                {
                    // Wait blocks the caller until the task ends and rethrows any failure wrapped
                    // in an AggregateException.
                    processingTask.Wait();
                }
                catch (Exception aex)
                {
                    // Cancellation is treated as a normal end. Any other exception is rethrown
                    // with a bare throw, which keeps the original stack trace.
                    if (!IsCancellationException(aex))
                        throw;
                }
            }
            // The outputs come from the selector's CandidateList, not from the results bag.
            return source.CandidateList;
        }
    }

    #endregion InputProcessor
}
