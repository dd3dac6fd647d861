using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;

/// <summary>
/// The state SpiralCostCalculator's superchanger construction filters its lookups with, as
/// AreaCalculator2.7 does inline: the tightening dimension of the rated plate thickness, the
/// output default of the location, the model plate of the plate material, the nozzles at the given
/// locations, flange and gasket base costs at the location, and the spool-piece flange of one
/// nozzle (same size and material, at the location); for the gasket choice, the plate assembly
/// ratings of the location and standard below the request's rating line, cheapest plate first, and
/// the model gasket of a material at the location (as AreaCalculator2.8's CostContext and
/// GasketLookup); for the sizing combinations, the tightening dimension and supermax model of the
/// candidate, its shell-length maps, and the side-2 inlet sizes every side-1 size pairs with (as
/// AreaCalculator2's ConfigHolder, SupermaxClosure and channel closures); for the Maxchanger, the
/// model plate of the rated plate material (as AreaCalculator2.5).
/// </summary>
public partial class SpiralCostCalculator
{
	private sealed class CalculationState
	{
		public ExchangerRating PlateAssembly;
		public ExchangerModel Source;
		public ProductionLocation productionLocation;
		public SuperchangerDesign Context;
		public Common.NozzleLocation[] NozzleLocations;

		public bool MatchesThickness(TighteningDimension td) { return td.plateThicknessId == PlateAssembly.PlateThickness.plateThicknessId; }

		public bool IsInOutputLocation(ModelOutputDefault mod) { return mod.OutputDefault.HasProductionLocation(productionLocation); }

		public bool MatchesPlateMaterial(ModelPlate plate) { return plate.PlateMatlCode == PlateAssembly.PlateMatlCode; }

		public bool MatchesNozzleLocation(NozzleInfo nozzle) { return NozzleLocations.Contains(nozzle.Location); }

		public CostDetail GetFlangeCost(ModelFlange flange) { return flange.GetEffectiveBaseCost(productionLocation, null); }

		public Pricing2 GetGasketCost(ModelGasket gasket) { return (Pricing2)gasket.GetEffectiveBaseCost(productionLocation, null); }
	}

	private sealed class FlangeRatingFilter
	{
		public CalculationState Context;
		public int Index;

		public bool MatchesFlange(ModelFlange flange)
		{
			NozzleInfo nozzle = Context.Context.Nozzles[Index];
			return flange.HasProductionLocation(Context.productionLocation) && flange.Flange.NominalSize == nozzle.NominalSize && flange.Flange.MatlCode == nozzle.MatlCode;
		}
	}

	private static Func<PlateAssemblyRating, TwoValues<int, int>> ratingKeySelector;

	private static Func<ModelPlate, TwoValues<int, int>> plateKeySelector;

	private static Func<PlateAssemblyRating, ModelPlate, ValuePair<PlateAssemblyRating, ModelPlate>> joinResultSelector;

	private sealed class AssemblyRatingFilter
	{
		public ExchangerModel Configuration;
		public ProductionLocation productionLocation;

		public bool MatchesAssemblyRating(ValuePair<PlateAssemblyRating, ModelPlate> pair)
		{
			return pair.First.HasEngineeringStandard(Configuration.EngineeringStandard) && pair.First.HasProductionLocation(productionLocation) && pair.Second.HasProductionLocation(productionLocation)
				&& pair.First.DataPoint.IsBelowLine(Configuration.wlv, Configuration.wlw, Configuration.wli, Configuration.wlj);
		}

		public CostDetail GetPlateCost(ValuePair<PlateAssemblyRating, ModelPlate> pair) { return pair.Second.GetEffectiveBaseCost(productionLocation, null); }
	}

	private sealed class GasketLookupContext
	{
		public GasketMatlCode gasketMatlCodes;
		public ProductionLocation productionLocation;

		public bool MatchesGasketMaterial(ModelGasket gasket) { return gasket.HasProductionLocation(productionLocation) && (GasketMatlCodes)gasket.MatlCode == gasketMatlCodes.Code; }
	}

	private sealed class SizingState
	{
		public ExchangerModel Configuration;
		public ModelComb modelComb;
		public PlateThickness plateThickness;

		public bool MatchesDimension(TighteningDimension t) { return t.HasProductionLocation(Configuration.ProductionLocation) && t.plateThicknessId == plateThickness.plateThicknessId; }

		public bool MatchesSuperMaxModel(ModularSuperMaxModels model) { return model.modelName.Trim() == modelComb.nominalModel.Trim(); }
	}

	private sealed class ModularModelClosure
	{
		public SizingState Dimensions;
		public IEnumerable<ModularSuperMaxModels> modularSupermaxModel;

		public bool MatchesShellLengthMap(ModularShellLengthPlateMap map)
		{
			return modularSupermaxModel.First().plateDiameterId == map.plateDiameterId && map.plateThicknessId == Dimensions.plateThickness.plateThicknessId;
		}
	}

	private sealed class ChannelNozzleState
	{
		public SizingState off;
		public InOut<List<ScheduleNominalSize>>[] nozzlesToSize;

		public IEnumerable<ScheduleNominalSize> GetInletSizes(ScheduleNominalSize s1In) { return nozzlesToSize[1].Inlet; }
	}

	private sealed class AllWeldedNozzleState
	{
		public SizingState Filter;
		public InOut<List<ScheduleNominalSize>>[] nozzlesToSize;

		public IEnumerable<ScheduleNominalSize> GetInletSizes(ScheduleNominalSize s1In) { return nozzlesToSize[1].Inlet; }
	}

	private sealed class MaxChangerContext
	{
		public ExchangerRating PlateAssembly;
		public ProductionLocation productionLocation;

		public bool MatchesPlateMaterial(ModelPlate plate) { return plate.MetalMatlCode == PlateAssembly.PlateMatlCode; }
	}
}
