/*
 * Finds an unknown outlet temperature on one side of a heat exchanger by bisection between a lower
 * and an upper temperature bound. Each public entry point works on a clone of the model. It picks
 * the side whose state is known, derives the starting bounds, clears the values to be solved,
 * rejects inlets sitting at a fluid limit, and hands over to Solve. Solve may first probe the
 * edges of the fluid's phase-change span, then repeatedly sets the outlet to the midpoint of the
 * bounds. Evaluate runs the full calculation for that outlet, classifies the outcome as too far or
 * not far enough, and narrows the bounds, until IsConverged is satisfied or 100 evaluations are
 * used.
 */
using System;
using System.Linq;

using Common;
using Fluids;
using Measurements;

internal sealed partial class HeatExchangerSolver
{
    private static readonly TemperatureInterval Tolerance = new TemperatureInterval(TemperatureIntervalType.Fahrenheit, 0.0005);

    /// <summary>
    /// Starts with an empty two-slot UpDown array; a non-null startTemperature replaces the derived
    /// lower bound.
    /// </summary>
    internal static SolveResult SolveDefault(HeatExchangerModel3 settings, HeatExchangerModel model, Func<bool> isCancelled, Temperature startTemperature = null)
    {
        UpDown[] upDowns = new UpDown[2];
        return SolveWithUpDowns(settings, model, isCancelled, upDowns, startTemperature);
    }

    internal static SolveResult SolveWithUpDowns(HeatExchangerModel3 settings, HeatExchangerModel model, Func<bool> isCancelled, UpDown[] upDowns, Temperature lowerTemp = null)
    {
        // The clone is mutated below (outlets cleared, flags rewritten), so the caller's model
        // stays as passed in.
        HeatExchangerModel work = model.Clone();
        Temperature[] inlets = new Temperature[2];
        inlets[0] = work.TemperatureStates[0].Inlet;
        inlets[1] = work.TemperatureStates[1].Inlet;
        // Marks the side whose inlet is strictly hotter. With equal inlets both flags are false,
        // so side 1 becomes the active side below.
        work.SideSwapped = new bool[]
        {
            work.TemperatureStates[0].Inlet > work.TemperatureStates[1].Inlet,
            work.TemperatureStates[1].Inlet > work.TemperatureStates[0].Inlet
        };
        // When the hot or cold side cannot be determined, the caller's own flags are kept instead
        // of the inlet comparison.
        if (work.HotSide == HeatExchangerSide.Indeterminate || work.ColdSide == HeatExchangerSide.Indeterminate)
        {
            work.SideSwapped = model.SideSwapped;
        }

        // The active side is the one with the hotter inlet. Example: inlets 200 and 80 make side 0
        // active, with bounds 80 to 200 after clamping to that fluid's range.
        int activeIndex = work.SideSwapped[0] ? 0 : 1;
        int otherIndex = work.SideSwapped[0] ? 1 : 0;
        if (lowerTemp == null)
        {
            lowerTemp = Fluid.SetTemperatureInRange(work.Fluids[activeIndex], inlets.Min());
        }
        Temperature upperTemp = Fluid.SetTemperatureInRange(work.Fluids[activeIndex], inlets.Max());

        work.TemperatureStates[0].Outlet = new Temperature();
        work.TemperatureStates[1].Outlet = new Temperature();
        work.VaporQualities[0].Outlet = new VaporFraction();
        work.VaporQualities[1].Outlet = new VaporFraction();

        // An active inlet already at its fluid's minimum leaves no room to cool, so the solve is
        // refused before any iteration.
        if (work.TemperatureStates[activeIndex].Inlet == work.Fluids[activeIndex].GetMinTemp())
        {
            throw new TemperatureRangeException(work.Fluids[activeIndex].Name, true, work.Fluids[activeIndex].GetMinTemp());
        }
        if (work.TemperatureStates[otherIndex].Inlet == work.Fluids[otherIndex].GetMaxTemp())
        {
            throw new TemperatureRangeException(work.Fluids[otherIndex].Name, false, work.Fluids[otherIndex].GetMaxTemp());
        }
        return Solve(work.HotSide, settings, work, ref lowerTemp, ref upperTemp, isCancelled, upDowns);
    }

