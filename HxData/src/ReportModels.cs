using System.Collections.Generic;
using OutputReportWriter.Data;

/// <summary>
/// The title block of a PlatecoilReport: its title, whether the header shows it, the captions
/// under it and the technical rows written by key.
/// </summary>
public class DataSource
{
    public DataSource()
    {
        Title = string.Empty;
        HeaderCells = new List<HeaderCell>();
        TechnicalInfoRows = new Dictionary<TechnicalInfo, string[]>();
    }

    public string Title { get; set; }

    public bool ShowTitle { get; set; }

    public List<HeaderCell> HeaderCells { get; private set; }

    public Dictionary<TechnicalInfo, string[]> TechnicalInfoRows { get; private set; }

    public void AddTechnicalInfo(TechnicalInfo key, params string[] values)
    {
        TechnicalInfoRows.Add(key, values);
    }
}

/// <summary>The frame rows of a PlatecoilDocument, written by key.</summary>
public class FrameLayout
{
    public FrameLayout()
    {
        TechnicalInfoOptions = new Dictionary<TechnicalInfo, string[]>();
    }

    public Dictionary<TechnicalInfo, string[]> TechnicalInfoOptions { get; private set; }

    public void AddTechnicalInfo(TechnicalInfo key, params string[] values)
    {
        TechnicalInfoOptions.Add(key, values);
    }
}

/// <summary>The customer a report is made for; an empty one stands where the input names none.</summary>
public partial class CustomerDetails
{
    public CustomerDetails()
    {
        CompanyName = string.Empty;
        ContactName = string.Empty;
        Email = string.Empty;
        Phone = string.Empty;
        Reference = string.Empty;
    }

    public string CompanyName { get; set; }

    public string ContactName { get; set; }

    public string Email { get; set; }

    public string Phone { get; set; }

    public string Reference { get; set; }
}

/// <summary>The kind of exchanger model a report or a fitting layout is made for.</summary>
public enum ModelType2
{
    Unknown,
    GasketedPHE,
    GasketedPHESingle,
    GasketedPHEDouble,
    GasketedPHEBox,
    BrazedPHE,
    Welded,
    Flanged,
    Cartridge,
    Composites_inlet_outlet,
    Composites_split,
    Platecoil,
    Shell,
    Tank,
}
