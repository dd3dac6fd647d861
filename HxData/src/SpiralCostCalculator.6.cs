/*
 * Builds a priced construction quote for one rated exchanger. It derives plate, gasket and L-frame
 * counts from the nozzle layout and sizes a frame assembly from the plate count. It takes finish
 * and material codes from the model's output defaults, then resolves the gaskets, L-frame and
 * nozzles. From these it sums dry and flooded weight, the tightening dimensions, and the plate,
 * gasket, nozzle, frame and shroud prices. A CalculationState holds the rating, input, location
 * and design so that its predicate methods can filter the model's tables. The chosen frame is also
 * stored in the static selectedFrame, and two static accessors return stored static values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;

/// <summary>
/// Class that calcs SuperChanger
/// Used to create the construction making sure it has all the data filled in
/// </summary>
public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
	/// <summary>
	/// Helper method to get construction
	/// </summary>
	private static ConstructionQuote GetSuperChangerConstruction(
		ExchangerRating hxCalcResult,
		GasketMatlCode[] gasketMatlCodes,
		HeatExchangerSpec engineAnswer,
		ExchangerModel input,
		Model model,
		ProductionLocation productionLocation,
		ModelControl modelControl,
		int[][] noOfPasses,
		int[][] noOfChannels,
		int[] totalNoOfChannels,
		string[][] channelNames,
		bool[] hasDoubleInlet,
		bool[] hasDoubleOutlet,
		Dictionary<Common.NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
	{
		// The state is filled before any lookup because its methods (MatchesThickness,
		// IsInOutputLocation, MatchesPlateMaterial, GetGasketCost and others) are the filters and
		// selectors used below. The answer is the state's Context, so both names refer to the same
		// design object.
		CalculationState state = new CalculationState();
		state.PlateAssembly = hxCalcResult;
		state.Source = input;
		state.productionLocation = productionLocation;
		state.Context = new SuperchangerDesign();
		SuperchangerDesign answer = state.Context;

		CostLine costLine = new CostLine();
		answer.Breakdown = costLine;
		answer.ModelComb = hxCalcResult.ModelComb;

		// First() throws InvalidOperationException when no tightening dimension matches, so a
		// model without a matching entry stops the quote here.
		TighteningDimension tighteningDimension = model.TighteningDimensions.Where(state.MatchesThickness).First();
		NozzleLayout.PlateCounts plateCounts = NozzleLayout.SetPlateOutput(hxCalcResult.ModelComb, input.wlr, noOfPasses, noOfChannels, channelNames, modelControl.SubstituteThetaCode, hasDoubleInlet, hasDoubleOutlet, nozzleLocations, productionLocation);
		// Plates are the inlet-side count plus the other-channel count, gaskets are alternate-flow
		// plus single-flow plates, and each flagged plate counts as one L-frame.
		answer.NoOfPlates = plateCounts.InletSideCount + plateCounts.OtherChannelCount;
		answer.NoOfGaskets = plateCounts.AlternateFlowPlateCount + plateCounts.SingleFlowPlateCount;
		answer.NoOfLFrames = plateCounts.FlaggedPlateCount;
		// When input.wkw's text equals either table string, the passes of the first side's first
		// entry are added. For example, 3 flagged plates and noOfPasses[0][0] = 2 give 5 L-frames.
		if (input.wkw.ToString() == StringTable.tne(63957) || input.wkw.ToString() == StringTable.tne(88642))
		{
			answer.NoOfLFrames += noOfPasses[0][0];
		}

		// The frame is sized with the final plate count, so the plate counts must be settled
		// before this call.
		FrameAssy frame = FrameAssyFactory.GetFrameAssy(model, tighteningDimension, productionLocation, input.EngineeringStandard, input.FrameMatlCode, answer.NoOfPlates, input.wlb, input.wlv, input.MaxSideTemperature, input.wli, input.wlj, input.wlh, input.PressureClassCode, input.SupportTypeCode, input);
		// Stored in a static field, so whatever reads selectedFrame later sees the frame from the
		// most recent call.
		selectedFrame = frame;

		OutputDefault outputDefault = new OutputDefault();
		// With a single output default row, that row is used directly. With several rows, the
		// first one matching the output location wins, and the first row is the fallback.
		ModelOutputDefault mod = model.ModelOutputDefaults.FirstOrDefault();
		if (model.ModelOutputDefaults.Count() > 1)
		{
			mod = model.ModelOutputDefaults.Where(state.IsInOutputLocation).FirstOrDefault();
			if (mod == null)
			{
				mod = model.ModelOutputDefaults.FirstOrDefault();
			}
		}

		OutputDefault outputDefault2 = new OutputDefault();
		// If the model has no output default rows, the entries of DefaultForAllModels are scanned
		// and the last one with isDefaultForAllModels == 1 wins. If none qualifies, a new
		// OutputDefault is kept.
		if (mod == null)
		{
			foreach (OutputDefault outputDefault3 in outputDefault.DefaultForAllModels)
			{
				if (outputDefault3.isDefaultForAllModels == 1)
				{
					outputDefault2 = outputDefault3;
				}
			}
		}
		else
		{
			outputDefault2 = mod.OutputDefault;
		}

		FrameAssembly frameData = new FrameAssembly();
		frameData.BDimension = frame.BDim;
		frameData.CDimension = frame.CDim;
		frameData.BoltDiameterCode = frame.Frame.BoltDiameterCode;
		// When input.wlh is true, the long bolt length and the lower guide bar length are set to a
		// new Length instead of the frame's values. The same rule applies to the short bolt and
		// upper guide bar lengths below.
		frameData.LongBoltLength = !input.wlh ? frame.LongBoltLength : new Measurements.Length();
		frameData.LowerGuideBarLength = !input.wlh ? frame.LowerGuidebarLength : new Measurements.Length();
		frameData.MetalMatlCode = frame.Frame.MetalMatlCode;
		frameData.FrameSurfaceTypeCode = outputDefault2.FrameSurfaceTypeCode;
		frameData.FrameSurfaceColorCode = outputDefault2.FrameSurfaceColorCode;
		frameData.FrameSupportMatlCode = outputDefault2.FrameSupportMatlCode;
		frameData.FrameSupportSurfaceTypeCode = outputDefault2.FrameSupportSurfaceTypeCode;
		frameData.FrameSupportSurfaceColorCode = outputDefault2.FrameSupportSurfaceColorCode;
		frameData.RollerAssyMatlCode = outputDefault2.RollerAssyMatlCode;
		frameData.FootPadMatlCode = outputDefault2.FootPadMatlCode;
		frameData.FootPadSurfaceTypeCode = outputDefault2.FootPadSurfaceTypeCode;
		frameData.FootPadSurfaceColorCode = outputDefault2.FootPadSurfaceColorCode;
		frameData.UpperGuideBarMatlCode = outputDefault2.UpperGuideBarMatlCode;
		frameData.UpperGuideBarSurfaceTypeCode = outputDefault2.UpperGuideBarSurfaceTypeCode;
		frameData.UpperGuideBarSurfaceColorCode = outputDefault2.UpperGuideBarSurfaceColorCode;
		frameData.LowerGuideBarMatlCode = outputDefault2.LowerGuideBarMatlCode;
		frameData.LowerGuideBarSurfaceTypeCode = outputDefault2.LowerGuideBarSurfaceTypeCode;
		frameData.LowerGuideBarSurfaceColorCode = outputDefault2.LowerGuideBarSurfaceColorCode;
		frameData.BoltMatlCode = outputDefault2.BoltMatlCode;
		frameData.BoltAssySurfaceTypeCode = outputDefault2.BoltSurfaceTypeCode;
		frameData.MoveFrameHeight = frame.Frame.MoveFrameHeight;
		frameData.PressureClassCode = frame.Frame.PressureClassCode;
		frameData.ShortBoltLength = !input.wlh ? frame.ShortBoltLength : new Measurements.Length();
		frameData.LongBoltQty = frame.Frame.longBoltQty;
		frameData.ShortBoltQty = frame.Frame.shortBoltQty;
		frameData.StatFrameHeight = frame.Frame.StatFrameHeight;
		frameData.StatFrameThickness = frame.Frame.StatFrameThickness;
		frameData.SupportTypeCode = frame.SupportTypeCode;
		frameData.UpperGuideBarLength = !input.wlh ? frame.UpperGuidebarLength : new Measurements.Length();
		frameData.Width = frame.Frame.Width;
		answer.Frame = frameData;

		Nullable<int> frameAssyFlagId = frame.frameAssyFlagId;
		// The flag text is formatted from the flag and its message only when the frame carries a
		// flag id, so otherwise FrameAssyFlag keeps its default.
		if (frameAssyFlagId.HasValue)
		{
			answer.Frame.FrameAssyFlag = string.Format(StringTable.tne(47677), frame.FrameAssyFlag.flag, frame.FrameAssyFlag.message);
		}

		// One gasket is resolved per side, so gasketMatlCodes needs at least two entries. The
		// ModelGasket objects are kept for the cost lookups further down.
		ModelGasket[] modelGaskets = new ModelGasket[2];
		for (int i = 0; i < 2; i++)
		{
			modelGaskets[i] = GetModelGasket(gasketMatlCodes[i], input, model, productionLocation, hxCalcResult, answer.NoOfPlates);
			answer.Gasket[i] = modelGaskets[i].MatlCode;
		}

		answer.PlateMatl = hxCalcResult.PlateMatlCode;
		answer.PlateThickness = hxCalcResult.PlateThickness;

		// Like the tightening lookup, First() throws when no plate row matches the plate material.
		ModelPlate modelPlate = model.ModelPlates.Where(state.MatchesPlateMaterial).First();

		answer.LFrame = LFrameFactory.GetLFrame(productionLocation, model, hxCalcResult.PlateMatlCode);

		// A missing L-frame is accepted only when no L-frames are counted. Otherwise the quote
		// fails with EncodingException before any weight or price uses LFrame.
		if (answer.LFrame == null && answer.NoOfLFrames > 0)
		{
			throw new EncodingException();
		}

		answer.Nozzles.AddRange(GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, nozzleLocations, channelNames));

		// Nozzles are split into two location groups, each ordered by location. These lists feed
		// the staggered-projection checks after the frame thickness is set.
		List<NozzleInfo> nozzlesManifold = answer.Nozzles.Where(IsS1OrS4LocationB).OrderBy<NozzleInfo, Common.NozzleLocation>(GetNozzleLocationC).ToList();
		List<NozzleInfo> nozzlesRight = answer.Nozzles.Where(IsS2OrS3LocationB).OrderBy<NozzleInfo, Common.NozzleLocation>(GetNozzleLocationD).ToList();
		// The M1–M4 set is placed on the state just before the Any call below, which filters with
		// the state's MatchesNozzleLocation.
		state.NozzleLocations = new[] { Common.NozzleLocation.M1, Common.NozzleLocation.M2, Common.NozzleLocation.M3, Common.NozzleLocation.M4 };

		// This result chooses between the frame's move thickness with holes and without holes.
		bool anyPipeRequired = answer.Nozzles.Any(state.MatchesNozzleLocation);

		// Elbow and spool-piece handling runs only for the WichitaFalls location. The loop counter
		// lives on flangeFilter, which also carries the state, so MatchesFlange works on the
		// current nozzle.
		if (input.ProductionLocation.Location == ProductionLocations.WichitaFalls)
		{
			FlangeRatingFilter flangeFilter = new FlangeRatingFilter();
			flangeFilter.Context = state;
			for (flangeFilter.Index = 0; flangeFilter.Index < answer.Nozzles.Count; flangeFilter.Index++)
			{
				// A nozzle at any of M1–M4 whose connection needs a pipe loses its elbow. All
				// other nozzles keep their IsElbow value.
				if (answer.Nozzles[flangeFilter.Index].Location == Common.NozzleLocation.M1 && answer.Nozzles[flangeFilter.Index].ConnectionCode.PipeRequired)
				{
					answer.Nozzles[flangeFilter.Index].IsElbow = false;
				}
				else if (answer.Nozzles[flangeFilter.Index].Location == Common.NozzleLocation.M2 && answer.Nozzles[flangeFilter.Index].ConnectionCode.PipeRequired)
				{
					answer.Nozzles[flangeFilter.Index].IsElbow = false;
				}
				else if (answer.Nozzles[flangeFilter.Index].Location == Common.NozzleLocation.M3 && answer.Nozzles[flangeFilter.Index].ConnectionCode.PipeRequired)
				{
					answer.Nozzles[flangeFilter.Index].IsElbow = false;
				}
				else if (answer.Nozzles[flangeFilter.Index].Location == Common.NozzleLocation.M4 && answer.Nozzles[flangeFilter.Index].ConnectionCode.PipeRequired)
				{
					answer.Nozzles[flangeFilter.Index].IsElbow = false;
				}

				// When wpa is set and the connection is not an LJSE flange, matching flanges are
				// ordered by cost and the first (cheapest) one is chosen. Its base cost is added
				// to the nozzle price and the nozzle is marked as having a spool piece. If no
				// flange matches, the nozzle is left unchanged.
				if (input.wpa
					&& answer.Nozzles[flangeFilter.Index].ConnectionCode.Code != ConnectionCodes.LJSE_Flange)
				{
					var flangeInfos = model.ModelFlanges
						.Where(flangeFilter.MatchesFlange)
						.OrderBy<ModelFlange, CostDetail>(state.GetFlangeCost);
					if (flangeInfos.Count() > 0)
					{
						CostDetail flangeCost = flangeInfos.FirstOrDefault().GetEffectiveBaseCost(productionLocation, null);
						answer.Nozzles[flangeFilter.Index].SpoolPieceAdded = true;
						answer.Nozzles[flangeFilter.Index].Price += (Pricing2)flangeCost;
					}
				}
			}
		}

		answer.Frame.MoveThickness = anyPipeRequired ? frame.Frame.MoveFrameThicknessHoles : frame.Frame.MoveFrameThicknessNoHoles;

		// Extension is set only when a group has exactly two nozzles and both pass the stagger
		// check. With one or three nozzles, nothing is changed.
		if (nozzlesManifold.Count == 2 && nozzlesManifold.All(RequiresStaggerCheckC))
		{
			NozzleInfo.SetIsExtended(hxCalcResult.Context.FlangeInfos, nozzlesManifold[0], nozzlesManifold[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
		}
		if (nozzlesRight.Count == 2 && nozzlesRight.All(RequiresStaggerCheckD))
		{
			NozzleInfo.SetIsExtended(hxCalcResult.Context.FlangeInfos, nozzlesRight[0], nozzlesRight[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
		}

		// Dry weight adds plate weight times plates, channel gasket weight times gaskets, the
		// frame, the L-frames and every nozzle's mass. For example, 100 plates at 2 kg and 99
		// gaskets at 0.1 kg give 200 kg + 9.9 kg before the frame.
		Measurements.Mass temp1 = modelPlate.GetWeight(modelControl) * answer.NoOfPlates;
		Measurements.Mass temp2 = modelControl.ChannelGasketWeight * answer.NoOfGaskets;
		Measurements.Mass temp3 = frame.Weight;
		// L-frame weight is read only when the count is positive, because LFrame may be null
		// otherwise.
		Measurements.Mass temp4 = answer.NoOfLFrames > 0 ? answer.LFrame.Weight * answer.NoOfLFrames : new Measurements.Mass();
		Measurements.Mass temp5 = Measurements.Measurement.Sum<NozzleInfo, Measurements.Mass>(answer.Nozzles, GetNozzleMassB);

		answer.WeightPerUnit = temp1 + temp2 + temp3 + temp4 + temp5;

		// For each side, fluid mass is the side volume in m³ times the larger of the inlet and
		// outlet bulk densities in kg/m³. For example, 0.02 m³ × 1000 kg/m³ gives 20 kg.
		for (int cd = 0; cd < 2; cd++)
		{
			InputSnapshot engRequired = input.SideInputs[cd];
			AnswerSideModel engResult = engineAnswer.Side[cd];
			Measurements.Density maxDensity = Measurements.Measurement.Max<Measurements.Density>(engRequired.Fluid.GetDensity(engResult.Inlet, engResult.InletVaporQuality).Bulk, engRequired.Fluid.GetDensity(engResult.Outlet, engResult.OutletVaporQuality).Bulk);
			Measurements.Mass mass = new Measurements.Mass(Measurements.MassType.KiloGrams, engineAnswer.Side[cd].Volume.Convert(Measurements.VolumeType.CubicMeters) * maxDensity.Convert(Measurements.DensityType.KG_MT3));

			answer.FloodedWeightPerUnit += mass;
		}

		// The dry weight is added after the fluid of both sides, so the flooded weight is fluid
		// plus metal.
		answer.FloodedWeightPerUnit += answer.WeightPerUnit;

		Measurements.Length lFrameThickness = new Measurements.Length();
		if (answer.NoOfLFrames > 0)
		{
			lFrameThickness = answer.LFrame.Thickness * answer.NoOfLFrames;
		}

		// The minimum and maximum A dimensions are the per-plate values times the plate count plus
		// the stacked L-frame thickness, and Dimension is their midpoint. For example, 3.0 and 3.2
		// mm with 100 plates and no L-frames give 300, 320 and 310 mm.
		answer.MinDimension = tighteningDimension.ADimensionMin * answer.NoOfPlates + lFrameThickness;
		answer.MaxDimension = tighteningDimension.ADimensionMax * answer.NoOfPlates + lFrameThickness;
		answer.Dimension = (answer.MinDimension + answer.MaxDimension) / 2d;
		answer.LooseDimension = tighteningDimension.LooseDimension;

		var pf = new HxData.Model.PerformanceFactor();

		Pricing2 platePrice = (Pricing2)modelPlate.GetEffectiveBaseCost(productionLocation, null);
		Pricing2[] gasketPrices = modelGaskets.Select<ModelGasket, Pricing2>(state.GetGasketCost).ToArray();

		// The shroud cost per millimetre is scaled by the tightened dimension. For example, a 310
		// mm dimension multiplies the rate by 310. The breakdown keeps a clone of that amount.
		Pricing2 shroudSetSizeCost = (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.ShroudAdderPerMM, null, true);
		shroudSetSizeCost *= answer.Dimension.Convert(Measurements.LengthType.MilliMeter);
		costLine.wiz = shroudSetSizeCost.Clone();

		// The shroud labour's cost and price are recorded in the breakdown and added to the size
		// cost to make ShroudPrice.
		Pricing2 DHXLabor = (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.ShroudLabor, null, true);
		Money laborCost = DHXLabor.Cost;
		Money laborPrice = DHXLabor.Price;
		costLine.wja = new Pricing2(laborCost, laborPrice);
		answer.ShroudPrice = shroudSetSizeCost + new Pricing2(laborCost, laborPrice);

		for (int ab = 0; ab < 2; ab++)
		{
			// The gasket's own cost-to-price ratio prices any adder that has no positive divisor,
			// as price = cost / ratio. For example, cost 6 and price 10 give 0.6, so an adder
			// costing 3 is priced 5.
			double costToPrice = gasketPrices[ab].Cost.Value / gasketPrices[ab].Price.Value;
			CostDetail parallelAdder = modelGaskets[ab].GetEffectiveCost(input.ProductionLocation, CostTypes.ParallelGasketAdder, null, false);

			// Mechanically affixed gaskets take clip-on labour and all others take gluing labour.
			// Each is added only when a cost row exists.
			if (hxCalcResult.ModelInput.ModelOption == ModelOptionType.MechanicallyAffixed)
			{
				CostDetail clipOnLabor = modelGaskets[ab].GetEffectiveCost(input.ProductionLocation, CostTypes.ClipOnLabor, null, false);
				if (clipOnLabor != null)
				{
					double clipOnCost = clipOnLabor.ConvertCost(gasketPrices[ab].Cost.Currency);
					double clipOnPrice = clipOnCost / (clipOnLabor.divisor > 0d ? clipOnLabor.divisor : costToPrice);
					gasketPrices[ab].Cost.Value += clipOnCost;
					gasketPrices[ab].Price.Value += clipOnPrice;
				}
			}
			else
			{
				CostDetail gluingLabor = modelGaskets[ab].GetEffectiveCost(input.ProductionLocation, CostTypes.GluingLabor, null, false);
				if (gluingLabor != null)
				{
					double gluingCost = gluingLabor.ConvertCost(gasketPrices[ab].Cost.Currency);
					double gluingPrice = gluingCost / (gluingLabor.divisor > 0d ? gluingLabor.divisor : costToPrice);
					gasketPrices[ab].Cost.Value += gluingCost;
					gasketPrices[ab].Price.Value += gluingPrice;
				}
			}

			// The parallel adder is looked up for both gaskets but is applied only for parallel
			// gasket flow at WichitaFalls.
			if (parallelAdder != null)
			{
				double parallelCost = parallelAdder.ConvertCost(gasketPrices[ab].Cost.Currency);
				double parallelPrice = parallelCost / (parallelAdder.divisor > 0d ? parallelAdder.divisor : costToPrice);

				if ((GasketFlowDirection)hxCalcResult.ModelComb.GasketFlowCode == GasketFlowDirection.Parallel && productionLocation.Location == ProductionLocations.WichitaFalls)
				{
					gasketPrices[ab].Cost.Value += parallelCost;
					gasketPrices[ab].Price.Value += parallelPrice;
				}
			}
		}

		// Plate price times plates, plus the mean of the two gasket prices times the gasket count.
		// For example, gaskets at 10 and 14 are charged 12 each.
		answer.PlatePricePerUnit = platePrice * answer.NoOfPlates + (gasketPrices[0] + gasketPrices[1]) / 2d * answer.NoOfGaskets;
		answer.NozzlePricePerUnit = PricingExtensions.SumMoney<NozzleInfo>(answer.Nozzles, GetNozzleCostB);

		answer.FramePrice = (Pricing2)frame.GetEffectiveBaseCost(productionLocation, null);
		// The ratio is taken before the L-frame price is added, so an ASME adder without a divisor
		// is priced against the frame's own ratio.
		double frameCostToPrice = answer.FramePrice.Cost.Value / answer.FramePrice.Price.Value;

		if (answer.NoOfLFrames > 0)
		{
			// The breakdown keeps the L-frame unit price, while the frame price gets the unit
			// price times the count.
			costLine.wix = (Pricing2)answer.LFrame.GetEffectiveBaseCost(productionLocation, null);
			answer.LFramePrice = costLine.wix * answer.NoOfLFrames;
			answer.FramePrice += answer.LFramePrice;
		}

		// Under ASME, the stamp adder's cost is always added, if a row exists. Its price comes
		// from the adder's Price when the divisor is positive, and otherwise from cost divided by
		// the frame ratio.
		if (input.EngineeringStandard.Standard == EngineeringStandards.ASME)
		{
			CostDetail ASME_Stamp_Adder = model.GetEffectiveCost(productionLocation, CostTypes.AsmeAdder, null, false);
			if (ASME_Stamp_Adder != null)
			{
				answer.FramePrice.Cost += new Money(ASME_Stamp_Adder.Currency, ASME_Stamp_Adder.cost);
				if (ASME_Stamp_Adder.divisor > 0d)
					answer.FramePrice.Price += new Money(ASME_Stamp_Adder.Currency, ASME_Stamp_Adder.Price);
				else
					answer.FramePrice.Price += new Money(ASME_Stamp_Adder.Currency, ASME_Stamp_Adder.cost / frameCostToPrice);
			}
		}

		// The unit price is plates and gaskets plus nozzles plus frame. The total multiplies it by
		// the engine's unit count.
		answer.PricePerUnit = answer.PlatePricePerUnit + answer.NozzlePricePerUnit + answer.FramePrice;
		answer.TotalPrice = answer.PricePerUnit * engineAnswer.TotalUnits;

		// The breakdown receives the final frame price, the gasket prices including labour and
		// adders, the counts and the plate unit price.
		costLine.wiu = answer.FramePrice;
		costLine.wiw = gasketPrices;
		costLine.NoOfGaskets = answer.NoOfGaskets;
		costLine.wiy = answer.NoOfLFrames;
		costLine.PlateCount = answer.NoOfPlates;
		costLine.PlatePackCost = platePrice;

		return answer;
	}

	/// <summary>
	/// Gets the stored elapsed seconds value
	/// </summary>
	public static double GetScaleFactor()
	{
		// Nothing is computed here. The caller gets whatever value ElapsedSeconds holds when
		// called.
		return ElapsedSeconds;
	}

	/// <summary>
	/// Get selected model 
	/// </summary>
	public static Model getSelectedModel()
	{
		// GetSuperChangerConstruction does not set selectedModel; only selectedFrame is assigned
		// there.
		return selectedModel;
	}
}
