/*
 * Drives a two-stream heat exchanger model to a solution by bisecting the unknown outlet
 * temperature of one side between a lower and an upper bound. Each public entry point clones the
 * model, picks which side's outlet is searched, sets the starting bounds from fluid limits or
 * known temperatures, clears the values to be solved for and hands everything to Drive. Drive may
 * make up to two trial evaluations and then repeatedly bisects the bound pair. Each trial goes
 * through Evaluate, which runs the exchanger calculation, maps the margin or the exception type to
 * a direction and narrows the bounds through UpdateBounds. The bounds and the vapor qualities
 * paired with them are shared by reference across these calls and change after every evaluation.
 */
using System;
using System.Linq;
using Common;
using Fluids;
using Measurements;

/// <summary>
/// A class for driving the heat exchanger to a particular goal.
/// </summary>
internal sealed partial class HeatExchangerSolver
{
    /// <summary>
    /// Tolerance of 0.0005 Fahrenheit degrees that IsConverged uses to decide the two temperature
    /// bounds have met.
    /// </summary>
    static TemperatureInterval tic = new TemperatureInterval(TemperatureIntervalType.Fahrenheit, 0.0005);

    /// <summary>
    /// Entry point that supplies an empty two-element UpDown array; pinchTemperature becomes the
    /// lower bound when given, otherwise SolveWithUpDowns derives it from the inlets.
    /// </summary>
    internal static SolverResult Solve(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> stopDriver, Measurements.Temperature pinchTemperature = null)
    {
        Common.UpDown[] inleteta = new Common.UpDown[2];
        return SolveWithUpDowns(exchanger, model, stopDriver, inleteta, pinchTemperature);
    }

    /// <summary>
    /// Searches the hot side's outlet temperature between outlet0Min and the hotter inlet
    /// temperature, with both inlet temperatures taken as known.
    /// </summary>
    internal static SolverResult SolveWithUpDowns(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> stopDriver, UpDown[] inleteta, Measurements.Temperature outlet0Min = null)
    {
        HeatExchangerModel inlet = model.Clone();
        Measurements.Temperature[] inletTemperatures = new Measurements.Temperature[2];
        inletTemperatures[0] = inlet.TemperatureStates[0].Inlet;
        inletTemperatures[1] = inlet.TemperatureStates[1].Inlet;

        // Marks whichever side has the strictly hotter inlet; for inlets of 80 and 20 this gives
        // [true, false], so hotIndex is 0 and coldIndex is 1, while equal inlets give [false,
        // false] and hotIndex falls to 1.
        inlet.SideSwapped = new bool[] { inlet.TemperatureStates[0].Inlet > inlet.TemperatureStates[1].Inlet, inlet.TemperatureStates[1].Inlet > inlet.TemperatureStates[0].Inlet };
        // When the model cannot tell hot from cold, the caller's SideSwapped flags are kept
        // instead of the comparison result.
        if (inlet.HotSide == HeatExchangerSide.Indeterminate || inlet.ColdSide == HeatExchangerSide.Indeterminate)
        {
            inlet.SideSwapped = model.SideSwapped;
        }

        int hotIndex = inlet.SideSwapped[0] ? 0 : 1;
        int coldIndex = inlet.SideSwapped[0] ? 1 : 0;

        // If the pinch outlet temperature has not been established, do so below:
        //
        if (outlet0Min == null)
        {
            // The default lower bound is the colder inlet, passed through SetTemperatureInRange
            // for the hot fluid; an outlet cannot be cooled below the other stream's inlet.
            outlet0Min = Fluid.SetTemperatureInRange(inlet.Fluids[hotIndex], Enumerable.Min(inletTemperatures));
        }
        // The upper bound is the hotter inlet, also adjusted against the hot fluid's range.
        Measurements.Temperature outlet1Max = Fluid.SetTemperatureInRange(inlet.Fluids[hotIndex], Enumerable.Max(inletTemperatures));

        // Both outlets get fresh default values so that only the inlets carry given data into the
        // search.
        inlet.TemperatureStates[0].Outlet = new Measurements.Temperature();
        inlet.TemperatureStates[1].Outlet = new Measurements.Temperature();
        inlet.VaporQualities[0].Outlet = new Measurements.VaporFraction();
        inlet.VaporQualities[1].Outlet = new Measurements.VaporFraction();

        // A hot inlet already at its fluid's minimum temperature or a cold inlet at its fluid's
        // maximum leaves no room to move heat, so the search is refused before it starts.
        if (inlet.TemperatureStates[hotIndex].Inlet == inlet.Fluids[hotIndex].GetMinTemp())
            throw new TemperatureRangeException(inlet.Fluids[hotIndex].Name, true, inlet.Fluids[hotIndex].GetMinTemp());
        if (inlet.TemperatureStates[coldIndex].Inlet == inlet.Fluids[coldIndex].GetMaxTemp())
            throw new TemperatureRangeException(inlet.Fluids[coldIndex].Name, false, inlet.Fluids[coldIndex].GetMaxTemp());

        // The hot side is the one whose outlet Drive searches, between outlet0Min and outlet1Max.
        return Drive(inlet.HotSide, exchanger, inlet, ref outlet0Min, ref outlet1Max, stopDriver, inleteta);
    }

