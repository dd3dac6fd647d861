/*
 * Builds the list of plate exchanger calculators to try for one calculation case, one per workable
 * mix of channel layout and nozzle sizes, plus channel heights, spacers and stud spacings for
 * spiral units. It first resolves the model control, the plate material, thickness and gasket
 * codes, the tightening dimension and the maximum plate count, then the nozzle schedule and the
 * flange sizes available on each side. A ConfigHolder carries the specification and model
 * combination and is handed as Filter to the closure objects whose predicates and SelectInletSizes
 * drive the LINQ queries. Expected lookup failures become ValidationMessage entries in the shared
 * concurrent bag and end the method early with the list as it stands, while other
 * CalculationException2 codes are rethrown. Some steps write back onto the specification: the
 * modular branch sets SpareNumber and the spiral branch overwrites channel heights and stud
 * pitches.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    #region Sizing

    /// <summary>
    /// Returns the assemblies built so far, which may be empty. stopped becomes true only when an
    /// override construction that is not a duplicate lacks a plate material or plate thickness;
    /// every other early exit leaves it false and reports through messages. areas is indexed by
    /// side, 0 and 1, like Sides.
    /// </summary>
    private List<PlateExchangerCalculator> BuildPlateAssemblies(ExchangerSpecification specification, CalculationCase calculationCase, Measurements.Area[] areas, ConcurrentBag<ValidationMessage> messages, out bool stopped)
    {
        ModelControl modelControl;
        MetalMatlCode metalMatlCode;
        GasketMatlCode gasketMatlCode1;
        GasketMatlCode gasketMatlCode2;
        Measurements.Length spacerLength;
        List<PlateExchangerCalculator> plateAssemblies;

        // holder bundles the specification and model combination; it is later assigned as Filter
        // to the supermax, channel and plate closures, and its plateThickness field is filled
        // below and replaced per stud spacing in the spiral loops.
        ConfigHolder holder = new ConfigHolder();
        holder.Context = specification;
        holder.modelComb = calculationCase.ModelComb;

        // get model
        modelControl = holder.modelComb.Model.GetModelControl(holder.Context.ProductionLocation);

        // A missing model control for the production location throws instead of adding a message;
        // the text names only the location when construction is overridden, and both the nominal
        // model and the location otherwise.
        if (modelControl == null)
        {
            if (holder.Context.OverrideConstruction)
            {
                throw new CalculationException2(ErrorCode.NotFound, string.Format(StringTable.GetText2(86958), holder.Context.ProductionLocation.descr));
            }
            throw new CalculationException2(ErrorCode.NotFound, string.Format(StringTable.GetText2(87047), holder.modelComb.nominalModel, holder.Context.ProductionLocation.descr));
        }

        spacerLength = new Measurements.Length();
        plateAssemblies = new List<PlateExchangerCalculator>();
        // Assigned before the try so that every return below leaves the out parameter defined.
        stopped = false;

        try
        {
            // Plate Assy variables
            if (holder.Context.OverrideConstruction || holder.modelComb.IsDuplicate)
            {
                // Duplicate model combinations fall back to defaults when the specification lists
                // no plate material or thickness, whereas the override path without a duplicate
                // stops the calculation instead.
                if (holder.modelComb.IsDuplicate)
                {
                    // Code
                    if (holder.Context.PlateMatlCode.Count > 0)
                    {
                        metalMatlCode = holder.Context.PlateMatlCode.First();
                    }
                    else
                    {
                        // The default plate material is the m316L_SS code; First throws
                        // InvalidOperationException if the table has none, and that is not a
                        // CalculationException2, so it leaves the method.
                        metalMatlCode = dataContext.MetalMatlCodes.First(mc => mc.Code == MetalMatlCodes.m316L_SS);
                    }

                    if (holder.Context.PlateThickness.Count > 0)
                    {
                        holder.plateThickness = holder.Context.PlateThickness.First();
                    }
                    else
                    {
                        // The default thickness is the 0.6 entry flagged IsMM; when several
                        // thicknesses are listed only the first is used.
                        holder.plateThickness = dataContext.PlateThicknesses.First(pt => pt.thickness == .6 && pt.IsMM);
                    }
                }
                else
                {
                    // Code
                    if (holder.Context.PlateMatlCode.Count == 0)
                    {
                        // With no material under override, this reports, sets stopped and returns
                        // an empty list, so the caller can tell this case apart from a model that
                        // simply yields no assemblies; the thickness check below works the same
                        // way.
                        messages.Add(new ValidationMessage(StringTable.GetText2(86841)));

                        stopped = true;
                        return new List<PlateExchangerCalculator>();
                    }
                    if (holder.Context.PlateThickness.Count == 0)
                    {
                        messages.Add(new ValidationMessage(StringTable.GetText2(86899)));

                        stopped = true;
                        return new List<PlateExchangerCalculator>();
                    }
                    metalMatlCode = holder.Context.PlateMatlCode.First();
                    holder.plateThickness = holder.Context.PlateThickness.First();
                }

                // Gasket Codes
                gasketMatlCode1 = dataContext.GasketMatlCodes.First(let => let.Code == GasketMatlCodes.NA);
                // Both gasket codes are the NA entry on the override and duplicate paths, so no
                // gasket selection happens there.
                gasketMatlCode2 = dataContext.GasketMatlCodes.First(mbf => mbf.Code == GasketMatlCodes.NA);
            }
            else
            {
                // On the normal path GetPlateAssy picks the material, thickness and both side
                // gaskets from the design pressure and temperature, their overrides, the model,
                // standard, location and the requested choices, and returns them through out
                // parameters.
                PlateAssemblyCalculator.GetPlateAssy(holder.Context.MaxSidePressure,
                    holder.Context.MaxSideTemperature,
                    holder.Context.OverridePressure,
                    holder.Context.OverrideTemperature,
                    holder.modelComb.Model,
                    holder.Context.EngineeringStandard,
                    holder.Context.ProductionLocation,
                    holder.Context.PlateMatlCode,
                    holder.Context.PlateThickness,
                    holder.Context.Sides[0].GasketMatlCode,
                    holder.Context.Sides[1].GasketMatlCode,
                    out metalMatlCode,
                    out holder.plateThickness,
                    out gasketMatlCode1,
                    out gasketMatlCode2, AsRequest(holder.Context), holder.modelComb);
            }
        }
        catch (CalculationException2 plateException)
        {
            // NotFound and NA mean no plate assembly was found for this model; that is reported
            // against the nominal model and the empty list returned, while any other code is
            // rethrown.
            if (plateException.Code == ErrorCode.NotFound ||
                plateException.Code == ErrorCode.NA)
            {
                messages.Add(new ValidationMessage(plateException.Message, holder.modelComb.nominalModel));

                return plateAssemblies;
            }
            throw;
        }

        // Tightening Dims
        TighteningDimension tighteningDimension =
            holder.modelComb.Model.TighteningDimensions.Where(holder.MatchesTighteningThickness).FirstOrDefault();

        // A tightening dimension accepted by holder.MatchesTighteningThickness is required only
        // when the model has frames; without one the model is reported with the plate thickness
        // description and skipped.
        if (holder.modelComb.Model.ModelFrames.Count > 0 && tighteningDimension == null)
        {
            messages.Add(new ValidationMessage(string.Format(StringTable.GetText2(87093), holder.plateThickness.description), holder.modelComb.nominalModel));

            return plateAssemblies;
        }

        // Get max # of plates
        int maxPlates = GetMaxNoOfPlates(holder.modelComb.Model, modelControl, tighteningDimension, holder.Context.ProductionLocation, holder.Context.EngineeringStandard);

        #region Supermax Plates

        // Modular units replace the maximum plate count with a value from the shell length plate
        // map rows that supermax.MatchesShellLengthMap accepts, and store the smallest plate count
        // of the same rows in SpareNumber on the specification.
        if (holder.Context.IsModular)
        {
            try
            {
                SupermaxClosure supermax = new SupermaxClosure();
                supermax.Filter = holder;
                supermax.modularSupermaxModel = dataContext.ModularSuperMaxModels.Where(holder.MatchesNominalModel);

                IEnumerable<ModularShellLengthPlateMap> modularShellLengthPlateMap = dataContext.ModularShellLengthPlateMap.Where(supermax.MatchesShellLengthMap);
                // DPW family models and models whose nominal name reads V16 before the first
                // hyphen use only the rows with plateTheta H; all others use the remaining rows.
                // For example "V16-xx".Split('-').First() gives "V16".
                if ((FamilyCodes)holder.modelComb.Model.FamilyCode == FamilyCodes.DPW ||
                    holder.modelComb.nominalModel.Split('-').First().Trim().Equals("V16"))
                {
                    IEnumerable<ModularShellLengthPlateMap> predicate = from m in modularShellLengthPlateMap
                                                                        where m.plateTheta == "H"
                                                                        select m;
                    var q = from i in predicate.OrderByDescending(i => i.numOfPlates)
                            select i;
                    // Rows are sorted by numOfPlates descending, so First is the largest and Last
                    // the smallest: counts 120, 80 and 60 give maxPlates 120 and SpareNumber 60.
                    maxPlates = q.First().numOfPlates;
                    holder.Context.SpareNumber = q.Last().numOfPlates;
                }
                else
                {
                    var predicate = from m in modularShellLengthPlateMap
                                    where m.plateTheta != "H"
                                    select m;
                    var q = from i in predicate.OrderByDescending(i => i.numOfPlates)
                            select i;
                    maxPlates = q.First().numOfPlates;
                    holder.Context.SpareNumber = q.Last().numOfPlates;
                }
            }
            catch (Exception)
            {
                // Any failure here, including First on an empty filtered set, becomes a message
                // and sizing continues; in that empty case maxPlates keeps the value from
                // GetMaxNoOfPlates.
                messages.Add(new ValidationMessage(StringTable.GetText2(87130), holder.modelComb.nominalModel));
            }
        }
        #endregion Supermax Plates

        // Get chnl combinations
        IEnumerable<ChannelComb> channelCombinations = GetChnlCombinations(holder.Context, holder.modelComb.GetChnlCombinations());

        // Holds, for side 0 and side 1, the flange sizes available for inlet and outlet, keyed by
        // schedule nominal size.
        InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>[] availableSizes = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>[2];

        // Grab the schedule and address if null
        HxData.Model.Schedule sched = (modelControl != null ? modelControl.GetSchedule(holder.Context.EngineeringStandard) : null);
        // When the model control has no schedule for the engineering standard, duplicate
        // combinations fall back to a schedule chosen by description: all-welded models use one
        // description for a single production location and another elsewhere, and gasketed models
        // use GASKETED.
        if (sched == null &&
            (holder.modelComb.IsDuplicate || modelControl == null))
        {
            sched = holder.modelComb.Model.IsAllWelded
                ? (holder.Context.ProductionLocation.Location == ProductionLocations.WichitaFalls
                    ? dataContext.Schedules.FirstOrDefault(s => s.description == "ALL WELDED")
                    : dataContext.Schedules.FirstOrDefault(s => s.description == "ALL WELDED-DPW"))
                : dataContext.Schedules.FirstOrDefault(s => s.description == "GASKETED");
        }
        // Without a schedule no flange sizes can be looked up, so the model is reported with the
        // standard's description and skipped.
        if (sched == null)
        {
            messages.Add(new ValidationMessage(string.Format(StringTable.GetText2(87170), holder.Context.EngineeringStandard.description), holder.modelComb.nominalModel));

            return plateAssemblies;
        }

        try
        {
            // Non-spiral units look up each side's inlet sizes from its inlet diameters, and its
            // outlet sizes only when outlet diameters were given; an empty outlet dictionary later
            // means the outlet reuses the inlet sizes.
            if (!holder.Context.IsSpiral)
            {
                for (int i = 0; i < 2; i++)
                {
                    availableSizes[i] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation, sched, holder.Context.Sides[i].NozzleDiameterInlet, holder.Context.OverrideConstruction));

                    // A side with no available inlet size aborts with a SizingException naming the
                    // standard and the location.
                    if (availableSizes[i].Inlet.Count == 0)
                    {
                        throw new SizingException(string.Format(StringTable.GetText2(87200), holder.Context.EngineeringStandard.description, holder.Context.ProductionLocation.descr));
                    }
                    if (holder.Context.Sides[i].NozzleDiameterOutlet.Count > 0)
                    {
                        availableSizes[i].Outlet = NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation, sched, holder.Context.Sides[i].NozzleDiameterOutlet, holder.Context.OverrideConstruction);
                    }
                    else
                    {
                        availableSizes[i].Outlet = new Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>();
                    }
                }
            }
            else if (holder.Context.FlowDirectionFluid == FlowDirectionFluid.CounterCurrent)
            {
                // Spiral counter-current units pair each side's inlet diameters with that side's
                // shell nozzle diameter. With side 1 hot, the side 1 pair is built as inlet
                // diameters then shell nozzle and the side 2 pair as shell nozzle then inlet
                // diameters; with side 2 hot, each order is swapped.
                if (holder.Context.HotSide == HeatExchangerSide.Side1)
                {
                    availableSizes[0] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model,
                            holder.Context.ProductionLocation, sched, holder.Context.Sides[0].NozzleDiameterInlet, holder.Context.OverrideConstruction),
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation,
                            sched, holder.Context.SpiralSide1ShellNozzle1Diameter, holder.Context.OverrideConstruction));

                    availableSizes[1] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model,
                            holder.Context.ProductionLocation, sched, holder.Context.SpiralSide2ShellNozzle1Diameter, holder.Context.OverrideConstruction),
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation,
                            sched, holder.Context.Sides[1].NozzleDiameterInlet, holder.Context.OverrideConstruction));
                }
                else
                {
                    availableSizes[0] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model,
                            holder.Context.ProductionLocation, sched, holder.Context.SpiralSide1ShellNozzle1Diameter, holder.Context.OverrideConstruction),
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation,
                            sched, holder.Context.Sides[0].NozzleDiameterInlet, holder.Context.OverrideConstruction));

                    availableSizes[1] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model,
                            holder.Context.ProductionLocation, sched, holder.Context.Sides[1].NozzleDiameterInlet, holder.Context.OverrideConstruction),
                        NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation,
                            sched, holder.Context.SpiralSide2ShellNozzle1Diameter, holder.Context.OverrideConstruction));
                }
            }
            else
            {
                // Spiral units with any other flow direction build both sides as inlet diameters
                // then shell nozzle diameter, the same order that side 1 uses when it is hot.
                availableSizes[0] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(
                    NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model,
                        holder.Context.ProductionLocation, sched, holder.Context.Sides[0].NozzleDiameterInlet, holder.Context.OverrideConstruction),
                    NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation,
                        sched, holder.Context.SpiralSide1ShellNozzle1Diameter, holder.Context.OverrideConstruction));

                availableSizes[1] = new InOut<Dictionary<ScheduleNominalSize, HxData.Model.FlangeLocation>>(
                    NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model,
                        holder.Context.ProductionLocation, sched, holder.Context.Sides[1].NozzleDiameterInlet, holder.Context.OverrideConstruction),
                    NozzleFlangeSelector.GetAvailableNominalSizes(holder.modelComb.Model, holder.Context.ProductionLocation,
                        sched, holder.Context.SpiralSide2ShellNozzle1Diameter, holder.Context.OverrideConstruction));
            }
        }
        catch (CalculationException2 sizeException)
        {
            // This handles NotFound and NA the same way as the plate assembly lookup: a message,
            // then the empty list.
            if (sizeException.Code == ErrorCode.NotFound ||
                sizeException.Code == ErrorCode.NA)
            {
                messages.Add(new ValidationMessage(sizeException.Message, holder.modelComb.nominalModel));

                return plateAssemblies;
            }
            throw;
        }

        // Create a table for everything
        foreach (ChannelComb channelComb in channelCombinations)
        {
            // flow is a two-element array passed to CanCalculateChannel; combinations it rejects
            // produce no calculator and no message.
            bool[] flow = new bool[2];
            if (!CanCalculateChannel(holder.modelComb, flow, channelComb))
            {
                continue;
            }

            // A new closure per combination holds that combination's nozzle size lists for
            // SelectInletSizes to read.
            ChannelClosure2 channelClosure = new ChannelClosure2();
            channelClosure.Filter = holder;
            channelClosure.nozzlesToSize = new InOut<List<ScheduleNominalSize>>[2];
            try
            {
                for (int side = 0; side < 2; side++)
                {
                    // Each side's candidate sizes come from the first channel constant of that
                    // side, its port diameter and the side's area, limited to the available inlet
                    // flanges.
                    channelClosure.nozzlesToSize[side] = new InOut<List<ScheduleNominalSize>>(NozzleFlangeSelector.GetScheduleNominalSizes(holder.modelComb.Model,
                        holder.Context.ProductionLocation,
                        channelComb.ChnlConstants[side][0].chnlName,
                        channelComb.ChnlConstants[side][0].PortDiameter,
                        areas[side], availableSizes[side].Inlet, holder.Context.OverrideConstruction));
                    if (availableSizes[side].Outlet.Count > 0)
                    {
                        channelClosure.nozzlesToSize[side].Outlet = NozzleFlangeSelector.GetScheduleNominalSizes(holder.modelComb.Model,
                            holder.Context.ProductionLocation,
                            channelComb.ChnlConstants[side][0].chnlName,
                            channelComb.ChnlConstants[side][0].PortDiameter,
                            areas[side], availableSizes[side].Outlet, holder.Context.OverrideConstruction);
                    }
                    else
                    {
                        // Without outlet flanges, the outlet shares the very same list instance as
                        // the inlet.
                        channelClosure.nozzlesToSize[side].Outlet = channelClosure.nozzlesToSize[side].Inlet;
                    }
                }
            }
            catch (CalculationException2 scheduleException)
            {
                // Here InvalidInput and NA only skip this channel combination, so other
                // combinations can still produce calculators; the earlier handlers test NotFound
                // rather than InvalidInput.
                if (scheduleException.Code == ErrorCode.InvalidInput ||
                    scheduleException.Code == ErrorCode.NA)
                {
                    messages.Add(new ValidationMessage(scheduleException.Message, holder.modelComb.nominalModel));
                    continue;
                }
                throw;
            }

            // Crosses each side 1 inlet size with the side 2 sizes that SelectInletSizes yields.
            // Each side uses one size for both inlet and outlet. Distinct relies on the equality
            // that ValuePair defines.
            IEnumerable<ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>>> nozzlePairs = channelClosure.nozzlesToSize[0].Inlet
                .SelectMany(s1In => channelClosure.SelectInletSizes(s1In),
                    (s1In, s2In) => new ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>>(
                        new InOut<ScheduleNominalSize>(s1In, s1In),
                        new InOut<ScheduleNominalSize>(s2In, s2In)))
                .Distinct();

            foreach (ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>> nozzlePair in nozzlePairs)
            {
                // One calculator per channel combination and nozzle pair: First carries the side 1
                // sizes and Second the side 2 sizes.
                PlateExchangerCalculator plateAssembly = new PlateExchangerCalculator(dataContext, holder.Context,
                    calculationCase, modelControl, channelComb, new[] { nozzlePair.First, nozzlePair.Second },
                    metalMatlCode, holder.plateThickness, maxPlates, new[] { gasketMatlCode1, gasketMatlCode2 });

                plateAssemblies.Add(plateAssembly);
            }
        }

        // Non-spiral units stop here; spiral units keep the channel-based calculators already
        // added and get spiral ones below.
        if (!holder.Context.IsSpiral)
        {
            return plateAssemblies;
        }

        PlateClosure plateClosure = new PlateClosure();
        plateClosure.Filter = holder;

        // The six flags combine four conditions: no plate thickness requested, more than one
        // channel spacer, more than one outlet flange size on both sides, and best fit requested
        // for either channel spacing. noThicknessFullFit needs all four, so whenever it is true
        // the other five are true as well.
        bool noThicknessFullFit = holder.Context.PlateThickness.Count <= 0 && holder.Context.ChannelSpacers.Count > 1 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (holder.Context.ChannelSpacing1BestFit || holder.Context.ChannelSpacing2BestFit);
        bool noThicknessSpacerFit = holder.Context.PlateThickness.Count <= 0 && holder.Context.ChannelSpacers.Count > 1 && (holder.Context.ChannelSpacing1BestFit || holder.Context.ChannelSpacing2BestFit);
        bool noThicknessSpacerOutlets = holder.Context.PlateThickness.Count <= 0 && holder.Context.ChannelSpacers.Count > 1 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1;
        bool spacerOutletFit = holder.Context.ChannelSpacers.Count > 1 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (holder.Context.ChannelSpacing1BestFit || holder.Context.ChannelSpacing2BestFit);
        bool noThicknessOutletFit = holder.Context.PlateThickness.Count <= 0 && availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (holder.Context.ChannelSpacing1BestFit || holder.Context.ChannelSpacing2BestFit);
        bool outletFit = availableSizes[0].Outlet.Count > 1 && availableSizes[1].Outlet.Count > 1 && (holder.Context.ChannelSpacing1BestFit || holder.Context.ChannelSpacing2BestFit);

        plateClosure.nozzlesToSize = new InOut<List<ScheduleNominalSize>>[2];
        try
        {
            for (int side = 0; side < 2; side++)
            {
                // Spiral sizing passes no channel name or port diameter, so the sizes depend only
                // on model, location, area and the available flanges.
                plateClosure.nozzlesToSize[side] = new InOut<List<ScheduleNominalSize>>(NozzleFlangeSelector.GetScheduleNominalSizes(holder.modelComb.Model,
                    holder.Context.ProductionLocation, null, null,
                    areas[side], availableSizes[side].Inlet, holder.Context.OverrideConstruction));
                if (availableSizes[side].Outlet.Count > 0)
                {
                    plateClosure.nozzlesToSize[side].Outlet = NozzleFlangeSelector.GetScheduleNominalSizes(holder.modelComb.Model,
                        holder.Context.ProductionLocation, null, null,
                        areas[side], availableSizes[side].Outlet, holder.Context.OverrideConstruction);
                }
                else
                {
                    plateClosure.nozzlesToSize[side].Outlet = plateClosure.nozzlesToSize[side].Inlet;
                }
            }
        }
        catch (CalculationException2 scheduleException)
        {
            // InvalidInput and NA end spiral sizing here with a message, returning the
            // assemblies built so far.
            if (scheduleException.Code == ErrorCode.InvalidInput ||
                scheduleException.Code == ErrorCode.NA)
            {
                messages.Add(new ValidationMessage(scheduleException.Message, holder.modelComb.nominalModel));

                return plateAssemblies;
            }
            else
            {
                throw;
            }
        }

        // Crosses the sizes in the same way as the channel loop, but through plateClosure's
        // SelectInletSizes.
        IEnumerable<ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>>> spiralPairs = plateClosure.nozzlesToSize[0].Inlet
            .SelectMany(s1In => plateClosure.SelectInletSizes(s1In),
                (s1In, s2In) => new ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>>(
                    new InOut<ScheduleNominalSize>(s1In, s1In),
                    new InOut<ScheduleNominalSize>(s2In, s2In)))
            .Distinct();

        // When any of these five flags is set, the crossed pairs are discarded and each side 1
        // inlet size is used on both sides; side 1 sizes A and B give the pairs A,A and B,B.
        if (noThicknessFullFit || noThicknessSpacerOutlets || spacerOutletFit || noThicknessOutletFit || outletFit)
        {
            spiralPairs = plateClosure.nozzlesToSize[0].Inlet
                .Select(s1In => new ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>>(
                    new InOut<ScheduleNominalSize>(s1In, s1In),
                    new InOut<ScheduleNominalSize>(s1In, s1In)))
                .Distinct();
        }

        // Get stud spacing
        Dictionary<PlateThickness, int[,]> studSpacings = new Dictionary<PlateThickness, int[,]>();
        double minSpacing, maxSpacing;
        // getStudSpacing fills studSpacings with one 2 by 2 array per plate thickness; as read
        // below, the row is the side, column 0 is the width pitch and column 1 the length pitch.
        getStudSpacing(holder.Context, ref studSpacings, out minSpacing, out maxSpacing);

        List<Measurements.Length> channelHeights1 = new List<Measurements.Length>();
        List<Measurements.Length> channelHeights2 = new List<Measurements.Length>();

        // Best fit on side 1 tries heights from 5 to 35 mm: 31 values in 1 mm steps, or the 16 odd
        // values in 2 mm steps when noThicknessFullFit holds. Otherwise the single requested
        // height is taken, and it must be read here because the loop below replaces ChannelHeight.
        if (holder.Context.ChannelSpacing1BestFit || noThicknessFullFit)
        {
            if (noThicknessFullFit)
            {
                for (int height = 5; height < 36; height += 2)
                {
                    channelHeights1.Add(new Measurements.Length(Measurements.LengthType.MilliMeter, height));
                }
            }
            else
            {
                for (int height = 5; height < 36; height++)
                {
                    channelHeights1.Add(new Measurements.Length(Measurements.LengthType.MilliMeter, height));
                }
            }
        }
        else
        {
            channelHeights1.Add(holder.Context.ChannelHeight[0]);
        }

        if (holder.Context.ChannelSpacing2BestFit || noThicknessFullFit)
        {
            // When any fit flag holds, side 2 gets only a 5 mm placeholder, because each
            // calculator's side 2 spacing is set to the side 1 height below; otherwise best fit
            // tries the 31 heights from 5 to 35 mm.
            if (noThicknessFullFit || noThicknessSpacerFit || spacerOutletFit || noThicknessOutletFit || outletFit)
            {
                channelHeights2.Add(new Measurements.Length(Measurements.LengthType.MilliMeter, 5d));
            }
            else
            {
                for (int height = 5; height < 36; height++)
                {
                    channelHeights2.Add(new Measurements.Length(Measurements.LengthType.MilliMeter, height));
                }
            }
        }
        else
        {
            channelHeights2.Add(holder.Context.ChannelHeight[1]);
        }

        // Builds one spiral calculator per side 1 height, side 2 height, spacer, stud spacing
        // entry and spiral pair; for example 16 heights, one side 2 height, 2 spacers, 1 stud
        // spacing and 3 pairs give 96 calculators.
        foreach (Measurements.Length height1 in channelHeights1)
        {
            // A new array is made for each side 1 height and stored in millimetres; after the
            // method returns, the specification keeps the last height pair tried.
            holder.Context.ChannelHeight = new Measurements.Length[2];
            holder.Context.ChannelHeight[0] = new Measurements.Length(Measurements.LengthType.MilliMeter, height1.Convert(Measurements.LengthType.MilliMeter));
            foreach (Measurements.Length height2 in channelHeights2)
            {
                holder.Context.ChannelHeight[1] = new Measurements.Length(Measurements.LengthType.MilliMeter, height2.Convert(Measurements.LengthType.MilliMeter));
                foreach (LengthSize spacer in holder.Context.ChannelSpacers)
                {
                    foreach (KeyValuePair<PlateThickness, int[,]> studSpacing in studSpacings.Distinct())
                    {
                        // The current stud spacing is written into the specification's pitch
                        // entries for both sides, and its thickness becomes the plate thickness
                        // for the calculators built in this pass.
                        holder.Context.WidthStudPitch[0].Value = studSpacing.Value[0, 0];
                        holder.Context.LengthStudPitch[0].Value = studSpacing.Value[0, 1];
                        holder.Context.WidthStudPitch[1].Value = studSpacing.Value[1, 0];
                        holder.Context.LengthStudPitch[1].Value = studSpacing.Value[1, 1];

                        holder.plateThickness = studSpacing.Key;

                        // The spacer value is taken as millimetres.
                        spacerLength = new Measurements.Length(Measurements.LengthType.MilliMeter, spacer.Value);

                        foreach (ValuePair<InOut<ScheduleNominalSize>, InOut<ScheduleNominalSize>> spiralPair in spiralPairs)
                        {
                            // The same pitches are also passed to the calculator as millimetre
                            // lengths, one per side.
                            Measurements.Length[] widthPitches =
                            {
                                new Measurements.Length(Measurements.LengthType.MilliMeter, studSpacing.Value[0, 0]),
                                new Measurements.Length(Measurements.LengthType.MilliMeter, studSpacing.Value[1, 0])
                            };
                            Measurements.Length[] lengthPitches =
                            {
                                new Measurements.Length(Measurements.LengthType.MilliMeter, studSpacing.Value[0, 1]),
                                new Measurements.Length(Measurements.LengthType.MilliMeter, studSpacing.Value[1, 1])
                            };

                            // This constructor overload also receives the spacer length, the
                            // pitches and the height1 and height2 objects themselves, not the
                            // millimetre copies written to the specification.
                            PlateExchangerCalculator spiralAssembly = new PlateExchangerCalculator(dataContext, holder.Context,
                                calculationCase, modelControl, new[] { spiralPair.First, spiralPair.Second },
                                metalMatlCode, holder.plateThickness, maxPlates, new[] { gasketMatlCode1, gasketMatlCode2 },
                                spacerLength, widthPitches, lengthPitches, new[] { height1, height2 });

                            if (noThicknessFullFit || noThicknessSpacerFit || spacerOutletFit || noThicknessOutletFit || outletFit)
                            {
                                // In these fit modes side 2 takes the side 1 height, replacing the
                                // 5 mm placeholder.
                                spiralAssembly.ChannelSpacings[1] = height1;
                            }

                            plateAssemblies.Add(spiralAssembly);
                        }
                    }
                }
            }
        }

        // This is reached only for spiral units; when nothing was built at all, the message chosen
        // depends on whether getStudSpacing produced any entry.
        if (plateAssemblies.Count == 0)
        {
            if (!studSpacings.Any())
            {
                messages.Add(new ValidationMessage(StringTable.GetText2(87280)));
            }
            else
            {
                messages.Add(new ValidationMessage(StringTable.GetText2(87372)));
            }
        }

        return plateAssemblies;
    }

    #endregion
}
