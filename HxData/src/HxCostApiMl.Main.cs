/*
 * Prices one spiral heat exchanger unit. It takes the rating result, the design answer and the
 * input spec, sizes each steel part, derives dry and flooded weights, and sums material, labor and
 * other costs into a SpiralDesign whose Breakdown is a filled HeatExchangerCostReport. The steps
 * run in a fixed order because later sizes read earlier ones: the shell wall sets the flange, the
 * flange sets the cover diameter, and the cover thickness sets the body flange width. A
 * PlateCostCalculator carries the location, the source objects and a MinimumLength that is used
 * first as a filter bound and then as the flange width. The method also writes side volumes into
 * the design answer and may replace the input's end cover material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using HxMiddleLayer.Spiral;
using Measurements;
using EngineeringStandards = HxData.Model.EngineeringStandards;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    /// <summary>
    /// Builds and returns the SpiralDesign for one unit. Weights, price and the breakdown are per
    /// unit, except TotalPrice, which is multiplied by engineAnswer.TotalUnits at the end.
    /// </summary>
    private static ConstructionQuote GetSpiralConstruction(
    ExchangerRating hxCalcResult,
    HeatExchangerSpec engineAnswer,
    ExchangerModel input,
    HxData.Model.Model model,
    ProductionLocation productionLocation,
    ModelControl modelControl,
    Int32[][] noOfPasses,
    Int32[][] noOfChannels,
    Int32[] totalNoOfChannels,
    String[][] channelNames,
    bool hasDoubleShellNozzle,
    Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
    {
        // PlateAssembly, EndCoverSource and productionLocation are set first, so they are already
        // in place when the calculator's filter and cost methods are handed to the plate and
        // gasket queries below.
        var plateCalculator = new PlateCostCalculator();
        plateCalculator.PlateAssembly = hxCalcResult;
        plateCalculator.EndCoverSource = input;
        plateCalculator.productionLocation = productionLocation;
        // The design object collects every sized dimension and weight. Assigning the report to
        // Breakdown here means the cost fields written at the end can be reached from the returned
        // design.
        var shellAndTubeDetail = new SpiralDesign();
        var costReport = new HeatExchangerCostReport();
        shellAndTubeDetail.Breakdown = costReport;
        shellAndTubeDetail.ModelComb = hxCalcResult.ModelComb;
        shellAndTubeDetail.PlateMatl = hxCalcResult.PlateMatlCode;
        shellAndTubeDetail.PlateThickness = hxCalcResult.PlateThickness;
        shellAndTubeDetail.CoreDiameter = engineAnswer.CoreDiameter;
        shellAndTubeDetail.ExternalSpiralDiameter = engineAnswer.ExternalSpiralDiameter;
        shellAndTubeDetail.SpiralPlateLength = engineAnswer.SpiralPlateLength;
        shellAndTubeDetail.SpiralPlateWidth = engineAnswer.SpiralPlateWidth;
        // This is the density of the rating's plate material. It weighs the spiral plate, the
        // studs and the ribs, while other parts read PlateMatl.Density, which was set from the
        // same PlateMatlCode.
        var usedMatl = hxCalcResult.PlateMatlCode.Density;
        // This is the allowable stress at the design temperature. The shell wall check and both
        // nozzle pipe wall checks share it.
        var matlSigmaAllowStress = shellAndTubeDetail.PlateMatl.MatlAllowableStress.GetPressure(input.TemperatureTend);
        // This is the standard thickness list. Every required thickness below is rounded up into
        // it, and the body flange width is also picked from it.
        var thicknesses = GetStandardThicknesses();
        var engineeringStandard = input.EngineeringStandard.Standard;
        // A fixed value, passed as the last argument of CalculateSpiralOuterDiameter.
        const Double maximumStress = 5;
        ScheduleNominalSize coldInlet;
        ScheduleNominalSize coldOutlet;

        // Chooses the nozzle sizes that size the two end covers. Counter-current flow with
        // NozzleArrangement 0 takes the inlet of NozzleSizes[0] and the outlet of NozzleSizes[1].
        // Counter-current flow with any other arrangement takes the outlet of the first and the
        // inlet of the second. Any other flow direction takes both inlets. NozzleSizes needs at
        // least two entries.
        if (input.OutletShellNozzlePosition == FlowDirectionFluid.CounterCurrent)
        {
            if (input.NozzleArrangement == 0)
            {
                coldInlet = hxCalcResult.NozzleSizes[0].Inlet;
                coldOutlet = hxCalcResult.NozzleSizes[1].Outlet;
            }
            else
            {
                coldInlet = hxCalcResult.NozzleSizes[0].Outlet;
                coldOutlet = hxCalcResult.NozzleSizes[1].Inlet;
            }
        }
        else
        {
            coldInlet = hxCalcResult.NozzleSizes[0].Inlet;
            coldOutlet = hxCalcResult.NozzleSizes[1].Inlet;
        }

        // Takes the first model plate matching the rating's plate material code; First throws
        // InvalidOperationException when none matches. This plate is the basis of the main
        // material price.
        var plate = model.ModelPlates.Where(plateCalculator.MatchesPlateMaterialCode).First();

        ModelPlate endCover;
        // A codeId of -1 lets the code choose the end cover: the cheapest plate that passes the
        // thickness filter, ordered by GetPlateCost. Otherwise the first plate matching the
        // requested cover material is used. Either branch throws if no plate qualifies.
        if (input.endCoverMaterial.codeId == -1)
        {
            endCover = model.ModelPlates.Where(plateCalculator.MatchesPlateThickness)
                            .OrderBy(plateCalculator.GetPlateCost).First();
        }
        else
        {
            endCover = model.ModelPlates.Where(plateCalculator.MatchesEndCoverMaterial).First();
        }

        // Picks the plate whose matlCodeId equals 5; it prices the support legs further down.
        // FirstOrDefault yields null when there is none, and its MetalMatlCode is still read
        // later, so a model without such a plate cannot finish pricing.
        ModelPlate plateMaterial =
                model.ModelPlates.Where(matl => matl.matlCodeId == 5)
                     .FirstOrDefault();
        // Picks the cheapest gasket available at the production location; two of them are priced
        // later.
        ModelGasket gasket = model.ModelGaskets.Where(plateCalculator.IsInLocation)
                         .OrderBy(plateCalculator.GetGasketCost)
                         .First();

        // The nozzles are built before any weight is summed. Later code indexes Nozzles[0] and
        // Nozzles[2], so at least three must come back.
        shellAndTubeDetail.Nozzles.AddRange(GetNozzles(hxCalcResult,
                                                       engineAnswer,
                                                       input,
                                                       model,
                                                       productionLocation,
                                                       modelControl,
                                                       nozzleLocations,
                                                       channelNames));
        shellAndTubeDetail.SpiralPlateLength = engineAnswer.SpiralPlateLength;
        shellAndTubeDetail.SpiralPlateWidth = engineAnswer.SpiralPlateWidth;
        // Sums the nozzle mass over every nozzle with GetNozzleMassD. The total goes straight into
        // the dry unit weight.
        var nozzleWeight = Measurement.Sum<NozzleInfo, Mass>(shellAndTubeDetail.Nozzles, GetNozzleMassD);

        // The core tube wall is the reinforcement thickness in millimetres rounded by
        // RoundToStandardSize, with a floor of 5 mm, so a rounded result of 3 mm still gives 5 mm.
        var coreTubeThickness = new Length(LengthType.MilliMeter,
                                           Math.Max(5d, RoundToStandardSize(CalculateReinforcementThickness(shellAndTubeDetail, hxCalcResult, engineAnswer, input).Convert(LengthType.MilliMeter))));
        // The tube weight is the mean circumference times the wall times the width times the
        // density. Example: a 0.3 m core, a 0.005 m wall, a 1 m width and 8000 kg/m³ give 0.295 ×
        // π × 0.005 × 1 × 8000 ≈ 37.1 kg.
        var coreTubeWeight = new Mass(MassType.KiloGrams,
                                      (engineAnswer.CoreDiameter.Convert(LengthType.Meter) - coreTubeThickness.Convert(LengthType.Meter)) * Math.PI *
                                      coreTubeThickness.Convert(LengthType.Meter) *
                                      engineAnswer.SpiralPlateWidth.Convert(LengthType.Meter) *
                                      shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3));
        // The 10 % allowance applies only to the purchased material priced below; the dry unit
        // weight uses the bare weight. The same split holds for the other allowance variants.
        var coreTubeWeightWithAllowance = coreTubeWeight * 1.1;

        // The centre piece thickness is the governing stress result plus 1, taken as millimetres
        // and rounded up to the next standard thickness.
        var centerPieceThickness = new Length(LengthType.MilliMeter,
                                              RoundUpToStandardThickness(new Length(LengthType.MilliMeter, CalculateGoverningStress(shellAndTubeDetail, hxCalcResult, engineAnswer, input) + 1d),
                                                                          thicknesses).Convert(LengthType.MilliMeter));
        // The centre piece diameter is 8/6 of the core diameter, so a 0.3 m core gives 0.4 m.
        var centerPieceDiameter = engineAnswer.CoreDiameter.Convert(LengthType.Meter) * 8d / 6d;
        // Weighs half a ring (divided by 2) with the same mean-diameter formula as the core tube,
        // over the plate width less 0.1 m.
        var centerPieceWeight = new Mass(MassType.KiloGrams,
                                         (centerPieceDiameter - centerPieceThickness.Convert(LengthType.Meter)) * Math.PI *
                                         centerPieceThickness.Convert(LengthType.Meter) *
                                         (engineAnswer.SpiralPlateWidth.Convert(LengthType.Meter) - 0.1) *
                                         shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3) / 2d);
        var centerPieceWeightWithAllowance = centerPieceWeight * 1.1;

        // Dividing by cos 30° stretches the core diameter by about 1.155, so 300 mm becomes about
        // 346.4 mm. This span drives both the thickness and the weight of the core cover.
        var coreCoverSpan = new Length(LengthType.MilliMeter, engineAnswer.CoreDiameter.Convert(LengthType.MilliMeter) / Math.Cos(Math.PI / 6.0));
        // The required core cover thickness comes from ComputeIntermediateValue. It gets 0.65 of
        // the span as its length input, the design pressure in bar gauge and the allowable stress
        // in MPa gauge. The result is rounded up into the standard list.
        var coreCoverThickness = RoundUpToStandardThickness(
            new Length(LengthType.MilliMeter,
                       ComputeIntermediateValue(0.45,
                                                EvaluateSeriesRatio(0.65 * coreCoverSpan.Convert(LengthType.MilliMeter), coreCoverSpan.Convert(LengthType.MilliMeter)),
                                                0.65 * coreCoverSpan.Convert(LengthType.MilliMeter),
                                                input.DynamicCaseMaximumPressure.Convert(PressureType.BarGauge),
                                                shellAndTubeDetail.PlateMatl.MatlAllowableStress.GetPressure(input.TemperatureTend).Convert(PressureType.MegapascalsGauge),
                                                1.5,
                                                input.NozzleLocationMaximumOffset.Convert(LengthType.MilliMeter),
                                                input.NozzleLocationCorrosionAllowance.Convert(LengthType.MilliMeter))),
            thicknesses);
        // Weighs two discs: 0.785 approximates π/4, so this is 2 × span² × π/4 × thickness ×
        // density.
        var coreCoverWeight = new Mass(MassType.KiloGrams,
                                       2d * Math.Pow(coreCoverSpan.Convert(LengthType.Meter), 2d) * 0.785 *
                                       coreCoverThickness.Convert(LengthType.Meter) *
                                       shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3));
        // The cost weight repeats the disc formula with 1.1 as the area factor in place of 0.785,
        // rather than scaling the bare weight.
        var coreCoverWeightWithAllowance = new Mass(MassType.KiloGrams,
                                                    2d * Math.Pow(coreCoverSpan.Convert(LengthType.Meter), 2d) * 1.1 *
                                                    coreCoverThickness.Convert(LengthType.Meter) *
                                                    shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3));

        // The plate volume is length × (width × NumberOfPlates) × thickness. Two plates of 20 m by
        // 1 m at 1 mm give 0.04 m³, which is 320 kg at 8000 kg/m³.
        var spiralPlateWeight = new Mass(MassType.KiloGrams,
                                         shellAndTubeDetail.SpiralPlateLength.Convert(LengthType.Meter) *
                                         (shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.Meter) * input.NumberOfPlates) *
                                         shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.Meter) *
                                         usedMatl.Convert(DensityType.KG_MT3));
        // The plate carries a 5 % allowance, smaller than the 10 % used for the formed parts.
        var spiralPlateWeightWithAllowance = spiralPlateWeight * 1.05;

        // Each pitch keeps the unit of the matching input entry but takes its number from the
        // design answer. Index 0 belongs to side 1 and index 1 to side 2.
        var side1LengthStudPitch = new Length(input.LengthStudPitches[0].MeasurementUOM, engineAnswer.Side1LengthStudPitch.Value);
        var side1WidthStudPitch = new Length(input.WidthStudPitches[0].MeasurementUOM, engineAnswer.Side1WidthStudPitch.Value);
        var side2LengthStudPitch = new Length(input.LengthStudPitches[1].MeasurementUOM, engineAnswer.Side2LengthStudPitch.Value);
        var side2WidthStudPitch = new Length(input.WidthStudPitches[1].MeasurementUOM, engineAnswer.Side2WidthStudPitch.Value);

        // The studs on each side form a grid. Rows along the coil: area / width / 2 / width pitch,
        // rounded, plus 1. Columns across the width: width / length pitch passed to
        // Convert.ToInt32, which rounds to nearest, plus 1. Example: 50 m², a 1 m width and both
        // pitches at 0.07 m give (357 + 1) × (14 + 1) = 5370 studs.
        var side1StudCount = (Convert.ToInt32(Math.Round(engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd) /
                                                         shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.Meter) / 2d /
                                                         side1WidthStudPitch.Convert(LengthType.Meter))) + 1) *
                             (Convert.ToInt32(shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.Meter) /
                                              side1LengthStudPitch.Convert(LengthType.Meter)) + 1);
        // The same grid for side 2, with side 2's own pitches.
        var side2StudCount = (Convert.ToInt32(Math.Round(engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd) /
                                                         shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.Meter) / 2d /
                                                         side2WidthStudPitch.Convert(LengthType.Meter))) + 1) *
                             (Convert.ToInt32(shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.Meter) /
                                              side2LengthStudPitch.Convert(LengthType.Meter)) + 1);
        var totalStudCount = side1StudCount + side2StudCount;

        // The diameter comes from the first StudDiameters entry and the length from the first
        // channel spacing. One stud size is used to weigh the studs of both sides, while pricing
        // later uses each side's own diameter.
        var studDiameter = new Length(input.StudDiameters.FirstOrDefault().MeasurementUOM, input.StudDiameters.FirstOrDefault().Value);
        var studLength = new Length(hxCalcResult.ChannelSpacing[0].MeasurementUOM, hxCalcResult.ChannelSpacing[0].Value);
        // Uses the solid cylinder volume π d² / 4 × length. The weight multiplies it by the
        // combined stud count and the plate density.
        var studVolume = new Volume(VolumeType.CubicMeters,
                                    Math.PI * Math.Pow(studDiameter.Convert(LengthType.Meter), 2d) / 4d * studLength.Convert(LengthType.Meter));
        var studWeight = new Mass(MassType.KiloGrams,
                                  totalStudCount * studVolume.Convert(VolumeType.CubicMeters) * usedMatl.Convert(DensityType.KG_MT3));

        // Finds the outer diameter of the wound coil from the area, the core, both channel
        // spacings, the plate thickness and the width. It becomes the shell's inside diameter and
        // also sets the fluid volume computed below.
        var spiralOuterDiameter = CalculateSpiralOuterDiameter(engineAnswer.HeatTransferArea,
                                                               shellAndTubeDetail.CoreDiameter,
                                                               hxCalcResult.ChannelSpacing[0],
                                                               hxCalcResult.ChannelSpacing[1],
                                                               shellAndTubeDetail.PlateThickness.Thickness,
                                                               shellAndTubeDetail.SpiralPlateWidth,
                                                               maximumStress);
        // Finds the required shell wall for the design pressure over the coil diameter and width,
        // using the input's tolerance and offset and the unit count.
        var requiredShellThickness = CalculateRequiredThickness(input.ProductionLocation,
                                                                input.DynamicCaseMaximumPressure,
                                                                shellAndTubeDetail.SpiralPlateWidth,
                                                                spiralOuterDiameter,
                                                                matlSigmaAllowStress,
                                                                engineeringStandard,
                                                                input.ShellTolerance,
                                                                input.NozzleLocationMaximumOffset,
                                                                engineAnswer.TotalUnits);
        // The rounded-up wall is stored on the design and sets the shell outside diameter as the
        // coil diameter plus twice the wall. For example, 1.2 m with a 10 mm wall gives 1.22 m.
        var shellThickness = RoundUpToStandardThickness(requiredShellThickness, thicknesses);
        shellAndTubeDetail.ShellThickness = shellThickness;
        var shellOutsideDiameter = new Length(LengthType.Meter,
                                              spiralOuterDiameter.Convert(LengthType.Meter) + 2d * shellThickness.Convert(LengthType.Meter));
        shellAndTubeDetail.ShellOutsideDiameter = shellOutsideDiameter;
        // The shell is as long as the plate is wide, and its weight is a ring between the coil
        // diameter and the shell OD.
        var shellLength = shellAndTubeDetail.SpiralPlateWidth;
        var shellWeight = CalculateWeight(shellLength, spiralOuterDiameter, shellOutsideDiameter, shellAndTubeDetail.PlateMatl);
        var shellWeightWithAllowance = shellWeight * 1.1;

        // The body flange is as thick as the shell wall but at least 20 mm, so a 12 mm shell still
        // gets a 20 mm flange.
        var minimumFlangeThickness = new Length(LengthType.MilliMeter, 20d);
        var bodyFlangeThickness = new Length(LengthType.Meter,
                                             Math.Max(shellThickness.Convert(LengthType.Meter), minimumFlangeThickness.Convert(LengthType.Meter)));
        shellAndTubeDetail.BodyFlangeThickness = bodyFlangeThickness;
        // The flange outside diameter is the shell OD plus twice the flange thickness, and both
        // covers take this same diameter.
        var flangeOutsideDiameter = new Length(LengthType.Meter,
                                               shellOutsideDiameter.Convert(LengthType.Meter) + 2d * bodyFlangeThickness.Convert(LengthType.Meter));
        var coverDiameter = flangeOutsideDiameter;

        // Each cover is sized against one of the two nozzle sizes chosen near the top. The thicker
        // of the two results is used for both covers, so 60 mm on one side beats 45 mm on the
        // other.
        var coverThicknessSide1 = CalculateSpiralCoverRequiredThickness(engineeringStandard, input.TemperatureTend, input.DynamicCaseMaximumPressure,
                                                                        shellOutsideDiameter, coldInlet, coverDiameter, bodyFlangeThickness,
                                                                        endCover, thicknesses, input.EndCoverCorrosionAllowance);
        var coverThicknessSide2 = CalculateSpiralCoverRequiredThickness(engineeringStandard, input.TemperatureTend, input.DynamicCaseMaximumPressure,
                                                                        shellOutsideDiameter, coldOutlet, coverDiameter, bodyFlangeThickness,
                                                                        endCover, thicknesses, input.EndCoverCorrosionAllowance);
        var endCoverThickness = new Length(LengthType.MilliMeter,
                                           Math.Max(coverThicknessSide1.Convert(LengthType.MilliMeter), coverThicknessSide2.Convert(LengthType.MilliMeter)));
        shellAndTubeDetail.EndCoverThickness = endCoverThickness;
        // The cover weight reads no material density: thickness in mm × diameter² in m² × 8. This
        // equals a D by D square at 8000 kg/m³.
        var endCoverWeight = new Mass(MassType.KiloGrams,
                                      endCoverThickness.Convert(LengthType.MilliMeter) * Math.Pow(coverDiameter.Convert(LengthType.Meter), 2d) * 8d);
        // There are two covers, and the lining weight is doubled the same way. The lining counts
        // only when the cover is carbon steel.
        var endCoversWeight = 2d * endCoverWeight;
        var endCoverLiningWeight = CalculateEndCoverLiningWeight(shellLength, shellAndTubeDetail.SpiralPlateWidth, flangeOutsideDiameter, shellAndTubeDetail.PlateMatl);
        var endCoverLiningsWeight = 2d * endCoverLiningWeight;

        // Sets the lower bound for the body flange width: 44.5 mm plus half of the cover thickness
        // above 50 mm. A 60 mm cover gives 49.5 mm and a 40 mm cover gives 39.5 mm.
        plateCalculator.MinimumLength = new Length(LengthType.MilliMeter, 44.5 + (endCoverThickness.Convert(LengthType.MilliMeter) - 50d) / 2d);
        // The candidates are standard thicknesses passing IsAtLeastMinimumLength, smallest first.
        // The query is deferred and runs for both Count and FirstOrDefault. MinimumLength is
        // replaced only after FirstOrDefault returns, so both runs see the same calculator state.
        var candidateWidths = thicknesses.Where(plateCalculator.IsAtLeastMinimumLength).OrderBy(ConvertLengthToMeters);
        // With no candidate, the width falls back to 250 mm.
        if (candidateWidths.Count() != 0)
        {
            plateCalculator.MinimumLength = candidateWidths.FirstOrDefault();
        }
        else
        {
            plateCalculator.MinimumLength = new Length(LengthType.MilliMeter, 250d);
        }
        // From here on, MinimumLength means the body flange width. The flange weights, the nozzle
        // pipe length and the channel depth labor all read it.
        shellAndTubeDetail.BodyFlangeWidth = plateCalculator.MinimumLength;

        // There is one flange at each end of the shell.
        var flangeCount = 2;
        // The flange weight for the dry unit weight is two rings of the flange width, each
        // spanning the shell OD to the flange OD.
        var bodyFlangeWeight = new Mass(MassType.KiloGrams,
                                        flangeCount * CalculateWeight(plateCalculator.MinimumLength, shellOutsideDiameter, flangeOutsideDiameter, shellAndTubeDetail.PlateMatl).Convert(MassType.KiloGrams));
        // Weighs the flange bar stock for pricing: mean circumference plus 0.6 m, times width,
        // thickness and density, for two flanges. Only bodyFlangeCost uses this weight; the unit
        // weight uses the ring weight above.
        var flangeBarWeight = new Mass(MassType.KiloGrams,
                                       ((shellOutsideDiameter.Convert(LengthType.Meter) + bodyFlangeThickness.Convert(LengthType.Meter)) * Math.PI + 0.6) *
                                       plateCalculator.MinimumLength.Convert(LengthType.Meter) *
                                       bodyFlangeThickness.Convert(LengthType.Meter) *
                                       shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3)) * 2d;

        // Computes the cover deflection under design pressure over the diameter less the flange
        // thickness, with 1.8 as a fixed factor, and rounds it up to a standard thickness. The
        // rounded value only decides whether stiffening is added.
        var coverDeflection = RoundUpToStandardThickness(
            new Length(LengthType.MilliMeter,
                       CoverDeflection(input.DynamicCaseMaximumPressure.Convert(PressureType.BarGauge),
                                       (coverDiameter - bodyFlangeThickness).Convert(LengthType.MilliMeter),
                                       1.8, endCover, input.TemperatureTend)),
            GetStandardThicknesses());
        // A deflection above 90 mm adds 24 ribs and 2 arms. At 90 mm or below neither is added, so
        // their weights and costs come out as zero.
        var ribCount = coverDeflection > new Length(LengthType.MilliMeter, 90d) ? 24 : 0;
        var armCount = 0;
        if (ribCount > 0)
        {
            armCount = 2;
        }

        // The stiffener check uses a span of the shell OD plus the flange thickness, a cover 3 mm
        // thinner than designed, and the cover material's elastic modulus at design temperature.
        var stiffenerSpan = new Length(LengthType.MilliMeter,
                                       shellOutsideDiameter.Convert(LengthType.MilliMeter) + bodyFlangeThickness.Convert(LengthType.MilliMeter));
        var stiffenerCoverThickness = new Length(LengthType.MilliMeter, endCoverThickness.Convert(LengthType.MilliMeter) - 3d);
        var stiffenerDepth = CalculateCoverDisplacement(input.DynamicCaseMaximumPressure, stiffenerSpan, stiffenerCoverThickness,
                                                          endCover.MetalMatlCode.MatlElasticModulus.GetPressure(input.TemperatureTend));
        var ribHeight = new Length();
        // The rib height steps with the displacement in mm: below 10 gives 150 mm, below 15 gives
        // 175, below 20 gives 200, and anything else gives 250. For example, 12 mm gives 175 mm. A
        // height is set even when ribCount is zero.
        if (stiffenerDepth.Convert(LengthType.MilliMeter) < 10d)
        {
            ribHeight = new Length(LengthType.MilliMeter, 150d);
        }
        else if (stiffenerDepth.Convert(LengthType.MilliMeter) < 15d)
        {
            ribHeight = new Length(LengthType.MilliMeter, 175d);
        }
        else if (stiffenerDepth.Convert(LengthType.MilliMeter) < 20d)
        {
            ribHeight = new Length(LengthType.MilliMeter, 200d);
        }
        else
        {
            ribHeight = new Length(LengthType.MilliMeter, 250d);
        }
        var ribLength = new Length(LengthType.MilliMeter, coverDiameter.Convert(LengthType.MilliMeter) / 2d);
        var ribThickness = new Length(LengthType.MilliMeter, 20d);
        // Each rib is half the cover diameter long and 20 mm thick. The weight is count × length ×
        // height × thickness × plate density, so zero ribs weigh nothing.
        var ribWeight = new Mass(MassType.KiloGrams,
                                 ribCount * ribLength.Convert(LengthType.Meter) * ribHeight.Convert(LengthType.Meter) *
                                 ribThickness.Convert(LengthType.Meter) * usedMatl.Convert(DensityType.KG_MT3));

        // The arms are 0.67 of the cover diameter long, 300 mm high and 20 mm thick.
        var armLength = new Length(LengthType.MilliMeter, coverDiameter.Convert(LengthType.MilliMeter) * 0.67);
        var armHeight = new Length(LengthType.MilliMeter, 300d);
        var armThickness = new Length(LengthType.MilliMeter, 20d);
        // armWeight goes into the unit weight and the pivot arm cost. armPlateWeight, which is
        // count × length² × thickness in mm × 8 × 1.1, prices the arm material instead.
        var armWeight = armCount * CalculateWeight(armThickness, armHeight, armLength, shellAndTubeDetail.PlateMatl);
        var armPlateWeight = new Mass(MassType.KiloGrams,
                                      armCount * Math.Pow(armLength.Convert(LengthType.Meter), 2d) *
                                      armThickness.Convert(LengthType.MilliMeter) * 8d * 1.1);

        // The bolt count is the larger of the pressure-based count and the flange-based count, and
        // each bolt is taken as 2.5 kg.
        var boltCountForPressure = GetRequiredBoltCount(flangeCount, shellOutsideDiameter, input.DynamicCaseMaximumPressure, input.TemperatureTend);
        var boltCountForFlange = GetMinimumBoltCount(flangeCount, bodyFlangeThickness, shellOutsideDiameter);
        var boltCount = Math.Max(boltCountForPressure, boltCountForFlange);
        var boltWeight = new Mass(MassType.KiloGrams, boltCount * 2.5);
        // Three cover material codes count as carbon steel. Such covers get a lining, whose weight
        // and cost are added below.
        var isCarbonSteelCover = endCover.MetalMatlCode.Code == MetalMatlCodes.Carbon_Steel ||
                                 endCover.MetalMatlCode.Code == MetalMatlCodes.P265GH ||
                                 endCover.MetalMatlCode.Code == MetalMatlCodes.SA_516_70;

        // Only the first and third nozzles get a pipe through the coil. Each nominal size is
        // snapped to a standard pipe size before the wall is calculated.
        var firstNozzlePipeSize = GetStandardPipeSize(shellAndTubeDetail.Nozzles[0].NominalSize.Size);
        var thirdNozzlePipeSize = GetStandardPipeSize(shellAndTubeDetail.Nozzles[2].NominalSize.Size);
        var firstNozzleRequiredThickness = CalculateRequiredPipeThickness(input.ProductionLocation, input.DynamicCaseMaximumPressure, false,
                                                                          firstNozzlePipeSize, matlSigmaAllowStress, engineeringStandard,
                                                                          input.NozzleLocationMaximumOffset, input.NozzleLocationCorrosionAllowance);
        var thirdNozzleRequiredThickness = CalculateRequiredPipeThickness(input.ProductionLocation, input.DynamicCaseMaximumPressure, false,
                                                                          thirdNozzlePipeSize, matlSigmaAllowStress, engineeringStandard,
                                                                          input.NozzleLocationMaximumOffset, input.NozzleLocationCorrosionAllowance);
        // The required walls are rounded up into the standard list. Each pipe's outside diameter
        // is then the pipe size plus twice that wall.
        var firstNozzlePipeThickness = RoundUpToStandardThickness(firstNozzleRequiredThickness, thicknesses);
        var thirdNozzlePipeThickness = RoundUpToStandardThickness(thirdNozzleRequiredThickness, thicknesses);
        var firstNozzleOutsideDiameter = new Length(LengthType.MilliMeter,
                                                    firstNozzlePipeSize.Convert(LengthType.MilliMeter) + 2d * firstNozzlePipeThickness.Convert(LengthType.MilliMeter));
        var thirdNozzleOutsideDiameter = new Length(LengthType.MilliMeter,
                                                    thirdNozzlePipeSize.Convert(LengthType.MilliMeter) + 2d * thirdNozzlePipeThickness.Convert(LengthType.MilliMeter));
        // The pipe length is the plate width less both flange widths; a 1000 mm width with 50 mm
        // flanges gives 900 mm.
        var nozzlePipeLength = new Length(LengthType.MilliMeter,
                                          shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter) - 2d * plateCalculator.MinimumLength.Convert(LengthType.MilliMeter));
        // Each pipe weight is halved before the two are summed. The sum enters the unit weight
        // bare and the cost with a 10 % allowance.
        var firstNozzlePipeWeight = CalculateWeight(nozzlePipeLength, firstNozzlePipeSize, firstNozzleOutsideDiameter, shellAndTubeDetail.PlateMatl) / 2d;
        var thirdNozzlePipeWeight = CalculateWeight(nozzlePipeLength, thirdNozzlePipeSize, thirdNozzleOutsideDiameter, shellAndTubeDetail.PlateMatl) / 2d;
        var nozzlePipesWeight = firstNozzlePipeWeight + thirdNozzlePipeWeight;
        var nozzlePipesWeightWithAllowance = nozzlePipesWeight * 1.1;
        // The pad thickness uses the same helper as the core cover, with a ratio of 1 and the pipe
        // size as the length input.
        var firstNozzlePadRequiredThickness = new Length(LengthType.MilliMeter,
                                                         ComputeIntermediateValue(0.45, 1d, firstNozzlePipeSize.Convert(LengthType.MilliMeter),
                                                                                  input.DynamicCaseMaximumPressure.Convert(PressureType.BarGauge),
                                                                                  matlSigmaAllowStress.Convert(PressureType.MegapascalsGauge), 1.5,
                                                                                  input.NozzleLocationMaximumOffset.Convert(LengthType.MilliMeter),
                                                                                  input.NozzleLocationCorrosionAllowance.Convert(LengthType.MilliMeter)));
        var thirdNozzlePadRequiredThickness = new Length(LengthType.MilliMeter,
                                                         ComputeIntermediateValue(0.45, 1d, thirdNozzlePipeSize.Convert(LengthType.MilliMeter),
                                                                                  input.DynamicCaseMaximumPressure.Convert(PressureType.BarGauge),
                                                                                  matlSigmaAllowStress.Convert(PressureType.MegapascalsGauge), 1.5,
                                                                                  input.NozzleLocationMaximumOffset.Convert(LengthType.MilliMeter),
                                                                                  input.NozzleLocationCorrosionAllowance.Convert(LengthType.MilliMeter)));
        var firstNozzlePadThickness = RoundUpToStandardThickness(firstNozzlePadRequiredThickness, thicknesses);
        var thirdNozzlePadThickness = RoundUpToStandardThickness(thirdNozzlePadRequiredThickness, thicknesses);
        // The pad weight is 2 × size² × thickness × density with the 1.1 allowance built in, so
        // the pad cost below adds no further allowance.
        var firstNozzlePadWeight = new Mass(MassType.KiloGrams,
                                            2d * Math.Pow(firstNozzlePipeSize.Convert(LengthType.Meter), 2d) *
                                            firstNozzlePadThickness.Convert(LengthType.Meter) *
                                            shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3) * 1.1);
        var thirdNozzlePadWeight = new Mass(MassType.KiloGrams,
                                            2d * Math.Pow(thirdNozzlePipeSize.Convert(LengthType.Meter), 2d) *
                                            thirdNozzlePadThickness.Convert(LengthType.Meter) *
                                            shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3) * 1.1);
        var nozzlePadsWeight = firstNozzlePadWeight + thirdNozzlePadWeight;

        // The dry unit weight sums the bare part weights. The shell stiffener, leg, web and base
        // weights come later and are not in it, and neither are the allowance variants.
        shellAndTubeDetail.WeightPerUnit = spiralPlateWeight + studWeight + nozzleWeight + shellWeight + bodyFlangeWeight +
                                           endCoversWeight + boltWeight + nozzlePadsWeight + nozzlePipesWeight + armWeight +
                                           ribWeight + coreTubeWeight + centerPieceWeight + coreCoverWeight;
        // For a carbon steel cover, the chosen cover material is written back onto the caller's
        // input and the linings join the weight.
        if (isCarbonSteelCover)
        {
            input.endCoverMaterial = endCover.MetalMatlCode;
            shellAndTubeDetail.WeightPerUnit = shellAndTubeDetail.WeightPerUnit + endCoverLiningsWeight;
        }
        // A 5 % margin goes on the finished dry weight, after the lining decision.
        shellAndTubeDetail.WeightPerUnit = shellAndTubeDetail.WeightPerUnit * 1.05;

        // The coil volume is a cylinder of the coil OD over the plate width. The plate metal (area
        // × thickness) is removed and the rest is split between the sides in proportion to their
        // channel spacings. Spacings of 10 and 15 mm give 40 % and 60 %.
        var spiralVolume = new Volume(VolumeType.CubicMeters,
                                      Math.Pow(spiralOuterDiameter.Convert(LengthType.Meter), 2d) * Math.PI / 4d *
                                      engineAnswer.SpiralPlateWidth.Convert(LengthType.Meter));
        var side1Volume = new Volume(VolumeType.CubicMeters,
                                     (spiralVolume.Convert(VolumeType.CubicMeters) -
                                      engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd) * shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.Meter)) *
                                     engineAnswer.ChannelSpacing1.Convert(LengthType.Meter) /
                                     (engineAnswer.ChannelSpacing1 + engineAnswer.ChannelSpacing2).Convert(LengthType.Meter));
        // The side volumes are written back onto the design answer; the flooded weight and the
        // approval cost read them from there.
        engineAnswer.Side[0].Volume = side1Volume;
        var side2Volume = new Volume(VolumeType.CubicMeters,
                                     (spiralVolume.Convert(VolumeType.CubicMeters) -
                                      engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd) * shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.Meter)) *
                                     engineAnswer.ChannelSpacing2.Convert(LengthType.Meter) /
                                     (engineAnswer.ChannelSpacing1 + engineAnswer.ChannelSpacing2).Convert(LengthType.Meter));
        engineAnswer.Side[1].Volume = side2Volume;

        // For each of the two paths, fills that side's volume at the denser of its inlet and
        // outlet states, using the Tertiary part of each density.
        for (Int32 j = 0; j < 2; j++)
        {
            var sideInput = input.Paths[j];
            var side = engineAnswer.Side[j];
            var fluidDensityOfIndividualPath = Measurement.Max<Density>(sideInput.Fluid.GetDensity(side.Inlet, side.InletVaporQuality).Tertiary,
                                                                        sideInput.Fluid.GetDensity(side.Outlet, side.OutletVaporQuality).Tertiary);
            var fluidMass = new Mass(MassType.KiloGrams,
                                     engineAnswer.Side[j].Volume.Convert(VolumeType.CubicMeters) *
                                     fluidDensityOfIndividualPath.Convert(DensityType.KG_MT3));
            // Adds onto the value a new SpiralDesign starts with; the dry weight is added after
            // the loop.
            shellAndTubeDetail.FloodedWeightPerUnit = shellAndTubeDetail.FloodedWeightPerUnit + fluidMass;
        }

        shellAndTubeDetail.FloodedWeightPerUnit = shellAndTubeDetail.FloodedWeightPerUnit + shellAndTubeDetail.WeightPerUnit;

        // There are two shell stiffeners, each a third of the shell circumference long. Their
        // height is half the plate width but at most 200 mm, so a 300 mm wide plate gives 150 mm.
        var shellStiffenerLength = Math.PI * shellOutsideDiameter / 3d;
        var shellStiffenerHeight = new Length(LengthType.MilliMeter, Math.Min(engineAnswer.SpiralPlateWidth.Convert(LengthType.MilliMeter) / 2d, 200d));
        var shellStiffenerWeight = new Mass(MassType.KiloGrams,
                                            2d * shellStiffenerLength.Convert(LengthType.Meter) * shellStiffenerHeight.Convert(LengthType.Meter) *
                                            shellAndTubeDetail.ShellThickness.Convert(LengthType.Meter) *
                                            shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3) * 1.1);
        // The legs span sin 120° ≈ 0.866 of the shell OD and stand 0.25 × OD + 200 mm high, so a
        // 1000 mm shell gives about 866 mm by 450 mm. The plate, web and base weights each use a
        // 0.02 m thickness.
        var legSpan = Math.Sin(Math.PI * 120.0 / 180.0) * shellOutsideDiameter;
        var legHeight = new Length(LengthType.MilliMeter, 0.25 * shellOutsideDiameter.Convert(LengthType.MilliMeter) + 200d);
        var legPlateWeight = new Mass(MassType.KiloGrams,
                                      2d * legSpan.Convert(LengthType.Meter) * legHeight.Convert(LengthType.Meter) * 0.02 *
                                      shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3));
        var legWebWeight = new Mass(MassType.KiloGrams,
                                    2d * legHeight.Convert(LengthType.Meter) * 0.7 * 0.1 * 0.02 *
                                    shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3));
        var legBaseWeight = new Mass(MassType.KiloGrams,
                                     2d * (legSpan.Convert(LengthType.Meter) + 0.02) * 0.2 * 0.02 *
                                     shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3));

        // The plate material price is the base for most parts. Studs and flanges scale it by
        // material-dependent factors, and nozzle material by a flat 3.5.
        var plateMaterialPrice = SpiralMaterialPrice(hxCalcResult.PlateMatlCode, productionLocation, plate);
        var studMaterialPrice = plateMaterialPrice * StudPriceFactor(hxCalcResult.PlateMatlCode);
        var side1StudUnitCost = GetStudUnitCost(shellAndTubeDetail.PlateMatl, engineAnswer.ChannelSpacing1, input.StudDiameters[0], studMaterialPrice);
        var side2StudUnitCost = GetStudUnitCost(shellAndTubeDetail.PlateMatl, engineAnswer.ChannelSpacing2, input.StudDiameters[1], studMaterialPrice);
        var flangeMaterialPrice = plateMaterialPrice * FlangePriceFactor(hxCalcResult.PlateMatlCode);
        var nozzleMaterialPrice = plateMaterialPrice * 3.5;
        // The end cover and support prices use the materials of their own plates, not the rating's
        // plate material.
        var endCoverMaterialPrice = SpiralMaterialPrice(endCover.MetalMatlCode, productionLocation, endCover);
        var supportMaterialPrice = SpiralMaterialPrice(plateMaterial.MetalMatlCode, productionLocation, plateMaterial);
        // The gasket and clamping bolt costs come from the model for the production location and
        // are cast to Pricing2 where they are used.
        var gasketBaseCost = gasket.GetEffectiveBaseCost(productionLocation, null);
        var clampingBoltCost = model.GetEffectiveCost(productionLocation, CostTypes.SpiralClampingBoltCost, null, false);

        // Each material cost is price times the allowance weight.
        var coreTubeCost = plateMaterialPrice * coreTubeWeightWithAllowance.Convert(MassType.KiloGrams);
        var centerPieceCost = plateMaterialPrice * centerPieceWeightWithAllowance.Convert(MassType.KiloGrams);
        // When the centre piece thickness Value exceeds 10, it is priced at the flange price; the
        // Value is read in millimetres, as constructed above.
        if (centerPieceThickness.Value > 10d)
        {
            centerPieceCost = flangeMaterialPrice * centerPieceWeightWithAllowance.Convert(MassType.KiloGrams);
        }
        var coreCoverCost = plateMaterialPrice * coreCoverWeightWithAllowance.Convert(MassType.KiloGrams);
        // The core cover switches to the flange price the same way. Value is read in whatever unit
        // the rounded Length carries.
        if (coreCoverThickness.Value > 10d)
        {
            coreCoverCost = flangeMaterialPrice * coreCoverWeightWithAllowance.Convert(MassType.KiloGrams);
        }
        var shellCost = plateMaterialPrice * shellWeightWithAllowance.Convert(MassType.KiloGrams);
        // A shell wall over 15 mm adds a flat 1250 to the shell cost.
        if (shellThickness.Convert(LengthType.MilliMeter) > 15d)
        {
            shellCost += 1250d;
        }
        var nozzlePipeCost = plateMaterialPrice * nozzlePipesWeightWithAllowance.Convert(MassType.KiloGrams);
        var nozzlePadCost = plateMaterialPrice * nozzlePadsWeight.Convert(MassType.KiloGrams);
        // The third nozzle's pad alone decides the flange price switch for both pads.
        if (thirdNozzlePadThickness.Value > 10d)
        {
            nozzlePadCost = flangeMaterialPrice * nozzlePadsWeight.Convert(MassType.KiloGrams);
        }
        var spiralPlateCost = plateMaterialPrice * spiralPlateWeightWithAllowance.Convert(MassType.KiloGrams);
        // The stud cost is each side's unit cost times that side's own count.
        var side1StudCost = side1StudUnitCost * side1StudCount;
        var side2StudCost = side2StudUnitCost * side2StudCount;
        var studCost = side1StudCost + side2StudCost;
        // The body flanges are priced from the bar stock weight, not the ring weight.
        var bodyFlangeCost = flangeMaterialPrice * flangeBarWeight.Convert(MassType.KiloGrams);
        var endCoverCost = endCoversWeight.Convert(MassType.KiloGrams) * endCoverMaterialPrice;
        // This stays a default Pricing2 unless the cover is carbon steel; the lining is priced at
        // the plate material price.
        var endCoverLiningCost = new Pricing2();
        if (isCarbonSteelCover)
        {
            endCoverLiningCost = endCoverLiningsWeight.Convert(MassType.KiloGrams) * plateMaterialPrice;
        }
        var ribCost = endCoverMaterialPrice * ribWeight.Convert(MassType.KiloGrams);
        // Rib welding is priced apart from rib material. It gets the rib length and thickness, the
        // plate density, the cover price and the carbon steel flag.
        var ribWeldCost = CoverRibCost(ribLength, ribThickness, usedMatl, endCoverMaterialPrice, isCarbonSteelCover);
        var armCost = endCoverMaterialPrice * armPlateWeight.Convert(MassType.KiloGrams);
        // The bolt cost is the count times one clamping bolt cost, and the gasket cost covers two
        // gaskets.
        var boltCost = boltCount * (Pricing2)clampingBoltCost;
        var gasketCost = (Pricing2)gasketBaseCost * 2d;
        var nozzleCost = new Pricing2();
        var nozzleNeckCost = new Pricing2();
        // Each nozzle adds its own Price plus a 250 mm neck priced as a thin-walled tube: diameter
        // × wall × π × density × nozzle price per metre, times 0.25 m and 1.1. Example: 0.1 m, a 5
        // mm wall and 8000 kg/m³ give about 12.57 kg/m, so about 3.46 kg worth of nozzle price.
        foreach (var nozzle in shellAndTubeDetail.Nozzles)
        {
            Length pipeDiameter;
            Length pipeThickness;
            var neckLength = new Length(LengthType.MilliMeter, 250d);
            GetNozzlePipeDim(nozzle.NominalSize, out pipeDiameter, out pipeThickness);
            var neckCostPerMeter = pipeDiameter.Convert(LengthType.Meter) * pipeThickness.Convert(LengthType.Meter) * Math.PI *
                                   shellAndTubeDetail.PlateMatl.Density.Convert(DensityType.KG_MT3) * nozzleMaterialPrice;
            nozzleNeckCost = neckLength.Convert(LengthType.Meter) * 1.1 * neckCostPerMeter;
            nozzleCost = nozzleCost + nozzle.Price + nozzleNeckCost;
        }

        var shellStiffenerCost = shellStiffenerWeight.Convert(MassType.KiloGrams) * plateMaterialPrice;
        var legPlateCost = legPlateWeight.Convert(MassType.KiloGrams) * supportMaterialPrice;
        var legWebCost = legWebWeight.Convert(MassType.KiloGrams) * supportMaterialPrice;
        var legBaseCost = legBaseWeight.Convert(MassType.KiloGrams) * supportMaterialPrice;
        var supportCost = shellStiffenerCost + legPlateCost + legWebCost + legBaseCost;

        // The coating, pivot arm and spiral shell costs are helper results added straight into the
        // material cost. The pivot arm helper takes the arm weight plus the rib weight.
        var coatingCost = SurfaceCoatingCost(engineAnswer, plateMaterialPrice);
        var pivotArmCost = CoverPivotArmCost(armWeight + ribWeight, model, productionLocation);
        var spiralShellCost = SpiralShellCost(input, shellAndTubeDetail, usedMatl, firstNozzlePipeThickness, plateMaterialPrice);
        // The material cost sums twenty-one component costs.
        var materialCost = coreTubeCost + centerPieceCost + coreCoverCost + shellCost + spiralPlateCost + studCost + bodyFlangeCost +
                           endCoverCost + ribCost + armCost + endCoverLiningCost + nozzlePipeCost + nozzlePadCost + boltCost +
                           gasketCost + nozzleCost + supportCost + ribWeldCost + coatingCost + pivotArmCost + spiralShellCost;

        // Each labor helper's result is multiplied by the location's spiral per-hour labor rate,
        // fetched from the model again for every term. The thirteen products make up laborCost.
        var generalLabor = GeneralSpiralLabor(shellOutsideDiameter.Convert(LengthType.MilliMeter),
                                              shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                                              shellAndTubeDetail.PlateMatl) *
                           (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        // Coil rolling takes the plate thickness, the allowance weight of the plate and the total
        // plate length over all plates.
        var coilRolingLabor = CoilRolingLabor(shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.MilliMeter),
                                              spiralPlateWeightWithAllowance.Convert(MassType.KiloGrams),
                                              shellAndTubeDetail.SpiralPlateLength.Convert(LengthType.Meter) * input.NumberOfPlates,
                                              shellAndTubeDetail.PlateMatl) *
                              (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        // Plate edge labor takes each side's stud count together with that side's own stud
        // diameter.
        var plateEdgeLabor = PlateEdgeCost(side1StudCount, input.StudDiameters[0].Convert(LengthType.MilliMeter),
                                           side2StudCount, input.StudDiameters[1].Convert(LengthType.MilliMeter)) *
                             (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var coilWeldingLabor = CoilWeldingLabor(input.NumberOfPlates,
                                                shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                                                shellAndTubeDetail.PlateMatl) *
                               (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var wrapLabor = WrapLabor(totalStudCount, shellAndTubeDetail.PlateMatl) *
                        (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);

        // Plates above 2.5 mm up to 4 mm give factor 2, and plates above 4 mm give 3. Anything up
        // to 2.5 mm stays at 1.
        var borderFinTubeSheet = 1;
        if (shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.MilliMeter) > 2.5 &&
            shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.MilliMeter) <= 4d)
        {
            borderFinTubeSheet = 2;
        }
        else if (shellAndTubeDetail.PlateThickness.Thickness.Convert(LengthType.MilliMeter) > 4d)
        {
            borderFinTubeSheet = 3;
        }

        // Welding along the coil takes the total plate length over all plates and the thickness
        // factor set above, plus the weld type and both channel closures.
        var spiralWeldingLabor = SpiralWeldingLabor(shellAndTubeDetail.SpiralPlateLength.Convert(LengthType.Meter) * input.NumberOfPlates,
                                                    borderFinTubeSheet,
                                                    input.WeldType,
                                                    input.ChannelClosures[0],
                                                    input.ChannelClosures[1],
                                                    shellAndTubeDetail.PlateMatl) *
                                 (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var weldingLabor = WeldingLabor(input.NumberOfPlates,
                                        input.WeldType,
                                        shellOutsideDiameter.Convert(LengthType.MilliMeter),
                                        shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                                        shellAndTubeDetail.PlateMatl) *
                           (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        // Seam preparation takes the rib count chosen from the cover deflection and the shell OD.
        var seamPrepLabor = SeamPrepLabor(ribCount, shellOutsideDiameter.Convert(LengthType.MilliMeter)) *
                            (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        // Area labor takes a wall thickness factor built from the plate thickness and both channel
        // spacings, times the total plate length.
        var plateAreaLabor = SquareMeterCost(WallThicknessFactor(shellAndTubeDetail.PlateThickness.Thickness,
                                                                 hxCalcResult.ChannelSpacing[0],
                                                                 hxCalcResult.ChannelSpacing[1]),
                                             shellAndTubeDetail.SpiralPlateLength.Convert(LengthType.Meter) * input.NumberOfPlates) *
                             (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var assemblingLabor = AssemblingLabor(input.NumberOfPlates,
                                              shellOutsideDiameter.Convert(LengthType.MilliMeter),
                                              shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                                              shellThickness.Convert(LengthType.MilliMeter),
                                              shellAndTubeDetail.PlateMatl) *
                              (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        // Channel depth labor reads the cover thickness, the body flange width held in
        // MinimumLength and the shell OD.
        var channelDepthLabor = ChannelDepthFactor(endCoverThickness.Convert(LengthType.MilliMeter),
                                                   plateCalculator.MinimumLength.Convert(LengthType.MilliMeter),
                                                   shellOutsideDiameter.Convert(LengthType.MilliMeter)) *
                                (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var diameterLabor = DiameterAdjustment(shellOutsideDiameter.Convert(LengthType.MilliMeter)) *
                            (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var channelClosureLabor = ChannelClosureLabor(model, input.ChannelClosures[0], input.ChannelClosures[1]) *
                                  (Pricing2)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate, null, false);
        var laborCost = generalLabor + coilRolingLabor + plateEdgeLabor + coilWeldingLabor + wrapLabor + spiralWeldingLabor +
                        weldingLabor + seamPrepLabor + plateAreaLabor + assemblingLabor + channelDepthLabor + diameterLabor +
                        channelClosureLabor;
        // The other cost sums the crane, accessory, test, documentation, approval and
        // miscellaneous helpers. The crane helper takes the final dry weight, and approval takes
        // both side volumes in litres from the design answer.
        var otherCost = LohmüllerCraneCost(shellAndTubeDetail.WeightPerUnit, model, productionLocation) +
                        SpiralAccessoryCost(shellOutsideDiameter.Convert(LengthType.MilliMeter),
                                            shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                                            bodyFlangeThickness.Convert(LengthType.MilliMeter),
                                            ribCount,
                                            engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd),
                                            input.ChannelClosures[0],
                                            input.ChannelClosures[1]) +
                        SpiralTestCost(shellAndTubeDetail.SpiralPlateWidth, shellAndTubeDetail.PlateMatl) +
                        SpiralEngineeringDocumenmtation(ribCount, shellAndTubeDetail.PlateMatl, input.EngineeringStandard.Standard, engineAnswer.TotalUnits) +
                        SpiralApprovalCost(input.ProductionLocation,
                                           engineAnswer.Side[0].Volume.Convert(VolumeType.Liters),
                                           engineAnswer.Side[1].Volume.Convert(VolumeType.Liters)) +
                        MiscellaneousSpiralCost(engineAnswer);
        // The price and cost currencies of the other cost are set to those of the plate material
        // price before the three totals are added.
        otherCost.Price.Currency = plateMaterialPrice.Price.Currency;
        otherCost.Cost.Currency = plateMaterialPrice.Cost.Currency;
        // The unit price is material plus labor plus other cost, and TotalPrice multiplies it by
        // the number of units.
        var pricePerUnit = materialCost + laborCost + otherCost;
        shellAndTubeDetail.PricePerUnit = pricePerUnit;
        shellAndTubeDetail.TotalPrice = shellAndTubeDetail.PricePerUnit * engineAnswer.TotalUnits;

        // The report fields are filled by position, and their names do not describe the spiral
        // parts. For example, ValveCost holds the spiral plate cost and PipeCost holds the stud
        // cost.
        costReport.PrimaryMaterial = coreTubeCost;
        costReport.SecondaryMaterial = centerPieceCost;
        costReport.TertiaryMaterial = coreCoverCost;
        costReport.FittingCost = shellCost;
        costReport.ValveCost = spiralPlateCost;
        costReport.PipeCost = studCost;
        costReport.InsulationCost = bodyFlangeCost;
        costReport.FlangeCost = endCoverCost;
        costReport.GasketCost = ribCost;
        costReport.BoltCost = armCost;
        if (endCoverLiningCost != null)
        {
            costReport.SealCost = endCoverLiningCost;
        }
        costReport.FilterCost = nozzlePipeCost;
        costReport.StrainerCost = nozzlePadCost;
        costReport.GaugeCost = boltCost;
        costReport.ProbeCost = gasketCost;
        costReport.HeaterCost = nozzleCost;
        costReport.PumpCost = supportCost;
        costReport.MotorCost = coatingCost;
        costReport.SensorCost = pivotArmCost;
        costReport.ControllerCost = spiralShellCost;
        // SpecialCost holds the material total and LaborSpecialist holds the labor total, next to
        // the individual components.
        costReport.SpecialCost = materialCost;
        costReport.LaborCost = generalLabor;
        costReport.LaborExtra = coilRolingLabor;
        costReport.LaborOvertime = plateEdgeLabor;
        costReport.LaborTravel = coilWeldingLabor;
        costReport.LaborInstall = wrapLabor;
        costReport.ServiceCost = spiralWeldingLabor;
        costReport.LaborTesting = weldingLabor;
        costReport.LaborCommissioning = seamPrepLabor;
        costReport.LaborInspection = plateAreaLabor;
        costReport.PermitCost = assemblingLabor;
        costReport.ContingencyCost = channelDepthLabor;
        costReport.DiscountCost = diameterLabor;
        costReport.LaborSupervision = channelClosureLabor;
        costReport.LaborSpecialist = laborCost;
        // The Other fields call the same helpers again with the same arguments. OtherMisc holds
        // their sum and OtherFees holds the unit price.
        costReport.OtherCost = SpiralAccessoryCost(shellOutsideDiameter.Convert(LengthType.MilliMeter),
                                                   shellAndTubeDetail.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                                                   bodyFlangeThickness.Convert(LengthType.MilliMeter),
                                                   ribCount,
                                                   engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd),
                                                   input.ChannelClosures[0],
                                                   input.ChannelClosures[1]);
        costReport.OtherFreight = LohmüllerCraneCost(shellAndTubeDetail.WeightPerUnit, model, productionLocation);
        costReport.OtherHandling = SpiralTestCost(shellAndTubeDetail.SpiralPlateWidth, shellAndTubeDetail.PlateMatl);
        costReport.OtherStorage = SpiralEngineeringDocumenmtation(ribCount, shellAndTubeDetail.PlateMatl, input.EngineeringStandard.Standard, engineAnswer.TotalUnits);
        costReport.OtherInsurance = SpiralApprovalCost(input.ProductionLocation,
                                                       engineAnswer.Side[0].Volume.Convert(VolumeType.Liters),
                                                       engineAnswer.Side[1].Volume.Convert(VolumeType.Liters));
        costReport.OtherTaxes = MiscellaneousSpiralCost(engineAnswer);
        costReport.OtherMisc = otherCost;
        costReport.OtherFees = shellAndTubeDetail.PricePerUnit;
        // The returned design carries the filled report through Breakdown, which was assigned at
        // the start.
        return shellAndTubeDetail;
    }
}
