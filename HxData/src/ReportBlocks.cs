/*
 * Defines the blocks a PlatecoilReport holds: summary, technical, pricing, signature and stamp
 * content. Each block creates its own empty collections in its constructor and fills them through
 * Add methods that call Dictionary.Add or List.Add, so a repeated dictionary key throws
 * ArgumentException. Only the pricing adders run NumberFormatter.NormalizeNumbers; all other rows
 * are stored exactly as passed.
 */
using System.Collections.Generic;
using iTextSharp.text;
using OutputReportWriter.Data;
using OutputReportWriter.Data.Platecoil;

/// <summary>
/// Summary part of the report
/// </summary>
public class SummaryBlock {

    /// <summary>
    /// Starts hidden with an empty caption; MainImage is not set and stays null.
    /// </summary>
    public SummaryBlock() {
        this.ColumnRows = new Dictionary<ColumnKey, string[]>();
        this.SummaryRows = new Dictionary<RowKind, string[]>();
        this.Caption = string.Empty;
        this.SectionRows = new Dictionary<MessageSeverity, string[]>();
        this.DetailRows = new Dictionary<DetailKey, string[]>();
        this.GroupRows = new Dictionary<DetailSection, string[]>();
        this.TotalRows = new Dictionary<TotalKey, string[]>();
        this.ItemRows = new Dictionary<ItemKey, string[]>();
        this.ChargeRows = new Dictionary<ChargeKey, string[]>();
        this.Fields = new Dictionary<FieldKey, string[]>();
        this.IsVisible = false;
    }

    public Dictionary<FieldKey, string[]> Fields {
        get; private set;
    }

    public Image MainImage { get; set; }

    /// <summary>
    /// Fields is separate from the row tables below, and a FieldKey can appear here only once.
    /// </summary>
    public void AddField( FieldKey key, params string[] values ) {
        this.Fields.Add( key, values );
    }

    public string Caption { get; set; }

    public Dictionary<ColumnKey, string[]> ColumnRows {
        get; private set;
    }

    public Dictionary<RowKind, string[]> SummaryRows {
        get; private set;
    }

    public Dictionary<MessageSeverity, string[]> SectionRows {
        get; private set;
    }

    public Dictionary<DetailKey, string[]> DetailRows {
        get; private set;
    }

    public Dictionary<DetailSection, string[]> GroupRows {
        get; private set;
    }

    public Dictionary<TotalKey, string[]> TotalRows {
        get; private set;
    }

    public Dictionary<ItemKey, string[]> ItemRows {
        get; private set;
    }

    public Dictionary<ChargeKey, string[]> ChargeRows {
        get; private set;
    }

    public bool IsVisible { get; set; }

    /// <summary>
    /// The key's enum type alone picks the target dictionary, and each key value can be added once
    /// per block.
    /// </summary>
    public void AddRows( ItemKey key, params string[] values ) {
        this.ItemRows.Add( key, values );
    }

    public void AddRows( ChargeKey key, params string[] values ) {
        this.ChargeRows.Add( key, values );
    }

    public void AddRows( ColumnKey key, params string[] values ) {
        this.ColumnRows.Add( key, values );
    }

    public void AddRows( RowKind key, params string[] values ) {
        this.SummaryRows.Add( key, values );
    }

    public void AddRows( DetailKey key, params string[] values ) {
        this.DetailRows.Add( key, values );
    }

    public void AddRows( DetailSection key, params string[] values ) {
        this.GroupRows.Add( key, values );
    }

    public void AddRows( TotalKey key, params string[] values ) {
        this.TotalRows.Add( key, values );
    }

    public void AddRows( MessageSeverity key, params string[] values ) {
        this.SectionRows.Add( key, values );
    }
}

/// <summary>
/// Technical information part of the report
/// </summary>
public class TechnicalBlock {

    public TechnicalBlock() {
        this.Labels = new List<LabelCell>();
        this.TechnicalInfoRows = new Dictionary<PlatecoilTechnicalInfo, string[]>();
    }

    /// <summary>
    /// A public field rather than a property, so callers may replace the list. Code has no default
    /// and stays null until set.
    /// </summary>
    public List<LabelCell> Labels;

    public string Code { get; set; }

    public Dictionary<PlatecoilTechnicalInfo, string[]> TechnicalInfoRows {
        get; private set;
    }

    /// <summary>
    /// Values are stored as passed, without number normalization.
    /// </summary>
    public void AddTechnicalInfo( PlatecoilTechnicalInfo key, params string[] values ) {
        this.TechnicalInfoRows.Add( key, values );
    }
}

/// <summary>
/// Pricing part of the report
/// </summary>
public class PricingBlock {

    public PricingBlock() {
        this.Lines = new List<string[]>();
        this.PricingRows = new Dictionary<PricingRow, string[]>();
        this.Notes = new List<string>();
    }

    /// <summary>
    /// Currency, Title, Subtitle and Remarks have no default and stay null until set.
    /// </summary>
    public string Currency { get; set; }

    /// <summary>
    /// Unlike the other blocks, these collections have public setters, so a caller can swap them or
    /// set them to null after construction.
    /// </summary>
    public List<string[]> Lines { get; set; }

    public Dictionary<PricingRow, string[]> PricingRows { get; set; }

    public string Title { get; set; }

    public string Subtitle { get; set; }

    public List<string> Notes { get; set; }

    public Category6 Category { get; set; }

    public int Quantity { get; set; }

    /// <summary>
    /// Casts Quantity, not Category, to Category6. Quantity 2 gives the member whose value is 2,
    /// and an integer with no matching member still casts without error.
    /// </summary>
    public Category6 ResolvedCategory {
        get { return (Category6) this.Quantity; }
    }

    public string Remarks { get; set; }

    public void AddPricingRow( PricingRow row, params string[] values ) {
        // Normalized in place before storing, from element 1 onward, so the caller's array changes
        // too when the location and legacy format settings apply.
        values = NumberFormatter.NormalizeNumbers( values );
        this.PricingRows.Add( row, values );
    }

    /// <summary>
    /// Each call appends one array, so lines keep insertion order and duplicates are allowed.
    /// </summary>
    public void AddLine( params string[] values ) {
        values = NumberFormatter.NormalizeNumbers( values );
        this.Lines.Add( values );
    }
}

public class SignatureBlock {

    public SignatureBlock() {
        this.SignatureRows = new Dictionary<FieldKey, string[]>();
    }

    /// <summary>
    /// Signature and stamp blocks both use the FieldKey type, each with its own dictionary.
    /// SignatureImage is null until set.
    /// </summary>
    public Image SignatureImage { get; set; }

    public Dictionary<FieldKey, string[]> SignatureRows {
        get; private set;
    }

    public void AddSignatureRow( FieldKey key, params string[] values ) {
        this.SignatureRows.Add( key, values );
    }
}

public class StampBlock {

    public StampBlock() {
        this.StampRows = new Dictionary<FieldKey, string[]>();
    }

    public Image StampImage { get; set; }

    public Dictionary<FieldKey, string[]> StampRows {
        get; private set;
    }

    public void AddStampRow( FieldKey key, params string[] values ) {
        this.StampRows.Add( key, values );
    }
}
