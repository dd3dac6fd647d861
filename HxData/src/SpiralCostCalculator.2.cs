/*
 * Estimates a target flow area for each of the two streams, then evaluates every alternate
 * material combination in parallel against those areas and collects the outputs and messages.
 * Calculate works out the areas and fills a missing or non-positive one from the other stream,
 * then calls CalculateAreas. If fewer than three outputs come back, it may swap in the cap
 * estimation maps and run again. CalculateAreas builds a shared RunContext, checks the input with
 * ValidateInput, processes one item per alternate material and merges the collected errors into
 * the caller's problem list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Measurements;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    public MessageCollection Calculate(ExchangerModel input, bool useAlternateMaterials = false)
    {
        parallelEnabled = useAlternateMaterials;
        Area[] targetAreas = new Area[2];

        //Estimate the areas and eliminate NaN and infinite values
        for (int i = 0; i < 2; i++)
        {
            if (input.Streams[i].MassFlow != null)
            {
                Density rho;
                Temperature t1;
                VaporFraction x;
                // With an open outlet temperature or a two-phase fluid, density is taken at the
                // inlet temperature and the stream's vapor fraction. Otherwise it uses the mean
                // temperature (for example, inlet 80 and outlet 40 give 60) with a new
                // VaporFraction.
                if (input.Streams[i].OutletTemperature.IsValueOpen || input.Streams[i].FluidPackage.IsTwoPhase)
                {
                    t1 = input.Streams[i].InletTemperature;
                    x = input.Streams[i].VaporFraction;
                }
                else
                {
                    t1 = (input.Streams[i].InletTemperature + input.Streams[i].OutletTemperature) / 2;
                    x = new VaporFraction();
                }
                rho = input.Streams[i].FluidPackage.GetDensity(t1, x).Value;

                Velocity velocity;
                if (input.Streams[i].FluidPackage.IsGas)
                {
                    velocity = input.TargetVaporVelocity;
                }
                else
                {
                    velocity = input.TargetLiquidVelocity;
                }
                targetAreas[i] = NozzleFlangeSelector.CalculateFlowArea(rho, input.Streams[i].MassFlow, velocity);
            }
            // A stream without mass flow leaves its area null and passes this check; only a
            // computed NaN or infinite area throws.
            if (targetAreas[i] != null && (Double.IsNaN(targetAreas[i].Value) || Double.IsInfinity(targetAreas[i].Value)))
            {
                throw new BaseAppException(ErrorSeverity.InternalError, "Can't estimate the unit surface area.");
            }
        }

        //Consolidate 
        if (targetAreas[0] == null || targetAreas[0].Convert(Area.GetDatabaseUOM()) <= 0)
        {
            // Values are compared in database units. Only one side is ever filled: stream 1 is
            // copied from stream 0 only when stream 0's area is usable.
            targetAreas[0] = targetAreas[1].Clone();
        }
        else if (targetAreas[1] == null || targetAreas[1].Convert(Area.GetDatabaseUOM()) <= 0)
        {
            targetAreas[1] = targetAreas[0].Clone();
        }


        //Solve the problem
        List<OutputMessageEntry> myProblems = new List<OutputMessageEntry>();
        List<ModelOutput> myMaps = new List<ModelOutput>();
        try
        {
            // Both runs add to the same myProblems list, and Distinct at the return drops repeated
            // messages.
            myMaps = this.CalculateAreas(input, targetAreas, parallelOptions, myProblems);
            // The retry needs fewer than three outputs, at least one cap estimation map and
            // useAlternateMaterials false. It overwrites input.AlternateMaterials in place, so the
            // caller's model changes, and its outputs are appended to the first run's.
            if (myMaps.Count < 3)
            {
                //too few results: retry with the alternate combinations
                if (input.CapEstimationMaps.Count > 0 && !useAlternateMaterials)
                {
                    input.AlternateMaterials.Clear();
                    input.AlternateMaterials.AddRange(input.CapEstimationMaps);
                    myMaps.AddRange(this.CalculateAreas(input, targetAreas, parallelOptions, myProblems));
                }
            }
        }
        catch (Exception ex)
        {
            // If the first run is cancelled, myMaps stays the empty list. If the retry is
            // cancelled, the first run's outputs are kept.
            if (!IsCancellationFailure(ex))
                throw;
        }

        return new MessageCollection(myMaps, myProblems.Distinct());
    }

    private List<ModelOutput> CalculateAreas(ExchangerModel input, Area[] targetAreas, ParallelOptions po, List<OutputMessageEntry> myProblems)
    {
        RunContext context = new RunContext();
        context.Source = input;
        context.Areas = targetAreas;
        context.Owner = this;
        context.Errors = new ConcurrentBag<OutputMessageEntry>();
        // On failure nothing runs, and the validation messages are already in myProblems.
        bool defExists = ValidateInput(context.Source, myProblems);
        if (!defExists)
        {
            return new List<ModelOutput>();
        }

        ParallelInputRunner runner = new ParallelInputRunner();
        runner.Context = context;
        int expectedCount = context.Source.AlternateMaterials.Count;
        // The selector is told whether exactly one combination is being evaluated.
        CandidateSelector condition = new CandidateSelector(expectedCount == 1);
        Func<ExchangerRating, ModelOutput> selector = context.ProcessSafely;
        Action averaging = runner.RunAveragedProcessing;
        runner.InputProcessor2 = new InputProcessor(selector, condition, averaging, po, IsCancellationRequested);
        try
        {
            // Iterations run concurrently on the same context, which is why Errors is a
            // ConcurrentBag.
            Parallel.For(0, context.Source.AlternateMaterials.Count, po, runner.ProcessItem);
        }
        catch (Exception ex)
        {
            // Cancellation and transient failures are swallowed, so outputs produced before the
            // failure are still fetched below.
            if (!IsCancellationFailure(ex) && !IsTransientFailure(ex))
                throw;
        }
        List<ModelOutput> results = runner.InputProcessor2.Fetch(true);
        // Errors are copied only after the loop has finished.
        myProblems.AddRange(context.Errors);
        return results;
    }

    private bool ValidateInput(ExchangerModel input, List<OutputMessageEntry> problems)
    {
        bool isValid = true;
        // Non-plate designs skip every check.
        if (!input.IsPlateDesign)
        {
            return isValid;
        }

        // If any combination matches IsDuplicateModelComb, the material and thickness checks are
        // skipped and the input counts as valid.
        if (input.AlternateMaterials.Any(IsDuplicateModelComb))
        {
            return isValid;
        }

        //PerPane Materials
        if (input.PlateMatlCode.Count == 0)
        {
            problems.Add(new OutputMessageEntry("Plate Materials missing"));
            isValid = false;
        }

        //Thicknesses
        if (input.PlateThickness.Count == 0)
        {
            problems.Add(new OutputMessageEntry("Plate Thicknesses missing"));
            isValid = false;
        }
        // Both checks always run, so both missing-data messages can be reported together.
        return isValid;
    }
}
