/// <summary>The fluid names the program shows, in the language the Drop-down options page sets.</summary>
internal static partial class FluidNameHandler
{
    /// <summary>Name of the language (LcdLoader) the fluid names are shown in.</summary>
    public static string LcdName { get; set; }

    /// <summary>A fluid's name in the language shown; null when no translation of it is stored.</summary>
    public static string GetStoredName(string name)
    {
        return TranslationCache.GetTranslation(name);
    }
}
