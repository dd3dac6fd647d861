/*
 * Holds a platecoil sheet's title, name, a list of styled text runs and a keyed table of technical
 * info strings filled through AddTechnicalInfo.
 */
using System.Collections.Generic;
using OutputReportWriter.Data.Platecoil;

public class PlatecoilSheet
{
    /// <summary>
    /// This is a public field, so callers can replace the list itself as well as its contents.
    /// </summary>
    public List<StyledText> TextRuns;
    private string _name;
    private Dictionary<PlatecoilTechnicalInfo, string[]> _technicalInfoOptions;

    public PlatecoilSheet()
    {
        TextRuns = new List<StyledText>();
        TechnicalInfoOptions = new Dictionary<PlatecoilTechnicalInfo, string[]>();
    }

    /// <summary>The title the sheet's page header shows.</summary>
    public string Title { get; set; }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public Dictionary<PlatecoilTechnicalInfo, string[]> TechnicalInfoOptions
    {
        get { return _technicalInfoOptions; }
        private set { _technicalInfoOptions = value; }
    }

    /// <summary>
    /// Values are stored unchanged; a repeated key makes Dictionary.Add throw.
    /// </summary>
    public void AddTechnicalInfo(PlatecoilTechnicalInfo key, params string[] values)
    {
        TechnicalInfoOptions.Add(key, values);
    }
}
