/*
 * Computes a nozzle flow area for each of the two exchanger sides, then evaluates the candidate
 * plate models in parallel and returns their outputs together with validation messages.
 * CalculateAreas derives each side's area from fluid density, mass flow and the gas or liquid
 * velocity limit, and copies one side's area to the other when that side has none. It then passes
 * both areas to ProcessCandidates. ProcessCandidates runs ValidatePlateInput first, then runs
 * every model through a ParallelAverager that shares one ProcessingContext. If fewer than three
 * outputs come back, the filtered-out models replace input.Models and a second pass runs;
 * exceptions that IsCancellationException accepts end the run with whatever results exist.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    #region Nozzle areas
    private CalculationResult3 CalculateAreas(ExchangerSpecification input)
    {
        var capacityLateral = new Measurements.Area[2];

        for (int index = 0; index < 2; index++)
        {
            var m = input.Sides[index];

            if (m.MassFlow != null)
            {
                Measurements.VaporFraction vapor;
                Temperature tempHigh;
                // An open outlet temperature or a two-phase fluid uses inlet conditions; otherwise
                // density is taken at the mean temperature, e.g. inlet 80 and outlet 40 give 60,
                // with a default vapor fraction.
                if (m.OutletTemperature.IsValueOpen || m.Fluid.IsTwoPhase)
                {
                    tempHigh = m.InletTemperature;
                    vapor = m.InletVaporQuality;
                }
                else
                {
                    tempHigh = (m.InletTemperature + m.OutletTemperature) / 2;
                    vapor = new Measurements.VaporFraction();
                }

                var secondaryDensity = m.Fluid.GetDensity(tempHigh, vapor).Secondary;
                var velocity = m.Fluid.IsGas
                    ? input.MaxNozzleVelocityGas
                    : input.MaxNozzleVelocityLiquid;

                capacityLateral[index] = NozzleFlangeSelector.CalculateFlowArea(secondaryDensity, m.MassFlow, velocity);
            }

            // double.Equals treats NaN as equal to NaN, so this rejects NaN and infinite areas
            // before any candidate is evaluated.
            if (capacityLateral[index] != null && (capacityLateral[index].Value.Equals(double.NaN) || double.IsInfinity(capacityLateral[index].Value)))
                throw new CalculationException2(ErrorCode.CalculationFailed, StringTable.GetText2(86805));
        }

        // Side 1 is only checked when side 0 already has a positive area, so at most one side is
        // overwritten by the other's clone.
        if (capacityLateral[0] == null || capacityLateral[0].Convert(Measurements.Area.GetDatabaseUOM()) <= 0)
            capacityLateral[0] = capacityLateral[1].Clone();
        else if (capacityLateral[1] == null || capacityLateral[1].Convert(Measurements.Area.GetDatabaseUOM()) <= 0)
            capacityLateral[1] = capacityLateral[0].Clone();

        var ssMessages = new List<ValidationMessage>();
        var result = new List<ModelOutput>();

        try
        {
            result = ProcessCandidates(input, capacityLateral, parallelOptions, ssMessages);

            // if we don't have enough results, retry with the models that were filtered out
            if (result.Count < 3 && input.FilteredOutModels.Count > 0)
            {
                // This rewrites the caller's model list, so input.Models holds only the
                // filtered-out models after the retry.
                input.Models.Clear();
                input.Models.AddRange(input.FilteredOutModels);
                result.AddRange(ProcessCandidates(input, capacityLateral, parallelOptions, ssMessages));
            }
        }
        catch (Exception ex)
        {
            if (!IsCancellationException(ex))
                throw;
        }

        // Both passes append to the same ssMessages list, so Distinct drops messages repeated
        // between them.
        return new CalculationResult3(result, ssMessages.Distinct());
    }

    private List<ModelOutput> ProcessCandidates(ExchangerSpecification input, Measurements.Area[] capacityLateral,
        ParallelOptions parallel, List<ValidationMessage> ssMessages)
    {
        var context = new ProcessingContext();
        context.Input = input;
        context.Areas = capacityLateral;
        context.Calculator = this;
        context.Errors = new ConcurrentBag<ValidationMessage>();

        // On failed validation no model is evaluated and an empty list is returned; the reasons
        // are already in ssMessages.
        bool b = ValidatePlateInput(context.Input, ssMessages);

        if (b)
        {
            var averager = new ParallelAverager();
            averager.Stage = context;
            int count = context.Input.Models.Count;
            var mode = new CandidateSelector(count == 1);
            Func<PlateExchangerCalculator, ModelOutput> loader = context.LoadSafely;

            Action onProgress = averager.ProcessInputs;
            averager.Processor = new InputProcessor(loader, mode, onProgress, parallel, new Func<bool>(ShouldCancel));

            try
            {
                // Cancellation and retryable exceptions are ignored here so that items already
                // processed are still collected below.
                Parallel.For(0, context.Input.Models.Count, parallel,
                    new Action<int, ParallelLoopState>(averager.ProcessInputRange));
            }
            catch (Exception ex)
            {
                if (!IsCancellationException(ex) && !IsRetryableException(ex))
                    throw;
            }

            var resultItemList = averager.Processor.ProcessItems(true);
            // context.Errors is a ConcurrentBag because the parallel loop writes to it; it is
            // copied only after the loop ends.
            ssMessages.AddRange(context.Errors);

            return resultItemList;
        }
        else
            return new List<ModelOutput>();
    }

    private bool ValidatePlateInput(ExchangerSpecification input, List<ValidationMessage> ssMessages)
    {
        bool isValid = true;

        // Plate checks apply only when construction is overridden, and they are skipped when any
        // model matches the duplicate-combination filter, which is created once and cached in a
        // field.
        if (!input.OverrideConstruction)
            return isValid;

        if (duplicateCombFilter == null)
            duplicateCombFilter = new Func<CalculationCase, bool>(IsDuplicateComb);

        if (input.Models.Any(duplicateCombFilter))
            return isValid;

        // Both checks run independently, so a missing material and a missing thickness are each
        // reported.
        if (input.PlateMatlCode.Count == 0)
        {
            ssMessages.Add(new ValidationMessage(StringTable.GetText2(86841)));
            isValid = false;
        }

        if (input.PlateThickness.Count == 0)
        {
            ssMessages.Add(new ValidationMessage(StringTable.GetText2(86899)));
            isValid = false;
        }

        return isValid;
    }
    #endregion
}