    internal static SolveResult SolveBasic(HeatExchangerModel3 settings, HeatExchangerModel model, Func<bool> isCancelled)
    {
        UpDown[] upDowns = new UpDown[2];
        return SolveCounterFlow(settings, model, isCancelled, upDowns);
    }

    internal static SolveResult SolveCounterFlow(HeatExchangerModel3 settings, HeatExchangerModel model, Func<bool> isCancelled, UpDown[] upDowns)
    {
        HeatExchangerModel work = model.Clone();
        // Side 0 counts as known only when its inlet is present and has a value; otherwise side 1
        // is assumed known.
        int knownIndex = (work.TemperatureStates[0].Inlet != null && !work.TemperatureStates[0].Inlet.IsValueOpen) ? 0 : 1;
        int otherIndex = knownIndex == 0 ? 1 : 0;
        work.SideSwapped = new bool[] { knownIndex == 0, knownIndex == 1 };
        Fluid knownFluid = work.Fluids[knownIndex];
        Fluid otherFluid = work.Fluids[otherIndex];

        Temperature lowerTemp;
        // For counter-current flow the lower bound is the higher of the two fluids' minimum
        // temperatures, so both fluids stay in range. Otherwise the other side's outlet is used.
        if (work.FlowDirection == FlowDirectionFluid.CounterCurrent)
        {
            lowerTemp = new Temperature[] { knownFluid.GetMinTemp(), otherFluid.GetMinTemp() }.Max();
        }
        else
        {
            lowerTemp = work.TemperatureStates[otherIndex].Outlet;
        }
        lowerTemp = Fluid.SetTemperatureInRange(knownFluid, lowerTemp);
        Temperature upperTemp = work.TemperatureStates[knownIndex].Inlet;

        // The known side's outlet and the other side's inlet are the unknowns, so both are cleared
        // before solving.
        work.TemperatureStates[knownIndex].Outlet = new Temperature();
        work.VaporQualities[knownIndex].Outlet = new VaporFraction();
        work.TemperatureStates[otherIndex].Inlet = new Temperature();
        work.VaporQualities[otherIndex].Inlet = new VaporFraction();

        if (work.TemperatureStates[knownIndex].Inlet == work.Fluids[knownIndex].GetMinTemp())
        {
            throw new TemperatureRangeException(work.Fluids[knownIndex].Name, true, work.Fluids[knownIndex].GetMinTemp());
        }
        // This reads the other side's outlet, which is untouched by the clearing above.
        if (work.TemperatureStates[otherIndex].Outlet == work.Fluids[otherIndex].GetMinTemp())
        {
            throw new TemperatureRangeException(work.Fluids[otherIndex].Name, false, work.Fluids[otherIndex].GetMinTemp());
        }
        return Solve(work.HotSide, settings, work, ref lowerTemp, ref upperTemp, isCancelled, upDowns);
    }

    internal static SolveResult SolveParallelBasic(HeatExchangerModel3 settings, HeatExchangerModel model, Func<bool> isCancelled)
    {
        UpDown[] upDowns = new UpDown[2];
        return SolveParallel(settings, model, isCancelled, upDowns);
    }

