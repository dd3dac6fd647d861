/*
 * Declares two abstract content bases whose subclasses write into an iTextSharp Document using
 * report styles and report data.
 */
using iTextSharp.text;

public abstract class ContentElementA : ContentBase
{
    public abstract void WriteContent(ReportStyles styles, Document document, PlatecoilReport report);
}

public abstract class ContentElementB : ContentBase
{
    public abstract void WriteContent(ReportStyles styles, Document document, PlatecoilReport report);
}
