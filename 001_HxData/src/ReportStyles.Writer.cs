using System.IO;
using iTextSharp.text;
using iTextSharp.text.rtf;

/// <summary>
/// The generic report writer ReportBuilder.CreateReport hands a filled PlatecoilReport to: one
/// section writer per type argument, each run when CreateReport chose its section.
/// </summary>
public partial class ReportStyles
{
    /// <summary>
    /// Writes report to fileName: TPage the drawings (Drawings), TDocument the measurements
    /// (Measurements), TImage and TTable the technical information (TechnicalInfo), TBody the
    /// pricing (Pricing).
    /// </summary>
    public static void WriteReport<TDocument, TBody, TPage, TTable, TImage>(OutputDocumentKind kind, PlatecoilReport report, string fileName, bool isSimplifiedChinese)
        where TDocument : ContentBase, new()
        where TBody : ContentBase, new()
        where TPage : ContentBase, new()
        where TTable : ContentBase, new()
        where TImage : ContentBase, new()
    {
        UseFont(isSimplifiedChinese);
        Write(report, fileName, new TDocument(), new TBody(), null, new TPage(), new TTable(), new TImage());
    }

    /// <summary>As WriteReport, with TSection adding the drawings again in a section of their own.</summary>
    public static void WriteSectionedReport<TDocument, TBody, TSection, TPage, TTable, TImage>(OutputDocumentKind kind, PlatecoilReport report, string fileName, bool isSimplifiedChinese)
        where TDocument : ContentBase, new()
        where TBody : ContentBase, new()
        where TSection : ContentBase, new()
        where TPage : ContentBase, new()
        where TTable : ContentBase, new()
        where TImage : ContentBase, new()
    {
        UseFont(isSimplifiedChinese);
        Write(report, fileName, new TDocument(), new TBody(), new TSection(), new TPage(), new TTable(), new TImage());
    }

    private static void Write(PlatecoilReport report, string fileName, ContentBase measurements, ContentBase body, ContentBase section, ContentBase page, ContentBase table, ContentBase image)
    {
        ReportStyles styles = new ReportStyles();
        // IsLandscape is set for Letter pages (CreateReport); A4 otherwise.
        Document document = new Document(report.IsLandscape ? PageSize.Letter : PageSize.A4);
        using (FileStream stream = new FileStream(fileName, FileMode.Create))
        {
            // The section writers add RTF tab groups, shapes and header-footers, which only the RTF
            // writer renders; a PDF is made from this file by WordToPdfConverter.
            RtfWriter2.GetInstance(document, stream);
            document.Open();
            if ((report.Context & DocumentContext.Drawings) == DocumentContext.Drawings)
            {
                Render(page, styles, document, report);
                if (section != null)
                    Render(section, styles, document, report);
            }
            if ((report.Context & DocumentContext.Measurements) == DocumentContext.Measurements)
                Render(measurements, styles, document, report);
            if ((report.Context & DocumentContext.TechnicalInfo) == DocumentContext.TechnicalInfo)
            {
                Render(image, styles, document, report);
                Render(table, styles, document, report);
            }
            if ((report.Context & DocumentContext.Pricing) == DocumentContext.Pricing)
                Render(body, styles, document, report);
            document.Close();
        }
    }

    /// <summary>The writers' bases each declare the same write method under their own name.</summary>
    private static void Render(ContentBase writer, ReportStyles styles, Document document, PlatecoilReport report)
    {
        if (writer is DocumentWriterBase)
            ((DocumentWriterBase)writer).WriteContent(styles, document, report);
        else if (writer is ContentElementA)
            ((ContentElementA)writer).WriteContent(styles, document, report);
        else if (writer is ContentElementB)
            ((ContentElementB)writer).WriteContent(styles, document, report);
        else if (writer is ReportElement)
            ((ReportElement)writer).Render(styles, document, report);
    }
}
