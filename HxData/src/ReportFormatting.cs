/*
 * Process-wide static switches decide whether report values are rewritten to use a decimal comma;
 * conversion runs only when the location is Vanersborg and DecimalCommaEnabled is true.
 */
using HxData.Model;

public class ReportFormatting
{
    private static ProductionLocations _productionLocation;
    private static bool _decimalCommaEnabled;

    public ReportFormatting()
    {
    }

    public static ProductionLocations ProductionLocation
    {
        get { return _productionLocation; }
        set { _productionLocation = value; }
    }

    public static bool DecimalCommaEnabled
    {
        get { return _decimalCommaEnabled; }
        set { _decimalCommaEnabled = value; }
    }

    public static string[] NormalizeDecimalSeparators(string[] values)
    {
        if (ProductionLocation != ProductionLocations.Vanersborg || !DecimalCommaEnabled)
            return values;

        // The loop starts at 1, so the first entry is never converted; entries are rewritten in
        // the caller's own array, and a null entry throws.
        for (int i = 1; i < values.Length; i++)
        {
            // Commas become spaces before dots become commas, so "1,234.5" turns into "1 234.5"
            // and then "1 234,5"; reversing the order would produce "1 234 5" and lose the decimal
            // comma.
            values[i] = values[i].Replace(',', ' ');
            values[i] = values[i].Replace('.', ',');
        }
        return values;
    }

    public static string NormalizeDecimalSeparators(string value)
    {
        if (ProductionLocation != ProductionLocations.Vanersborg || !DecimalCommaEnabled)
            return value;

        value = value.Replace(',', ' ');
        value = value.Replace('.', ',');
        return value;
    }
}
