using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.rtf;

/// <summary>
/// The generic report writer ReportWriter2.BuildReport hands a filled PlatecoilDocument to: one
/// section writer per type argument, each run when BuildReport chose its section.
/// </summary>
public partial class ReportContext
{
    /// <summary>
    /// Writes data to fileName: TStyle the drawing (SchematicDrawing), TModel the specification
    /// (SchematicReport), THeader and TWriter the technical sheet (OutputReport), TBody the pricing
    /// (ExceptionReport).
    /// </summary>
    public static void WriteReport<TModel, TBody, TStyle, TWriter, THeader>(ReportTarget target, PlatecoilDocument data, string fileName, bool isSimplifiedChinese)
        where TModel : DocumentWriterBase2, new()
        where TBody : DocumentWriterBase2, new()
        where TStyle : DocumentWriterBase2, new()
        where TWriter : DocumentWriterBase2, new()
        where THeader : DocumentWriterBase2, new()
    {
        UseFont(isSimplifiedChinese);
        Write(target, data, fileName, new TModel(), new TBody(), null, new TStyle(), new TWriter(), new THeader());
    }

    /// <summary>As WriteReport, with TPage adding the drawing again on a landscape page of its own.</summary>
    public static void WriteReportWithDrawingPage<TModel, TBody, TPage, TStyle, TWriter, THeader>(ReportTarget target, PlatecoilDocument data, string fileName, bool isSimplifiedChinese)
        where TModel : DocumentWriterBase2, new()
        where TBody : DocumentWriterBase2, new()
        where TPage : DocumentWriterBase2, new()
        where TStyle : DocumentWriterBase2, new()
        where TWriter : DocumentWriterBase2, new()
        where THeader : DocumentWriterBase2, new()
    {
        UseFont(isSimplifiedChinese);
        Write(target, data, fileName, new TModel(), new TBody(), new TPage(), new TStyle(), new TWriter(), new THeader());
    }

    /// <summary>Simplified Chinese needs a CJK font; every other language uses Helvetica.</summary>
    protected static void UseFont(bool isSimplifiedChinese)
    {
        BaseFont = isSimplifiedChinese
            ? BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED)
            : BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
    }

    private static void Write(ReportTarget target, PlatecoilDocument data, string fileName, DocumentWriterBase2 model, DocumentWriterBase2 body, DocumentWriterBase2 page, DocumentWriterBase2 style, DocumentWriterBase2 writer, DocumentWriterBase2 header)
    {
        // The section writers add RTF tab groups, shapes and header-footers, which only the RTF
        // writer renders: the report is written as RTF in a folder of its own, and for the PDF
        // target WordToPdfConverter makes the PDF from it there; the result is moved to fileName.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string rtfFile = Path.Combine(folder, Path.GetFileNameWithoutExtension(fileName) + ".rtf");
        Directory.CreateDirectory(folder);
        try
        {
            WriteRtf(data, rtfFile, model, body, page, style, writer, header);
            File.Delete(fileName);
            File.Move(target == ReportTarget.Pdf ? WordToPdfConverter.ConvertFile(rtfFile, folder) : rtfFile, fileName);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    private static void WriteRtf(PlatecoilDocument data, string fileName, DocumentWriterBase2 model, DocumentWriterBase2 body, DocumentWriterBase2 page, DocumentWriterBase2 style, DocumentWriterBase2 writer, DocumentWriterBase2 header)
    {
        ReportContext context = new ReportContext();
        // IsEnabled is set for Letter pages; A4 otherwise.
        Document document = new Document(data.IsEnabled ? PageSize.Letter : PageSize.A4);
        using (FileStream stream = new FileStream(fileName, FileMode.Create))
        {
            RtfWriter2.GetInstance(document, stream);
            document.Open();
            if ((data.Header & HeaderBlock.SchematicDrawing) == HeaderBlock.SchematicDrawing)
            {
                style.Render(context, document, data);
                if (page != null)
                    page.Render(context, document, data);
            }
            if ((data.Header & HeaderBlock.SchematicReport) == HeaderBlock.SchematicReport)
                model.Render(context, document, data);
            if ((data.Header & HeaderBlock.OutputReport) == HeaderBlock.OutputReport)
            {
                header.Render(context, document, data);
                writer.Render(context, document, data);
            }
            if ((data.Header & HeaderBlock.ExceptionReport) == HeaderBlock.ExceptionReport)
                body.Render(context, document, data);
            document.Close();
        }
    }
}
