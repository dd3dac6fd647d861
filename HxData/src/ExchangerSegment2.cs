/*
 * Splits a two-stream heat exchanger into a chain of slices, each holding a temperature and a
 * vapor fraction for both sides. BuildHeatUnits runs BuildSegmentPaths to cut the exchanger into
 * zones, breaking at the saturation points that BuildSides adds. It then calls BuildSegmentsCore
 * to step through each zone by temperature or by mass vapor fraction, balancing heat one slice at
 * a time through HeatExchangerBalance.ReconcileExchangerSides. Solved temperatures, vapor
 * qualities and mass flows are written back into the model's arrays, so each later zone and slice
 * starts from what the one before produced. ValidateTemperatureOrder and IsTemperatureOrderValid
 * throw when the stream temperatures cross, and ResolveUnitPass catches those errors, bisects one
 * side's outlet between two bounds and retries recursively.
 */
using Common;
using Fluids;
using Measurements;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This represents a portion of the heat exchanger, a slice of the overall process.  The segment holds
/// a temperature and a vapor fraction for each side.
/// </summary>
public class ExchangerSegment2
{
    #region Fields

    /// <summary>
    /// Slice count BuildHeatUnits uses when neither side is saturated at both ends; with 1,
    /// temperature stepping yields only an inlet-end slice and an outlet-end slice.
    /// </summary>
    internal const int MinSegments = 1;

    /// <summary>
    /// Slice count BuildHeatUnits uses when either side is saturated at both its inlet and outlet,
    /// so the zone is stepped by vapor fraction.
    /// </summary>
    internal const int MaxSegments = 30;

    /// <summary>
    /// Smallest mass vapor-fraction step BuildSegmentsCore allows: from 1.0 to 0.999 over 30 slices
    /// the step 0.0000333 is too small, so the count becomes trunc(0.001 / 0.00005) = 20 and the
    /// step 0.00005.
    /// </summary>
    internal const double SegmentTolerance = 0.00005;

    /// <summary>
    /// Closeness used when comparing mass vapor fractions in ResolveUnitPass and when judging a
    /// side's inlet and outlet temperatures nearly equal in ValidateTemperatureOrder.
    /// </summary>
    private const double DesignTolerance = 0.000001;

    /// <summary>
    /// Smallest temperature step in temperature stepping: 100 °C to 99.9 °C over 4 slices gives
    /// 0.025, so the count drops to trunc(0.1 / 0.05) = 2 and the step becomes 0.05.
    /// </summary>
    internal static readonly TemperatureInterval CelsiusStep = new TemperatureInterval(TemperatureIntervalType.Celsius, 0.05);

    /// <summary>
    /// Temperature closeness ResolveUnitPass uses to decide that a bisection bound already equals
    /// the current outlet temperature.
    /// </summary>
    private static readonly TemperatureInterval FTeperatureVariance = new TemperatureInterval(TemperatureIntervalType.Fahrenheit, 0.00001);

    /// <summary>
    /// Backing array for Temperatures; index 0 is the first side and index 1 the second, as Create
    /// fills it.
    /// </summary>
    private Temperature[] inletTs;

    /// <summary>
    /// Backing array for VaporFractions, indexed the same way as the temperatures.
    /// </summary>
    private VaporFraction[] inletVfs;

