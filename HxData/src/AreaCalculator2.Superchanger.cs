/*
 * Turns a finished plate-exchanger calculation into a priced construction. Plate, gasket and
 * L-frame counts come from the plate layout. A frame assembly is chosen and takes its material and
 * surface codes from the model's output defaults. Nozzles are attached and marked for pipes and
 * staggered extension. The result then gets dry and flooded weight, A dimensions, and plate pack,
 * nozzle, frame and shroud prices. The chosen frame is kept in the shared selectedFrame field, and
 * two static accessors at the end return shared fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HxData.Model;
using HxData;
using Common;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3> {

	/// <summary>
	/// Builds and returns a SuperchangerDesign as a CalcState. The per-side arrays and loops assume
	/// exactly two sides, indexes 0 and 1. It throws MissingLFrameException when L-frames are
	/// counted but the model has none for the plate material.
	/// </summary>
	private static CalcState GetSuperChangerConstruction(PlateExchangerCalculator hxCalcResult, GasketMatlCode[] gasketMatlCodes, ExchangerCase engineAnswer, ExchangerSpecification input,
		Model model, ProductionLocation productionLocation, ModelControl modelControl,
		int[][] noOfPasses, int[][] noOfChannels, int[] totalNoOfChannels, string[][] channelNames,
		bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations) {
		var hxConstruction = new SuperchangerDesign {
			ModelComb = hxCalcResult.ModelComb
		};
		var sideConstruction = new CostBreakdown2();
		hxConstruction.CostBreakdown = sideConstruction;

		// First() throws InvalidOperationException if no tightening dimension has
		// IsUsedForSuperChanger == 1. This record's per-plate A dimension range and loose
		// dimension drive the Dimensions region.
		TighteningDimension td = model.TighteningDimensions.Where(w => w.IsUsedForSuperChanger == 1).First();

		var platesOut = NozzleLayout.SetPlateOutput(hxCalcResult.ModelComb,
			input.HotSideIndex, noOfPasses, noOfChannels, channelNames, modelControl.SubstituteThetaCode, hasDoubleInlet, hasDoubleOutlet, nozzleLocations,                
			productionLocation);
		// Plates are RtlPlates plus OtherPlates, gaskets are RtaPlates plus NonRtaPlates, and the
		// starting L-frame count is YgiPlates.
		hxConstruction.NoOfPlates = platesOut.RtlPlates + platesOut.OtherPlates;
		hxConstruction.NoOfGaskets = platesOut.RtaPlates + platesOut.NonRtaPlates;
		hxConstruction.NoOfLFrames = platesOut.YgiPlates;
		
		// The combination is matched by its enum name as text. For these two above-channel
		// layouts, the first pass count of side 0 is added to the L-frames. For example, 3
		// YgiPlates and noOfPasses[0][0] = 2 give 5 L-frames.
		if (string.Equals(input.ChnlCombination.ToString(), "TWOPLATEABOVECHANNEL") || string.Equals(input.ChnlCombination.ToString(), "ONEPLATEABOVECHANNEL")) {
			hxConstruction.NoOfLFrames += noOfPasses[0][0];
		}

		// With one model default it is used as is. With several, the one whose OutputDefault has
		// isDefaultForAllModels == 1 wins, else the first. The result is null only when the model
		// has no defaults at all.
		ModelOutputDefault modelOutputDefault =
			model.ModelOutputDefaults.FirstOrDefault();
		if (model.ModelOutputDefaults.Count() > 1) {
			modelOutputDefault = model.ModelOutputDefaults.Where(w => w.OutputDefault.isDefaultForAllModels == 1).FirstOrDefault();
			if (modelOutputDefault == null) {
				modelOutputDefault = model.ModelOutputDefaults.FirstOrDefault();
			}
		}

		var outputDefaults = new OutputDefault();
		// Only when the model has no default, the DefaultForAllModels list of a fresh
		// OutputDefault is scanned, and the last entry flagged 1 is kept. If none is flagged, the
		// fresh object's own codes fill the frame.
		if (modelOutputDefault == null) {
			foreach (var o in outputDefaults.DefaultForAllModels) {
				if (o.isDefaultForAllModels == 1) {
					outputDefaults = o;
				}
			}
		}

		// The frame is sized for the plate count computed above, so that count must be set before
		// this call.
		FrameAssy frame = FrameAssyFactory.GetFrameAssy(model, td, productionLocation, input.EngineeringStandard, input.FrameMatlCode,
			hxConstruction.NoOfPlates, input.PlateExpansion, input.MaxSidePressure, input.MaxSideTemperature, input.OverridePressure, input.OverrideTemperature, input.OverrideMaxPlates, input.PressureClassCode, input.SupportTypeCode, input);

		selectedFrame = frame;

		// Both branches build the same FrameAssembly and differ only in where the surface, colour
		// and material codes come from. When OverrideMaxPlates is set, bolt and guide bar lengths
		// are left as empty Length values.
		if (modelOutputDefault == null) {
			hxConstruction.Frame = new FrameAssembly {
				BDimension = frame.BDim,
				CDimension = frame.CDim,
				BoltDiameterCode = frame.Frame.BoltDiameterCode,
				LongBoltLength = input.OverrideMaxPlates ? new Length() : frame.LongBoltLength,
				LowerGuideBarLength = input.OverrideMaxPlates ? new Length() : frame.LowerGuidebarLength,
				MetalMatlCode = frame.Frame.MetalMatlCode,
				FrameSurfaceTypeCode = outputDefaults.FrameSurfaceTypeCode,
				FrameSurfaceColorCode = outputDefaults.FrameSurfaceColorCode,
				FrameSupportMatlCode = outputDefaults.FrameSupportMatlCode,
				FrameSupportSurfaceTypeCode = outputDefaults.FrameSupportSurfaceTypeCode,
				FrameSupportSurfaceColorCode = outputDefaults.FrameSupportSurfaceColorCode,
				RollerAssyMatlCode = outputDefaults.RollerAssyMatlCode,
				FootPadMatlCode = outputDefaults.FootPadMatlCode,
				FootPadSurfaceTypeCode = outputDefaults.FootPadSurfaceTypeCode,
				FootPadSurfaceColorCode = outputDefaults.FootPadSurfaceColorCode,
				UpperGuideBarMatlCode = outputDefaults.UpperGuideBarMatlCode,
				UpperGuideBarSurfaceTypeCode = outputDefaults.UpperGuideBarSurfaceTypeCode,
				UpperGuideBarSurfaceColorCode = outputDefaults.UpperGuideBarSurfaceColorCode,
				LowerGuideBarMatlCode = outputDefaults.LowerGuideBarMatlCode,
				LowerGuideBarSurfaceTypeCode = outputDefaults.LowerGuideBarSurfaceTypeCode,
				LowerGuideBarSurfaceColorCode = outputDefaults.LowerGuideBarSurfaceColorCode,
				BoltMatlCode = outputDefaults.BoltMatlCode,
				BoltAssySurfaceTypeCode = outputDefaults.BoltSurfaceTypeCode,
				MoveFrameHeight = frame.Frame.MoveFrameHeight,
				PressureClassCode = frame.Frame.PressureClassCode,
				ShortBoltLength = input.OverrideMaxPlates ? new Length() : frame.ShortBoltLength,
				LongBoltQty = frame.Frame.longBoltQty,
				ShortBoltQty = frame.Frame.shortBoltQty,
				StatFrameHeight = frame.Frame.StatFrameHeight,
				StatFrameThickness = frame.Frame.StatFrameThickness,
				SupportTypeCode = frame.SupportTypeCode,
				UpperGuideBarLength = input.OverrideMaxPlates ? new Length() : frame.UpperGuidebarLength,
				Width = frame.Frame.Width,
			};
		} else {
			hxConstruction.Frame = new FrameAssembly {
				BDimension = frame.BDim,
				CDimension = frame.CDim,
				BoltDiameterCode = frame.Frame.BoltDiameterCode,
				LongBoltLength = input.OverrideMaxPlates ? new Length() : frame.LongBoltLength,
				LowerGuideBarLength = input.OverrideMaxPlates ? new Length() : frame.LowerGuidebarLength,
				MetalMatlCode = frame.Frame.MetalMatlCode,
				FrameSurfaceTypeCode = modelOutputDefault.OutputDefault.FrameSurfaceTypeCode,
				FrameSurfaceColorCode = modelOutputDefault.OutputDefault.FrameSurfaceColorCode,
				FrameSupportMatlCode = modelOutputDefault.OutputDefault.FrameSupportMatlCode,
				FrameSupportSurfaceTypeCode = modelOutputDefault.OutputDefault.FrameSupportSurfaceTypeCode,
				FrameSupportSurfaceColorCode = modelOutputDefault.OutputDefault.FrameSupportSurfaceColorCode,
				RollerAssyMatlCode = modelOutputDefault.OutputDefault.RollerAssyMatlCode,
				FootPadMatlCode = modelOutputDefault.OutputDefault.FootPadMatlCode,
				FootPadSurfaceTypeCode = modelOutputDefault.OutputDefault.FootPadSurfaceTypeCode,
				FootPadSurfaceColorCode = modelOutputDefault.OutputDefault.FootPadSurfaceColorCode,
				UpperGuideBarMatlCode = modelOutputDefault.OutputDefault.UpperGuideBarMatlCode,
				UpperGuideBarSurfaceTypeCode = modelOutputDefault.OutputDefault.UpperGuideBarSurfaceTypeCode,
				UpperGuideBarSurfaceColorCode = modelOutputDefault.OutputDefault.UpperGuideBarSurfaceColorCode,
				LowerGuideBarMatlCode = modelOutputDefault.OutputDefault.LowerGuideBarMatlCode,
				LowerGuideBarSurfaceTypeCode = modelOutputDefault.OutputDefault.LowerGuideBarSurfaceTypeCode,
				LowerGuideBarSurfaceColorCode = modelOutputDefault.OutputDefault.LowerGuideBarSurfaceColorCode,
				BoltMatlCode = modelOutputDefault.OutputDefault.BoltMatlCode,
				BoltAssySurfaceTypeCode = modelOutputDefault.OutputDefault.BoltSurfaceTypeCode,
				MoveFrameHeight = frame.Frame.MoveFrameHeight,
				PressureClassCode = frame.Frame.PressureClassCode,
				ShortBoltLength = input.OverrideMaxPlates ? new Length() : frame.ShortBoltLength,
				LongBoltQty = frame.Frame.longBoltQty,
				ShortBoltQty = frame.Frame.shortBoltQty,
				StatFrameHeight = frame.Frame.StatFrameHeight,
				StatFrameThickness = frame.Frame.StatFrameThickness,
				SupportTypeCode = frame.SupportTypeCode,
				UpperGuideBarLength = input.OverrideMaxPlates ? new Length() : frame.UpperGuidebarLength,
				Width = frame.Frame.Width,
			};
		}

		// The flag text is only set when the frame carries a flag id, and it reports that flag's
		// own code and message.
		if (frame.frameAssyFlagId != null) {
			hxConstruction.Frame.FrameAssyFlag = string.Format("MAX PLATE DIMENSION EXCEEDED LIMITS OF CURRENT EXTRUDED FRAME ASSY MODEL-  Used {0}: {1}",
			frame.FrameAssyFlag.flag, frame.FrameAssyFlag.message);
		}

		ModelGasket[] gaskets = new ModelGasket[2];

		// Each side gets one gasket, built for its material code and the plate count, and its code
		// is copied into the design's two-entry Gasket array.
		for (int i = 0; i < 2; i++) {
			gaskets[i] = GetModelGasket(gasketMatlCodes[i], input, model, productionLocation,
				hxCalcResult, hxConstruction.NoOfPlates);
			hxConstruction.Gasket[i] = gaskets[i].MatlCode;
		}
		hxConstruction.PlateMatl = hxCalcResult.PlateMatlCode;
		hxConstruction.PlateThickness = hxCalcResult.PlateThickness;
		// First() throws if the model has no plate in the calculated material. The plate found
		// here supplies the per-plate weight and base cost used later.
		ModelPlate modelPlate = model.ModelPlates.Where(w => w.PlateMatlCode == hxCalcResult.PlateMatlCode).First();

		hxConstruction.LFrame = LFrameFactory.GetLFrame(productionLocation, model, hxCalcResult.PlateMatlCode);
		// A missing L-frame only matters when L-frames are actually needed.
		if (hxConstruction.LFrame == null) {
			if (hxConstruction.NoOfLFrames > 0) {
				throw new MissingLFrameException();
			}
		}

		hxConstruction.NozzleList.AddRange(GetNozzles(hxCalcResult, engineAnswer,
			input, model, productionLocation, modelControl, nozzleLocations, channelNames));

		// Nozzles on sides 1 or 4 and on sides 2 or 3 are grouped and ordered by location so the
		// stagger checks below can compare each pair.
		var topNozzles = hxConstruction.NozzleList.Where(IsSideOneOrFourAlt).OrderBy(GetNozzleLocation3).ToList();
		var sideNozzles = hxConstruction.NozzleList.Where(IsSideTwoOrThreeAlt).OrderBy(GetNozzleLocation4).ToList();
		var pipeLocations = new NozzleLocation[] { NozzleLocation.M1, NozzleLocation.M2, NozzleLocation.M3, NozzleLocation.M4 };

		// Any nozzle at M1 to M4 makes hasTop true, which selects the move-frame thickness with
		// holes.
		var hasTop = hxConstruction.NozzleList.Any(a => pipeLocations.Contains(a.Location));

		#region//checking location of M1 M2 M3 M4 for pipe

		// Only at this production location do nozzles at M1 to M4 whose connection code requires a
		// pipe get HasPipe set. Elsewhere HasPipe keeps the value it had.
		if (input.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls)) {
			for (int i = 0; i < hxConstruction.NozzleList.Count; i++) {
				if (hxConstruction.NozzleList[i].Location.Equals(NozzleLocation.M1) && hxConstruction.NozzleList[i].ConnectionCode.PipeRequired) {
					hxConstruction.NozzleList[i].HasPipe = true;
				}
				else if (hxConstruction.NozzleList[i].Location.Equals(NozzleLocation.M2) && hxConstruction.NozzleList[i].ConnectionCode.PipeRequired) {
					hxConstruction.NozzleList[i].HasPipe = true;
				}
				else if (hxConstruction.NozzleList[i].Location.Equals(NozzleLocation.M3) && hxConstruction.NozzleList[i].ConnectionCode.PipeRequired) {
					hxConstruction.NozzleList[i].HasPipe = true;
				}
				else if (hxConstruction.NozzleList[i].Location.Equals(NozzleLocation.M4) && hxConstruction.NozzleList[i].ConnectionCode.PipeRequired) {
					hxConstruction.NozzleList[i].HasPipe = true;
				}
			}
		}

		hxConstruction.Frame.MoveThickness = hasTop ? frame.Frame.MoveFrameThicknessHoles : frame.Frame.MoveFrameThicknessNoHoles;

		#endregion

		// SetIsExtended runs only when exactly two nozzles share a group and both pass the check.
		// It uses the flange data and the model's projection and port-distance settings.
		if (topNozzles.Count == 2 && topNozzles.All(NeedsStaggerCheckThird)) {
			Nozzle2.SetIsExtended(hxCalcResult.CalcContext.FlangeInfos, topNozzles[0], topNozzles[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
		}

		if (sideNozzles.Count == 2 && sideNozzles.All(NeedsStaggerCheckFourth)) {
			Nozzle2.SetIsExtended(hxCalcResult.CalcContext.FlangeInfos, sideNozzles[0], sideNozzles[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
		}

		#region//calculating WEIGHTS

		// Dry weight is the plate weight times plates, plus the gasket weight times gaskets, plus
		// frame, L-frames and nozzles. For example, 50 plates at 3 kg and 49 gaskets at 0.1 kg
		// give 154.9 kg before the frame, L-frames and nozzles.
		var plateWeight = ((modelPlate.GetWeight(modelControl)) * hxConstruction.NoOfPlates);
		var channelGasketWeight = (modelControl.ChannelGasketWeight * hxConstruction.NoOfGaskets);
		var frameWeight = frame.Weight;
		var lframeWeight = hxConstruction.NoOfLFrames > 0 ? hxConstruction.LFrame.Weight * hxConstruction.NoOfLFrames : new Mass();
		var nozzleWeight = Measurement.Sum<Nozzle2, Mass>(hxConstruction.NozzleList, GetNozzleMassAlt);
		hxConstruction.DryWeight = plateWeight + channelGasketWeight + frameWeight + lframeWeight + nozzleWeight;

		for (int i = 0; i < 2; i++) {
			var sideInput = input.Sides[i];
			var sideAnswer = engineAnswer.Sides[i];

			// The larger of the inlet and outlet densities is used so flooded weight is not
			// understated when density changes across the exchanger.
			var density = Measurement.Max(sideInput.Fluid.GetDensity(sideAnswer.Inlet, sideAnswer.InletVaporQuality).Tertiary, sideInput.Fluid.GetDensity(sideAnswer.Outlet, sideAnswer.OutletVaporQuality).Tertiary);

			// Fluid mass is side volume in m³ times density in kg/m³. For example, 0.02 m³ at 1000
			// kg/m³ adds 20 kg.
			var weight = new Mass(MassType.KiloGrams, engineAnswer.Sides[i].Volume.Convert(VolumeType.CubicMeters) *
				density.Convert(DensityType.KG_MT3));
			hxConstruction.FloodedWeight += weight;
		}
		// The dry weight is added after both fluids, so flooded weight covers metal and contents.
		hxConstruction.FloodedWeight += hxConstruction.DryWeight;

		#endregion

		#region//Dimensions
		// L-frame thickness counts toward the A dimension only when L-frames are present.
		var lframewidth = new Length();
		if (hxConstruction.NoOfLFrames > 0) {
			lframewidth = hxConstruction.LFrame.Thickness * hxConstruction.NoOfLFrames;
		}
		// The A range is the per-plate minimum and maximum times the plate count, plus L-frame
		// thickness, and ADim is the midpoint. For example, 3 mm and 3.4 mm with 100 plates give
		// 300 mm, 340 mm and ADim 320 mm.
		hxConstruction.ADimMin = td.ADimensionMin * hxConstruction.NoOfPlates + lframewidth;
		hxConstruction.ADimMax = td.ADimensionMax * hxConstruction.NoOfPlates + lframewidth;
		hxConstruction.ADim = (hxConstruction.ADimMin + hxConstruction.ADimMax) / 2.0;
		hxConstruction.LooseDimension = td.LooseDimension;

		#endregion

		#region//Cost

		Pricing fixedCostPerChannel = modelPlate.GetEffectiveBaseCost(productionLocation);
		Pricing perMMCost = model.GetEffectiveCost(productionLocation, CostTypes.ShroudAdderPerMM, null, true);
		// The shroud adder scales with ADim in millimetres. For example, 0.5 per mm over 320 mm
		// gives 160, and shroud labour is then added on top.
		perMMCost *= hxConstruction.ADim.Convert(LengthType.MilliMeter);
		sideConstruction.ShroudAdderPrice = perMMCost.Copy();
		Pricing shroudLabor = model.GetEffectiveCost(productionLocation, CostTypes.ShroudLabor, null, true);
		Money shroudLaborCost = shroudLabor.Cost;
		Money shroudLaborPrice = shroudLabor.Price;
		sideConstruction.ShroudLaborPrice = new Pricing(shroudLaborCost, shroudLaborPrice);
		hxConstruction.ShroudPrice = perMMCost + new Pricing(shroudLaborCost, shroudLaborPrice);

		Pricing[] gasketcosts = gaskets.Select(s => (Pricing)s.GetEffectiveBaseCost(productionLocation)).ToArray();
		for (int i = 0; i < 2; i++) {
			// conversionFactor is the cost-to-price ratio of the gasket's base cost. Labour and
			// adder entries without a positive divisor divide by it to turn a cost into a price.
			// For example, cost 2 and price 4 give 0.5, so a labour cost of 1 adds 1 to cost and 2
			// to price.
			var conversionFactor = gasketcosts[i].Cost.Amount / gasketcosts[i].Price.Amount;
			var costper = gaskets[i].GetEffectiveCost(input.ProductionLocation, CostTypes.ParallelGasketAdder);

			// Mechanically affixed gaskets get clip-on labour, and all others get gluing labour.
			// Each is added only if the model has that cost entry.
			if (hxCalcResult.InputModelProperty.ModelOption == ModelOptionType.MechanicallyAffixed) {
				var pco = gaskets[i].GetEffectiveCost(input.ProductionLocation, CostTypes.ClipOnLabor);
				if (pco != null) {
					var localCost = pco.ConvertCost(gasketcosts[i].Cost.Currency);
					var costPerMMMGasket = localCost / (pco.divisor > 0 ? pco.divisor : conversionFactor);
					gasketcosts[i].Cost.Amount += localCost;
					gasketcosts[i].Price.Amount += costPerMMMGasket;
				}
			} else {
				var pco = gaskets[i].GetEffectiveCost(input.ProductionLocation, CostTypes.GluingLabor);
				if (pco != null) {
					var localCost = pco.ConvertCost(gasketcosts[i].Cost.Currency);
					var costPerMMMGasket = localCost / (pco.divisor > 0 ? pco.divisor : conversionFactor);
					gasketcosts[i].Cost.Amount += localCost;
					gasketcosts[i].Price.Amount += costPerMMMGasket;
				}
			}

			// The parallel-gasket adder is always converted, but it is added only for parallel
			// gasket flow at this production location.
			var perMMCostPerGasket = costper.ConvertCost(gasketcosts[i].Cost.Currency);
			var costPerMM = perMMCostPerGasket / (costper.divisor > 0 ? costper.divisor : conversionFactor);

			if (hxCalcResult.ModelComb.GasketFlowCode == GasketFlowDirection.Parallel && productionLocation.Location == ProductionLocations.WichitaFalls) {
				gasketcosts[i].Cost.Amount += perMMCostPerGasket;
				gasketcosts[i].Price.Amount += costPerMM;
			}
		}


		// Plate pack price is the plate base cost times plates, plus the average of the two side
		// gasket prices times gaskets. For example, base 10 with 100 plates and gaskets at 4 and 6
		// with 99 gaskets gives 1000 + 495.
		hxConstruction.PlatePackPrice = (fixedCostPerChannel * hxConstruction.NoOfPlates) +
			((gasketcosts[0] + gasketcosts[1]) / 2 * hxConstruction.NoOfGaskets);
		hxConstruction.NozzlePrice = hxConstruction.NozzleList.SumAmountsBy(GetNozzlePriceAlt);

		hxConstruction.FramePrice = (Pricing)frame.GetEffectiveBaseCost(productionLocation);
		// This ratio is taken from the frame's base cost before L-frames or the ASME adder are
		// added. It is the fallback divisor for the adder's price.
		var FrameConversionFactor = hxConstruction.FramePrice.Cost.Amount / hxConstruction.FramePrice.Price.Amount;

		// The L-frame cost is folded into FramePrice, and the unit price is also kept in the
		// breakdown.
		if (hxConstruction.NoOfLFrames > 0) {
			sideConstruction.LFrameUnitPrice = hxConstruction.LFrame.GetEffectiveBaseCost(productionLocation);
			hxConstruction.LFramePrice = sideConstruction.LFrameUnitPrice * hxConstruction.NoOfLFrames;
			hxConstruction.FramePrice += hxConstruction.LFramePrice;
		}

		// The ASME adder always raises frame cost. Its price uses the entry's own Price when
		// divisor is positive, else the cost divided by the frame ratio.
		if (input.EngineeringStandard.Standard == EngineeringStandards.ASME) {
			var adder = model.GetEffectiveCost(productionLocation, CostTypes.AsmeAdder);
			if (adder != null) {
				hxConstruction.FramePrice.Cost += new Money(adder.Currency, adder.cost);
				if (adder.divisor > 0) {
					hxConstruction.FramePrice.Price += new Money(adder.Currency, adder.Price);
				}
				else {
					hxConstruction.FramePrice.Price += new Money(adder.Currency, adder.cost / FrameConversionFactor);
				}
			}
		}

		// ShroudPrice is stored on its own above and is not added into UnitPrice here. The total
		// is the unit price times engineAnswer.TotalUnits.
		hxConstruction.UnitPrice = hxConstruction.PlatePackPrice + hxConstruction.NozzlePrice + hxConstruction.FramePrice;

		hxConstruction.TotalPrice = hxConstruction.UnitPrice * engineAnswer.TotalUnits;

		#endregion

		// The breakdown's UnitPrice is the per-plate base cost and its Quantity is the plate
		// count, not the design's unit price and units.
		sideConstruction.FramePrice = hxConstruction.FramePrice;
		sideConstruction.GasketPrices = gasketcosts;
		sideConstruction.NoOfGaskets = hxConstruction.NoOfGaskets;
		sideConstruction.NoOfLFrames = hxConstruction.NoOfLFrames;
		sideConstruction.Quantity = hxConstruction.NoOfPlates;
		sideConstruction.UnitPrice = fixedCostPerChannel;

		return hxConstruction;
	}

	/// <summary>
	/// Returns the static CachedFactor field as it stands, and nothing in this method sets it.
	/// </summary>
	public static double GetCachedFactor() {
		return CachedFactor;
	}

	/// <summary>
	/// Returns the static selectedModel field, and nothing in this method sets it.
	/// </summary>
	public static Model getSelectedModel() {
		return selectedModel;
	}
}