    internal static SolveResult SolveParallel(HeatExchangerModel3 settings, HeatExchangerModel model, Func<bool> isCancelled, UpDown[] upDowns)
    {
        HeatExchangerModel work = model.Clone();
        int knownIndex = (work.TemperatureStates[0].Inlet != null && !work.TemperatureStates[0].Inlet.IsValueOpen) ? 0 : 1;
        int otherIndex = knownIndex == 0 ? 1 : 0;
        // Unlike SolveCounterFlow, the flag marks the other side rather than the known one.
        work.SideSwapped = new bool[] { otherIndex == 0, otherIndex == 1 };
        Fluid otherFluid = work.Fluids[otherIndex];
        Fluid knownFluid = work.Fluids[knownIndex];
        Temperature lowerTemp = work.TemperatureStates[knownIndex].Inlet;

        Temperature upperTemp;
        // For counter-current flow the upper bound is the lower of the two fluids' maximum
        // temperatures. It is then clamped to the other fluid's range.
        if (work.FlowDirection == FlowDirectionFluid.CounterCurrent)
        {
            upperTemp = new Temperature[] { otherFluid.GetMaxTemp(), knownFluid.GetMaxTemp() }.Min();
        }
        else
        {
            upperTemp = work.TemperatureStates[otherIndex].Outlet;
        }
        upperTemp = Fluid.SetTemperatureInRange(otherFluid, upperTemp);

        work.TemperatureStates[otherIndex].Inlet = new Temperature();
        work.VaporQualities[otherIndex].Inlet = new VaporFraction();
        work.TemperatureStates[knownIndex].Outlet = new Temperature();
        work.VaporQualities[knownIndex].Outlet = new VaporFraction();

        if (work.TemperatureStates[otherIndex].Outlet == work.Fluids[otherIndex].GetMaxTemp())
        {
            throw new TemperatureRangeException(work.Fluids[otherIndex].Name, true, work.Fluids[otherIndex].GetMaxTemp());
        }
        if (work.TemperatureStates[knownIndex].Inlet == work.Fluids[knownIndex].GetMaxTemp())
        {
            throw new TemperatureRangeException(work.Fluids[knownIndex].Name, false, work.Fluids[knownIndex].GetMaxTemp());
        }
        // Solves on the cold side, where SolveCounterFlow solves on the hot side.
        return Solve(work.ColdSide, settings, work, ref lowerTemp, ref upperTemp, isCancelled, upDowns);
    }

    /// <summary>
    /// The side argument is the one whose outlet is varied; lowerTemp and upperTemp are narrowed in
    /// place by each Evaluate call.
    /// </summary>
    private static SolveResult Solve(HeatExchangerSide side, HeatExchangerModel3 settings, HeatExchangerModel model,
        ref Temperature lowerTemp, ref Temperature upperTemp, Func<bool> isCancelled, UpDown[] upDowns)
    {
        int iterations = 0;
        SolveResult result = null;
        int primaryIndex = (int)model.HotSide;
        int secondaryIndex = (int)model.ColdSide;
        int sideIndex = (int)side;
        int otherIndex = sideIndex == 0 ? 1 : 0;
        Fluid fluid = model.Fluids[sideIndex];
        bool isPrimary = model.HotSide == side;
        // Records whether the other side's inlet and outlet carry values; Evaluate uses the inlet
        // flag to classify temperature errors.
        InOut<bool> otherFixed = new InOut<bool>(
            !model.TemperatureStates[otherIndex].Inlet.IsValueOpen,
            !model.TemperatureStates[otherIndex].Outlet.IsValueOpen);

        VaporFraction upperFraction, lowerFraction;
        Temperature phaseStart, phaseEnd;
        // The hot side moves from its inlet quality toward the fluid's minimum quality, and the
        // cold side from its inlet quality toward the maximum. phaseStart and phaseEnd are the
        // temperatures at those two qualities.
        if (isPrimary)
        {
            upperFraction = model.VaporQualities[primaryIndex].Inlet;
            lowerFraction = fluid.MinVaporQuality;
            phaseStart = fluid.GetTemperature(upperFraction);
            phaseEnd = fluid.GetTemperature(lowerFraction);
        }
        else
        {
            lowerFraction = model.VaporQualities[secondaryIndex].Inlet;
            upperFraction = fluid.MaxVaporQuality;
            phaseStart = fluid.GetTemperature(lowerFraction);
            phaseEnd = fluid.GetTemperature(upperFraction);
        }
        // Flags are reset on the base model before any trial is cloned from it, so every trial
        // starts with all flags set.
        model.FlagStates = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
        model.FlagOverrides = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };

