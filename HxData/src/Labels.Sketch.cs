/// <summary>
/// The labels of the output report's sketches (Formatter): each the text the other version of the
/// sketch builder (ExchangerBuilder) writes in the same place, which Localizer gives under its
/// numbered names.
/// </summary>
internal static partial class Labels
{
    /// <summary>The frame table's three rows.</summary>
    public static string uyq { get { return Localizer.LocalizedText001; } }

    public static string uyy { get { return Localizer.LocalizedText009; } }

    public static string uyx { get { return Localizer.LocalizedText008; } }

    /// <summary>The summary headings: hot inlet, hot outlet, cold inlet, cold outlet.</summary>
    public static string vdi { get { return Localizer.LocalizedText121; } }

    public static string vdj { get { return Localizer.LocalizedText122; } }

    public static string vam { get { return Localizer.LocalizedText048; } }

    public static string van { get { return Localizer.LocalizedText049; } }

    /// <summary>A summary's flange type, rating and material labels.</summary>
    public static string vlm { get { return Localizer.LocalizedText333; } }

    public static string viy { get { return Localizer.LocalizedText267; } }

    public static string vei { get { return Localizer.LocalizedText147; } }
}
