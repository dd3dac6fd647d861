using System.Resources;

/// <summary>
/// The texts of the program's own dialogs by name (LanguageResource.resx): the recall dialog and
/// the login prompt read them.
/// </summary>
internal static class Program
{
    private static ResourceManager languageResource;

    internal static ResourceManager LanguageResource
    {
        get
        {
            if (languageResource == null)
            {
                languageResource = new ResourceManager("LanguageResource", typeof(Program).Assembly);
            }
            return languageResource;
        }
    }
}
