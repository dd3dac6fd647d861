/// <summary>
/// Texts of the heat balance errors that carry no message of their own.
/// </summary>
internal static class Messages
{
    /// <summary>The text HeatBalanceSolver gives for the same case.</summary>
    internal const string HotInvalidFlowRate = "Volume not allowed here";
}
