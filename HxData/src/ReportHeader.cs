/*
 * Plain mutable container for a title, subtitle, footer and margin; every property is a direct
 * get/set over its backing field, and all start as null or zero.
 */
using System.Windows.Forms;

public class ReportHeader
{
    private string myTitle;
    private string mySubtitle;
    private string myFooter;
    private double myMargin;
    public ReportHeader() { }

    public string Title
    {
        get { return myTitle; }
        set { myTitle = value; }
    }
    public string Subtitle
    {
        get { return mySubtitle; }
        set { mySubtitle = value; }
    }
    public string Footer
    {
        get { return myFooter; }
        set { myFooter = value; }
    }
    public double Margin
    {
        get { return myMargin; }
        set { myMargin = value; }
    }
}
