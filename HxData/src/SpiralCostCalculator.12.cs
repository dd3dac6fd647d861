/*
 * Prices the shell and the plate pack of a spiral exchanger by looking up cost entries keyed by
 * cost type and summing them into one running Pricing2 total. Each chosen adder is also stored in
 * a CostBreakdown field. GetShellPricingInfo and GetPresskoPlateCostInfo decide which adders apply
 * and in what amounts. They call GetShellAdderCost, GetModelAdderCost and
 * GetPresskoPlateAdderCost, which share the total through a ref parameter that starts as null and
 * becomes the first adder found. The rest of the file holds one-line selector and predicate
 * helpers, plus the field layout of the nested InputProcessor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using HxData.Model;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection> {
	#region Private methods
	/// <summary>
	/// Builds the shell price from optional adders, each chosen by location, breakdown request,
	/// spring loading, pressure-class mapping, eccentricity, extra passes and model number. Every
	/// adder found is added to shellPrice and written to one breakdown field. The order of the
	/// blocks only decides which adder starts the total; the sum is the same in any order.
	/// </summary>
	static Pricing2 GetShellPricingInfo(ProductionLocation productionLocation, ModelComb modelComb, Measurements.Length shellLength, ModelShell shell, PressureClassMapping mapping, Boolean isSpringLoaded, Boolean isRemovableCore, Int32 totalNoOfPlates, Int32 extraPasses, CostBreakdown breakDown, Model model, Boolean isCostBreakdownRequired) {
		Dictionary<CostTypes, ModelShellCost> shellAdderCostInfo;
		CostDetail modelAdderCostInfo;
		Pricing2 shellPrice = null;

		{
			// Shell cost entries keyed by cost type; most adders below are looked up here, while
			// the mapping has its own table further down.
			shellAdderCostInfo = shell.GetEffectiveCostDetails(productionLocation, null, true).ToDictionary<ModelShellCost>();
			// Fetched on every call, but read only by the Vanersborg branch below.
			modelAdderCostInfo = model.GetEffectiveCost(productionLocation, CostTypes.HeliumLeakTestAdder, null, false);
		}

		// Only at this location is the helium leak test adder added to the total, and it goes into
		// ShellVent. GetModelAdderCost reads its fields directly, so the entry must be present
		// here.
		if (productionLocation.Location == ProductionLocations.Vanersborg) {
			breakDown.ShellVent = GetModelAdderCost(modelAdderCostInfo, ref shellPrice);
		}

		// These two adders add to the returned total only when a breakdown is requested, so the
		// total for the same shell differs between the two modes.
		if (isCostBreakdownRequired == true) {
			// The per-millimetre adder is scaled by the shell length in millimetres. For example,
			// 2500 mm adds the adder times 2500 to the total, while ShellLiner keeps the unscaled
			// adder.
			breakDown.ShellLiner = GetShellAdderCost(shellAdderCostInfo, CostTypes.CostPerMMAdder, false, ref shellPrice, shellLength.Convert(Measurements.LengthType.MilliMeter));
			breakDown.ShellCore = GetShellAdderCost(shellAdderCostInfo, CostTypes.FabricationLaborAdder, false, ref shellPrice);
		}

		// Plate-count bands: up to 100 plates uses the 100-plate adder, 101 to 300 the 300-plate
		// adder, and anything larger the 500-plate adder. For example, 250 plates picks
		// SpringLoaded300PlateAdder. Defaults are on, so a missing entry records Pricing2.Zero
		// instead of null.
		if (isSpringLoaded == true) {
			if (totalNoOfPlates <= 100) {
				breakDown.ShellSeal = GetShellAdderCost(shellAdderCostInfo, CostTypes.SpringLoaded100PlateAdder, true, ref shellPrice);
			} else if (totalNoOfPlates <= 300) {
				breakDown.ShellSeal = GetShellAdderCost(shellAdderCostInfo, CostTypes.SpringLoaded300PlateAdder, true, ref shellPrice);
			} else {
				breakDown.ShellSeal = GetShellAdderCost(shellAdderCostInfo, CostTypes.SpringLoaded500PlateAdder, true, ref shellPrice);
			}
		}

		// Without a mapping, no pressure-class adder is added and neither ShellBolt nor
		// ShellGasket is set.
		if (mapping != null) {
			var mappingAdderCostInfo = mapping.GetEffectiveCostDetails(productionLocation, null, true).ToDictionary<PressureClassMappingCost>();

			// A removable core takes the removable-shell adder in place of the mapping's own
			// pressure-class adder; the two are never both added.
			if (isRemovableCore == true) {
				breakDown.ShellBolt = GetShellAdderCost(mappingAdderCostInfo, CostTypes.RemovableShellAdder, true, ref shellPrice);
			} else {
				breakDown.ShellGasket = GetShellAdderCost(mappingAdderCostInfo, mapping.PressureClassAdderCostType, true, ref shellPrice);
			}
		}

		if(shell.IsEccentric == true) {
			breakDown.ShellClamp = GetShellAdderCost(shellAdderCostInfo, CostTypes.EccentricShellAdder, false, ref shellPrice);
		}

		// Always attempted; if the table has no heat treatment entry, ShellNozzle becomes null and
		// the total is unchanged.
		breakDown.ShellNozzle = GetShellAdderCost(shellAdderCostInfo, CostTypes.HeatTreatmentAdder, false, ref shellPrice);

		// The multipass adder is counted once per extra pass. With 2 extra passes the total gains
		// twice the adder, while ShellDrain holds the single adder.
		if (extraPasses > 0) {
			breakDown.ShellDrain = GetShellAdderCost(shellAdderCostInfo, CostTypes.MultipassAdder, false, ref shellPrice, extraPasses);
		}

		// Only model number 42 with a mapping gets a flange adder, banded by plate count (up to
		// 60, 61 to 300, above 300). Only the 16 bar and 25 bar pressure classes match; any other
		// class adds nothing. The entry is read from the shell table, not from the mapping table.
		if ((modelComb.Model.model == 42) && (mapping != null)) {
			if (totalNoOfPlates <= 60) {
				if (mapping.PressureClassAdderCostType == CostTypes.ShellAdder16Bar) { 
					breakDown.ShellFlange = GetShellAdderCost(shellAdderCostInfo, CostTypes.Plate60CountAdder16Bar, false, ref shellPrice);
				} else if (mapping.PressureClassAdderCostType == CostTypes.ShellAdder25Bar) {
					breakDown.ShellFlange = GetShellAdderCost(shellAdderCostInfo, CostTypes.Plate60CountAdder25Bar, false, ref shellPrice);
				}
			} else if (totalNoOfPlates <= 300) {
				if (mapping.PressureClassAdderCostType == CostTypes.ShellAdder16Bar) {
					breakDown.ShellFlange = GetShellAdderCost(shellAdderCostInfo, CostTypes.Plate300CountAdder16Bar, false, ref shellPrice);
				} else if (mapping.PressureClassAdderCostType == CostTypes.ShellAdder25Bar) {
					breakDown.ShellFlange = GetShellAdderCost(shellAdderCostInfo, CostTypes.Plate300CountAdder25Bar, false, ref shellPrice);
				}
			} else {
				if (mapping.PressureClassAdderCostType == CostTypes.ShellAdder16Bar) {
					breakDown.ShellFlange = GetShellAdderCost(shellAdderCostInfo, CostTypes.Plate500CountAdder16Bar, false, ref shellPrice);
				} else if (mapping.PressureClassAdderCostType == CostTypes.ShellAdder25Bar) {
					breakDown.ShellFlange = GetShellAdderCost(shellAdderCostInfo, CostTypes.Plate500CountAdder25Bar, false, ref shellPrice);
				}
			}
		}

		// No adder was found, so an empty Pricing2 is returned and callers never receive null.
		if (shellPrice == null) {
			shellPrice = new Pricing2();
		}

		return shellPrice;
	}

	/// <summary>
	/// Looks up one adder and adds it, times the multiplier, to the running total. If the entry is
	/// missing, useDefaultValues chooses between adding Pricing2.Zero (which still makes the total
	/// non-null) and returning null with the total left as it was. The return value is the unscaled
	/// adder: an adder of 10 with multiplier 3 adds 30 to the total and returns 10.
	/// </summary>
	static Pricing2 GetShellAdderCost<C>(Dictionary<CostTypes, C> adderCostInfo, CostTypes costType, Boolean useDefaultValues, ref Pricing2 shellPrice, Double multiplier = 1.0) where C : CostDetail {
		Pricing2 adder;
		if (adderCostInfo.ContainsKey(costType)) {
			// The cost entry is converted to Pricing2 through its CostDetail base type.
			adder = (Pricing2)(CostDetail)adderCostInfo[costType];
		} else if (useDefaultValues == true) {
			adder = Pricing2.Zero;
		} else {
			return null;
		}

		// A null total means nothing has been added yet, so the first adder starts the total
		// instead of being added to it.
		if (shellPrice == null) {
			shellPrice = adder * multiplier;
		} else {
			shellPrice += adder * multiplier;
		}

		return adder;
	}

	/// <summary>
	/// Builds a Pricing2 from a single cost record's cost and price, both in the record's currency.
	/// It adds the adder, times the multiplier, to the running total and returns the unscaled
	/// adder. There is no missing-entry path, so adderCostInfo must be non-null.
	/// </summary>
	static Pricing2 GetModelAdderCost(CostDetail adderCostInfo, ref Pricing2 shellPrice, Double multiplier = 1.0) {
		Money cost, price;

		cost = new Money(adderCostInfo.Currency, adderCostInfo.cost);

		price = new Money(adderCostInfo.Currency, adderCostInfo.Price);

		Pricing2 adder = new Pricing2(cost, price);

		if (shellPrice == null) {
			shellPrice = adder * multiplier;
		} else {
			shellPrice += adder * multiplier;
		}

		return adder;
	}
	
	/// <summary>
	/// Obtain the add-cost info for a Pressko Plate.
	/// </summary>
	/// <returns>The Pressko Plate add-cost information.</returns>
	/// <param name="productionLocation">Production location.</param>
	/// <param name="modelComb">Model comb.</param>
	/// <param name="shell">Shell.</param>
	/// <param name="shellLength">Shell length.</param>
	/// <param name="plate">Plate.</param>
	/// <param name="totalNoOfPlates">Total no of plates.</param>
	/// <param name="breakDown">Break down.</param>
	/// <param name="isCostBreakdownRequired">If set to <c>true</c> is cost breakdown required.</param>
	static Pricing2 GetPresskoPlateCostInfo(ProductionLocation productionLocation, ModelComb modelComb, ModelShell shell, Measurements.Length shellLength, ModelPlate plate, Int32 totalNoOfPlates, CostBreakdown breakDown, Boolean isCostBreakdownRequired) {
		// Both multipliers default to 1. Only the wire mesh multiplier changes, for nominal models
		// starting with "PHAT".
		Double priceMultiplier = 1;
		Double wireMeshPriceMultiplier = 1;
		Pricing2 platePrice = null;

		if (modelComb.nominalModel.StartsWith("PHAT") == true) {
			priceMultiplier = 1;
			wireMeshPriceMultiplier = 3;
		}

		// The cage is chosen by model, location, shell material, plate metal material and plate
		// thickness. If no cage is found, no adder is added and an empty price is returned.
		var cage = CageLookup.GetCage(modelComb.Model, productionLocation, shell.MatlCode, plate.MetalMatlCode, plate.PlateThickness);

		if (cage != null) {
			Dictionary<CostTypes, CageCost> platePriceAdders = cage.GetEffectiveCostDetails(productionLocation, null, true).ToDictionary<CageCost>();

			if (isCostBreakdownRequired == true) {

				// Length-based adders are spread per plate as shell length in millimetres divided
				// by plate count. For example, 1200 mm and 400 plates gives 3 per plate.
				// totalNoOfPlates is the divisor in every such share.
				breakDown.PlateBracket = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.TierodAdder,             priceMultiplier, shellLength.Convert(Measurements.LengthType.MilliMeter) / totalNoOfPlates, ref platePrice);
				// Fixed items such as labour use 1 / totalNoOfPlates, which spreads one item
				// across all plates.
				breakDown.PlateScrews = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.TieRodsLaborAdder,    priceMultiplier, 1.0 / totalNoOfPlates, ref platePrice);
				breakDown.PlateClamp = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.FlowDiverterAdder,      priceMultiplier, shellLength.Convert(Measurements.LengthType.MilliMeter) / totalNoOfPlates, ref platePrice);
				breakDown.PlateSeal = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.FlowDiverterLaborAdder, priceMultiplier, 1.0 / totalNoOfPlates, ref platePrice);
				// The plate adder uses a conversion of 1.0, so it counts in full for each plate.
				breakDown.PlateGasket = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.PlateAdder,              priceMultiplier, 1.0, ref platePrice);
				breakDown.PlateGrommet = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.ClampingPlateAdder,     priceMultiplier, 1.0 / totalNoOfPlates, ref platePrice);
				breakDown.PlateSpacer = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.CombAdder,               priceMultiplier, shellLength.Convert(Measurements.LengthType.MilliMeter) / totalNoOfPlates, ref platePrice);
				breakDown.PlateCover = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.PlatePackCoverAdder,   priceMultiplier, 1.0 / totalNoOfPlates, ref platePrice);
				// The wire mesh adder is the only one that uses wireMeshPriceMultiplier, which is
				// 3 for PHAT models, so its share is tripled.
				breakDown.PlatePanel = GetPresskoPlateAdderCost(platePriceAdders, CostTypes.WireMeshAdder,          wireMeshPriceMultiplier * priceMultiplier, 1.0, ref platePrice);
			} else {
				// Without a breakdown, only the BaseCost entry is summed, with no scaling. The
				// return value is discarded and the breakdown is left untouched.
				GetPresskoPlateAdderCost(platePriceAdders, CostTypes.BaseCost, 1.0, 1.0, ref platePrice);
			}
		}

		// If no cage or no matching entry was found, this gives an empty price instead of null.
		if (platePrice == null) {
			platePrice = new Pricing2();
		}

		return platePrice;
	}

	/// <summary>
	/// Gets the presesko plate adder cost.
	/// </summary>
	/// <returns>The presesko plate adder cost.</returns>
	/// <param name="adderCostInfo">Adder cost info.</param>
	/// <param name="costType">Cost type.</param>
	/// <param name="priceMultiplier">Price multiplier.</param>
	/// <param name="perPlateConversion">Per plate conversion.</param>
	/// <param name="platePrice">Accumulated plate price.</param>
	static Pricing2 GetPresskoPlateAdderCost<C>(Dictionary<CostTypes, C> adderCostInfo, CostTypes costType, Double priceMultiplier, Double perPlateConversion, ref Pricing2 platePrice) where C : CostDetail {
		// Adds adder × perPlateConversion × priceMultiplier to the running total when the entry
		// exists. The return value is the adder times priceMultiplier only, without the per-plate
		// conversion. For example, an adder of 20 with conversion 0.5 and multiplier 3 adds 30 to
		// the total and returns 60. A missing entry returns an empty Pricing2 times the
		// multiplier, so breakdown fields set here are never null, unlike those set by
		// GetShellAdderCost.
		Pricing2 adder = null;
		if (adderCostInfo.ContainsKey(costType) == true) {
			adder = (Pricing2)(CostDetail)adderCostInfo[costType];

			if (platePrice != null) {
				platePrice += adder * perPlateConversion * priceMultiplier;
			} else {
				platePrice = adder * perPlateConversion * priceMultiplier;
			}
		}

		return (adder != null ? adder : new Pricing2()) * priceMultiplier;
	}

	/// <summary>
	/// The helpers from here on are one-line projections and predicates over model records, each
	/// reading a single field or comparing it with a constant.
	/// </summary>
	private static Double GetFrameThickness(ModelFrameLink m) {
		return m.Frame.statThickness;
	}

	private static Boolean PassThroughFlag(Boolean a) {
		return a;
	}

	private static Boolean IsDuplicateModelComb(InputModelMapper a) {
		return a.ModelComb.IsDuplicate;
	}

	private static Boolean IsMetal316L(MetalMatlCode mc) {
		return mc.Code == MetalMatlCodes.m316L_SS;
	}

	private static Boolean IsSixTenthsMillimeterPlate(PlateThickness pt) {
		// True only when the value is 0.6 and the thickness is expressed in millimetres; a value
		// of 0.6 in any other unit is false.
		return pt.thickness == 0.6 && pt.IsMM;
	}

	/// <summary>
	/// Applies the same test as IsGasketNotApplicable below: the gasket material code equals the NA
	/// code.
	/// </summary>
	private static Boolean HasNoGasketMaterial(GasketMatlCode c) {
		return c.Code == GasketMatlCodes.NA;
	}

	private static Boolean IsGasketNotApplicable(GasketMatlCode c) {
		return c.Code == GasketMatlCodes.NA;
	}

	private static Boolean IsDefaultTheta(ModularShellLengthPlateMap m) {
		// Compares the plate theta with a string-table entry; IsNonDefaultTheta below is its exact
		// negation.
		return m.plateTheta == StringTable.GetString(24921);
	}

	private static Int32 GetPlateCount(ModularShellLengthPlateMap i) {
		return i.numOfPlates;
	}

	/// <summary>
	/// Returns its argument unchanged, as does SelectMaxLengthPlateMap.
	/// </summary>
	private static ModularShellLengthPlateMap SelectLengthPlateMap(ModularShellLengthPlateMap max) {
		return max;
	}

	private static Boolean IsNonDefaultTheta(ModularShellLengthPlateMap m) {
		return m.plateTheta != StringTable.GetString(24921);
	}

	private static Int32 GetNumOfPlatesFromMap(ModularShellLengthPlateMap i) {
		return i.numOfPlates;
	}

	private static ModularShellLengthPlateMap SelectMaxLengthPlateMap(ModularShellLengthPlateMap max) {
		return max;
	}

	/// <summary>
	/// These three predicates each compare a schedule description with a different string-table
	/// entry.
	/// </summary>
	private static Boolean IsScheduleDescriptionA(Schedule s) {
		return s.description == StringTable.GetString(91108);
	}

	private static Boolean IsScheduleDescriptionB(Schedule s) {
		return s.description == StringTable.GetString(91117);
	}

	private static Boolean IsScheduleDescriptionC(Schedule s) {
		return s.description == StringTable.GetString(91124);
	}

	/// <summary>
	/// Each InOut is built with the same size for both its in and out values, one InOut per input
	/// size; CreateNominalSizePairFromTwo builds the identical result.
	/// </summary>
	private static ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>> CreateNominalSizePairBoth(ScheduleNominalSize s1In, ScheduleNominalSize s2In) {
		return new ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>>(new Common.InOut<ScheduleNominalSize>(s1In, s1In), new Common.InOut<ScheduleNominalSize>(s2In, s2In));
	}

	private static ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>> CreateNominalSizePairFromTwo(ScheduleNominalSize s1In, ScheduleNominalSize s2In) {
		return new ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>>(new Common.InOut<ScheduleNominalSize>(s1In, s1In), new Common.InOut<ScheduleNominalSize>(s2In, s2In));
	}

	/// <summary>
	/// Uses the single size on both sides of the pair, so both InOut values carry s1In.
	/// </summary>
	private static ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>> CreateNominalSizePairSingle(ScheduleNominalSize s1In) {
		return new ValuePair<Common.InOut<ScheduleNominalSize>, Common.InOut<ScheduleNominalSize>>(new Common.InOut<ScheduleNominalSize>(s1In, s1In), new Common.InOut<ScheduleNominalSize>(s1In, s1In));
	}

	private static Double GetPlateThicknessValueA(PlateThickness t) {
		return t.thickness;
	}

	private static Double GetPlateThicknessValueB(PlateThickness t) {
		return t.thickness;
	}

	private static Double GetPlateThicknessValueC(PlateThickness t) {
		return t.thickness;
	}

	private static Boolean IsHotInletNozzle(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.HotInlet;
	}

	private static Boolean IsHotOutletNozzle(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.HotOutlet;
	}

	private static Boolean IsColdInletNozzle(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.ColdInlet;
	}

	private static Boolean IsColdOutletNozzle(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.ColdOutlet;
	}

	/// <summary>
	/// Splits the four S locations into the S1/S4 group and the S2/S3 group; the B variants further
	/// down repeat these tests.
	/// </summary>
	private static Boolean IsS1OrS4Location(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S1 || a.Location == Common.NozzleLocation.S4;
	}

	private static Common.NozzleLocation GetNozzleLocationA(NozzleInfo a) {
		return a.Location;
	}

	private static Boolean IsS2OrS3Location(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S2 || a.Location == Common.NozzleLocation.S3;
	}

	private static Common.NozzleLocation GetNozzleLocationB(NozzleInfo a) {
		return a.Location;
	}

	private static Boolean RequiresStaggerCheckA(NozzleInfo a) {
		return a.ConnectionCode.RequiresStaggerCheck();
	}

	private static Boolean RequiresStaggerCheckB(NozzleInfo a) {
		return a.ConnectionCode.RequiresStaggerCheck();
	}

	private static Pricing2 GetNozzleCostA(NozzleInfo a) {
		return a.Price;
	}

	private static Measurements.Mass GetNozzleMassA(NozzleInfo a) {
		return a.Weight;
	}

	private static Boolean IsS1OrS4LocationB(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S1 || a.Location == Common.NozzleLocation.S4;
	}

	private static Common.NozzleLocation GetNozzleLocationC(NozzleInfo a) {
		return a.Location;
	}

	private static Boolean IsS2OrS3LocationB(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S2 || a.Location == Common.NozzleLocation.S3;
	}

	private static Common.NozzleLocation GetNozzleLocationD(NozzleInfo a) {
		return a.Location;
	}

	private static Boolean RequiresStaggerCheckC(NozzleInfo a) {
		return a.ConnectionCode.RequiresStaggerCheck();
	}

	private static Boolean RequiresStaggerCheckD(NozzleInfo a) {
		return a.ConnectionCode.RequiresStaggerCheck();
	}

	private static Measurements.Mass GetNozzleMassB(NozzleInfo a) {
		return a.Weight;
	}

	private static Pricing2 GetNozzleCostB(NozzleInfo a) {
		return a.Price;
	}

	/// <summary>
	/// Builds a key of material id and thickness id from a rating; CreatePlateMaterialThicknessKeyB
	/// builds the same key shape from a model plate, so the two can be compared for equality.
	/// </summary>
	private static TwoValues<Int32, Int32> CreatePlateMaterialThicknessKeyA(PlateAssemblyRating pa) {
		return new TwoValues<Int32, Int32>(pa.plateMatlCodeId, pa.plateThicknessId);
	}

	private static TwoValues<Int32, Int32> CreatePlateMaterialThicknessKeyB(ModelPlate mp) {
		return new TwoValues<Int32, Int32>(mp.matlCodeId, mp.plateThicknessId);
	}

	private static ValuePair<PlateAssemblyRating, ModelPlate> CreatePlateAssemblyPair(PlateAssemblyRating pa, ModelPlate mp) {
		return new ValuePair<PlateAssemblyRating, ModelPlate>(pa, mp);
	}

	private static Int32 GetPlateCountC(ModularShellLengthPlateMap i) {
		return i.numOfPlates;
	}

	/// <summary>
	/// Both variants return the bitmask field as stored, without decoding it.
	/// </summary>
	private static Int32 GetPassesBitMaskA(modularCoreClosing i) {
		return i.numOfPassesBitMask;
	}

	private static Int32 GetPassesBitMaskB(modularCoreClosing i) {
		return i.numOfPassesBitMask;
	}

	private static ModularBaffleShroud SelectBaffleShroud(ModularBaffleShroud mbf) {
		return mbf;
	}

	private static Int32 GetPlatePortDiameterId(ModularEndCover i) {
		return i.platePortDiameterId;
	}

	private static String GetLugPartNoA(ModularLug i) {
		return i.partNo;
	}

	private static String GetLugPartNoB(ModularLug i) {
		return i.partNo;
	}

	/// <summary>
	/// True for any of S1 to S4; IsNozzleInMiddleGroup applies the same test to M1 to M4.
	/// </summary>
	private static Boolean IsNozzleInSouthGroup(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S1 || a.Location == Common.NozzleLocation.S2 || a.Location == Common.NozzleLocation.S3 || a.Location == Common.NozzleLocation.S4;
	}

	private static Boolean IsNozzleInMiddleGroup(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.M1 || a.Location == Common.NozzleLocation.M2 || a.Location == Common.NozzleLocation.M3 || a.Location == Common.NozzleLocation.M4;
	}

	private static NozzleRating GetFlangeNozzleRatingA(ModelFlange n) {
		return n.Flange.NozzleRating;
	}

	private static NozzleRating GetFlangeNozzleRatingB(ModelFlange n) {
		return n.Flange.NozzleRating;
	}

	private static Int32 GetLaborSequence(ModularSPWLaborTime lt) {
		return lt.sequence;
	}

	private static String GetLaborDescriptionA(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionB(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionC(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionD(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionE(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionF(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionG(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static String GetLaborDescriptionH(ModularSPWLaborTime lt) {
		return lt.description;
	}

	private static Int32 GetOperationNo(MapicsOSPCost lt) {
		return lt.operationNo;
	}

	private static Double GetWeightValue(ModularWeight w) {
		return w.weight;
	}

	/// <summary>
	/// Compares the currency description with a string-table entry.
	/// </summary>
	private static Boolean IsCurrencyDescriptionX(Currency c) {
		return c.description == StringTable.GetString(91133);
	}

	private static Boolean IsS3OrS4Location(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S3 || a.Location == Common.NozzleLocation.S4;
	}

	/// <summary>
	/// Matches S1 or S2, the complement within the S group of IsS3OrS4Location.
	/// </summary>
	private static Boolean IsS1OrS2Location(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S2 || a.Location == Common.NozzleLocation.S1;
	}

	private static Boolean IsS3OrS4LocationB(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S3 || a.Location == Common.NozzleLocation.S4;
	}

	private static Common.NozzleLocation GetNozzleLocationE(NozzleInfo a) {
		return a.Location;
	}

	private static Boolean IsS1OrS2LocationB(NozzleInfo a) {
		return a.Location == Common.NozzleLocation.S2 || a.Location == Common.NozzleLocation.S1;
	}

	private static Common.NozzleLocation GetNozzleLocationF(NozzleInfo a) {
		return a.Location;
	}

	private static Measurements.Mass GetNozzleMassC(NozzleInfo a) {
		return a.Weight;
	}

	private static Pricing2 GetNozzleCostC(NozzleInfo a) {
		return a.Price;
	}

	/// <summary>
	/// Compares against the literal material id 5.
	/// </summary>
	private static Boolean IsMatlCodeFive(ModelPlate matl) {
		return matl.matlCodeId == 5;
	}

	private static Measurements.Mass GetNozzleMassD(NozzleInfo a) {
		return a.Weight;
	}

	/// <summary>
	/// Both variants convert a length to metres with the measurement type's own conversion.
	/// </summary>
	private static Double ConvertLengthToMeters(Measurements.Length a) {
		return a.Convert(Measurements.LengthType.Meter);
	}

	private static Double ConvertLengthToMetersB(Measurements.Length a) {
		return a.Convert(Measurements.LengthType.Meter);
	}

	private static Boolean IsNoMetalMatl(MetalMatlCode m) {
		return m.Code == MetalMatlCodes.NA;
	}

	private static Boolean IsNoMetalMatlB(MetalMatlCode m) {
		return m.Code == MetalMatlCodes.NA;
	}

	/// <summary>
	/// Strict comparison, so exactly 5.0 returns false.
	/// </summary>
	private static Boolean IsGreaterThanFive(Double a) {
		return a > 5.0;
	}

	private static Boolean IsHotInletNozzleB(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.HotInlet;
	}

	private static Boolean IsColdInletNozzleB(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.ColdInlet;
	}

	private static Boolean IsHotInletNozzleC(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.HotInlet;
	}

	private static Boolean IsColdInletNozzleC(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.ColdInlet;
	}

	private static Boolean IsHotInletNozzleD(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.HotInlet;
	}

	private static Boolean IsColdInletNozzleD(NozzleInfo a) {
		return a.Flow == Common.NozzleFlow.ColdInlet;
	}
	#endregion

	#region Private classes
	internal partial class InputProcessor {
		/// <summary>
		/// The ratings to be processed; readonlyItems is kept beside the list as a separate IList
		/// reference.
		/// </summary>
		private List<ExchangerRating> items;
		private IList<ExchangerRating> readonlyItems;
		/// <summary>
		/// Collects ModelOutput results; ConcurrentBag allows adds from several threads at once and
		/// does not keep insertion order.
		/// </summary>
		private ConcurrentBag<ModelOutput> outputBag;
		private CandidateSelector context;
		/// <summary>
		/// Maps one ExchangerRating to its ModelOutput.
		/// </summary>
		private Func<ExchangerRating, ModelOutput> transform;
		private Task runningTask;
		private Boolean isRunning;
		/// <summary>
		/// Condition and completion callback held alongside the running task and its flags.
		/// </summary>
		private Func<Boolean> continueCondition;
		private Action onComplete;
		/// <summary>
		/// Options passed to the Parallel class for the parallel work.
		/// </summary>
		private ParallelOptions parallelOptions;
		private Boolean isCancelled;
	}
	#endregion
}
