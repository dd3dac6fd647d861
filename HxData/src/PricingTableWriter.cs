/*
 * Renders the pricing section of an RTF report into one chapter while the left and right margins
 * are temporarily narrowed. addPricingTable writes the record lines, then a four-column table
 * built from the keyed pricing rows, then padding lines, then fixed text paragraphs filled with
 * the footnote, heading and remark, and finally the item list. Render saves the margins, sets them
 * to 36, adds the finished chapter and restores the saved values. As in HeaderChapterWriter, every
 * helper appends to _currentChapter, which is added to the document only after it is complete.
 */
using iTextSharp.text;
using iTextSharp.text.rtf.text;
using OutputReportWriter.Data;
using System;
using System.Collections.Generic;

public partial class PricingTableWriter : DocumentWriterBase2
{
    #region Fields

    /// <summary>
    /// Collects every line of this section. It is added to the document once, in Render.
    /// </summary>
    private Chapter _currentChapter;

    #endregion Fields

    #region Constructors

    public PricingTableWriter()
        : base()
    {
        _currentChapter = new Chapter(1);
    }

    #endregion Constructors

    #region Methods

    public override void Render(ReportContext context, Document document, PlatecoilDocument platecoil)
    {
        // The original margins are saved so that they can be restored once the chapter has been
        // added; top and bottom are passed through unchanged.
        var leftMargin = document.LeftMargin;
        var rightMargin = document.RightMargin;
        var topMargin = document.TopMargin;
        var bottomMargin = document.BottomMargin;
        // Left and right become 36 points (half an inch) before the header, footer and chapter are
        // built and added.
        document.SetMargins(36, 36, topMargin, bottomMargin);
        document.Header = HeaderFooterBuilder.BuildHeaderFooter(context, document, platecoil, platecoil.Pricing.Label);
        document.Footer = HeaderFooterBuilder.BuildHeaderFooter(context, document, platecoil, true);
        this.addPricingTable(document, platecoil.Pricing);
        document.Add(_currentChapter);
        // Restores the saved margins so that content added to the document afterwards uses the
        // original values.
        document.SetMargins(leftMargin, rightMargin, topMargin, bottomMargin);
    }

