/*
 * Holds TechnicalData, the technical-data block of a platecoil report, and TextStyle, a small
 * holder pairing a font name with an iTextSharp font. TechnicalData keeps a title, a two-slot
 * remarks array, an alternate-units flag and six keyed option tables filled through AddOption
 * overloads chosen by key type. Four of those overloads pass values through
 * ReportFormatting.NormalizeDecimalSeparators before storing them, while the material and
 * component ones store them unchanged.
 */
using System.Collections.Generic;
using iTextSharp.text;

public class TechnicalData
{
    private string _title;
    private string[] _remarks;
    private Dictionary<ComponentKey, string[]> _componentOptions;
    private Dictionary<ConnectionKey, string[]> _connectionOptions;
    private Dictionary<MaterialKey, string[]> _materialOptions;
    private Dictionary<DetailTable, string[]> _drawingOptions;
    private Dictionary<ReportRowKind, string[]> _surfaceOptions;
    private Dictionary<FinishKey, string[]> _finishOptions;
    private bool _useAlternateUnits;

    public TechnicalData()
    {
        Title = string.Empty;
        // Remarks starts with two null slots, not empty strings, so readers must handle null
        // entries until both are assigned.
        Remarks = new string[2];
        ComponentOptions = new Dictionary<ComponentKey, string[]>();
        ConnectionOptions = new Dictionary<ConnectionKey, string[]>();
        MaterialOptions = new Dictionary<MaterialKey, string[]>();
        DrawingOptions = new Dictionary<DetailTable, string[]>();
        SurfaceOptions = new Dictionary<ReportRowKind, string[]>();
        FinishOptions = new Dictionary<FinishKey, string[]>();
        UseAlternateUnits = false;
    }

    public string Title
    {
        get { return _title; }
        set { _title = value; }
    }

    public string[] Remarks
    {
        get { return _remarks; }
        set { _remarks = value; }
    }

    public Dictionary<ComponentKey, string[]> ComponentOptions
    {
        get { return _componentOptions; }
        private set { _componentOptions = value; }
    }

    public Dictionary<ConnectionKey, string[]> ConnectionOptions
    {
        get { return _connectionOptions; }
        private set { _connectionOptions = value; }
    }

    public Dictionary<MaterialKey, string[]> MaterialOptions
    {
        get { return _materialOptions; }
        private set { _materialOptions = value; }
    }

    public Dictionary<DetailTable, string[]> DrawingOptions
    {
        get { return _drawingOptions; }
        private set { _drawingOptions = value; }
    }

    public Dictionary<ReportRowKind, string[]> SurfaceOptions
    {
        get { return _surfaceOptions; }
        private set { _surfaceOptions = value; }
    }

    public Dictionary<FinishKey, string[]> FinishOptions
    {
        get { return _finishOptions; }
        private set { _finishOptions = value; }
    }

    public bool UseAlternateUnits
    {
        get { return _useAlternateUnits; }
        set { _useAlternateUnits = value; }
    }

    /// <summary>
    /// Normalization leaves index 0 as is and rewrites later entries in place; with the decimal
    /// comma active, "2.5" becomes "2,5". The result depends on ReportFormatting's static settings
    /// at the time of this call, not when the report is written.
    /// </summary>
    public void AddOption(FinishKey key, params string[] values)
    {
        values = ReportFormatting.NormalizeDecimalSeparators(values);
        FinishOptions.Add(key, values);
    }

    public void AddOption(ConnectionKey key, params string[] values)
    {
        values = ReportFormatting.NormalizeDecimalSeparators(values);
        ConnectionOptions.Add(key, values);
    }

    /// <summary>
    /// Material and component values skip normalization and are stored exactly as passed; every
    /// overload throws on a duplicate key.
    /// </summary>
    public void AddOption(MaterialKey key, params string[] values)
    {
        MaterialOptions.Add(key, values);
    }

    public void AddOption(DetailTable key, params string[] values)
    {
        values = ReportFormatting.NormalizeDecimalSeparators(values);
        DrawingOptions.Add(key, values);
    }

    public void AddOption(ReportRowKind key, params string[] values)
    {
        values = ReportFormatting.NormalizeDecimalSeparators(values);
        SurfaceOptions.Add(key, values);
    }

    public void AddOption(ComponentKey key, params string[] values)
    {
        ComponentOptions.Add(key, values);
    }
}

/// <summary>
/// A plain holder with no defaults: FontName and TextFont are both null until set, and nothing here
/// links the name to the font.
/// </summary>
public class TextStyle
{
    private string _fontName;
    private Font _textFont;

    public TextStyle()
    {
    }

    public string FontName
    {
        get { return _fontName; }
        set { _fontName = value; }
    }

    public Font TextFont
    {
        get { return _textFont; }
        set { _textFont = value; }
    }
}