    /// <summary>
    /// Entry point for SolveFromUpDowns with an empty two-element UpDown array.
    /// </summary>
    internal static SolverResult SolveDefault(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> stopDriver)
    {
        Common.UpDown[] inleteta = new Common.UpDown[2];
        return SolveFromUpDowns(exchanger, model, stopDriver, inleteta);
    }

    /// <summary>
    /// Handles a model where one inlet is unknown and the other side's outlet is given, searching
    /// between a lower limit and the known inlet temperature.
    /// </summary>
    internal static SolverResult SolveFromUpDowns(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> stopDriver, UpDown[] inleteta)
    {
        HeatExchangerModel inlet = model.Clone();

        // Side i is the side with a usable inlet: side 1 if side 0's inlet is null or open,
        // otherwise side 0; j is the other side, whose inlet is solved for.
        int i = inlet.TemperatureStates[0].Inlet == null || inlet.TemperatureStates[0].Inlet.IsValueOpen ? 1 : 0;
        int j = i != 0 ? 0 : 1;
        // Flags side i as the swapped side, so the known-inlet side is reported as hot.
        inlet.SideSwapped = new bool[] { i == 0, i == 1 };
        Fluids.Fluid fluidI = inlet.Fluids[i];
        Fluids.Fluid fluidJ = inlet.Fluids[j];
        // For counter-current flow the lower bound is the higher of the two fluids' minimum
        // temperatures; otherwise it is side j's given outlet.
        Measurements.Temperature outlet1Min = inlet.FlowDirection == FlowDirectionFluid.CounterCurrent ?
            Enumerable.Max(new Measurements.Temperature[] { fluidI.GetMinTemp(), fluidJ.GetMinTemp() }) :
            inlet.TemperatureStates[j].Outlet;

        outlet1Min = Fluids.Fluid.SetTemperatureInRange(fluidI, outlet1Min);
        // No need to set the temperature in range of its own fluid - this method
        // only makes use of the relative quality of the 2 fluids, and not the
        // fraction of vapor. Thus the difference between the fluid temperatures
        // is really the driven property, while simply setting the result temperature
        // in its range with its own fluid ensures that a temperature is obtained
        // that is valid.
        Measurements.Temperature outlet0Max = inlet.TemperatureStates[i].Inlet;

        // Side i's outlet and side j's inlet are the unknowns, so both are reset before driving.
        inlet.TemperatureStates[i].Outlet = new Measurements.Temperature();
        inlet.VaporQualities[i].Outlet = new Measurements.VaporFraction();
        inlet.TemperatureStates[j].Inlet = new Measurements.Temperature();
        inlet.VaporQualities[j].Inlet = new Measurements.VaporFraction();

        // Stops early when the known inlet sits at its fluid's minimum or side j's outlet sits at
        // its fluid's minimum.
        if (inlet.TemperatureStates[i].Inlet == inlet.Fluids[i].GetMinTemp()) throw new TemperatureRangeException(inlet.Fluids[i].Name, true, inlet.Fluids[i].GetMinTemp());
        if (inlet.TemperatureStates[j].Outlet == inlet.Fluids[j].GetMinTemp()) throw new TemperatureRangeException(inlet.Fluids[j].Name, false, inlet.Fluids[j].GetMinTemp());

        // outlet1Min goes in as the lower bound temperature0 and the known inlet outlet0Max as the
        // upper bound temperature1.
        return Drive(inlet.HotSide, exchanger, inlet, ref outlet1Min, ref outlet0Max, stopDriver, inleteta);
    }

