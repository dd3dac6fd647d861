using System;

/// <summary>
/// Tolerant comparisons, powers and the small numeric helpers the solvers and pressure-drop
/// code call. Partial: other parts add the members their files call in their own pieces.
/// </summary>
internal static partial class FloatComparer
{
    public static double Power(double value, double power)
    {
        return Math.Pow(value, power);
    }

    public static double Power(double value)
    {
        return value * value;
    }

    /// <summary>The value held within the range the two bounds span, in either order.</summary>
    public static double Clamp(double first, double second, double value)
    {
        return Math.Max(Math.Min(first, second), Math.Min(Math.Max(first, second), value));
    }

    public static bool AreClose(double value1, double value2, double tolerance)
    {
        return Math.Abs(value1 - value2) <= tolerance;
    }

    public static bool AreAlike(double value1, double value2, double tolerance)
    {
        return AreClose(value1, value2, tolerance);
    }

    public static bool AreEqual(double value1, double value2)
    {
        return AreClose(value1, value2, 1e-6);
    }

    /// <summary>
    /// True when the two values differ by no more than tolerance (a fraction of the larger
    /// magnitude when relative).
    /// </summary>
    public static bool AreEqual(double value1, double value2, double tolerance, bool relative)
    {
        return Math.Abs(value1 - value2) <= (relative ? tolerance * Math.Max(Math.Abs(value1), Math.Abs(value2)) : tolerance);
    }

    public static bool AreNearlyEqual(double value1, double value2, double tolerance)
    {
        return AreClose(value1, value2, tolerance);
    }

    /// <summary>True when first exceeds second by more than tolerance.</summary>
    public static bool IsGreater(double first, double second, double tolerance)
    {
        return first - second > tolerance;
    }

    /// <summary>True when first lies below second by more than tolerance.</summary>
    public static bool IsLess(double first, double second, double tolerance)
    {
        return second - first > tolerance;
    }

    /// <summary>
    /// True when value lies between the two bounds, given in either order, within tolerance (a
    /// fraction of the larger magnitude when relative).
    /// </summary>
    public static bool IsInRange(double value, double bound1, double bound2, double tolerance, bool relative)
    {
        return MathHelper.IsNearlyBelowOrEqual(value, Math.Min(bound1, bound2), Math.Max(bound1, bound2), tolerance, relative);
    }

    /// <summary>
    /// True when value lies between the two bounds, given in either order; when exclusive, a value
    /// within tolerance of a bound is not between them.
    /// </summary>
    public static bool IsBetween(double value, double bound1, double bound2, double tolerance, bool exclusive)
    {
        double low = Math.Min(bound1, bound2), high = Math.Max(bound1, bound2);
        if (exclusive)
            return value > low + tolerance && value < high - tolerance;
        return value >= low - tolerance && value <= high + tolerance;
    }

    /// <summary>The least common multiple of two counts; a zero count gives the other.</summary>
    public static int LeastCommonFactorWithIndexSkipZeros(int first, int second)
    {
        if (first == 0)
            return second;
        if (second == 0)
            return first;
        int a = Math.Abs(first), b = Math.Abs(second);
        while (b != 0)
        {
            int t = a % b;
            a = b;
            b = t;
        }
        return Math.Abs(first / a * second);
    }
}
