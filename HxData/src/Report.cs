/*
 * Collects the content of a platecoil report in memory. PlatecoilReport owns one instance of each
 * block and section, and its constructor creates them so callers can add rows straight away; it
 * also holds images, fonts and two keyed row tables. Rows are stored as string arrays in
 * dictionaries keyed by enums. Every Add method uses Dictionary.Add, so a key can be added only
 * once per table. Several ReportSection adders pass values through
 * NumberFormatter.NormalizeNumbers first, so its static settings must be set before those rows are
 * added.
 */
using System.Collections.Generic;
using iTextSharp.text;

/// <summary>
/// Holds all the content for a platecoil report
/// </summary>
public class PlatecoilReport {

    /// <summary>
    /// Starts at 16, so the constructor's FontSize = 16 hits the setter's equality check and does
    /// nothing; that is why the constructor builds BodyFont itself.
    /// </summary>
    private int _FontSize = 16;

    public PlatecoilReport() {
        this.Section = new ReportSection();
        this.DataBlock = new DataSource();
        this.Cells = new List<CellContent>();
        this.SignatureBlock = new SignatureBlock();
        this.StampBlock = new StampBlock();
        this.PricingBlock = new PricingBlock();
        this.LogoImage = null;
        this.HeaderImage = null;
        this.FooterImage = null;
        this.ImageRows = new Dictionary<CompanySection, string[]>();
        this.NoteRows = new Dictionary<SectionKind, string[]>();
        this.FontSize = 16;
        this.BodyFont = new Font( ReportStyles.FontFamily, this.FontSize, Font.BOLD );
        this.WatermarkImage = null;
        this.SummaryBlock = new SummaryBlock();
        this.TechnicalBlock = new TechnicalBlock();
    }

    /// <summary>
    /// Not created by the constructor, so it is null until a caller assigns it.
    /// </summary>
    public DocumentContext Context { get; set; }

    public ReportSection Section { get; set; }

    public DataSource DataBlock { get; set; }

    public List<CellContent> Cells { get; set; }

    public SignatureBlock SignatureBlock { get; set; }

    public StampBlock StampBlock { get; set; }

    public PricingBlock PricingBlock { get; set; }

    public SummaryBlock SummaryBlock { get; set; }

    public TechnicalBlock TechnicalBlock { get; set; }

    public Image LogoImage { get; set; }

    public Image HeaderImage { get; set; }

    public Image FooterImage { get; set; }

    public Dictionary<CompanySection, string[]> ImageRows {
        get; private set;
    }

    public Dictionary<SectionKind, string[]> NoteRows {
        get; private set;
    }

    /// <summary>
    /// Font size for the body, changing it rebuilds the body font
    /// </summary>
    public int FontSize {
        get { return this._FontSize; }
        // Rebuilds BodyFont only when the size actually changes. A BodyFont assigned directly is
        // replaced on the next size change, but kept if the same size is set again.
        set {
            if ( this._FontSize == value ) return;
            this._FontSize = value;
            this.BodyFont = new Font( ReportStyles.FontFamily, this._FontSize, Font.BOLD );
        }
    }

    public Font BodyFont { get; set; }

    public bool IsLandscape { get; set; }

    public Image WatermarkImage { get; set; }

    /// <summary>
    /// Throws ArgumentException if the key is already present. Unlike most ReportSection adders,
    /// these values are stored without number normalization.
    /// </summary>
    public void AddFormat( CompanySection key, params string[] values ) {
        this.ImageRows.Add( key, values );
    }

    public void AddFormat( SectionKind key, params string[] values ) {
        this.NoteRows.Add( key, values );
    }
}

/// <summary>
/// A section of the report with its rows
/// </summary>
public class ReportSection {

    public ReportSection() {
        this.Title = string.Empty;
        // Two slots, both null until a caller fills them.
        this.Headers = new string[2];
        this.SectionRows = new Dictionary<MessageSeverity, string[]>();
        this.TableRows = new Dictionary<ReportSection2, string[]>();
        this.ColumnRows = new Dictionary<ColumnKey, string[]>();
        this.GroupRows = new Dictionary<DetailSection, string[]>();
        this.HeaderRows = new Dictionary<HeaderKey, string[]>();
        this.FooterRows = new Dictionary<FooterKey, string[]>();
        this.IsVisible = false;
    }

    public string Title { get; set; }

    public string[] Headers { get; set; }

    public Dictionary<MessageSeverity, string[]> SectionRows {
        get; private set;
    }

    public Dictionary<ReportSection2, string[]> TableRows {
        get; private set;
    }

    public Dictionary<ColumnKey, string[]> ColumnRows {
        get; private set;
    }

    public Dictionary<DetailSection, string[]> GroupRows {
        get; private set;
    }

    public Dictionary<HeaderKey, string[]> HeaderRows {
        get; private set;
    }

    public Dictionary<FooterKey, string[]> FooterRows {
        get; private set;
    }

    public bool IsVisible { get; set; }

    public void AddValues( FooterKey key, params string[] values ) {
        // NormalizeNumbers edits the array in place from element 1 onward, so an array passed by
        // the caller is changed too. With Vanersborg and legacy format on, "1,234.5" becomes "1
        // 234,5". The settings are read at this call, so changing them later leaves stored rows as
        // they are.
        values = NumberFormatter.NormalizeNumbers( values );
        this.FooterRows.Add( key, values );
    }

    public void AddValues( ReportSection2 key, params string[] values ) {
        values = NumberFormatter.NormalizeNumbers( values );
        this.TableRows.Add( key, values );
    }

    public void AddValues( ColumnKey key, params string[] values ) {
        // Column and severity rows are stored exactly as given, without NormalizeNumbers.
        this.ColumnRows.Add( key, values );
    }

    public void AddValues( DetailSection key, params string[] values ) {
        values = NumberFormatter.NormalizeNumbers( values );
        this.GroupRows.Add( key, values );
    }

    public void AddValues( HeaderKey key, params string[] values ) {
        values = NumberFormatter.NormalizeNumbers( values );
        this.HeaderRows.Add( key, values );
    }

    public void AddValues( MessageSeverity key, params string[] values ) {
        this.SectionRows.Add( key, values );
    }
}

/// <summary>
/// Content of a cell, text, values and image
/// </summary>
public class CellContent {

    public CellContent() {
        // Only ImageRows is created here; Text, Values and Image stay null until set.
        this.ImageRows = new List<Dictionary<ColumnInfo, string[]>>();
    }

    public string Text { get; set; }

    public string[] Values { get; set; }

    public List<Dictionary<ColumnInfo, string[]>> ImageRows {
        get; private set;
    }

    public Image Image { get; set; }
}

public class HeaderCell {

    public HeaderCell() {
    }

    public string Caption { get; set; }

    public Font CaptionFont { get; set; }
}

public class LabelCell {

    public LabelCell() {
    }

    public string Label { get; set; }

    public Font LabelFont { get; set; }
}
