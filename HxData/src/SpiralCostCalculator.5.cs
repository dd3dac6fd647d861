/*
 * Builds the construction quote for a rated exchanger and prices the Maxchanger family in detail.
 * GetConstructionAnswer gathers per-side pass, channel and nozzle-layout data from the engine
 * answer and hands it to one family-specific builder. If no builder applies or it returns null, a
 * basic quote is filled in instead. It then attaches a flow diverter and per-nozzle costs and
 * stamps the production location. GetMaxchangerConstruction works out nozzles, weights and a price
 * from plate, cover, corner and nozzle costs, and asks GetMaxChangerWeight for the dry weight and
 * stack height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using Measurements;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    /// <summary>
    /// Entry point for one rating result; the result is never null, because a basic quote is built
    /// whenever no family builder produces one.
    /// </summary>
    internal static ConstructionQuote GetConstructionAnswer(ExchangerRating hxCalcResult, GasketMatlCode[] gasketMatlCodes, HeatExchangerSpec engineAnswer)
    {
        ConstructionQuote answer = null;
        ExchangerModel input = hxCalcResult.RunInput;
        HxData.Model.Model model = hxCalcResult.ModelComb.Model;
        ProductionLocation productionLocation = input.ProductionLocation;
        ModelControl modelControl = model.GetModelControl(productionLocation);
        // Stores the elapsed time and the selected model in class-level state, so anything that
        // reads them later sees the values of the most recent call.
        ElapsedSeconds = input.Timing.ElapsedSeconds;
        selectedModel = model;

        // Index 0 and 1 are the two sides of the engine answer, and each side carries two
        // pass/channel groups. Copying them into fresh arrays keeps later callees away from the
        // engine answer's own arrays.
        int[][] noOfPasses = new int[2][];
        noOfPasses[0] = new int[] { engineAnswer.Side[0].NoOfPasses[0], engineAnswer.Side[0].NoOfPasses[1] };
        noOfPasses[1] = new int[] { engineAnswer.Side[1].NoOfPasses[0], engineAnswer.Side[1].NoOfPasses[1] };

        int[][] noOfChannels = new int[2][];
        noOfChannels[0] = new int[] { engineAnswer.Side[0].NoOfChannels[0], engineAnswer.Side[0].NoOfChannels[1] };
        noOfChannels[1] = new int[] { engineAnswer.Side[1].NoOfChannels[0], engineAnswer.Side[1].NoOfChannels[1] };

        int[] totalNoOfChannels = new int[2];
        bool[] hasDoubleInlet = new bool[2];
        string[][] channelNames = new string[2][];
        bool[] hasDoubleOutlet = new bool[2];

        // When channel details are skipped, the totals stay {0, 0}, the doubled-port flags stay
        // false and channelNames holds two null entries. The null check before the flow-diverter
        // lookup depends on this.
        if (!input.SkipChannelDetails)
        {
            totalNoOfChannels = new int[]
            {
                AreaCalculator2.DotProductOfPairs(noOfPasses[0], noOfChannels[0]),
                AreaCalculator2.DotProductOfPairs(noOfPasses[1], noOfChannels[1])
            };

            channelNames = new string[][]
            {
                new string[] { hxCalcResult.ChannelComb.ChnlConstants[0][0].chnlName, hxCalcResult.ChannelComb.ChnlConstants[0][1].chnlName },
                new string[] { hxCalcResult.ChannelComb.ChnlConstants[1][0].chnlName, hxCalcResult.ChannelComb.ChnlConstants[1][1].chnlName }
            };

            hasDoubleInlet = new bool[] { engineAnswer.Side[0].HasDoubleInlet, engineAnswer.Side[1].HasDoubleInlet };
            hasDoubleOutlet = new bool[] { engineAnswer.Side[0].HasDoubleOutlet, engineAnswer.Side[1].HasDoubleOutlet };
        }

        AnswerSideModel hotSide = engineAnswer.Side[input.HotSideIndex];
        // A phase change is assumed only when the inlet and outlet vapor qualities are distinct
        // objects and neither of them is open.
        bool isPhaseChange = !object.ReferenceEquals(hotSide.InletVaporQuality, hotSide.OutletVaporQuality)
            && !hotSide.InletVaporQuality.IsValueOpen
            && !hotSide.OutletVaporQuality.IsValueOpen;

        // The hot and cold sides are picked through the input's side indices, so the layout does
        // not depend on which engine side is hot.
        Dictionary<Common.NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations = NozzleLayout.GetNozzleLocations(
            hxCalcResult.ModelComb,
            noOfPasses[input.HotSideIndex].Sum(),
            noOfPasses[input.ColdSideIndex].Sum(),
            totalNoOfChannels[input.HotSideIndex],
            totalNoOfChannels[input.ColdSideIndex],
            input.NozzleArrangement,
            isPhaseChange);

        // Duplicate models and runs that skip construction get no family-specific build and fall
        // through to the basic quote below.
        if (!input.SkipConstruction && !model.IsDuplicate)
        {
            // The branches are checked in order, so any family code below 30 takes the first
            // builder even if the model is also PW or SM.
            if (model.FamilyCode.code < 30)
            {
                answer = GetSuperChangerConstruction(hxCalcResult, gasketMatlCodes, engineAnswer, input, model, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
            }
            else if (model.IsPWOrSM)
            {
                // The modular builder is used only when the input asks for it and the model
                // combination supports it.
                if (input.UseModularConstruction && hxCalcResult.ModelComb.IsModularModel)
                {
                    answer = GetModularSPWConstruction(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
                }
                else
                {
                    answer = GetSPWConstruction(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
                }
            }
            else if (model.FamilyCode.Code == FamilyCodes.Maxchanger)
            {
                answer = GetMaxchangerConstruction(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
            }
            else if (model.FamilyCode.Code == FamilyCodes.SpiralTypeA)
            {
                answer = GetSpiralConstruction(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, input.SpiralLayout, nozzleLocations);
            }
        }

        // Covers skipped construction, duplicate models, families that match no branch, and
        // builders that return null. The plate count adds one to the two per-side results.
        if (answer == null)
        {
            answer = new ConstructionQuote();
            answer.ModelComb = hxCalcResult.ModelComb;
            answer.NoOfPlates = AreaCalculator2.DotProductOfPairs(engineAnswer.Side[0].NoOfPasses, engineAnswer.Side[0].NoOfChannels)
                + AreaCalculator2.DotProductOfPairs(engineAnswer.Side[1].NoOfPasses, engineAnswer.Side[1].NoOfChannels) + 1;
            answer.PlateMatl = hxCalcResult.PlateMatlCode;
            answer.PlateThickness = hxCalcResult.PlateThickness;
            answer.Nozzles.AddRange(GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, nozzleLocations, channelNames));
        }

        if (model.IsPWOrSM && channelNames[0] != null)
        {
            // The diverter side is chosen from the ending of the first channel name on side 0,
            // falling back to side 1.
            int diverterSide = channelNames[0][0].EndsWith(StringTable.Get(10208)) ? 0 : 1;
            FlowDiverter flowDiverter = hxCalcResult.ChannelComb.ChnlConstants[diverterSide][0].FlowDiverter;
            if (flowDiverter != null)
            {
                answer.FlowDiverter = flowDiverter.flowDiverter;
            }
        }

        // First throws if no nozzle matches the predicate, so a quote with a breakdown must
        // include all four nozzle flows.
        if (answer.Breakdown != null)
        {
            answer.Breakdown.NozzleCosts.Add(Common.NozzleFlow.HotInlet, answer.Nozzles.First(IsHotInletNozzle).Price);
            answer.Breakdown.NozzleCosts.Add(Common.NozzleFlow.HotOutlet, answer.Nozzles.First(IsHotOutletNozzle).Price);
            answer.Breakdown.NozzleCosts.Add(Common.NozzleFlow.ColdInlet, answer.Nozzles.First(IsColdInletNozzle).Price);
            answer.Breakdown.NozzleCosts.Add(Common.NozzleFlow.ColdOutlet, answer.Nozzles.First(IsColdOutletNozzle).Price);
        }

        answer.ProductionLocation = productionLocation;
        return answer;
    }

    /// <summary>
    /// Prices a Maxchanger. The nozzles are built first, because the stagger checks, the nozzle
    /// weight and the nozzle price all read answer.Nozzles.
    /// </summary>
    private static ConstructionQuote GetMaxchangerConstruction(ExchangerRating hxCalcResult, HeatExchangerSpec engineAnswer, ExchangerModel input, HxData.Model.Model model, ProductionLocation productionLocation, ModelControl modelControl, int[][] noOfPasses, int[][] noOfChannels, int[] totalNoOfChannels, string[][] channelNames, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<Common.NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
    {
        MaxChangerContext context = new MaxChangerContext();
        context.PlateAssembly = hxCalcResult;
        context.productionLocation = productionLocation;

        ExtendedConstructionAnswer answer = new ExtendedConstructionAnswer();
        answer.CornerAngleDescription = context.PlateAssembly.CornerAngle.descr;
        MxCornerAngle cornerAngle = context.PlateAssembly.CornerAngle;
        answer.CoverPlateDescription = context.PlateAssembly.CoverPlate.descr;
        MxCoverPlate coverPlate = context.PlateAssembly.CoverPlate;
        answer.ModelComb = context.PlateAssembly.ModelComb;
        // The plate count is the sum of passes × channels over both groups of both sides. For
        // example, side 0 with passes {1,2} and channels {5,3} gives 5+6=11. Side 1 with {2,0} and
        // {4,0} gives 8, so the total is 19.
        answer.NoOfPlates = noOfPasses[0][0] * noOfChannels[0][0]
            + noOfPasses[0][1] * noOfChannels[0][1]
            + noOfPasses[1][0] * noOfChannels[1][0]
            + noOfPasses[1][1] * noOfChannels[1][1];
        answer.PlateMatl = context.PlateAssembly.PlateMatlCode;
        answer.PlateThickness = context.PlateAssembly.PlateThickness;
        // First throws if none of the model's plates matches the plate material in the context.
        ModelPlate modelPlate = model.ModelPlates.Where(context.MatchesPlateMaterial).First();
        answer.Nozzles.AddRange(GetNozzles(context.PlateAssembly, engineAnswer, input, model, context.productionLocation, modelControl, nozzleLocations, channelNames));

        AnswerSideModel hotSide = engineAnswer.Side[input.HotSideIndex];
        bool isPhaseChange = !object.ReferenceEquals(hotSide.InletVaporQuality, hotSide.OutletVaporQuality)
            && !hotSide.InletVaporQuality.IsValueOpen
            && !hotSide.OutletVaporQuality.IsValueOpen;

        // Recomputes the locations from the plain channel sums of each side rather than the
        // pass-weighted totals.
        nozzleLocations = NozzleLayout.GetNozzleLocations(
            context.PlateAssembly.ModelComb,
            noOfPasses[input.HotSideIndex].Sum(),
            noOfPasses[input.ColdSideIndex].Sum(),
            noOfChannels[input.HotSideIndex].Sum(),
            noOfChannels[input.ColdSideIndex].Sum(),
            input.NozzleArrangement,
            isPhaseChange);

        List<NozzleInfo> firstGroup = answer.Nozzles.Where(IsS1OrS4Location).OrderBy(GetNozzleLocationA).ToList();
        List<NozzleInfo> secondGroup = answer.Nozzles.Where(IsS2OrS3Location).OrderBy(GetNozzleLocationB).ToList();

        // Each group must hold exactly two nozzles, ordered by location, and both must pass the
        // check before the pair is handed to SetIsExtended along with the projection and port
        // distance.
        if (firstGroup.Count == 2 && firstGroup.All(RequiresStaggerCheckA))
        {
            NozzleInfo.SetIsExtended(context.PlateAssembly.Context.FlangeInfos, firstGroup[0], firstGroup[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
        }

        if (secondGroup.Count == 2 && secondGroup.All(RequiresStaggerCheckB))
        {
            NozzleInfo.SetIsExtended(context.PlateAssembly.Context.FlangeInfos, secondGroup[0], secondGroup[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
        }

        Length maxChangerHeight;
        answer.WeightPerUnit = GetMaxChangerWeight(answer, coverPlate, cornerAngle, modelPlate, input, noOfPasses, modelControl, engineAnswer, out maxChangerHeight);

        // For each side, the fluid volume in cubic meters times the larger of the inlet and outlet
        // densities in kg/m³ gives the kilograms held when flooded. For example, 0.02 m³ at 900
        // kg/m³ gives 18 kg.
        for (int side = 0; side < 2; side++)
        {
            InputSnapshot sideInput = input.SideInputs[side];
            AnswerSideModel sideAnswer = engineAnswer.Side[side];
            Density density = Measurement.Max<Density>(
                sideInput.Fluid.GetDensity(sideAnswer.Inlet, sideAnswer.InletVaporQuality).Tertiary,
                sideInput.Fluid.GetDensity(sideAnswer.Outlet, sideAnswer.OutletVaporQuality).Tertiary);
            Mass fluidMass = new Mass(MassType.KiloGrams, engineAnswer.Side[side].Volume.Convert(VolumeType.CubicMeters) * density.Convert(DensityType.KG_MT3));
            answer.FloodedWeightPerUnit = answer.FloodedWeightPerUnit + fluidMass;
        }

        // Flooded weight is the fluid mass of both sides plus the dry weight per unit.
        answer.FloodedWeightPerUnit = answer.FloodedWeightPerUnit + answer.WeightPerUnit;

        CostTypes coverCostType;
        // A plate length of 13 inches or less uses the 12-long cover cost, and anything longer
        // uses the 24-long cost. A 12.5-inch plate picks the first, and an 18-inch plate picks the
        // second.
        if (modelControl.PlateLength.Convert(LengthType.Inch) <= 13d)
        {
            coverCostType = CostTypes.Mx12LongCover;
        }
        else
        {
            coverCostType = CostTypes.Mx24LongCover;
        }

        Pricing2 plateCost = (Pricing2)modelPlate.GetEffectiveBaseCost(context.productionLocation, null);
        Pricing2 coverCost = (Pricing2)coverPlate.GetEffectiveCost(context.productionLocation, coverCostType, null, true);
        Pricing2 cornerCost;

        // The corner cost is chosen from the first bracket whose upper bound covers the plate
        // count. For example, 30 plates fall in the 40-plate bracket, and anything above 72 uses
        // the 80-plate cost.
        if (answer.NoOfPlates <= 12)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner12Plates, null, true);
        }
        else if (answer.NoOfPlates <= 20)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner20Plates, null, true);
        }
        else if (answer.NoOfPlates <= 28)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner28Plates, null, true);
        }
        else if (answer.NoOfPlates <= 40)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner40Plates, null, true);
        }
        else if (answer.NoOfPlates <= 48)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner48Plates, null, true);
        }
        else if (answer.NoOfPlates <= 56)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner56Plates, null, true);
        }
        else if (answer.NoOfPlates <= 64)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner64Plates, null, true);
        }
        else if (answer.NoOfPlates <= 72)
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner72Plates, null, true);
        }
        else
        {
            cornerCost = (Pricing2)cornerAngle.GetEffectiveCost(context.productionLocation, CostTypes.MxCorner80Plates, null, true);
        }

        answer.PlatePricePerUnit = plateCost * (double)answer.NoOfPlates;
        answer.NozzlePricePerUnit = PricingExtensions.SumMoney(answer.Nozzles, GetNozzleCostA);
        // Unit price is the plates, plus the nozzles, plus two covers, plus four corners. The
        // total multiplies this by the number of units.
        answer.PricePerUnit = answer.PlatePricePerUnit + answer.NozzlePricePerUnit + 2d * coverCost + cornerCost * 4d;
        answer.TotalPrice = answer.PricePerUnit * (double)engineAnswer.TotalUnits;

        return answer;
    }

    /// <summary>
    /// Returns the dry weight per unit and passes the stack height out through maxChangerHeight.
    /// Plate length and cover thickness are converted to inches before they are compared with the
    /// fixed values.
    /// </summary>
    private static Mass GetMaxChangerWeight(ExtendedConstructionAnswer mxAnswer, MxCoverPlate mxCoverPlate, MxCornerAngle mxCornerAngle, ModelPlate modelPlate, ExchangerModel input, int[][] noOfPasses, ModelControl modelControl, HeatExchangerSpec engineAnswer, out Length maxChangerHeight)
    {
        Length plateLength = new Length(LengthType.Inch, modelControl.PlateLength.Convert(LengthType.Inch));
        Length coverWidth = new Length(LengthType.Inch, 4d);
        int hotSideIndex = input.HotSideIndex;
        int coldSideIndex = input.ColdSideIndex;
        double cornerWeightPerFoot = 0d;
        double coverWeightPerFoot = 0d;
        Length cornerLegA = new Length(LengthType.Inch, 1.75);
        Length cornerLegB = new Length(LengthType.Inch, 1.563);
        double passPlateWeight = 5.906;
        Length passPlateThickness = new Length(LengthType.Inch, 0.1406);
        // Nozzle mass is summed over the nozzles already on the answer, so the nozzles must be
        // added before this is called.
        Mass nozzleMass = Measurement.Sum<NozzleInfo, Mass>(mxAnswer.Nozzles, GetNozzleMassA);

        Length gasketThickness;
        Mass gasketMass;
        // The first channel constant name of the first side selects between two gasket thickness
        // and mass pairs.
        if (engineAnswer.ChnlCombination.ChnlConstantNames[0][0].Equals(StringTable.Get(88638)))
        {
            gasketThickness = new Length(LengthType.Inch, 0.05);
            gasketMass = new Mass(MassType.Pounds, 0.04068);
        }
        else
        {
            gasketThickness = new Length(LengthType.Inch, 0.063);
            gasketMass = new Mass(MassType.Pounds, 0.0508);
        }

        int hotPasses = noOfPasses[hotSideIndex].Sum();
        int coldPasses = noOfPasses[coldSideIndex].Sum();
        Length coverThickness = mxCoverPlate.Thickness;
        Length cornerThickness = mxCornerAngle.Thickness;

        // Height is plates plus one gasket between each neighbouring pair plus two covers plus one
        // pass plate per extra pass on each side. For example, 20 plates, 2 hot passes and 1 cold
        // pass give 19 gaskets and one pass plate.
        maxChangerHeight = mxAnswer.NoOfPlates * mxAnswer.PlateThickness.Thickness
            + (mxAnswer.NoOfPlates - 1) * gasketThickness
            + 2d * coverThickness
            + (hotPasses - 1 + (coldPasses - 1)) * passPlateThickness;

        // The thickness must equal one of the listed inch values exactly. Any other value leaves
        // the weight per foot at zero, and so a zero corner weight.
        if (cornerThickness.Convert(LengthType.Inch) == 0.135)
        {
            cornerWeightPerFoot = 5.906;
        }
        else if (cornerThickness.Convert(LengthType.Inch) == 0.1875)
        {
            cornerWeightPerFoot = 7.985;
        }
        else if (cornerThickness.Convert(LengthType.Inch) == 0.25)
        {
            cornerWeightPerFoot = 10.646;
        }

        // As with the corners, a cover thickness that is not listed gives a zero cover weight.
        if (coverThickness.Convert(LengthType.Inch) == 0.25)
        {
            coverWeightPerFoot = 10.65;
        }
        else if (coverThickness.Convert(LengthType.Inch) == 0.375)
        {
            coverWeightPerFoot = 15.97;
        }
        else if (coverThickness.Convert(LengthType.Inch) == 0.5)
        {
            coverWeightPerFoot = 21.29;
        }
        else if (coverThickness.Convert(LengthType.Inch) == 0.625)
        {
            coverWeightPerFoot = 26.63;
        }
        else if (coverThickness.Convert(LengthType.Inch) == 0.75)
        {
            coverWeightPerFoot = 31.94;
        }

        Mass gasketsWeight = (mxAnswer.NoOfPlates - 1) * gasketMass;
        // Plate length in feet × 4-inch width in feet × two covers × weight per foot. A 12-inch
        // plate with 0.25-inch covers gives 1 × 0.333 × 2 × 10.65 ≈ 7.1 lb.
        Mass coverWeight = new Mass(MassType.Pounds, plateLength.Convert(LengthType.Foot) * coverWidth.Convert(LengthType.Foot) * 2d * coverWeightPerFoot);
        // The corner length is the stack height minus both covers, multiplied by the two legs
        // (3.313 in ≈ 0.276 ft) and by four corners.
        Mass cornerWeight = new Mass(MassType.Pounds, (maxChangerHeight.Convert(LengthType.Foot) - 2d * coverThickness.Convert(LengthType.Foot)) * (cornerLegA.Convert(LengthType.Foot) + cornerLegB.Convert(LengthType.Foot)) * 4d * cornerWeightPerFoot);
        Mass passPlatesWeight = new Mass(MassType.Pounds, (hotPasses - 1 + (coldPasses - 1)) * passPlateWeight);
        Mass platesWeight = modelPlate.GetWeight(modelControl) * (double)mxAnswer.NoOfPlates;

        Mass totalWeight = platesWeight + gasketsWeight + coverWeight + cornerWeight + passPlatesWeight + nozzleMass;
        // The summed weight is raised by 5 percent before it is returned.
        totalWeight.Value *= 1.05;
        return totalWeight;
    }
}
