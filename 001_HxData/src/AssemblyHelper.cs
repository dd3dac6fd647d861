using System.Diagnostics;
using System.IO;

/// <summary>
/// The report file helper of the main window: the report writer makes a Word document, which this
/// turns into a PDF through WordToPdfConverter, and opens when asked.
/// </summary>
internal static class AssemblyHelper
{
    /// <summary>The PDF conversion ships with the program, so it is always offered.</summary>
    public static bool IsAvailable
    {
        get { return true; }
    }

    /// <summary>The extension of the files the conversion makes.</summary>
    public static string ResolvedName
    {
        get { return ".pdf"; }
    }

    public static string ChangeFileExtension(string fileName, string extension)
    {
        return Path.ChangeExtension(fileName, extension);
    }

    /// <summary>
    /// Converts the document at source to a PDF beside it; target becomes the PDF's path, which is
    /// opened through the shell when open is set.
    /// </summary>
    public static void InvokeComAction(string source, ref string target, bool open)
    {
        target = WordToPdfConverter.ConvertFile(source, Path.GetDirectoryName(source));
        if (open)
        {
            Process.Start(target);
        }
    }
}
