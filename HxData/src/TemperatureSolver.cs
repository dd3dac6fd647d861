/*
 * Searches for heat-exchanger outlet conditions by running the model many times and keeping the
 * result with the lowest score. TryGetOutletTemperatures counts which values are given on each
 * side, picks the side that is fixed, and returns low and high temperature bounds for the opposite
 * side. SolveFromTemperatures turns a temperature range into a matching vapor-fraction range and
 * passes both to SolveVaporFractionRange. That method samples outlet vapor fractions and outlet
 * temperatures on the opposite side, runs each trial on a clone and recurses on a narrower window
 * around the winner. Candidate pairs each result with the model state that produced it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Data.OleDb;
using GeoTypes;
using Geometry;
using FluidFlow;
using FluidFlow.ProfileSegments;
using Vectors;
using Measurements;
using Fluids;

internal static class TemperatureSolver
{
    /// <summary>
    /// Each range is cut into this many equal steps: the vapor-fraction sweep tries SubSegments + 1
    /// points (j = 0..6) and the temperature sweep tries SubSegments points (j = 1..6).
    /// </summary>
    private const int SubSegments = 6;
    /// <summary>
    /// Starting depth for the search; SolveVaporFractionRange decrements before it tests for
    /// recursion, so a start of 4 gives four passes in all.
    /// </summary>
    internal const int RecursionDepth = 4;

    /// <summary>
    /// Returns false with default temperatures when both mass flows are given or both sides count
    /// three or more givens, and throws when neither side reaches three. Otherwise iMono is the
    /// fixed side, and TbQLimLo and TbQLimHi bound the opposite side's temperature.
    /// </summary>
    internal static bool TryGetOutletTemperatures(ModelInputs inputs, HeatExchangerModel hxs, out Temperature TbQLimLo, out Temperature TbQLimHi, out int iMono)
    {
        bool[] flMono = new bool[2];
        bool[] BothInlWtinTol = new bool[2];
        bool[] BothOutWtinTol = new bool[2];
        bool[] InlVfWtinTol = new bool[2];
        bool[] OutVfWtinTol = new bool[2];
        // A given primary heat unit adds one to the tally of both sides.
        bool AnyClosed = !hxs.PrimaryHeatUnit.IsValueOpen;
        int[] numWtinTol;

        numWtinTol = new int[2];
        iMono = 2;
        for (int iyr = 0; iyr < 2; ++iyr)
        {
            // A value counts as given only when it is non-null and IsValueOpen is false; every
            // flag below uses the same test.
            flMono[iyr] = hxs.MassFlows[iyr] != null && !hxs.MassFlows[iyr].IsValueOpen;
            BothInlWtinTol[iyr] = hxs.TemperatureInOuts[iyr].Inlet != null && !hxs.TemperatureInOuts[iyr].Inlet.IsValueOpen;
            InlVfWtinTol[iyr] = hxs.VaporFractionInOuts[iyr].Inlet != null && !hxs.VaporFractionInOuts[iyr].Inlet.IsValueOpen;
            BothOutWtinTol[iyr] = hxs.TemperatureInOuts[iyr].Outlet != null && !hxs.TemperatureInOuts[iyr].Outlet.IsValueOpen;
            OutVfWtinTol[iyr] = hxs.VaporFractionInOuts[iyr].Outlet != null && !hxs.VaporFractionInOuts[iyr].Outlet.IsValueOpen;
            // Inlet temperature is required on both sides and is not part of the tally.
            if (!BothInlWtinTol[iyr])
            {
                throw new Exception("Both sides must have non-null temperature.");
            }
            // The tally has up to four givens: mass flow, outlet temperature, outlet vapor
            // fraction and the shared heat unit. For example, side 0 with mass flow, outlet
            // temperature and outlet vapor fraction given scores 3 and becomes iMono.
            numWtinTol[iyr] += flMono[iyr] ? 1 : 0;
            numWtinTol[iyr] += BothOutWtinTol[iyr] ? 1 : 0;
            numWtinTol[iyr] += OutVfWtinTol[iyr] ? 1 : 0;
            numWtinTol[iyr] += AnyClosed ? 1 : 0;
            // When both sides reach three, the later side overwrites iMono, but the both-sides
            // check below returns before iMono is used.
            if (numWtinTol[iyr] >= 3)
            {
                iMono = iyr;
            }
        }

        // ipt is the side opposite iMono, or 2 when no side reached three.
        int ipt = iMono == 0 ? 1 : (iMono == 1) ? 0 : 2;
        // Both mass flows being given is checked first, so the method returns false even when one
        // side alone would have qualified.
        if (flMono[0] && flMono[1])
        {
            TbQLimLo = new Temperature();
            TbQLimHi = new Temperature();
            return false;
        }
        else if (numWtinTol[0] >= 3 && numWtinTol[1] >= 3)
        {
            TbQLimLo = new Temperature();
            TbQLimHi = new Temperature();
            return false;
        }
        else
        {
            // Reaching this point with iMono still 2 means no side reached three.
            if (iMono > 1)
            {
                throw new Exception("Bad phase logic");
            }
            // The low bound is the opposite side's inlet temperature. The high bound is the fixed
            // side's temperature shifted by the tolerance plus 0.001 °C, up when the opposite side
            // is active and down otherwise, then clamped to the opposite fluid's range.
            TbQLimLo = hxs.TemperatureInOuts[ipt].Inlet;
            // Co-current flow takes the bound from the fixed side's outlet; any other flow
            // direction uses its inlet.
            if (hxs.FlowDirection == Common.FlowDirectionFluid.CoCurrent)
            {
                if (hxs.SideActive[ipt])
                {
                    TbQLimHi = Fluids.Fluid.SetTemperatureInRange(hxs.Fluids[ipt], hxs.TemperatureInOuts[iMono].Outlet + (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 1e-3)));
                }
                else
                {
                    TbQLimHi = Fluids.Fluid.SetTemperatureInRange(hxs.Fluids[ipt], hxs.TemperatureInOuts[iMono].Outlet - (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 1e-3)));
                }
            }
            else
            {
                if (hxs.SideActive[ipt])
                {
                    TbQLimHi = Fluids.Fluid.SetTemperatureInRange(hxs.Fluids[ipt], hxs.TemperatureInOuts[iMono].Inlet + (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 1e-3)));
                }
                else
                {
                    TbQLimHi = Fluids.Fluid.SetTemperatureInRange(hxs.Fluids[ipt], hxs.TemperatureInOuts[iMono].Inlet - (Temperature.Tolerance + new TemperatureInterval(TemperatureIntervalType.Celsius, 1e-3)));
                }
            }

            // On this path iMono is 0 or 1, so ipt is 1 or 0 and the result is true.
            return !(ipt == 2);
        }
    }

    /// <summary>
    /// Works on the side opposite side. The vapor-fraction range runs from that side's inlet
    /// fraction to the fluid's minimum vapor quality when the side is active, or to its maximum
    /// otherwise. The search then starts at RecursionDepth.
    /// </summary>
    internal static Candidate SolveFromTemperatures(ModelInputs inputs, HeatExchangerModel model, int side, Temperature tStart, Temperature tEnd, int depth, Func<bool> progress)
    {
        VaporFraction xStart;
        VaporFraction xEnd;

        int i = side == 0 ? 1 : 0;
        // set desired outlet vapor quality
        xStart = model.VaporFractionInOuts[i].Inlet;
        xEnd = model.SideActive[i] ? model.Fluids[i].MinVaporQuality : model.Fluids[i].MaxVaporQuality;
        return SolveVaporFractionRange(inputs, model, side, tStart, xStart, tEnd, xEnd, RecursionDepth, progress);
    }

    /// <summary>
    /// Finds the outlet state on the side opposite side (iSide) whose model run has the lowest
    /// Score, and breaks ties on the smaller total pressure drop. Throws WrappedException when no
    /// trial at this level gives a result.
    /// </summary>
    internal static Candidate SolveVaporFractionRange(ModelInputs inputs, HeatExchangerModel model, int side, Temperature tStart, VaporFraction xStart, Temperature tEnd, VaporFraction xEnd, int depth, Func<bool> progress)
    {
        bool vfVaried;
        Fluids.Fluid fluid;
        bool phaseTrans;
        List<ChannelInputs> channels;
        List<DataLoader.FlashResult> results;
        Candidate candidate;
        double pressureDrop;
        double score;
        Candidate trial;
        List<ChannelInputs> tempChannels;
        List<DataLoader.FlashResult> tempResults;
        Candidate tempCandidate;
        double tempPressureDrop;
        double tempScore;
        Candidate tempTrial;
        double bestScore = double.MaxValue;
        double bestPressureDrop = double.MaxValue;

        bool firstActive = model.SideActive[0];
        int activeSide = firstActive ? 0 : 1;
        // The depth is decremented first, so the recursion below runs only while the remaining
        // depth is positive.
        depth--;

        int iSide = side != 0 ? 0 : 1;
        // Step sizes, for example: tStart 80 °C and tEnd 50 °C give dT 5 °C, so the temperature
        // trials are 75, 70 ... 50. Mass vapor fractions 0.9 to 0.3 give dx 0.1, so the
        // vapor-fraction trials are 0.9, 0.8 ... 0.3.
        TemperatureInterval dT = (tStart - tEnd) / (double)SubSegments;
        double dx = (xStart.Convert(VaporFractionType.Mass, (IVaporFractionConverter)model.Fluids[iSide]) - xEnd.Convert(VaporFractionType.Mass, (IVaporFractionConverter)model.Fluids[iSide])) / (double)SubSegments;
        // A negative raw Value at either end switches the vapor-fraction sweep off; this check
        // reads Value before any conversion to mass basis.
        if (xStart.Value < 0.0 || xEnd.Value < 0.0)
        {
            dx = 0.0;
        }

        Candidate best = null;
        vfVaried = false;
        fluid = model.Fluids[iSide];
        // These flags are written on the passed-in model, not a clone, so every clone made below
        // inherits them.
        model.StateInOuts = new Common.InOut<bool>[] { new Common.InOut<bool>(true, true), new Common.InOut<bool>(true, true) };
        model.ActiveInOuts = new Common.InOut<bool>[] { new Common.InOut<bool>(true, true), new Common.InOut<bool>(true, true) };

        // determine if phase transition within
        phaseTrans = fluid.GetTemperature(xEnd).Between(tStart, tEnd, false);
        // Second test: the range also counts as crossing a phase change when either end lies
        // between the fluid's initial and ending phase-change temperatures.
        if (!phaseTrans)
        {
            Temperature ap = fluid.GetInitialPhaseChangeTemperature(activeSide == iSide);
            Temperature ar = fluid.GetEndingPhaseChangeTemperature(activeSide == iSide);
            phaseTrans = tStart.Between(ap, ar, false) || tEnd.Between(ap, ar, false);
        }

        // The vapor-fraction sweep runs only when a phase change is in range and the two ends
        // differ.
        if (phaseTrans && dx != 0)
        {
            // at phase transition, vary the outlet vapor fraction
            for (int j = 0; j <= SubSegments; ++j)
            {
                // Any of the caught measurement, heat-imbalance or process exceptions drops only
                // the current trial, and the sweep moves on to the next step.
                try
                {
                    // Each trial works on a clone: the outlet vapor fraction steps down from
                    // xStart, the outlet temperature follows from the fluid at that fraction, and
                    // the mass flow is set to null.
                    HeatExchangerModel by = model.Clone();
                    by.VaporFractionInOuts[iSide] = new Common.InOut<VaporFraction>(by.VaporFractionInOuts[iSide].Inlet, new VaporFraction(VaporFractionType.Mass, xStart.Convert(VaporFractionType.Mass, (IVaporFractionConverter)model.Fluids[iSide]) - j * dx));
                    by.TemperatureInOuts[iSide] = new Common.InOut<Temperature>(by.TemperatureInOuts[iSide].Inlet, fluid.GetTemperature(by.VaporFractionInOuts[iSide].Outlet));
                    by.MassFlows[iSide] = null;
                    // The arrangement is rebuilt on the trial state, channels are then built from
                    // it and the model is run; only the first returned result is scored.
                    ArrangementBuilder.Build(ref by, null);
                    channels = ArrangementBuilder.Build(by, true);
                    results = DataLoader.RunModel(inputs, by, channels, progress, true, null);

                    if (results.Count > 0)
                    {
                        trial = new Candidate();
                        trial.HeatTransfer = results[0].HeatTransfer;
                        trial.State = by;
                        trial.Performance = results[0].Performance;
                        candidate = trial;
                        // The pressure drop used to break ties is the sum of both sides, in
                        // pascals absolute.
                        pressureDrop = (candidate.Performance.PressureDrops[0] + candidate.Performance.PressureDrops[1]).Convert(PressureType.PascalsAbsolute);
                        score = candidate.Score();

                        // bestScore is shared with the temperature sweep, so a temperature trial
                        // must beat the vapor-fraction trials to replace them; vfVaried records
                        // which sweep won.
                        if (score < bestScore)
                        {
                            bestScore = candidate.Score();
                            bestPressureDrop = pressureDrop;
                            best = candidate;
                            vfVaried = true;
                        }
                        else if (score == bestScore && pressureDrop < bestPressureDrop)
                        {
                            // locate optimal arrangement with least pressure drop
                            bestPressureDrop = pressureDrop;
                            best = candidate;
                            vfVaried = true;
                        }
                    }
                }
                catch (MeasurementException)
                {
                }
                catch (HeatImbalanceTertiaryException)
                {
                }
                catch (HeatImbalanceException)
                {
                }
                catch (HeatImbalanceSecondaryException)
                {
                }
                catch (DefaultProcessException)
                {
                }
            }
        }

        // The temperature sweep starts at j = 1, so tStart itself is never tried; the last trial
        // lands on tEnd.
        if (!dT.IsValueOpen)
        {
            for (int j = 1; j <= SubSegments; ++j)
            {
                try
                {
                    HeatExchangerModel dp = model.Clone();
                    // Only the outlet temperature changes here; the outlet vapor fraction stays as
                    // cloned.
                    dp.TemperatureInOuts[iSide] = new Common.InOut<Temperature>(dp.TemperatureInOuts[iSide].Inlet, tStart - j * dT);
                    dp.MassFlows[iSide] = null;
                    ArrangementBuilder.Build(ref dp, null);
                    tempChannels = ArrangementBuilder.Build(dp, true);
                    tempResults = DataLoader.RunModel(inputs, dp, tempChannels, progress, true, null);

                    if (tempResults.Count > 0)
                    {
                        tempTrial = new Candidate();
                        tempTrial.HeatTransfer = tempResults[0].HeatTransfer;
                        tempTrial.State = dp;
                        tempTrial.Performance = tempResults[0].Performance;
                        tempCandidate = tempTrial;
                        tempPressureDrop = (tempCandidate.Performance.PressureDrops[0] + tempCandidate.Performance.PressureDrops[1]).Convert(PressureType.PascalsAbsolute);
                        tempScore = tempCandidate.Score();

                        if (tempScore < bestScore)
                        {
                            bestScore = tempCandidate.Score();
                            bestPressureDrop = tempPressureDrop;
                            best = tempCandidate;
                            vfVaried = false;
                        }
                        else if (tempScore == bestScore && tempPressureDrop < bestPressureDrop)
                        {
                            bestPressureDrop = tempPressureDrop;
                            best = tempCandidate;
                            vfVaried = false;
                        }
                    }
                }
                catch (MeasurementException)
                {
                }
                catch (HeatImbalanceTertiaryException)
                {
                }
                catch (HeatImbalanceException)
                {
                }
                catch (HeatImbalanceSecondaryException)
                {
                }
                catch (DefaultProcessException)
                {
                }
            }
        }

        // Inside a recursive call, this exception is caught by the calling level, which keeps its
        // own best.
        if (best == null)
        {
            throw new WrappedException();
        }

        if (depth > 0)
        {
            // Narrowing starts from the winner's outlet temperature and vapor fraction as a single
            // point, then widens it below.
            tStart = best.State.TemperatureInOuts[iSide].Outlet;
            tEnd = best.State.TemperatureInOuts[iSide].Outlet;
            // set new outlet vapor fraction
            xStart = best.State.VaporFractionInOuts[iSide].Outlet;
            xEnd = best.State.VaporFractionInOuts[iSide].Outlet;
            if (vfVaried)
            {
                var OIn = best.State.VaporFractionInOuts[iSide].Inlet;
                // When the winning outlet vapor fraction equals the inlet fraction in mass terms,
                // the temperature range resets to run from the model's inlet temperature to the
                // fluid temperature at that fraction.
                if (OIn.Convert(VaporFractionType.Mass, (IVaporFractionConverter)fluid) == xStart.Convert(VaporFractionType.Mass, (IVaporFractionConverter)fluid))
                {
                    tStart = model.TemperatureInOuts[iSide].Inlet.Clone();
                    tEnd = fluid.GetTemperature(best.State.VaporFractionInOuts[iSide].Inlet);
                }
                else
                {
                    // Otherwise the vapor-fraction window is one old step on either side of the
                    // winner, clamped to the fluid. For example, a winner of 0.6 with dx 0.1 gives
                    // 0.7 to 0.5, so the next dx is about 0.033.
                    double dubmax = xStart.Convert(VaporFractionType.Mass, (IVaporFractionConverter)model.Fluids[iSide]) + dx;
                    double dubmin = xEnd.Convert(VaporFractionType.Mass, (IVaporFractionConverter)model.Fluids[iSide]) - dx;
                    xStart = new VaporFraction(VaporFractionType.Mass, Fluids.Fluid.SetMassVaporQualInRange(fluid, new VaporFraction(VaporFractionType.Mass, dubmax)));
                    xEnd = new VaporFraction(VaporFractionType.Mass, Fluids.Fluid.SetMassVaporQualInRange(fluid, new VaporFraction(VaporFractionType.Mass, dubmin)));
                }
            }
            else
            {
                // A temperature winner gets a window of one old step on either side, clamped to
                // the fluid: 65 °C with dT 5 °C gives 70 to 60 °C, and the next dT is about 1.67
                // °C. xStart equals xEnd here, so the next dx is 0 and the vapor-fraction sweep is
                // skipped.
                tStart = Fluids.Fluid.SetTemperatureInRange(fluid, tStart + dT);
                tEnd = Fluids.Fluid.SetTemperatureInRange(fluid, tEnd - dT);
            }

            // The unchanged model is passed again and only the ranges narrow. The deeper result
            // replaces this pass's best only when it scores better; a deeper pass with no result
            // keeps this pass's best.
            try
            {
                Candidate narrow = SolveVaporFractionRange(inputs, model, side, tStart, xStart, tEnd, xEnd, depth, progress);
                double narrowScore = narrow.Score();
                double narrowPressureDrop = (narrow.Performance.PressureDrops[0] + narrow.Performance.PressureDrops[1]).Convert(PressureType.PascalsAbsolute);
                if (narrowScore < bestScore || (narrowScore == bestScore && narrowPressureDrop < bestPressureDrop))
                    best = narrow;
            }
            catch (WrappedException)
            {
            }
        }

        return best;
    }

    /// <summary>
    /// Holds the result of one model run together with the cloned model state that produced it, so
    /// the chosen outlet values can be read back from State.
    /// </summary>
    internal sealed class Candidate : DataLoader.FlashResult
    {
        private HeatExchangerModel state;

        public Candidate()
        {
        }

        internal HeatExchangerModel State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
            }
        }
    }
}
