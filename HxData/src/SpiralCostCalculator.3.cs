/*
 * Builds the list of candidate exchanger ratings for one model combination. It resolves the model
 * control for the production location, picks plate material, thickness and gaskets, caps the plate
 * count, finds a pipe schedule and the nominal nozzle sizes each side may use, then creates one
 * ExchangerRating per usable channel combination and nozzle-size pair. When config.woc is set it
 * also builds an all-welded variant grid over channel spacings, channel widths, stud spacings per
 * plate thickness and nozzle pairs. The SizingState carries the configuration and the chosen plate
 * thickness into the matching predicates and nozzle state objects used along the way. Recoverable
 * problems go into the messages bag and end the method or skip one channel combination instead of
 * throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;
using NozzlePair = ValuePair<Common.InOut<HxData.Model.ScheduleNominalSize>, Common.InOut<HxData.Model.ScheduleNominalSize>>;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    /// <summary>
    /// Most early exits return the ratings gathered so far, often an empty list. invalidInput is
    /// set true only when a wlk configuration for a non-duplicate model lacks a plate material or
    /// thickness. Messages name the nominal model where one applies.
    /// </summary>
    private List<ExchangerRating> BuildCombinations(ExchangerModel config, InputModelMapper mapper, Area[] areas, ConcurrentBag<OutputMessageEntry> messages, out bool invalidInput)
    {
        // state.plateThickness must be set before the tightening-dimension lookup below, because
        // MatchesDimension reads this state.
        SizingState state = new SizingState();
        state.Configuration = config;
        ModelComb modelComb = mapper.ModelComb;
        state.modelComb = modelComb;

        // A missing model control is fatal. The exception is thrown before any try block, so it
        // reaches the caller instead of becoming a message. config.wlk only chooses which text is
        // used, and the second text also names the nominal model.
        ModelControl modelControl = modelComb.Model.GetModelControl(config.ProductionLocation);
        if (modelControl == null)
        {
            if (config.wlk)
            {
                throw new BaseAppException(ErrorSeverity.Error, string.Format(StringTable.tne(88199), config.ProductionLocation.descr));
            }
            throw new BaseAppException(ErrorSeverity.Error, string.Format(StringTable.tne(88288), modelComb.nominalModel, config.ProductionLocation.descr));
        }

        List<ExchangerRating> results = new List<ExchangerRating>();
        invalidInput = false;
        MetalMatlCode plateMaterial;
        GasketMatlCode gasket1, gasket2;
        try
        {
            // With wlk or a duplicate model, the plate assembly comes straight from the
            // configuration and both gaskets are fixed to the NA gasket code. Otherwise
            // PlateAssemblyCalculator picks material, thickness and both gaskets from the model,
            // standard, temperature and side inputs.
            if (config.wlk || modelComb.IsDuplicate)
            {
                if (modelComb.IsDuplicate)
                {
                    // When nothing is configured, duplicate models fall back to 316L stainless
                    // plate and a 0.6 mm thickness. Only the first configured entry of each list
                    // is used.
                    if (config.PlateMatlCode.Count > 0)
                    {
                        plateMaterial = config.PlateMatlCode.First();
                    }
                    else
                    {
                        plateMaterial = context.MetalMatlCodes.First(mc => mc.Code == MetalMatlCodes.m316L_SS);
                    }
                    if (config.PlateThickness.Count > 0)
                    {
                        state.plateThickness = config.PlateThickness.First();
                    }
                    else
                    {
                        state.plateThickness = context.PlateThicknesses.First(pt => pt.thickness == 0.6 && pt.IsMM);
                    }
                }
                else
                {
                    // Without a duplicate model, a wlk configuration must name both a plate
                    // material and a thickness. A missing one adds a message and sets
                    // invalidInput, marking the empty result as caused by input.
                    if (config.PlateMatlCode.Count == 0)
                    {
                        messages.Add(new OutputMessageEntry(StringTable.tne(88082)));
                        invalidInput = true;
                        return new List<ExchangerRating>();
                    }
                    if (config.PlateThickness.Count == 0)
                    {
                        messages.Add(new OutputMessageEntry(StringTable.tne(88140)));
                        invalidInput = true;
                        return new List<ExchangerRating>();
                    }
                    plateMaterial = config.PlateMatlCode.First();
                    state.plateThickness = config.PlateThickness.First();
                }
                gasket1 = context.GasketMatlCodes.First(gc => gc.Code == GasketMatlCodes.NA);
                gasket2 = context.GasketMatlCodes.First(gc => gc.Code == GasketMatlCodes.NA);
            }
            else
            {
                // GetPlateAssy returns its choices through out parameters and writes the thickness
                // straight into state.plateThickness.
                PlateAssemblyCalculator.GetPlateAssy(config.wlv, config.MaxSideTemperature, config.wli, config.wlj, modelComb.Model, config.EngineeringStandard, config.ProductionLocation, config.PlateMatlCode, config.PlateThickness, config.SideInputs[0].GasketMatlCode, config.SideInputs[1].GasketMatlCode, out plateMaterial, out state.plateThickness, out gasket1, out gasket2, config, modelComb);
            }
        }
        catch (BaseAppException ex)
        {
            // Error and Warning exceptions from plate selection become a message and end the
            // method with an empty list. Any other severity is rethrown.
            if (ex.Severity == ErrorSeverity.Error || ex.Severity == ErrorSeverity.Warning)
            {
                messages.Add(new OutputMessageEntry(ex.Message, modelComb.nominalModel));
                return results;
            }
            throw;
        }

        // A missing tightening dimension only stops the method when the model has frames.
        // Frameless models go on, passing a null dimension to GetMaxNoOfPlates.
        TighteningDimension tighteningDimension = modelComb.Model.TighteningDimensions.Where(state.MatchesDimension).FirstOrDefault();
        if (modelComb.Model.ModelFrames.Count > 0 && tighteningDimension == null)
        {
            messages.Add(new OutputMessageEntry(string.Format(StringTable.tne(88334), state.plateThickness.description), modelComb.nominalModel));
            return results;
        }

        int maxPlates = GetMaxNoOfPlates(modelComb.Model, modelControl, tighteningDimension, config.ProductionLocation, config.EngineeringStandard);
        // For modular models with woz set, the plate limit comes from the shell-length plate map
        // instead. DPW family models, and models whose nominal name before the first '-' matches a
        // table string, keep entries whose plateTheta equals another table string; all other
        // models keep the rest. Sorting by numOfPlates descending makes the first entry the
        // maximum and the last the minimum, which goes to config.wpb. For example, counts 120, 80
        // and 40 give maxPlates 120 and wpb 40.
        if (config.woz && modelComb.IsModularModel)
        {
            try
            {
                ModularModelClosure modular = new ModularModelClosure();
                modular.Dimensions = state;
                modular.modularSupermaxModel = context.ModularSuperMaxModels.Where(state.MatchesSuperMaxModel);
                IEnumerable<ModularShellLengthPlateMap> shellMaps = context.ModularShellLengthPlateMap.Where(modular.MatchesShellLengthMap);
                IEnumerable<ModularShellLengthPlateMap> plateMaps;
                if ((FamilyCodes)modelComb.Model.FamilyCode == FamilyCodes.DPW || modelComb.nominalModel.Split('-').First().Trim().Equals(StringTable.tne(48550)))
                {
                    plateMaps = shellMaps.Where(m => m.plateTheta == StringTable.tne(24921));
                }
                else
                {
                    plateMaps = shellMaps.Where(m => m.plateTheta != StringTable.tne(24921));
                }
                IEnumerable<ModularShellLengthPlateMap> ordered = plateMaps.OrderByDescending(i => i.numOfPlates).Select(max => max);
                maxPlates = ordered.First().numOfPlates;
                config.wpb = ordered.Last().numOfPlates;
            }
            catch (Exception)
            {
                // A failure here, such as First on an empty filtered map, only adds a message.
                // maxPlates then keeps the value from GetMaxNoOfPlates, and config.wpb keeps its
                // earlier value.
                messages.Add(new OutputMessageEntry(StringTable.tne(88371), modelComb.nominalModel));
            }
        }

        // Channel combinations come from the model combination, fetched with a null date, and are
        // then narrowed against the configuration.
        IEnumerable<ChannelComb> channelCombs = GetChnlCombinations(config, modelComb.GetChnlCombinations(default(DateTime?)));
        // Per side (index 0 and 1), holds the nominal sizes allowed for the inlet and outlet
        // nozzles, each mapped to its flange location.
        InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>[] availableSizes = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>[2];
        Schedule schedule = modelControl != null ? modelControl.GetSchedule(config.EngineeringStandard) : null;
        // When the model control has no schedule for the engineering standard, duplicate models
        // fall back to a schedule looked up by description. All-welded models use one of two
        // schedules depending on the production location, and other models use a third.
        // Non-duplicate models get no fallback and are reported below.
        if (schedule == null)
        {
            if (modelComb.IsDuplicate || modelControl == null)
            {
                if (modelComb.Model.IsAllWelded)
                {
                    if (config.ProductionLocation.Location == ProductionLocations.WichitaFalls)
                    {
                        schedule = context.Schedules.FirstOrDefault(s => s.description == StringTable.tne(91108));
                    }
                    else
                    {
                        schedule = context.Schedules.FirstOrDefault(s => s.description == StringTable.tne(91117));
                    }
                }
                else
                {
                    schedule = context.Schedules.FirstOrDefault(s => s.description == StringTable.tne(91124));
                }
            }
        }
        if (schedule == null)
        {
            messages.Add(new OutputMessageEntry(string.Format(StringTable.tne(88411), config.EngineeringStandard.description), modelComb.nominalModel));
            return results;
        }

        try
        {
            // Without woc, each side's inlet sizes come from its own inlet diameters and must not
            // be empty. Outlet sizes are looked up only when outlet diameters are given. An empty
            // outlet dictionary later means the inlet sizes are reused for the outlet.
            if (!config.woc)
            {
                for (int side = 0; side < 2; side++)
                {
                    availableSizes[side] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[side].NozzleDiameterInlet, config.wlk));
                    if (availableSizes[side].Inlet.Count == 0)
                    {
                        throw new LimitReachedException(string.Format(StringTable.tne(88441), config.EngineeringStandard.description, config.ProductionLocation.descr));
                    }
                    if (config.SideInputs[side].NozzleDiameterOutlet.Count > 0)
                    {
                        availableSizes[side].Outlet = NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[side].NozzleDiameterOutlet, config.wlk);
                    }
                    else
                    {
                        availableSizes[side].Outlet = new Dictionary<ScheduleNominalSize, FlangeLocation>();
                    }
                }
            }
            else if (config.wkx == FlowDirectionFluid.CounterCurrent)
            {
                if (config.wlp == 0)
                {
                    availableSizes[0] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[0].NozzleDiameterInlet, config.wlk), NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SpiralSide1ShellNozzle1Diameter, config.wlk));
                    availableSizes[1] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SpiralSide2ShellNozzle1Diameter, config.wlk), NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[1].NozzleDiameterInlet, config.wlk));
                }
                else
                {
                    availableSizes[0] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SpiralSide1ShellNozzle1Diameter, config.wlk), NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[0].NozzleDiameterInlet, config.wlk));
                    availableSizes[1] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[1].NozzleDiameterInlet, config.wlk), NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SpiralSide2ShellNozzle1Diameter, config.wlk));
                }
            }
            else
            {
                availableSizes[0] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[0].NozzleDiameterInlet, config.wlk), NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SpiralSide1ShellNozzle1Diameter, config.wlk));
                availableSizes[1] = new InOut<Dictionary<ScheduleNominalSize, FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SideInputs[1].NozzleDiameterInlet, config.wlk), NozzleFlangeSelector.GetAvailableNominalSizes(modelComb.Model, config.ProductionLocation, schedule, config.SpiralSide2ShellNozzle1Diameter, config.wlk));
            }
        }
        catch (BaseAppException ex)
        {
            // Error and Warning severities end the method here. results is still empty at this
            // point, so an empty list is returned.
            if (ex.Severity == ErrorSeverity.Error || ex.Severity == ErrorSeverity.Warning)
            {
                messages.Add(new OutputMessageEntry(ex.Message, modelComb.nominalModel));
                return results;
            }
            throw;
        }

        foreach (ChannelComb channelComb in channelCombs)
        {
            // Combinations that CanCalculateChannel rejects are skipped. Each call gets a fresh
            // two-element flag array.
            if (!CanCalculateChannel(modelComb, new bool[2], channelComb))
            {
                continue;
            }
            // Each channel combination gets its own nozzle state. Its GetInletSizes supplies, for
            // each side-0 inlet size, the side-1 sizes paired with it below.
            ChannelNozzleState nozzleState = new ChannelNozzleState();
            nozzleState.off = state;
            nozzleState.nozzlesToSize = new InOut<List<ScheduleNominalSize>>[2];
            try
            {
                for (int side = 0; side < 2; side++)
                {
                    // Sizes are narrowed by the side's first channel constant (its channel name
                    // and port diameter) and the side's flow area. When a side has no outlet
                    // dictionary, its outlet list is the same list object as its inlet list.
                    nozzleState.nozzlesToSize[side] = new InOut<List<ScheduleNominalSize>>(NozzleFlangeSelector.GetScheduleNominalSizes(modelComb.Model, config.ProductionLocation, channelComb.ChnlConstants[side][0].chnlName, channelComb.ChnlConstants[side][0].PortDiameter, areas[side], availableSizes[side].Inlet, config.wlk));
                    if (availableSizes[side].Outlet.Count > 0)
                    {
                        nozzleState.nozzlesToSize[side].Outlet = NozzleFlangeSelector.GetScheduleNominalSizes(modelComb.Model, config.ProductionLocation, channelComb.ChnlConstants[side][0].chnlName, channelComb.ChnlConstants[side][0].PortDiameter, areas[side], availableSizes[side].Outlet, config.wlk);
                    }
                    else
                    {
                        nozzleState.nozzlesToSize[side].Outlet = nozzleState.nozzlesToSize[side].Inlet;
                    }
                }
            }
            catch (BaseAppException ex)
            {
                // Unlike the catches above, Information and Warning are reported here and only
                // this channel combination is skipped. An Error severity is rethrown.
                if (ex.Severity == ErrorSeverity.Information || ex.Severity == ErrorSeverity.Warning)
                {
                    messages.Add(new OutputMessageEntry(ex.Message, modelComb.nominalModel));
                    continue;
                }
                throw;
            }
            // Pairs each side-0 inlet size with every side-1 size returned for it, and gives each
            // side the same size for inlet and outlet. For example, side-0 sizes A and B, each
            // returning side-1 size C, give (A,C) and (B,C). Distinct drops repeated pairs by
            // NozzlePair equality.
            IEnumerable<NozzlePair> channelPairs = nozzleState.nozzlesToSize[0].Inlet.SelectMany<ScheduleNominalSize, ScheduleNominalSize, NozzlePair>(nozzleState.GetInletSizes, (s1In, s2In) => new NozzlePair(new InOut<ScheduleNominalSize>(s1In, s1In), new InOut<ScheduleNominalSize>(s2In, s2In))).Distinct();
            foreach (NozzlePair pair in channelPairs)
            {
                // Each pair yields one rating that shares the plate choices, plate limit and
                // gasket pair picked above.
                ExchangerRating rating = new ExchangerRating(context, config, mapper, modelControl, channelComb, new[] { pair.First, pair.Second }, plateMaterial, state.plateThickness, maxPlates, new[] { gasket1, gasket2 });
                results.Add(rating);
            }
        }

        // Only woc configurations go on to the all-welded grid. All others return the
        // channel-based ratings alone.
        if (!config.woc)
        {
            return results;
        }

        AllWeldedNozzleState weldedState = new AllWeldedNozzleState();
        weldedState.Filter = state;
        // These flags record which inputs are left open: no plate thickness configured, more than
        // one channel width in wom, more than one outlet size on both sides, and a spacing sweep
        // asked for by wos or wot. allVaried needs all four, and each other flag needs three.
        // Together they decide the nozzle pairing and how side-2 spacing is swept.
        bool allVaried = config.PlateThickness.Count <= 0 && config.wom.Count > 1 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (config.wos || config.wot);
        bool thicknessWidthSpacing = config.PlateThickness.Count <= 0 && config.wom.Count > 1 && (config.wos || config.wot);
        bool thicknessWidthOutlet = config.PlateThickness.Count <= 0 && config.wom.Count > 1 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1;
        bool widthOutletSpacing = config.wom.Count > 1 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (config.wos || config.wot);
        bool thicknessOutletSpacing = config.PlateThickness.Count <= 0 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (config.wos || config.wot);
        bool outletSpacing = availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (config.wos || config.wot);

        // All-welded sizing does not use channel constants and passes null for the channel name
        // and port diameter.
        weldedState.nozzlesToSize = new InOut<List<ScheduleNominalSize>>[2];
        try
        {
            for (int side = 0; side < 2; side++)
            {
                weldedState.nozzlesToSize[side] = new InOut<List<ScheduleNominalSize>>(NozzleFlangeSelector.GetScheduleNominalSizes(modelComb.Model, config.ProductionLocation, null, null, areas[side], availableSizes[side].Inlet, config.wlk));
                if (availableSizes[side].Outlet.Count > 0)
                {
                    weldedState.nozzlesToSize[side].Outlet = NozzleFlangeSelector.GetScheduleNominalSizes(modelComb.Model, config.ProductionLocation, null, null, areas[side], availableSizes[side].Outlet, config.wlk);
                }
                else
                {
                    weldedState.nozzlesToSize[side].Outlet = weldedState.nozzlesToSize[side].Inlet;
                }
            }
        }
        catch (BaseAppException ex)
        {
            // Information and Warning end the method here, returning any channel-based ratings
            // already collected. Error is rethrown.
            if (ex.Severity == ErrorSeverity.Information || ex.Severity == ErrorSeverity.Warning)
            {
                messages.Add(new OutputMessageEntry(ex.Message, modelComb.nominalModel));
                return results;
            }
            else
            {
                throw;
            }
        }

        IEnumerable<NozzlePair> weldedPairs = weldedState.nozzlesToSize[0].Inlet.SelectMany<ScheduleNominalSize, ScheduleNominalSize, NozzlePair>(weldedState.GetInletSizes, (s1In, s2In) => new NozzlePair(new InOut<ScheduleNominalSize>(s1In, s1In), new InOut<ScheduleNominalSize>(s2In, s2In))).Distinct();
        // When outlets vary on both sides along with other open inputs, the cross product is
        // replaced by pairs that give both sides the same side-0 inlet size. For example, sizes A
        // and B give (A,A) and (B,B). thicknessWidthSpacing by itself does not trigger this.
        if (allVaried || thicknessWidthOutlet || widthOutletSpacing || thicknessOutletSpacing || outletSpacing)
        {
            weldedPairs = weldedState.nozzlesToSize[0].Inlet.Select(s1In => new NozzlePair(new InOut<ScheduleNominalSize>(s1In, s1In), new InOut<ScheduleNominalSize>(s1In, s1In))).Distinct();
        }

        // getStudSpacing fills one 2×2 array per plate thickness. The row is the side; column 0
        // feeds wog and column 1 feeds wof in the loops below.
        Dictionary<PlateThickness, int[,]> studSpacings = new Dictionary<PlateThickness, int[,]>();
        double spacing1, spacing2;
        getStudSpacing(config, ref studSpacings, out spacing1, out spacing2);

        // Side-1 spacings sweep 5 to 35 mm, in 2 mm steps (16 values) when allVaried, or 1 mm
        // steps (31 values) when wos is set without it. Otherwise the single configured
        // config.wod[0] is used.
        List<Length> side1Spacings = new List<Length>();
        List<Length> side2Spacings = new List<Length>();
        if (config.wos || allVaried)
        {
            if (allVaried)
            {
                for (int mm = 5; mm < 36; mm += 2)
                {
                    side1Spacings.Add(new Length(LengthType.MilliMeter, mm));
                }
            }
            else
            {
                for (int mm = 5; mm < 36; mm++)
                {
                    side1Spacings.Add(new Length(LengthType.MilliMeter, mm));
                }
            }
        }
        else
        {
            side1Spacings.Add(config.wod[0]);
        }
        // Side 2 is swept over 5 to 35 mm only when wot is set and none of the combination flags
        // hold; with any of them it is fixed at 5 mm. Without wot or allVaried it keeps
        // config.wod[1]. Both fallbacks read config.wod before the loop below replaces that array.
        if (config.wot || allVaried)
        {
            if (allVaried || thicknessWidthSpacing || widthOutletSpacing || thicknessOutletSpacing || outletSpacing)
            {
                side2Spacings.Add(new Length(LengthType.MilliMeter, 5d));
            }
            else
            {
                for (int mm = 5; mm < 36; mm++)
                {
                    side2Spacings.Add(new Length(LengthType.MilliMeter, mm));
                }
            }
        }
        else
        {
            side2Spacings.Add(config.wod[1]);
        }

        // Each pass writes the current spacings, stud spacings and thickness into config and state
        // before building a rating, so after the loops config holds the last combination. The
        // number of ratings is the product of the list sizes: 16 side-1 spacings × 1 side-2
        // spacing × 2 widths × 3 thicknesses × 2 pairs gives 192.
        foreach (Length side1 in side1Spacings)
        {
            // A new two-element array is made for each side-1 spacing, and both entries are stored
            // in millimetres.
            config.wod = new Length[2];
            config.wod[0] = new Length(LengthType.MilliMeter, side1.Convert(LengthType.MilliMeter));
            foreach (Length side2 in side2Spacings)
            {
                config.wod[1] = new Length(LengthType.MilliMeter, side2.Convert(LengthType.MilliMeter));
                foreach (LengthMeasure width in config.wom)
                {
                    // Each stud entry sets wog and wof for both sides, and its key becomes the
                    // plate thickness for the ratings built from it.
                    foreach (KeyValuePair<PlateThickness, int[,]> stud in studSpacings.Distinct())
                    {
                        config.wog[0].Value = stud.Value[0, 0];
                        config.wof[0].Value = stud.Value[0, 1];
                        config.wog[1].Value = stud.Value[1, 0];
                        config.wof[1].Value = stud.Value[1, 1];
                        state.plateThickness = stud.Key;
                        // The width's Value is taken as a number of millimetres.
                        Length channelWidth = new Length(LengthType.MilliMeter, width.Value);
                        foreach (NozzlePair pair in weldedPairs)
                        {
                            ExchangerRating rating = new ExchangerRating(context, config, mapper, modelControl, new[] { pair.First, pair.Second }, plateMaterial, state.plateThickness, maxPlates, new[] { gasket1, gasket2 }, channelWidth,
                                new[] { new Length(LengthType.MilliMeter, stud.Value[0, 0]), new Length(LengthType.MilliMeter, stud.Value[1, 0]) },
                                new[] { new Length(LengthType.MilliMeter, stud.Value[0, 1]), new Length(LengthType.MilliMeter, stud.Value[1, 1]) },
                                new[] { side1, side2 });
                            // With any combination flag, the rating's side-2 spacing is
                            // overwritten with the side-1 value, so both sides report the swept
                            // side-1 spacing.
                            if (allVaried || thicknessWidthSpacing || widthOutletSpacing || thicknessOutletSpacing || outletSpacing)
                            {
                                rating.ChannelSpacing[1] = side1;
                            }
                            results.Add(rating);
                        }
                    }
                }
            }
        }

        // When there are no ratings at all, the message chosen depends on whether getStudSpacing
        // returned any stud spacing.
        if (results.Count == 0)
        {
            if (!studSpacings.Any())
            {
                messages.Add(new OutputMessageEntry(StringTable.tne(88521)));
            }
            else
            {
                messages.Add(new OutputMessageEntry(StringTable.tne(88613)));
            }
        }
        return results;
    }
}
