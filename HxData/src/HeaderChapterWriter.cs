/*
 * Builds the sheet section of an iTextSharp RTF report into one chapter and then adds that chapter
 * to the document. Render stores the document, sets the header from the sheet title and the
 * footer, runs addSheet, and only then adds the chapter. Every helper appends to _currentChapter,
 * so the content has to be complete before document.Add runs. addRule reads _doc, which means
 * Render must set it before any rule is drawn.
 */
using iTextSharp.text;
using iTextSharp.text.rtf.graphic;
using iTextSharp.text.rtf.text;
using System;

public partial class HeaderChapterWriter : DocumentWriter
{
    #region Fields

    /// <summary>
    /// Read by addRule to get the page width and margins, so it has to be set before addSheet runs.
    /// </summary>
    private Document _doc;
    private PlatecoilDocument _platecoil;
    private ReportContext _context;
    /// <summary>
    /// Created once in the constructor. Every paragraph, table and rule of the sheet is collected
    /// here.
    /// </summary>
    private Chapter _currentChapter;

    #endregion Fields

    #region Constructors

    public HeaderChapterWriter()
        : base()
    {
        _currentChapter = new Chapter(1);
        return;
    }

    #endregion Constructors

    #region Methods

    public override void Render(ReportContext context, Document document, PlatecoilDocument platecoil)
    {
        _doc = document;
        _platecoil = platecoil;
        _context = context;
        // The header overload takes the sheet title, and the footer overload takes false;
        // PricingTableWriter passes true to the same footer overload.
        document.Header = HeaderFooterBuilder.BuildHeaderFooter(context, document, platecoil, platecoil.Sheet.Title);
        document.Footer = HeaderFooterBuilder.BuildHeaderFooter(context, document, platecoil, false);
        // The chapter has to be filled first, because once the next line adds it to the document
        // the sheet content goes with it.
        addSheet(document, platecoil);
        document.Add(_currentChapter);
        return;
    }

    /// <summary>
    /// Returns one paragraph that holds eight empty child paragraphs.
    /// </summary>
    private Paragraph createSpacer()
    {
        var spacer = new Paragraph();
        for (var count = 8; count > 0; count--)
            spacer.Add(new Paragraph());
        return spacer;
    }

    /// <summary>
    /// The sheet: its name over a rule, one tabbed line per technical-info row in the order they
    /// were added (label, value, unit), then the text runs in a cell of the full width.
    /// </summary>
    private void addSheet(Document document, PlatecoilDocument platecoil)
    {
        var font = new Font(ReportContext.BaseFont, 9f);
        var nameFont = new Font(ReportContext.BaseFont, 10f, Font.BOLD);
        // Two left-aligned stops, at 250 and 380 points, shared by every technical-info line.
        var tabs = new RtfTabGroup();
        tabs.Add(new RtfTab(250f, RtfTab.TAB_LEFT_ALIGN));
        tabs.Add(new RtfTab(380f, RtfTab.TAB_LEFT_ALIGN));
        // The null-coalescing keeps the single cell non-null. As a header line, the name is
        // followed by a rule and a blank paragraph.
        addHeaderLine(null, nameFont, platecoil.Sheet.Name ?? string.Empty);
        foreach (var row in platecoil.Sheet.TechnicalInfoOptions)
            addTabbedLine(tabs, font, row.Value);
        // Goes through addHeaderLine with no cells, so this blank line also draws a rule.
        addBlankLine(font);
        // A borderless one-column table at 100 percent width lets the text runs span the full
        // width between the margins.
        var table = new Table(1);
        table.Width = 100f;
        table.DefaultCellBorder = 0;
        var cell = new Cell();
        addSheetText(platecoil, cell);
        table.AddCell(cell);
        _currentChapter.Add(table);
    }

    private void addSheetText(PlatecoilDocument platecoil, Cell cell)
    {
        var paragraph = new Paragraph();
        paragraph.Leading = -10f;
        foreach (StyledText text in platecoil.Sheet.TextRuns)
        {
            // Only the first run is added as it stands. Every later run is passed as {0} to format
            // text 97905; for runs A, B and C, A is added raw and B and C are formatted.
            if (paragraph.Count > 0)
                paragraph.Add(new Chunk(string.Format(StringTable.GetText2(97905), text.Text), text.RunFont));
            else
                paragraph.Add(new Chunk(text.Text, text.RunFont));
        }
        cell.Add(paragraph);
    }

    private void addBlankLine(Font font)
    {
        addHeaderLine(null, font, new string[0]);
    }

    private void addHeaderLine(RtfTabGroup tabs, Font font, params string[] cells)
    {
        // A line with cells gets leading -24.5; a blank line gets a single empty cell at -2.5.
        // Either way, a rule and another empty -2.5 paragraph follow.
        if (cells.Length > 0)
            addParagraphHeaderLine(tabs, font, -24.5f, cells);
        else
            addParagraphHeaderLine(tabs, font, -2.5f, new string[] { string.Empty });
        addRule();
        addParagraphHeaderLine(tabs, font, -2.5f, new string[] { string.Empty });
    }

    private void addRule()
    {
        // Converts the text width from points to twips (times 20). For example, a 612-point page
        // with 36-point margins gives (612 - 36 - 36) * 20 = 10800.
        var pageWidthInTwips = Convert.ToInt32((_doc.PageSize.Width - _doc.LeftMargin - _doc.RightMargin) * 20.0);
        // Positions are top 30, left 0, right the text width and bottom 30, so the line is
        // horizontal across the full text width.
        var lineShape = new RtfShape(RtfShape.SHAPE_LINE, new RtfShapePosition(30, 0, pageWidthInTwips, 30));
        lineShape.SetProperty(new RtfShapeProperty(StringTable.GetText2(95822), true));
        lineShape.SetProperty(new RtfShapeProperty(StringTable.GetText2(95827), true));
        _currentChapter.Add(lineShape);
    }

    private void addTabbedLine(RtfTabGroup tabs, Font font, params string[] cells)
    {
        addParagraphHeaderLine(tabs, font, -10.5f, cells);
    }

    private void addParagraphHeaderLine(RtfTabGroup tabs, Font font, float leading, params string[] cells)
    {
        // Joins all cells into one chunk, with text 2301 placed before each cell. Cells {"a","b"}
        // become 2301 a 2301 b, and an empty array yields 2301 alone.
        addParagraphHeaderLine(tabs, font, leading, new Chunk(StringTable.GetText2(2301) + string.Join(StringTable.GetText2(2301), cells), font));
        return;
    }

    /// <summary>
    /// This is the Chunk overload with the default leading of -10.5.
    /// </summary>
    private void addParagraphHeaderLine(RtfTabGroup tabs, Font font, params Chunk[] cells)
    {
        addParagraphHeaderLine(tabs, font, -10.5f, cells);
    }

    private void addParagraphHeaderLine(RtfTabGroup tabs, Font font, float leading, params Chunk[] cells)
    {
        Paragraph paragraph = new Paragraph();
        Chunk[] chunks;
        int i;
        Chunk chunk;

        // Tabs are added first so that they apply to the whole paragraph. The font and leading are
        // then set before the chunks, and each chunk keeps its own font.
        if (tabs != null)
            paragraph.Add(tabs);
        paragraph.Font = font;
        paragraph.Leading = leading;
        chunks = cells;
        for (i = 0; i < chunks.Length; ++i)
        {
            chunk = chunks[i];
            paragraph.Add(chunk);
        }

        _currentChapter.Add(paragraph);
        return;
    }

    #endregion Methods
}
