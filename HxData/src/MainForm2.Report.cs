using System.IO;

public partial class MainForm2
{
  /// <summary>
  /// The file a report action writes: Save and Export write the path chosen in the report
  /// options; View, Print and Open write a temporary file of the same kind.
  /// </summary>
  private static string GetTargetPath(string outputPath, PageEventArgs e)
  {
    if (e.Page == ActionKind.Save || e.Page == ActionKind.Export)
    {
      return outputPath;
    }
    return Path.ChangeExtension(Path.GetTempFileName(), Path.GetExtension(outputPath));
  }
}
