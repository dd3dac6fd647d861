/*
 * Sizes a heat exchanger by trying pass counts, splitting each stream's mass flow over the count,
 * screening port and nozzle velocities and gas momentum, and running one search per feasible
 * count, chosen by CalcMethod. Each search builds connection layouts and rates each one through
 * Evaluate, which wraps ExchangerCalculator.CalculateExchanger and turns Error-kind CalcExceptions
 * into null candidates. Each search keeps only designs that meet Oversurface, MaxChannelVelocities
 * and MaxPressureDrops. The Normal search walks plate counts with an IStepper, the mixed searches
 * vary counts together with temperature margins, and the Spiral search iterates Geometry.Spacing.
 * Found candidates are ranked by heat transfer area scaled by the number of parallel units. The
 * Spiral path writes MaxPasses, Passes, HasChannelsSpecified and Geometry.Spacing back into the
 * exchanger passed in, and SizeCalculator keeps a static flag that each call sets again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// Callers enter through SolveCandidates or SolveCandidatesFiltered. The nested search classes
/// share Evaluate, which builds and rates one layout, and SolutionCandidate, which pairs a rated
/// pipeline with its calculation result.
/// </summary>
internal static class SizingSolver
{
    /// <summary>
    /// Upper bound on the pass-count loop for families that do not get the extended limit and are
    /// marked IsParallel.
    /// </summary>
    private const int DefaultMaxConnections = 5;
    /// <summary>
    /// Used instead of the default for SPW_Normal, HPW_Normal and HPW_OversizeBypass when
    /// IsParallel is set.
    /// </summary>
    private const int ExtendedMaxConnections = 30;
    /// <summary>
    /// Exponent applied to NoOfParallelUnits in ComputeArea, so splitting a design over more units
    /// costs slightly more than in proportion.
    /// </summary>
    private const double AreaMarginFactor = 1.05;
    /// <summary>
    /// GetVelocityLimits compares the integer value of FamilyCode against this. Families at or
    /// above it get the lower gas velocity and momentum limits.
    /// </summary>
    private const int HighVelocityFamilyThreshold = 30;

    /// <summary>
    /// Size the unit.
    /// </summary>
    /// <param name="exchanger">The unit to size.</param>
    /// <param name="model">The inputs for the calculator.</param>
    /// <param name="isCanceled">The is canceled delegate.</param>
    /// <param name="firstOnly">Stop after the first solution.</param>
    /// <param name="progress">The progress object.</param>
    internal static List<SolutionCandidate> SolveCandidates(BaseExchanger exchanger, HeatExchangerModel model, Func<bool> isCanceled, bool firstOnly = true, ExchangerSegment progress = null)
    {
        // Builds the process states from the model and hands them to the filtered overload, which
        // does all the sizing work.
        List<ProcessState> states = ExchangerSegment2.BuildHeatUnits(model, true);
        return SolveCandidatesFiltered(exchanger, model, states, isCanceled, firstOnly, progress);
    }

    /// <summary>
    /// Size the unit for the supplied process states.
    /// </summary>
    internal static List<SolutionCandidate> SolveCandidatesFiltered(BaseExchanger exchanger, HeatExchangerModel model, List<ProcessState> states, Func<bool> isCanceled, bool firstOnly, ExchangerSegment progress = null)
    {
        // Filled through RunAlgorithm, whose searches write their error as an out value on every
        // call. It therefore holds the outcome of the most recent Evaluate, and a later run that
        // succeeds or resets it leaves it null.
        CalcException lastError = null;
        // The family kind is read once here and decides both the pass-count limit and, inside
        // ComputeVelocities and MinimumDiameter, how ports are treated.
        FamilyKind kind = exchanger.GetFamilyKind();
        int maxConnections = DefaultMaxConnections;
        if (kind == FamilyKind.SPW_Normal || kind == FamilyKind.HPW_Normal || kind == FamilyKind.HPW_OversizeBypass)
        {
            maxConnections = ExtendedMaxConnections;
        }

        // When IsParallel is false, the family-based limits above are replaced by NoOfParallelUnits.
        if (!exchanger.IsParallel)
        {
            maxConnections = exchanger.NoOfParallelUnits;
        }

        // Progress is optional. Every later progress call in the searches is also guarded against
        // null.
        if (progress != null)
        {
            // The first dimension is the pass-count limit worked out above, and the second is a
            // fixed 500.
            progress.SetDimensions(maxConnections, 500);
        }

        // Pass counts are incremented before use, so the first count tried is max(NoOfParallelUnits, 1).
        // Example: NoOfParallelUnits 3 starts at 3, and NoOfParallelUnits 0 starts at 1.
        int passCount = Math.Max(0, exchanger.NoOfParallelUnits - 1);
        // Each entry is a pair {side 0 count, side 1 count} that the search algorithms try. The
        // branches below fill it according to CalcMethod and which sides are fixed by
        // HasChannelsSpecified.
        List<int[]> connectionSets = new List<int[]>();
        // Both side limits start at MaxPasses. A side flagged active in any process state is cut
        // to 1 unless the arrangement is Up.
        int maxFirst = exchanger.MaxPasses;
        int maxSecond = exchanger.MaxPasses;

        // gasSides[i] is true when any process state has ActiveFlags[i] set. It later selects
        // fixed velocity and momentum limits and decides whether temperature margins drop in steps
        // of 100 or 5. An empty states list leaves both sides false.
        bool[] gasSides = new bool[2];
        if (states.Any(state => state.ActiveFlags[0]))
        {
            if (model.Arrangement != FlowArrangement.Up)
            {
                maxFirst = 1;
            }
            gasSides[0] = true;
        }
        if (states.Any(state => state.ActiveFlags[1]))
        {
            if (model.Arrangement != FlowArrangement.Up)
            {
                maxSecond = 1;
            }
            gasSides[1] = true;
        }

        // The spiral method overwrites MaxPasses, HasChannelsSpecified and Passes on the exchanger passed in, so callers see
        // the changed values afterwards. connectionSets stays empty because SolvePressure does not
        // use it.
        if (exchanger.CalcMethod == CalcMethods.Spiral)
        {
            exchanger.MaxPasses = 1;
            exchanger.HasChannelsSpecified = new bool[] { true, true };
            exchanger.Passes = new int[][]
            {
                new int[] { 1, 0 },
                new int[] { 1, 0 }
            };
        }
        else if (exchanger.CalcMethod == CalcMethods.Normal)
        {
            // With both sides fixed there is exactly one pair. With one side fixed, the other side
            // ranges over 1..MaxPasses.
            if (exchanger.HasChannelsSpecified[0] && exchanger.HasChannelsSpecified[1])
            {
                // Only the first entry of each side's Passes row is read as the fixed connection
                // count.
                connectionSets.Add(new int[] { exchanger.Passes[0][0], exchanger.Passes[1][0] });
            }
            else if (exchanger.HasChannelsSpecified[0])
            {
                // This loop is bounded by MaxPasses and not by maxSecond, so the cap of 1 set for
                // an active side does not apply while the other side is fixed. Example: MaxPasses
                // 3 and Passes[0][0] 2 give {2,1}, {2,2} and {2,3}.
                for (int second = 1; second <= exchanger.MaxPasses; second++)
                {
                    connectionSets.Add(new int[] { exchanger.Passes[0][0], second });
                }
            }
            else if (exchanger.HasChannelsSpecified[1])
            {
                for (int first = 1; first <= exchanger.MaxPasses; first++)
                {
                    connectionSets.Add(new int[] { first, exchanger.Passes[1][0] });
                }
            }
            else
            {
                // Full grid of both counts. Example: side 0 active with a non-Up arrangement gives
                // maxFirst 1, and with MaxPasses 3 this yields {1,1}, {1,2} and {1,3}.
                for (int first = 1; first <= maxFirst; first++)
                {
                    for (int second = 1; second <= maxSecond; second++)
                    {
                        connectionSets.Add(new int[] { first, second });
                    }
                }
            }
        }
        else
        {
            // Mixed methods use equal counts on both sides. A fixed side forces its count onto the
            // other side too, so Passes[1][0] is read only when side 0 is not fixed.
            int maxBoth = Math.Min(maxFirst, maxSecond);
            if (exchanger.HasChannelsSpecified[0])
            {
                // Side 0 wins when both sides are fixed, and its count is copied to both positions
                // of the single pair.
                connectionSets.Add(new int[] { exchanger.Passes[0][0], exchanger.Passes[0][0] });
            }
            else if (exchanger.HasChannelsSpecified[1])
            {
                connectionSets.Add(new int[] { exchanger.Passes[1][0], exchanger.Passes[1][0] });
            }
            else
            {
                // Example: maxFirst 3 and maxSecond 2 give maxBoth 2 and the pairs {1,1} and
                // {2,2}.
                for (int both = 1; both <= maxBoth; both++)
                {
                    connectionSets.Add(new int[] { both, both });
                }
            }
        }

        // A thread-safe bag is used for the found candidates. Its enumeration order is not
        // insertion order, and only the final sort below gives a fixed order.
        ConcurrentBag<SolutionCandidate> candidates = new ConcurrentBag<SolutionCandidate>();

        Density[] inletDensities = new Density[2];
        // Densities depend only on the fluid, temperature and vapor quality, not on the pass
        // count, so they are worked out once before the loop. The Tertiary member of each result
        // is used.
        inletDensities[0] = model.Fluids[0].GetDensity(model.TemperatureStates[0].Inlet, model.VaporQualities[0].Inlet).Tertiary;
        inletDensities[1] = model.Fluids[1].GetDensity(model.TemperatureStates[1].Inlet, model.VaporQualities[1].Inlet).Tertiary;
        Density[] outletDensities = new Density[2];
        outletDensities[0] = model.Fluids[0].GetDensity(model.TemperatureStates[0].Outlet, model.VaporQualities[0].Outlet).Tertiary;
        outletDensities[1] = model.Fluids[1].GetDensity(model.TemperatureStates[1].Outlet, model.VaporQualities[1].Outlet).Tertiary;
        // Inlet and outlet densities are paired per side for ComputeVelocities.
        InOut<Density>[] densities = new InOut<Density>[2];
        densities[0] = new InOut<Density>(inletDensities[0], outletDensities[0]);
        densities[1] = new InOut<Density>(inletDensities[1], outletDensities[1]);

        do
        {
            // The increment comes first, so the count used in the body is one higher than the
            // value set before the loop.
            passCount++;

            MassFlow[] massFlows = new MassFlow[2];
            // Each stream's mass flow is split evenly over the pass count. Example: 12 kg/s with a
            // pass count of 3 gives 4 kg/s per unit.
            massFlows[0] = model.StreamMassFlows[0] / passCount;
            massFlows[1] = model.StreamMassFlows[1] / passCount;

            InOut<bool>[] doublePorts;
            InOut<Velocity>[] portVelocities;
            InOut<Velocity>[] endVelocities;
            InOut<double>[] momentum;
            // Fills the four per-side arrays. It may double the ports at an end whose single-port
            // velocities fail, and it reports that choice in doublePorts.
            ComputeVelocities(exchanger, gasSides, densities, massFlows, out doublePorts, out portVelocities, out endVelocities, out momentum);

            // True when either side needed two ports at either end.
            bool needsDoublePorts = doublePorts[0].Inlet || doublePorts[0].Outlet || doublePorts[1].Inlet || doublePorts[1].Outlet;
            // A pass count whose velocities fail even after doubling skips the search entirely,
            // and lastError is left as it was.
            if (AreVelocitiesFeasible(exchanger, gasSides, portVelocities, endVelocities, momentum))
            {
                if (needsDoublePorts)
                {
                    // connectionSets is shared across all loop iterations, so clearing it here
                    // restricts this and every later pass count to the single pair {1,1}.
                    connectionSets.Clear();
                    connectionSets.Add(new int[] { 1, 1 });
                }

                // lastError goes in by reference and is overwritten by whatever error the chosen
                // search reports.
                SolutionCandidate candidate = RunAlgorithm(exchanger, model, states, passCount, connectionSets, gasSides, doublePorts, ref lastError, isCanceled, progress);
                if (candidate != null)
                {
                    candidates.Add(candidate);
                }
            }

            // Once any candidate exists, the loop also stops when this pass count exceeds the
            // NoOfParallelUnits of the first element the bag enumerates.
            if ((candidates.Count > 0 && firstOnly) || (candidates.Count > 0 && passCount > candidates.ElementAt(0).Pipeline.NoOfParallelUnits))
            {
                //We're done because either we're only interested in one calc or this calc is worse than other ones we've found!
                break;
            }

            // Cancellation is only checked after a pass count finishes and only when the loop did
            // not already break. It ends the run with an exception, so candidates found so far are
            // discarded.
            if (isCanceled())
            {
                //We're done, the user stopped the run!
                throw new InvalidDesignException(StringTable.GetText2(89784));
            }
        } while (!exchanger.IsParallel && passCount < maxConnections);

        // The exception type and message depend on IsParallel. The detail appended is only the last
        // recorded error.
        if (!exchanger.IsParallel && candidates.Count == 0)
        {
            // Message for the IsParallel false case, built from string table pieces around the
            // pass-count limit.
            string message = StringTable.GetText2(91526) + Convert.ToString(maxConnections) + StringTable.GetText2(91555);
            if (lastError != null)
            {
                message = message + StringTable.GetText2(24098) + lastError.Message + StringTable.GetText2(24101);
            }

            throw new NoCandidateException(message);
        }

        // Reached only when IsParallel is true, since the case above has already thrown for false.
        if (candidates.Count == 0 && exchanger.IsParallel)
        {
            string message = StringTable.GetText2(91583) + exchanger.NoOfParallelUnits + StringTable.GetText2(91634);
            if (lastError != null)
            {
                message = message + StringTable.GetText2(24098) + lastError.Message + StringTable.GetText2(24101);
            }

            throw new NoFixedPassCandidateException(message);
        }

        // Ranking is by area with the shell-pass factor first, then CoefficientMargin, then PressureDrops per side. Equal
        // areas fall through to the later keys.
        return candidates.OrderBy(item => item.ComputeArea()).ThenBy(item => item.Result.CoefficientMargin).ThenBy(item => item.Result.PressureDrops[0]).ThenBy(item => item.Result.PressureDrops[1]).ToList();
    }

    /// <summary>
    /// Kick off a calc
    /// </summary>
    private static SolutionCandidate RunAlgorithm(BaseExchanger exchanger, HeatExchangerModel model, List<ProcessState> states, int passCount, IList<int[]> connectionSets, bool[] gasSides, InOut<bool>[] doublePorts, ref CalcException error, Func<bool> isCanceled, ExchangerSegment progress)
    {
        // Stays null for a CalcMethod value that matches no case below.
        SolutionCandidate candidate = null;
        // Normal uses the connection-count stepper, SingleMix the step-sweep search with one
        // margin, DoubleMix the per-set bisection with two margins, and Spiral the spacing
        // iteration. Every branch writes its error through the out parameter, which replaces the
        // caller's lastError.
        switch (exchanger.CalcMethod)
        {
            case CalcMethods.Normal:
                candidate = SizeCalculator.SearchConnectionCounts(states, exchanger, model, passCount, connectionSets, doublePorts, isCanceled, out error, progress);
                break;
            case CalcMethods.SingleMix:
                candidate = PortSizing.ReverseSearch.SearchReverse(states, exchanger, model, gasSides, passCount, connectionSets, doublePorts, isCanceled, out error, progress);
                break;
            case CalcMethods.DoubleMix:
                candidate = PortSizing.DirectSearch.SearchDirectBisect(states, exchanger, model, gasSides, passCount, connectionSets, doublePorts, isCanceled, out error, progress);
                break;
            case CalcMethods.Spiral:
                candidate = PressureSolver.SolvePressure(states, exchanger, model, passCount, doublePorts, isCanceled, out error, progress);
                break;
        }

        return candidate;
    }

    /// <summary>
    /// Determines per connection fluid velocities.
    /// </summary>
    private static void ComputeVelocities(BaseExchanger exchanger, bool[] gasSides, InOut<Density>[] densities, MassFlow[] massFlows, out InOut<bool>[] doublePorts, out InOut<Velocity>[] portVelocities, out InOut<Velocity>[] endVelocities, out InOut<double>[] momentum)
    {
        // Each output array holds one entry per side, indexed 0 and 1, with inlet and outlet
        // values.
        doublePorts = new InOut<bool>[2];
        portVelocities = new InOut<Velocity>[2];
        endVelocities = new InOut<Velocity>[2];
        momentum = new InOut<double>[2];

        for (int side = 0; side < 2; side++)
        {
            // Every end starts with one port and is doubled below only when needed and allowed.
            int inletPorts = 1;
            int outletPorts = 1;
            bool usePorts = true;
            InOut<Velocity> velocityLimits;
            InOut<Velocity> endLimits;
            int momentumLimit;
            // The limits depend on whether the side is a gas side and, for gas sides, on
            // FamilyCode.
            GetVelocityLimits(exchanger, side, gasSides, out velocityLimits, out endLimits, out momentumLimit);

            // For HPW_OversizeBypass sides with IsPortless set, port velocity and momentum stay zero.
            // Only the end velocity can then fail that side, as long as its port limit is
            // positive.
            if (exchanger.GetFamilyKind() == FamilyKind.HPW_OversizeBypass && exchanger.IsPortless[side])
            {
                usePorts = false;
            }

            // These defaults remain in place when usePorts is false, so a portless side never
            // fails on port velocity or momentum.
            Velocity inletVelocity = new Velocity();
            Velocity outletVelocity = new Velocity();
            double inletMomentum = 0d;
            double outletMomentum = 0d;

            if (usePorts)
            {
                // Port velocities use the shared Geometry.PortAreas for both sides, at the
                // single-port count set above.
                inletVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Inlet, exchanger.Geometry.PortAreas.Inlet, inletPorts);
                outletVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Outlet, exchanger.Geometry.PortAreas.Outlet, outletPorts);
                // Momentum is density in kg/m³ times the square of the port velocity in m/s.
                inletMomentum = densities[side].Inlet.Convert(DensityType.KG_MT3) * FloatComparer.Power(inletVelocity.Convert(VelocityType.MeterPerSec));
                outletMomentum = densities[side].Outlet.Convert(DensityType.KG_MT3) * FloatComparer.Power(outletVelocity.Convert(VelocityType.MeterPerSec));
            }

            // End velocities use the per-side NozzleAreas and are always worked out, even for
            // portless sides.
            Velocity inletEndVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Inlet, exchanger.NozzleAreas[side].Inlet, inletPorts);
            Velocity outletEndVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Outlet, exchanger.NozzleAreas[side].Outlet, outletPorts);

            // ConnectionFlags marks the ends that may take a second port. Ends without the flag
            // keep one port even when their velocities fail.
            if (exchanger.ConnectionFlags[side].Inlet)
            {
                // IsSpiral doubles the port without checking feasibility. Velocities are then left at
                // their single-port values.
                if (exchanger.IsSpiral)
                {
                    inletPorts = 2;
                }
                else if (!IsSideFeasible(gasSides[side], inletVelocity, inletEndVelocity, inletMomentum, momentumLimit, velocityLimits.Inlet, endLimits.Inlet))
                {
                    inletPorts = 2;//Two connections in
                    if (usePorts)
                    {
                        inletVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Inlet, exchanger.Geometry.PortAreas.Inlet, inletPorts);
                        inletMomentum = densities[side].Inlet.Convert(DensityType.KG_MT3) * FloatComparer.Power(inletVelocity.Convert(VelocityType.MeterPerSec));
                    }

                    inletEndVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Inlet, exchanger.NozzleAreas[side].Inlet, inletPorts);
                }
            }

            // Same doubling rule as the inlet, applied to the outlet values and limits.
            if (exchanger.ConnectionFlags[side].Outlet)
            {
                if (exchanger.IsSpiral)
                {
                    outletPorts = 2;
                }
                else if (!IsSideFeasible(gasSides[side], outletVelocity, outletEndVelocity, outletMomentum, momentumLimit, velocityLimits.Outlet, endLimits.Outlet))
                {
                    outletPorts = 2;//Two connections out
                    if (usePorts)
                    {
                        outletVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Outlet, exchanger.Geometry.PortAreas.Outlet, outletPorts);
                        outletMomentum = densities[side].Outlet.Convert(DensityType.KG_MT3) * FloatComparer.Power(outletVelocity.Convert(VelocityType.MeterPerSec));
                    }

                    outletEndVelocity = SegmentFlow.ComputeVelocity(massFlows[side], densities[side].Outlet, exchanger.NozzleAreas[side].Outlet, outletPorts);
                }
            }

            portVelocities[side] = new InOut<Velocity>(inletVelocity, outletVelocity);
            endVelocities[side] = new InOut<Velocity>(inletEndVelocity, outletEndVelocity);
            // These flags are what later forces the {1,1} connection set and what MinimumDiameter
            // and Evaluate receive.
            doublePorts[side] = new InOut<bool>(inletPorts > 1, outletPorts > 1);
            momentum[side] = new InOut<double>(inletMomentum, outletMomentum);
        }
    }

    /// <summary>
    /// Determines the velocity and momentum limits for one side.
    /// </summary>
    private static void GetVelocityLimits(BaseExchanger exchanger, int side, bool[] gasSides, out InOut<Velocity> velocityLimits, out InOut<Velocity> endLimits, out int momentumLimit)
    {
        // Non-gas sides keep a momentum limit of 0. It is never checked for them, because
        // IsSideFeasible tests momentum only when isGas is true.
        momentumLimit = 0;
        if (gasSides[side])
        {
            Velocity limit;
            // Example: a FamilyCode whose integer value is 30 or more gets 120 m/s and 10000.
            // Lower values get 150 m/s and 14000.
            if ((int)exchanger.FamilyCode >= HighVelocityFamilyThreshold)
            {
                momentumLimit = 10000;
                limit = new Velocity(VelocityType.MeterPerSec, 120d);
            }
            else
            {
                momentumLimit = 14000;
                limit = new Velocity(VelocityType.MeterPerSec, 150d);
            }

            // Gas sides use one velocity for port and nozzle limits, at both inlet and outlet.
            velocityLimits = new InOut<Velocity>(limit, limit);
            endLimits = new InOut<Velocity>(limit, limit);
        }
        else
        {
            // Non-gas sides take the exchanger's own per-side port and nozzle limits.
            velocityLimits = exchanger.MaxPortVelocities[side];
            endLimits = exchanger.MaxNozzleVelocities[side];
        }
    }

    /// <summary>
    /// Determine if connection velocities are feasible
    /// </summary>
    private static bool AreVelocitiesFeasible(BaseExchanger exchanger, bool[] gasSides, InOut<Velocity>[] portVelocities, InOut<Velocity>[] endVelocities, InOut<double>[] momentum)
    {
        // Returns true only when both sides pass at both ends. The loop stops at the first failing
        // side.
        bool feasible = false;
        for (int side = 0; side < 2; side++)
        {
            InOut<Velocity> velocityLimits;
            InOut<Velocity> endLimits;
            int momentumLimit;
            GetVelocityLimits(exchanger, side, gasSides, out velocityLimits, out endLimits, out momentumLimit);
            feasible = IsSideFeasible(gasSides[side], portVelocities[side], endVelocities[side], momentum[side], momentumLimit, velocityLimits, endLimits);
            if (!feasible)
            {
                //No Solution, this fixed connection set does not meet spec.
                break;
            }
        }
        return feasible;
    }

    /// <summary>
    /// Determines whether the connection velocities of one side are feasible at inlet and outlet.
    /// </summary>
    private static bool IsSideFeasible(bool isGas, InOut<Velocity> portVelocities, InOut<Velocity> endVelocities, InOut<double> momentum, int momentumLimit, InOut<Velocity> velocityLimits, InOut<Velocity> endLimits)
    {
        // Both the inlet and the outlet must pass. The outlet is not checked once the inlet fails.
        return IsSideFeasible(isGas, portVelocities.Inlet, endVelocities.Inlet, momentum.Inlet, momentumLimit, velocityLimits.Inlet, endLimits.Inlet) && IsSideFeasible(isGas, portVelocities.Outlet, endVelocities.Outlet, momentum.Outlet, momentumLimit, velocityLimits.Outlet, endLimits.Outlet);
    }

    /// <summary>
    /// Determines whether connection velocities are feasible for one side
    /// </summary>
    private static bool IsSideFeasible(bool isGas, Velocity portVelocity, Velocity endVelocity, double momentum, int momentumLimit, Velocity velocityLimit, Velocity endLimit)
    {
        // The comparisons are strict, so a velocity exactly at its limit fails. Example: a gas
        // port velocity of 150 m/s against a 150 m/s limit is infeasible.
        bool feasible = portVelocity < velocityLimit && endVelocity < endLimit;
        if (isGas && feasible)
        {
            // Example: a gas inlet density of 10 kg/m³ at 40 m/s gives 16000, which fails a limit
            // of 14000 but would pass at 35 m/s (12250).
            feasible = momentum < momentumLimit;
        }
        return feasible;
    }

    /// <summary>
    /// Builds and calculates one configuration.
    /// </summary>
    private static SolutionCandidate Evaluate(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, int passCount, InOut<bool>[] doublePorts, int[][] inletSets, int[][] outletSets, Func<bool> isCanceled, out CalcException error)
    {
        // error is cleared first, so a successful rating leaves it null and wipes out any error
        // from an earlier call.
        Calculation result = null;
        error = null;
        // A new pipeline is built for every layout from the exchanger, the pass count, the port
        // doubling and the serial unit count. The exchanger itself is not changed here.
        HeatExchanger pipeline = HeatExchanger.CreateFrom(exchanger, passCount, doublePorts, outletSets, inletSets, exchanger.NoOfSerialUnits);
        try
        {
            // Any exception thrown here that is not a CalcException passes straight out through
            // the search and the sizing run.
            result = ExchangerCalculator.CalculateExchanger(pipeline, model, isCanceled, false, null, true);
        }
        catch (CalcException ex)
        {
            // Only a CalcException whose Kind is CalcFailureKind.Error becomes a null candidate with the error
            // kept. Any other CalcException, and every other exception type, aborts the whole
            // sizing.
            if (ex.Kind == CalcFailureKind.Error)
            {
                result = null;
                error = ex;
            }
            else
            {
                throw;
            }
        }

        // Only a swallowed Error-kind failure leaves the result null, and the caller then sees a
        // null candidate together with the error.
        if (result == null)
        {
            return null;
        }

        SolutionCandidate candidate = new SolutionCandidate();
        candidate.Result = result;
        candidate.Pipeline = pipeline;
        return candidate;
    }

    /// <summary>
    /// Pairs a rated pipeline with its calculation result. The searches read both to test
    /// Oversurface, MaxPressureDrops and MaxChannelVelocities, and SolveCandidatesFiltered ranks
    /// them.
    /// </summary>
    internal class SolutionCandidate
    {
        private HeatExchanger pipeline;
        private Calculation result;

        public SolutionCandidate()
        {
        }

        internal HeatExchanger Pipeline
        {
            get
            {
                return pipeline;
            }
            set
            {
                pipeline = value;
            }
        }

        internal Calculation Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        /// <summary>
        /// First key of the final ranking in SolveCandidatesFiltered. Example: NoOfParallelUnits 2
        /// and a HeatTransferArea of 10 m² give 2^1.05 × 10, which is about 20.7.
        /// </summary>
        internal double ComputeArea()
        {
            // The heat transfer area is scaled by the shell pass count raised to 1.05, then given
            // in square metres for ranking.
            Area area = FloatComparer.Power(Pipeline.NoOfParallelUnits, AreaMarginFactor) * Pipeline.HeatTransferArea;
            return area.Convert(AreaType.MeterSqrd);
        }
    }

    /// <summary>
    /// Common methods
    /// </summary>
    internal static class PortSizing
    {
        private const int MaxProgress = 500;

        internal static int ScaleByRatio(int value, int divisor)
        {
            // Upper bound for the width search from MaxPlateCount. Math.Round rounds halves to even: MaxPlateCount 200
            // and divisor 2 give 50, while 10 and 2 give 2.5, which rounds to 2.
            return (int)Math.Round(value * 0.5 / divisor);
        }

        /// <summary>
        /// Lower bound for a count search, three times the connection count. Example: a smallest
        /// side 0 count of 2 gives 6.
        /// </summary>
        internal static int TripleValue(int value)
        {
            return 3 * value;
        }

        /// <summary>
        /// Searches with the temperature margins on both sides.
        /// </summary>
        internal static class DirectSearch
        {
            /// <summary>
            /// Sweeps counts upward from lower in steps of 25, or 1 when the range is under 15. At
            /// each count it tries every connection set whose own range holds the count and splits
            /// the layout with SplitByRatio and the two temperature margins. After each sweep it
            /// narrows the upper bound, restarts from the best count and lowers one side's margin,
            /// until both margins are negative. It returns the passing candidate with the smallest
            /// raw HeatTransferArea, or null.
            /// </summary>
            internal static SolutionCandidate SearchDirect(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, bool[] gasSides, int passCount, IList<int[]> connectionSets, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
            {
                int[][] inletSets = null;
                int[][] outletSets = null;
                SolutionCandidate candidate = null;
                error = null;

                // Bounds come from the smallest side 0 count over all sets. Example: MaxPlateCount
                // 200 and a smallest count of 2 give upper 50 and lower 6.
                int upper = ScaleByRatio(exchanger.MaxPlateCount, connectionSets.Min(pair => pair[0]));
                int lower = TripleValue(connectionSets.Min(pair => pair[0]));
                int current = lower;
                // Both margins start at 100. Gas sides lose 100 per round and other sides lose 5,
                // so a liquid margin can take 21 values down to 0 before it turns negative.
                double[] margins = new double[] { 100d, 100d };
                List<SolutionCandidate> found = new List<SolutionCandidate>();
                int runs = 0;
                do
                {
                    int best = -1;
                    bool firstSideWorse = false;
                    // The step is chosen once per round. A narrow remaining range uses 1 so that
                    // the sweep ends.
                    int step = 25;
                    if (upper - current < 15)
                    {
                        step = 1;//otherwise, we would "LOOP", we need to get out eventually
                    }

                    while (current <= upper)
                    {
                        SolutionCandidate sideBest = null;

                        for (int index = 0; index < connectionSets.Count; index++)
                        {
                            // Each set has its own range from three times its count up to
                            // ScaleByRatio of MaxPlateCount by its count. Sets whose range does
                            // not hold the current count are skipped.
                            int minimum = TripleValue(connectionSets[index][0]);
                            int maximum = ScaleByRatio(exchanger.MaxPlateCount, connectionSets[index][0]);
                            if (current < minimum || current > maximum)
                            {
                                continue;
                            }

                            inletSets = null;
                            outletSets = null;
                            runs++;
                            // Negative margins reach SplitByRatio as 0, so a side whose margin is
                            // used up keeps splitting at zero margin while the other side is still
                            // lowered.
                            LayoutSplitter.SplitByRatio(current, connectionSets[index][0], connectionSets[index][1], Math.Max(0d, margins[0]), Math.Max(0d, margins[1]), out inletSets, out outletSets);
                            candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                            // Progress is reported only for the Up arrangement, with the running
                            // evaluation count.
                            if (progress != null && model.Arrangement == FlowArrangement.Up)
                            {
                                progress.Recalculate(passCount, runs);
                            }

                            if (candidate != null)
                            {
                                // The first candidate failing PressureDropsWithin(MaxPressureDrops) ends the scan of the
                                // remaining sets for this count.
                                if (!candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    // A candidate replaces the side best only if CoefficientMargin and both PressureDrops
                                    // values are all strictly lower.
                                    if (sideBest == null || (candidate.Result.CoefficientMargin < sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1]))
                                    {
                                        sideBest = candidate;
                                    }
                                    break;
                                }

                                // Only a candidate that also passes Oversurface and the channel
                                // velocities can set or replace the side best through this branch.
                                if (candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                                {
                                    if (sideBest == null)
                                    {
                                        sideBest = candidate;
                                    }
                                    else if (candidate.Result.CoefficientMargin < sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1])
                                    {
                                        sideBest = candidate;
                                    }
                                }
                            }
                        }

                        // Only a side best passing both Oversurface and MaxChannelVelocities records a count. best keeps
                        // the smallest such count.
                        if (sideBest != null && sideBest.Result.MeetsOversurface(exchanger.Oversurface) && sideBest.Result.ChannelVelocitiesWithin(sideBest.Pipeline, model, exchanger.MaxChannelVelocities))
                        {
                            if (best == -1 || current < best)
                            {
                                best = current;
                            }
                            // found can also receive a side best that failed MaxPressureDrops,
                            // because the pressure-failing branch above sets it. The final filter
                            // removes such entries.
                            found.Add(sideBest);
                            // Side 0 counts as worse unless its PressureDrops-to-MaxPressureDrops ratio is strictly below
                            // side 1's, so ties go to side 0.
                            firstSideWorse = !(sideBest.Result.PressureDrops[0] / exchanger.MaxPressureDrops[0] < sideBest.Result.PressureDrops[1] / exchanger.MaxPressureDrops[1]);
                            if (sideBest.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                            {
                                // A pass at step 1 or at the bottom of the range leaves nothing to
                                // refine, so the sweep ends there.
                                if (step == 1 || current == lower)
                                {
                                    break;
                                }

                                // Passing at MaxPressureDrops too steps back and refines. Example: a pass at
                                // 128 with step 25 returns to 103 with step 5, and the next try is
                                // 108.
                                current = Math.Max(lower, current - step);
                                step /= 5;
                            }
                        }

                        // Moves on by the step and clamps to upper. Example: current 48, step 25
                        // and upper 50 give 50, and the next move from 50 gives 50 again, which
                        // ends the sweep.
                        int previous = current;
                        current += step;
                        if (current > upper)
                        {
                            current = upper;
                        }

                        if (current == previous)
                        {
                            break;
                        }
                    }

                    // The round loop ends when the sweep finished on the best count or found
                    // nothing at all.
                    if (current == best || best == -1)
                    {
                        break;
                    }

                    // The next round searches only up to where this sweep stopped, starting from
                    // the best count found.
                    upper = current;
                    current = best;

                    // && binds tighter than ||, so side 0 is lowered when it is worse and its
                    // margin is still non-negative, or when side 1's margin is already negative.
                    // Otherwise side 1 is lowered. Example: margins {100, -5} lower side 0
                    // whatever firstSideWorse is.
                    if (firstSideWorse && margins[0] >= 0d || margins[1] < 0d)
                    {
                        if (gasSides[0])
                        {
                            margins[0] -= 100d;
                        }
                        else
                        {
                            margins[0] -= 5d;
                        }
                    }
                    else if (gasSides[1])
                    {
                        margins[1] -= 100d;
                    }
                    else
                    {
                        margins[1] -= 5d;
                    }
                } while (margins[0] >= 0d || margins[1] >= 0d);

                // The ranking uses the raw HeatTransferArea, without the parallel-unit factor that
                // ComputeArea applies, and then CoefficientMargin and the two PressureDrops as
                // tie-breakers. The result is null when no entry passes.
                return found.Where(item => item.Result.MeetsOversurface(exchanger.Oversurface)).Where(item => item.Result.PressureDropsWithin(exchanger.MaxPressureDrops)).OrderBy(item => item.Pipeline.HeatTransferArea).ThenBy(item => item.Result.CoefficientMargin).ThenBy(item => item.Result.PressureDrops[0]).ThenBy(item => item.Result.PressureDrops[1]).FirstOrDefault();
            }

            /// <summary>
            /// Same per-count set scan, margins and round structure as SearchDirect, but each round
            /// bisects between lower and upper instead of sweeping. A passing count becomes the new
            /// upper bound and a failing one the new lower bound.
            /// </summary>
            internal static SolutionCandidate SearchDirectReverse(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, bool[] gasSides, int passCount, IList<int[]> connectionSets, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
            {
                int[][] inletSets = null;
                int[][] outletSets = null;
                SolutionCandidate candidate = null;
                error = null;

                int upper = ScaleByRatio(exchanger.MaxPlateCount, connectionSets.Min(pair => pair[0]));
                int lower = TripleValue(connectionSets.Min(pair => pair[0]));
                // limit is overwritten for every set scanned, before the range test, so after a
                // scan it holds the last set's maximum. That value becomes upper again at the end
                // of a round.
                int limit = upper;
                int current = lower;
                double[] margins = new double[] { 100d, 100d };
                List<SolutionCandidate> found = new List<SolutionCandidate>();
                int runs = 0;
                do
                {
                    int best = -1;
                    bool firstSideWorse = false;
                    // Each round starts from the current lower bound, which keeps whatever value
                    // the previous round's bisection reached.
                    current = lower;
                    while (lower != upper)
                    {
                        SolutionCandidate sideBest = null;

                        for (int index = 0; index < connectionSets.Count; index++)
                        {
                            int minimum = TripleValue(connectionSets[index][0]);
                            limit = ScaleByRatio(exchanger.MaxPlateCount, connectionSets[index][0]);
                            if (current < minimum || current > limit)
                            {
                                continue;
                            }

                            inletSets = null;
                            outletSets = null;
                            runs++;
                            LayoutSplitter.SplitByRatio(current, connectionSets[index][0], connectionSets[index][1], Math.Max(0d, margins[0]), Math.Max(0d, margins[1]), out inletSets, out outletSets);
                            candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                            if (progress != null && model.Arrangement == FlowArrangement.Up)
                            {
                                progress.Recalculate(passCount, runs);
                            }

                            if (candidate != null)
                            {
                                if (!candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    if (sideBest == null || (candidate.Result.CoefficientMargin < sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1]))
                                    {
                                        sideBest = candidate;
                                    }
                                    break;
                                }

                                if (candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                                {
                                    if (sideBest == null)
                                    {
                                        sideBest = candidate;
                                    }
                                    else if (candidate.Result.CoefficientMargin < sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1])
                                    {
                                        sideBest = candidate;
                                    }
                                }
                            }
                        }

                        if (sideBest != null && sideBest.Result.MeetsOversurface(exchanger.Oversurface) && sideBest.Result.ChannelVelocitiesWithin(sideBest.Pipeline, model, exchanger.MaxChannelVelocities))
                        {
                            if (best == -1 || current < best)
                            {
                                best = current;
                            }
                            found.Add(sideBest);
                            firstSideWorse = !(sideBest.Result.PressureDrops[0] / exchanger.MaxPressureDrops[0] < sideBest.Result.PressureDrops[1] / exchanger.MaxPressureDrops[1]);
                            // A passing count becomes the upper bound, so the bisection moves
                            // toward smaller counts.
                            upper = current;
                        }
                        else
                        {
                            // A count with no usable side best, including one where no set's range
                            // held it, becomes the lower bound.
                            lower = current;
                        }

                        //Binary Search
                        int previous = current;
                        // Integer midpoint. Example: lower 6 and upper 50 give 28.
                        current = (lower + upper) / 2;
                        if (current > upper)
                        {
                            current = upper;
                        }

                        // The bisection stops when the midpoint repeats. Example: lower 27 and
                        // upper 28 give 27 again.
                        if (current == previous)
                        {
                            break;
                        }
                    }

                    if (current == best || best == -1)
                    {
                        break;
                    }

                    // Restores the full upper bound for the next round. lower is left where the
                    // bisection stopped.
                    upper = limit;

                    if (firstSideWorse && margins[0] >= 0d || margins[1] < 0d)
                    {
                        if (gasSides[0])
                        {
                            margins[0] -= 100d;
                        }
                        else
                        {
                            margins[0] -= 5d;
                        }
                    }
                    else if (gasSides[1])
                    {
                        margins[1] -= 100d;
                    }
                    else
                    {
                        margins[1] -= 5d;
                    }
                } while (margins[0] >= 0d || margins[1] >= 0d);

                return found.Where(item => item.Result.MeetsOversurface(exchanger.Oversurface)).Where(item => item.Result.PressureDropsWithin(exchanger.MaxPressureDrops)).OrderBy(item => item.Pipeline.HeatTransferArea).ThenBy(item => item.Result.CoefficientMargin).ThenBy(item => item.Result.PressureDrops[0]).ThenBy(item => item.Result.PressureDrops[1]).FirstOrDefault();
            }

            /// <summary>
            /// Runs a separate bisection for each connection set, from a lower bound of 3 to that
            /// set's ScaleByRatio maximum. At each count, an inner loop first tries margins {100,
            /// 100}, then both margins at zero, then lowers margins one step at a time, to reach
            /// MaxPressureDrops. The best passing design of each set goes into found, and the
            /// ranked best of all sets is returned.
            /// </summary>
            internal static SolutionCandidate SearchDirectBisect(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, bool[] gasSides, int passCount, IList<int[]> connectionSets, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
            {
                SolutionCandidate candidate = null;
                error = null;
                List<SolutionCandidate> found = new List<SolutionCandidate>();
                for (int index = 0; index < connectionSets.Count; index++)
                {
                    int runs = 0;
                    int upper = ScaleByRatio(exchanger.MaxPlateCount, connectionSets[index][0]);
                    // The lower bound is fixed at 3 here, not three times the set's count as in
                    // the other searches.
                    int lower = 3;
                    int current = lower;
                    SolutionCandidate best = null;
                    while (lower != upper)
                    {
                        int[][] inletSets = null;
                        int[][] outletSets = null;
                        bool pressureMode = false;
                        bool adjusting = false;
                        // Margins and mode flags start afresh at every count tried.
                        double[] margins = new double[] { 100d, 100d };
                        // Each pass of this loop rates one layout. continue retries the same count
                        // with new margins, and break leaves with the bounds moved or, when
                        // margins run out, unchanged.
                        while (true)
                        {
                            runs++;
                            LayoutSplitter.SplitByRatio(current, connectionSets[index][0], connectionSets[index][1], Math.Max(0d, margins[0]), Math.Max(0d, margins[1]), out inletSets, out outletSets);
                            candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                            if (progress != null && model.Arrangement == FlowArrangement.Up)
                            {
                                progress.Recalculate(passCount, runs);
                            }

                            // A rating that failed with an Error-kind CalcException marks the
                            // count as too small.
                            if (candidate == null)
                            {
                                lower = current;
                                break;
                            }

                            if (candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                            {
                                if (candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    if (best == null)
                                    {
                                        best = candidate;
                                    }
                                    else if (candidate.Pipeline.TubePasses[0][0] + candidate.Pipeline.TubePasses[0][1] < best.Pipeline.TubePasses[0][0] + best.Pipeline.TubePasses[0][1])
                                    {
                                        best = candidate;
                                    }

                                    // A full pass makes this count the new upper bound, so the
                                    // bisection continues toward smaller counts.
                                    upper = current;
                                    break;
                                }

                                // While adjusting, pressure failures keep lowering margins. Once
                                // either margin reaches zero, this count ends without moving
                                // either bound.
                                if (adjusting)
                                {
                                    if (margins[0] == 0d || margins[1] == 0d)
                                    {
                                        break;
                                    }

                                    AdjustTemperatureMargins(exchanger, gasSides, margins, candidate);
                                    continue;
                                }

                                // The first pressure failure retries the same count with both
                                // margins at zero.
                                if (!pressureMode)
                                {
                                    margins = new double[2];
                                    pressureMode = true;
                                    continue;
                                }

                                // Failing MaxPressureDrops even with zero margins marks this count as too
                                // small.
                                lower = current;
                                break;
                            }

                            // Reached when Oversurface or MaxChannelVelocities fails. In margin-free mode a design meeting
                            // MaxPressureDrops switches to adjusting, starting again from 100/100.
                            if (pressureMode)
                            {
                                if (candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    if (!adjusting)
                                    {
                                        margins = new double[] { 100d, 100d };
                                        adjusting = true;
                                    }

                                    if (margins[0] == 0d || margins[1] == 0d)
                                    {
                                        break;
                                    }

                                    AdjustTemperatureMargins(exchanger, gasSides, margins, candidate);
                                    continue;
                                }

                                lower = current;
                                pressureMode = false;
                                break;
                            }

                            lower = current;
                            break;
                        }

                        int previous = current;
                        // The midpoint rounds up. Example: lower 3 and upper 50 give 27 (26.5
                        // rounded up).
                        current = (int)Math.Ceiling((lower + upper) / 2d);
                        if (current > upper)
                        {
                            current = upper;
                        }

                        if (current == previous)
                        {
                            break;
                        }
                    }

                    // A set that never fully passed adds nothing.
                    if (best != null)
                    {
                        found.Add(best);
                    }
                }

                return found.Where(item => item.Result.MeetsOversurface(exchanger.Oversurface)).Where(item => item.Result.PressureDropsWithin(exchanger.MaxPressureDrops)).OrderBy(item => item.Pipeline.HeatTransferArea).ThenBy(item => item.Result.CoefficientMargin).ThenBy(item => item.Result.PressureDrops[0]).ThenBy(item => item.Result.PressureDrops[1]).FirstOrDefault();
            }

            /// <summary>
            /// Lowers the temperature margin on the side whose pressure drop is relatively worse.
            /// </summary>
            private static void AdjustTemperatureMargins(BaseExchanger exchanger, bool[] gasSides, double[] margins, SolutionCandidate candidate)
            {
                // Each side's pressure drop is taken as a fraction of that side's
                // MaxPressureDrops, and the side with the larger fraction loses margin.
                double firstRatio = candidate.Result.PressureDrops[0] / exchanger.MaxPressureDrops[0];
                double secondRatio = candidate.Result.PressureDrops[1] / exchanger.MaxPressureDrops[1];
                // Ties lower side 1. Example: PressureDrops {30, 20} against MaxPressureDrops {50, 50} gives ratios 0.6
                // and 0.4, so side 0 is lowered.
                if (firstRatio > secondRatio)
                {
                    // A gas side drops straight from 100 to 0 in one step. A non-gas side needs 20
                    // steps of 5, which is when the == 0 checks in SearchDirectBisect stop
                    // adjusting.
                    if (gasSides[0])
                    {
                        margins[0] -= 100d;
                    }
                    else
                    {
                        margins[0] -= 5d;
                    }
                    return;
                }

                if (gasSides[1])
                {
                    margins[1] -= 100d;
                }
                else
                {
                    margins[1] -= 5d;
                }
            }
        }

        /// <summary>
        /// Searches with a single temperature margin.
        /// </summary>
        internal static class ReverseSearch
        {
            /// <summary>
            /// Calculate using trial and error to determine the best set of connections that meet the criteria.
            /// </summary>
            internal static SolutionCandidate SearchReverse(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, bool[] gasSides, int passCount, IList<int[]> connectionSets, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
            {
                // Same upward sweep, back-step refinement and round narrowing as SearchDirect, but
                // with one shared margin and a direction given to SplitByPercent instead of two
                // per-side margins. The margin drops by 100 per round when any side is a gas side
                // and by 5 otherwise, until it is negative. Example: no gas sides gives margins
                // 100, 95, … 0, so at most 21 rounds.
                int[][] inletSets = null;
                int[][] outletSets = null;
                SolutionCandidate candidate = null;
                error = null;

                int upper = ScaleByRatio(exchanger.MaxPlateCount, connectionSets.Min(pair => pair[0]));
                int lower = TripleValue(connectionSets.Min(pair => pair[0]));
                int current = lower;
                double margin = 100d;
                // direction is passed to SplitByPercent for the next layout. It is set to 1 when
                // side 1's PressureDrops exceeds MaxPressureDrops[1], and to -1 otherwise.
                int direction = -1;
                List<SolutionCandidate> found = new List<SolutionCandidate>();
                int runs = 0;
                do
                {
                    int best = -1;
                    // As in SearchDirect, the step is reset each round and becomes 1 when fewer
                    // than 15 counts remain.
                    int step = 25;
                    if (upper - current < 15)
                    {
                        step = 1;
                    }

                    while (current <= upper)
                    {
                        SolutionCandidate sideBest = null;

                        for (int index = 0; index < connectionSets.Count; index++)
                        {
                            int minimum = TripleValue(connectionSets[index][0]);
                            int maximum = ScaleByRatio(exchanger.MaxPlateCount, connectionSets[index][0]);
                            if (current < minimum || current > maximum)
                            {
                                continue;
                            }

                            inletSets = null;
                            outletSets = null;
                            runs++;
                            // The margin is given as it stands, without clamping at zero, because
                            // the round loop ends before it can go negative.
                            LayoutSplitter.SplitByPercent(current, connectionSets[index][0], connectionSets[index][1], margin, direction, out inletSets, out outletSets);
                            candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                            if (progress != null && model.Arrangement == FlowArrangement.Up)
                            {
                                progress.Recalculate(passCount, runs);
                            }

                            if (candidate != null)
                            {
                                if (!candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    // Unlike the direct search, a replacement here needs CoefficientMargin at
                                    // least as high, plus strictly lower PressureDrops on both sides.
                                    if (sideBest == null || (candidate.Result.CoefficientMargin >= sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1]))
                                    {
                                        sideBest = candidate;
                                    }
                                    break;
                                }

                                if (candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                                {
                                    if (sideBest == null)
                                    {
                                        sideBest = candidate;
                                    }
                                    else if (candidate.Result.CoefficientMargin >= sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1])
                                    {
                                        sideBest = candidate;
                                    }
                                }
                            }
                        }

                        if (sideBest != null)
                        {
                            // Only a side best that passes Oversurface and the channel velocities
                            // records a count or goes into found. Pressure-failing ones still
                            // reach found and are removed by the final filter.
                            if (sideBest.Result.MeetsOversurface(exchanger.Oversurface) && sideBest.Result.ChannelVelocitiesWithin(sideBest.Pipeline, model, exchanger.MaxChannelVelocities))
                            {
                                if (best == -1 || current < best)
                                {
                                    best = current;
                                }

                                found.Add(sideBest);
                                if (sideBest.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    if (step == 1 || current == lower)
                                    {
                                        break;
                                    }

                                    // Same back-step as SearchDirect. Example: a full pass at 53
                                    // with step 25 returns to 28 with step 5, and the next try is
                                    // 33, provided lower is at most 28.
                                    current = Math.Max(lower, current - step);
                                    step /= 5;
                                }
                            }

                            // direction follows every side best, even one that failed the Oversurface or
                            // MaxChannelVelocities checks.
                            if (sideBest.Result.PressureDrops[1] > exchanger.MaxPressureDrops[1])
                            {
                                direction = 1;
                            }
                            else
                            {
                                direction = -1;
                            }
                        }

                        int previous = current;
                        current += step;
                        if (current > upper)
                        {
                            current = upper;
                        }

                        if (current == previous)
                        {
                            break;
                        }
                    }

                    // Ends when the sweep stopped on the best count or nothing passed the checks.
                    if (current == best || best == -1)
                    {
                        break;
                    }

                    upper = current;
                    current = best;

                    // The margin is shared by both sides, so any gas side makes the whole search
                    // use steps of 100.
                    if (gasSides[0] || gasSides[1])
                    {
                        margin -= 100d;
                    }
                    else
                    {
                        margin -= 5d;
                    }
                } while (margin >= 0d);

                // Same final ranking as the direct searches, with both filters in one condition.
                return found.Where(item => item.Result.MeetsOversurface(exchanger.Oversurface) && item.Result.PressureDropsWithin(exchanger.MaxPressureDrops)).OrderBy(item => item.Pipeline.HeatTransferArea).ThenBy(item => item.Result.CoefficientMargin).ThenBy(item => item.Result.PressureDrops[0]).ThenBy(item => item.Result.PressureDrops[1]).FirstOrDefault();
            }

            /// <summary>
            /// Calculate using bisection to determine the best set of connections that meet the criteria.
            /// </summary>
            internal static SolutionCandidate SearchReverseBisect(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, bool[] gasSides, int passCount, IList<int[]> connectionSets, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
            {
                // Bisection variant of SearchReverse with the same single margin and direction.
                // Each round bisects between lower and upper, and after a round upper is restored
                // to the last set's maximum while the next round starts from the best count.
                int[][] inletSets = null;
                int[][] outletSets = null;
                SolutionCandidate candidate = null;
                error = null;

                int upper = ScaleByRatio(exchanger.MaxPlateCount, connectionSets.Min(pair => pair[0]));
                int lower = TripleValue(connectionSets.Min(pair => pair[0]));
                // As in SearchDirectReverse, limit ends each scan holding the last set's maximum.
                int limit = upper;
                int current = lower;
                double margin = 100d;
                int direction = -1;
                List<SolutionCandidate> found = new List<SolutionCandidate>();
                int runs = 0;
                do
                {
                    int best = -1;
                    while (lower != upper)
                    {
                        SolutionCandidate sideBest = null;

                        for (int index = 0; index < connectionSets.Count; index++)
                        {
                            int minimum = TripleValue(connectionSets[index][0]);
                            limit = ScaleByRatio(exchanger.MaxPlateCount, connectionSets[index][0]);
                            if (current < minimum || current > limit)
                            {
                                continue;
                            }

                            inletSets = null;
                            outletSets = null;
                            runs++;
                            LayoutSplitter.SplitByPercent(current, connectionSets[index][0], connectionSets[index][1], margin, direction, out inletSets, out outletSets);
                            candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                            if (progress != null && model.Arrangement == FlowArrangement.Up)
                            {
                                progress.Recalculate(passCount, runs);
                            }

                            if (candidate != null)
                            {
                                if (!candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                                {
                                    if (sideBest == null || (candidate.Result.CoefficientMargin >= sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1]))
                                    {
                                        sideBest = candidate;
                                    }
                                    break;
                                }

                                if (candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                                {
                                    if (sideBest == null)
                                    {
                                        sideBest = candidate;
                                    }
                                    else if (candidate.Result.CoefficientMargin >= sideBest.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < sideBest.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < sideBest.Result.PressureDrops[1])
                                    {
                                        sideBest = candidate;
                                    }
                                }
                            }
                        }

                        if (sideBest != null)
                        {
                            if (sideBest.Result.MeetsOversurface(exchanger.Oversurface) && sideBest.Result.ChannelVelocitiesWithin(sideBest.Pipeline, model, exchanger.MaxChannelVelocities))
                            {
                                if (best == -1 || current < best)
                                {
                                    best = current;
                                }

                                found.Add(sideBest);
                                // A passing count becomes the upper bound, so the next midpoint is
                                // smaller.
                                upper = current; //Run again with larger width, only worth it if end still in spec
                            }
                            else
                            {
                                // A side best that fails Oversurface or the channel velocities
                                // raises the lower bound. A count with no side best at all moves
                                // neither bound.
                                lower = current;
                            }

                            if (sideBest.Result.PressureDrops[1] > exchanger.MaxPressureDrops[1])
                            {
                                direction = 1;
                            }
                            else
                            {
                                direction = -1;
                            }
                        }

                        int previous = current;
                        // Integer division rounds down. Example: lower 6 and upper 50 give 28.
                        current = (lower + upper) / 2; // round down properly
                        if (current > upper)
                        {
                            current = upper;
                        }

                        if (current == previous)
                        {
                            break;
                        }
                    }

                    if (current == best || best == -1)
                    {
                        break;
                    }

                    // Unlike SearchDirectReverse, the next round starts from the best count and
                    // not from lower.
                    upper = limit;
                    current = best;

                    if (gasSides[0] || gasSides[1])
                    {
                        margin -= 100d;
                    }
                    else
                    {
                        margin -= 5d;
                    }
                } while (margin >= 0d);

                return found.Where(item => item.Result.MeetsOversurface(exchanger.Oversurface) && item.Result.PressureDropsWithin(exchanger.MaxPressureDrops)).OrderBy(item => item.Pipeline.HeatTransferArea).ThenBy(item => item.Result.CoefficientMargin).ThenBy(item => item.Result.PressureDrops[0]).ThenBy(item => item.Result.PressureDrops[1]).FirstOrDefault();
            }
        }
    }

    /// <summary>
    /// Searches the connection count for the normal algorithm.
    /// </summary>
    internal static class SizeCalculator
    {
        private const int MaxProgress = 500;
        /// <summary>
        /// Static, so it is shared by every caller of SizeCalculator.
        /// </summary>
        private static bool restrictedSizes;

        /// <summary>
        /// Finds a plate count and connection set for the Normal method. It fixes a minimum and a
        /// maximum count, picks a stepper, and then in each round tries every allowed connection
        /// set at the stepper's count. Each tried set is laid out with DispatchLayout and rated
        /// with Evaluate, and the best full pass is kept. The stepper is told whether the round
        /// passed, and the search returns when the stepper finishes or a pass cannot be refined
        /// further.
        /// </summary>
        internal static SolutionCandidate SearchConnectionCounts(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, int passCount, IList<int[]> connectionSets, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
        {
            error = null;
            // MaxPlateCount is the default ceiling. SuperMax replaces it with the diameter-based maximum.
            int maximum = exchanger.MaxPlateCount;
            int[] minimumSets = new int[2];
            // The minimum count is worked out from the smallest count on each side over all sets,
            // which may come from different sets.
            minimumSets[0] = connectionSets.Min(pair => pair[0]);
            minimumSets[1] = connectionSets.Min(pair => pair[1]);
            int minimum = MinimumDiameter(minimumSets, exchanger, doublePorts);
            // This static field is set again on every call from IsModular.
            restrictedSizes = exchanger.IsModular;

            if (exchanger.GetFamilyKind() == FamilyKind.SuperMax)
            {
                int[] widthSets = new int[2];
                widthSets[0] = connectionSets.Min(pair => pair[0]);
                widthSets[1] = connectionSets.Min(pair => pair[1]);
                // Throws a CalcException when the nozzle diameters differ. That exception is not
                // caught here and ends the whole sizing run.
                maximum = MaximumWidth(widthSets, exchanger, doublePorts);
            }

            int runs = 0;
            string[] portSizes = new string[2];
            // Channel names of the first channel model for each side are handed to the layout.
            portSizes[0] = exchanger.ChannelModels[0][0].ChannelName;
            portSizes[1] = exchanger.ChannelModels[0][1].ChannelName;

            // These four families only use even counts. The minimum is rounded up to even below
            // and the steppers receive the flag.
            bool evenOnly = exchanger.FamilyCode == FamilyCodes.DPW || exchanger.FamilyCode == FamilyCodes.HPW || exchanger.FamilyCode == FamilyCodes.SPW || exchanger.FamilyCode == FamilyCodes.SuperMax;

            if (restrictedSizes)
            {
                int multiple = 0;
                // Restricted sizing drops the diameter-based minimum and the SuperMax maximum and
                // uses the exchanger's own range.
                minimum = exchanger.MinPlateCount;
                maximum = exchanger.MaxPlateCount;
                // Restricted sizing uses the exchanger's own range and rounds the minimum up to
                // the family step. Example: MinPlateCount 40 with a step of 12 gives 48.
                if (exchanger.FamilyCode == FamilyCodes.SPW && (exchanger.Model == 17 || exchanger.Model == 30 || exchanger.Model == 55 || exchanger.Model == 101))
                {
                    multiple = 12;
                }
                else if (exchanger.FamilyCode == FamilyCodes.SPW && (exchanger.Model == 40 || exchanger.Model == 75))
                {
                    multiple = 16;
                }
                else if (exchanger.FamilyCode == FamilyCodes.DPW && (exchanger.Model == 30 || exchanger.Model == 55 || exchanger.Model == 101))
                {
                    multiple = 6;
                }
                else if (exchanger.FamilyCode == FamilyCodes.DPW && exchanger.Model == 40)
                {
                    multiple = 8;
                }

                while (minimum % multiple != 0)
                {
                    minimum++;
                }
            }

            // Example: a minimum of 31 becomes 32 for an even-only family.
            if (evenOnly && minimum % 2 != 0)
            {
                minimum++; // Only Even Connection Counts
            }

            // With a list of counts, a minimum above the largest listed count ends with an error
            // and a null candidate. SolveCandidatesFiltered keeps that error as lastError.
            if (exchanger.PlateCounts.Count > 0 && minimum > exchanger.PlateCounts.Max())
            {
                error = new CalcException(StringTable.GetText2(91647));
                return null;
            }

            if (evenOnly && minimum > maximum)
            {
                error = new CalcException(StringTable.GetText2(91647));
                return null;
            }

            IStepper stepper;
            // With no listed counts, DescendingStepper moves through the range in shrinking steps.
            // With a list, AscendingStepper moves through positions in that list.
            if (exchanger.PlateCounts.Count == 0)
            {
                stepper = new DescendingStepper(restrictedSizes, evenOnly, exchanger, maximum, minimum);
            }
            else //List of connection counts to choose from
            {
                stepper = new AscendingStepper(restrictedSizes, evenOnly, exchanger, exchanger.PlateCounts, maximum, minimum);
            }

            // The per-side caps start each round at the largest counts in any set and can only
            // shrink within a round.
            int firstLimit = connectionSets.Max(pair => pair[0]);
            int secondLimit = connectionSets.Max(pair => pair[1]);
            while (true)
            {
                SolutionCandidate best = null;
                // The caps are reset at the start of every round, so a pressure failure only
                // affects the stepper count where it happened.
                int maxFirst = firstLimit;
                int maxSecond = secondLimit;
                for (int index = 0; index < connectionSets.Count; index++)
                {
                    int first = connectionSets[index][0];
                    int second = connectionSets[index][1];
                    if (first > maxFirst || second > maxSecond)
                    {
                        continue;
                    }

                    // Each set has its own minimum count from MinimumDiameter, and sets needing
                    // more than the stepper's current count are skipped.
                    int required = MinimumDiameter(connectionSets[index], exchanger, doublePorts);
                    // Restricted families raise the per-set floor to 36, 32, 18 or 16, matching
                    // the family and Model.
                    if (restrictedSizes)
                    {
                        if (exchanger.FamilyCode == FamilyCodes.SPW && (exchanger.Model == 17 || exchanger.Model == 30 || exchanger.Model == 55 || exchanger.Model == 101))
                        {
                            if (required < 36)
                            {
                                required = 36;
                            }
                        }
                        else if (exchanger.FamilyCode == FamilyCodes.SPW && (exchanger.Model == 40 || exchanger.Model == 75))
                        {
                            if (required < 32)
                            {
                                required = 32;
                            }
                        }
                        else if (exchanger.FamilyCode == FamilyCodes.DPW && (exchanger.Model == 30 || exchanger.Model == 55 || exchanger.Model == 101))
                        {
                            if (required < 18)
                            {
                                required = 18;
                            }
                        }
                        else if (exchanger.FamilyCode == FamilyCodes.DPW && exchanger.Model == 40 && required < 16)
                        {
                            required = 16;
                        }
                    }

                    if (stepper.Current < required)
                    {
                        continue;
                    }

                    int[][] inletSets = null;
                    int[][] outletSets = null;
                    runs++;
                    // The layout is built from the family kind, HasLFrames, the channel names, the
                    // current count, both connection counts and the maximum.
                    LayoutSplitter.DispatchLayout(exchanger.GetFamilyKind(), exchanger.HasLFrames, portSizes, stepper.Current, first, second, maximum, out inletSets, out outletSets);
                    SolutionCandidate candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                    if (progress != null && model.Arrangement == FlowArrangement.Up)
                    {
                        progress.Recalculate(passCount, runs);
                    }

                    // Null, oversurface-failing and velocity-failing candidates are ignored here.
                    // They neither update the caps nor become best.
                    if (candidate != null && candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                    {
                        // A side failing MaxPressureDrops caps that side below the current count for the rest
                        // of this round. Larger sets on that side are then skipped.
                        if (!candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops))
                        {
                            bool firstInSpec;
                            bool secondInSpec;
                            // Example: set {2,3} failing only on side 1 sets maxSecond to 2, so
                            // later sets in this round with a side 1 count of 3 or more are
                            // skipped.
                            candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops, out firstInSpec, out secondInSpec);
                            if (!firstInSpec)
                            {
                                maxFirst = first - 1;
                            }
                            if (!secondInSpec)
                            {
                                maxSecond = second - 1;
                            }
                        }
                        else if (best == null)
                        {
                            best = candidate;
                        }
                        else if (candidate.Result.CoefficientMargin >= best.Result.CoefficientMargin && candidate.Result.PressureDrops[0] < best.Result.PressureDrops[0] && candidate.Result.PressureDrops[1] < best.Result.PressureDrops[1])
                        {
                            best = candidate;
                        }
                    }
                }

                // A round passes only when its best meets Oversurface, MaxPressureDrops and the
                // channel velocities.
                bool passed = false;
                if (best != null && best.Result.MeetsOversurface(exchanger.Oversurface) && best.Result.PressureDropsWithin(exchanger.MaxPressureDrops) && best.Result.ChannelVelocitiesWithin(best.Pipeline, model, exchanger.MaxChannelVelocities))
                {
                    passed = true;
                    // A pass is returned at once when the stepper is already finished, for example
                    // still at its minimum, or has no smaller step left.
                    if (stepper.IsFinished)
                    {
                        return best;
                    }
                    if (!stepper.CanRefine)
                    {
                        return best;
                    }
                }

                // Advance records best as the stepper's Best on a pass and moves Current for the
                // next round.
                stepper.Advance(restrictedSizes, evenOnly, exchanger, passed, best);

                if (stepper.IsFinished)
                {
                    // Best is the last passing candidate recorded by Advance, or null when no
                    // round passed. SolveCandidatesFiltered treats null as no candidate for this
                    // pass count.
                    return stepper.Best;
                }
            }
        }

        /// <summary>
        /// Determines the minimum connection number based upon the minimum connection sets.
        /// </summary>
        internal static int MinimumDiameter(int[] connectionSets, BaseExchanger exchanger, InOut<bool>[] doublePorts)
        {
            // Works out the smallest count a connection pair can use, by family.
            FamilyKind kind = exchanger.GetFamilyKind();
            int result = 0;
            // Example: counts {2,3} give 9.
            int largestTriple = Math.Max(3 * connectionSets[0], 3 * connectionSets[1]);

            if (kind == FamilyKind.SPW_Normal || kind == FamilyKind.HPW_OversizeBypass || kind == FamilyKind.HPW_Normal || kind == FamilyKind.SuperMax)
            {
                if (kind == FamilyKind.SuperMax)
                {
                    // For SuperMax, the largest value over both sides' inlet diameters is
                    // multiplied by the larger count. Example: 1 in on side 0 and 1.25 in on side
                    // 1 give 48, and counts {2,3} then give 144.
                    for (int side = 0; side < 2; side++)
                    {
                        if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 0.75), 1e-05))
                        {
                            result = Math.Max(result, 12);
                        }
                        else if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 1d), 1e-05))
                        {
                            result = Math.Max(result, 20);
                        }
                        else if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 1.25), 1e-05))
                        {
                            result = Math.Max(result, 48);
                        }
                        else if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 1.5), 1e-05))
                        {
                            result = Math.Max(result, 64);
                        }
                        else
                        {
                            result = Math.Max(result, 96);
                        }
                    }
                    return result * Math.Max(connectionSets[0], connectionSets[1]);
                }

                // For the other three families, the multiple starts at MinPlateCount and
                // HPW_OversizeBypass may scale it below.
                int multiple = exchanger.MinPlateCount;
                int largestConnectionSetNumber = connectionSets[0] > connectionSets[1] ? connectionSets[0] : connectionSets[1];

                // Only one side's doubled ports scale the multiple. Side 0 is used when IsPortless[0] is
                // set, and side 1 only when it is not.
                if (kind == FamilyKind.HPW_OversizeBypass)
                {
                    if (exchanger.IsPortless[0])
                    {
                        if (doublePorts[0].Inlet || doublePorts[0].Outlet)
                        {
                            // Example: MinPlateCount 10 with side 0 portless and doubled and a
                            // side 0 count of 2 gives a multiple of 40.
                            multiple *= 2 * connectionSets[0];
                        }
                    }
                    else if (doublePorts[1].Inlet || doublePorts[1].Outlet)
                    {
                        multiple *= 2 * connectionSets[1];
                    }
                }

                // The count is at least MinPlateCount, and at least the multiple times the larger connection
                // count. Example: MinPlateCount 10 and counts {2, 3} give max(30, 10) = 30, which also beats
                // 19 on the next line.
                result = Math.Max(multiple * largestConnectionSetNumber, exchanger.MinPlateCount);
                // Example: counts {2,3} give at least 19.
                result = Math.Max(result, 2 * largestTriple + 1);
                return result;
            }

            // Families outside the four above take four times the larger count and at least 2 ×
            // largestTriple + 1. Example: counts {2,3} give max(12, 19) = 19.
            result = Math.Max(connectionSets[0], connectionSets[1]) * 4;
            result = Math.Max(result, 2 * largestTriple + 1);
            return result;
        }

        /// <summary>
        /// Determines the maximum connection number from the connection outer diameters.
        /// </summary>
        internal static int MaximumWidth(int[] connectionSets, BaseExchanger exchanger, InOut<bool>[] doublePorts)
        {
            // Finds the largest count for SuperMax from the nozzle diameter, multiplied by the
            // larger connection count.
            int result = 100;
            // All four diameters must match, on both sides and at inlet and outlet. Otherwise this
            // throws a CalcFailureKind.Error CalcException, which propagates out of SearchConnectionCounts
            // and the sizing run.
            if (exchanger.NozzleDiameters[0].Inlet != exchanger.NozzleDiameters[1].Inlet || exchanger.NozzleDiameters[0].Outlet != exchanger.NozzleDiameters[1].Outlet || exchanger.NozzleDiameters[0].Inlet != exchanger.NozzleDiameters[0].Outlet || exchanger.NozzleDiameters[1].Inlet != exchanger.NozzleDiameters[1].Outlet)
            {
                //Multiple ODs support is not allowed;
                throw new CalcException(StringTable.GetText2(91720), CalcFailureKind.Error);
            }

            // The diameter match above uses !=, while this lookup matches sizes within a 1e-05
            // percent tolerance. Any size not listed gives 96. Example: 1 in on both sides and
            // counts {2,3} give 40 × 3 = 120.
            for (int side = 0; side < 2; side++)
            {
                if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 0.75), 1e-05))
                {
                    result = Math.Min(result, 12);
                }
                else if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 1d), 1e-05))
                {
                    result = Math.Min(result, 40);
                }
                else if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 1.25), 1e-05))
                {
                    result = Math.Min(result, 56);
                }
                else if (exchanger.NozzleDiameters[side].Inlet.EqualsWithPctTolerance(new Length(LengthType.Inch, 1.5), 1e-05))
                {
                    result = Math.Min(result, 72);
                }
                else
                {
                    result = Math.Min(result, 96);
                }
            }
            return result * Math.Max(connectionSets[0], connectionSets[1]);
        }
    }

    /// <summary>
    /// Steps through a list of allowed connection counts.
    /// </summary>
    internal sealed class AscendingStepper : IStepper
    {
        /// <summary>
        /// Holds the allowed counts that SearchConnectionCounts passes in. The stepper works on
        /// positions in this list, not on the count values.
        /// </summary>
        private List<int> counts;
        private SolutionCandidate best;
        /// <summary>
        /// A step in list positions. It is halved after each pass unless sizes are restricted,
        /// where it stays at 4.
        /// </summary>
        private int step = 4;
        private int previousIndex = -1;
        private int index = -1;
        private int minimumIndex = -1;
        private int maximumIndex = -1;
        private int passedIndex = -1;

        public AscendingStepper(bool restricted, bool evenOnly, BaseExchanger exchanger, List<int> counts, int maximum, int minimum)
        {
            this.counts = counts;
            // minimumIndex and index become the first position whose count is at least minimum,
            // and maximumIndex the last position whose count is at most maximum.
            // SearchConnectionCounts returns early when minimum exceeds the largest count, so from
            // there a starting position always exists.
            for (int position = 0; position < counts.Count; position++)
            {
                if (counts[position] >= minimum && minimumIndex == -1)
                {
                    minimumIndex = position;
                    index = position;
                }

                if (counts[position] <= maximum)
                {
                    maximumIndex = position;
                }
            }
        }

        /// <summary>
        /// Reads the count at the current position. The constructor leaves the position at -1 only
        /// if no count is at least minimum.
        /// </summary>
        public int Current
        {
            get
            {
                return counts[index];
            }
        }

        public bool CanRefine
        {
            get
            {
                return step > 1;
            }
        }

        /// <summary>
        /// On a pass it records the candidate, steps back by the step and halves the step, then
        /// moves forward by the new step. Example: index 10, step 4 and minimumIndex 0 give 6 with
        /// step 2, then 8. If the next position would be the last passing one, it steps back
        /// instead. Example: index 6 failing with step 2 and passedIndex 8 gives 6 with step 1,
        /// then 7.
        /// </summary>
        public void Advance(bool restricted, bool evenOnly, BaseExchanger exchanger, bool passed, SolutionCandidate candidate)
        {
            previousIndex = index;
            int next = index + step;
            if (passed)
            {
                best = candidate;
                passedIndex = index;
                index = Math.Max(minimumIndex, index - step);
                if (!restricted)
                {
                    step /= 2;
                }
            }
            else if (next == passedIndex)
            {
                index = Math.Max(minimumIndex, next - step);
                if (!restricted)
                {
                    step /= 2;
                }
            }

            // The position never moves past maximumIndex. Reaching it twice in a row finishes the
            // search through IsFinished.
            index += step;
            if (index > maximumIndex)
            {
                index = maximumIndex;
            }
        }

        /// <summary>
        /// The search is finished at the bottom of the list or when no further step is possible.
        /// </summary>
        public bool IsFinished
        {
            // The search starts at minimumIndex, so a pass in the very first round makes
            // SearchConnectionCounts return at once.
            get
            {
                if (index == minimumIndex)
                {
                    return true;
                }
                if (index <= maximumIndex)
                {
                    return index == previousIndex;
                }
                return true;
            }
        }

        public SolutionCandidate Best
        {
            get
            {
                return best;
            }
        }
    }

    /// <summary>
    /// Steps through connection counts in shrinking increments.
    /// </summary>
    internal sealed class DescendingStepper : IStepper
    {
        /// <summary>
        /// Default step sizes, tried from largest to smallest when the stepper is built.
        /// </summary>
        private readonly int[] defaultSteps;
        /// <summary>
        /// Per-model step tables for restricted SPW and DPW sizing, listed from smallest to
        /// largest.
        /// </summary>
        private readonly int[] spw17Steps;
        private readonly int[] spw30Steps;
        private readonly int[] spw40Steps;
        private readonly int[] spw55Steps;
        private readonly int[] spw75Steps;
        private readonly int[] spw101Steps;
        private readonly int[] dpw30Steps;
        private readonly int[] dpw40Steps;
        private readonly int[] dpw55Steps;
        private readonly int[] dpw101Steps;
        /// <summary>
        /// Starting step. The constructor replaces it with the first table entry below the range.
        /// </summary>
        private int step = 128;
        private int previous = -1;
        private int maximum;
        private int minimum;
        private SolutionCandidate best;
        private int passedValue = -1;
        private int current;

        /// <summary>
        /// Starts at minimum and picks one step size from the range between minimum and maximum.
        /// Example for unrestricted sizing: a range of 100 passes over 128 and takes 32, and a
        /// range of 2 matches no entry and keeps 128.
        /// </summary>
        public DescendingStepper(bool restricted, bool evenOnly, BaseExchanger exchanger, int maximum, int minimum)
        {
            defaultSteps = new int[] { 128, 32, 8, 4, 2 };
            spw17Steps = new int[] { 12, 24, 48, 144 };
            spw30Steps = new int[] { 12, 24, 48, 144 };
            spw40Steps = new int[] { 16, 32, 48, 144 };
            spw55Steps = new int[] { 12, 24, 48, 144 };
            spw75Steps = new int[] { 16, 32, 48, 144 };
            spw101Steps = new int[] { 12, 24, 48, 144 };
            dpw30Steps = new int[] { 6, 12, 24, 72 };
            dpw40Steps = new int[] { 8, 16, 24, 72 };
            dpw55Steps = new int[] { 6, 12, 24, 72 };
            dpw101Steps = new int[] { 6, 12, 24, 72 };

            this.maximum = maximum;
            this.minimum = minimum;
            Current = minimum;
            int range = maximum - minimum;

            if (restricted)
            {
                int[] steps = new int[4];
                if (exchanger.FamilyCode == FamilyCodes.SPW)
                {
                    // Default for restricted SPW when no table entry is below the range. DPW uses
                    // 72 the same way.
                    step = 144;
                    switch (exchanger.Model) //Check for scheduled sizes
                    {
                        case 17:
                            steps = spw17Steps;
                            break;
                        case 30:
                            steps = spw30Steps;
                            break;
                        case 40:
                            steps = spw40Steps;
                            break;
                        case 55:
                            steps = spw55Steps;
                            break;
                        case 75:
                            steps = spw75Steps;
                            break;
                        case 101:
                            steps = spw101Steps;
                            break;
                    }
                }
                else if (exchanger.FamilyCode == FamilyCodes.DPW)
                {
                    step = 72;
                    switch (exchanger.Model) //Check for scheduled sizes
                    {
                        case 30:
                            steps = dpw30Steps;
                            break;
                        case 40:
                            steps = dpw40Steps;
                            break;
                        case 55:
                            steps = dpw55Steps;
                            break;
                        case 101:
                            steps = dpw101Steps;
                            break;
                    }
                }

                // The restricted tables are ascending, so the smallest step under the range is
                // chosen. Example: a range of 60 with SPW Model 17 gives 12.
                for (int position = 0; position < steps.Length; position++)
                {
                    if (range > steps[position])
                    {
                        step = steps[position];
                        return;
                    }
                }
                return;
            }

            for (int position = 0; position < defaultSteps.Length; position++)
            {
                if (range > defaultSteps[position])
                {
                    step = defaultSteps[position];
                    return;
                }
            }
        }

        public int Current
        {
            get
            {
                return current;
            }
            protected set
            {
                current = value;
            }
        }

        /// <summary>
        /// On a pass it records the candidate, steps back by the step and divides the step by four,
        /// then moves forward by the new step. Example: current 40, step 32 and minimum 20 give 20
        /// with step 8, then 28. If the next count would be the last passing one, it steps back
        /// instead. Example: 32 failing with step 8 and a pass at 40 gives 32 with step 2, then 34.
        /// </summary>
        public void Advance(bool restricted, bool evenOnly, BaseExchanger exchanger, bool passed, SolutionCandidate candidate)
        {
            previous = Current;
            int next = Current + step;
            if (passed)
            {
                best = candidate;
                passedValue = Current;
                Current = Math.Max(minimum, Current - step);
                if (!restricted)
                {
                    step /= 4;
                }
            }
            else if (next == passedValue)
            {
                Current = Math.Max(minimum, next - step);
                if (!restricted)
                {
                    step /= 4;
                }
            }

            Current += step; //Still assign pass value because we don't want to stop the search, just report the better
            if (Current > maximum)
            {
                Current = maximum;//Since it will exceed our limit
            }
        }

        /// <summary>
        /// Example: unrestricted steps go 128, 32, 8 and then 2, and a pass once the step is 2 is
        /// returned at once. A restricted step never shrinks, so it stays refinable whenever it is
        /// above 2.
        /// </summary>
        public bool CanRefine
        {
            get
            {
                return step > 2;
            }
        }

        public bool IsFinished
        {
            get
            {
                // The search starts at minimum, so a pass in the first round ends it at once. It
                // also ends when a step-back lands on minimum.
                if (Current == minimum)
                {
                    return true;
                }
                if (Current <= maximum)
                {
                    // A count that did not change since the last Advance, such as one held at
                    // maximum, ends the search.
                    return Current == previous;
                }
                return true;
            }
        }

        public SolutionCandidate Best
        {
            get
            {
                return best;
            }
        }
    }

    /// <summary>
    /// Methods specific to the Spiral algorithm.
    /// </summary>
    internal static class PressureSolver
    {
        /// <summary>
        /// Caps the spacing iterations. After more than this many, the loop stops and the method
        /// throws.
        /// </summary>
        private const int MaxIterations = 500;

        /// <summary>
        /// Rates the fixed single-pass layout at the current Geometry.Spacing. If that fails the
        /// checks, it works out a new spacing from the candidate's OverallCoefficient and
        /// MeanTemperatureDifference and tries again. A pressure failure or a spacing beyond the
        /// hydraulic length ends with an exception, and a pass returns the candidate.
        /// </summary>
        internal static SolutionCandidate SolvePressure(List<ProcessState> states, BaseExchanger exchanger, HeatExchangerModel model, int passCount, InOut<bool>[] doublePorts, Func<bool> isCanceled, out CalcException error, ExchangerSegment progress = null)
        {
            error = null;
            // The largest spacing allowed. Any spacing beyond it throws below.
            Length hydraulicLength = HydraulicGeometry.CalculateHydraulicDiameter(exchanger.ChannelSpacings, exchanger.CoreDiameter, exchanger.Geometry.WallThickness, exchanger.Geometry.Width, exchanger.NoOfCoils, null);
            Length minimumLength = HydraulicGeometry.CalculateHydraulicDiameterWithDefaults(exchanger.ChannelSpacings, exchanger.CoreDiameter, exchanger.Geometry.WallThickness, exchanger.Geometry.Width, exchanger.NoOfCoils, 5); //Use at least 5 tubes
            // The exchanger's Geometry.Spacing is overwritten here and on every iteration, so the caller
            // sees the last width tried.
            exchanger.Geometry.Spacing = minimumLength;

            int iteration = 0;
            // Single-pass connection sets, matching the Passes that SolveCandidatesFiltered writes
            // for the Spiral method.
            int[][] inletSets = new int[][]
            {
                new int[] { 1, 0 },
                new int[] { 1, 0 }
            };
            int[][] outletSets = new int[][]
            {
                new int[] { 1, 0 },
                new int[] { 1, 0 }
            };
            // Stays empty unless an iteration passes every check. The final test relies on its
            // null Result and Pipeline.
            SolutionCandidate solution = new SolutionCandidate();
            bool solved = false;

            while (true)
            {
                SolutionCandidate accepted = null;
                iteration++;

                SolutionCandidate candidate = Evaluate(states, exchanger, model, passCount, doublePorts, inletSets, outletSets, isCanceled, out error);
                // A rating failure leaves the loop and ends with the generic exception below. The
                // error set by Evaluate is not returned, because the method throws.
                if (candidate == null)
                {
                    break;
                }

                if (candidate.Result.MeetsOversurface(exchanger.Oversurface) && candidate.Result.ChannelVelocitiesWithin(candidate.Pipeline, model, exchanger.MaxChannelVelocities))
                {
                    bool firstInSpec;
                    bool secondInSpec;
                    candidate.Result.PressureDropsWithin(exchanger.MaxPressureDrops, out firstInSpec, out secondInSpec);
                    // Records which sides met MaxPressureDrops on the result itself.
                    candidate.Result.SidesInSpec = new bool[] { firstInSpec, secondInSpec };

                    // Any pressure failure throws. The throw happens outside Evaluate, so it is
                    // not caught there and ends the sizing run.
                    if (!firstInSpec || !secondInSpec)
                    {
                        // Exactly one side fails. failedSide picks that side's MaxPressureDrops and PressureDrops for the
                        // message.
                        if (firstInSpec != secondInSpec)
                        {
                            // Selects one of two string table texts from SideSwapped and which
                            // side passed.
                            bool swappedSide = model.SideSwapped[0] && firstInSpec || model.SideSwapped[1] && secondInSpec;
                            int failedSide = firstInSpec ? 1 : 0;
                            throw new CalcException(string.Format(StringTable.GetText2(91769), swappedSide ? StringTable.GetText2(88336) : StringTable.GetText2(88341), exchanger.MaxPressureDrops[failedSide], candidate.Result.PressureDrops[failedSide]));
                        }

                        // The order of the sides in the message follows SideSwapped[0].
                        int firstSide = model.SideSwapped[0] ? 0 : 1;
                        int secondSide = firstSide != 0 ? 0 : 1;
                        throw new CalcException(string.Format(StringTable.GetText2(91848), candidate.Result.PressureDrops[firstSide], candidate.Result.PressureDrops[secondSide], exchanger.MaxPressureDrops[firstSide], exchanger.MaxPressureDrops[secondSide]));
                    }

                    // accepted is always null at this point in an iteration, so a candidate
                    // passing the checks above is always taken.
                    if (accepted == null)
                    {
                        accepted = candidate;
                    }
                }

                // accepted is reset every iteration, so only the current iteration's candidate can
                // become the solution. It is taken before the next width is worked out, so the
                // exchanger keeps the width the solution was rated at.
                if (accepted != null && accepted.Result.MeetsOversurface(exchanger.Oversurface) && accepted.Result.PressureDropsWithin(exchanger.MaxPressureDrops) && accepted.Result.ChannelVelocitiesWithin(accepted.Pipeline, model, exchanger.MaxChannelVelocities))
                {
                    solved = true;
                    solution = accepted;
                }

                if (solved)
                {
                    break;
                }

                // The model's duty is split over the candidate pipeline's parallel units before
                // the next spacing is worked out.
                HeatUnit unitDuty = model.Duty / candidate.Pipeline.NoOfParallelUnits;

                // The next width is the duty per shell pass in watts divided by (OverallCoefficient in W/m²K over
                // 1 + Oversurface/100, times MeanTemperatureDifference in kelvin, times Geometry.Width in metres, times NoOfCoils). The result
                // never drops below minimumLength, and 0.001 m is added. Example: 10000 W, OverallCoefficient
                // 2000, Oversurface 10, MeanTemperatureDifference 5 K, Geometry.Width 0.5 m, NoOfCoils 2 gives 10000 / (1818.18 × 5 × 0.5 × 2) =
                // 1.1 m, so 1.101 m.
                exchanger.Geometry.Spacing = new Length(LengthType.Meter, Math.Max(minimumLength.Convert(LengthType.Meter), unitDuty.Convert(HeatUnitType.Watts) / (candidate.Result.OverallCoefficient.Convert(HeatCoefficientType.WATTS_M2K) / (1d + exchanger.Oversurface / 100d) * candidate.Result.MeanTemperatureDifference.Convert(TemperatureIntervalType.Kelvin) * exchanger.Geometry.Width.Convert(LengthType.Meter) * exchanger.NoOfCoils) + 0.001));
                // A width beyond the hydraulic length is thrown as a CalcFailureKind.Error CalcException. It
                // is thrown here and not inside Evaluate, so it is not swallowed and it ends the
                // whole sizing run.
                if (exchanger.Geometry.Spacing > hydraulicLength)
                {
                    string message = string.Format(StringTable.GetText2(91947), exchanger.Geometry.Spacing.Convert(LengthType.Meter), hydraulicLength.Convert(LengthType.Meter));
                    throw new CalcException(message, CalcFailureKind.Error);
                }

                // Checked only after the spacing has been updated and tested against the hydraulic
                // length.
                if (iteration > MaxIterations)
                {
                    break;
                }
            }

            // Only a solved iteration fills both members. Every other way out of the loop reaches
            // the throw below.
            if (solution.Result != null && solution.Pipeline != null)
            {
                return solution;
            }

            throw new CalcException(StringTable.GetText2(87372), CalcFailureKind.Error);
        }
    }

    /// <summary>
    /// Contract between SearchConnectionCounts and the two steppers. Current is the count to try
    /// and Advance reports whether that round passed. IsFinished and CanRefine decide when to stop,
    /// and Best is the last passing candidate.
    /// </summary>
    internal interface IStepper
    {
        int Current { get; }

        bool CanRefine { get; }

        bool IsFinished { get; }

        SolutionCandidate Best { get; }

        void Advance(bool restricted, bool evenOnly, BaseExchanger exchanger, bool passed, SolutionCandidate candidate);
    }
}
