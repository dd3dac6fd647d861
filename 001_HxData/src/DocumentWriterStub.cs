/// <summary>
/// Declares no members; adds nothing to what ReportElement provides.
/// </summary>
internal sealed class DocumentWriterStub : ReportElement
{
}
