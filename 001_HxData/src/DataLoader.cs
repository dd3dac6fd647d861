/// <summary>
/// The model runs of the outlet-temperature search (TemperatureSolver.cs, the version left out of
/// the build, makes them); SectionPlanner is built from one run's result.
/// </summary>
internal static class DataLoader
{
    /// <summary>One run's result: its calculation and the model it ran.</summary>
    internal sealed class FlashResult
    {
        public Calculation Calculation;
        public HeatExchangerModel3 Model;
    }
}
