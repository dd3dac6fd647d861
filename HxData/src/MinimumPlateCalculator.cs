/*
 * Estimates the minimum even number of plates for a heat exchanger from its nozzle nominal size,
 * plate thickness, hydraulic diameter and catalog data. GetMinimumNoOfPlates switches on the model
 * family. Some families read fixed counts keyed by nominal size, while the welded-plate families
 * divide a stack length, built from nozzle, wall, body flange and cage parts, by one plate's
 * pitch. Non-modular cores are estimated twice, because GetCageComponentThickness picks cage
 * thicknesses from the first count. Modular units go through US or EU helpers that select records
 * from the passed collections. Exceptions inside the family switch become BadData
 * CalculationException2s.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using HxData.Model;
using Measurements;

#pragma warning disable 108, 1591

/// <summary>
/// Stateless holder of the plate-count extension on Model and its private helpers; nothing is
/// shared between calls, so they may run in any order.
/// </summary>
static class MinimumPlateCalculator
{
    /// <summary>
    /// Returns a family-specific minimum plate count. It is 0 when a welded-plate channel name
    /// lacks the expected suffix, and -1 or int.MaxValue for sizes or families with no rule.
    /// Otherwise the estimating paths round the count up to an even number. The modular catalog
    /// collections are only passed on to the modular helpers, and only the EU helper receives the
    /// end connections and reinforcement pads.
    /// </summary>
    internal static int GetMinimumNoOfPlates(this Model model, ExchangerSpecification input, Length plateThickness, Length hydraulicDiameter, ScheduleNominalSize scheduleNominalSize, string channelName, IEnumerable<NozzleRating> nozzleRatings, IEnumerable<FlangeInfo> flangeInfos, IEnumerable<ModularShell> modularShells, IEnumerable<ModularPlate> modularPlates, IEnumerable<ModularShellLength> modularShellLengths, IEnumerable<ModularShellLengthPlateMap> modularShellLengthPlateMap, IEnumerable<modularCoreClosing> modularCoreClosing, IEnumerable<PressureClassCode> pressureClassCodes, IEnumerable<ModularShellThickness> modularShellThicknesses, IEnumerable<ModularCoreClosingThickness> modularCoreClosingThicknesses, IEnumerable<ModularEndConnection> modularEndConnections, IEnumerable<ModularReinforcementPad> modularReinforcementPads)
    {
        // The nominal size string feeds both the numeric table lookups, after stripping the inch
        // mark, and Length.GetNozzleSizeInMM for the stack estimates. The outside diameter is only
        // passed on to the EU modular helper.
        string nomSize = scheduleNominalSize.NominalSize.nominalSize;
        Length outsideDiameter = scheduleNominalSize.OutsideDiameter;
        double nomSizeValue;
        int intervalet;
        // Because the whole switch is wrapped, parse failures, empty catalog lookups and the
        // NotFound raised for a missing body flange all leave through the single catch below.
        try
        {
            switch (model.FamilyCode.Code)
            {
                case FamilyCodes.BoxUltraMaxSmallClass:
                case FamilyCodes.BoxUltraMaxLargeClass:
                    // The inch mark is turned into a space and trimmed, so 6" parses as 6 and
                    // returns 44. A string that still fails to parse throws BadData.
                    if (double.TryParse(nomSize.Replace('"', ' ').Trim(), out nomSizeValue))
                    {
                        // Convert.ToInt32 rounds to the nearest integer, with midpoints going to
                        // the even neighbour, so 2.5 maps to 2. Only the even sizes 2 to 12 have
                        // counts, and any other size yields int.MaxValue.
                        switch (Convert.ToInt32(nomSizeValue))
                        {
                            case 2:
                                return 22;
                            case 4:
                                return 32;
                            case 6:
                                return 44;
                            case 8:
                                return 54;
                            case 10:
                                return 64;
                            case 12:
                                return 74;
                            default:
                                return int.MaxValue;
                        }
                    }
                    throw new CalculationException2(ErrorCode.BadData, StringTable.GetText2(85015));
                case FamilyCodes.SuperMax:
                case FamilyCodes.SPW:
                case FamilyCodes.DPW:
                case FamilyCodes.HPW:
                    // Only channels whose name ends with string 10202 get an estimate; any other
                    // channel of these families returns 0 further down.
                    if (channelName.EndsWith(StringTable.GetText2(10202)))
                    {
                        // Starts at zero and stays there for a modular unit under a standard that
                        // is neither ASME nor PED, unless a model floor below raises it.
                        double estimatedMinimumNoOfPlates = 0.0;
                        // Default 20 mm clearance. At Vanersborg it is replaced by a value derived
                        // from the required wall thickness before any estimate uses it.
                        Length clearance = new Length(LengthType.Meter, 0.02);
                        // The nozzle size from the nominal size string is the base of every stack
                        // estimate in these families.
                        Length nozzleSize = new Length(LengthType.MilliMeter, (double)Length.GetNozzleSizeInMM(nomSize));
                        Length flangeMargin = new Length(LengthType.Inch, 2.0);
                        // True when the flow arrangement classifies as shell and tube; it is
                        // passed on to the thickness calculator calls.
                        bool jcbMethod = input.ClassifyFlowArrangement() == ExchangerKind.Shell_And_Tube;
                        Length shellInsideDiameter = ThicknessCalculator.GetShellInsideDiameter(model, input.ProductionLocation, jcbMethod);
                        // The body flange diameter is the shell inside diameter plus 2 inches on
                        // each side, so a 400 mm shell gives 400 + 101.6 = 501.6 mm for the flange
                        // lookup.
                        Length bodyFlangeDiameter = shellInsideDiameter + 2.0 * flangeMargin;
                        // This bar gauge value is used only by the core cover thickness bands in
                        // GetCageComponentThickness.
                        double designPressure = input.MaxSidePressure.Convert(PressureType.BarGauge);
                        // The channel gap is half the hydraulic diameter less 0.0381/200 m (0.1905
                        // mm); an 8 mm hydraulic diameter gives 4 − 0.1905 = 3.8095 mm.
                        Length channelGap = new Length(LengthType.Meter, hydraulicDiameter.Convert(LengthType.Meter) / 2.0 - 0.0381 / 200.0);
                        // The modular helpers divide by this plain half, without the 0.1905 mm
                        // deduction.
                        Length halfHydraulicDiameter = new Length(LengthType.Meter, hydraulicDiameter.Convert(LengthType.Meter) / 2.0);
                        // Filled by GetCageComponentThickness after the first estimate. For a
                        // model it does not list, both keep the values constructed here.
                        Length clampingPlateThickness = new Length(LengthType.Meter);
                        Length coreCoverThickness = new Length(LengthType.Meter);

                        if (!input.IsModular)
                        {
                            if (input.ProductionLocation.Location == ProductionLocations.Vanersborg)
                            {
                                MetalMatlCode codedMetalMatlCode;
                                Length requiredThickness;
                                // Only requiredThickness is used afterwards; the coded material is
                                // discarded.
                                ThicknessCalculator.CalculateRequiredThickness(model, input.ProductionLocation, input.FrameMatlCode, input.MaxSidePressure, input.MaxSideTemperature, true, jcbMethod, out codedMetalMatlCode, out requiredThickness);
                                // Clearance in mm becomes max(20, t) + 2t + 15 for required
                                // thickness t, so t = 10 mm gives 20 + 20 + 15 = 55 mm. Because
                                // this always exceeds 3t, EstimatePlateCount then takes its
                                // two-clearance branch.
                                clearance = new Length(LengthType.MilliMeter, Math.Max(clearance.Convert(LengthType.MilliMeter), requiredThickness.Convert(LengthType.MilliMeter)) + 2.0 * requiredThickness.Convert(LengthType.MilliMeter) + 15.0);
                                if (input.IsRemovableCore)
                                {
                                    // Both sides' inlet nozzle materials, the pressure and
                                    // temperature with their overrides, and the body flange
                                    // diameter select the flange. Its length through the hub is added to the
                                    // stack.
                                    FlangeSet bodyflange = FlangeSet.GetBodyFlange(nozzleRatings, flangeInfos, input.Sides[0].NozzleMatlCodeInlet, input.Sides[1].NozzleMatlCodeInlet, input.MaxSidePressure, input.MaxSideTemperature, input.OverridePressure, input.OverrideTemperature, bodyFlangeDiameter, input.EngineeringStandard, input.ProductionLocation);
                                    // A missing flange raises NotFound, but the outer catch
                                    // rethrows every exception as BadData with text 85015.
                                    if (bodyflange == null)
                                    {
                                        throw new CalculationException2(ErrorCode.NotFound, StringTable.GetText2(85082));
                                    }
                                    // The first pass ignores the clamping plate and core cover,
                                    // giving a count that is used only to pick their thickness
                                    // bands.
                                    double firstEstimate = EstimatePlateCount(clearance, requiredThickness, nozzleSize, plateThickness, channelGap, bodyflange.LengthThroughHub, null, null);
                                    GetCageComponentThickness(model, firstEstimate, designPressure, ref clampingPlateThickness, ref coreCoverThickness);
                                    // The second pass subtracts each cage thickness twice and adds
                                    // the flange hub length. GetCageComponentThickness must run
                                    // first; otherwise the values constructed above would be
                                    // subtracted instead.
                                    estimatedMinimumNoOfPlates = EstimatePlateCount(clearance, requiredThickness, nozzleSize, plateThickness, channelGap, bodyflange.LengthThroughHub, clampingPlateThickness, coreCoverThickness);
                                }
                                else
                                {
                                    double firstEstimate = EstimatePlateCount(clearance, requiredThickness, nozzleSize, plateThickness, channelGap, null, null, null);
                                    GetCageComponentThickness(model, firstEstimate, designPressure, ref clampingPlateThickness, ref coreCoverThickness);
                                    estimatedMinimumNoOfPlates = EstimatePlateCount(clearance, requiredThickness, nozzleSize, plateThickness, channelGap, null, clampingPlateThickness, coreCoverThickness);
                                }

                                // Vanersborg family floors: DPW needs at least 20 plates, HPW at
                                // least 30, and SPW 20 or 30 depending on channel half-width.
                                if ((FamilyCodes)model.FamilyCode == FamilyCodes.DPW)
                                {
                                    if (estimatedMinimumNoOfPlates < 20)
                                    {
                                        estimatedMinimumNoOfPlates = 20;
                                    }
                                }
                                else if ((FamilyCodes)model.FamilyCode == FamilyCodes.HPW)
                                {
                                    if (estimatedMinimumNoOfPlates < 30)
                                    {
                                        estimatedMinimumNoOfPlates = 30;
                                    }
                                }
                                else if ((FamilyCodes)model.FamilyCode == FamilyCodes.SPW)
                                {
                                    // A half hydraulic diameter of 3 mm or more (a hydraulic
                                    // diameter of 6 mm or more) gives SPW a floor of 20; narrower
                                    // channels get 30.
                                    if (hydraulicDiameter.Convert(LengthType.MilliMeter) / 2 >= 3)
                                    {
                                        if (estimatedMinimumNoOfPlates < 20)
                                        {
                                            estimatedMinimumNoOfPlates = 20;
                                        }
                                    }
                                    else if (estimatedMinimumNoOfPlates < 30)
                                    {
                                        estimatedMinimumNoOfPlates = 30;
                                    }
                                }
                            }
                            else
                            {
                                // Outside Vanersborg no wall thickness is computed. The stack is
                                // twice the nozzle size, plus the flange hub for removable cores.
                                if (input.IsRemovableCore)
                                {
                                    FlangeSet bodyflange = FlangeSet.GetBodyFlange(nozzleRatings, flangeInfos, input.Sides[0].NozzleMatlCodeInlet, input.Sides[1].NozzleMatlCodeInlet, input.MaxSidePressure, input.MaxSideTemperature, input.OverridePressure, input.OverrideTemperature, bodyFlangeDiameter, input.EngineeringStandard, input.ProductionLocation);
                                    if (bodyflange == null)
                                    {
                                        throw new CalculationException2(ErrorCode.NotFound, StringTable.GetText2(85082));
                                    }
                                    // Same two-pass order as above, using the nozzle-only
                                    // overload.
                                    double firstEstimate = EstimatePlateCount(nozzleSize, plateThickness, channelGap, bodyflange.LengthThroughHub, null, null);
                                    GetCageComponentThickness(model, firstEstimate, designPressure, ref clampingPlateThickness, ref coreCoverThickness);
                                    estimatedMinimumNoOfPlates = EstimatePlateCount(nozzleSize, plateThickness, channelGap, bodyflange.LengthThroughHub, clampingPlateThickness, coreCoverThickness);
                                }
                                else
                                {
                                    double firstEstimate = EstimatePlateCount(nozzleSize, plateThickness, channelGap, null, null, null);
                                    GetCageComponentThickness(model, firstEstimate, designPressure, ref clampingPlateThickness, ref coreCoverThickness);
                                    estimatedMinimumNoOfPlates = EstimatePlateCount(nozzleSize, plateThickness, channelGap, null, clampingPlateThickness, coreCoverThickness);
                                }

                                // These floors sit 10 plates lower than the Vanersborg ones: DPW
                                // 10, HPW 20, and SPW 10 or 20 by the same 3 mm half-width test.
                                if ((FamilyCodes)model.FamilyCode == FamilyCodes.DPW)
                                {
                                    if (estimatedMinimumNoOfPlates < 10)
                                    {
                                        estimatedMinimumNoOfPlates = 10;
                                    }
                                }
                                else if ((FamilyCodes)model.FamilyCode == FamilyCodes.HPW)
                                {
                                    if (estimatedMinimumNoOfPlates < 20)
                                    {
                                        estimatedMinimumNoOfPlates = 20;
                                    }
                                }
                                else if ((FamilyCodes)model.FamilyCode == FamilyCodes.SPW)
                                {
                                    if (hydraulicDiameter.Convert(LengthType.MilliMeter) / 2 >= 3)
                                    {
                                        if (estimatedMinimumNoOfPlates < 10)
                                        {
                                            estimatedMinimumNoOfPlates = 10;
                                        }
                                    }
                                    else if (estimatedMinimumNoOfPlates < 20)
                                    {
                                        estimatedMinimumNoOfPlates = 20;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Modular units skip the two-pass stack, and the engineering standard
                            // picks the US or EU catalog helper.
                            if (input.EngineeringStandard.Standard == EngineeringStandards.ASME)
                            {
                                estimatedMinimumNoOfPlates = GetUSModularSPWMinimumNoOfPlates(nozzleSize, plateThickness, halfHydraulicDiameter, modularShells, modularPlates, modularShellLengths, modularShellLengthPlateMap, modularCoreClosing, pressureClassCodes, model, input, channelName, bodyFlangeDiameter, modularShellThicknesses, modularCoreClosingThicknesses);
                            }
                            else if (input.EngineeringStandard.Standard == EngineeringStandards.PED)
                            {
                                estimatedMinimumNoOfPlates = GetEUModularSPWMinimumNoOfPlates(nozzleSize, plateThickness, halfHydraulicDiameter, modularShells, modularPlates, modularShellLengths, modularShellLengthPlateMap, modularCoreClosing, pressureClassCodes, model, input, channelName, outsideDiameter, modularShellThicknesses, modularCoreClosingThicknesses, modularEndConnections, modularReinforcementPads);
                            }
                            // Model floors for modular units replace the family floors: SPW 17,
                            // 30, 55 and 101 need 36; SPW 40 and 75 need 32; DPW 30, 55 and 101
                            // need 18; DPW 40 needs 16.
                            if ((FamilyCodes)model.FamilyCode == FamilyCodes.SPW && (model.model == 17 || model.model == 30 || model.model == 55 || model.model == 101))
                            {
                                if (estimatedMinimumNoOfPlates < 36)
                                {
                                    estimatedMinimumNoOfPlates = 36;
                                }
                            }
                            else if ((FamilyCodes)model.FamilyCode == FamilyCodes.SPW && (model.model == 40 || model.model == 75))
                            {
                                if (estimatedMinimumNoOfPlates < 32)
                                {
                                    estimatedMinimumNoOfPlates = 32;
                                }
                            }
                            else if ((FamilyCodes)model.FamilyCode == FamilyCodes.DPW && (model.model == 30 || model.model == 55 || model.model == 101))
                            {
                                if (estimatedMinimumNoOfPlates < 18)
                                {
                                    estimatedMinimumNoOfPlates = 18;
                                }
                            }
                            else if ((FamilyCodes)model.FamilyCode == FamilyCodes.DPW && model.model == 40 && estimatedMinimumNoOfPlates < 16)
                            {
                                estimatedMinimumNoOfPlates = 16;
                            }
                        }

                        // Rounds up and then to the next even number. For example, 45.56 becomes
                        // 46, 22.5 becomes 23 and then 24, and 0 stays 0.
                        intervalet = Convert.ToInt32(Math.Ceiling(estimatedMinimumNoOfPlates));
                        if (intervalet % 2 != 0)
                        {
                            intervalet++;
                        }
                        return intervalet;
                    }
                    // Reached when the channel name does not carry the suffix.
                    return 0;
                case FamilyCodes.CPW:
                    // CPW checks a different suffix, string 36780, and never adds flange or cage
                    // thicknesses, so it estimates in one pass.
                    if (channelName.EndsWith(StringTable.GetText2(36780)))
                    {
                        double estimatedMinimumNoOfPlates;
                        // CPW clearance is 30 mm and is not recomputed from the wall thickness.
                        Length clearance = new Length(LengthType.Meter, 0.03);
                        Length nozzleSize = new Length(LengthType.MilliMeter, (double)Length.GetNozzleSizeInMM(nomSize));
                        bool jcbMethod = input.ClassifyFlowArrangement() == ExchangerKind.Shell_And_Tube;
                        Length channelGap = new Length(LengthType.Meter, hydraulicDiameter.Convert(LengthType.Meter) / 2.0 - 0.0381 / 200.0);
                        if (input.ProductionLocation.Location == ProductionLocations.Vanersborg)
                        {
                            MetalMatlCode codedMetalMatlCode;
                            Length requiredThickness;
                            ThicknessCalculator.CalculateRequiredThickness(model, input.ProductionLocation, input.FrameMatlCode, input.MaxSidePressure, input.MaxSideTemperature, true, jcbMethod, out codedMetalMatlCode, out requiredThickness);
                            // With the 30 mm clearance, EstimatePlateCount takes the wall term
                            // only when the required thickness exceeds 10 mm: a 12 mm wall gives
                            // nozzle + 72 mm, a 10 mm wall gives nozzle + 60 mm.
                            estimatedMinimumNoOfPlates = EstimatePlateCount(clearance, requiredThickness, nozzleSize, plateThickness, channelGap, null, null, null);
                        }
                        else
                        {
                            // Elsewhere the stack is twice the nozzle size over the plate pitch.
                            estimatedMinimumNoOfPlates = EstimatePlateCount(nozzleSize, plateThickness, channelGap, null, null, null);
                        }
                        // A CPW estimate below 20 is raised to 20 before the even rounding.
                        if ((FamilyCodes)model.FamilyCode == FamilyCodes.CPW && estimatedMinimumNoOfPlates < 20.0)
                        {
                            estimatedMinimumNoOfPlates = 20.0;
                        }
                        intervalet = Convert.ToInt32(Math.Ceiling(estimatedMinimumNoOfPlates));
                        if (intervalet % 2 != 0)
                        {
                            intervalet++;
                        }
                        return intervalet;
                    }
                    return 0;
                case FamilyCodes.UltraMax:
                    // UltraMax parses the same way, and a failed parse throws BadData.
                    if (double.TryParse(nomSize.Replace('"', ' ').Trim(), out nomSizeValue))
                    {
                        // Model 20 keys its table on thousandths of an inch, so 0.375 becomes 375
                        // and returns 10, and 1.25 gives 1250 and returns 18. Unlisted sizes
                        // return -1.
                        if (model.model == 20)
                        {
                            switch (Convert.ToInt32(nomSizeValue * 1000.0))
                            {
                                case 375:
                                    return 10;
                                case 750:
                                    return 12;
                                case 1000:
                                    return 14;
                                case 1250:
                                    return 18;
                                case 1500:
                                    return 22;
                                case 2000:
                                    return 28;
                                case 2500:
                                    return 34;
                                case 3000:
                                    return 40;
                                case 4000:
                                    return 54;
                                case 6000:
                                    return 80;
                                default:
                                    return -1;
                            }
                        }

                        // Other UltraMax models use 5 plates per inch plus 20, rounded up but not
                        // forced even: 3 gives 35, and 2.5 gives 32.5 and then 33.
                        return Convert.ToInt32(Math.Ceiling(nomSizeValue * 5.0 + 20.0));
                    }
                    throw new CalculationException2(ErrorCode.BadData, StringTable.GetText2(85015));
                case FamilyCodes.Maxchanger:
                    if (double.TryParse(nomSize.Replace('"', ' ').Trim(), out nomSizeValue))
                    {
                        // Uses the same thousandths key as UltraMax model 20, so 1.5 returns 64.
                        // Sizes other than 1, 1.25, 1.5 and 2 return -1.
                        switch (Convert.ToInt32(nomSizeValue * 1000.0))
                        {
                            case 1000:
                                return 20;
                            case 1250:
                                return 48;
                            case 1500:
                                return 64;
                            case 2000:
                                return 96;
                            default:
                                return -1;
                        }
                    }
                    throw new CalculationException2(ErrorCode.BadData, StringTable.GetText2(85015));
                default:
                    // Families without a rule return -1.
                    return -1;
            }
        }
        catch
        {
            // Every exception from the switch, including NotFound and failed LINQ lookups, becomes
            // BadData with text 85015.
            throw new CalculationException2(ErrorCode.BadData, StringTable.GetText2(85015));
        }
    }

    /// <summary>
    /// Sets the clamping plate thickness from bands on the first plate estimate and the core cover
    /// thickness from design pressure in bar gauge, per model number. Both are passed by ref, so a
    /// model not listed, or an estimate outside every band, leaves the caller's values untouched.
    /// </summary>
    private static void GetCageComponentThickness(this Model model, double estMinNoPlates, double designPressure, ref Length clampingPlateThickness, ref Length coreCoverThickness)
    {
        switch (model.model)
        {
            // Model 17 ignores design pressure; its core cover is 5 mm at any pressure.
            case 17:
                if (estMinNoPlates <= 100.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.005);
                }
                else
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.008);
                }

                coreCoverThickness = new Length(LengthType.Meter, 0.005);
                break;
            // For model 30, an estimate of 250 plates at 70 barg gives a 16 mm clamping plate and
            // an 8 mm core cover.
            case 30:
                if (estMinNoPlates <= 170.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.012);
                }
                else if (estMinNoPlates <= 300.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.016);
                }
                else
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.02);
                }

                if (designPressure < 65.0)
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.005);
                }
                else
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.008);
                }

                break;
            // Model 40 uses a fixed 8 mm core cover whatever the pressure.
            case 40:
                if (estMinNoPlates <= 100.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.012);
                }
                else if (estMinNoPlates <= 300.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.016);
                }
                else
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.02);
                }

                coreCoverThickness = new Length(LengthType.Meter, 0.008);
                break;
            // Model 55 sets no clamping thickness above 804 plates, so that value stays as passed
            // in; models 75, 100 and 101 do the same.
            case 55:
                if (estMinNoPlates <= 170.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.012);
                }
                else if (estMinNoPlates <= 300.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.016);
                }
                else if (estMinNoPlates > 300.0 && estMinNoPlates <= 804.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.02);
                }

                if (designPressure < 65.0)
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.008);
                }
                else
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.012);
                }

                break;
            case 75:
                if (estMinNoPlates <= 100.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.016);
                }
                else if (estMinNoPlates > 100.0 && estMinNoPlates <= 200.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.02);
                }
                else if (estMinNoPlates > 200.0 && estMinNoPlates <= 804.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.03);
                }

                if (designPressure < 65.0)
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.012);
                }
                else
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.02);
                }

                break;
            // Models 100 and 101 share the same bands and switch core cover thickness at 40 barg
            // instead of 65.
            case 100:
            case 101:
                if (estMinNoPlates <= 100.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.02);
                }
                else if (estMinNoPlates > 100.0 && estMinNoPlates <= 200.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.03);
                }
                else if (estMinNoPlates > 200.0 && estMinNoPlates <= 804.0)
                {
                    clampingPlateThickness = new Length(LengthType.Meter, 0.04);
                }

                if (designPressure < 40.0)
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.012);
                }
                else
                {
                    coreCoverThickness = new Length(LengthType.Meter, 0.02);
                }

                break;
        }
    }

    /// <summary>
    /// Builds the stack for paths that know a wall thickness. It takes the nozzle plus either six
    /// wall thicknesses or two clearances, subtracts two of each cage thickness, adds the flange
    /// hub, and divides by one plate's pitch. Passing null for any optional Length skips its term.
    /// </summary>
    private static double EstimatePlateCount(Length clearance, Length wallThickness, Length nozzleSize, Length plateThickness, Length channelGap, Length flangeAllowance = null, Length clampingPlateThickness = null, Length coreCoverThickness = null)
    {
        double stackLength;
        // The wall term wins only when three walls exceed the clearance.
        if (3.0 * wallThickness.Convert(LengthType.Meter) > clearance.Convert(LengthType.Meter))
        {
            stackLength = nozzleSize.Convert(LengthType.Meter) + 6.0 * wallThickness.Convert(LengthType.Meter);
        }
        else
        {
            stackLength = nozzleSize.Convert(LengthType.Meter) + 2.0 * clearance.Convert(LengthType.Meter);
        }

        // Each cage thickness is taken off twice.
        if (clampingPlateThickness != null)
        {
            stackLength -= 2.0 * clampingPlateThickness.Convert(LengthType.Meter);
        }

        if (coreCoverThickness != null)
        {
            stackLength -= 2.0 * coreCoverThickness.Convert(LengthType.Meter);
        }

        // The flange hub length is added once.
        if (flangeAllowance != null)
        {
            stackLength += flangeAllowance.Convert(LengthType.Meter);
        }

        // The pitch is channel gap plus plate thickness. A 0.21 m stack over 3.8095 + 0.8 mm gives
        // about 45.56 plates. The result is not rounded here; callers round it.
        return stackLength / (channelGap.Convert(LengthType.Meter) + plateThickness.Convert(LengthType.Meter));
    }

    /// <summary>
    /// Overload for locations without a wall thickness: twice the nozzle size, plus the flange hub,
    /// less two of each cage thickness, over the same pitch. A 100 mm nozzle with no other terms
    /// gives 0.2 / 0.0046095 ≈ 43.4.
    /// </summary>
    private static double EstimatePlateCount(Length nozzleSize, Length plateThickness, Length channelGap, Length flangeAllowance = null, Length clampingPlateThickness = null, Length coreCoverThickness = null)
    {
        double stackLength = 2.0 * nozzleSize.Convert(LengthType.Meter);
        if (flangeAllowance != null)
        {
            stackLength += flangeAllowance.Convert(LengthType.Meter);
        }

        if (clampingPlateThickness != null)
        {
            stackLength -= 2.0 * clampingPlateThickness.Convert(LengthType.Meter);
        }

        if (coreCoverThickness != null)
        {
            stackLength -= 2.0 * coreCoverThickness.Convert(LengthType.Meter);
        }

        return stackLength / (channelGap.Convert(LengthType.Meter) + plateThickness.Convert(LengthType.Meter));
    }

    /// <summary>
    /// EU modular estimate. It picks the pressure class, modular plate, shell, shell thickness,
    /// nozzle end connection and reinforcement pad from the catalogs. It then derives a
    /// reinforcement length around the nozzle and divides the total width by the plate pitch in mm.
    /// Lookups that find nothing can throw, and the caller's catch reports that as BadData.
    /// </summary>
    private static double GetEUModularSPWMinimumNoOfPlates(Length nominalSize, Length plateThickness, Length extraPlateThicknessNoCompressionFactor, IEnumerable<ModularShell> modularShells, IEnumerable<ModularPlate> modularPlates, IEnumerable<ModularShellLength> modularShellLengths, IEnumerable<ModularShellLengthPlateMap> modularShellLengthPlateMap, IEnumerable<modularCoreClosing> modularCoreClosing, IEnumerable<PressureClassCode> pressureClassCodes, Model model, ExchangerSpecification input, string channelName, Length nozzleOutsideDiameter, IEnumerable<ModularShellThickness> modularShellThicknesses, IEnumerable<ModularCoreClosingThickness> modularCoreClosingThicknesses, IEnumerable<ModularEndConnection> modularEndConnections, IEnumerable<ModularReinforcementPad> modularReinforcementPads)
    {
        PressureClassCodes modularPressureClassCode = PressureClassCodes.None;
        // Class bands by max side pressure: up to 16 barg is P, up to 25 is S, up to 40 is X and
        // up to 63 is Y. Above 63 the code stays None.
        if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 16.0))
        {
            modularPressureClassCode = PressureClassCodes.P;
        }
        else if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 25.0))
        {
            modularPressureClassCode = PressureClassCodes.S;
        }
        else if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 40.0))
        {
            modularPressureClassCode = PressureClassCodes.X;
        }
        else if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 63.0))
        {
            modularPressureClassCode = PressureClassCodes.Y;
        }

        // This is a deferred query. First() on it runs inside the shell filter and throws there if
        // no class record has the chosen code.
        IEnumerable<PressureClassCode> pressureClassCode = pressureClassCodes.Where((PressureClassCode pcc) => pcc.Code == modularPressureClassCode);
        // Takes the first plate of the model's first model combination whose thickness equals the
        // requested one exactly in mm. A null result makes the shell diameter step below throw.
        ModularPlate modularPlate = modularPlates.Where((ModularPlate mp) => mp.modelCombId == model.ModelCombs.First().modelCombId && mp.PlateThickness.Thickness.Convert(LengthType.MilliMeter) == plateThickness.Convert(LengthType.MilliMeter)).FirstOrDefault();
        MetalMatlCodes shellMaterial = MetalMatlCodes.Carbon_Steel;
        // Any 304 or 316 grade frame maps to a 316L shell; an empty list or any other code means
        // carbon steel.
        if (input.FrameMatlCode.Count == 0)
        {
            shellMaterial = MetalMatlCodes.Carbon_Steel;
        }
        else if (input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316_SS || input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316L_SS || input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304L_SS || input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304_SS)
        {
            shellMaterial = MetalMatlCodes.m316L_SS;
        }
        else
        {
            shellMaterial = MetalMatlCodes.Carbon_Steel;
        }

        // The shell must match pressure class, plate diameter and material. Its thickness record
        // and annular spacing drive the reinforcement math.
        ModularShell modularShell = modularShells.Where((ModularShell ms) => ms.pressureClassId == pressureClassCode.First().codeId && ms.plateDiameterId == modularPlate.plateDiameterId && ms.ShellMaterial.Code == shellMaterial).FirstOrDefault();
        IEnumerable<ModularShellThickness> modularShellThickness = modularShellThicknesses.Where((ModularShellThickness ms) => ms.modularShellThicknessId == modularShell.shellThicknessId);
        // The nozzle end connection must match the nominal size exactly in mm and the shell's
        // material id, and its part number prefix before the first hyphen must differ from string
        // 85104.
        ModularEndConnection modularShellConnection = modularEndConnections.Where((ModularEndConnection mec) =>
        {
            double num = mec.FittingSize.Size.Convert(LengthType.MilliMeter);
            double num2 = nominalSize.Convert(LengthType.MilliMeter);
            if (num == num2)
            {
                if (mec.partNo.Split('-').First().ToString().Trim() == StringTable.GetText2(85104))
                {
                    return false;
                }

                return mec.ShellMaterialId == modularShell.ShellMaterial.codeId;
            }

            return false;
        }).FirstOrDefault();
        // Engineering standard id 5 is looked up as 15 in the pad catalog; every other id is used
        // as is.
        int engineId = input.EngineeringStandard.engineeringStandardId == 5 ? 15 : input.EngineeringStandard.engineeringStandardId;

        // The pad must match plate diameter, mapped standard, shell thickness, material and the
        // connection's fitting size. If no connection was found, the pad is null.
        ModularReinforcementPad modularReinforcementPad = modularReinforcementPads.Where((ModularReinforcementPad mrp) => mrp.plateDiameterId == modularPlate.plateDiameterId && mrp.engineeringStandardId == engineId && mrp.shellThicknessId == modularShell.shellThicknessId && mrp.ShellMaterialId == modularShell.materialId && modularShellConnection != null && mrp.fittingSizeId == modularShellConnection.fittingSizeId).FirstOrDefault();
        Length shellThickness = new Length(LengthType.MilliMeter, modularShellThickness.First().thicknessMM);
        double shellDiameter = modularPlate.PlateDiameter.diameter.Convert(LengthType.MilliMeter) + 2.0 * modularShell.annularSpacing;
        double shellThicknessValue = shellThickness.Convert(LengthType.MilliMeter);
        // The flag is true when no pad was found, and then the pad width term is left out.
        bool modularFlag = modularReinforcementPad == null;
        double modularReinforcementPadWidth = ((modularReinforcementPad != null) ? modularReinforcementPad.rePadWidth : 0);
        // T12 is twice the shell thickness, capped at 40 mm.
        Length modularT12 = new Length(LengthType.MilliMeter, Math.Min(2.0 * shellThickness.Convert(LengthType.MilliMeter), 40.0));
        // DeltaU is the larger of 0.2 × sqrt((2D + e) × e) and 3e, where D is the plate diameter
        // plus twice the annular spacing and e is the shell thickness.
        double modularDeltaU = Math.Max(0.2 * Math.Sqrt((2.0 * shellDiameter + shellThicknessValue) * shellThicknessValue), 3.0 * shellThickness.Convert(LengthType.MilliMeter));
        // T3 is a sixth of the nozzle nominal size.
        Length modularT3 = new Length(LengthType.MilliMeter, nominalSize.Convert(LengthType.MilliMeter) / 6.0);
        double modularReinforcementLength = Math.Sqrt((2.0 * shellDiameter + shellThicknessValue) * shellThicknessValue);
        // L1 is the largest of the four terms. For D = 520 mm, e = 6 mm and a 100 mm nozzle:
        // sqrt(1046 × 6) ≈ 79.2, T3 ≈ 16.7, T12 = 12 and DeltaU = max(15.8, 18) = 18, so L1 ≈
        // 79.2.
        Length modularL1 = new Length(LengthType.MilliMeter, Math.Max(modularReinforcementLength, Math.Max(modularT3.Convert(LengthType.MilliMeter), Math.Max(modularT12.Convert(LengthType.MilliMeter), modularDeltaU))));
        double tt;
        // The width along the stack is the nozzle plus L1 on each side, plus the pad width on each
        // side when a pad exists. The example gives 100 + 158.4 = 258.4 mm without a pad.
        if (!modularFlag)
        {
            tt = nominalSize.Convert(LengthType.MilliMeter) + 2.0 * modularL1.Convert(LengthType.MilliMeter) + 2.0 * modularReinforcementPadWidth;
        }
        else
        {
            tt = nominalSize.Convert(LengthType.MilliMeter) + 2.0 * modularL1.Convert(LengthType.MilliMeter);
        }
        // Divides by half the hydraulic diameter plus the plate thickness in mm. With 4 mm and 0.8
        // mm, the example gives 258.4 / 4.8 ≈ 53.8.
        return tt / (extraPlateThicknessNoCompressionFactor.Convert(LengthType.MilliMeter) + plateThickness.Convert(LengthType.MilliMeter));
    }

    /// <summary>
    /// US modular estimate. It starts from twice the nominal size, subtracts the inlet and outlet
    /// core closing thicknesses and then any punch plate closing pair, and divides by the pitch in
    /// meters. Pressure class, plate and shell are chosen as in the EU helper, with no connection
    /// or pad.
    /// </summary>
    private static double GetUSModularSPWMinimumNoOfPlates(Length nominalSize, Length plateThickness, Length extraPlateThicknessNoCompressionFactor, IEnumerable<ModularShell> modularShells, IEnumerable<ModularPlate> modularPlates, IEnumerable<ModularShellLength> modularShellLengths, IEnumerable<ModularShellLengthPlateMap> modularShellLengthPlateMap, IEnumerable<modularCoreClosing> modularCoreClosing, IEnumerable<PressureClassCode> pressureClassCodes, Model model, ExchangerSpecification input, string channelName, Length nozzleOutsideDiameter, IEnumerable<ModularShellThickness> modularShellThicknesses, IEnumerable<ModularCoreClosingThickness> modularCoreClosingThicknesses)
    {
        double tt = 2.0 * nominalSize.Convert(LengthType.Meter);
        PressureClassCodes modularPressureClassCode = PressureClassCodes.None;
        if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 16.0))
        {
            modularPressureClassCode = PressureClassCodes.P;
        }
        else if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 25.0))
        {
            modularPressureClassCode = PressureClassCodes.S;
        }
        else if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 40.0))
        {
            modularPressureClassCode = PressureClassCodes.X;
        }
        else if (input.MaxSidePressure <= new Pressure(PressureType.BarGauge, 63.0))
        {
            modularPressureClassCode = PressureClassCodes.Y;
        }

        IEnumerable<PressureClassCode> pressureClassCode = pressureClassCodes.Where((PressureClassCode pcc) => pcc.Code == modularPressureClassCode);
        ModularPlate modularPlate = modularPlates.Where((ModularPlate mp) => mp.modelCombId == model.ModelCombs.First().modelCombId && mp.PlateThickness.Thickness.Convert(LengthType.MilliMeter) == plateThickness.Convert(LengthType.MilliMeter)).FirstOrDefault();
        MetalMatlCodes shellMaterial = MetalMatlCodes.Carbon_Steel;
        if (input.FrameMatlCode.Count == 0)
        {
            shellMaterial = MetalMatlCodes.Carbon_Steel;
        }
        else if (input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316_SS || input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316L_SS || input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304L_SS || input.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304_SS)
        {
            shellMaterial = MetalMatlCodes.m316L_SS;
        }
        else
        {
            shellMaterial = MetalMatlCodes.Carbon_Steel;
        }

        ModularShell modularShell = modularShells.Where((ModularShell ms) => ms.pressureClassId == pressureClassCode.First().codeId && ms.plateDiameterId == modularPlate.plateDiameterId && ms.ShellMaterial.Code == shellMaterial).FirstOrDefault();
        // Selects closings for the shell's plate diameter and the selected plate's thickness id;
        // Last() below throws when none match.
        IEnumerable<modularCoreClosing> source = modularCoreClosing.Where((modularCoreClosing mcc) => mcc.plateDiameterId == modularShell.plateDiameterId && mcc.plateThicknessId == modularPlate.plateThicknessId);
        // Ordering by numOfPassesBitMask, the highest mask is taken as the inlet closing and the
        // lowest as the outlet. With one record, both are the same.
        modularCoreClosing modularInletCoreClosing = source.OrderBy((modularCoreClosing i) => i.numOfPassesBitMask).Last();
        modularCoreClosing modularOutletCoreClosing = source.OrderBy((modularCoreClosing i) => i.numOfPassesBitMask).First();
        // Punch plate closings must match plate diameter, shell material and plate thickness id
        // 23. With none, both defaults are null and no punch plate term is subtracted.
        IEnumerable<modularCoreClosing> source2 = modularCoreClosing.Where((modularCoreClosing mcc) => mcc.plateDiameterId == modularShell.plateDiameterId && mcc.ShellMaterial == modularShell.ShellMaterial && mcc.plateThicknessId == 23);
        modularCoreClosing modularInletCoreClosingPunchPlate = source2.OrderBy((modularCoreClosing i) => i.numOfPassesBitMask).LastOrDefault();
        modularCoreClosing modularOutletCoreClosingPunchPlate = source2.OrderBy((modularCoreClosing i) => i.numOfPassesBitMask).FirstOrDefault();
        if (modularInletCoreClosing != null && modularOutletCoreClosing != null)
        {
            tt -= (modularInletCoreClosing.CoreClosingThickness.thickness.Convert(LengthType.Meter) + modularOutletCoreClosing.CoreClosingThickness.thickness.Convert(LengthType.Meter));
        }

        if (modularInletCoreClosingPunchPlate != null && modularOutletCoreClosingPunchPlate != null)
        {
            tt -= (modularInletCoreClosingPunchPlate.CoreClosingThickness.thickness.Convert(LengthType.Meter) + modularOutletCoreClosingPunchPlate.CoreClosingThickness.thickness.Convert(LengthType.Meter));
        }

        // A 100 mm nominal size gives 0.2 m. Closings of 10 and 8 mm leave 0.182 m, and over 4 +
        // 0.8 mm this is about 37.9 plates.
        return tt / (extraPlateThicknessNoCompressionFactor.Convert(LengthType.Meter) + plateThickness.Convert(LengthType.Meter));
    }
}
