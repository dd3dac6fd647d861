/*
 * Works out section-by-section heated-side states for a heat exchanger whose sides are split into
 * sections, and rates multi-pass exchangers. BuildSegments cuts the model into sections by the two
 * sides' mass-flow factors, gives each section a direction pair and a share of each side's flow,
 * and seeds the first section's known ends from the model. CombineColumnSections merges
 * neighbouring sections whose direction pairs match. AdjustAllSteamSuperheated writes a
 * heated-side end state into a section and into the same-direction sections after it, using
 * AssignTemperAndVaporQual to pick the end. ComputeEffectiveness gives a log mean temperature
 * difference correction, and Solve applies a multi-pass factor to a heat-unit rating.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Common;
using Measurements;
using Fluids;

#endregion Using Directives

internal static class HeatExchangerSolver2
{
    #region Private Methods

    /// <summary>
    /// Finds the heated side's boundary state for originalSection and writes it into that section
    /// and into the following sections that share its heated-side direction. allSections1 holds the
    /// nodes gathered on that side. With one node, that node's own end is used directly. With more,
    /// the state is solved across their summed duty change and mass flow.
    /// </summary>
    private static void AdjustAllSteamSuperheated(
        HeatExchangerModel model,
        List<StreamNode> allSections1,
        List<StreamSet> allSections2,
        int originalSectionIndex,
        StreamSet originalSection,
        int heatedSideIndex,
        bool counterCurrent,
        Fluid fluid,
        bool ignoreVaporQuality)
    {
        Temperature inlet = null;
        VaporFraction inletVaporFraction = null;
        bool soveLeftOnAllNext = false;

        // A co-current call is switched to counter-current only in a counter-current model, and
        // only when every section after originalSectionIndex keeps one heated-side direction. With
        // fewer than two sections after it, the loop does not run and the flag stays false.
        if (model.FlowDirection == FlowDirectionFluid.CounterCurrent)
        {
            if (counterCurrent == false)
            {
                //If all following sections of the heated fluid flow the same way in a counter current exchanger, set to counter current.
                for (int i = originalSectionIndex + 1; i < allSections2.Count - 1; i++)
                {
                    // Any one adjacent pair that differs ends the scan with the flag false, so a
                    // true result needs every pair to match.
                    if (allSections2[i].UpDowns[heatedSideIndex] == allSections2[i + 1].UpDowns[heatedSideIndex])
                    {
                        soveLeftOnAllNext = true;
                    }
                    else
                    {
                        soveLeftOnAllNext = false;
                        break;
                    }
                }

                if (soveLeftOnAllNext == true)
                {
                    counterCurrent = true;
                }
            }
        }

        // With one node, counter-current takes the node's outlet and co-current takes its inlet.
        // soveLeftOnAllNext is not consulted in this branch.
        if (allSections1.Count == 1)
        {
            if (counterCurrent == true)
            {
                var section1 = allSections1[0];
                inlet = section1.Temperatures.Outlet;
                inletVaporFraction = section1.VaporFractions.Outlet;
            }
            else
            {
                var section1 = allSections1[0];
                inletVaporFraction = section1.VaporFractions.Inlet;
                inlet = section1.Temperatures.Inlet;
            }
        }
        else if (soveLeftOnAllNext == true)
        {
            // When the rest of the heated side runs one way, the model's own heated-side inlet is
            // used, cloned rather than shared with the model.
            inlet = model.TemperatureStates[heatedSideIndex].Inlet.Clone();
            inletVaporFraction = model.VaporQualities[heatedSideIndex].Inlet.Clone();
        }
        else
        {
            Temperature outlet = null;
            VaporFraction outletVaporFraction = null;
            // The nodes are treated as one: for example, two nodes with duty changes of 50 and 30
            // give 80 units, solved over their combined mass flow.
            HeatUnit totalDutyChange = Measurement.Sum<StreamNode, HeatUnit>(
                allSections1,
                section => section.DutyChange);
            MassFlow totalMassFlow = Measurement.Sum<StreamNode, MassFlow>(
                allSections1,
                section => section.MassFlow);

            // The known end is the first node's inlet for counter-current and its outlet for
            // co-current, the opposite end from the one-node branch above.
            if (counterCurrent == true)
            {
                var section1 = allSections1[0];
                outlet = section1.Temperatures.Inlet;
                outletVaporFraction = section1.VaporFractions.Inlet;
            }
            else
            {
                var section1 = allSections1[0];
                outlet = section1.Temperatures.Outlet;
                outletVaporFraction = section1.VaporFractions.Outlet;
            }

            // For a single-phase fluid, temperature is solved first and the vapor quality is then
            // read from it. Otherwise PhaseCalculator solves both together, also using the known
            // end's vapor fraction.
            if (fluid.IsSinglePhase == true)
            {
                inlet = HeatBalanceCalculator.CalculateOutletTemperature(
                    fluid,
                    outlet,
                    totalDutyChange,
                    totalMassFlow,
                    counterCurrent == false,
                    ignoreVaporQuality,
                    null);

                inletVaporFraction = fluid.GetVaporQuality(inlet);
            }
            else
            {
                PhaseCalculator.SolveVaporState(
                    fluid,
                    outletVaporFraction,
                    outlet,
                    totalDutyChange,
                    totalMassFlow,
                    counterCurrent == false,
                    ignoreVaporQuality,
                    out inletVaporFraction,
                    out inlet);
            }
        }

        // The same inlet and inletVaporFraction values go into originalSection and into each
        // matched section after it.
        AssignTemperAndVaporQual(originalSection, heatedSideIndex, counterCurrent, inlet, inletVaporFraction);

        // Starts one past originalSectionIndex and stops at the first section whose heated-side
        // direction differs from originalSection's.
        for (var j = originalSectionIndex + 1; j < allSections2.Count; j++)
        {
            var section2 = allSections2[j];

            if (section2.UpDowns[heatedSideIndex] != originalSection.UpDowns[heatedSideIndex])
            {
                break;
            }

            AssignTemperAndVaporQual(section2, heatedSideIndex, counterCurrent, inlet, inletVaporFraction);
        }

        // Clear empties the caller's own list object, so the next call sees only nodes added after
        // this one.
        allSections1.Clear();
    }

    //Assigns the temperature and vapor fraction to the inlet or the outlet of the section's heated side.
    private static void AssignTemperAndVaporQual(
        StreamSet originalSection, 
        int heatedSideIndex, 
        bool counterCurrent, 
        Temperature inlet, 
        VaporFraction inletVaporFraction)
    {
        // Co-current keeps the inlet and writes the value into the outlet; counter-current writes
        // it into the inlet and keeps the outlet. A new InOut pair is built each time rather than
        // one end being set on the existing pair.
        if (counterCurrent == false)
        {
            originalSection.Temperatures[heatedSideIndex] = new InOut<Temperature>(
                originalSection.Temperatures[heatedSideIndex].Inlet,
                inlet);

            originalSection.VaporFractions[heatedSideIndex] = new InOut<VaporFraction>(
                originalSection.VaporFractions[heatedSideIndex].Inlet,
                inletVaporFraction);
        }
        else
        {
            originalSection.Temperatures[heatedSideIndex] = new InOut<Temperature>(
                inlet,
                originalSection.Temperatures[heatedSideIndex].Outlet);

            originalSection.VaporFractions[heatedSideIndex] = new InOut<VaporFraction>(
                inletVaporFraction,
                originalSection.VaporFractions[heatedSideIndex].Outlet);
        }
    }

    //Matches up the Temprature and mass flow on the heated side with the hot side.
    internal static List<StreamSet> BuildSegments(HeatExchangerModel ss, int[] massFlowFactors)
    {
        var result = new List<StreamSet>();
        // leastCommonFactor is the number of sections built below and the divisor for each side's
        // flow share and direction index.
        var leastCommonFactor = FloatComparer.LeastCommonFactorWithIndexSkipZeros(massFlowFactors[0], massFlowFactors[1]);

        //Populate the Total Sections
        var sidesUpDown = CopyHelper.GetPipesUpDown(ss.SideSwapped, ss.FlowDirection, massFlowFactors);

        var solvesLeft = CopyHelper.GetSectionSolvesLeft(ss.SideSwapped, ss.FlowDirection, massFlowFactors);

        // When the two sides' solvesLeft inlets differ, one side's direction list is reversed:
        // side 0's when side 1's inlet and outlet entries are equal, otherwise side 1's.
        if (solvesLeft[0].Inlet != solvesLeft[1].Inlet)
        {
            if (solvesLeft[1].Inlet == solvesLeft[1].Outlet)
            {
                sidesUpDown[0].Reverse();
            }
            else
            {
                sidesUpDown[1].Reverse();
            }
        }

        for (var i = 0; i < leastCommonFactor; i++)
        {
            //Orientation
            var side0UpDown = sidesUpDown[0][(massFlowFactors[0] * i) / leastCommonFactor];
            // Integer division maps section i to an entry of each side's list. For example, with
            // factors 2 and 3 and leastCommonFactor 6, section 4 reads side 0 entry 8/6 = 1 and
            // side 1 entry 12/6 = 2. The index always stays below that side's factor, so each list
            // needs at least that many entries.
            var side1UpDown = sidesUpDown[1][(massFlowFactors[1] * i) / leastCommonFactor];

            // Every section starts with Index 1, which CombineColumnSections raises by one for
            // each row merged into it. With factor 2 and leastCommonFactor 6, each section gets a
            // third of that side's stream mass flow.
            result.Add(new StreamSet()
            {
                UpDowns = new UpDown[] { side0UpDown, side1UpDown },
                MassFlows = new MassFlow[] 
                {   //Each side's flow is split by its factor over the number of sections
                    (ss.StreamMassFlows[0] * massFlowFactors[0]) / leastCommonFactor,
                    (ss.StreamMassFlows[1] * massFlowFactors[1]) / leastCommonFactor },
                Index = 1
            });
        }

        //Populate the inlet and outlet states of the first section
        var firstSection = result[0];

        // With a single section, the model's TemperatureStates and VaporQualities arrays are
        // assigned directly, so writing a section end also replaces the entry in the model's
        // array.
        if (leastCommonFactor == 1)
        {
            firstSection.Temperatures = ss.TemperatureStates;
            firstSection.VaporFractions = ss.VaporQualities;
        }
        else if (solvesLeft[0].Inlet == solvesLeft[1].Inlet)
        {
            // Only the ends fixed by the model are filled, and each side's unknown end gets a new
            // empty value. Here both sides' solvesLeft inlets match, so both inlets are known.
            firstSection.Temperatures[0] = new InOut<Temperature>(ss.TemperatureStates[0].Inlet, new Temperature());
            firstSection.VaporFractions[0] = new InOut<VaporFraction>(ss.VaporQualities[0].Inlet, new VaporFraction());
            firstSection.Temperatures[1] = new InOut<Temperature>(ss.TemperatureStates[1].Inlet, new Temperature());
            firstSection.VaporFractions[1] = new InOut<VaporFraction>(ss.VaporQualities[1].Inlet, new VaporFraction());
        }
        else if (solvesLeft[0].Inlet == solvesLeft[1].Outlet)
        {
            // Side 0's inlet and side 1's outlet are taken from the model.
            firstSection.Temperatures[0] = new InOut<Temperature>(ss.TemperatureStates[0].Inlet, new Temperature());
            firstSection.VaporFractions[0] = new InOut<VaporFraction>(ss.VaporQualities[0].Inlet, new VaporFraction());
            firstSection.Temperatures[1] = new InOut<Temperature>(new Temperature(), ss.TemperatureStates[1].Outlet);
            firstSection.VaporFractions[1] = new InOut<VaporFraction>(new VaporFraction(), ss.VaporQualities[1].Outlet);
        }
        else
        {
            // Remaining case: side 0's outlet and side 1's inlet are taken from the model.
            firstSection.Temperatures[0] = new InOut<Temperature>(new Temperature(), ss.TemperatureStates[0].Outlet);
            firstSection.VaporFractions[0] = new InOut<VaporFraction>(new VaporFraction(), ss.VaporQualities[0].Outlet);
            firstSection.Temperatures[1] = new InOut<Temperature>(ss.TemperatureStates[1].Inlet, new Temperature());
            firstSection.VaporFractions[1] = new InOut<VaporFraction>(ss.VaporQualities[1].Inlet, new VaporFraction());
        }

        return result;
    }

    /// <summary>
    /// Only neighbours are merged. Directions A, A, B, A give three sections, the first carrying
    /// the two rows' summed flows and an Index raised by one. An empty input list makes the [0]
    /// read throw ArgumentOutOfRangeException.
    /// </summary>
    private static List<StreamSet> CombineColumnSections(List<StreamSet> unCombinedSections)
    {
        //Combine adjacent rows with the same flow directions into larger segments.
        var combinedSections = new List<StreamSet>();

        var currentSection = unCombinedSections[0].Clone();
        combinedSections.Add(currentSection);

        for (int i = 1; i < unCombinedSections.Count; i++)
        {
            StreamSet sect = unCombinedSections[i];

            //If both sides' pipes flow in the same directions then...
            if (currentSection.UpDowns[0] == sect.UpDowns[0] &&
                currentSection.UpDowns[1] == sect.UpDowns[1])
            {
                //Add the flow on the current pipe.
                var ceFlows = currentSection.MassFlows;
                var sectFlows = sect.MassFlows;

                ceFlows[0] = ceFlows[0] + sectFlows[0];
                ceFlows[1] = ceFlows[1] + sectFlows[1];

                //Notify that it is a consequent row of the same flow.
                currentSection.Index += 1;
            }
            else
            {
                //Else different flow, start on a new section.
                currentSection = sect.Clone();
                combinedSections.Add(currentSection);
            }
        }

        return combinedSections;
    }

    //Correction factor of the log mean temperature difference; -2 when it is out of the usable range.
    internal static double ComputeEffectiveness(BaseExchanger exchanger, HeatExchangerModel ss)
    {
        // The result stays 1, meaning no correction, when either fluid has IsFluidHackSteam set or
        // both sides' SideFactors sums are equal.
        double result = 1;
        var sideSums = new double[2];

        sideSums[0] = exchanger.SideFactors[0][0] + exchanger.SideFactors[0][1];
        sideSums[1] = exchanger.SideFactors[1][0] + exchanger.SideFactors[1][1];

        if (ss.Fluids[0].IsFluidHackSteam == false &&
            ss.Fluids[1].IsFluidHackSteam == false &&
            sideSums[0] != sideSums[1])
        {
            int greaterSide;
            int smallerSide;

            // The side with the larger SideFactors sum is the greater side. Its temperature change
            // over the inlet difference between the sides gives P, and differences is the smaller
            // side's change over the greater side's.
            if (sideSums[0] > sideSums[1])
            {
                greaterSide = 0;
                smallerSide = 1;
            }
            else
            {
                greaterSide = 1;
                smallerSide = 0;
            }

            var difference = new TemperatureInterval[2];

            difference[greaterSide] = ss.TemperatureStates[greaterSide].Inlet - ss.TemperatureStates[greaterSide].Outlet;
            difference[smallerSide] = ss.TemperatureStates[smallerSide].Inlet - ss.TemperatureStates[smallerSide].Outlet;
            TemperatureInterval inletDifference = ss.TemperatureStates[greaterSide].Inlet - ss.TemperatureStates[smallerSide].Inlet;

            double P = Math.Abs(difference[greaterSide] / inletDifference);
            double differences = Math.Abs(difference[smallerSide] / difference[greaterSide]);

            double S = 0;

            // 2 - R equals the denominator 2 - P*(ratio + 1 + STerm2) of the last logarithm, apart
            // from the nudge of ratio below, so R < 2 keeps that denominator positive. Otherwise S
            // stays 0 and the result is -2.
            double R = P * (differences + 1.0 + Math.Sqrt(differences * differences + 1.0));

            if (R < 2)
            {
                double ratio = differences;

                // STerm5 carries the factor ratio - 1, so a ratio of exactly 1 would divide by
                // zero. Values within 0.0001 of 1 are moved to 1.0001.
                if (Math.Abs(ratio - 1.0) < 0.0001)
                {
                    ratio = 1.0001;
                }

                double STerm2 = Math.Sqrt(ratio * ratio + 1.0);
                double STerm4 = STerm2 * Math.Log((1.0 - P) / (1.0 - ratio * P));
                double STerm5 = (ratio - 1.0) * Math.Log((2.0 - P * (ratio + 1.0 - STerm2)) / (2.0 - P * (ratio + 1.0 + STerm2)));

                // For example, P 0.2 and ratio 0.5 give STerm2 of about 1.118, STerm4 of about
                // -0.1317 and STerm5 of about -0.1323, so S is about 0.995 and is accepted.
                S = STerm4 / STerm5;
            }

            // A negative logarithm argument gives NaN. A NaN or infinite S fails this range test,
            // which also gives -2.
            if (S >= 0.7 && S <= 1)
            {
                result = S;
            }
            else
            {
                result = -2;
            }
        }

        return result;
    }
    #endregion Private Methods

    /// <summary>
    /// Rates a multi-pass exchanger: its heat units are rated as one pass, and the mean
    /// temperature difference is corrected by the multi-pass factor, which raises the required
    /// area by its inverse. A factor that cannot be had throws CalculationException, which sends
    /// CalculateExchanger to its fallback solver.
    /// </summary>
    internal static Calculation Solve(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> isCancelled, bool reRun)
    {
        double factor;
        bool failed;
        exchanger.TryComputeLmtd(FlowArrangement.MultiPass, model.TemperatureStates, out factor, out failed);
        // A failed try or a non-positive factor stops the method before any rating work is done.
        if (failed || factor <= 0d)
        {
            throw new CalculationException();
        }
        // The rating is computed uncorrected; the factor is applied to its result afterwards and
        // also stored as Effectiveness.
        ExchangerResult result = ExchangerCalculator.CalculateFromHeatUnits(ExchangerSegment2.BuildHeatUnits(model, reRun), exchanger, model, isCancelled, null);
        result.Effectiveness = factor;
        // The mean difference is multiplied and the area divided by the same factor: with factor
        // 0.8, a mean difference of 40 becomes 32 and an area of 10 becomes 12.5.
        result.MeanTemperatureDifference = result.MeanTemperatureDifference * factor;
        result.Area = result.Area / factor;
        // Coefficients are set after the correction, so SetCoefficients receives the adjusted area
        // and mean temperature difference.
        ExchangerCalculator.SetCoefficients(result, exchanger, model);
        return result;
    }
}
