using CustomCommon.Conversion;
using HxData.Model;

/// <summary>
/// The small checks and lookups the platecoil form's pieces call.
/// </summary>
public partial class ConversionForm
{
    private bool isUpdating;

    /// <summary>True when the box holds a measurement whose value is zero.</summary>
    private static bool IsZeroValue(MeasurementUserControl input)
    {
        return input.SelectedMeasure != null && input.SelectedMeasure.Value == 0d;
    }

    /// <summary>True when nothing is entered in the box.</summary>
    private static bool IsMeasurementEmpty(MeasurementUserControl input)
    {
        return input.Text.Length == 0 || input.SelectedMeasure == null || input.SelectedMeasure.IsValueOpen;
    }

    /// <summary>
    /// An emptied box is no longer a worked-out (defaulted) value: it takes the normal colour and
    /// font again, as entering a defaulted box does.
    /// </summary>
    private void ResetMeasurement(MeasurementUserControl input)
    {
        input.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
        input.Font = System.Windows.Forms.Control.DefaultFont;
    }

    private static int GetThicknessId(PlateThickness thickness)
    {
        return thickness.plateThicknessId;
    }

    /// <summary>The currency the settings name (AppSettings2.Currency).</summary>
    private static bool IsSelectedCurrency(Currency currency)
    {
        return currency.description == AppSettings2.Currency;
    }
}

/// <summary>
/// Thrown when no checked plate thickness qualifies, so the platecoil run has nothing to size.
/// </summary>
internal sealed class NoPlateDataException : System.Exception
{
}
