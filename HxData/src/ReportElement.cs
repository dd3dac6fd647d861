using iTextSharp.text;

/// <summary>
/// Base for the elements that render themselves into the report document
/// </summary>
public abstract class ReportElement : ContentBase {
    /// <summary>
    /// Each element draws itself into the document, given the shared styles and the whole report.
    /// </summary>
    public abstract void Render( ReportStyles styles, Document document, PlatecoilReport report );

    protected ReportElement() {
    }
}
