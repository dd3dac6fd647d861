/*
 * A plain holder for one report section: a caption, text lines, a list of keyed row maps and a
 * picture. With no constructor, every field starts null, and Rows can only be assigned inside the
 * class.
 */
using System.Collections.Generic;
using iTextSharp.text;

public class ReportSection
{
    private string _caption;
    private string[] _lines;
    private List<Dictionary<ReportSection2, string[]>> _rows;
    private Image _picture;

    public string Caption
    {
        get { return _caption; }
        set { _caption = value; }
    }

    public string[] Lines
    {
        get { return _lines; }
        set { _lines = value; }
    }

    public List<Dictionary<ReportSection2, string[]>> Rows
    {
        get { return _rows; }
        private set { _rows = value; }
    }

    public Image Picture
    {
        get { return _picture; }
        set { _picture = value; }
    }
}
