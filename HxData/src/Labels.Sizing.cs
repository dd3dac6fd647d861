/// <summary>
/// The labels of the sizing form (HeatExchangerForm and its presenter): each the text the
/// MainWindow version of the form (ModelSelectionForm, HeatExchangerPanel) shows in the same place,
/// which Localizer gives under its numbered names.
/// </summary>
internal static partial class Labels
{
    /// <summary>The prompt of the empty channel box.</summary>
    public static string ChannelPrompt
    {
        get { return Localizer.LocalizedText037; }
    }

    /// <summary>The error of a threshold given for a rating run.</summary>
    public static string ThresholdMessage
    {
        get { return Localizer.LocalizedText210; }
    }

    /// <summary>The heat balance has too few known values.</summary>
    public static string UnderdefinedMessage
    {
        get { return Localizer.LocalizedText336; }
    }

    /// <summary>The heat balance has more known values than it can meet.</summary>
    public static string OverdefinedMessage
    {
        get { return Localizer.LocalizedText204; }
    }

    /// <summary>The temperatures of the two sides cross.</summary>
    public static string TemperatureCrossWarning
    {
        get { return Localizer.LocalizedText317; }
    }

    /// <summary>The run number as the window title shows it.</summary>
    public static string GetTypedValue(object value)
    {
        return Localizer.FormatMessage(value);
    }

    /// <summary>No model of the tree is chosen, so there is nothing to size.</summary>
    public static string ModelNoNodeSelected
    {
        get { return Localizer.LocalizedText168; }
    }

    /// <summary>A message of the service, as the user is shown it.</summary>
    public static string Translate(object message)
    {
        return Localizer.FormatCaption(message);
    }

    /// <summary>Steam is on the side that is not the hot one.</summary>
    public static string SteamSideMessage
    {
        get { return Localizer.LocalizedText125; }
    }

    // Texts neither version of the form shows anywhere else: the plain texts of these resources.

    /// <summary>The error of the empty channel box.</summary>
    public static string ChannelRequired
    {
        get { return "Select a channel."; }
    }

    /// <summary>The errors of the empty option boxes A to G.</summary>
    public static string FieldRequiredA
    {
        get { return "A value is required."; }
    }

    public static string FieldRequiredB
    {
        get { return FieldRequiredA; }
    }

    public static string FieldRequiredC
    {
        get { return FieldRequiredA; }
    }

    public static string FieldRequiredD
    {
        get { return FieldRequiredA; }
    }

    public static string FieldRequiredE
    {
        get { return FieldRequiredA; }
    }

    public static string FieldRequiredF
    {
        get { return FieldRequiredA; }
    }

    public static string FieldRequiredG
    {
        get { return FieldRequiredA; }
    }

    /// <summary>The caption over the two size inputs when the run type sets them.</summary>
    public static string InputsDisabledNote
    {
        get { return "Set by the calculation for this run type."; }
    }

    /// <summary>The caption over the two size inputs when they are entered.</summary>
    public static string InputsEnabledNote
    {
        get { return "Enter the sizes to rate."; }
    }

    /// <summary>The tooltips of the flow-direction button: co-current, counter-current.</summary>
    public static string FlowDirection_Tooltip
    {
        get { return "Co-current flow (click to change)"; }
    }

    public static string FlowDirection_Tooltip2
    {
        get { return "Counter-current flow (click to change)"; }
    }
}
