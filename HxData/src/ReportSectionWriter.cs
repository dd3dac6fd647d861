/// <summary>
/// Base for writers that each render one section of a PlatecoilDocument into an iTextSharp
/// document.
/// </summary>
public abstract class ReportSectionWriter : ReportBase
{
    public abstract void WriteSection(ReportContext rda, iTextSharp.text.Document doc, PlatecoilDocument reportData);
    protected ReportSectionWriter() { }
}