    /// <summary>
    /// Entry point for SolveAlternateFromUpDowns with an empty two-element UpDown array.
    /// </summary>
    internal static SolverResult SolveAlternate(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> stopDriver)
    {
        Common.UpDown[] inleteta = new Common.UpDown[2];
        return SolveAlternateFromUpDowns(exchanger, model, stopDriver, inleteta);
    }

    /// <summary>
    /// Mirror of SolveFromUpDowns in which side j is flagged as swapped and the cold side's outlet
    /// is the one searched.
    /// </summary>
    internal static SolverResult SolveAlternateFromUpDowns(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> stopDriver, UpDown[] inleteta)
    {
        HeatExchangerModel inlet = model.Clone();

        // Chooses the sides exactly as in SolveFromUpDowns: i has the usable inlet and j is the
        // other side.
        int i = inlet.TemperatureStates[0].Inlet == null || inlet.TemperatureStates[0].Inlet.IsValueOpen ? 1 : 0;
        int j = i != 0 ? 0 : 1;
        // Flags side j instead of side i, which reverses which side the model reports as hot
        // compared with SolveFromUpDowns.
        inlet.SideSwapped = new bool[] { j == 0, j == 1 };
        Fluids.Fluid fluidJ = inlet.Fluids[j];
        Fluids.Fluid fluidI = inlet.Fluids[i];
        // The known inlet of side i is the lower bound here.
        Measurements.Temperature outlet1Min = inlet.TemperatureStates[i].Inlet;
        // For counter-current flow the upper bound is the lower of the two fluids' maximum
        // temperatures; otherwise it is side j's given outlet, then adjusted through
        // SetTemperatureInRange for fluid j.
        Measurements.Temperature outlet0Max = inlet.FlowDirection == FlowDirectionFluid.CounterCurrent ?
            Enumerable.Min(new Measurements.Temperature[] { fluidJ.GetMaxTemp(), fluidI.GetMaxTemp() }) :
            inlet.TemperatureStates[j].Outlet;

        outlet0Max = Fluids.Fluid.SetTemperatureInRange(fluidJ, outlet0Max);

        inlet.TemperatureStates[j].Inlet = new Measurements.Temperature();
        inlet.VaporQualities[j].Inlet = new Measurements.VaporFraction();
        inlet.TemperatureStates[i].Outlet = new Measurements.Temperature();
        inlet.VaporQualities[i].Outlet = new Measurements.VaporFraction();

        // Stops early when side j's outlet or side i's inlet already sits at its fluid's maximum
        // temperature.
        if (inlet.TemperatureStates[j].Outlet == inlet.Fluids[j].GetMaxTemp()) throw new TemperatureRangeException(inlet.Fluids[j].Name, true, inlet.Fluids[j].GetMaxTemp());
        if (inlet.TemperatureStates[i].Inlet == inlet.Fluids[i].GetMaxTemp()) throw new TemperatureRangeException(inlet.Fluids[i].Name, false, inlet.Fluids[i].GetMaxTemp());

        // Drives the cold side rather than the hot side.
        return Drive(inlet.ColdSide, exchanger, inlet, ref outlet1Min, ref outlet0Max, stopDriver, inleteta);
    }

