/// <summary>The labels the program shows, in the language the Drop-down options page sets.</summary>
internal static partial class Labels
{
    /// <summary>Name of the language (LcdLoader) the labels are shown in.</summary>
    public static string LcdName { get; set; }
}
