/// <summary>
/// Class to format doubles as strings.
/// </summary>
public static class NumberFormat2
{
    #region Properties

    /// <summary>
    /// Property to return the format used for double.
    /// </summary>
    private const string Format = "###########0";

    /// <summary>
    /// Property to return or set the number of decimals for formatting doubles.
    /// </summary>
    public static int DefaultDecimals;

    #endregion

    #region Constructor

    /// <summary>
    /// Runs once before the first member access, so the resolver is registered before any
    /// formatting call.
    /// </summary>
    static NumberFormat2()
    {
        CachedAssemblyResolver.RegisterResolver();
        DefaultDecimals = 4;
    }

    #endregion

    #region Double handling.

    /// <summary>
    /// Method to return a formated string for doubles.
    /// </summary>
    /// <param name="value">Double to format.</param>
    /// <returns>String value of the formated double.</returns>
    public static string FormatNumber(double value)
    {
        // DefaultDecimals is read at call time, so changing it affects this overload and the unit
        // overload.
        return FormatNumber(value, DefaultDecimals);
    }

    /// <summary>
    /// Method to return a formated string for doubles.
    /// </summary>
    /// <param name="value">Double to format.</param>
    /// <param name="decimals">Number of decimals.</param>
    /// <returns>String value of the formated double.</returns>
    public static string FormatNumber(double value, int decimals)
    {
        return value.ToString(BuildPlaceholders(decimals));
    }

    /// <summary>
    /// Method to return a formated string for doubles.
    /// </summary>
    /// <param name="value">Double to format.</param>
    /// <param name="unit">Units.</param>
    /// <returns>String value of the formated double and the string.</returns>
    public static string FormatNumber(double value, string unit)
    {
        return FormatNumber(value, DefaultDecimals, unit);
    }

    /// <summary>
    /// Method to return a formated string for doubles.
    /// </summary>
    /// <param name="value">Double to format.</param>
    /// <param name="decimals">Number of decimals.</param>
    /// <param name="unit">String to append.</param>
    /// <returns>String value of the formated double.</returns>
    public static string FormatNumber(double value, int decimals, string unit)
    {
        // A single space separates number and unit; a null unit leaves a trailing space.
        return $"{FormatNumber(value, decimals)} {unit}";
    }

    /// <summary>
    /// Method to return the format string for a number of decimals.
    /// </summary>
    /// <param name="decimals">Number of decimals.</param>
    /// <returns>Format string.</returns>
    public static string BuildPlaceholders(int decimals)
    {
        var sb = new System.Text.StringBuilder(Format);
        // A count of zero or less gives whole numbers only.
        if (decimals > 0)
        {
            // One "0" per decimal after the point: decimals = 2 gives "###########0.00".
            sb.Append(".");

            var j = 0;
            while (true)
            {
                if (j >= decimals)
                    break;

                sb.Append("0");

                j++;
            }
        }

        return sb.ToString();
    }

    #endregion
}
