/*
 * Searches for the exchanger design with the smallest area by varying the outlet state of the
 * stream that is not fully specified. TryResolveInletTemperatures works out which stream has
 * enough fixed values and derives a temperature window from it. SolveWithTemperatureBounds adds
 * vapor quality bounds and starts SolveBetweenBounds. Each pass of SolveBetweenBounds sizes cloned
 * models across the window, first in quality and then in temperature, and keeps the smallest area,
 * with pressure drop as the tie-break. It then recurses on a narrower window around that best
 * until the depth is used up.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Common;
using Fluids;
using Measurements;

/// <summary>
/// Searches the temperature and vapor quality window of an exchanger for the design with the smallest area.
/// </summary>
internal static class TemperatureSolver
{
    // Constants
    private const int SmoothingIntervals = 6;
    /// <summary>
    /// SolveWithTemperatureBounds passes this depth. SolveBetweenBounds decrements before it
    /// checks, so 4 gives the first pass plus three narrower ones.
    /// </summary>
    internal const int DefaultDepth = 4;

    /// <summary>
    /// Finds the bounds of the temperature window and the index of the stream that is fully specified.
    /// </summary>
    internal static bool TryResolveInletTemperatures(BaseExchanger h, HeatExchangerModel mi, out Temperature tempAbove, out Temperature tempBelow, out int indexSatOrNA)
    {
        bool[] isFlowSpecified, isInletTempSpecified, isOutletTempSpecified, isInletVfSpecified, isOutletVfSpecified;
        bool isDutySpecified;
        int[] divisor;
        int i;
        isFlowSpecified = new bool[2];
        isInletTempSpecified = new bool[2];
        isOutletTempSpecified = new bool[2];
        isInletVfSpecified = new bool[2];
        isOutletVfSpecified = new bool[2];
        // Duty is shared by both streams, so when it is fixed it adds one to each stream's count
        // below.
        isDutySpecified = !mi.Duty.IsValueOpen;
        divisor = new int[2];
        // A value of 2 means no stream is fully specified; it stays 2 unless a count reaches 3 in
        // the loop.
        indexSatOrNA = 2;
        for (i = 0; i < 2; i++)
        {
            isFlowSpecified[i] = mi.StreamMassFlows[i] != null && !mi.StreamMassFlows[i].IsValueOpen;
            isInletTempSpecified[i] = mi.TemperatureStates[i].Inlet != null && !mi.TemperatureStates[i].Inlet.IsValueOpen;
            isInletVfSpecified[i] = mi.VaporQualities[i].Inlet != null && !mi.VaporQualities[i].Inlet.IsValueOpen;
            isOutletTempSpecified[i] = mi.TemperatureStates[i].Outlet != null && !mi.TemperatureStates[i].Outlet.IsValueOpen;
            isOutletVfSpecified[i] = mi.VaporQualities[i].Outlet != null && !mi.VaporQualities[i].Outlet.IsValueOpen;
            // Every stream needs a fixed inlet temperature; otherwise this throws before its count
            // is made.
            if (!isInletTempSpecified[i]) throw new Exception(StringTable.GetText2(91053));

            // Counts how many of flow, outlet temperature, outlet vapor quality and duty are fixed
            // for this stream. For example, fixed flow, outlet temperature and duty give 3, so the
            // stream counts as fully specified.
            divisor[i] += isFlowSpecified[i] ? 1 : 0;
            divisor[i] += isOutletTempSpecified[i] ? 1 : 0;
            divisor[i] += isOutletVfSpecified[i] ? 1 : 0;
            divisor[i] += isDutySpecified ? 1 : 0;

            // If both streams reach 3, the later index wins here, but the second check below
            // returns before it is used.
            if (divisor[i] >= 3) indexSatOrNA = i;
        }
        // j is the stream to search: 1 when stream 0 qualified, 0 when stream 1 did, and 2 when
        // none did.
        var j = indexSatOrNA == 0 ? 1 : indexSatOrNA == 1 ? 0 : 2;

        // Both flows are specified, so there is nothing to resolve.
        if (isFlowSpecified[0] && isFlowSpecified[1])
        {
            // These out temperatures are default values that carry no window; the false result
            // marks them as unused.
            tempAbove = new Temperature();
            tempBelow = new Temperature();
            return false;
        }
        // Both streams are fully specified, so there is nothing to resolve.
        if (divisor[0] >= 3 && divisor[1] >= 3)
        {
            tempAbove = new Temperature();
            tempBelow = new Temperature();
            return false;
        }
        // Reached only when neither stream has three fixed values and at least one flow is open.
        if (indexSatOrNA > 1)
            throw new Exception(StringTable.GetText2(91083));
        // The upper bound is the inlet temperature of the stream being searched.
        tempAbove = mi.TemperatureStates[j].Inlet;
        // The lower bound sits next to the fully specified stream's outlet in co-current flow, or
        // its inlet otherwise, offset by the tolerance plus 0.001 °C. SideSwapped on the searched
        // stream picks adding or subtracting, and the result is clamped to that fluid's range. For
        // example, counter-current and not swapped, with that inlet at 80 °C, this gives 80 °C
        // less the tolerance and 0.001 °C.
        if (mi.FlowDirection == FlowDirectionFluid.CoCurrent)
        {
            if (mi.SideSwapped[j])
                tempBelow = Fluid.SetTemperatureInRange(mi.Fluids[j], mi.TemperatureStates[indexSatOrNA].Outlet + (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 0.001)));
            else tempBelow = Fluid.SetTemperatureInRange(mi.Fluids[j], mi.TemperatureStates[indexSatOrNA].Outlet - (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 0.001)));
        }
        else
        {
            if (mi.SideSwapped[j])
                tempBelow = Fluid.SetTemperatureInRange(mi.Fluids[j], mi.TemperatureStates[indexSatOrNA].Inlet + (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 0.001)));
            else tempBelow = Fluid.SetTemperatureInRange(mi.Fluids[j], mi.TemperatureStates[indexSatOrNA].Inlet - (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 0.001)));
        }

        // Here j is 0 or 1, since index 2 threw above, so this returns true.
        return !(j == 2);
    }

    /// <summary>
    /// Searches between the given temperatures, taking the vapor quality bounds from the other stream.
    /// </summary>
    internal static Solution SolveWithTemperatureBounds(BaseExchanger h, HeatExchangerModel mi, int colGSatOrNA, Temperature tempAbove, Temperature tempBelow, int initializedIndex, Func<bool> isCancelled)
    {
        // The searched stream is the one opposite the fully specified index.
        int other = colGSatOrNA == 0 ? 1 : 0;
        VaporFraction vfAbove = mi.VaporQualities[other].Inlet;
        // The quality window runs from the searched stream's inlet quality to the fluid's minimum
        // quality when SideSwapped is set, otherwise to its maximum.
        VaporFraction vfBelow = mi.SideSwapped[other] ? mi.Fluids[other].MinVaporQuality : mi.Fluids[other].MaxVaporQuality;
        return SolveBetweenBounds(h, mi, colGSatOrNA, tempAbove, vfAbove, tempBelow, vfBelow, DefaultDepth, isCancelled);
    }

    /// <summary>
    /// Steps through the window in vapor quality and in temperature, sizes each case and keeps the smallest area
    /// (then the lowest pressure drop). The search is repeated on a narrower window until the depth runs out.
    /// </summary>
    internal static Solution SolveBetweenBounds(BaseExchanger h, HeatExchangerModel mi, int colGSatOrNA, Temperature tempAbove, VaporFraction vfAbove, Temperature tempBelow, VaporFraction vfBelow, int depth, Func<bool> isCancelled)
    {
        bool isBestFromQuality;
        Fluid fluid;
        bool isInRange;
        double bestArea = double.MaxValue;
        double bestPressureDrop = double.MaxValue;
        // hotIndex is 0 when stream 0 is side swapped, else 1. It tells the phase-change lookups
        // below whether the searched stream is the hot one.
        int hotIndex = mi.SideSwapped[0] ? 0 : 1;
        // Decrementing first means depth 4 gives passes at 3, 2, 1 and 0, and the last pass
        // returns without narrowing.
        depth--;
        int other = colGSatOrNA != 0 ? 0 : 1;
        // Both steps split the window into SmoothingIntervals (6) parts; for example, 100 °C down
        // to 40 °C gives a 10 °C step. Quality is stepped on the mass basis of the searched fluid.
        TemperatureInterval tempStep = (tempAbove - tempBelow) / SmoothingIntervals;
        double vfStep = (vfAbove.Convert(VaporFractionType.Mass, mi.Fluids[other]) - vfBelow.Convert(VaporFractionType.Mass, mi.Fluids[other])) / SmoothingIntervals;
        // A negative raw quality on either bound turns off the quality sweep.
        if (vfAbove.Value < 0.0 || vfBelow.Value < 0.0)
            vfStep = 0.0;
        Solution vpBest = null;

        isBestFromQuality = false;
        fluid = mi.Fluids[other];
        // Resets both flag arrays to true on the passed model itself, before any clone is made.
        mi.FlagStates = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
        mi.FlagOverrides = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
        // The quality sweep runs only if the temperature at the lower quality bound falls in the
        // window, or if either window bound lies in the fluid's phase-change range.
        isInRange = fluid.GetTemperature(vfBelow).Between(tempAbove, tempBelow, false);
        if (!isInRange)
        {
            Temperature phaseStart = fluid.GetInitialPhaseChangeTemperature(hotIndex == other);
            Temperature phaseEnd = fluid.GetEndingPhaseChangeTemperature(hotIndex == other);
            isInRange = tempAbove.Between(phaseStart, phaseEnd, false) || tempBelow.Between(phaseStart, phaseEnd, false);
        }

        // Step through the vapor quality of the other stream.
        if (isInRange && vfStep != 0.0)
        {
            // Seven cases, j from 0 to 6, set the outlet quality to vfAbove minus j steps and the
            // outlet temperature to the fluid's temperature at that quality.
            for (int j = 0; j <= SmoothingIntervals; j++)
            {
                // A case that throws one of the calculation, heat imbalance or fluid property
                // exceptions caught below is skipped.
                try
                {
                    // Each case edits its own clone rather than mi.
                    HeatExchangerModel htxin = mi.Clone(); // Copy
                    htxin.VaporQualities[other] = new InOut<VaporFraction>(htxin.VaporQualities[other].Inlet, new VaporFraction(VaporFractionType.Mass, vfAbove.Convert(VaporFractionType.Mass, mi.Fluids[other]) - j * vfStep));
                    htxin.TemperatureStates[other] = new InOut<Temperature>(htxin.TemperatureStates[other].Inlet, fluid.GetTemperature(htxin.VaporQualities[other].Outlet));
                    // A null flow counts as not specified, as in TryResolveInletTemperatures, so
                    // the sizing solves for it from the fixed outlet state.
                    htxin.StreamMassFlows[other] = null;
                    ExchangerSegment2.PrepareUnit(ref htxin, null);
                    List<ProcessState> units = ExchangerSegment2.BuildHeatUnits(htxin, true);
                    List<SizingSolver.SolutionCandidate> hes = SizingSolver.SolveCandidatesFiltered(h, htxin, units, isCancelled, true, null);
                    // An empty list skips the case; otherwise only the first candidate is used.
                    if (hes.Count <= 0)
                        continue;
                    Solution solution = new Solution();
                    solution.Pipeline = hes[0].Pipeline;
                    solution.Snapshot = htxin;
                    solution.Result = hes[0].Result;
                    Solution vpCandidate = solution;
                    double pressureDrop = (vpCandidate.Result.PressureDrops[0] + vpCandidate.Result.PressureDrops[1]).Convert(PressureType.PascalsAbsolute);
                    double area = vpCandidate.ComputeArea();
                    // Smaller area wins; on equal area, the lower summed pressure drop in pascals
                    // wins. isBestFromQuality records which sweep produced the best, and that
                    // decides how the window narrows.
                    if (area < bestArea)
                    {
                        bestArea = vpCandidate.ComputeArea();
                        bestPressureDrop = pressureDrop;
                        vpBest = vpCandidate;
                        isBestFromQuality = true;
                    }
                    else if (area == bestArea && pressureDrop < bestPressureDrop)
                    {
                        bestPressureDrop = pressureDrop;
                        vpBest = vpCandidate;
                        isBestFromQuality = true;
                    }
                }
                catch (CalcException) { }
                catch (HeatImbalanceReportedException) { }
                catch (HeatImbalanceException) { }
                catch (HeatImbalanceDetectedException) { }
                catch (FluidPropertyException) { }
            }
        }

        // Step through the outlet temperature of the other stream.
        if (!tempStep.IsValueOpen)
        {
            // Starts at j = 1 because j = 0 would repeat tempAbove. Outlets go down to tempBelow,
            // for example 90, 80 and so on to 40 °C for a 10 °C step. Outlet quality is not set in
            // this sweep.
            for (int j = 1; j <= SmoothingIntervals; j++)
            {
                try
                {
                    HeatExchangerModel htxin = mi.Clone(); // Copy
                    htxin.TemperatureStates[other] = new InOut<Temperature>(htxin.TemperatureStates[other].Inlet, tempAbove - j * tempStep);
                    htxin.StreamMassFlows[other] = null;
                    ExchangerSegment2.PrepareUnit(ref htxin, null);
                    List<ProcessState> units = ExchangerSegment2.BuildHeatUnits(htxin, true);
                    List<SizingSolver.SolutionCandidate> hes = SizingSolver.SolveCandidatesFiltered(h, htxin, units, isCancelled, true, null);
                    if (hes.Count <= 0)
                        continue;
                    Solution solution = new Solution();
                    solution.Pipeline = hes[0].Pipeline;
                    solution.Snapshot = htxin;
                    solution.Result = hes[0].Result;
                    Solution vpCandidate = solution;
                    double pressureDrop = (vpCandidate.Result.PressureDrops[0] + vpCandidate.Result.PressureDrops[1]).Convert(PressureType.PascalsAbsolute);
                    double area = vpCandidate.ComputeArea();
                    if (area < bestArea)
                    {
                        bestArea = vpCandidate.ComputeArea();
                        bestPressureDrop = pressureDrop;
                        vpBest = vpCandidate;
                        isBestFromQuality = false;
                    }
                    else if (area == bestArea && pressureDrop < bestPressureDrop)
                    {
                        bestPressureDrop = pressureDrop;
                        vpBest = vpCandidate;
                        isBestFromQuality = false;
                    }
                }
                catch (CalcException) { }
                catch (HeatImbalanceReportedException) { }
                catch (HeatImbalanceException) { }
                catch (HeatImbalanceDetectedException) { }
                catch (FluidPropertyException) { }
            }
        }

        // Checked on every pass: a narrower pass with no candidate throws, and its caller then
        // keeps its own best.
        if (vpBest == null)
            throw new NoSolutionException();
        // Once depth is used up, the best is returned without narrowing.
        if (depth <= 0)
            return vpBest;

        // Narrow the window around the best candidate and search again.
        tempAbove = vpBest.Snapshot.TemperatureStates[other].Outlet;
        tempBelow = vpBest.Snapshot.TemperatureStates[other].Outlet;
        vfAbove = vpBest.Snapshot.VaporQualities[other].Outlet;
        vfBelow = vpBest.Snapshot.VaporQualities[other].Outlet;
        if (isBestFromQuality)
        {
            VaporFraction inletQuality = vpBest.Snapshot.VaporQualities[other].Inlet;
            // If the best outlet quality equals the inlet quality on a mass basis, the temperature
            // window runs from the searched stream's inlet temperature down to its temperature at
            // that inlet quality. The equal quality bounds then turn off the next quality sweep.
            if (inletQuality.Convert(VaporFractionType.Mass, fluid) == vfAbove.Convert(VaporFractionType.Mass, fluid))
            {
                tempAbove = mi.TemperatureStates[other].Inlet.Clone();
                tempBelow = fluid.GetTemperature(vpBest.Snapshot.VaporQualities[other].Inlet);
            }
            else
            {
                // Otherwise the quality window widens by one step on each side of the best and is
                // clamped to the fluid's range, while the temperature bounds stay equal at the
                // best outlet.
                double upper = vfAbove.Convert(VaporFractionType.Mass, mi.Fluids[other]) + vfStep;
                double lower = vfBelow.Convert(VaporFractionType.Mass, mi.Fluids[other]) - vfStep;
                vfAbove = new VaporFraction(VaporFractionType.Mass, Fluid.SetMassVaporQualInRange(fluid, new VaporFraction(VaporFractionType.Mass, upper)));
                vfBelow = new VaporFraction(VaporFractionType.Mass, Fluid.SetMassVaporQualInRange(fluid, new VaporFraction(VaporFractionType.Mass, lower)));
            }
        }
        else
        {
            // A temperature best gets a window one step each side, clamped to the fluid's range.
            // For example, a best of 70 °C with a 10 °C step gives 80 °C to 60 °C, so the next
            // step is about 3.33 °C; the equal quality bounds skip the next quality sweep.
            tempAbove = Fluid.SetTemperatureInRange(fluid, tempAbove + tempStep);
            tempBelow = Fluid.SetTemperatureInRange(fluid, tempBelow - tempStep);
        }
        try
        {
            // The narrower result replaces the current best only on a strictly smaller area, or an
            // equal area with a lower pressure drop.
            Solution vpNarrow = SolveBetweenBounds(h, mi, colGSatOrNA, tempAbove, vfAbove, tempBelow, vfBelow, depth, isCancelled);
            double narrowArea = vpNarrow.ComputeArea();
            double narrowPressureDrop = (vpNarrow.Result.PressureDrops[0] + vpNarrow.Result.PressureDrops[1]).Convert(PressureType.PascalsAbsolute);
            if (narrowArea < bestArea || (narrowArea == bestArea && narrowPressureDrop < bestPressureDrop))
                vpBest = vpNarrow;
        }
        catch (NoSolutionException) { }
        return vpBest;
    }

    /// <summary>
    /// A sizing candidate together with the model it was designed from.
    /// </summary>
    internal sealed class Solution : SizingSolver.SolutionCandidate
    {
        /// <summary>
        /// This is the model clone the candidate was sized from; narrowing reads the best outlet
        /// temperature and quality from it.
        /// </summary>
        private HeatExchangerModel snapshot;

        public Solution()
        {
        }

        internal HeatExchangerModel Snapshot
        {
            get { return snapshot; }
            set { snapshot = value; }
        }
    }
}
