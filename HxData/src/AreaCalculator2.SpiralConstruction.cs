/*
 * Sizes and prices one spiral heat exchanger: it builds a SpiralDesign from the plate calculation
 * result and the engine answer, then works out the core, spiral plates, studs, shell, covers,
 * flanges, stiffeners, bolts, nozzles and supports. A PlateCostFilter, primed with the context,
 * specification and location, selects the plate, end cover, support plate and gasket rows from the
 * model, and its MinimumLength later carries the chosen flange width into the nozzle length and
 * the cover machining labor. Masses feed the dry and operating weights. The same masses, times
 * material prices and the hourly labor rate, give material, labor and other costs, which are
 * summed into the unit price and client cost and copied into the cost breakdown. The method also
 * writes side volumes into the engine answer, and it can write the end cover material back into
 * the specification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;
using static SpiralCostCalculator;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3> {
    /// <summary>
    /// Returns the filled SpiralDesign as the CalcState result. It has two side effects: it sets
    /// the Volume of both engineAnswer.Sides, and it sets input.endCoverMaterial when the chosen
    /// cover is carbon steel. The NozzleSizes array, the StudDiameter, LengthStudPitch,
    /// WidthStudPitch and ChannelClosure arrays, and the ChannelSpacings array are each indexed at
    /// 0 and 1, so each needs two entries.
    /// </summary>
    private static CalcState GetSpiralConstruction(PlateExchangerCalculator hxCalcResult, ExchangerCase engineAnswer, ExchangerSpecification input, Model model,
      ProductionLocation productionLocation, ModelControl modelControl, int[][] noOfPasses, int[][] noOfChannels, int[] totalNoOfChannels,
      string[][] channelNames, bool hasDoubleShellNozzle,
      Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations) {
      // The filter's predicates and cost keys are passed as method groups to Where and OrderBy, so
      // Context, Assembly and productionLocation must be set before the model queries below run.
      var filter = new PlateCostFilter();
      filter.Context = hxCalcResult;
      filter.Assembly = input;
      filter.productionLocation = productionLocation;

      // The cost report is attached to the design up front and filled only at the very end, after
      // every cost term is known.
      var construction = new SpiralDesign();
      var costReport = new CostBreakdownReport();
      construction.Breakdown = costReport;

      construction.ModelComb = hxCalcResult.ModelComb;
      construction.PlateMatl = hxCalcResult.PlateMatlCode;
      construction.PlateThickness = hxCalcResult.PlateThickness;
      construction.CoreDiameter = engineAnswer.CoreDiameter;
      construction.ExternalSpiralDiameter = engineAnswer.ExternalSpiralDiameter;
      construction.SpiralPlateLength = engineAnswer.SpiralPlateLength;
      construction.SpiralPlateWidth = engineAnswer.SpiralPlateWidth;

      // Density comes from the plate material code and is used for the stud, plate and stiffener
      // masses. Allowable stress is read at the maximum side temperature and reused for the shell
      // and nozzle wall calculations.
      var density = hxCalcResult.PlateMatlCode.Density;
      var allowableStress = construction.PlateMatl.MatlAllowableStress.GetPressure(input.MaxSideTemperature);
      var thicknesses = GetStandardThicknesses();
      var standard = input.EngineeringStandard.Standard;
      var gap = 5.0;

      ScheduleNominalSize side1Nozzle;
      ScheduleNominalSize side2Nozzle;
      // Picks the nozzle that sizes each side's cover. In counter-current flow with side 1 hot,
      // side 1 uses its inlet and side 2 its outlet. With side 2 hot this swaps to side 1 outlet
      // and side 2 inlet. Any other flow direction uses both inlets.
      if (input.FlowDirectionFluid == FlowDirectionFluid.CounterCurrent) {
        if (input.HotSide == HeatExchangerSide.Side1) {
          side1Nozzle = hxCalcResult.NozzleSizes[0].Inlet;
          side2Nozzle = hxCalcResult.NozzleSizes[1].Outlet;
        }
        else {
          side1Nozzle = hxCalcResult.NozzleSizes[0].Outlet;
          side2Nozzle = hxCalcResult.NozzleSizes[1].Inlet;
        }
      }
      else {
        side1Nozzle = hxCalcResult.NozzleSizes[0].Inlet;
        side2Nozzle = hxCalcResult.NozzleSizes[1].Inlet;
      }

      // First throws InvalidOperationException when no plate matches the spiral material and
      // thickness, so the model must contain one.
      var spiralPlate = model.ModelPlates.Where(filter.MatchesPlateMaterialThickness).First();
      ModelPlate endCoverPlate;
      // A codeId of -1 makes the end cover the plate of matching thickness with the lowest spiral
      // cost. Any other id takes the first plate matching the requested end cover material.
      if (input.endCoverMaterial.codeId == -1) {
        endCoverPlate = model.ModelPlates.Where(filter.MatchesPlateThickness)
            .OrderBy(filter.GetPlateSpiralCost).First();
      }
      else {
        endCoverPlate = model.ModelPlates.Where(filter.MatchesEndCoverMaterial).First();
      }

      var supportPlate = model.ModelPlates.Where(matl => matl.matlCodeId == 5).FirstOrDefault();
      // Takes the gasket with the lowest base cost among those that match the gasket location. It
      // throws if none match.
      var gasket = model.ModelGaskets.Where(filter.MatchesGasketLocation)
          .OrderBy(filter.GetGasketBaseCost).First();

      // The nozzle list is indexed at positions 0 and 2 further down for pipe and flange sizing,
      // so GetNozzles must supply at least three nozzles.
      construction.NozzleList.AddRange(GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl,
        nozzleLocations, channelNames));

      construction.SpiralPlateLength = engineAnswer.SpiralPlateLength;
      construction.SpiralPlateWidth = engineAnswer.SpiralPlateWidth;

      // Sums the mass of every nozzle in the list with GetNozzleMassFourth. This total enters the
      // dry weight as it is.
      var nozzleMass = Measurement.Sum<Nozzle2, Mass>(construction.NozzleList, GetNozzleMassFourth);

      // core
      var coreWallThickness = new Length(LengthType.MilliMeter, Math.Max(5.0,
          RoundUpToNominalSize(CalculateCoreWallThickness(construction, hxCalcResult, engineAnswer, input).Convert(LengthType.MilliMeter))));
      // The core wall thickness above is the calculated requirement in mm, rounded up to a nominal
      // size, with 5 mm as the floor. The core is treated as a thin tube of mean diameter D minus
      // t. Example: D 0.3 m, t 0.005 m, width 1 m, density 7900 kg/m³ gives 0.295·π·0.005·1·7900 ≈
      // 36.6 kg.
      var coreMass = new Mass(MassType.KiloGrams,
          (engineAnswer.CoreDiameter.Convert(LengthType.Meter) - coreWallThickness.Convert(LengthType.Meter))*Math.PI*
          coreWallThickness.Convert(LengthType.Meter)*engineAnswer.SpiralPlateWidth.Convert(LengthType.Meter)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3));
      // The priced core mass is 10% above the weighed mass (36.6 kg becomes about 40.3 kg). The
      // unscaled coreMass goes into the dry weight.
      var coreMassWithAllowance = coreMass*1.1;

      // Adds 1 mm to the calculated insert thickness before rounding it up to the next entry in
      // the standard thickness list. The result is built in millimetres, which the later
      // greater-than-10 price check relies on.
      var coreInsertThickness = new Length(LengthType.MilliMeter, RoundUpToStandardThickness(
          new Length(LengthType.MilliMeter, CalculateCoreInsertThickness(construction, hxCalcResult, engineAnswer, input) + 1.0),
          thicknesses).Convert(LengthType.MilliMeter));
      // Insert width is the core diameter times 8/6, so a 0.3 m core gives 0.4 m.
      var coreInsertWidth = engineAnswer.CoreDiameter.Convert(LengthType.Meter)*8.0/6.0;
      // The insert is half of a thin tube of that width, running the plate width less 0.1 m.
      // Example: width 0.4 m, thickness 0.006 m, plate 1 m, density 7900 gives
      // 0.394·π·0.006·0.9·7900/2 ≈ 26.4 kg.
      var coreInsertMass = new Mass(MassType.KiloGrams,
          (coreInsertWidth - coreInsertThickness.Convert(LengthType.Meter))*Math.PI*coreInsertThickness.Convert(LengthType.Meter)*
          (engineAnswer.SpiralPlateWidth.Convert(LengthType.Meter) - 0.1)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3)/2.0);
      var coreInsertPricedMass = coreInsertMass*1.1;

      // Divides the core diameter by cos(π/6), so a 300 mm core gives a head diameter of about
      // 346.4 mm.
      var coreHeadDiameter = new Length(LengthType.MilliMeter,
          engineAnswer.CoreDiameter.Convert(LengthType.MilliMeter)/Math.Cos(Math.PI/6.0));
      // Head thickness uses ComputeSimpleProduct with a factor of 0.45, the EvaluateLowSeries
      // value for 0.65·d and d, and 0.65·d as the diameter term. The pressure is in bar gauge and
      // the stress in MPa gauge, with milling tolerance and coil corrosion allowance added. The
      // result is rounded up to a standard thickness.
      var coreHeadThickness = RoundUpToStandardThickness(new Length(LengthType.MilliMeter,
          ComputeSimpleProduct(0.45,
            EvaluateLowSeries(0.65*coreHeadDiameter.Convert(LengthType.MilliMeter), coreHeadDiameter.Convert(LengthType.MilliMeter)),
            0.65*coreHeadDiameter.Convert(LengthType.MilliMeter),
            input.MaxSidePressure.Convert(PressureType.BarGauge),
            construction.PlateMatl.MatlAllowableStress.GetPressure(input.MaxSideTemperature).Convert(PressureType.MegapascalsGauge),
            1.5, input.MillingTolerance.Convert(LengthType.MilliMeter), input.CoilCorrosionAllowance.Convert(LengthType.MilliMeter))),
          thicknesses);
      // Weighs two heads as 2·d²·0.785·t·density.
      var coreHeadMass = new Mass(MassType.KiloGrams,
          2.0*Math.Pow(coreHeadDiameter.Convert(LengthType.Meter), 2.0)*0.785*coreHeadThickness.Convert(LengthType.Meter)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3));
      // The priced head mass uses 1.1 in place of 0.785, making it about 1.4 times the weighed
      // head mass.
      var coreHeadPricedMass = new Mass(MassType.KiloGrams,
          2.0*Math.Pow(coreHeadDiameter.Convert(LengthType.Meter), 2.0)*1.1*coreHeadThickness.Convert(LengthType.Meter)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3));

      // spiral plates
      var plateMass = new Mass(MassType.KiloGrams,
          construction.SpiralPlateLength.Convert(LengthType.Meter)*(construction.SpiralPlateWidth.Convert(LengthType.Meter)*input.NoOfCoils)*
          construction.PlateThickness.Thickness.Convert(LengthType.Meter)*density.Convert(DensityType.KG_MT3));
      // The plate mass above is length × (width × NoOfCoils) × plate thickness × density. It is
      // raised by 5% for pricing and for the rolling labor input.
      var plateMassWithAllowance = plateMass*1.05;

      // studs
      var side1LengthPitch = new Length(input.LengthStudPitch[0].MeasurementUOM, engineAnswer.Side1LengthStudPitch.Value);
      // Each pitch takes its unit from the input arrays but its number from the engine answer. The
      // engine's values are therefore read in the input's unit.
      var side1WidthPitch = new Length(input.WidthStudPitch[0].MeasurementUOM, engineAnswer.Side1WidthStudPitch.Value);
      var side2LengthPitch = new Length(input.LengthStudPitch[1].MeasurementUOM, engineAnswer.Side2LengthStudPitch.Value);
      var side2WidthPitch = new Length(input.WidthStudPitch[1].MeasurementUOM, engineAnswer.Side2WidthStudPitch.Value);

      // Stud rows along the width are round(area / width / 2 / widthPitch) + 1. Studs per row are
      // ToInt32(width / lengthPitch) + 1, and ToInt32 rounds half to even. Example: 50 m², 1 m
      // width and 0.07 m pitches give (357 + 1)·(14 + 1) = 5370 studs.
      var side1StudCount = (Convert.ToInt32(Math.Round(engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd)/
                                                       construction.SpiralPlateWidth.Convert(LengthType.Meter)/2.0/
                                                       side1WidthPitch.Convert(LengthType.Meter))) + 1)*
                           (Convert.ToInt32(construction.SpiralPlateWidth.Convert(LengthType.Meter)/side1LengthPitch.Convert(LengthType.Meter)) + 1);
      var side2StudCount = (Convert.ToInt32(Math.Round(engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd)/
                                                       construction.SpiralPlateWidth.Convert(LengthType.Meter)/2.0/
                                                       side2WidthPitch.Convert(LengthType.Meter))) + 1)*
                           (Convert.ToInt32(construction.SpiralPlateWidth.Convert(LengthType.Meter)/side2LengthPitch.Convert(LengthType.Meter)) + 1);
      var totalStudCount = side1StudCount + side2StudCount;

      // The stud mass uses the first stud diameter and side 1's channel spacing as the length for
      // every stud on both sides.
      var studDiameter = new Length(input.StudDiameter.FirstOrDefault().MeasurementUOM, input.StudDiameter.FirstOrDefault().Value);
      var studLength = new Length(hxCalcResult.ChannelSpacings[0].MeasurementUOM, hxCalcResult.ChannelSpacings[0].Value);
      // Each stud is a cylinder of π·d²/4·L. For d 10 mm and L 8 mm that is about 6.28e-7 m³, or
      // about 5 g at 7900 kg/m³.
      var studVolume = new Volume(VolumeType.CubicMeters,
          Math.PI*Math.Pow(studDiameter.Convert(LengthType.Meter), 2.0)/4.0*studLength.Convert(LengthType.Meter));
      var studMass = new Mass(MassType.KiloGrams,
          totalStudCount*studVolume.Convert(VolumeType.CubicMeters)*density.Convert(DensityType.KG_MT3));

      // shell
      var spiralDiameter = CalculateSpiralOuterDiameter(engineAnswer.HeatTransferArea, construction.CoreDiameter,
          hxCalcResult.ChannelSpacings[0], hxCalcResult.ChannelSpacings[1], construction.PlateThickness.Thickness,
          construction.SpiralPlateWidth, gap);
      // The spiral outer diameter comes from the area, the core, both channel spacings, the plate
      // thickness, the width and the gap of 5.0. The required shell thickness then uses pressure,
      // width, that diameter, allowable stress, the standard, the corrosion and milling allowances
      // and the unit count.
      var requiredShellThickness = CalculateRequiredThickness(input.ProductionLocation, input.MaxSidePressure, construction.SpiralPlateWidth,
          spiralDiameter, allowableStress, standard, input.ShellCorrosionAllowance, input.MillingTolerance, engineAnswer.TotalUnits);
      // The rounded thickness is stored on the design because the support saddle mass reads it
      // back from construction.ShellThickness.
      var shellThickness = RoundUpToStandardThickness(requiredShellThickness, thicknesses);
      construction.ShellThickness = shellThickness;
      // The shell outside diameter is the spiral diameter plus two walls: 1.2 m with 12 mm walls
      // gives 1.224 m.
      var shellDiameter = new Length(LengthType.Meter,
          spiralDiameter.Convert(LengthType.Meter) + 2.0*shellThickness.Convert(LengthType.Meter));
      construction.ShellOutsideDiameter = shellDiameter;
      var shellLength = construction.SpiralPlateWidth;
      // The shell is weighed as a tube of the plate's width, between the spiral diameter and the
      // shell outside diameter.
      var shellMass = CalculateWeight(shellLength, spiralDiameter, shellDiameter, construction.PlateMatl);
      var shellMassWithAllowance = shellMass*1.1;

      // covers
      var minimumRimThickness = new Length(LengthType.MilliMeter, 20.0);
      // The rim is the shell thickness or 20 mm, whichever is larger. A 12 mm shell gets a 20 mm
      // rim and a 25 mm shell a 25 mm rim. The rim is also recorded as the body flange thickness.
      var rimThickness = new Length(LengthType.Meter,
          Math.Max(shellThickness.Convert(LengthType.Meter), minimumRimThickness.Convert(LengthType.Meter)));
      construction.BodyFlangeThickness = rimThickness;
      // The cover diameter is the shell outside diameter plus two rims: 1.224 m + 0.04 m = 1.264
      // m. The span reuses this value.
      var coverDiameter = new Length(LengthType.Meter,
          shellDiameter.Convert(LengthType.Meter) + 2.0*rimThickness.Convert(LengthType.Meter));
      var coverSpan = coverDiameter;

      // Each side's cover is checked against the nozzle chosen for that side earlier.
      var side1CoverThickness = CalculateSpiralCoverRequiredThickness(standard, input.MaxSideTemperature, input.MaxSidePressure,
          shellDiameter, side1Nozzle, coverSpan, rimThickness, endCoverPlate, thicknesses, input.EndCoverCorrosionAllowance);
      var side2CoverThickness = CalculateSpiralCoverRequiredThickness(standard, input.MaxSideTemperature, input.MaxSidePressure,
          shellDiameter, side2Nozzle, coverSpan, rimThickness, endCoverPlate, thicknesses, input.EndCoverCorrosionAllowance);
      // Both covers take the larger of the two required thicknesses.
      var coverThickness = new Length(LengthType.MilliMeter,
          Math.Max(side1CoverThickness.Convert(LengthType.MilliMeter), side2CoverThickness.Convert(LengthType.MilliMeter)));
      construction.EndCoverThickness = coverThickness;

      // Cover mass is the thickness in mm times the span squared in m times 8.0. A 40 mm, 1.264 m
      // cover gives about 511 kg, and the pair about 1023 kg.
      var coverMass = new Mass(MassType.KiloGrams,
          coverThickness.Convert(LengthType.MilliMeter)*Math.Pow(coverSpan.Convert(LengthType.Meter), 2.0)*8.0);
      var coverPairMass = 2.0*coverMass;
      // The lining pair enters the weight and the cost only when the end cover is one of the
      // carbon steel codes.
      var coverLiningMass = CalculateEndCoverLiningWeight(shellLength, construction.SpiralPlateWidth, coverDiameter, construction.PlateMatl);
      var coverLiningPairMass = 2.0*coverLiningMass;

      // flanges
      filter.MinimumLength = new Length(LengthType.MilliMeter,
          44.5 + (coverThickness.Convert(LengthType.MilliMeter) - 50.0)/2.0);
      // The minimum flange width is 44.5 + (cover thickness − 50)/2 mm, so a 40 mm cover asks for
      // 39.5 mm. The smallest standard thickness at least that large is used, or 250 mm when none
      // qualifies. The filter's MinimumLength then serves as the flange width for the nozzle
      // length and the cover machining labor.
      var flangeCandidates = thicknesses.Where(filter.IsLengthAtLeast).OrderBy(GetLengthInMeters);
      if (flangeCandidates.Count() != 0) {
        filter.MinimumLength = flangeCandidates.FirstOrDefault();
      }
      else {
        filter.MinimumLength = new Length(LengthType.MilliMeter, 250.0);
      }
      construction.BodyFlangeWidth = filter.MinimumLength;

      // Two covers drive both the flange ring count and the bolt count calculations.
      var coverCount = 2;
      // Weighs two flange rings of the chosen width between the shell outside diameter and the
      // cover diameter. This mass goes into the dry weight.
      var flangeMass = new Mass(MassType.KiloGrams,
          coverCount*CalculateWeight(filter.MinimumLength, shellDiameter, coverDiameter, construction.PlateMatl).Convert(MassType.KiloGrams));
      // The rim strip is ((shell diameter + rim)·π + 0.6 m) long, with the flange width and rim
      // thickness as its section, doubled. This mass is the one priced as flange cost.
      var flangeRimMass = new Mass(MassType.KiloGrams,
          ((shellDiameter.Convert(LengthType.Meter) + rimThickness.Convert(LengthType.Meter))*Math.PI + 0.6)*
          filter.MinimumLength.Convert(LengthType.Meter)*rimThickness.Convert(LengthType.Meter)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3))*2.0;

      // cover stiffeners
      var coverDeflection = RoundUpToStandardThickness(new Length(LengthType.MilliMeter,
          CoverDeflection(input.MaxSidePressure.Convert(PressureType.BarGauge), (coverSpan - rimThickness).Convert(LengthType.MilliMeter),
            1.8, endCoverPlate, input.MaxSideTemperature)), GetStandardThicknesses());
      // Cover deflection uses the pressure, the span less the rim in mm (1264 − 20 = 1244 mm in
      // the example), a factor of 1.8 and the cover plate at temperature, rounded up to a standard
      // thickness. Above 90 mm it calls for 24 stiffeners and two girders; otherwise neither is
      // added.
      var stiffenerCount = coverDeflection > new Length(LengthType.MilliMeter, 90.0) ? 24 : 0;
      var girderCount = 0;
      if (stiffenerCount > 0) {
        girderCount = 2;
      }

      // Displacement uses a support diameter of the shell outside diameter plus one rim, a plate 3
      // mm thinner than the cover, and the cover material's elastic modulus at the maximum
      // temperature.
      var coverSupportDiameter = new Length(LengthType.MilliMeter,
          shellDiameter.Convert(LengthType.MilliMeter) + rimThickness.Convert(LengthType.MilliMeter));
      var coverPlateThickness = new Length(LengthType.MilliMeter, coverThickness.Convert(LengthType.MilliMeter) - 3.0);
      var coverDisplacement = CalculateCoverDisplacement(input.MaxSidePressure, coverSupportDiameter, coverPlateThickness,
          endCoverPlate.MetalMatlCode.MatlElasticModulus.GetPressure(input.MaxSideTemperature));
      // Stiffener height steps with displacement: under 10 mm gives 150, under 15 gives 175, under
      // 20 gives 200, and anything else 250 mm. For example, 12 mm selects 175 mm.
      Length stiffenerHeight;
      if (coverDisplacement.Convert(LengthType.MilliMeter) < 10.0) {
        stiffenerHeight = new Length(LengthType.MilliMeter, 150.0);
      }
      else if (coverDisplacement.Convert(LengthType.MilliMeter) < 15.0) {
        stiffenerHeight = new Length(LengthType.MilliMeter, 175.0);
      }
      else if (coverDisplacement.Convert(LengthType.MilliMeter) < 20.0) {
        stiffenerHeight = new Length(LengthType.MilliMeter, 200.0);
      }
      else {
        stiffenerHeight = new Length(LengthType.MilliMeter, 250.0);
      }

      var stiffenerLength = new Length(LengthType.MilliMeter, coverSpan.Convert(LengthType.MilliMeter)/2.0);
      var stiffenerThickness = new Length(LengthType.MilliMeter, 20.0);
      // Stiffener mass is count × half span × height × 20 mm × density. This is zero when no
      // stiffeners are needed. For 24 stiffeners, 0.632 m long and 0.175 m high, it is about 419
      // kg.
      var stiffenerMass = new Mass(MassType.KiloGrams,
          stiffenerCount*stiffenerLength.Convert(LengthType.Meter)*stiffenerHeight.Convert(LengthType.Meter)*
          stiffenerThickness.Convert(LengthType.Meter)*density.Convert(DensityType.KG_MT3));

      var girderLength = new Length(LengthType.MilliMeter, coverSpan.Convert(LengthType.MilliMeter)*0.67);
      var girderWidth = new Length(LengthType.MilliMeter, 300.0);
      var girderThickness = new Length(LengthType.MilliMeter, 20.0);
      // girderMass is zero when girderCount is zero. Each girder is 300 mm by 20 mm in section and
      // 0.67 × span long.
      var girderMass = girderCount*CalculateWeight(girderThickness, girderWidth, girderLength, construction.PlateMatl);
      // The priced girder mass follows the cover formula: count × length² in m × thickness in mm ×
      // 8.0, with 10% added.
      var girderPricedMass = new Mass(MassType.KiloGrams,
          girderCount*Math.Pow(girderLength.Convert(LengthType.Meter), 2.0)*girderThickness.Convert(LengthType.MilliMeter)*8.0*1.1);

      // bolts
      var pressureBoltCount = GetRequiredBoltCount(coverCount, shellDiameter, input.MaxSidePressure, input.MaxSideTemperature);
      // Takes the larger of the pressure-driven and geometry-driven bolt counts. Each bolt adds a
      // fixed 2.5 kg to the dry weight.
      var geometryBoltCount = GetMinimumBoltCount(coverCount, rimThickness, shellDiameter);
      var boltCount = Math.Max(pressureBoltCount, geometryBoltCount);
      var boltMass = new Mass(MassType.KiloGrams, boltCount*2.5);

      // This flag decides whether the lining is weighed and priced, whether the cover material is
      // written back to the input, and how the cover ribs are costed.
      var isCarbonSteelCover = endCoverPlate.MetalMatlCode.Code == MetalMatlCodes.Carbon_Steel
                               || endCoverPlate.MetalMatlCode.Code == MetalMatlCodes.P265GH
                               || endCoverPlate.MetalMatlCode.Code == MetalMatlCodes.SA_516_70;

      // nozzle pipes and flanges
      var nozzle1Diameter = GetStandardPipeSize(construction.NozzleList[0].NominalSize.Size);
      // Only the nozzles at positions 0 and 2 are sized for pipe wall and flange mass. Each is
      // sized independently from its standard pipe size.
      var nozzle3Diameter = GetStandardPipeSize(construction.NozzleList[2].NominalSize.Size);
      var nozzle1RequiredWall = CalculateRequiredPipeThickness(input.ProductionLocation, input.MaxSidePressure, false, nozzle1Diameter,
          allowableStress, standard, input.MillingTolerance, input.CoilCorrosionAllowance);
      var nozzle3RequiredWall = CalculateRequiredPipeThickness(input.ProductionLocation, input.MaxSidePressure, false, nozzle3Diameter,
          allowableStress, standard, input.MillingTolerance, input.CoilCorrosionAllowance);
      var nozzle1WallThickness = RoundUpToStandardThickness(nozzle1RequiredWall, thicknesses);
      var nozzle3WallThickness = RoundUpToStandardThickness(nozzle3RequiredWall, thicknesses);
      // The outside diameter is the bore plus two rounded walls.
      var nozzle1OuterDiameter = new Length(LengthType.MilliMeter,
          nozzle1Diameter.Convert(LengthType.MilliMeter) + 2.0*nozzle1WallThickness.Convert(LengthType.MilliMeter));
      var nozzle3OuterDiameter = new Length(LengthType.MilliMeter,
          nozzle3Diameter.Convert(LengthType.MilliMeter) + 2.0*nozzle3WallThickness.Convert(LengthType.MilliMeter));
      // The nozzle pipe runs the plate width less two flange widths. A 1000 mm plate with 40 mm
      // flanges gives 920 mm.
      var nozzleLength = new Length(LengthType.MilliMeter,
          construction.SpiralPlateWidth.Convert(LengthType.MilliMeter) - 2.0*filter.MinimumLength.Convert(LengthType.MilliMeter));
      // Each pipe is weighed over that length and halved. Pipe mass plus 10% is what gets priced.
      var nozzle1PipeMass = CalculateWeight(nozzleLength, nozzle1Diameter, nozzle1OuterDiameter, construction.PlateMatl)/2.0;
      var nozzle3PipeMass = CalculateWeight(nozzleLength, nozzle3Diameter, nozzle3OuterDiameter, construction.PlateMatl)/2.0;
      var nozzlePipeMass = nozzle1PipeMass + nozzle3PipeMass;
      var nozzlePipePricedMass = nozzlePipeMass*1.1;

      // Uses the same ComputeSimpleProduct rule as the core head, but with 1.0 in place of the
      // EvaluateLowSeries value and the full bore as the diameter.
      var nozzle1RequiredFlange = new Length(LengthType.MilliMeter,
          ComputeSimpleProduct(0.45, 1.0, nozzle1Diameter.Convert(LengthType.MilliMeter), input.MaxSidePressure.Convert(PressureType.BarGauge),
            allowableStress.Convert(PressureType.MegapascalsGauge), 1.5, input.MillingTolerance.Convert(LengthType.MilliMeter),
            input.CoilCorrosionAllowance.Convert(LengthType.MilliMeter)));
      var nozzle3RequiredFlange = new Length(LengthType.MilliMeter,
          ComputeSimpleProduct(0.45, 1.0, nozzle3Diameter.Convert(LengthType.MilliMeter), input.MaxSidePressure.Convert(PressureType.BarGauge),
            allowableStress.Convert(PressureType.MegapascalsGauge), 1.5, input.MillingTolerance.Convert(LengthType.MilliMeter),
            input.CoilCorrosionAllowance.Convert(LengthType.MilliMeter)));
      var nozzle1FlangeThickness = RoundUpToStandardThickness(nozzle1RequiredFlange, thicknesses);
      var nozzle3FlangeThickness = RoundUpToStandardThickness(nozzle3RequiredFlange, thicknesses);
      // Flange mass is 2·d²·t·density with the 10% already included, and this value goes into both
      // the dry weight and the pricing.
      var nozzle1FlangeMass = new Mass(MassType.KiloGrams,
          2.0*Math.Pow(nozzle1Diameter.Convert(LengthType.Meter), 2.0)*nozzle1FlangeThickness.Convert(LengthType.Meter)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3)*1.1);
      var nozzle3FlangeMass = new Mass(MassType.KiloGrams,
          2.0*Math.Pow(nozzle3Diameter.Convert(LengthType.Meter), 2.0)*nozzle3FlangeThickness.Convert(LengthType.Meter)*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3)*1.1);
      var nozzleFlangeMass = nozzle1FlangeMass + nozzle3FlangeMass;

      // weights
      construction.DryWeight = plateMass + studMass + nozzleMass + shellMass + flangeMass + coverPairMass + boltMass +
                                 nozzleFlangeMass + nozzlePipeMass + girderMass + stiffenerMass + coreMass + coreInsertMass +
                                 coreHeadMass;
      // DryWeight above sums the weighed masses of every part except the supports. For a carbon
      // steel cover, the cover's material code is written into the caller's specification and the
      // lining pair is added.
      if (isCarbonSteelCover) {
        input.endCoverMaterial = endCoverPlate.MetalMatlCode;
        construction.DryWeight = construction.DryWeight + coverLiningPairMass;
      }
      // Adds 5% to the total, so 5000 kg becomes 5250 kg.
      construction.DryWeight = construction.DryWeight*1.05;

      // The spiral volume is a cylinder of the spiral diameter and plate width. For 1.2 m and 1 m
      // that is about 1.131 m³.
      var spiralVolume = new Volume(VolumeType.CubicMeters,
          Math.Pow(spiralDiameter.Convert(LengthType.Meter), 2.0)*Math.PI/4.0*engineAnswer.SpiralPlateWidth.Convert(LengthType.Meter));
      // The free volume, which is the spiral volume less area × plate thickness, is split in
      // proportion to the channel spacings. With 50 m², 2 mm plate and 10/15 mm spacings, 1.031 m³
      // splits into about 0.412 m³ for side 1 and 0.619 m³ for side 2.
      var side1Volume = new Volume(VolumeType.CubicMeters,
          (spiralVolume.Convert(VolumeType.CubicMeters) -
           engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd)*construction.PlateThickness.Thickness.Convert(LengthType.Meter))*
          engineAnswer.ChannelSpacing1.Convert(LengthType.Meter)/
          (engineAnswer.ChannelSpacing1 + engineAnswer.ChannelSpacing2).Convert(LengthType.Meter));
      // These volumes are stored on the engine answer because the fluid mass loop and the approval
      // cost read them from there, so this must run first.
      engineAnswer.Sides[0].Volume = side1Volume;
      var side2Volume = new Volume(VolumeType.CubicMeters,
          (spiralVolume.Convert(VolumeType.CubicMeters) -
           engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd)*construction.PlateThickness.Thickness.Convert(LengthType.Meter))*
          engineAnswer.ChannelSpacing2.Convert(LengthType.Meter)/
          (engineAnswer.ChannelSpacing1 + engineAnswer.ChannelSpacing2).Convert(LengthType.Meter));
      engineAnswer.Sides[1].Volume = side2Volume;

      // For each side, the fluid mass is the side volume times the larger of the inlet and outlet
      // Tertiary densities. Both sides are added to OperatingWeight before the dry weight is
      // added.
      for (int side = 0; side < 2; side++) {
        var channelSpec = input.Sides[side];
        var channelState = engineAnswer.Sides[side];
        var fluidDensity = Measurement.Max<Density>(
            channelSpec.Fluid.GetDensity(channelState.Inlet, channelState.InletVaporQuality).Tertiary,
            channelSpec.Fluid.GetDensity(channelState.Outlet, channelState.OutletVaporQuality).Tertiary);
        var fluidMass = new Mass(MassType.KiloGrams,
            engineAnswer.Sides[side].Volume.Convert(VolumeType.CubicMeters)*fluidDensity.Convert(DensityType.KG_MT3));
        construction.OperatingWeight = construction.OperatingWeight + fluidMass;
      }
      construction.OperatingWeight = construction.OperatingWeight + construction.DryWeight;

      // supports
      var supportArcLength = Math.PI*shellDiameter/3.0;
      // Each saddle spans a third of the shell circumference, with a width of half the plate width
      // capped at 200 mm. Two saddles are weighed at shell thickness with 10% added. A 1.224 m
      // shell gives about 1.28 m of arc.
      var supportArcWidth = new Length(LengthType.MilliMeter,
          Math.Min(engineAnswer.SpiralPlateWidth.Convert(LengthType.MilliMeter)/2.0, 200.0));
      var supportSaddleMass = new Mass(MassType.KiloGrams,
          2.0*supportArcLength.Convert(LengthType.Meter)*supportArcWidth.Convert(LengthType.Meter)*
          construction.ShellThickness.Convert(LengthType.Meter)*construction.PlateMatl.Density.Convert(DensityType.KG_MT3)*1.1);
      // Legs span sin(120°)·D, about 0.866·D, and stand 0.25·D + 200 mm high. A 1224 mm shell
      // gives about a 1.06 m span and a 506 mm height, in 20 mm plate.
      var supportSpan = Math.Sin(2.0*Math.PI/3.0)*shellDiameter;
      var supportHeight = new Length(LengthType.MilliMeter, 0.25*shellDiameter.Convert(LengthType.MilliMeter) + 200.0);
      var supportLegMass = new Mass(MassType.KiloGrams,
          2.0*supportSpan.Convert(LengthType.Meter)*supportHeight.Convert(LengthType.Meter)*0.02*
          construction.PlateMatl.Density.Convert(DensityType.KG_MT3));
      // Braces and feet use fixed section sizes in metres and scale only with the leg height and
      // span. Support masses are priced below and are not part of DryWeight.
      var supportBraceMass = new Mass(MassType.KiloGrams,
          2.0*supportHeight.Convert(LengthType.Meter)*0.7*0.1*0.02*construction.PlateMatl.Density.Convert(DensityType.KG_MT3));
      var supportFootMass = new Mass(MassType.KiloGrams,
          2.0*(supportSpan.Convert(LengthType.Meter) + 0.02)*0.2*0.02*construction.PlateMatl.Density.Convert(DensityType.KG_MT3));

      // material prices
      var platePrice = SpiralMaterialPrice(hxCalcResult.PlateMatlCode, productionLocation, spiralPlate);
      // Stud, flange and pipe prices are the plate price per kg scaled by a material factor, or by
      // 3.5 for pipe. Cover and support plates are priced from their own material and model row
      // for the location.
      var studPrice = platePrice*StudPriceFactor(hxCalcResult.PlateMatlCode);
      // Each side's stud unit cost uses that side's channel spacing and stud diameter.
      var side1StudUnitCost = GetStudUnitCost(construction.PlateMatl, engineAnswer.ChannelSpacing1, input.StudDiameter[0], studPrice);
      var side2StudUnitCost = GetStudUnitCost(construction.PlateMatl, engineAnswer.ChannelSpacing2, input.StudDiameter[1], studPrice);
      var flangePrice = platePrice*FlangePriceFactor(hxCalcResult.PlateMatlCode);
      var pipePrice = platePrice*3.5;
      var coverPlatePrice = SpiralMaterialPrice(endCoverPlate.MetalMatlCode, productionLocation, endCoverPlate);
      var supportPlatePrice = SpiralMaterialPrice(supportPlate.MetalMatlCode, productionLocation, supportPlate);
      var gasketBaseCost = gasket.GetEffectiveBaseCost(productionLocation);
      var clampingBoltCost = model.GetEffectiveCost(productionLocation, CostTypes.SpiralClampingBoltCost);

      // Each part cost is a price per kg times its priced mass. The core insert and core head
      // switch to the flange price when their thickness Value exceeds 10; the Value is compared
      // without conversion.
      var coreCost = platePrice*coreMassWithAllowance.Convert(MassType.KiloGrams);
      var coreInsertCost = platePrice*coreInsertPricedMass.Convert(MassType.KiloGrams);
      if (coreInsertThickness.Value > 10.0) {
        coreInsertCost = flangePrice*coreInsertPricedMass.Convert(MassType.KiloGrams);
      }
      var coreHeadCost = platePrice*coreHeadPricedMass.Convert(MassType.KiloGrams);
      if (coreHeadThickness.Value > 10.0) {
        coreHeadCost = flangePrice*coreHeadPricedMass.Convert(MassType.KiloGrams);
      }
      // Shells thicker than 15 mm carry a flat extra 1250 on top of the mass-based cost.
      var shellCost = platePrice*shellMassWithAllowance.Convert(MassType.KiloGrams);
      if (shellThickness.Convert(LengthType.MilliMeter) > 15.0) {
        shellCost += 1250.0;
      }
      var nozzlePipeCost = platePrice*nozzlePipePricedMass.Convert(MassType.KiloGrams);
      var nozzleFlangeCost = platePrice*nozzleFlangeMass.Convert(MassType.KiloGrams);
      // The nozzle flange cost switches to the flange price based on nozzle 3's flange thickness
      // alone.
      if (nozzle3FlangeThickness.Value > 10.0) {
        nozzleFlangeCost = flangePrice*nozzleFlangeMass.Convert(MassType.KiloGrams);
      }
      var plateCost = platePrice*plateMassWithAllowance.Convert(MassType.KiloGrams);
      var side1StudCost = side1StudUnitCost*side1StudCount;
      var side2StudCost = side2StudUnitCost*side2StudCount;
      var studCost = side1StudCost + side2StudCost;
      var flangeCost = flangePrice*flangeRimMass.Convert(MassType.KiloGrams);
      var coverCost = coverPairMass.Convert(MassType.KiloGrams)*coverPlatePrice;
      // Starts as an empty Pricing and gets a value only for carbon steel covers, priced at the
      // plate price.
      var coverLiningCost = new Pricing();
      if (isCarbonSteelCover) {
        coverLiningCost = coverLiningPairMass.Convert(MassType.KiloGrams)*platePrice;
      }
      var stiffenerCost = coverPlatePrice*stiffenerMass.Convert(MassType.KiloGrams);
      // Rib cost uses the stiffener length and thickness regardless of the stiffener count, with
      // the carbon steel flag passed in.
      var diaphragmCost = CoverRibCost(stiffenerLength, stiffenerThickness, density, coverPlatePrice, isCarbonSteelCover);
      var girderCost = coverPlatePrice*girderPricedMass.Convert(MassType.KiloGrams);
      // The bolt cost is count × the model's clamping bolt cost; the gasket cost is twice the
      // gasket's base cost.
      var boltCost = boltCount*(Pricing)clampingBoltCost;
      var gasketCost = (Pricing)gasketBaseCost*2.0;

      var nozzleCost = new Pricing();
      var nozzlePipeLengthCost = new Pricing();
      // Every nozzle gets a fixed 250 mm pipe piece plus 10%, priced per metre as bore × wall × π
      // × density × pipe price. Its own cost is added as well. A 0.1 m bore with a 4 mm wall gives
      // about 9.9 kg/m, so the piece is about 2.7 kg.
      foreach (var nozzle in construction.NozzleList) {
        Length pipeDiameter;
        Length pipeThickness;
        var pipeLength = new Length(LengthType.MilliMeter, 250.0);
        GetNozzlePipeDim(nozzle.NominalSize, out pipeDiameter, out pipeThickness);
        var pipeCostPerMeter = pipeDiameter.Convert(LengthType.Meter)*pipeThickness.Convert(LengthType.Meter)*Math.PI*
                               construction.PlateMatl.Density.Convert(DensityType.KG_MT3)*pipePrice;
        nozzlePipeLengthCost = pipeLength.Convert(LengthType.Meter)*1.1*pipeCostPerMeter;
        nozzleCost = nozzleCost + nozzle.Cost + nozzlePipeLengthCost;
      }

      // The saddles are priced at the spiral plate price, and the legs, braces and feet at the
      // support plate price.
      var saddleCost = supportSaddleMass.Convert(MassType.KiloGrams)*platePrice;
      var legCost = supportLegMass.Convert(MassType.KiloGrams)*supportPlatePrice;
      var braceCost = supportBraceMass.Convert(MassType.KiloGrams)*supportPlatePrice;
      var footCost = supportFootMass.Convert(MassType.KiloGrams)*supportPlatePrice;
      var supportCost = saddleCost + legCost + braceCost + footCost;

      var sundryCost = CalculateSundryMaterialCost(engineAnswer, platePrice);
      // The pivot arm cost is driven by the combined girder and stiffener mass, which is zero when
      // no stiffening is needed.
      var pivotArmCost = CoverPivotArmCost(girderMass + stiffenerMass, model, productionLocation);
      var pipeConnectionCost = CalculatePipeConnectionCost(input, construction, density, nozzle1WallThickness, platePrice);

      var materialCost = coreCost + coreInsertCost + coreHeadCost + shellCost + plateCost + studCost + flangeCost + coverCost +
                         stiffenerCost + girderCost + coverLiningCost + nozzlePipeCost + nozzleFlangeCost + boltCost + gasketCost +
                         nozzleCost + supportCost + diaphragmCost + sundryCost + pivotArmCost + pipeConnectionCost;

      // labor
      var generalLabor = GeneralSpiralLabor(shellDiameter.Convert(LengthType.MilliMeter), construction.SpiralPlateWidth.Convert(LengthType.MilliMeter),
          construction.PlateMatl)*(Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      // Each labor term is a value from the spiral cost helpers times the location's
      // SpiralPerHourLaborRate. Rolling uses the priced plate mass and the total strip length of
      // plate length × NoOfCoils.
      var rollingLabor = CoilRolingLabor(construction.PlateThickness.Thickness.Convert(LengthType.MilliMeter),
          plateMassWithAllowance.Convert(MassType.KiloGrams), construction.SpiralPlateLength.Convert(LengthType.Meter)*input.NoOfCoils,
          construction.PlateMatl)*(Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      // Stud labor takes each side's stud count with that side's diameter in mm.
      var studLabor = PlateEdgeCost(side1StudCount, input.StudDiameter[0].Convert(LengthType.MilliMeter), side2StudCount,
          input.StudDiameter[1].Convert(LengthType.MilliMeter))*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var coilWeldingLabor = CoilWeldingLabor(input.NoOfCoils, construction.SpiralPlateWidth.Convert(LengthType.MilliMeter), construction.PlateMatl)*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var wrapLabor = WrapLabor(totalStudCount, construction.PlateMatl)*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      // At exactly 2.5 mm the weld stays at one pass, and at exactly 4.0 mm it takes two.
      var weldPasses = 1;
      // Above 2.5 and up to 4.0 mm gives two passes, above 4.0 mm three, otherwise one.
      if (construction.PlateThickness.Thickness.Convert(LengthType.MilliMeter) > 2.5 &&
          construction.PlateThickness.Thickness.Convert(LengthType.MilliMeter) <= 4.0)
        weldPasses = 2;
      else if (construction.PlateThickness.Thickness.Convert(LengthType.MilliMeter) > 4.0)
        weldPasses = 3;
      // Spiral welding is charged over the total strip length. The input's welding method and both
      // channel closures are cast to the helper's enum types.
      var spiralWeldingLabor = SpiralWeldingLabor(construction.SpiralPlateLength.Convert(LengthType.Meter)*input.NoOfCoils, weldPasses,
          (WeldType)input.WeldingMethod, (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[0],
          (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[1], construction.PlateMatl)*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var weldingLabor = WeldingLabor(input.NoOfCoils, (WeldType)input.WeldingMethod, shellDiameter.Convert(LengthType.MilliMeter),
          construction.SpiralPlateWidth.Convert(LengthType.MilliMeter), construction.PlateMatl)*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      // Stiffener labor receives the stiffener count, which is 24 or 0, with the shell diameter.
      var stiffenerLabor = SeamPrepLabor(stiffenerCount, shellDiameter.Convert(LengthType.MilliMeter))*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      // Spacing labor combines a factor from the plate thickness and both channel spacings with
      // the total strip length.
      var spacingLabor = SquareMeterCost(WallThicknessFactor(construction.PlateThickness.Thickness, hxCalcResult.ChannelSpacings[0],
          hxCalcResult.ChannelSpacings[1]), construction.SpiralPlateLength.Convert(LengthType.Meter)*input.NoOfCoils)*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var assemblingLabor = AssemblingLabor(input.NoOfCoils, shellDiameter.Convert(LengthType.MilliMeter),
          construction.SpiralPlateWidth.Convert(LengthType.MilliMeter), shellThickness.Convert(LengthType.MilliMeter), construction.PlateMatl)*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      // Cover machining depends on the cover thickness, the chosen flange width and the shell
      // diameter.
      var coverMachiningLabor = ChannelDepthFactor(coverThickness.Convert(LengthType.MilliMeter),
          filter.MinimumLength.Convert(LengthType.MilliMeter), shellDiameter.Convert(LengthType.MilliMeter))*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var shellMachiningLabor = DiameterAdjustment(shellDiameter.Convert(LengthType.MilliMeter))*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var channelClosureLabor = ChannelClosureLabor(model, (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[0],
          (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[1])*
          (Pricing)model.GetEffectiveCost(productionLocation, CostTypes.SpiralPerHourLaborRate);
      var laborCost = generalLabor + rollingLabor + studLabor + coilWeldingLabor + wrapLabor + spiralWeldingLabor + weldingLabor +
                      stiffenerLabor + spacingLabor + assemblingLabor + coverMachiningLabor + shellMachiningLabor + channelClosureLabor;

      // other costs
      var otherCost = LohmüllerCraneCost(construction.DryWeight, model, productionLocation) +
                      SpiralAccessoryCost(shellDiameter.Convert(LengthType.MilliMeter), construction.SpiralPlateWidth.Convert(LengthType.MilliMeter),
                        rimThickness.Convert(LengthType.MilliMeter), stiffenerCount, engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd),
                        (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[0], (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[1]) +
                      SpiralTestCost(construction.SpiralPlateWidth, construction.PlateMatl) +
                      SpiralEngineeringDocumenmtation(stiffenerCount, construction.PlateMatl, input.EngineeringStandard.Standard,
                        engineAnswer.TotalUnits) +
                      SpiralApprovalCost(input.ProductionLocation, engineAnswer.Sides[0].Volume.Convert(VolumeType.Liters),
                        engineAnswer.Sides[1].Volume.Convert(VolumeType.Liters)) +
                      SpiralPackingAndShippingLabor(engineAnswer);
      // The summed other costs take the plate price's currencies for both Price and Cost before
      // being added to material and labor.
      otherCost.Price.Currency = platePrice.Price.Currency;
      otherCost.Cost.Currency = platePrice.Cost.Currency;

      // The unit cost is material + labor + other. The client cost multiplies it by the engine
      // answer's TotalUnits.
      var unitCost = materialCost + laborCost + otherCost;
      construction.UnitPrice = unitCost;
      construction.ClientCost = construction.UnitPrice*engineAnswer.TotalUnits;

      // The report slots are filled by position rather than by their names: for example,
      // GasketMaterial receives the shell cost and BoltMaterial the plate cost. ExtraMaterial,
      // LaborPackaging, OtherAllowance and OtherReserve hold the material, labor and other totals
      // and the unit price.
      costReport.PrimaryMaterial = coreCost;
      costReport.SecondaryMaterial = coreInsertCost;
      costReport.TertiaryMaterial = coreHeadCost;
      costReport.GasketMaterial = shellCost;
      costReport.BoltMaterial = plateCost;
      costReport.CoatingMaterial = studCost;
      costReport.InsulationMaterial = flangeCost;
      costReport.PackingMaterial = coverCost;
      costReport.SealMaterial = stiffenerCost;
      costReport.SupportMaterial = girderCost;
      if (coverLiningCost != null) {
        costReport.FlangeMaterial = coverLiningCost;
      }
      costReport.NozzleMaterial = nozzlePipeCost;
      costReport.LinerMaterial = nozzleFlangeCost;
      costReport.PlateMaterial = boltCost;
      costReport.TubeMaterial = gasketCost;
      costReport.AccessoryMaterial = nozzlePipeLengthCost;
      costReport.ShellMaterial = supportCost;
      costReport.HeadMaterial = sundryCost;
      costReport.BaffleMaterial = pivotArmCost;
      costReport.ManwayMaterial = pipeConnectionCost;
      costReport.ExtraMaterial = materialCost;
      costReport.LaborBase = generalLabor;
      costReport.LaborFabrication = rollingLabor;
      costReport.LaborAssembly = studLabor;
      costReport.LaborWelding = coilWeldingLabor;
      costReport.LaborInspection = wrapLabor;
      costReport.LaborContingency = spiralWeldingLabor;
      costReport.LaborTesting = weldingLabor;
      costReport.LaborPainting = stiffenerLabor;
      costReport.LaborInstallation = spacingLabor;
      costReport.LaborSealing = assemblingLabor;
      costReport.LaborGrinding = coverMachiningLabor;
      costReport.LaborHandling = shellMachiningLabor;
      costReport.LaborFinishing = channelClosureLabor;
      costReport.LaborPackaging = laborCost;
      // The other-cost slots call the same helpers with the same arguments used to build
      // otherCost, one helper per slot.
      costReport.OtherBase = SpiralAccessoryCost(shellDiameter.Convert(LengthType.MilliMeter),
          construction.SpiralPlateWidth.Convert(LengthType.MilliMeter), rimThickness.Convert(LengthType.MilliMeter), stiffenerCount,
          engineAnswer.HeatTransferArea.Convert(AreaType.MeterSqrd), (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[0],
          (HxMiddleLayer.Spiral.ChannelClosure)input.ChannelClosure[1]);
      costReport.OtherFreight = LohmüllerCraneCost(construction.DryWeight, model, productionLocation);
      costReport.OtherPermit = SpiralTestCost(construction.SpiralPlateWidth, construction.PlateMatl);
      costReport.OtherTaxes = SpiralEngineeringDocumenmtation(stiffenerCount, construction.PlateMatl,
          input.EngineeringStandard.Standard, engineAnswer.TotalUnits);
      costReport.OtherInsurance = SpiralApprovalCost(input.ProductionLocation, engineAnswer.Sides[0].Volume.Convert(VolumeType.Liters),
          engineAnswer.Sides[1].Volume.Convert(VolumeType.Liters));
      costReport.OtherSurcharge = SpiralPackingAndShippingLabor(engineAnswer);
      costReport.OtherAllowance = otherCost;
      costReport.OtherReserve = construction.UnitPrice;

      return construction;
    }
}