        // When the phase-change span starts inside the bounds, its edges are evaluated first.
        // Inside that span the outlet state is set by quality rather than temperature alone.
        if (phaseStart.Between(lowerTemp, upperTemp, false))
        {
            VaporFraction outletFraction = isPrimary ? lowerFraction : upperFraction;
            Temperature outletTemp = fluid.GetTemperature(outletFraction);
            // A set segment outlet caps the probe: the cold side may not be driven above it, nor
            // the hot side below it. The quality is then recomputed from the capped temperature.
            if (!isPrimary && !model.TemperatureSegments[sideIndex].Outlet.IsValueOpen && outletTemp > model.TemperatureSegments[sideIndex].Outlet)
            {
                outletTemp = model.TemperatureSegments[sideIndex].Outlet;
                outletFraction = fluid.GetVaporQuality(outletTemp);
            }
            else if (isPrimary && !model.TemperatureSegments[sideIndex].Outlet.IsValueOpen && outletTemp < model.TemperatureSegments[sideIndex].Outlet)
            {
                outletTemp = model.TemperatureSegments[sideIndex].Outlet;
                outletFraction = fluid.GetVaporQuality(outletTemp);
            }

            HeatExchangerModel trial = model.Clone();
            trial.VaporQualities[sideIndex] = new InOut<VaporFraction>(trial.VaporQualities[sideIndex].Inlet, outletFraction);
            trial.TemperatureStates[sideIndex] = new InOut<Temperature>(trial.TemperatureStates[sideIndex].Inlet, outletTemp);
            Evaluate(side, settings, ref trial, fluid, otherFixed, ref result, ref upperTemp, ref upperFraction, ref lowerTemp, ref lowerFraction, isCancelled);
            iterations++;

            // The second probe runs only if the upper bound has not already settled on phaseStart,
            // the two qualities still differ on a mass basis, and phaseEnd is still inside the
            // narrowed bounds.
            if (!phaseStart.EqualsWithTolerance(upperTemp)
                && upperFraction.Convert(VaporFractionType.Mass, fluid) != lowerFraction.Convert(VaporFractionType.Mass, fluid)
                && phaseEnd.Between(lowerTemp, upperTemp, false))
            {
                // Uses the fractions as updated by the first Evaluate, taking the opposite end
                // from the first probe.
                outletFraction = isPrimary ? upperFraction : lowerFraction;
                outletTemp = fluid.GetTemperature(outletFraction);
                if (!isPrimary && !model.TemperatureSegments[sideIndex].Outlet.IsValueOpen && outletTemp > model.TemperatureSegments[sideIndex].Outlet)
                {
                    outletTemp = model.TemperatureSegments[sideIndex].Outlet;
                    outletFraction = fluid.GetVaporQuality(outletTemp);
                }
                else if (isPrimary && !model.TemperatureSegments[sideIndex].Outlet.IsValueOpen && outletTemp < model.TemperatureSegments[sideIndex].Outlet)
                {
                    outletTemp = model.TemperatureSegments[sideIndex].Outlet;
                    outletFraction = fluid.GetVaporQuality(outletTemp);
                }
                // Skipped when the outlet would equal the inlet, since that trial would carry no
                // heat.
                if (!outletTemp.EqualsWithTolerance(model.TemperatureStates[sideIndex].Inlet))
                {
                    trial = model.Clone();
                    trial.VaporQualities[sideIndex] = new InOut<VaporFraction>(trial.VaporQualities[sideIndex].Inlet, outletFraction);
                    trial.TemperatureStates[sideIndex] = new InOut<Temperature>(trial.TemperatureStates[sideIndex].Inlet, outletTemp);
                    Evaluate(side, settings, ref trial, fluid, otherFixed, ref result, ref upperTemp, ref upperFraction, ref lowerTemp, ref lowerFraction, isCancelled);
                    iterations++;
                }
            }
        }

        bool keepGoing = true;
        do
        {
            HeatExchangerModel midModel = model.Clone();
            // Plain bisection: bounds of 80 and 200 give a trial outlet of 140.
            Temperature midTemp = 0.5 * (lowerTemp + upperTemp);
            SetMidpointOutlet(sideIndex, midModel, midTemp, upperFraction, lowerFraction, phaseStart, phaseEnd);
            Evaluate(side, settings, ref midModel, fluid, otherFixed, ref result, ref upperTemp, ref upperFraction, ref lowerTemp, ref lowerFraction, isCancelled);
            iterations++;
            // The count includes the phase-edge probes, so at most 101 evaluations happen in
            // total.
            if (iterations > 100)
            {
                break;
            }
            // Convergence is only tested when no calculation has succeeded yet or the latest
            // success has a non-negative margin. A negative margin always forces another step.
            if (result == null || result.Solution.Margin >= 0d)
            {
                keepGoing = !IsConverged(model, sideIndex, upperTemp, upperFraction, lowerTemp, lowerFraction);
            }
        } while (keepGoing);

