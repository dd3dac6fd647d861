/// <summary>
/// Report element whose Render override does nothing, so it adds no content.
/// </summary>
internal sealed class DocumentWriterStub : ReportElement
{
    public override void Render(ReportStyles styles, iTextSharp.text.Document document, PlatecoilReport report) { }
}
