using System;
using System.Collections.Generic;
using System.Linq;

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

    /// <summary>
    /// Standard gravity, m/s².
    /// </summary>
    public const double GravitationalAcceleration = 9.80665;

    public const double Gravity = GravitationalAcceleration;

    /// <summary>
    /// The tolerance as given, or scaled by the reference magnitude when relative.
    /// </summary>
    private static double Allowance(double reference, double tolerance, bool relative)
    {
        return relative ? tolerance * Math.Abs(reference) : tolerance;
    }

    public static bool AreClose(double value1, double value2, double tolerance)
    {
        return DoTemperaturesMatch(value1, value2, tolerance);
    }

    /// <summary>
    /// True when value is at most limit, or above it by no more than the tolerance.
    /// </summary>
    public static bool IsNearlyBelowOrEqual(double value, double limit, double tolerance, bool relative)
    {
        return value <= limit + Allowance(limit, tolerance, relative);
    }

    /// <summary>
    /// True when value lies between the two bounds (in either order), each widened by the tolerance.
    /// </summary>
    public static bool IsNearlyBelowOrEqual(double value, double bound1, double bound2, double tolerance, bool relative)
    {
        double low = Math.Min(bound1, bound2);
        double high = Math.Max(bound1, bound2);
        return value >= low - Allowance(low, tolerance, relative) && IsNearlyBelowOrEqual(value, high, tolerance, relative);
    }

    /// <summary>
    /// True when value is at least bound, or below it by no more than the tolerance: the lower
    /// edge of a band, beside IsNearlyBelowOrEqual for the upper.
    /// </summary>
    public static bool IsNearlyEqual(double value, double bound, double tolerance, bool relative)
    {
        return value >= bound - Allowance(bound, tolerance, relative);
    }

    /// <summary>
    /// The square of value.
    /// </summary>
    public static double IsNearlyBelowOrEqual(double value)
    {
        return value * value;
    }

    /// <summary>
    /// value raised to the power exponent.
    /// </summary>
    public static double IsNearlyBelowOrEqual(double value, double exponent)
    {
        return Math.Pow(value, exponent);
    }

    /// <summary>
    /// The sum of resistances in series.
    /// </summary>
    public static double IsNearlyBelowOrEqual(List<double> values)
    {
        return values.Sum();
    }

    /// <summary>
    /// The square root of value.
    /// </summary>
    public static double IsNearlyEqual(double value)
    {
        return Math.Sqrt(value);
    }

    public static double Pow(double value, double exponent)
    {
        return Math.Pow(value, exponent);
    }

    public static double Pow(double value)
    {
        return value * value;
    }
}
