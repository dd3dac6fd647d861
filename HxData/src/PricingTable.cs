/*
 * Holds a pricing table's content: label, heading, footnote and remark text, unkeyed rows, rows
 * keyed by PricingRow, plain items and a category. Both AddRow overloads pass values through
 * ReportFormatting.NormalizeDecimalSeparators before storing them, so numbers follow whatever
 * decimal comma setting is active when each row is added.
 */
using System.Collections.Generic;
using OutputReportWriter.Data;

public class PricingTable
{
    private string _label;
    private List<string[]> _rows;
    private Dictionary<PricingRow, string[]> _pricingRows;
    private string _heading;
    private string _footnote;
    private List<string> _items;
    private PricingCategory _category;
    private int _categoryCode;
    private string _remark;

    public PricingTable()
    {
        Rows = new List<string[]>();
        PricingRows = new Dictionary<PricingRow, string[]>();
        Items = new List<string>();
    }

    public string Label
    {
        get { return _label; }
        set { _label = value; }
    }

    public List<string[]> Rows
    {
        get { return _rows; }
        set { _rows = value; }
    }

    public Dictionary<PricingRow, string[]> PricingRows
    {
        get { return _pricingRows; }
        set { _pricingRows = value; }
    }

    public string Heading
    {
        get { return _heading; }
        set { _heading = value; }
    }

    public string Footnote
    {
        get { return _footnote; }
        set { _footnote = value; }
    }

    public List<string> Items
    {
        get { return _items; }
        set { _items = value; }
    }

    public PricingCategory Category
    {
        get { return _category; }
        set { _category = value; }
    }

    public int CategoryCode
    {
        get { return _categoryCode; }
        set { _categoryCode = value; }
    }

    /// <summary>
    /// Derived from CategoryCode by a cast and independent of the Category property; a code with no
    /// matching enum member still casts without error.
    /// </summary>
    public PricingCategory CategoryType
    {
        get { return (PricingCategory)CategoryCode; }
    }

    public string Remark
    {
        get { return _remark; }
        set { _remark = value; }
    }

    public void AddRow(PricingRow key, params string[] values)
    {
        // Index 0 is left untouched and the later entries are rewritten in place; with separators
        // active, "1,234.5" becomes "1 234,5". A duplicate key makes Dictionary.Add throw.
        values = ReportFormatting.NormalizeDecimalSeparators(values);
        PricingRows.Add(key, values);
    }

    public void AddRow(params string[] values)
    {
        values = ReportFormatting.NormalizeDecimalSeparators(values);
        Rows.Add(values);
    }
}
