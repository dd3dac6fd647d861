/// <summary>
/// The labels of the fluid input of the sizing form (FluidInputPanel): each the text the MainWindow
/// version of the panel (HeatExchangerPanel2) shows in the same place, which Localizer gives.
/// </summary>
internal static partial class Labels
{
    /// <summary>The concentration box is empty.</summary>
    public static string ConcentrationRequired
    {
        get { return Localizer.LocalizedText344; }
    }

    /// <summary>A temperature above the fluid's maximum, given in the control's unit.</summary>
    public static string TemperatureAboveMaximum(object maximum, object unit)
    {
        return Localizer.FormatPair(maximum, unit);
    }

    /// <summary>A temperature below the fluid's minimum, given in the control's unit.</summary>
    public static string TemperatureBelowMinimum(object minimum, object unit)
    {
        return Localizer.FormatItemPair(minimum, unit);
    }
}
