using System.Linq;
using HxData.Model;

/// <summary>
/// The state SpiralCostCalculator's superchanger construction filters its lookups with, as
/// AreaCalculator2.7 does inline: the tightening dimension of the rated plate thickness, the
/// output default of the location, the model plate of the plate material, the nozzles at the given
/// locations, flange and gasket base costs at the location, and the spool-piece flange of one
/// nozzle (same size and material, at the location).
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
}
