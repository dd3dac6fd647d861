using System.Globalization;

/// <summary>
/// Formats the lengths the frame sketch prints: a fixed number of decimals, and the unit after a
/// space when one is given.
/// </summary>
internal static class FormatHelper
{
    public static string Format(double value, int decimals)
    {
        return value.ToString("F" + decimals, CultureInfo.CurrentCulture);
    }

    public static string Format(double value, int decimals, string unit)
    {
        return Format(value, decimals) + " " + unit;
    }
}
