/*
 * Picks the gasket for a plate heat exchanger and fills the nominal pipe size table. For EPDM or
 * NBR gaskets at the WichitaFalls production location, it can swap in the low-profile variant
 * (EPDM_LP or NBR_LP). It does this only when a plate assembly rating with the calculated plate
 * thickness and material offers that variant, and the plate-thickness, plate-count or cost rules
 * say it should be used. Otherwise the requested material is looked up directly. The decision
 * chain runs from UseLGasket to IsLGasketNeeded to IsLGasketCheaper, and all three share the same
 * ordered assembly sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
	/// <summary>
	/// Returns the model gasket for the requested material, or for its low-profile variant when the
	/// WichitaFalls rules choose it; every path ends in the three-argument overload.
	/// </summary>
	static HxData.Model.ModelGasket GetModelGasket(HxData.Model.GasketMatlCode gasketMatlCode, ExchangerSpecification input, HxData.Model.Model model, HxData.Model.ProductionLocation productionLocation, PlateExchangerCalculator hxCalcResult, int noOfPlates)
	{
		// The cost context carries the specification and location that the rating-line filter and
		// base-cost ordering below read.
		var costContext = new CostContext();
		costContext.Context = input;
		costContext.productionLocation = productionLocation;
		var patternGasketMatlCode = gasketMatlCode.Code;
		// Only EPDM and NBR have low-profile variants here; any other material goes straight to
		// the plain lookup at the end.
		if(patternGasketMatlCode == HxData.Model.GasketMatlCodes.EPDM || patternGasketMatlCode == HxData.Model.GasketMatlCodes.NBR)
		{
			// Pairs each assembly rating with its model plate by material and thickness key and
			// keeps pairs below the rating line. It orders them by base cost, then plate
			// thickness, and keeps the rating. The query is deferred, so each later enumeration
			// reruns the join and sort.
			IEnumerable<HxData.Model.PlateAssemblyRating> plateAssys2 = model.PlateAssemblyRatings.Join(model.ModelPlates, MakeMatlThicknessKey, MakeMatlThicknessKeyModel, MakePlateAssemblyPair).Where(costContext.IsBelowRatingLine).OrderBy(costContext.GetBaseCost).ThenBy(a => a.First.PlateThickness.thickness).Select(a => a.First);
			if(productionLocation.Location == HxData.Model.ProductionLocations.WichitaFalls)
			{
				if(UseLGasket(plateAssys2, gasketMatlCode, hxCalcResult, noOfPlates, productionLocation))
				{
					if(gasketMatlCode.Code == HxData.Model.GasketMatlCodes.EPDM)
					{
						// Takes the first assembly in cost order whose plate thickness and
						// material match the calculation and that offers EPDM_LP.
						foreach(var plateAssy in plateAssys2)
						{
							if((HxData.Model.DbObject)hxCalcResult.PlateThickness == (HxData.Model.DbObject)plateAssy.PlateThickness && (HxData.Model.DbObject)hxCalcResult.PlateMatlCode == (HxData.Model.DbObject)plateAssy.PlateMatlCode && (HxData.Model.GasketMatlCodes)plateAssy.GasketMatlCode == HxData.Model.GasketMatlCodes.EPDM_LP)
							{
								gasketMatlCode = plateAssy.GasketMatlCode;
								// Uses the assembly's own gasket material code, not the code
								// passed in, so the lookup finds the low-profile gasket.
								return GetModelGasket(gasketMatlCode, model, productionLocation);
							}
						}
					}
					if(gasketMatlCode.Code == HxData.Model.GasketMatlCodes.NBR)
					{
						foreach(var plateAssy in plateAssys2)
						{
							if((HxData.Model.DbObject)hxCalcResult.PlateThickness == (HxData.Model.DbObject)plateAssy.PlateThickness && (HxData.Model.DbObject)hxCalcResult.PlateMatlCode == (HxData.Model.DbObject)plateAssy.PlateMatlCode && (HxData.Model.GasketMatlCodes)plateAssy.GasketMatlCode == HxData.Model.GasketMatlCodes.NBR_LP)
							{
								gasketMatlCode = plateAssy.GasketMatlCode;
								return GetModelGasket(gasketMatlCode, model, productionLocation);
							}
						}
					}
				}
			}
		}
		// Reached when the material, location or L-gasket rules leave the requested material
		// unchanged.
		return GetModelGasket(gasketMatlCode, model, productionLocation);
	}

	static HxData.Model.ModelGasket GetModelGasket(HxData.Model.GasketMatlCode gasketMatlCodes, HxData.Model.Model model, HxData.Model.ProductionLocation productionLocation)
	{
		var gasketLookup = new GasketLookup();
		gasketLookup.productionLocation = productionLocation;
		gasketLookup.gasketMatlCodes = gasketMatlCodes;
		// First throws InvalidOperationException if no gasket for the model matches the material
		// and location.
		return model.ModelGaskets.Where(gasketLookup.MatchesGasketMaterial).First();
	}

	/// <summary>
	/// Returns true only if some assembly matches the calculated plate thickness and material and
	/// carries the matching low-profile code, and IsLGasketNeeded then agrees. The first such match
	/// decides, so later assemblies are not examined.
	/// </summary>
	static bool UseLGasket(IEnumerable<HxData.Model.PlateAssemblyRating> plateAssys, HxData.Model.GasketMatlCode gasketMatlCode, PlateExchangerCalculator hxCalcResult, int noOfPlates, HxData.Model.ProductionLocation productionLocation)
	{
		foreach(var plateAssy in plateAssys)
		{
			var patternGasketMatlCode = (HxData.Model.GasketMatlCodes)gasketMatlCode;
			if(patternGasketMatlCode == HxData.Model.GasketMatlCodes.EPDM)
			{
				if(hxCalcResult.PlateThickness == plateAssy.PlateThickness)
				{
					if(hxCalcResult.PlateMatlCode == plateAssy.PlateMatlCode)
					{
						if((HxData.Model.GasketMatlCodes)plateAssy.GasketMatlCode == HxData.Model.GasketMatlCodes.EPDM_LP)
						{
							// Passes the whole assembly sequence on, not just the matching one,
							// because the cost check reads gaskets from its first element.
							return IsLGasketNeeded(plateAssys, gasketMatlCode, hxCalcResult, noOfPlates, productionLocation);
						}
					}
				}
			}
			if(patternGasketMatlCode == HxData.Model.GasketMatlCodes.NBR)
			{
				if(hxCalcResult.PlateThickness == plateAssy.PlateThickness)
				{
					if(hxCalcResult.PlateMatlCode == plateAssy.PlateMatlCode)
					{
						if((HxData.Model.GasketMatlCodes)plateAssy.GasketMatlCode == HxData.Model.GasketMatlCodes.NBR_LP)
						{
							return IsLGasketNeeded(plateAssys, gasketMatlCode, hxCalcResult, noOfPlates, productionLocation);
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A 0.4 mm plate always gets the L gasket. A 0.5 mm plate gets it when made of Ti or
	/// Ti_Grade_17, or when there are at least 300 plates. For example, a 0.5 mm plate of another
	/// metal with 250 plates falls through to the cost comparison.
	/// </summary>
	static bool IsLGasketNeeded(IEnumerable<HxData.Model.PlateAssemblyRating> plateAssys, HxData.Model.GasketMatlCode gasketMatlCode, PlateExchangerCalculator hxCalcResult, int noOfPlates, HxData.Model.ProductionLocation productionLocation)
	{
		if(hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.4))
		{
			return true;
		}
		if(hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5))
		{
			if(hxCalcResult.PlateMatlCode.Code == HxData.Model.MetalMatlCodes.Ti || hxCalcResult.PlateMatlCode.Code == HxData.Model.MetalMatlCodes.Ti_Grade_17)
			{
				return true;
			}
			if(noOfPlates >= 300)
			{
				return true;
			}
		}
		return IsLGasketCheaper(plateAssys, gasketMatlCode, hxCalcResult, productionLocation);
	}

	/// <summary>
	/// Compares low-profile and plain gasket costs using the gaskets of the first assembly's model
	/// only, since both branches return inside the first iteration.
	/// </summary>
	static bool IsLGasketCheaper(IEnumerable<HxData.Model.PlateAssemblyRating> plateAssys, HxData.Model.GasketMatlCode gasketMatlCode, PlateExchangerCalculator hxCalcResult, HxData.Model.ProductionLocation productionLocation)
	{
		// If neither gasket is found, both costs stay 9999 and the strict comparison returns
		// false. If only the low-profile gasket is found, it wins whenever its cost is below 9999.
		double cost = 9999d, cost_ = 9999d;
		foreach(var plateAssy in plateAssys)
		{
			var productionLocation1 = productionLocation;
			if((HxData.Model.GasketMatlCodes)gasketMatlCode == HxData.Model.GasketMatlCodes.EPDM)
			{
				foreach(var modelGasket in plateAssy.Model.ModelGaskets)
				{
					if((HxData.Model.GasketMatlCodes)modelGasket.MatlCode == HxData.Model.GasketMatlCodes.EPDM_LP)
					{
						// When several gaskets share a code, the last one in ModelGaskets sets the
						// cost.
						cost = modelGasket.GetEffectiveBaseCost(productionLocation1, default(DateTime?)).cost;
					}
					if((HxData.Model.GasketMatlCodes)modelGasket.MatlCode == HxData.Model.GasketMatlCodes.EPDM)
					{
						cost_ = modelGasket.GetEffectiveBaseCost(productionLocation1, default(DateTime?)).cost;
					}
				}
				return cost < cost_;
			}
			if((HxData.Model.GasketMatlCodes)gasketMatlCode == HxData.Model.GasketMatlCodes.NBR)
			{
				foreach(var modelGasket in plateAssy.Model.ModelGaskets)
				{
					if((HxData.Model.GasketMatlCodes)modelGasket.MatlCode == HxData.Model.GasketMatlCodes.NBR_LP)
					{
						cost = modelGasket.GetEffectiveBaseCost(productionLocation1, default(DateTime?)).cost;
					}
					if((HxData.Model.GasketMatlCodes)modelGasket.MatlCode == HxData.Model.GasketMatlCodes.NBR)
					{
						cost_ = modelGasket.GetEffectiveBaseCost(productionLocation1, default(DateTime?)).cost;
					}
				}
				return cost < cost_;
			}
		}
		// Reached only for an empty sequence or a material that is neither EPDM nor NBR.
		return false;
	}

	/// <summary>
	/// Each row gives a size code and outside diameter, then wall thicknesses for schedules 40, 60,
	/// 80, 100, 120, 140 and 160, in inches judging by magnitude. A 0 means that schedule has no
	/// value for the size. Rows are appended to the shared DesignSize.AllDimensions list, so
	/// calling this twice duplicates them.
	/// </summary>
	private static void PopulateNominalPipeSizes()
	{
		AddPipeSize(42, 1.315, 0.133, 0, 0.179, 0, 0, 0, .25);
		AddPipeSize(44, 1.9, 0.145, 0, 0.2, 0, 0, 0, 0.281);
		AddPipeSize(48, 2.375, 0.154, 0, 0.218, 0, 0, 0, 0.344);
		AddPipeSize(51, 3.5, 0.216, 0, 0.3, 0, 0, 0, 0.438);
		AddPipeSize(39, 4.5, 0.237, 0, 0.337, 0, 0.438, 0, 0.531);
		AddPipeSize(55, 5.563, 0.258, 0, 0.375, 0, 0.5, 0, 0.625);
		AddPipeSize(40, 6.625, 0.28, 0, 0.432, 0, 0.562, 0, 0.719);
		AddPipeSize(41, 8.625, 0.322, 0.406, 0.5, 0.594, 0.719, 0.812, 0.906);
		AddPipeSize(56, 10.75, 0.365, 0.5, 0.594, 0.719, 0.844, 1, 1.125);
		AddPipeSize(43, 12.75, 0.406, 0.5, 0.688, 0.844, 1, 1.125, 1.312);
		AddPipeSize(54, 14, 0.438, 0.594, 0.75, 0.938, 1.094, 1.25, 1.406);
		AddPipeSize(46, 16, 0.5, 0.656, 0.844, 1.031, 1.219, 1.438, 1.594);
		AddPipeSize(47, 18, 0.562, 0.75, 0.938, 1.156, 1.375, 1.562, 1.781);
		AddPipeSize(49, 20, 0.594, 0.812, 1.031, 1.281, 1.5, 1.75, 1.969);
		AddPipeSize(52, 24, 0.688, 0.969, 1.218, 1.531, 1.812, 2.062, 2.344);
	}

	private static void AddPipeSize(double sizeCode, double outsideDiameter, double schedule40, double schedule60, double schedule80, double schedule100, double schedule120, double schedule140, double schedule160)
	{
		// Arguments pass straight through in declaration order, so the constructor must take the
		// same order.
		DesignSize.AllDimensions.Add(new DesignSize(sizeCode, outsideDiameter, schedule40, schedule60, schedule80, schedule100, schedule120, schedule140, schedule160));
	}
}
