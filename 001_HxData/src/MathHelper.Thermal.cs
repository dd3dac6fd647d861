using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The numeric helpers the thermal calculations call. The calculation files reach squares,
/// powers, roots and tolerant comparisons through a few overloaded names.
/// </summary>
internal static partial class MathHelper
{
    /// <summary>Standard gravity, m/s².</summary>
    public const double Gravity = 9.80665;

    public const double GravitationalAcceleration = Gravity;

    public static double Pow(double value, double power)
    {
        return Math.Pow(value, power);
    }

    public static double Pow(double value)
    {
        return value * value;
    }

    /// <summary>
    /// True when the two values differ by no more than tolerance, taken as a fraction of the
    /// larger magnitude when relative.
    /// </summary>
    public static bool IsNearlyEqual(double value1, double value2, double tolerance, bool relative)
    {
        double limit = relative ? tolerance * Math.Max(Math.Abs(value1), Math.Abs(value2)) : tolerance;
        return Math.Abs(value1 - value2) <= limit;
    }

    public static bool AreClose(double value1, double value2, double tolerance)
    {
        return IsNearlyEqual(value1, value2, tolerance, false);
    }

    public static double IsNearlyEqual(double value)
    {
        return Math.Sqrt(value);
    }

    /// <summary>True when value is below limit or equal to it within tolerance.</summary>
    public static bool IsNearlyBelowOrEqual(double value, double limit, double tolerance, bool relative)
    {
        return value < limit || IsNearlyEqual(value, limit, tolerance, relative);
    }

    /// <summary>True when value lies from lower to upper, both ends within tolerance.</summary>
    public static bool IsNearlyBelowOrEqual(double value, double lower, double upper, double tolerance, bool relative)
    {
        return IsNearlyBelowOrEqual(lower, value, tolerance, relative) && IsNearlyBelowOrEqual(value, upper, tolerance, relative);
    }

    public static double IsNearlyBelowOrEqual(double value, double power)
    {
        return Math.Pow(value, power);
    }

    public static double IsNearlyBelowOrEqual(double value)
    {
        return value * value;
    }

    /// <summary>The sum of resistances in series.</summary>
    public static double IsNearlyBelowOrEqual(List<double> values)
    {
        return values.Sum();
    }
}
