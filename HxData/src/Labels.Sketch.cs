/// <summary>
/// The labels of the output report's sketches (Formatter): each the text the other version of the
/// sketch builder (ExchangerBuilder) writes in the same place, which Localizer gives under its
/// numbered names.
/// </summary>
internal static partial class Labels
{
    /// <summary>The frame table's three rows.</summary>
    public static string PageTitle { get { return Localizer.LocalizedText001; } }

    public static string PageSubtitle { get { return Localizer.LocalizedText009; } }

    public static string PageFooter { get { return Localizer.LocalizedText008; } }

    /// <summary>The summary headings: hot inlet, hot outlet, cold inlet, cold outlet.</summary>
    public static string HotInletHeading { get { return Localizer.LocalizedText121; } }

    public static string HotOutletHeading { get { return Localizer.LocalizedText122; } }

    public static string ColdInletHeading { get { return Localizer.LocalizedText048; } }

    public static string ColdOutletHeading { get { return Localizer.LocalizedText049; } }

    /// <summary>A summary's flange type, rating and material labels.</summary>
    public static string FlangeTypeLabel { get { return Localizer.LocalizedText333; } }

    public static string RatingLabel { get { return Localizer.LocalizedText267; } }

    public static string MaterialLabel { get { return Localizer.LocalizedText147; } }
}