    /// <summary>
    /// Holds a delegate to Create, which BuildSegmentsCore assigns on its first call and reuses
    /// afterwards.
    /// </summary>
    private static Func<Temperature, Temperature, VaporFraction, VaporFraction, ExchangerSegment2> CS;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Stores the two arrays it is given by reference, without copying them.
    /// </summary>
    public ExchangerSegment2(Temperature[] inletTs, VaporFraction[] inletVfs)
    {
        Temperatures = inletTs;
        VaporFractions = inletVfs;
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Temperatures of this slice's boundary; in counter-current flow index 1 is the second side's
    /// temperature at the same physical position, which is that side's outlet of the slice before.
    /// </summary>
    public Temperature[] Temperatures
    {
        get
        {
            return this.inletTs;
        }

        private set
        {
            this.inletTs = value;
        }
    }

    /// <summary>
    /// Vapor fractions paired with Temperatures, index 0 for the first side and index 1 for the
    /// second.
    /// </summary>
    public VaporFraction[] VaporFractions
    {
        get
        {
            return this.inletVfs;
        }

        private set
        {
            this.inletVfs = value;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns a side's states in flow order: inlet, then a saturation state for each end not
    /// already saturated when the phase changes, then outlet, so 2 to 4 entries. For example, a
    /// liquid inlet below saturation with vapor fraction 0 and a vapor outlet above it with vapor
    /// fraction 1 give four entries: inlet, saturation at 0, saturation at 1, outlet. The boolean
    /// flags decide whether a temperature is derived from a vapor fraction or the other way round;
    /// dewPoints is only passed on to PhaseCalculator.
    /// </summary>
    internal static List<StreamState2> BuildSides(Fluid fluid, bool dewPoints, InOut<Temperature> Ts, InOut<bool> isStateT, InOut<VaporFraction> Vfs, InOut<bool> isStateVf)
    {
        var results = new List<StreamState2>();
        Temperature pinI = Ts.Inlet;
        Temperature poutI = Ts.Outlet;
        VaporFraction pinVf = Vfs.Inlet;
        VaporFraction poutVf = Vfs.Outlet;
        // For a two-phase fluid whose inlet temperature is not flagged in isStateT and whose vapor
        // fraction is known and passes the 0..1 check, the temperature is taken from the vapor
        // fraction. Otherwise the vapor fraction is derived from a known temperature, unless
        // isStateVf flags it.
        if (fluid.IsTwoPhase && !isStateT.Inlet && !pinVf.IsValueOpen && FloatComparer.IsBetween(pinVf.Value, 0.0, 1.0, 1.0E-4, true))
        {
            pinI = fluid.GetTemperature(pinVf);
        }
        else if (!isStateVf.Inlet && !pinI.IsValueOpen)
        {
            pinVf = PhaseCalculator.GetVaporQualityAt(fluid, true, dewPoints, pinI);
        }

        // Same derivation for the outlet end, passing false to PhaseCalculator where the inlet
        // passed true.
        if (fluid.IsTwoPhase && !isStateT.Outlet && !poutVf.IsValueOpen && FloatComparer.IsBetween(poutVf.Value, 0.0, 1.0, 1.0E-4, true))
        {
            poutI = fluid.GetTemperature(poutVf);
        }
        else if (!isStateVf.Outlet && !poutI.IsValueOpen)
        {
            poutVf = PhaseCalculator.GetVaporQualityAt(fluid, false, dewPoints, poutI);
        }

        // Both ends are classified so the phase-change step below can see whether each already
        // sits on saturation.
        var segmentBeginning = new StreamState2();
        segmentBeginning.StreamTemperature = pinI;
        segmentBeginning.StreamVaporFraction = pinVf;
        segmentBeginning.Auxiliary = ClassifySide(fluid, segmentBeginning.StreamTemperature, segmentBeginning.StreamVaporFraction);
        results.Add(segmentBeginning);

        var segmentEnd = new StreamState2();
        segmentEnd.StreamTemperature = poutI;
        segmentEnd.StreamVaporFraction = poutVf;
        segmentEnd.Auxiliary = ClassifySide(fluid, segmentEnd.StreamTemperature, segmentEnd.StreamVaporFraction);

        // The fractions are compared as mass fractions so that two values stated on different
        // bases still compare equal when they describe the same state.
        bool changesPhase = !(pinVf.Convert(VaporFractionType.Mass, fluid) == poutVf.Convert(VaporFractionType.Mass, fluid));
        // An open vapor fraction cannot be compared, so no saturation states are inserted for it.
        if (pinVf.IsValueOpen || poutVf.IsValueOpen)
        {
            changesPhase = false;
        }

        if (changesPhase)
        {
            // Only an end not already saturated gets a saturation state, at that end's own vapor
            // fraction, so a saturated end is never listed twice.
            if ((segmentBeginning.Auxiliary & AuxiliaryData.Saturated) != AuxiliaryData.Saturated)
            {
                var beginningSaturation = new StreamState2();
                beginningSaturation.StreamTemperature = fluid.GetTemperature(pinVf);
                beginningSaturation.StreamVaporFraction = pinVf;
                beginningSaturation.Auxiliary = ClassifySide(fluid, beginningSaturation.StreamTemperature, beginningSaturation.StreamVaporFraction);
                results.Add(beginningSaturation);
            }

            if ((segmentEnd.Auxiliary & AuxiliaryData.Saturated) != AuxiliaryData.Saturated)
            {
                var endSaturation = new StreamState2();
                endSaturation.StreamTemperature = fluid.GetTemperature(poutVf);
                endSaturation.StreamVaporFraction = poutVf;
                endSaturation.Auxiliary = ClassifySide(fluid, endSaturation.StreamTemperature, endSaturation.StreamVaporFraction);
                results.Add(endSaturation);
            }
        }

        // The outlet is added last so the list keeps flow order; a count of 2 tells
        // BuildSegmentPaths that this side needs no zone boundaries.
        results.Add(segmentEnd);
        return results;
    }

    /// <summary>
    /// Builds flags for one state: Vapor when the fraction is exactly 1, Liquid when exactly 0, and
    /// Saturated when the temperature matches the fluid's saturation temperature for that fraction.
    /// At fraction 1 and the dew temperature the result is Vapor plus Saturated, while fraction 1
    /// at a higher temperature gives Vapor only.
    /// </summary>
    internal static AuxiliaryData ClassifySide(Fluid fluid, Temperature temperature, VaporFraction vaporFraction)
    {
        AuxiliaryData result = 0;
        // A missing or open vapor fraction is replaced by the fluid's quality at the given
        // temperature before any test.
        if (vaporFraction == null || vaporFraction.IsValueOpen)
        {
            vaporFraction = fluid.GetVaporQuality(temperature);
        }

        if (vaporFraction.Value == 1.0)
            result |= AuxiliaryData.Vapor;
        if (vaporFraction.Value == 0.0)
            result |= AuxiliaryData.Liquid;

        // Single-phase fluids, and fractions that fail this IsBetween check, get only the Vapor or
        // Liquid flags set above.
        if (!fluid.IsTwoPhase || !FloatComparer.IsBetween(vaporFraction.Value, 1.0, 0.0, 1.0E-4, false))
        {
            return result;
        }

        // For isothermal fluids and for pure liquid or vapor, only the temperature match decides
        // Saturated.
        if (fluid.IsIsoThermal || vaporFraction.Value == 0.0 || vaporFraction.Value == 1.0)
        {
            if (temperature.EqualsWithTolerance(fluid.GetTemperature(vaporFraction)))
                result |= AuxiliaryData.Saturated;
            return result;
        }

        // Inside the two-phase range, matching either the saturation temperature or the mass
        // quality the fluid has at that temperature is enough for Saturated.
        if (temperature.EqualsWithTolerance(fluid.GetTemperature(vaporFraction))
           || FloatComparer.AreEqual(vaporFraction.Convert(VaporFractionType.Mass, fluid), fluid.GetVaporQuality(temperature).Convert(VaporFractionType.Mass, fluid)))
            result |= AuxiliaryData.Saturated;
        return result;
    }

    /// <summary>
    /// Expects exactly two sides; each entry is true only when that side's inlet and outlet both
    /// carry the Saturated flag, which makes BuildSegmentsCore step that side by vapor fraction.
    /// </summary>
    internal static bool[] GetSideConvergence(InOut<StreamState2>[] sides)
    {
        bool[] signs = new bool[2];
        signs[0] = (sides[0].Inlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated &&
                    (sides[0].Outlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated;
        signs[1] = (sides[1].Inlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated &&
                    (sides[1].Outlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated;
        return signs;
    }

    /// <summary>
    /// For each zone from BuildSegmentPaths, picks MinSegments slices, or MaxSegments when either
    /// side is saturated at both ends, builds the slices and records zone, slices and flags
    /// together. reRun is passed through as the validate switch.
    /// </summary>
    public static List<ProcessState> BuildHeatUnits(HeatExchangerModel model, bool reRun = true)
    {
        List<ProcessState> segmentSolutionList = new List<ProcessState>();
        List<HeatStreams> paths = BuildSegmentPaths(model, reRun);
        for (int index = 0; index < paths.Count; index++)
        {
            bool[] signs = GetSideConvergence(paths[index].InOutStreams);
            int doublings = MinSegments;
            if (signs[0] || signs[1])
            {
                doublings = MaxSegments;
            }

            List<ExchangerSegment2> segments = BuildSegmentsCore(model, doublings, signs, paths[index].InOutStreams[0].Inlet, paths[index].InOutStreams[0].Outlet, paths[index].InOutStreams[1].Inlet, paths[index].InOutStreams[1].Outlet);
            segmentSolutionList.Add(new ProcessState
            {
                Input = paths[index],
                Passes = segments,
                ActiveFlags = signs
            });
        }
        return segmentSolutionList;
    }

    /// <summary>
    /// Tries PrepareUnit and BuildHeatUnits; on one of four solver exceptions it bisects this
    /// side's outlet and retries recursively. The hot side moves secondBound to the outlet that
    /// failed and the other side moves firstBound, and the new outlet lies halfway between the
    /// bounds. For example, bounds of 80 °C and 100 °C with equal vapor fractions give a retry
    /// outlet of 90 °C. The bounds are passed by ref so each level of recursion sees the narrowed
    /// range.
    /// </summary>
    internal static List<ProcessState> ResolveUnitPass(HeatExchangerSide side, ref HeatExchangerModel model, ref Temperature firstBoundT, ref VaporFraction firstBoundVf, ref Temperature secondBoundT, ref VaporFraction secondBoundVf)
    {
        int index = (int)side;
        int other = index == 0 ? 1 : 0;
        bool isHotSide = side == model.HotSide;
        // The other side's values are deep-copied before PrepareUnit replaces the model arrays, so
        // they can be restored unchanged before each retry.
        Temperature otherInletT = CopyHelper.DeepCopy(model.TemperatureStates[other].Inlet);
        VaporFraction otherInletVf = CopyHelper.DeepCopy(model.VaporQualities[other].Inlet);
        Temperature otherOutletT = CopyHelper.DeepCopy(model.TemperatureStates[other].Outlet);
        VaporFraction otherOutletVf = CopyHelper.DeepCopy(model.VaporQualities[other].Outlet);
        List<ProcessState> result;
        try
        {
            PrepareUnit(ref model, null);
            result = BuildHeatUnits(model, true);
        }
        catch (Exception exc)
        {
            // Any other exception type propagates untouched, with no retry.
            if (!(exc is ConvergenceException || exc is InvalidStateException || exc is HeatImbalanceException || exc is HeatImbalanceDetectedException))
            {
                throw;
            }

            Fluid fluid = model.Fluids[index];
            if (isHotSide)
            {
                // If the bound already equals the outlet that just failed, bisection cannot narrow
                // further and the original exception is rethrown, which ends the recursion.
                if (secondBoundT.EqualsWithTolerance(model.TemperatureStates[index].Outlet, FTeperatureVariance)
                    && FloatComparer.AreClose(secondBoundVf.Convert(VaporFractionType.Mass, fluid), model.VaporQualities[index].Outlet.Convert(VaporFractionType.Mass, fluid), DesignTolerance))
                {
                    throw;
                }

                secondBoundT = model.TemperatureStates[index].Outlet;
                // An open outlet vapor fraction leaves the bound's fraction as it was.
                if (!model.VaporQualities[index].Outlet.IsValueOpen)
                    secondBoundVf = model.VaporQualities[index].Outlet;
            }
            else
            {
                if (firstBoundT.EqualsWithTolerance(model.TemperatureStates[index].Outlet, FTeperatureVariance)
                    && FloatComparer.AreClose(firstBoundVf.Convert(VaporFractionType.Mass, fluid), model.VaporQualities[index].Outlet.Convert(VaporFractionType.Mass, fluid), DesignTolerance))
                {
                    throw;
                }

                firstBoundT = model.TemperatureStates[index].Outlet;
                if (!model.VaporQualities[index].Outlet.IsValueOpen)
                    firstBoundVf = model.VaporQualities[index].Outlet;
            }

            var vfHw = secondBoundVf.Convert(VaporFractionType.Mass, fluid);
            var vfLw = firstBoundVf.Convert(VaporFractionType.Mass, fluid);

            // Equal mass fractions, or either one equal to -1, make the retry bisect on
            // temperature; otherwise it bisects the mass fraction and takes the temperature from
            // saturation.
            if (vfHw == vfLw || vfHw == -1 || vfLw == -1)
            {
                model.TemperatureStates[index] = new InOut<Temperature>(model.TemperatureStates[index].Inlet, 0.5 * (secondBoundT + firstBoundT));
            }
            else
            {
                model.VaporQualities[index] = new InOut<VaporFraction>(model.VaporQualities[index].Inlet, new VaporFraction(VaporFractionType.Mass, 0.5 * (vfLw + vfHw)));
                model.TemperatureStates[index] = new InOut<Temperature>(model.TemperatureStates[index].Inlet, fluid.GetTemperature(model.VaporQualities[index].Outlet));
            }

            // The other side goes back to its values from before this attempt, so only this side's
            // outlet changes between retries.
            model.TemperatureStates[other] = new InOut<Temperature>(otherInletT, otherOutletT);
            model.VaporQualities[other] = new InOut<VaporFraction>(otherInletVf, otherOutletVf);

            result = ResolveUnitPass(side, ref model, ref firstBoundT, ref firstBoundVf, ref secondBoundT, ref secondBoundVf);
        }
        return result;
    }

    /// <summary>
    /// Balances the whole exchanger once. Values are copied into locals because
    /// ReconcileExchangerSides takes each one by ref, and are then written back as fresh arrays
    /// together with the resulting duty. heat is an optional starting duty.
    /// </summary>
    internal static void PrepareUnit(ref HeatExchangerModel model, HeatUnit heat = null)
    {
        Fluid[] fluids = new Fluid[2];
        VaporFraction[] inletVfs = new VaporFraction[2];
        VaporFraction[] outletVfs = new VaporFraction[2];
        Temperature[] inletTs = new Temperature[2];
        Temperature[] outletTs = new Temperature[2];
        IFlow[] flows = new IFlow[2];
        for (int i = 0; i < 2; i++)
        {
            fluids[i] = model.Fluids[i];
            inletVfs[i] = model.VaporQualities[i].Inlet;
            outletVfs[i] = model.VaporQualities[i].Outlet;
            inletTs[i] = model.TemperatureStates[i].Inlet;
            outletTs[i] = model.TemperatureStates[i].Outlet;
            flows[i] = model.StreamMassFlows[i];
        }

        HeatExchangerBalance.ReconcileExchangerSides(model.HotSide, fluids[0], fluids[1], ref inletVfs[0], ref outletVfs[0], ref flows[0], ref inletTs[0], ref outletTs[0], ref inletVfs[1], ref outletVfs[1], ref flows[1], ref inletTs[1], ref outletTs[1], ref heat);

        // The as cast yields null for any flow that is not a MassFlow.
        model.StreamMassFlows = new MassFlow[] { flows[0] as MassFlow, flows[1] as MassFlow };
        model.TemperatureStates = new InOut<Temperature>[] { new InOut<Temperature>(inletTs[0], outletTs[0]), new InOut<Temperature>(inletTs[1], outletTs[1]) };
        model.VaporQualities = new InOut<VaporFraction>[] { new InOut<VaporFraction>(inletVfs[0], outletVfs[0]), new InOut<VaporFraction>(inletVfs[1], outletVfs[1]) };
        model.Duty = heat;
        // With every flag set to true, later BuildSides calls neither derive temperature from
        // vapor fraction nor the reverse, so the balanced values are kept as they are.
        model.FlagStates = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
        model.FlagOverrides = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
    }

    /// <summary>
    /// Cuts the exchanger into zones whose boundaries are the saturation states of either side.
    /// Each zone is balanced on its own, and the model's mass flows are updated as it goes. With
    /// validate set, every zone is checked with ValidateTemperatureOrder, which throws on crossing
    /// temperatures.
    /// </summary>
    internal static List<HeatStreams> BuildSegmentPaths(HeatExchangerModel model, bool validate = true)
    {
        var paths = new List<HeatStreams>();
        bool counterCurrent = model.FlowDirection == FlowDirectionFluid.CounterCurrent;
        // The hot side is decided once from the whole-exchanger values and used for every zone's
        // reconciliation.
        HeatExchangerSide side = HeatExchangerBalance.DetermineHotSide(
            model.FlowDirection,
            model.Fluids[0], model.VaporQualities[0].Inlet, model.VaporQualities[0].Outlet, model.TemperatureStates[0].Inlet, model.TemperatureStates[0].Outlet,
            model.Fluids[1], model.VaporQualities[1].Inlet, model.VaporQualities[1].Outlet, model.TemperatureStates[1].Inlet, model.TemperatureStates[1].Outlet);

        List<StreamState2> first = BuildSides(model.Fluids[0], model.SideSwapped[0], model.TemperatureStates[0], model.FlagStates[0], model.VaporQualities[0], model.FlagOverrides[0]);
        List<StreamState2> second = BuildSides(model.Fluids[1], model.SideSwapped[1], model.TemperatureStates[1], model.FlagStates[1], model.VaporQualities[1], model.FlagOverrides[1]);

        // When neither side gains saturation states, the whole exchanger is one zone, balanced
        // once and rebuilt from the reconciled values.
        if (first.Count == 2 && second.Count == 2)
        {
            // The model's duty is passed in only when the model has a phase change; otherwise null
            // is passed.
            HeatUnit heat = model.HasPhaseChange ? model.Duty : null;
            IFlow firstFlow = model.StreamMassFlows[0];
            IFlow secondFlow = model.StreamMassFlows[1];
            Temperature firstInletT = first[0].StreamTemperature;
            Temperature secondInletT = second[0].StreamTemperature;
            Temperature firstOutletT = first[1].StreamTemperature;
            Temperature secondOutletT = second[1].StreamTemperature;
            VaporFraction firstInletVf = first[0].StreamVaporFraction;
            VaporFraction secondInletVf = second[0].StreamVaporFraction;
            VaporFraction firstOutletVf = first[1].StreamVaporFraction;
            VaporFraction secondOutletVf = second[1].StreamVaporFraction;

            HeatExchangerBalance.ReconcileExchangerSides(side, model.Fluids[0], model.Fluids[1], ref firstInletVf, ref firstOutletVf, ref firstFlow, ref firstInletT, ref firstOutletT, ref secondInletVf, ref secondOutletVf, ref secondFlow, ref secondInletT, ref secondOutletT, ref heat);

            model.TemperatureStates[0] = new InOut<Temperature>(firstInletT, firstOutletT);
            model.TemperatureStates[1] = new InOut<Temperature>(secondInletT, secondOutletT);
            model.VaporQualities[0] = new InOut<VaporFraction>(firstInletVf, firstOutletVf);
            model.VaporQualities[1] = new InOut<VaporFraction>(secondInletVf, secondOutletVf);
            model.StreamMassFlows[0] = firstFlow as MassFlow;
            model.StreamMassFlows[1] = secondFlow as MassFlow;

            // Rebuilt with all flags true so the reconciled values are kept and only classified.
            first = BuildSides(model.Fluids[0], model.SideSwapped[0], model.TemperatureStates[0], new InOut<bool>(true, true), model.VaporQualities[0], new InOut<bool>(true, true));
            second = BuildSides(model.Fluids[1], model.SideSwapped[1], model.TemperatureStates[1], new InOut<bool>(true, true), model.VaporQualities[1], new InOut<bool>(true, true));

            paths.Add(new HeatStreams
            {
                InOutStreams = new InOut<StreamState2>[] { new InOut<StreamState2>(first[0], first[1]), new InOut<StreamState2>(second[0], second[1]) },
                HeatUnit = heat.Clone()
            });

            if (validate)
            {
                ValidateTemperatureOrder(model.FlowDirection, paths[0].InOutStreams);
            }
            return paths;
        }

        // In counter-current flow the second side's list is reversed, so walking it starts at its
        // outlet, which sits at the same end as the first side's inlet.
        if (counterCurrent)
        {
            second.Reverse();
        }

        // pendingFirst and pendingSecond carry the state where the last zone ended into the next
        // zone; both start null, which makes the first pass take list entries 0 and 1.
        StreamState2 pendingFirst = null;
        StreamState2 pendingSecond = null;
        StreamState2 firstIn = null;
        StreamState2 firstOut = null;
        StreamState2 secondIn = null;
        StreamState2 secondOut = null;
        int firstIndex = 0;
        int secondIndex = 0;
        while (firstIndex < first.Count || secondIndex < second.Count)
        {
            // When the carried state is the first side's listed outlet, the zone starts there and
            // the next listed state becomes its outlet. Otherwise the carried state is a split
            // point solved mid-way, and the zone restarts from it toward the same outlet.
            if (ReferenceEquals(pendingFirst, firstOut))
            {
                firstIn = pendingFirst ?? first[firstIndex++];
                // Running out of listed states before a zone can close throws one of two imbalance
                // exceptions, chosen by the side's SideSwapped flag.
                if (firstIndex < first.Count)
                    firstOut = first[firstIndex++];
                else if (model.SideSwapped[0])
                    throw new HeatImbalanceDetectedException();
                else
                    throw new HeatImbalanceException();
            }
            else
            {
                firstIn = pendingFirst;
            }

            if (!counterCurrent)
            {
                if (ReferenceEquals(pendingSecond, secondOut))
                {
                    secondIn = pendingSecond ?? second[secondIndex++];
                    if (secondIndex < second.Count)
                        secondOut = second[secondIndex++];
                    else if (model.SideSwapped[1])
                        throw new HeatImbalanceDetectedException();
                    else
                        throw new HeatImbalanceException();
                }
                else
                {
                    secondIn = pendingSecond;
                }
            }
            else if (ReferenceEquals(pendingSecond, secondIn))
            {
                secondOut = pendingSecond ?? second[secondIndex++];
                if (secondIndex < second.Count)
                    secondIn = second[secondIndex++];
                else if (model.SideSwapped[1])
                    throw new HeatImbalanceDetectedException();
                else
                    throw new HeatImbalanceException();
            }
            else
            {
                secondOut = pendingSecond;
            }

            Temperature firstInT = firstIn.StreamTemperature;
            Temperature firstOutT = firstOut.StreamTemperature;
            VaporFraction firstInVf = firstIn.StreamVaporFraction;
            VaporFraction firstOutVf = firstOut.StreamVaporFraction;
            // Only the second side's state at this zone's starting end is fixed; the other end
            // stays null or open so the reconciliation solves it from the first side's heat.
            Temperature secondInT = null;
            Temperature secondOutT = null;
            VaporFraction secondInVf = new VaporFraction();
            VaporFraction secondOutVf = new VaporFraction();
            HeatUnit heat = null;
            if (!counterCurrent)
            {
                secondInT = secondIn.StreamTemperature;
                secondInVf = secondIn.StreamVaporFraction;
            }
            else
            {
                secondOutT = secondOut.StreamTemperature;
                secondOutVf = secondOut.StreamVaporFraction;
            }

            IFlow firstFlow = model.StreamMassFlows[0];
            IFlow secondFlow = model.StreamMassFlows[1];
            HeatExchangerBalance.ReconcileExchangerSides(side, model.Fluids[0], model.Fluids[1], ref firstInVf, ref firstOutVf, ref firstFlow, ref firstInT, ref firstOutT, ref secondInVf, ref secondOutVf, ref secondFlow, ref secondInT, ref secondOutT, ref heat);
            model.StreamMassFlows[0] = firstFlow as MassFlow;
            model.StreamMassFlows[1] = secondFlow as MassFlow;

            // When the solved second-side outlet's flags contain, or are contained in, those of
            // secondIn, the zone closes at the first side's listed outlet and the solved state
            // carries forward. Otherwise the second side would pass its own next listed state, so
            // the zone is re-solved with that state fixed and the first side split where it lands.
            if (!counterCurrent)
            {
                AuxiliaryData reached = ClassifySide(model.Fluids[1], secondOutT, secondOutVf);
                if ((reached & secondIn.Auxiliary) == secondIn.Auxiliary || (secondIn.Auxiliary & reached) == reached)
                {
                    pendingSecond = new StreamState2
                    {
                        Auxiliary = reached,
                        StreamTemperature = secondOutT,
                        StreamVaporFraction = secondOutVf
                    };
                    pendingFirst = firstOut;
                }
                else
                {
                    // Clearing the duty and the first outlet makes the second reconciliation solve
                    // them from the fixed second-side outlet.
                    heat = null;
                    firstOutT = null;
                    firstOutVf = new VaporFraction();
                    secondOutT = secondOut.StreamTemperature;
                    secondOutVf = secondOut.StreamVaporFraction;
                    HeatExchangerBalance.ReconcileExchangerSides(side, model.Fluids[0], model.Fluids[1], ref firstInVf, ref firstOutVf, ref firstFlow, ref firstInT, ref firstOutT, ref secondInVf, ref secondOutVf, ref secondFlow, ref secondInT, ref secondOutT, ref heat);
                    var split = new StreamState2();
                    split.Auxiliary = ClassifySide(model.Fluids[0], firstOutT, firstOutVf);
                    split.StreamTemperature = firstOutT;
                    split.StreamVaporFraction = firstOutVf;
                    pendingFirst = split;
                    pendingSecond = secondOut;
                }

                paths.Add(new HeatStreams
                {
                    InOutStreams = new InOut<StreamState2>[] { new InOut<StreamState2>(firstIn, pendingFirst), new InOut<StreamState2>(secondIn, pendingSecond) },
                    HeatUnit = heat.Clone()
                });
            }
            else
            {
                // Counter-current mirror of the check above, applied to the solved second-side
                // inlet and compared with secondOut's flags.
                AuxiliaryData reached = ClassifySide(model.Fluids[1], secondInT, secondInVf);
                if ((secondOut.Auxiliary & reached) == reached || (reached & secondOut.Auxiliary) == secondOut.Auxiliary)
                {
                    pendingSecond = new StreamState2
                    {
                        Auxiliary = reached,
                        StreamTemperature = secondInT,
                        StreamVaporFraction = secondInVf
                    };
                    pendingFirst = firstOut;
                }
                else
                {
                    heat = null;
                    firstOutT = null;
                    firstOutVf = new VaporFraction();
                    secondInT = secondIn.StreamTemperature;
                    secondInVf = secondIn.StreamVaporFraction;
                    HeatExchangerBalance.ReconcileExchangerSides(side, model.Fluids[0], model.Fluids[1], ref firstInVf, ref firstOutVf, ref firstFlow, ref firstInT, ref firstOutT, ref secondInVf, ref secondOutVf, ref secondFlow, ref secondInT, ref secondOutT, ref heat);
                    var split = new StreamState2();
                    split.Auxiliary = ClassifySide(model.Fluids[0], firstOutT, firstOutVf);
                    split.StreamTemperature = firstOutT;
                    split.StreamVaporFraction = firstOutVf;
                    pendingFirst = split;
                    pendingSecond = secondIn;
                }

                paths.Add(new HeatStreams
                {
                    InOutStreams = new InOut<StreamState2>[] { new InOut<StreamState2>(firstIn, pendingFirst), new InOut<StreamState2>(pendingSecond, secondOut) },
                    HeatUnit = heat
                });
            }

            // Each zone is validated as soon as it is added, so a crossing is reported at the
            // first zone where it appears.
            HeatStreams latest = paths[paths.Count - 1];
            if (validate)
            {
                ValidateTemperatureOrder(model.FlowDirection, latest.InOutStreams);
            }
        }

        // The last zone's far ends are replaced with the listed final states so the exchanger ends
        // match what BuildSides produced rather than solved values; after the reversal,
        // second.Last() is the second side's inlet in counter-current flow.
        HeatStreams closing = paths[paths.Count - 1];
        if (!counterCurrent)
        {
            closing.InOutStreams[0] = new InOut<StreamState2>(closing.InOutStreams[0].Inlet, first.Last());
            closing.InOutStreams[1] = new InOut<StreamState2>(closing.InOutStreams[1].Inlet, second.Last());
        }
        else
        {
            closing.InOutStreams[0] = new InOut<StreamState2>(closing.InOutStreams[0].Inlet, first.Last());
            closing.InOutStreams[1] = new InOut<StreamState2>(second.Last(), closing.InOutStreams[1].Outlet);
        }

        if (validate)
        {
            ValidateTemperatureOrder(model.FlowDirection, closing.InOutStreams);
        }
        return paths;
    }

    /// <summary>
    /// Throws when temperatures are out of order. For whichever side has the higher inlet in
    /// Celsius: InvalidStateException if its outlet rises above its inlet, or if the other side's
    /// outlet falls below its own inlet. ConvergenceException if the other outlet exceeds this
    /// inlet or this outlet drops below the other inlet. For example, hot 100 → 60 °C against cold
    /// 20 → 110 °C throws ConvergenceException because 110 exceeds 100.
    /// </summary>
    internal static void ValidateTemperatureOrder(FlowDirectionFluid direction, InOut<StreamState2>[] sides)
    {
        InOut<double>[] temperatures = new InOut<double>[2];
        temperatures[0] = new InOut<double>(sides[0].Inlet.StreamTemperature.Convert(TemperatureType.Celsius), sides[0].Outlet.StreamTemperature.Convert(TemperatureType.Celsius));
        temperatures[1] = new InOut<double>(sides[1].Inlet.StreamTemperature.Convert(TemperatureType.Celsius), sides[1].Outlet.StreamTemperature.Convert(TemperatureType.Celsius));
        bool[] converged = GetSideConvergence(sides);
        double[] tdif = new double[2];
        // A side saturated at both ends may deviate by Temperature.Tolerance; any other side gets
        // zero slack.
        tdif[0] = converged[0] ? Temperature.Tolerance.Convert(TemperatureIntervalType.Celsius) : 0.0;
        tdif[1] = converged[1] ? Temperature.Tolerance.Convert(TemperatureIntervalType.Celsius) : 0.0;
        for (int i = 0; i < temperatures.Length; i++)
        {
            int other = i == 0 ? 1 : 0;
            if (temperatures[i].Inlet > temperatures[other].Inlet)
            {
                // A side whose inlet and outlet are nearly equal is exempt from the direction
                // checks.
                if (!FloatComparer.AreNearlyEqual(temperatures[i].Inlet, temperatures[i].Outlet, DesignTolerance)
                    && FloatComparer.IsGreater(temperatures[i].Outlet, temperatures[i].Inlet, tdif[i]))
                {
                    throw new InvalidStateException();
                }

                if (temperatures[other].Outlet > temperatures[i].Inlet)
                {
                    throw new ConvergenceException();
                }

                if (temperatures[i].Outlet < temperatures[other].Inlet)
                {
                    throw new ConvergenceException();
                }

                if (!FloatComparer.AreNearlyEqual(temperatures[i].Inlet, temperatures[i].Outlet, DesignTolerance)
                    && FloatComparer.IsLess(temperatures[other].Outlet, temperatures[other].Inlet, tdif[other]))
                {
                    throw new InvalidStateException();
                }
            }

            // Co-current flow also requires the colder stream's outlet not to end above the hotter
            // stream's outlet.
            if (direction == FlowDirectionFluid.CoCurrent
                && temperatures[i].Inlet > temperatures[other].Inlet
                && temperatures[other].Outlet > temperatures[i].Outlet)
            {
                throw new ConvergenceException();
            }
        }
    }

    /// <summary>
    /// Derives the per-side saturated-at-both-ends flags from the four given states, as
    /// GetSideConvergence does, then delegates to BuildSegmentsCore.
    /// </summary>
    internal static List<ExchangerSegment2> BuildSegments(HeatExchangerModel model, int doublings, StreamState2 firstInlet, StreamState2 firstOutlet, StreamState2 secondInlet, StreamState2 secondOutlet)
    {
        bool[] signs = new bool[2];
        signs[0] = (firstInlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated && (firstOutlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated;
        signs[1] = (secondInlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated && (secondOutlet.Auxiliary & AuxiliaryData.Saturated) == AuxiliaryData.Saturated;
        return BuildSegmentsCore(model, doublings, signs, firstInlet, firstOutlet, secondInlet, secondOutlet);
    }

    /// <summary>
    /// Builds doublings + 1 points and one slice per point. The first slice is the inlet end and
    /// the last the outlet end, both taken from the fixed states. Each slice between them comes
    /// from reconciling one interval, where the stepped side has both ends fixed and the other side
    /// starts from the previous slice. The solved far end of the other side becomes part of the
    /// next slice. With 30 slices, for example, there are 31 points and 31 slices.
    /// </summary>
    internal static List<ExchangerSegment2> BuildSegmentsCore(HeatExchangerModel model, int doublings, bool[] signs, StreamState2 firstInlet, StreamState2 firstOutlet, StreamState2 secondInlet, StreamState2 secondOutlet)
    {
        var result = new List<ExchangerSegment2>();
        var points = new List<SegmentPoint>();
        bool firstSide = false;
        bool temperatureMode = true;
        Temperature inletT = firstInlet.StreamTemperature;
        Temperature outletT = firstOutlet.StreamTemperature;
        VaporFraction inletVf = firstInlet.StreamVaporFraction;
        VaporFraction outletVf = firstOutlet.StreamVaporFraction;
        Temperature inletT2 = secondInlet.StreamTemperature;
        Temperature outletT2 = secondOutlet.StreamTemperature;
        VaporFraction inletVf2 = secondInlet.StreamVaporFraction;
        VaporFraction outletVf2 = secondOutlet.StreamVaporFraction;
        // The hot side is recomputed from this zone's own boundary states, not from the whole
        // exchanger.
        HeatExchangerSide side = HeatExchangerBalance.DetermineHotSide(model.FlowDirection, model.Fluids[0], inletVf, outletVf, inletT, outletT, model.Fluids[1], inletVf2, outletVf2, inletT2, outletT2);
        if (CS == null)
        {
            CS = new Func<Temperature, Temperature, VaporFraction, VaporFraction, ExchangerSegment2>(Create);
        }
        Func<Temperature, Temperature, VaporFraction, VaporFraction, ExchangerSegment2> create = CS;

        // When either side is saturated at both ends, that side is stepped by mass vapor fraction,
        // preferring the first side; otherwise the first side is stepped by temperature.
        if (signs[0] || signs[1])
        {
            temperatureMode = false;
            double ivfv, ovfv;
            if (signs[0])
            {
                firstSide = true;
                ivfv = inletVf.Convert(VaporFractionType.Mass, model.Fluids[0]);
                ovfv = outletVf.Convert(VaporFractionType.Mass, model.Fluids[0]);
            }
            else
            {
                firstSide = false;
                ivfv = inletVf2.Convert(VaporFractionType.Mass, model.Fluids[1]);
                ovfv = outletVf2.Convert(VaporFractionType.Mass, model.Fluids[1]);
            }
            // The step is inlet minus outlet divided by the count, and points run from the inlet
            // value toward the outlet value, so it may be negative.
            var step = (ivfv - ovfv) / doublings;
            if (Math.Abs(step) < SegmentTolerance)
            {
                doublings = Math.Abs((int)Math.Truncate((ivfv - ovfv) / SegmentTolerance));
                step = (ivfv - ovfv) / doublings;
            }
            points.Add(new SegmentPoint
            {
                VaporFractionAtPoint = new VaporFraction(VaporFractionType.Mass, ivfv)
            });
            for (int i = 1; i < doublings; i++)
            {
                points.Add(new SegmentPoint { VaporFractionAtPoint = new VaporFraction(VaporFractionType.Mass, ivfv - step * i) });
            }
            points.Add(new SegmentPoint
            {
                VaporFractionAtPoint = new VaporFraction(VaporFractionType.Mass, ovfv)
            });
        }
        else
        {
            firstSide = true;
            TemperatureInterval step = (inletT - outletT) / doublings;
            if (Math.Abs(step.Convert(TemperatureIntervalType.Celsius)) < CelsiusStep.Convert(TemperatureIntervalType.Celsius))
            {
                doublings = (int)Math.Truncate(Math.Abs((inletT - outletT) / CelsiusStep));
                step = (inletT - outletT) / doublings;
            }
            points.Add(new SegmentPoint
            {
                TemperatureAtPoint = inletT
            });
            for (int i = 1; i < doublings; i++)
            {
                points.Add(new SegmentPoint
                {
                    TemperatureAtPoint = inletT - step * i
                });
            }
            points.Add(new SegmentPoint
            {
                TemperatureAtPoint = outletT
            });
        }

        // When the second side is stepped in counter-current flow, the points are reversed so they
        // start at its outlet, matching the first side's inlet end.
        if (model.FlowDirection == FlowDirectionFluid.CounterCurrent && !firstSide)
        {
            points.Reverse();
        }

        // The inlet-end slice pairs the first inlet with the second inlet in co-current flow and
        // with the second outlet in counter-current flow.
        if (model.FlowDirection == FlowDirectionFluid.CoCurrent)
        {
            result.Add(create(inletT, inletT2, inletVf, inletVf2));
        }
        else
        {
            result.Add(create(inletT, outletT2, inletVf, outletVf2));
        }

        for (int segIndex = 1; segIndex < points.Count - 1; segIndex++)
        {
            ExchangerSegment2 previousSegment = result[segIndex - 1];
            SegmentPoint startPoint = points[segIndex - 1];
            SegmentPoint endPoint = points[segIndex];
            Temperature firstInT = null;
            Temperature firstOutT = null;
            Temperature secondInT = null;
            Temperature secondOutT = null;
            VaporFraction firstInVf = new VaporFraction();
            VaporFraction firstOutVf = new VaporFraction();
            VaporFraction secondInVf = new VaporFraction();
            VaporFraction secondOutVf = new VaporFraction();
            HeatUnit heat = null;

            if (temperatureMode)
            {
                firstInT = startPoint.TemperatureAtPoint;
                // Only the first interval may keep the stated inlet vapor fraction; every other
                // point takes the fluid's quality at its temperature.
                if (segIndex == 1 && !inletVf.IsValueOpen)
                {
                    firstInVf = inletVf;
                }
                else
                {
                    firstInVf = model.Fluids[0].GetVaporQuality(firstInT);
                }
                firstOutT = endPoint.TemperatureAtPoint;
                firstOutVf = model.Fluids[0].GetVaporQuality(firstOutT);
                // The second side's starting end comes from the previous slice's index 1 values;
                // its far end stays open to be solved.
                if (model.FlowDirection == FlowDirectionFluid.CoCurrent)
                {
                    secondInT = previousSegment.Temperatures[1];
                    secondInVf = previousSegment.VaporFractions[1];
                }
                else
                {
                    secondOutT = previousSegment.Temperatures[1];
                    secondOutVf = previousSegment.VaporFractions[1];
                }
            }
            else if (firstSide)
            {
                firstInVf = startPoint.VaporFractionAtPoint;
                firstOutVf = endPoint.VaporFractionAtPoint;
                firstInT = model.Fluids[0].GetTemperature(firstInVf);
                firstOutT = model.Fluids[0].GetTemperature(firstOutVf);
                if (model.FlowDirection == FlowDirectionFluid.CoCurrent)
                {
                    secondInT = previousSegment.Temperatures[1];
                    secondInVf = previousSegment.VaporFractions[1];
                }
                else
                {
                    secondOutT = previousSegment.Temperatures[1];
                    secondOutVf = previousSegment.VaporFractions[1];
                }
            }
            else
            {
                firstInT = previousSegment.Temperatures[0];
                firstInVf = previousSegment.VaporFractions[0];
                if (model.FlowDirection == FlowDirectionFluid.CoCurrent)
                {
                    secondInVf = startPoint.VaporFractionAtPoint;
                    secondOutVf = endPoint.VaporFractionAtPoint;
                }
                else
                {
                    secondOutVf = startPoint.VaporFractionAtPoint;
                    secondInVf = endPoint.VaporFractionAtPoint;
                }
                secondInT = model.Fluids[1].GetTemperature(secondInVf);
                secondOutT = model.Fluids[1].GetTemperature(secondOutVf);
            }

            IFlow firstFlow = model.StreamMassFlows[0];
            IFlow secondFlow = model.StreamMassFlows[1];
            HeatExchangerBalance.ReconcileExchangerSides(side, model.Fluids[0], model.Fluids[1], ref firstInVf, ref firstOutVf, ref firstFlow, ref firstInT, ref firstOutT, ref secondInVf, ref secondOutVf, ref secondFlow, ref secondInT, ref secondOutT, ref heat);
            // IsTemperatureOrderValid returns true when the streams cross, so true aborts with a
            // ConvergenceException.
            if (IsTemperatureOrderValid(firstInT, secondInT, firstOutT, secondOutT, side, model.FlowDirection))
            {
                throw new ConvergenceException(StringTable.GetText2(92932));
            }

            model.StreamMassFlows[0] = firstFlow as MassFlow;
            model.StreamMassFlows[1] = secondFlow as MassFlow;
            // The next slice records the end of this interval: both outlets in co-current flow, or
            // the first outlet and the second side's solved inlet in counter-current flow.
            if (model.FlowDirection == FlowDirectionFluid.CoCurrent)
            {
                result.Add(create(firstOutT, secondOutT, firstOutVf, secondOutVf));
            }
            else
            {
                result.Add(create(firstOutT, secondInT, firstOutVf, secondInVf));
            }
        }

        // The outlet-end slice is built from the zone's fixed outlet states, not from a reconciled
        // interval.
        if (model.FlowDirection == FlowDirectionFluid.CoCurrent)
        {
            result.Add(create(outletT, outletT2, outletVf, outletVf2));
        }
        else
        {
            result.Add(create(outletT, inletT2, outletVf, inletVf2));
        }
        return result;
    }

    /// <summary>
    /// Returns true when the side passed in, which callers take from DetermineHotSide, is not
    /// strictly hotter at a compared position; ties count as true. Co-current flow compares inlets
    /// with inlets and outlets with outlets, while counter-current flow compares each inlet with
    /// the other side's outlet. Pairs with a null member are skipped, and any other direction
    /// returns false. For example, co-current flow with Side1 hot and both outlets at 50 °C returns
    /// true.
    /// </summary>
    public static bool IsTemperatureOrderValid(Temperature inlet, Temperature inlet2, Temperature outlet, Temperature outlet2, HeatExchangerSide side, FlowDirectionFluid direction)
    {
        bool flow = false;
        switch (direction)
        {
            case FlowDirectionFluid.CoCurrent:
                if (side == HeatExchangerSide.Side1)
                {
                    if (outlet != null && outlet2 != null)
                        flow |= outlet <= outlet2;
                    if (inlet != null && inlet2 != null)
                        flow |= inlet <= inlet2;
                }
                else
                {
                    if (outlet != null && outlet2 != null)
                        flow |= outlet2 <= outlet;
                    if (inlet != null && inlet2 != null)
                        flow |= inlet2 <= inlet;
                }
                break;
            case FlowDirectionFluid.CounterCurrent:
                if (side == HeatExchangerSide.Side1)
                {
                    if (inlet != null && outlet2 != null)
                        flow |= inlet <= outlet2;
                    if (outlet != null && inlet2 != null)
                        flow |= outlet <= inlet2;
                }
                else
                {
                    if (inlet2 != null && outlet != null)
                        flow |= inlet2 <= outlet;
                    if (outlet2 != null && inlet != null)
                        flow |= outlet2 <= inlet;
                }
                break;
        }
        return flow;
    }

    /// <summary>
    /// Packs the two sides into the arrays a slice holds, with the first side at index 0 and the
    /// second at index 1.
    /// </summary>
    private static ExchangerSegment2 Create(Temperature firstTemperature, Temperature secondTemperature, VaporFraction firstVaporFraction, VaporFraction secondVaporFraction)
    {
        Temperature[] temperatures = new Temperature[2];
        temperatures[0] = firstTemperature;
        temperatures[1] = secondTemperature;
        return new ExchangerSegment2(temperatures, new VaporFraction[] { firstVaporFraction, secondVaporFraction });
    }

    #endregion

    /// <summary>
    /// A stepping point for BuildSegmentsCore; it sets only the vapor fraction in vapor-fraction
    /// stepping and only the temperature in temperature stepping.
    /// </summary>
    private sealed class SegmentPoint
    {
        private VaporFraction vf;

        private Temperature t;

        public VaporFraction VaporFractionAtPoint
        {
            get
            {
                return vf;
            }
            set
            {
                vf = value;
            }
        }

        public Temperature TemperatureAtPoint
        {
            get
            {
                return t;
            }
            set
            {
                t = value;
            }
        }
    }
}
