/*
 * Validates a finished plate or spiral exchanger design and builds its nozzle list. GetNozzles
 * walks the nozzle-position map and emits one Nozzle2 per flow, plus a second at the secondary
 * position when a hump is allowed and needed. Flange data comes from NozzleFlangeSelector;
 * override and duplicate models get placeholder nozzles instead. ValidateDesignInputs checks the
 * design, adding warnings and alerts to input.Messages or throwing CalculationException2 when a
 * limit is set to fail. It calls CheckSettingLimit, CheckVelocityLimits and CheckPressureRatios,
 * which share the same ModelOutput and DataContext settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Measurements;
using Fluids;
using HxData.Model;
using Common;

/// <summary>
/// This is the object that controls the data input by the user.
/// All of the information about what has been input is stored in here.
/// Class used for the input of the new style HXSizing.
/// </summary>
public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    #region Private Methods
    /// <summary>
    /// Builds the nozzle list in the order of nozzleLocations. Each map entry yields one nozzle at
    /// its PrimaryIndex. A hump nozzle at SecondaryIndex is added only on the override/duplicate
    /// and general paths, never on the SpiralTypeA path. streamIndex comes from HotSideIndex or
    /// ComplementSideIndex and indexes input.Sides, hxCalcResult.NozzleSizes and
    /// engineAnswer.Sides, so all three must hold entries for both sides.
    /// </summary>
    private static List<Nozzle2> GetNozzles(PlateExchangerCalculator hxCalcResult, ExchangerCase engineAnswer, ExchangerSpecification input, Model model, ProductionLocation productionLocation, ModelControl modelControl, Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations, string[][] channelNames)
    {
        var retVal = new List<Nozzle2>();
        // An empty nozzleLocations map gives an empty list, with no flange lookups.
        foreach (var key_location in nozzleLocations)
        {
            // Stays false for PW models, because the channel-name test below is skipped for them.
            bool tempIsAllVert = false;

            // Inlet and hot status come only from the NozzleFlow key. HotOutlet, for example, is
            // hot but not an inlet, so it takes the hot side's outlet size and outlet codes.
            bool isInletNozzle = key_location.Key == NozzleFlow.HotInlet || key_location.Key == NozzleFlow.ColdInlet;
            bool isHotNozzle = key_location.Key == NozzleFlow.HotInlet || key_location.Key == NozzleFlow.HotOutlet;
            int streamIndex = isHotNozzle ? input.HotSideIndex : input.ComplementSideIndex;

            if (!model.IsPW)
            {
                // Reads only the first channel name, channelNames[0][0], so channelNames must be
                // non-empty here. If that name ends with string 10202, the flag is 0 and sIndex
                // becomes 1; otherwise sIndex is 0.
                var isVertNozzle = channelNames[0][0].EndsWith(StringTable.GetText2(10202)) ? 0 : 1;
                var sIndex = isVertNozzle != 0 ? 0 : 1;
                // True only for the stream whose index equals sIndex. For example, when the name
                // ends with the text, side 1 gets true and side 0 gets false. The value is passed
                // to the flange selector.
                tempIsAllVert = streamIndex == sIndex;
            }
            var tempStream = input.Sides[streamIndex];
            ScheduleNominalSize sNS;
            IEnumerable<MetalMatlCode> matlCodes;
            IEnumerable<ConnectionCode> connCodes;
            bool humpMayBeNeeded;
            if (isInletNozzle)
            {
                sNS = hxCalcResult.NozzleSizes[streamIndex].Inlet;
                matlCodes = tempStream.NozzleMatlCodeInlet;
                connCodes = tempStream.NozzleTypeInlet;
                // A hump needs both the user's permission on the stream and the engine's result on
                // the same side. Either one being false suppresses the second nozzle.
                humpMayBeNeeded = tempStream.InletHumpAllowed && engineAnswer.Sides[streamIndex].InletHumpNeeded;
            }
            else
            {
                sNS = hxCalcResult.NozzleSizes[streamIndex].Outlet;
                // Outlet material and connection codes fall back to the inlet lists when the
                // outlet lists are empty, so an unset outlet inherits the inlet choice.
                matlCodes = tempStream.NozzleMatlCodeOutlet.Count > 0 ? tempStream.NozzleMatlCodeOutlet : tempStream.NozzleMatlCodeInlet;
                connCodes = tempStream.NozzleTypeOutlet.Count > 0 ? tempStream.NozzleTypeOutlet : tempStream.NozzleTypeInlet;
                humpMayBeNeeded = tempStream.OutletHumpAllowed && engineAnswer.Sides[streamIndex].OutletHumpNeeded;
            }

            // Overridden construction or duplicate models skip flange selection entirely. They get
            // placeholder nozzles with code 0, string 87464 labels, the NA material and zero
            // weight, projection and cost, keeping only the nominal size, flow and location.
            if (input.OverrideConstruction || model.IsDuplicate)
            {
                // First() throws if CalcContext.MetalMatlCodes holds no NA entry, so that code
                // must be loaded for this path.
                retVal.Add(new Nozzle2
                {
                    ConnectionCode = new ConnectionCode
                    {
                        code = 0,
                        guiDescription = StringTable.GetText2(87464),
                        label = StringTable.GetText2(87464),
                        pipeRequired = 0,
                        showOnGui = 0
                    },
                    IsOptional = false,
                    MatlCode = hxCalcResult.CalcContext.MetalMatlCodes.First(m => m.Code == MetalMatlCodes.NA),
                    NominalSize = sNS.NominalSize,
                    RatingCode = new RatingCode
                    {
                        code = 0,
                        label = StringTable.GetText2(87464)
                    },
                    Weight = new Mass(),
                    Projection = new Length(),
                    Flow = key_location.Key,
                    Location = (NozzleLocation)key_location.Value.PrimaryIndex,
                    Cost = new Pricing()
                });
                // The hump nozzle repeats the same placeholder at the SecondaryIndex position.
                if (humpMayBeNeeded)
                    retVal.Add(new Nozzle2
                    {
                        ConnectionCode = new ConnectionCode
                        {
                            code = 0,
                            guiDescription = StringTable.GetText2(87464),
                            label = StringTable.GetText2(87464),
                            pipeRequired = 0,
                            showOnGui = 0
                        },
                        IsOptional = false,
                        MatlCode = hxCalcResult.CalcContext.MetalMatlCodes.First(m => m.Code == MetalMatlCodes.NA),
                        NominalSize = sNS.NominalSize,
                        RatingCode = new RatingCode
                        {
                            code = 0,
                            label = StringTable.GetText2(87464)
                        },
                        Weight = new Mass(),
                        Projection = new Length(),
                        Flow = key_location.Key,
                        Location = (NozzleLocation)key_location.Value.SecondaryIndex,
                        Cost = new Pricing()
                    });
                continue;
            }
            else if ((FamilyCodes)model.FamilyCode == FamilyCodes.SpiralTypeA)
            {
                // The spiral overload takes no channel names, frame or modular flag. Its cost uses
                // GetEffectiveCost with SpiralFlangeCost rather than the base cost used on the
                // general path.
                var ff = NozzleFlangeSelector.GetFlange(tempStream.DesignPressure, tempStream.DesignTemperature, input.OverridePressure, input.OverrideTemperature, model, productionLocation, sNS, tempIsAllVert, key_location.Value.PrimaryIndex, matlCodes, connCodes, AsRequest(input));
                retVal.Add(new Nozzle2
                {
                    ConnectionCode = ff.Flange.ConnectionCode,
                    IsOptional = false,
                    MatlCode = ff.Flange.MatlCode,
                    NominalSize = ff.Flange.NominalSize,
                    RatingCode = ff.Flange.NozzleRating.RatingCode,
                    Weight = ff.Flange.Weight,
                    Projection = ff.Flange.ConnectionCode.PipeRequired && modelControl != null ? modelControl.NozzleProjection : new Length(),
                    Flow = key_location.Key,
                    Location = (NozzleLocation)key_location.Value.PrimaryIndex,
                    Cost = (Pricing)ff.GetEffectiveCost(productionLocation, CostTypes.SpiralFlangeCost)
                });
            }
            else
            {
                // On the general path the channel names, selectedFrame and the modular-model flag
                // also go to the selector. One selected flange then feeds both the primary and any
                // hump nozzle, so both share the same connection, material, rating, weight and
                // cost.
                var ff = NozzleFlangeSelector.GetFlange(tempStream.DesignPressure, tempStream.DesignTemperature, input.OverridePressure, input.OverrideTemperature, model, productionLocation, sNS, tempIsAllVert, key_location.Value.PrimaryIndex, matlCodes, connCodes, AsRequest(input), channelNames, selectedFrame, hxCalcResult.ModelComb.IsModularModel);
                retVal.Add(new Nozzle2
                {
                    ConnectionCode = ff.Flange.ConnectionCode,
                    IsOptional = false,
                    MatlCode = ff.Flange.MatlCode,
                    NominalSize = ff.Flange.NominalSize,
                    RatingCode = ff.Flange.NozzleRating.RatingCode,
                    Weight = ff.Flange.Weight,
                    Projection = ff.Flange.ConnectionCode.PipeRequired && modelControl != null ? modelControl.NozzleProjection : new Length(),
                    Flow = key_location.Key,
                    Location = (NozzleLocation)key_location.Value.PrimaryIndex,
                    Cost = (Pricing)ff.GetEffectiveBaseCost(productionLocation)
                });
                // Projection is nonzero only when the flange connection requires pipe and a
                // modelControl is supplied; otherwise an empty Length is used.
                if (humpMayBeNeeded)
                    retVal.Add(new Nozzle2
                    {
                        ConnectionCode = ff.Flange.ConnectionCode,
                        IsOptional = false,
                        MatlCode = ff.Flange.MatlCode,
                        NominalSize = ff.Flange.NominalSize,
                        RatingCode = ff.Flange.NozzleRating.RatingCode,
                        Weight = ff.Flange.Weight,
                        Projection = ff.Flange.ConnectionCode.PipeRequired && modelControl != null ? modelControl.NozzleProjection : new Length(),
                        Flow = key_location.Key,
                        Location = (NozzleLocation)key_location.Value.SecondaryIndex,
                        Cost = (Pricing)ff.GetEffectiveBaseCost(productionLocation)
                    });
            }
        }

        return retVal;
    }

    /// <summary>
    /// Check inputs for any errors.
    /// </summary>
    /// <param name="input">Data object to validate.</param>
    /// <param name="ioh">Options to control input validation.</param>
    /// <param name="calcResult">Calculator used for the all-welded checks.</param>
    private static void ValidateDesignInputs(ModelOutput input, DataContext ioh, PlateExchangerCalculator calcResult)
    {
        #region Validate local values
        // Declared here because the custom-fluid loop below reuses it as its counter.
        int index;

        // Warns when any one of the hot custom fluid's liquid, vapor or bulk property lists holds
        // one or two entries. Because && binds tighter than ||, a list of count 0 or of 3 or more
        // never triggers the warning. For example, liquid 2 and vapor 0 warns, while liquid 3 and
        // vapor 5 does not.
        if (input.Specification.Sides[input.Specification.HotSideIndex].Fluid.IsCustomFluid)
        {
            if (((CustomFluid)input.Specification.Sides[input.Specification.HotSideIndex].Fluid).LiquidProperties.Count > 0
                && ((CustomFluid)input.Specification.Sides[input.Specification.HotSideIndex].Fluid).LiquidProperties.Count < 3
                || ((CustomFluid)input.Specification.Sides[input.Specification.HotSideIndex].Fluid).VaporProperties.Count > 0
                && ((CustomFluid)input.Specification.Sides[input.Specification.HotSideIndex].Fluid).VaporProperties.Count < 3
                || ((CustomFluid)input.Specification.Sides[input.Specification.HotSideIndex].Fluid).BulkProperties.Count > 0
                && ((CustomFluid)input.Specification.Sides[input.Specification.HotSideIndex].Fluid).BulkProperties.Count < 3)
            {
                input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(87468),
                                                          input.Specification.Sides[input.Specification.HotSideIndex].Fluid.Name.ToString()),
                                                   MessageSeverity.Warning,
                                                   MessageCategory.Medium));
            }
        }

        // Runs the same partial-property check for the complement side, using message 87606
        // instead of 87468.
        if (input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid.IsCustomFluid)
        {
            if (((CustomFluid)input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid).LiquidProperties.Count > 0
                && ((CustomFluid)input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid).LiquidProperties.Count < 3
                || ((CustomFluid)input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid).VaporProperties.Count > 0
                && ((CustomFluid)input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid).VaporProperties.Count < 3
                || ((CustomFluid)input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid).BulkProperties.Count > 0
                && ((CustomFluid)input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid).BulkProperties.Count < 3)
            {
                input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(87606),
                                                          input.Specification.Sides[input.Specification.ComplementSideIndex].Fluid.Name.ToString()),
                                                   MessageSeverity.Warning,
                                                   MessageCategory.Medium));
            }
        }

        // All-welded models get the vapor approach and channel-capacity checks. Other models get
        // the temperature-setting, spiral L-frame price and configured velocity checks instead.
        if (input.Selection.ModelComb.Model.IsAllWelded)
        {
            bool vaporBreak = false;

            // Only sides with a positive first vapor load count. Any such side whose first
            // approach is below 5 sets the flag, and the flag is never cleared once set.
            foreach (AnswerSideModel engineAnswer in input.Performance.Sides)
            {
                if (engineAnswer.VaporLoads[0] > 0)
                {
                    vaporBreak = vaporBreak || engineAnswer.Approaches[0] < 5;
                }
            }

            if (vaporBreak)
            {
                input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(87745), 5),
                                                   MessageSeverity.Warning,
                                                   MessageCategory.High));
            }
            // Runs for every all-welded model, whether or not the vapor warning was raised.
            CheckChannelCapacity(input, calcResult);
        }
        else
        {
            // May throw before the remaining checks if the maximum-temperature setting is
            // configured to fail.
            CheckSettingLimit(input, ioh);
            if (input.Design is SuperchangerDesign)
            {
                var spiralAnswer = input.Design as SuperchangerDesign;
                // A positive L-frame price on a spiral design adds a BadSpiralMessage with NoAlert
                // category. A price of zero adds nothing.
                if (spiralAnswer.LFramePrice.Price.Amount > 0)
                {
                    input.Messages.Add(new ValidationMessage(StringTable.GetText2(87783),
                                                       MessageSeverity.BadSpiralMessage,
                                                       MessageCategory.NoAlert));
                }
            }
            
            CheckVelocityLimits(input, ioh);
        }
        // When IsTemperatureDifferenceSafe returns true, the boolean setting read with strings
        // 87822 and 4018 decides the outcome. It either aborts with an InputOptionsError or only
        // adds a high warning.
        if (IsTemperatureDifferenceSafe(input))
        {
            if (SettingExtensions.GetBool(ioh.Settings, StringTable.GetText2(87822), StringTable.GetText2(4018)))
            {
                throw new CalculationException2(ErrorCode.InputOptionsError, StringTable.GetText2(87841));
            }

            input.Messages.Add(new ValidationMessage(StringTable.GetText2(87895),
                                       MessageSeverity.Warning,
                                       MessageCategory.High));
        }
        // Each override flag adds its own high-category alert, so all four may appear together.
        if (input.Specification.OverrideConstruction)
        {
            input.Messages.Add(new ValidationMessage(StringTable.GetText2(87928),
                                       MessageSeverity.Alert,
                                       MessageCategory.High));
        }
        if (input.Specification.OverridePressure)
        {
            input.Messages.Add(new ValidationMessage(StringTable.GetText2(87966),
                                       MessageSeverity.Alert,
                                       MessageCategory.High));
        }
        if (input.Specification.OverrideTemperature)
        {
            input.Messages.Add(new ValidationMessage(StringTable.GetText2(88000),
                                       MessageSeverity.Alert,
                                       MessageCategory.High));
        }
        if (input.Specification.OverrideMaxPlates)
        {
            input.Messages.Add(new ValidationMessage(StringTable.GetText2(88037),
                                       MessageSeverity.Alert,
                                       MessageCategory.High));
        }
        CheckFlowVelocities(input);

        #endregion
        #region Validate Custom Fluid Inputs
        // Walks both sides and, for the first custom fluid with exactly one property set in total
        // across bulk, liquid and vapor, adds three alerts. For example, bulk 1, liquid 0 and
        // vapor 0 triggers it, but 1 plus 1 does not.
        for (index = 0; index <= 1; index++)
        {
            CustomFluid customFluid = input.Specification.Sides[index].Fluid as CustomFluid;
            if (customFluid != null)
            {
                Int32 countPhases = customFluid.BulkProperties.Count + customFluid.LiquidProperties.Count +
                                    customFluid.VaporProperties.Count;
                if (countPhases == 1)
                {
                    input.Messages.Add(new ValidationMessage(StringTable.GetText2(88087),
                                                        MessageSeverity.Alert,
                                                        MessageCategory.Medium));
                    input.Messages.Add(new ValidationMessage(StringTable.GetText2(88189),
                                                        MessageSeverity.Alert,
                                                        MessageCategory.Medium));
                    input.Messages.Add(new ValidationMessage(StringTable.GetText2(88259),
                                                        MessageSeverity.Alert,
                                                        MessageCategory.Medium));
                    // Stops after the first matching side, so the three alerts are never added
                    // twice even if both fluids match.
                    break;
                }
            }
        }
        #endregion
        #region Verify Temperature Bounds
        int zIndex;
        string zStreamName;
        // Every check here throws rather than warns, so the first out-of-range temperature ends
        // validation and later checks do not run.
        for (zIndex = 0; zIndex < 2; ++zIndex)
        {
            zStreamName = (zIndex == input.Specification.HotSideIndex ? StringTable.GetText2(88341) : StringTable.GetText2(88336));
            // Both temperatures are compared in Celsius with a 0.05 degree tolerance. For example,
            // with a design of 100 °C, an inlet of 100.04 passes and 100.06 throws. The message
            // shows the temperature in the design temperature's unit.
            if (input.Performance.Sides[zIndex].Inlet.Convert(TemperatureType.Celsius) - 0.05 > input.Specification.Sides[zIndex].DesignTemperature.Convert(TemperatureType.Celsius))
            {
                throw new CalculationException2(ErrorCode.InputOptionsError, String.Format(StringTable.GetText2(88345), zStreamName, input.Performance.Sides[zIndex].Inlet.Convert(input.Specification.Sides[zIndex].DesignTemperature.MeasurementUOM), input.Specification.Sides[zIndex].DesignTemperature.Value));
            }

            if (input.Performance.Sides[zIndex].Outlet.Convert(TemperatureType.Celsius) - 0.05 > input.Specification.Sides[zIndex].DesignTemperature.Convert(TemperatureType.Celsius))
            {
                throw new CalculationException2(ErrorCode.InputOptionsError, String.Format(StringTable.GetText2(88426), zStreamName, input.Performance.Sides[zIndex].Outlet.Convert(input.Specification.Sides[zIndex].DesignTemperature.MeasurementUOM), input.Specification.Sides[zIndex].DesignTemperature.Value));
            }
        }
        #endregion
        #region general checks
        // Called with the output alone, with no settings, after the temperature bounds have
        // passed.
        CheckVelocityLimits(input);
        CheckPressureRatios(input);
        CheckCostThreshold(input, ioh);
        #endregion
        #region PW emplate checks
        // Only spiral designs in an Optimization run warn about disabled sides, giving one warning
        // per disabled side.
        if (input.Specification.IsSpiral && input.Specification.RunType == RunType.Optimization)
        {
            if (!input.Performance.SideEnabled[0])
            {
                input.Messages.Add(new ValidationMessage(StringTable.GetText2(88508),
                                           MessageSeverity.Warning,
                                           MessageCategory.High));
            }

            if (!input.Performance.SideEnabled[1])
            {
                input.Messages.Add(new ValidationMessage(StringTable.GetText2(88561),
                                           MessageSeverity.Warning,
                                           MessageCategory.High));
            }
        }
        #endregion   
    }

    /// <summary>
    /// Warns for each stream whose pressure drop exceeds 30% of its allowed pressure drop.
    /// </summary>
    /// <param name="input">Data object to validate.</param>
    private static void CheckPressureRatios(ModelOutput input)
    {
        // Assumes exactly two sides at indices 0 and 1.
        for (Int32 i = 0; i < 2; i++)
        {
            // The limit is 30% of the allowed drop. For example, an allowed 50 kPa gives a 15 kPa
            // limit, so a 20 kPa drop warns.
            bool exceedsLimit = input.Performance.Sides[i].PressureDrop > input.Specification.Sides[i].AllowedPressureDrop*0.3;
            // count is 0 when the limit is exceeded, so the branch below fires only for exceeding
            // streams.
            var count = exceedsLimit ? 0 : 1;
            if (count == 0)
            {
                // The hot-side label goes to the side matching HotSideIndex and the other label to
                // the remaining side.
                String streamName = (input.Specification.HotSideIndex == i ? StringTable.GetText2(88614) : StringTable.GetText2(88618));
                input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(88623),streamName),
                                           MessageSeverity.Warning,
                                           MessageCategory.High));
            }
        }
    }

    /// <summary>
    /// Warns, or fails when so configured, if a stream temperature exceeds the configured maximum.
    /// </summary>
    /// <param name="input">Data object to validate.</param>
    /// <param name="ioh">Options to control input validation.</param>
    private static void CheckSettingLimit(ModelOutput input, DataContext ioh)
    {
        // The limit is read from settings once and compared against every side's MaxTemperature.
        Double maxTemp = SettingExtensions.GetDouble(ioh.Settings, StringTable.GetText2(88753));
        bool nozzleThermalMismatch = false;

        // The flag is set if any side exceeds the limit. One message or exception covers all
        // sides, not one per side.
        foreach (AnswerSideModel engineAnswer in input.Performance.Sides)
        {
            if (engineAnswer.MaxTemperature > maxTemp)
                nozzleThermalMismatch = true;
        }

        // No side over the limit means nothing is reported.
        if (nozzleThermalMismatch == false)
        {
        }
        else if (SettingExtensions.GetBool(ioh.Settings, StringTable.GetText2(88767), StringTable.GetText2(4018)))
        {
            // The fail setting turns the excess into an InputOptionsError. Otherwise a high
            // warning is added that quotes the same limit.
            throw new CalculationException2(ErrorCode.InputOptionsError, String.Format(StringTable.GetText2(88788), maxTemp));
        }
        else
        {
            input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(88831), maxTemp),
                                       MessageSeverity.Warning,
                                       MessageCategory.High));
        }
    }

    /// <summary>
    /// Check to ensure that flow velocities are within limits.
    /// </summary>
    /// <param name="input">Data object to validate.</param>
    /// <param name="ioh">Options to control input validation.</param>
    private static void CheckVelocityLimits(ModelOutput input, DataContext ioh)
    {
        // The whole velocity check runs only when this boolean setting is true. Otherwise the
        // method adds nothing.
        var allGood = SettingExtensions.GetBool(ioh.Settings, StringTable.GetText2(88861), StringTable.GetText2(4018));

        if (allGood)
        {
            // Starts from a default Velocity, so the maximum stays at that value when no side
            // qualifies.
            var maxLimit = new Velocity();
            // The allowed velocity setting is interpreted in metres per second.
            var allowedVelocity = new Velocity(VelocityType.MeterPerSec, SettingExtensions.GetDouble(ioh.Settings, StringTable.GetText2(88889)));
            for (var index = 0; index < 2; index++)
            {
                // Only sides whose mass vapor quality is identical at inlet and outlet contribute
                // nozzle velocities. The test is exact equality of the converted values.
                if (input.Performance.Sides[index].InletVaporQuality.Convert(VaporFractionType.Mass, input.Specification.Sides[index].Fluid) == input.Performance.Sides[index].OutletVaporQuality.Convert(VaporFractionType.Mass, input.Specification.Sides[index].Fluid))
                {
                    AnswerSideModel engineAnswer = input.Performance.Sides[index];
                    // Keeps the highest inlet or outlet nozzle velocity across the qualifying
                    // sides, storing a clone rather than the side's own instance.
                    if (engineAnswer.InletNozzleVelocity > maxLimit)
                    {
                        maxLimit = engineAnswer.InletNozzleVelocity.Clone();
                    }
                    if (engineAnswer.OutletNozzleVelocity > maxLimit)
                    {
                        maxLimit = engineAnswer.OutletNozzleVelocity.Clone();
                    }
                }
            }
            // A single warning reports the configured limit and the highest qualifying velocity,
            // formatted with string 88946.
            if (maxLimit > allowedVelocity)
            {
                input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(88906),
                                                     allowedVelocity.Convert(VelocityType.MeterPerSec),
                                                     Measurement<VelocityType, Velocity>.ToString(VelocityType.MeterPerSec), 
                                                     maxLimit.Convert(VelocityType.MeterPerSec).ToString(StringTable.GetText2(88946))),
                                                   MessageSeverity.Warning,
                                                   MessageCategory.High));
            }

            // Nozzle ratios for both nozzles come from the LMTD and the inlet and outlet values of
            // the first Details entry, Nozzles[0] and Nozzles[1].
            Double[] pernoz = new Double[2];

            pernoz[0] = CopyHelper.GetNozzleRatio(input.Performance.LMTD, input.Performance.Details[0].Nozzles[0].Inlet, input.Performance.Details[0].Nozzles[0].Outlet);
            pernoz[1] = CopyHelper.GetNozzleRatio(input.Performance.LMTD, input.Performance.Details[0].Nozzles[1].Inlet, input.Performance.Details[0].Nozzles[1].Outlet);

            // True when either ratio satisfies IsGreaterThanFive.
            Boolean anyMaxLimitReached = pernoz.Any(IsGreaterThanFive);

            // This second warning does not depend on the configured limit. It needs a qualifying
            // velocity above a fixed 5.5 m/s together with a high nozzle ratio, and quotes 5.5,
            // 5.0 and both ratios.
            if (maxLimit > new Velocity(VelocityType.MeterPerSec, 5.5) && anyMaxLimitReached)
            {
                    input.Messages.Add(new ValidationMessage(String.Format(StringTable.GetText2(88954),
                                                           5.5, 
                                                           Measurement<VelocityType, Velocity>.ToString(VelocityType.MeterPerSec), 
                                                           maxLimit.Convert(VelocityType.MeterPerSec).ToString(StringTable.GetText2(88946)),
                                                           5.0,
                                                           pernoz[0],
                                                           pernoz[1]),
                                                 MessageSeverity.Warning,
                                                 MessageCategory.High));
            }
        }
    }
    #endregion

}
