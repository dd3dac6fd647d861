using System;
using System.Linq;

/// <summary>
/// One thermal run on a prepared request. The platecoil sizing rates its stream with the plate
/// count the request carries, as SystemSizer does; the exchanger rating solves the unit and lays
/// out its sections, or gives null when no solution is found.
/// </summary>
internal static class CalculationRunner
{
    internal static ProcessStream Calculate(ExchangerSpecification input)
    {
        return CalculationFactory.BuildResult(input, input.Count);
    }

    /// <summary>
    /// exceedCriteria stops the search as the solver's cancel test; the tracker is the caller's
    /// own progress display, which the solver does not drive.
    /// </summary>
    internal static SectionPlanner Calculate(BaseExchanger origin, HeatExchangerModel destination, Func<bool> exceedCriteria, ProgressTracker tracker)
    {
        SizingSolver.SolutionCandidate candidate = SizingSolver.SolveCandidates(origin, destination, exceedCriteria).FirstOrDefault();
        return candidate == null ? null : new SectionPlanner(candidate, destination);
    }
}
