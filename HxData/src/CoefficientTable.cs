/// <summary>
/// Shared coefficient values.
/// </summary>
public static class CoefficientTable
{
    /// <summary>
    /// All eight values are shared static state with public setters, so any caller can overwrite
    /// them, and they read as zero until SetCoefficients runs.
    /// </summary>
    public static double Coefficient1 { get; set; }

    public static double Coefficient2 { get; set; }

    public static double Coefficient3 { get; set; }

    public static double Coefficient4 { get; set; }

    public static double Coefficient5 { get; set; }

    public static double Coefficient6 { get; set; }

    public static double Coefficient7 { get; set; }

    public static double Coefficient8 { get; set; }

    /// <summary>
    /// Sets the coefficients.
    /// </summary>
    /// <param name="active">Selects the first set of values when <c>true</c>.</param>
    public static void SetCoefficients(bool active)
    {
        // Coefficient1 and Coefficient2 get the same values whatever the flag is; only
        // Coefficient3 through Coefficient8 depend on it.
        Coefficient1 = 0.087416666666;
        Coefficient2 = 0.00545415391248228;
        if (active)
        {
            // Each branch writes all six of Coefficient3 through Coefficient8, so a later call
            // fully replaces the set written by an earlier one.
            ApplyActiveCoefficients();
        }
        else
        {
            ApplyInactiveCoefficients();
        }
    }

    private static void ApplyActiveCoefficients()
    {
        // In this set, as in the inactive one, Coefficient5 equals Coefficient7 and Coefficient6
        // equals Coefficient8.
        Coefficient3 = 0.0584;
        Coefficient4 = 0.0040416666666666665;
        Coefficient5 = 0.062;
        Coefficient6 = 0.0044444444444444444;
        Coefficient7 = 0.062;
        Coefficient8 = 0.0044444444444444444;
    }

    private static void ApplyInactiveCoefficients()
    {
        Coefficient3 = 0.0322;
        Coefficient4 = 0.0020208333333333332;
        Coefficient5 = 0.0352;
        Coefficient6 = 0.0022222222222222222;
        Coefficient7 = 0.0352;
        Coefficient8 = 0.0022222222222222222;
    }
}