        // Reached when every evaluation threw, including when the iteration cap was hit.
        if (result == null || result.Solution == null)
        {
            throw new WrappedException();
        }
        return result;
    }

    /// <summary>
    /// Inside the phase-change span the outlet quality is bisected instead of the temperature, and
    /// the temperature follows from the fluid. Example: mass qualities 0.2 and 0.8 give 0.5.
    /// Outside the span the midpoint temperature is used directly and the cloned quality is kept.
    /// </summary>
    private static void SetMidpointOutlet(int sideIndex, HeatExchangerModel model, Temperature midTemp,
        VaporFraction firstFraction, VaporFraction secondFraction, Temperature phaseStart, Temperature phaseEnd)
    {
        if (midTemp.Between(phaseStart, phaseEnd, false))
        {
            model.VaporQualities[sideIndex] = new InOut<VaporFraction>(model.VaporQualities[sideIndex].Inlet,
                new VaporFraction(VaporFractionType.Mass,
                    0.5 * (firstFraction.Convert(VaporFractionType.Mass, model.Fluids[sideIndex])
                         + secondFraction.Convert(VaporFractionType.Mass, model.Fluids[sideIndex]))));
            model.TemperatureStates[sideIndex] = new InOut<Temperature>(model.TemperatureStates[sideIndex].Inlet,
                model.Fluids[sideIndex].GetTemperature(model.VaporQualities[sideIndex].Outlet));
        }
        else
        {
            model.TemperatureStates[sideIndex] = new InOut<Temperature>(model.TemperatureStates[sideIndex].Inlet, midTemp);
        }
    }

    private static void Evaluate(HeatExchangerSide side, HeatExchangerModel3 settings, ref HeatExchangerModel model, Fluid fluid,
        InOut<bool> otherFixed, ref SolveResult best, ref Temperature upperTemp, ref VaporFraction upperFraction,
        ref Temperature lowerTemp, ref VaporFraction lowerFraction, Func<bool> isCancelled)
    {
        SolveResult result = null;
        bool exceeded = false;
        // Bounds and the model may be adjusted before the calculation, so the snapshot below holds
        // the adjusted model.
        ArrangementBuilder.AdjustBounds(side, ref model, ref upperTemp, ref upperFraction, ref lowerTemp, ref lowerFraction);
        try
        {
            SolveResult attempt = new SolveResult();
            attempt.Snapshot = model;
            attempt.Solution = CalculationFactory.CreateCalculation(settings, model, isCancelled, true, null, true);
            result = attempt;
            // A margin above settings.Factor means the trial outlet went too far. This flag is
            // what UpdateBounds uses to choose which bound to move.
            exceeded = result.Solution.Margin > settings.Factor;
        }
        catch (CriticalException)
        {
            exceeded = true;
        }
        catch (SeverityException)
        {
            exceeded = false;
        }
        catch (ChainedValidationException)
        {
            exceeded = true;
        }
        catch (HeatImbalanceSecondaryException)
        {
            exceeded = false;
        }
        catch (HeatImbalanceException)
        {
            exceeded = true;
        }
        catch (HeatImbalanceTertiaryException)
        {
            exceeded = true;
        }
        catch (TemperatureRangeException)
        {
            exceeded = true;
        }
        catch (WrappedException)
        {
            exceeded = true;
        }
        catch (TemperatureException ex)
        {
            if (side == model.HotSide)
            {
                if (ex.IsFatal)
                {
                    exceeded = false;
                }
                else
                {
                    exceeded = !otherFixed.Inlet;
                }
            }
            else
            {
                if (ex.IsFatal)
                {
                    exceeded = otherFixed.Inlet;
                }
                else
                {
                    exceeded = false;
                }
            }
        }
        UpdateBounds(side, model, exceeded, ref upperTemp, ref upperFraction, ref lowerTemp, ref lowerFraction);
        // best is overwritten by each successful calculation, so it holds the most recent success
        // rather than the one with the smallest margin.
        if (result != null && result.Solution != null)
        {
            best = result;
        }
    }

    /// <summary>
    /// Pairs the calculation with the exact model it was run on.
    /// </summary>
    internal sealed class SolveResult
    {
        public HeatExchangerModel Snapshot { get; set; }

        public Calculation Solution { get; set; }
    }
}
