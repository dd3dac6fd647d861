/*
 * Builds the construction result for a chosen plate exchanger model from one engine case answer.
 * GetConstructionAnswer stores the model and performance factor in static fields. It copies each
 * side's two pass groups and two channel groups into 2×2 arrays and derives per-side totals,
 * channel names, double inlet/outlet flags and nozzle positions. It then hands these to a
 * family-specific builder, or falls back to a generic result when construction is overridden, the
 * model is a duplicate, or no family matches. The result is then finished with a flow diverter for
 * PW/SM models and a flow-to-nozzle lookup. GetMaxchangerConstruction is one of those builders and
 * adds plate count, nozzle staggering, dry and operating weight, and cost.
 */
using Common;
using HxData;
using HxData.Model;
using Measurements;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    /// <summary>
    /// Returns a non-null CalcState. Every path ends with ProductionLocation set, and, when
    /// NozzleList is non-null, one nozzle registered for each of hot inlet, hot outlet, cold inlet
    /// and cold outlet.
    /// </summary>
    internal static CalcState GetConstructionAnswer(PlateExchangerCalculator hxCalcResult, GasketMatlCode[] gasketMatlCodes, ExchangerCase engineAnswer)
    {
        ExchangerSpecification input = hxCalcResult.InputData;
        // The selected model is kept in a static field, so it holds the value from the most recent
        // call.
        AreaCalculator2.selectedModel = hxCalcResult.ModelComb.Model;
        ProductionLocation productionLocation = input.ProductionLocation;
        ModelControl modelControl = AreaCalculator2.selectedModel.GetModelControl(productionLocation);
        AreaCalculator2.CachedFactor = input.PerformanceFactor.Value;
        // Arrays are indexed [side][group]; each side carries exactly two pass groups and two
        // matching channel groups taken from the case answer.
        int[][] noOfPasses = new int[][]
        {
        new int[]
        {
            engineAnswer.Sides[0].NoOfPasses[0],
            engineAnswer.Sides[0].NoOfPasses[1]
        },
        new int[]
        {
            engineAnswer.Sides[1].NoOfPasses[0],
            engineAnswer.Sides[1].NoOfPasses[1]
        }
        };
        int[][] noOfChannels = new int[][]
        {
        new int[]
        {
            engineAnswer.Sides[0].NoOfChannels[0],
            engineAnswer.Sides[0].NoOfChannels[1]
        },
        new int[]
        {
            engineAnswer.Sides[1].NoOfChannels[0],
            engineAnswer.Sides[1].NoOfChannels[1]
        }
        };
        int[] totalNoOfChannels;
        bool[] hasDoubleInlet;
        bool[] hasDoubleOutlet;
        string[][] channelNames;
        if (!input.IsSpiral)
        {
            // Each side's total pairs passes with channels per group as a dot product, so passes
            // {2,1} with channels {5,4} give 2×5 + 1×4 = 14.
            totalNoOfChannels = new int[]
            {
            AreaCalculator2.DotProductOfPairs(noOfPasses[0], noOfChannels[0]),
            AreaCalculator2.DotProductOfPairs(noOfPasses[1], noOfChannels[1])
            };
            channelNames = new string[][]
            {
            new string[]
            {
                hxCalcResult.ChannelComb.ChnlConstants[0][0].chnlName,
                hxCalcResult.ChannelComb.ChnlConstants[0][1].chnlName
            },
            new string[]
            {
                hxCalcResult.ChannelComb.ChnlConstants[1][0].chnlName,
                hxCalcResult.ChannelComb.ChnlConstants[1][1].chnlName
            }
            };
            hasDoubleInlet = new bool[]
            {
               engineAnswer.Sides[0].HasDoubleInlet,
               engineAnswer.Sides[1].HasDoubleInlet
            };
            hasDoubleOutlet = new bool[]
            {
               engineAnswer.Sides[0].HasDoubleOutlet,
               engineAnswer.Sides[1].HasDoubleOutlet
            };
        }
        else
        {
            // Spiral models leave zero counts and false flags here, and take the case's empty
            // channel names per side.
            totalNoOfChannels = new int[2];
            hasDoubleInlet = new bool[2];
            hasDoubleOutlet = new bool[2];
            channelNames = new string[][] { engineAnswer.Sides[0].ChannelName, engineAnswer.Sides[1].ChannelName };
        }
        // The hot side counts as changing state only when its inlet and outlet vapor qualities are
        // different objects (compared by reference, not by value) and neither is open.
        bool hasStateChange = !object.ReferenceEquals(engineAnswer.Sides[input.HotSideIndex].InletVaporQuality, engineAnswer.Sides[input.HotSideIndex].OutletVaporQuality) && !engineAnswer.Sides[input.HotSideIndex].InletVaporQuality.IsValueOpen && !engineAnswer.Sides[input.HotSideIndex].OutletVaporQuality.IsValueOpen;
        // Pass counts are summed per side, and the hot side's values are passed first, then the
        // complement side's.
        Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations = NozzleLayout.GetNozzleLocations(hxCalcResult.ModelComb, noOfPasses[input.HotSideIndex].Sum(), noOfPasses[input.ComplementSideIndex].Sum(), totalNoOfChannels[input.HotSideIndex], totalNoOfChannels[input.ComplementSideIndex], input.FlowDirectionFluid, hasStateChange);
        CalcState answer = null;
        // When construction is overridden or the model is a duplicate, no builder runs and the
        // generic result below is used.
        if (!input.OverrideConstruction && !AreaCalculator2.selectedModel.IsDuplicate)
        {
            // This family code test comes before the PW/SM test, so a model meeting both goes to
            // the SuperChanger builder.
            if (AreaCalculator2.selectedModel.FamilyCode.code < 30)
            {
                answer = AreaCalculator2.GetSuperChangerConstruction(hxCalcResult, gasketMatlCodes, engineAnswer, input, AreaCalculator2.selectedModel, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
            }
            else if (AreaCalculator2.selectedModel.IsPWOrSM)
            {
                // PW/SM models split into modular and non-modular builders on the input's modular
                // flag.
                if (input.IsModular)
                {
                    answer = AreaCalculator2.GetModularSPWConstruction(hxCalcResult, engineAnswer, input, AreaCalculator2.selectedModel, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
                }
                else
                {
                    answer = AreaCalculator2.GetSPWConstruction(hxCalcResult, engineAnswer, input, AreaCalculator2.selectedModel, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
                }
            }
            else if (AreaCalculator2.selectedModel.FamilyCode.Code == FamilyCodes.Maxchanger)
            {
                answer = AreaCalculator2.GetMaxchangerConstruction(hxCalcResult, engineAnswer, input, AreaCalculator2.selectedModel, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, hasDoubleInlet, hasDoubleOutlet, nozzleLocations);
            }
            else if (AreaCalculator2.selectedModel.FamilyCode.Code == FamilyCodes.SpiralTypeA)
            {
                // The spiral builder takes the input's double-shell nozzle flag instead of the
                // per-side double inlet and outlet arrays.
                answer = AreaCalculator2.GetSpiralConstruction(hxCalcResult, engineAnswer, input, AreaCalculator2.selectedModel, productionLocation, modelControl, noOfPasses, noOfChannels, totalNoOfChannels, channelNames, input.SpiralDoubleShellNozzle, nozzleLocations);
            }
        }
        // This also catches families that match no branch above.
        if (answer == null)
        {
            // The generic plate count is both sides' channel totals plus one; totals of 14 and 13
            // give 28 plates.
            answer = new CalcState
            {
                NoOfPlates = AreaCalculator2.DotProductOfPairs(engineAnswer.Sides[0].NoOfPasses, engineAnswer.Sides[0].NoOfChannels) + AreaCalculator2.DotProductOfPairs(engineAnswer.Sides[1].NoOfPasses, engineAnswer.Sides[1].NoOfChannels) + 1,
                ModelComb = hxCalcResult.ModelComb,
                PlateThickness = hxCalcResult.PlateThickness,
                PlateMatl = hxCalcResult.PlateMatlCode
            };
            // The generic result still gets its nozzles from the same GetNozzles call the builders
            // use, with the locations computed above.
            answer.NozzleList.AddRange(AreaCalculator2.GetNozzles(hxCalcResult, engineAnswer, input, AreaCalculator2.selectedModel, productionLocation, modelControl, nozzleLocations, channelNames));
        }
        if (AreaCalculator2.selectedModel.IsPWOrSM)
        {
            // The channel-constants side is chosen by whether side 0's first channel name ends
            // with a string-table text. The diverter is then read from group 0 of that side.
            int chnlIndex = channelNames[0][0].EndsWith(StringTable.GetText2(10202)) ? 0 : 1;
            FlowDiverter flowDiverter = hxCalcResult.ChannelComb.ChnlConstants[chnlIndex][0].FlowDiverter;
            if (flowDiverter != null)
            {
                answer.flowDiverter = flowDiverter.flowDiverter;
            }
        }
        // First throws InvalidOperationException if no nozzle matches a flow, so every result
        // reaching this point must hold all four flow nozzles.
        if (answer.NozzleList != null)
        {
            answer.NozzleList.flowLookup.Add(NozzleFlow.HotInlet, answer.NozzleList.First(AreaCalculator2.IsHotInletFlow));
            answer.NozzleList.flowLookup.Add(NozzleFlow.HotOutlet, answer.NozzleList.First(AreaCalculator2.IsHotOutletFlow));
            answer.NozzleList.flowLookup.Add(NozzleFlow.ColdInlet, answer.NozzleList.First(AreaCalculator2.IsColdInletFlow));
            answer.NozzleList.flowLookup.Add(NozzleFlow.ColdOutlet, answer.NozzleList.First(AreaCalculator2.IsColdOutletFlow));
        }
        // Set last so it applies to builder and generic results alike.
        answer.ProductionLocation = productionLocation;
        return answer;
    }

    /// <summary>
    /// Maxchanger builder. It fills plates and nozzles, marks staggered nozzle pairs as extended,
    /// computes dry and operating weight, and prices plates, nozzles, two cover plates and four
    /// corner angles per unit and for all units.
    /// </summary>
    private static CalcState GetMaxchangerConstruction(PlateExchangerCalculator hxCalcResult, ExchangerCase engineAnswer, ExchangerSpecification input, Model model, ProductionLocation productionLocation, ModelControl modelControl, int[][] noOfPasses, int[][] noOfChannels, int[] totalNoOfChannels, string[][] channelNames, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
    {
        ExtendedConstructionAnswer answer = new ExtendedConstructionAnswer();
        answer.ModelComb = hxCalcResult.ModelComb;
        // First throws if the model has no plate in the calculated plate material.
        ModelPlate modelPlate = (from p in model.ModelPlates
                                 where p.MetalMatlCode == hxCalcResult.PlateMatlCode
                                 select p).First<ModelPlate>();
        MxCoverPlate coverPlate = hxCalcResult.CoverPlate;
        MxCornerAngle mxCornerAngle = hxCalcResult.CornerAngle;
        answer.PlateThickness = hxCalcResult.PlateThickness;
        answer.PlateMatl = hxCalcResult.PlateMatlCode;
        answer.CornerAngleDescription = hxCalcResult.CornerAngle.descr;
        answer.CoverPlateDescription = hxCalcResult.CoverPlate.descr;
        // Unlike the generic result, no extra plate is added: passes {2,1}×channels {5,4} and
        // {1,1}×{6,7} give 14 + 13 = 27 plates.
        answer.NoOfPlates = noOfPasses[0][0] * noOfChannels[0][0] + noOfPasses[0][1] * noOfChannels[0][1] + noOfPasses[1][0] * noOfChannels[1][0] + noOfPasses[1][1] * noOfChannels[1][1];
        answer.NozzleList.AddRange(AreaCalculator2.GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, nozzleLocations, channelNames));
        bool hasStateChange = !object.ReferenceEquals(engineAnswer.Sides[input.HotSideIndex].InletVaporQuality, engineAnswer.Sides[input.HotSideIndex].OutletVaporQuality) && !engineAnswer.Sides[input.HotSideIndex].InletVaporQuality.IsValueOpen && !engineAnswer.Sides[input.HotSideIndex].OutletVaporQuality.IsValueOpen;
        nozzleLocations = NozzleLayout.GetNozzleLocations(hxCalcResult.ModelComb, noOfPasses[input.HotSideIndex].Sum(), noOfPasses[input.ComplementSideIndex].Sum(), noOfChannels[input.HotSideIndex].Sum(), noOfChannels[input.ComplementSideIndex].Sum(), input.FlowDirectionFluid, hasStateChange);
        // Nozzles are split into those on sides one/four and those on sides two/three, each
        // ordered by location.
        List<Nozzle2> sideOneFourNozzles = answer.NozzleList.Where(AreaCalculator2.IsSideOneOrFour).OrderBy(AreaCalculator2.GetNozzleLocation1).ToList();
        List<Nozzle2> sideTwoThreeNozzles = answer.NozzleList.Where(AreaCalculator2.IsSideTwoOrThree).OrderBy(AreaCalculator2.GetNozzleLocation2).ToList();
        // The extension check only runs when a side pair holds exactly two nozzles and both pass
        // the stagger test. Otherwise their extended state is left as GetNozzles produced it.
        if (sideOneFourNozzles.Count == 2 && sideOneFourNozzles.All(AreaCalculator2.NeedsStaggerCheck))
        {
            // SetIsExtended decides from the flange data, the model's staggered nozzle projection
            // and its horizontal port distance.
            Nozzle2.SetIsExtended(hxCalcResult.CalcContext.FlangeInfos, sideOneFourNozzles[0], sideOneFourNozzles[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
        }
        if (sideTwoThreeNozzles.Count == 2 && sideTwoThreeNozzles.All(AreaCalculator2.NeedsStaggerCheckAlt))
        {
            Nozzle2.SetIsExtended(hxCalcResult.CalcContext.FlangeInfos, sideTwoThreeNozzles[0], sideTwoThreeNozzles[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
        }
        Length plateLength;
        answer.Weight = AreaCalculator2.GetMaxChangerWeight(answer, coverPlate, mxCornerAngle, modelPlate, input, noOfPasses, modelControl, engineAnswer, out plateLength);
        // Fluid mass per side is its volume in cubic meters times the larger of the inlet and
        // outlet Tertiary densities in kg/m³; 0.02 m³ at 1000 kg/m³ adds 20 kg.
        for (int side = 0; side < 2; side++)
        {
            ChannelSpec channelSpec = input.Sides[side];
            AnswerSideModel channelState = engineAnswer.Sides[side];
            Density density = Measurement.Max(channelSpec.FluidInfo.GetDensity(channelState.Inlet, channelState.InletVaporQuality).Tertiary, channelSpec.FluidInfo.GetDensity(channelState.Outlet, channelState.OutletVaporQuality).Tertiary);
            Mass fluidMass = new Mass(MassType.KiloGrams, engineAnswer.Sides[side].Volume.Convert(VolumeType.CubicMeters) * density.Convert(DensityType.KG_MT3));
            answer.OperatingWeight += fluidMass;
        }
        // The dry weight is added after both fluid masses, so OperatingWeight is fluids plus
        // metal.
        answer.OperatingWeight += answer.Weight;
        // Model plate lengths up to 13 inches price the shorter cover; anything longer prices the
        // longer one.
        CostTypes coverCostType = modelControl.PlateLength.Convert(LengthType.Inch) <= 13.0 ? CostTypes.Mx12LongCover : CostTypes.Mx24LongCover;
        Pricing plateCost = (Pricing)modelPlate.GetEffectiveBaseCost(productionLocation, null);
        Pricing coverPlateCost = (Pricing)coverPlate.GetEffectiveCost(productionLocation, coverCostType, null, true);
        Pricing cornerAngleCost;
        // The corner angle price uses the smallest plate-count band that covers the plate count,
        // so 30 plates price as the 40-plate band. Any count above 72 uses the 80-plate band.
        if (answer.NoOfPlates <= 12)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner12Plates, null, true);
        }
        else if (answer.NoOfPlates <= 20)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner20Plates, null, true);
        }
        else if (answer.NoOfPlates <= 28)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner28Plates, null, true);
        }
        else if (answer.NoOfPlates <= 40)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner40Plates, null, true);
        }
        else if (answer.NoOfPlates <= 48)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner48Plates, null, true);
        }
        else if (answer.NoOfPlates <= 56)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner56Plates, null, true);
        }
        else if (answer.NoOfPlates <= 64)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner64Plates, null, true);
        }
        else if (answer.NoOfPlates <= 72)
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner72Plates, null, true);
        }
        else
        {
            cornerAngleCost = (Pricing)mxCornerAngle.GetEffectiveCost(productionLocation, CostTypes.MxCorner80Plates, null, true);
        }
        // Plate cost is the location's effective base cost per plate times the plate count.
        answer.PlateCost = plateCost * (double)answer.NoOfPlates;
        answer.NozzleCost = PricingExtensions.SumAmountsBy(answer.NozzleList, AreaCalculator2.GetNozzlePrice);
        // Material cost counts two cover plates and four corner angles on top of the plates and
        // every nozzle's price.
        answer.ConstructionMaterialCost = answer.PlateCost + answer.NozzleCost + 2.0 * coverPlateCost + cornerAngleCost * 4.0;
        // Client cost scales the single-unit material cost by the case's total units, so 3 units
        // triple it.
        answer.ClientCost = answer.ConstructionMaterialCost * (double)engineAnswer.TotalUnits;
        return answer;
    }
}
