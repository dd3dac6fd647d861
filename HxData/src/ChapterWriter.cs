/*
 * Builds the body of an RTF report chapter: a header and footer, a titled section of
 * technical-info lines, a horizontal rule and a full-width cell of captions. WriteContent must run
 * first, because it stores the document, report and styles that the other methods read. Every
 * line, rule and table is added to one chapter, which goes into the document only at the end.
 */
using System;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.rtf;
using iTextSharp.text.rtf.graphic;
using iTextSharp.text.rtf.text;

public partial class ChapterWriter : ContentElementB
{
    private Document document;
    private PlatecoilReport report;
    private ReportStyles styles;
    private Chapter chapter;
    public ChapterWriter()
    {
        // Every element is collected in this chapter, numbered 1, until WriteContent adds it to
        // the document.
        chapter = new Chapter(1);
    }
    static ChapterWriter()
    {
        // A static constructor runs once, before the first instance or static member is used.
        CachedAssemblyResolver.RegisterResolver();
    }
    public override void WriteContent(ReportStyles styles, Document document, PlatecoilReport report)
    {
        this.document = document;
        this.report = report;
        this.styles = styles;
        // The header takes its title flag from the report's data block; the footer always passes
        // false.
        document.Header = HeaderFooterFactory.CreateHeaderFooter(styles, document, report, report.DataBlock.ShowTitle);
        document.Footer = HeaderFooterFactory.CreateHeaderFooter(styles, document, report, false);
        WriteBody(document, report);
        // This must come after WriteBody, because the chapter only holds what was added before
        // this call.
        document.Add(chapter);
    }
    private Paragraph CreateSpacer()
    {
        Paragraph paragraph = new Paragraph();
        // Nests eight empty paragraphs inside one, for vertical space.
        for (int i = 8; i > 0; i--)
            paragraph.Add(new Paragraph());
        return paragraph;
    }
    /// <summary>
    /// The technical information: its title over a rule, one tabbed line per row in the order they
    /// were added (label, value, unit), then the captions in a cell of the full width.
    /// </summary>
    private void WriteBody(Document document, PlatecoilReport report)
    {
        Font font = new Font(ReportStyles.FontFamily, 9f);
        Font titleFont = new Font(ReportStyles.FontFamily, 10f, Font.BOLD);
        RtfTabGroup tabGroup = new RtfTabGroup();
        tabGroup.Add(new RtfTab(250f, RtfTab.TAB_LEFT_ALIGN));
        tabGroup.Add(new RtfTab(380f, RtfTab.TAB_LEFT_ALIGN));
        // A null title becomes an empty string, so texts still has one entry and the title branch
        // of WriteSection is taken.
        WriteSection(null, titleFont, report.DataBlock.Title ?? string.Empty);
        foreach (var row in report.DataBlock.TechnicalInfoRows)
            WriteLine(tabGroup, font, row.Value);
        // With no texts this writes an empty line, a rule and another empty line.
        WriteSection(font);
        Table table = new Table(1);
        table.Width = 100f;
        table.DefaultCellBorder = 0;
        Cell cell = new Cell();
        AddCaptions(report, cell);
        table.AddCell(cell);
        chapter.Add(table);
    }

    private void AddCaptions(PlatecoilReport report, Cell cell)
    {
        Paragraph paragraph = new Paragraph();
        paragraph.Leading = -10f;
        foreach (var item in report.DataBlock.HeaderCells)
        {
            // Puts a space before each caption after the first, so the captions run on as one
            // line.
            if (paragraph.Count > 0)
                paragraph.Add(new Chunk(string.Format(" {0}", item.Caption), item.CaptionFont));
            else
                paragraph.Add(new Chunk(item.Caption, item.CaptionFont));
        }
        cell.Add(paragraph);
    }
    private void WriteSection(Font font)
    {
        WriteSection(null, font);
    }
    private void WriteSection(RtfTabGroup tabGroup, Font font, params string[] texts)
    {
        if (texts.Length > 0)
            WriteLine(tabGroup, font, -24.5f, texts);
        else
            WriteLine(tabGroup, font, -2.5f, new string[] { string.Empty });
        AddSeparatorLine();
        WriteLine(tabGroup, font, -2.5f, new string[] { string.Empty });
    }
    private void AddSeparatorLine()
    {
        // The width between the margins, converted from points to RTF twips (20 per point). For
        // example, a 595-point page with 36-point margins gives 523 × 20 = 10460.
        int tabPosition = Convert.ToInt32((document.PageSize.Width - document.LeftMargin - document.RightMargin) * 20d);
        RtfShape line;
        line = new RtfShape(RtfShape.SHAPE_LINE, new RtfShapePosition(30, 0, tabPosition, 30));
        line.SetProperty(new RtfShapeProperty(RtfShapeProperty.PROPERTY_FILL_COLOR, true));
        line.SetProperty(new RtfShapeProperty(RtfShapeProperty.PROPERTY_FILLED, true));
        chapter.Add(line);
    }
    private void WriteLine(RtfTabGroup tabGroup, Font font, params string[] texts)
    {
        WriteLine(tabGroup, font, -10.5f, texts);
    }
    private void WriteLine(RtfTabGroup tabGroup, Font font, float leading, params string[] texts)
    {
        // Joins the texts with spaces behind a leading space, so ["A", "B"] becomes " A B" in a
        // single chunk.
        WriteLine(tabGroup, font, leading, new Chunk[] { new Chunk(" " + string.Join(" ", texts), font) });
    }
    private void WriteLine(RtfTabGroup tabGroup, Font font, params Chunk[] chunks)
    {
        WriteLine(tabGroup, font, -10.5f, chunks);
    }
    private void WriteLine(RtfTabGroup tabGroup, Font font, float leading, params Chunk[] chunks)
    {
        var paragraph = new Paragraph();
        // The tab group is added before the text, so its stops apply to the whole line.
        paragraph.Add(tabGroup);
        paragraph.Font = font;
        paragraph.Leading = leading;
        foreach (var item in chunks)
            paragraph.Add(item);
        chapter.Add(paragraph);
    }
}