    private void addPricingTable(Document doc, PricingTable pricing)
    {
        var normalFont = new Font(ReportContext.BaseFont, 9f);
        var boldFont = new Font(ReportContext.BaseFont, 9f, Font.BOLD);
        RtfTabGroup recordTabs, itemTabs;

        recordTabs = new RtfTabGroup();
        // iTextSharp defines alignment 2 as right and 0 as left. The stops come in pairs: right at
        // 108 with left at 117, then right at 450 with left at 459.
        recordTabs.Add(new RtfTab(108.0F, 2));
        recordTabs.Add(new RtfTab(117.0F, 0));
        recordTabs.Add(new RtfTab(450.0F, 2));
        recordTabs.Add(new RtfTab(459.0F, 0));

        addBlankLine(normalFont);
        // Each plain row is wrapped in a pair with an empty key so that it can go through the
        // generic addRecordLine.
        foreach (string[] row in pricing.Rows)
            addRecordLine<string>(recordTabs, normalFont, new KeyValuePair<string, string[]>(string.Empty, row));
        addBlankLine(normalFont);

        var table = new Table(4);
        // Starts at the number of PricingRow names and drops by one per pricing row; what remains
        // is the count of padding lines after the table. With 10 names and 6 rows, 4 blank lines
        // follow, and if the counter goes negative no lines are added.
        var tablePricingRow = Enum.GetNames(typeof(PricingRow)).Length;

        foreach (KeyValuePair<PricingRow, string[]> pair in pricing.PricingRows)
        {
            tablePricingRow--;

            // Only Value[0] is used for the title, placed as one centered bold-italic cell
            // spanning all 4 columns.
            if (pair.Key == PricingRow.Title)
            {
                var tableFont = new Font(ReportContext.BaseFont, 10f, Font.BOLDITALIC);
                var tableCell = new Cell(new Phrase(pair.Value[0], tableFont));
                tableCell.Colspan = 4;
                tableCell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(tableCell);
                continue;
            }
            // One centered cell is added per value, so four headers fill exactly one table row.
            if (pair.Key == PricingRow.ColumnHeaders)
            {
                var tableFont = new Font(ReportContext.BaseFont, 10f);
                foreach (var content in pair.Value)
                {
                    var tableCell = new Cell(new Phrase(content, tableFont));
                    tableCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.AddCell(tableCell);
                }
                continue;
            }
            // The label spans 3 columns and Value[1] takes the fourth, so a grand-total row needs
            // at least two values.
            if (pair.Key == PricingRow.GrandTotal)
            {
                var tableCell = new Cell(new Phrase(pair.Value[0], boldFont));
                tableCell.Colspan = 3;
                table.AddCell(tableCell);
                tableCell = new Cell(new Phrase(pair.Value[1], boldFont));
                table.AddCell(tableCell);
                continue;
            }
            // Any other key adds each value as a bold cell, and the table starts a new row after
            // every four cells.
            foreach (string cellContent1 in pair.Value)
            {
                var tableCell = new Cell(new Phrase(cellContent1, boldFont));
                table.AddCell(tableCell);
            } /* loop through Items*/
        } /* read through pricing lines */
        _currentChapter.Add(table);
        // fill in remaining blank space
        for (int gridCount = 0; gridCount < tablePricingRow; gridCount++)
            addParagraphHeaderLine(null, boldFont, -10.5f, string.Empty);

        var smallFont = new Font(ReportContext.BaseFont, 9f, Font.NORMAL);
        var largeFont = new Font(ReportContext.BaseFont, 10f, Font.NORMAL);
        var largeBold = new Font(ReportContext.BaseFont, 10f, Font.BOLD);
        var largeItalic = new Font(ReportContext.BaseFont, 10f, Font.ITALIC);
        var largeBoldItalic = new Font(ReportContext.BaseFont, 10f, Font.BOLDITALIC);

        var paragraph1 = new Paragraph();
        // Each of these three texts receives pricing.Footnote as {0}; the middle chunk is bold
        // italic.
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(97910), pricing.Footnote), largeBold));
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(97992), pricing.Footnote), largeBoldItalic));
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(98017), pricing.Footnote), largeBold));
        _currentChapter.Add(paragraph1);
        addBlankLine(largeFont);

        paragraph1 = new Paragraph();
        // The heading goes through text 98133, followed by fixed italic text 96163 and then
        // regular text 98229.
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(98133), pricing.Heading), largeFont));
        paragraph1.Add(new Chunk(StringTable.GetText2(96163), largeItalic));
        paragraph1.Add(new Chunk(StringTable.GetText2(98229), largeFont));
        _currentChapter.Add(paragraph1);
        addBlankLine(largeFont);

        paragraph1 = new Paragraph();
        paragraph1.Add(new Chunk(StringTable.GetText2(98244), largeFont));
        _currentChapter.Add(paragraph1);
        addBlankLine(largeFont);

        paragraph1 = new Paragraph();
        // The remark comes first, then bold text 96788 and text 98406, and then two texts that
        // each receive the footnote.
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(98309), pricing.Remark), largeFont));
        paragraph1.Add(new Chunk(StringTable.GetText2(96788), largeBold));
        paragraph1.Add(new Chunk(StringTable.GetText2(98406), largeFont));
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(98505), pricing.Footnote), largeFont));
        paragraph1.Add(new Chunk(string.Format(StringTable.GetText2(98598), pricing.Footnote), largeFont));
        _currentChapter.Add(paragraph1);
        addBlankLine(largeFont);

        itemTabs = new RtfTabGroup();
        // A single left-aligned stop at 44 points, used for every item line.
        itemTabs.Add(new RtfTab(44.0F, 0));
        // Added directly rather than through the helper, so no leading is set on it.
        _currentChapter.Add(new Paragraph(StringTable.GetText2(97475), smallFont));

        foreach (string item in pricing.Items)
            addParagraphHeaderLine(itemTabs, smallFont, float.NaN, item);
        return;
    }

    private void addBlankLine(Font font)
    {
        // The single empty cell makes the chunk hold only text 2301.
        addParagraphHeaderLine(null, font, -10.5F, string.Empty);
    }

    private void addParagraphHeaderLine(RtfTabGroup tabs, Font font, float leading, params string[] cells)
    {
        // Joins the cells into one chunk, with text 2301 placed before each cell, in the same way
        // as in HeaderChapterWriter.
        addParagraphHeaderLine(tabs, font, leading, new Chunk(StringTable.GetText2(2301) + string.Join(StringTable.GetText2(2301), cells), font));
    }

    private void addParagraphHeaderLine(RtfTabGroup tabs, Font font, float leading, params Chunk[] cells)
    {
        Paragraph paragraph = new Paragraph();
        if (tabs != null)
            paragraph.Add(tabs);
        paragraph.Font = font;
        paragraph.Leading = leading;
        var chunks = cells;
        for (int i = 0; i < chunks.Length; ++i)
        {
            iTextSharp.text.Chunk chunk = chunks[i];
            paragraph.Add(chunk);
        }
        _currentChapter.Add(paragraph);
    }

    #endregion Methods

    /// <summary>
    /// Generic over the key type of the pair, although this file only ever calls it with string
    /// keys.
    /// </summary>
    private void addRecordLine<T>(RtfTabGroup tabs, Font font, KeyValuePair<T, string[]> row)
    {
        // A keyed row is one tabbed line: text 2301 before every value, as in the string overload.
        addParagraphHeaderLine(tabs, font, -10.5f, row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, StringTable.GetText2(2301), tabs));
    }
}
