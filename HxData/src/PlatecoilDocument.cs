/*
 * Gathers the parts of a platecoil report into the one object that
 * ReportSectionWriter.WriteSection receives. The constructor gives most parts an empty instance
 * but leaves Header, PhotoImage and the three drawing images null. It also builds a bold BodyFont
 * from ReportContext.BaseFont, and changing FontSize rebuilds that font.
 */
using System.Collections.Generic;
using iTextSharp.text;

public class PlatecoilDocument
{
    private int _fontSize = 16;

    public PlatecoilDocument()
    {
        Specification = new TechnicalData();
        Frame = new FrameLayout();
        Sections = new List<ReportSection>();
        Logo = new LogoSection();
        Summary = new SummaryBlock();
        Pricing = new PricingTable();
        Process = new ProcessData();
        Sheet = new PlatecoilSheet();
        TopImage = null;
        SideImage = null;
        BottomImage = null;
        PrimaryOptions = new Dictionary<CompanyRowKind, string[]>();
        SecondaryOptions = new Dictionary<HeaderField, string[]>();
        // FontSize already equals 16 from the field initializer, so this setter call returns early
        // without creating a font; the line above builds BodyFont directly for that reason.
        FontSize = 16;
        BodyFont = new Font(ReportContext.BaseFont, FontSize, Font.BOLD);
        PhotoImage = null;
    }

    public HeaderBlock Header { get; set; }

    public TechnicalData Specification { get; set; }

    public FrameLayout Frame { get; set; }

    public List<ReportSection> Sections { get; set; }

    public LogoSection Logo { get; set; }

    public SummaryBlock Summary { get; set; }

    public PricingTable Pricing { get; set; }

    public ProcessData Process { get; set; }

    public PlatecoilSheet Sheet { get; set; }

    public Image TopImage { get; set; }

    public Image SideImage { get; set; }

    public Image BottomImage { get; set; }

    public Dictionary<CompanyRowKind, string[]> PrimaryOptions { get; private set; }

    public Dictionary<HeaderField, string[]> SecondaryOptions { get; private set; }

    public int FontSize
    {
        get { return _fontSize; }
        set
        {
            // Skipping equal values avoids a new Font, so a BodyFont assigned directly survives
            // setting the same size again.
            if (_fontSize == value)
                return;
            _fontSize = value;
            BodyFont = new Font(ReportContext.BaseFont, _fontSize, Font.BOLD);
        }
    }

    public Font BodyFont { get; set; }

    public bool IsEnabled { get; set; }

    public Image PhotoImage { get; set; }

    /// <summary>
    /// The overload is chosen by key type; adding a key twice makes Dictionary.Add throw.
    /// </summary>
    public void AddOption(CompanyRowKind key, params string[] values)
    {
        PrimaryOptions.Add(key, values);
    }

    public void AddOption(HeaderField key, params string[] values)
    {
        SecondaryOptions.Add(key, values);
    }
}