    /// <summary>
    /// Bisects the outlet temperature of outletKnownSide between temperature0 and temperature1,
    /// returning the last result whose calculation gave a Solution or throwing NoSolutionException
    /// when none did.
    /// </summary>
    static private SolverResult Drive(HeatExchangerSide outletKnownSide, HeatExchanger exchanger, HeatExchangerModel inlet, ref Measurements.Temperature temperature0,
        ref Measurements.Temperature temperature1, Func<bool> stopDriver, UpDown[] inleteta)
    {
        int hotIndex = (int)inlet.HotSide;
        int coldIndex = (int)inlet.ColdSide;
        // sameIndex is the side being searched and otherIndex the opposite side; the fluid below
        // is always the searched side's fluid.
        int sameIndex = (int)outletKnownSide;
        int otherIndex = sameIndex != 0 ? 0 : 1;


        // Fluids:
        //
        Fluids.Fluid fluid = inlet.Fluids[sameIndex];
        // True when the searched side is the hot side; this decides which quality bounds and which
        // direction of clamping apply.
        bool sameSides = inlet.HotSide == outletKnownSide;
        // Records whether the opposite side's inlet and outlet are given; Evaluate uses the inlet
        // flag to steer the bounds when a property goes out of range.
        InOut<bool> isValueFixed = new InOut<bool>(!inlet.TemperatureStates[otherIndex].Inlet.IsValueOpen,
                                                   !inlet.TemperatureStates[otherIndex].Outlet.IsValueOpen);


        // Select vapor quality parameters:
        //
        Measurements.VaporFraction workVaporQuality;
        Measurements.VaporFraction vaporQualityForOther;
        Measurements.Temperature tempThis;
        Measurements.Temperature tempOther;
        // On the hot side the quality bounds run from the hot inlet's quality down to the fluid's
        // minimum quality, with tempThis and tempOther as the matching temperatures.
        if (sameSides)
        {
            workVaporQuality = inlet.VaporQualities[hotIndex].Inlet;
            vaporQualityForOther = fluid.MinVaporQuality;
            tempThis = fluid.GetTemperature(workVaporQuality);
            tempOther = fluid.GetTemperature(vaporQualityForOther);
        }
        else
        {
            // On the cold side the quality bounds run from the cold inlet's quality up to the
            // fluid's maximum quality.
            vaporQualityForOther = inlet.VaporQualities[coldIndex].Inlet;
            workVaporQuality = fluid.MaxVaporQuality;
            tempThis = fluid.GetTemperature(vaporQualityForOther);
            tempOther = fluid.GetTemperature(workVaporQuality);
        }


        // Setup unknown driving variables:
        //
        inlet.FlagStates = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
        inlet.FlagOverrides = new InOut<bool>[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
        // Counts evaluations across the trial phase and the bisection loop; the bisection stops
        // once this passes 100.
        int num = 0;
        SolverResult result = null;


        // If in the range (i.e. there is no crossing here):
        //
        if (tempThis.Between(temperature0, temperature1, false))
        {
            // The first trial uses the far quality limit: the minimum quality on the hot side or
            // the maximum quality on the cold side.
            Measurements.VaporFraction workWith = sameSides ? vaporQualityForOther : workVaporQuality;
            Measurements.Temperature tempTry = fluid.GetTemperature(workWith);

            // A given segment outlet caps the trial: on the cold side it may not be exceeded and
            // on the hot side it may not be undercut, and the quality is recomputed from the
            // capped temperature.
            if (!sameSides && !inlet.TemperatureSegments[sameIndex].Outlet.IsValueOpen && tempTry > inlet.TemperatureSegments[sameIndex].Outlet)
            {
                tempTry = inlet.TemperatureSegments[sameIndex].Outlet;
                workWith = fluid.GetVaporQuality(tempTry);
            }
            else if (sameSides && !inlet.TemperatureSegments[sameIndex].Outlet.IsValueOpen && tempTry < inlet.TemperatureSegments[sameIndex].Outlet)
            {
                tempTry = inlet.TemperatureSegments[sameIndex].Outlet;
                workWith = fluid.GetVaporQuality(tempTry);
            }

            // Every path through this body ends in a break, so it makes one trial evaluation and
            // at most one more before bisection starts.
            while (true)
            {
                HeatExchangerModel tryInlet = inlet.Clone();

                tryInlet.VaporQualities[sameIndex] = new InOut<Measurements.VaporFraction>(tryInlet.VaporQualities[sameIndex].Inlet, workWith);
                tryInlet.TemperatureStates[sameIndex] = new InOut<Measurements.Temperature>(tryInlet.TemperatureStates[sameIndex].Inlet, tempTry);
                Evaluate(outletKnownSide, exchanger, ref tryInlet, fluid, isValueFixed, ref result, ref temperature1,
                    ref workVaporQuality, ref temperature0, ref vaporQualityForOther, stopDriver);
                num++;

                // Stops trying when the upper bound has been pulled back to the inlet-end
                // temperature.
                if (tempThis.EqualsWithTolerance(temperature1)) break;

                // Equal mass-based quality bounds leave no quality interval to search.
                if (workVaporQuality.Convert(VaporFractionType.Mass, fluid) ==
                    vaporQualityForOther.Convert(VaporFractionType.Mass, fluid)) break;

                // When the far-limit temperature has dropped out of the bound pair, a second trial
                // would add nothing.
                if (!tempOther.Between(temperature0, temperature1, false)) break;

                // The second trial starts from the quality bound that the first evaluation just
                // updated.
                workWith = sameSides ? workVaporQuality : vaporQualityForOther;

                tempTry = fluid.GetTemperature(workWith);
                if (!sameSides && !inlet.TemperatureSegments[sameIndex].Outlet.IsValueOpen && tempTry > inlet.TemperatureSegments[sameIndex].Outlet)
                {
                    tempTry = inlet.TemperatureSegments[sameIndex].Outlet;
                    workWith = fluid.GetVaporQuality(tempTry);
                }
                else if (sameSides && !inlet.TemperatureSegments[sameIndex].Outlet.IsValueOpen && tempTry < inlet.TemperatureSegments[sameIndex].Outlet)
                {
                    tempTry = inlet.TemperatureSegments[sameIndex].Outlet;
                    workWith = fluid.GetVaporQuality(tempTry);
                }

                // Skips the second evaluation when the trial temperature equals the searched
                // side's inlet, which would be a zero-duty exchanger.
                if (!tempTry.EqualsWithTolerance(inlet.TemperatureStates[sameIndex].Inlet))
                {
                    tryInlet = inlet.Clone();

                    tryInlet.VaporQualities[sameIndex] = new InOut<Measurements.VaporFraction>(tryInlet.VaporQualities[sameIndex].Inlet, workWith);
                    tryInlet.TemperatureStates[sameIndex] = new InOut<Measurements.Temperature>(tryInlet.TemperatureStates[sameIndex].Inlet, tempTry);

                    Evaluate(outletKnownSide, exchanger, ref tryInlet, fluid, isValueFixed, ref result, ref temperature1,
                        ref workVaporQuality, ref temperature0, ref vaporQualityForOther, stopDriver);
                    num++;
                }
                break;
            }
        }

        // Adjust all necessary values:
        //
        bool sameOutlet = true;
        // Each pass tries the midpoint of the current bounds; for bounds of 100 and 140 it tries
        // 120, and if Evaluate moves the upper bound there the next pass tries 110.
        while (true)
        {
            HeatExchangerModel outlet = inlet.Clone();
            // Works out the midpoint of the two temperature bounds with Temperature arithmetic.
            Measurements.Temperature tempMidpoint = 0.5 * (temperature0 + temperature1);

            // The fixed pair tempThis and tempOther, not the moving bounds, decides whether the
            // midpoint may be set through vapor quality.
            Bisect(sameIndex, outlet, tempMidpoint, workVaporQuality, vaporQualityForOther, tempThis, tempOther);
            Evaluate(outletKnownSide, exchanger, ref outlet, fluid, isValueFixed, ref result, ref temperature1,
                ref workVaporQuality, ref temperature0, ref vaporQualityForOther, stopDriver);
            if (++num > 100) break; // Safety catch against infinite looping - would almost certainly never be needed.
            // Convergence is only checked when there is no result yet or the latest margin is
            // non-negative; a negative margin keeps bisecting until the count limit.
            if (result == null || result.Solution.Margin >= 0.0)
            {
                sameOutlet = !IsConverged(inlet, sameIndex, temperature1, workVaporQuality, temperature0, vaporQualityForOther);
            }
            if (!sameOutlet) break;
        }

        // Running out of iterations is not an error by itself; only having no successful
        // calculation is.
        if (result == null || result.Solution == null) throw new NoSolutionException();

        return result;
    }

    /// <summary>
    /// Converged means the two temperature bounds agree within tic and, when both qualities are
    /// given, their mass fractions agree within 0.00001.
    /// </summary>
    static private bool IsConverged(HeatExchangerModel inlet, int lid, Measurements.Temperature tempTarget, Measurements.VaporFraction vqThis, Measurements.Temperature tempOther, Measurements.VaporFraction vqOther)
    {
        // Bounds further apart than 0.0005 degrees Fahrenheit always mean not converged, whatever
        // the qualities are.
        if (!tempTarget.EqualsWithTolerance(tempOther, tic)) return false;

        // An open quality cannot be compared, so temperature agreement alone counts as
        // convergence.
        if (vqThis.IsValueOpen) return true;

        if (vqOther.IsValueOpen) return true;

        if (FloatComparer.AreAlike(vqThis.Convert(VaporFractionType.Mass, inlet.Fluids[lid]), vqOther.Convert(VaporFractionType.Mass, inlet.Fluids[lid]), 1.0 / 100000.0)) return true;

        return false;
    }

    /// <summary>
    /// Sets the trial outlet of side lid for the target temperature, either through the mid-quality
    /// or directly.
    /// </summary>
    static private void Bisect(int lid, HeatExchangerModel outlet, Measurements.Temperature tempTarget, Measurements.VaporFraction vqThis, Measurements.VaporFraction vqOther, Measurements.Temperature bound0, Measurements.Temperature bound1)
    {
        // Inside the quality-defined temperature range the outlet is placed by quality, which also
        // fixes the vapor fraction where the temperature alone would not.
        bool between = tempTarget.Between(bound0, bound1, false);
        if (between)
        {
            // Averages the two quality bounds as mass fractions; bounds of 0.2 and 0.6 give 0.4,
            // and the outlet temperature is then read back from the fluid at that quality.
            Measurements.VaporFraction vqmid = new Measurements.VaporFraction(VaporFractionType.Mass,
                0.5 * (vqThis.Convert(VaporFractionType.Mass, outlet.Fluids[lid])
                + vqOther.Convert(VaporFractionType.Mass, outlet.Fluids[lid])));
            outlet.VaporQualities[lid] = new InOut<Measurements.VaporFraction>(outlet.VaporQualities[lid].Inlet, vqmid);
            outlet.TemperatureStates[lid] = new InOut<Measurements.Temperature>(outlet.TemperatureStates[lid].Inlet, outlet.Fluids[lid].GetTemperature(outlet.VaporQualities[lid].Outlet));
        }
        else
        {
            // Attempt to get as close as we can within the constraints:
            //
            outlet.TemperatureStates[lid] = new InOut<Measurements.Temperature>(outlet.TemperatureStates[lid].Inlet, tempTarget);
        }
    }

    /// <summary>
    /// Runs one trial model, narrows the shared bounds in the direction the outcome calls for and
    /// keeps the trial as the result when it produced a Solution.
    /// </summary>
    static private void Evaluate(HeatExchangerSide outletKnownSide, HeatExchanger exchanger, ref HeatExchangerModel outlet, Fluids.Fluid fluid, InOut<bool> isValueFixed,
        ref SolverResult result, ref Measurements.Temperature temperature1, ref Measurements.VaporFraction workVaporQuality,
        ref Measurements.Temperature temperature0, ref Measurements.VaporFraction vaporQualityForOther, Func<bool> stopDriver)
    {
        //Exception safety:
        //
        SolverResult iter1 = null;
        // Direction flag: true moves the upper bound (temperature1 and workVaporQuality) to this
        // trial, and false moves the lower bound.
        bool newI = false;
        // Called before the try block, so exceptions it throws reach Drive's caller instead of
        // steering the bounds; it can also change the model and all four bounds by reference.
        ExchangerSegment2.ResolveUnitPass(outletKnownSide, ref outlet, ref temperature1, ref workVaporQuality, ref temperature0, ref vaporQualityForOther);
        try
        {
            SolverResult iter = new SolverResult
            {
                Network = outlet,
                Solution = ExchangerCalculator.CalculateExchanger(exchanger, outlet, stopDriver, true, null, true)
            };
            iter1 = iter;
            // A margin above the exchanger's Oversurface moves the upper bound (temperature1 and
            // workVaporQuality) to this try. Otherwise the lower bound moves.
            newI = iter1.Solution.Margin > exchanger.Oversurface;
        }
        catch (InvalidStateException)
        {
            // Each caught failure type has a fixed direction: convergence and
            // heat-imbalance-detected failures move the lower bound, the other listed failures
            // move the upper bound, and exception types not listed here propagate.
            newI = true;
        }
        catch (ConvergenceException)
        {
            newI = false;
        }
        catch (CalculationException)
        {
            newI = true;
        }
        catch (HeatImbalanceDetectedException)
        {
            newI = false;
        }
        catch (HeatImbalanceException)
        {
            newI = true;
        }
        catch (HeatImbalanceReportedException)
        {
            newI = true;
        }
        catch (TemperatureRangeException)
        {
            newI = true;
        }
        catch (NoSolutionException)
        {
            newI = true;
        }
        catch (PropertyRangeException ex)
        {
            // When the hot side is searched, a maximum-limit violation moves the upper bound
            // unless the opposite inlet is given; a minimum-limit violation always moves the lower
            // bound.
            if (outletKnownSide == outlet.HotSide)
            {
                newI = ex.IsMinimum ? false : isValueFixed.Inlet ? false : true;
            }
            else
            {
                // When the cold side is searched, only a minimum-limit violation with a given
                // opposite inlet moves the upper bound; every other case moves the lower bound.
                newI = ex.IsMinimum ? isValueFixed.Inlet ? true : false : false;
            }
        }
        // The bounds move even when the calculation failed, so the next midpoint moves away from
        // the failing region.
        UpdateBounds(outletKnownSide, outlet, newI, ref temperature1, ref workVaporQuality, ref temperature0, ref vaporQualityForOther);

        // iter1 is only set when the calculation returned, so failed trials never replace an
        // earlier result.
        if (iter1 != null) if (iter1.Solution != null) result = iter1;
    }

    /// <summary>
    /// Moves one bound pair to the trial outlet of the searched side: otherFluid true replaces
    /// temperature1 and workVaporQuality, false replaces temperature0 and vaporQualityForOther.
    /// </summary>
    static private void UpdateBounds(HeatExchangerSide outletKnownSide, HeatExchangerModel inlet, bool otherFluid, ref Measurements.Temperature temperature1, ref Measurements.VaporFraction workVaporQuality,
        ref Measurements.Temperature temperature0, ref Measurements.VaporFraction vaporQualityForOther)
    {
        int hotIndex = (int)inlet.HotSide, coldIndex = (int)inlet.ColdSide;
        // Anything other than the hot side being searched uses the cold index.
        if (outletKnownSide == inlet.HotSide)
        {
            if (otherFluid)
            {
                temperature1 = inlet.TemperatureStates[hotIndex].Outlet;
                workVaporQuality = inlet.VaporQualities[hotIndex].Outlet;
            }
            else
            {
                temperature0 = inlet.TemperatureStates[hotIndex].Outlet;
                vaporQualityForOther = inlet.VaporQualities[hotIndex].Outlet;
            }
        }
        else
        {
            if (otherFluid)
            {
                temperature1 = inlet.TemperatureStates[coldIndex].Outlet;
                workVaporQuality = inlet.VaporQualities[coldIndex].Outlet;
            }
            else
            {
                temperature0 = inlet.TemperatureStates[coldIndex].Outlet;
                vaporQualityForOther = inlet.VaporQualities[coldIndex].Outlet;
            }
        }
    }

    /// <summary>
    /// Pairs the model that was evaluated with the calculation produced for it.
    /// </summary>
    internal sealed class SolverResult
    {
        /// <summary>
        /// The trial model whose outlets produced Solution.
        /// </summary>
        public HeatExchangerModel Network { get; set; }

        /// <summary>
        /// The exchanger calculation for Network; Drive throws NoSolutionException when this is
        /// null.
        /// </summary>
        public Calculation Solution { get; set; }
    }
}
