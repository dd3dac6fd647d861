using System;

/// <summary>
/// Numeric comparisons shared by the measurement classes and the solvers. Partial: other parts
/// add the helpers their files call in their own pieces.
/// </summary>
internal static partial class MathHelper
{
    /// <summary>
    /// True when the two values differ by no more than tolerance (in their own unit).
    /// </summary>
    public static bool DoTemperaturesMatch(double value1, double value2, double tolerance)
    {
        return Math.Abs(value1 - value2) <= tolerance;
    }

    /// <summary>
    /// True when the two values differ by no more than pctTolerance of the larger magnitude.
    /// </summary>
    public static bool DoMeasurementsMatch(double value1, double value2, double pctTolerance)
    {
        return Math.Abs(value1 - value2) <= pctTolerance * Math.Max(Math.Abs(value1), Math.Abs(value2));
    }
}
