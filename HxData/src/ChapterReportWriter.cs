/*
 * Writes the pricing chapter of a report into an iText document. Render narrows the side margins
 * and installs a header and footer. PrintPriceSchedule then fills the shared _chapter field,
 * directly and through the AddLine and AddSpacer helpers. Only after that is the chapter added to
 * the document and the original margins put back. Every helper appends to _chapter, so content
 * appears in call order, and the chapter is created once in the constructor and never replaced.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.rtf.text;
using OutputReportWriter.Data;

public partial class ChapterReportWriter : DocumentWriterBase2
{
    /// <summary>
    /// Every line and table of the pricing chapter goes into this one chapter, which
    /// Render adds to the document after printing.
    /// </summary>
    private Chapter _chapter;

    public ChapterReportWriter()
        : base()
    {
        // The chapter is numbered 1 and lives as long as the writer, so anything added before
        // Render ends up in the same chapter.
        _chapter = new Chapter(1);
    }

    public override void Render(ReportContext context, Document doc, PlatecoilDocument document)
    {
        // The current margins are saved so they can be restored once this chapter is added; later
        // sections keep their own layout.
        float left = doc.LeftMargin;
        float right = doc.RightMargin;
        float top = doc.TopMargin;
        float bottom = doc.BottomMargin;

        // Left and right shrink to 36 points (half an inch in iText units) while top and bottom
        // stay as saved.
        doc.SetMargins(36, 36, top, bottom);
        // The header takes the pricing label as its text; the footer uses the boolean overload of
        // the same builder.
        doc.Header = HeaderFooterBuilder.BuildHeaderFooter(context, doc, document, document.Pricing.Label);
        doc.Footer = HeaderFooterBuilder.BuildHeaderFooter(context, doc, document, true);
        // The chapter must be filled before it is added to the document, because doc.Add is what
        // places it.
        PrintPriceSchedule(doc, document.Pricing);
        doc.Add(_chapter);
        doc.SetMargins(left, right, top, bottom);
    }

    // Prints the price rows, the pricing table, the summary grid and the closing text of the pricing chapter.
    private void PrintPriceSchedule(Document doc, PricingTable pricing)
    {
        var vExNormalItalic = new Font(ReportContext.BaseFont, 9);
        var subBold = new Font(ReportContext.BaseFont, 9, Font.BOLD);
        var infoGroup = new RtfTabGroup();

        // Two pairs of stops, each a right-aligned stop followed by a left-aligned stop 9
        // positions later, at 108/117 and 450/459.
        infoGroup.Add(new RtfTab(108, RtfTab.TAB_RIGHT_ALIGN));
        infoGroup.Add(new RtfTab(117, RtfTab.TAB_LEFT_ALIGN));
        infoGroup.Add(new RtfTab(450, RtfTab.TAB_RIGHT_ALIGN));
        infoGroup.Add(new RtfTab(459, RtfTab.TAB_LEFT_ALIGN));

        AddSpacer(vExNormalItalic);

        foreach (string[] row in pricing.Rows)
        {
            // The key is an empty string because these rows carry only values; the generic AddLine
            // takes a keyed pair.
            var pair = new KeyValuePair<string, string[]>(string.Empty, row);
            AddLine<string>(infoGroup, vExNormalItalic, pair);
        }

        AddSpacer(vExNormalItalic);

        // Every row of this table is 4 cells wide; the title spans 4, and the grand total spans 3
        // plus one value cell.
        var table = new Table(4);
        // The count starts at the number of PricingRow names and drops by one per entry printed.
        // For example, 6 names and 4 entries leave 2, which become 2 spacers after the table. If
        // there are more entries than names, the count goes negative and no spacer is added.
        int remaining = Enum.GetNames(typeof(PricingRow)).Length;

        foreach (KeyValuePair<PricingRow, string[]> entry in pricing.PricingRows)
        {
            remaining--;

            // Only Title, ColumnHeaders and GrandTotal get special layout; any other key prints
            // each value as a bold cell.
            if (entry.Key == PricingRow.Title)
            {
                var titleFont = new Font(ReportContext.BaseFont, 10, Font.BOLDITALIC);
                var titleCell = new Cell(new Phrase(entry.Value[0], titleFont));
                titleCell.Colspan = 4;
                titleCell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(titleCell);
            }
            else if (entry.Key == PricingRow.ColumnHeaders)
            {
                var headerFont = new Font(ReportContext.BaseFont, 10);
                foreach (string text in entry.Value)
                {
                    var headerCell = new Cell(new Phrase(text, headerFont));
                    headerCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.AddCell(headerCell);
                }
            }
            else if (entry.Key == PricingRow.GrandTotal)
            {
                // Reads entry.Value[0] and [1], so a grand total entry needs at least two values.
                var totalCell = new Cell(new Phrase(entry.Value[0], subBold));
                totalCell.Colspan = 3;
                table.AddCell(totalCell);
                totalCell = new Cell(new Phrase(entry.Value[1], subBold));
                table.AddCell(totalCell);
            }
            else
            {
                foreach (string text in entry.Value)
                {
                    var valueCell = new Cell(new Phrase(text, subBold));
                    table.AddCell(valueCell);
                }
            }
        }

        _chapter.Add(table);

        // Pads the space left by absent pricing rows, so the text after the table starts lower
        // when fewer rows were printed.
        for (int i = 0; i < remaining; i++)
        {
            AddSpacer(subBold);
        }

        var body = new Font(ReportContext.BaseFont, 10, Font.NORMAL);
        var tableFont = new Font(ReportContext.BaseFont, 10);
        var tableBold = new Font(ReportContext.BaseFont, 10, Font.BOLD);

        // Three columns by three rows, filled by explicit (row, column) positions rather than in
        // sequence.
        var summary = new Table(3, 3);

        var cornerCell = new Cell(new Phrase(StringTable.GetText2(95832), tableBold));
        cornerCell.Colspan = 1;
        cornerCell.HorizontalAlignment = Element.ALIGN_RIGHT;
        summary.AddCell(cornerCell, 0, 0);

        var firstRowLabel = new Cell(new Phrase(StringTable.GetText2(95839), tableFont));
        firstRowLabel.Colspan = 1;
        firstRowLabel.HorizontalAlignment = Element.ALIGN_RIGHT;
        summary.AddCell(firstRowLabel, 1, 0);

        var secondRowLabel = new Cell(new Phrase(StringTable.GetText2(95859), tableFont));
        secondRowLabel.Colspan = 1;
        secondRowLabel.HorizontalAlignment = Element.ALIGN_RIGHT;
        summary.AddCell(secondRowLabel, 2, 0);

        var firstColumnHeader = new Cell(new Phrase(StringTable.GetText2(62670), tableBold));
        firstColumnHeader.Colspan = 1;
        firstColumnHeader.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(firstColumnHeader, 0, 1);

        var firstRowValue = new Cell(new Phrase(StringTable.GetText2(95879), tableFont));
        firstRowValue.Colspan = 1;
        firstRowValue.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(firstRowValue, 1, 1);

        var secondRowValue = new Cell(new Phrase(StringTable.GetText2(95899), tableFont));
        secondRowValue.Colspan = 1;
        secondRowValue.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(secondRowValue, 2, 1);

        var secondColumnHeader = new Cell(new Phrase(StringTable.GetText2(25683), tableBold));
        secondColumnHeader.Colspan = 1;
        secondColumnHeader.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(secondColumnHeader, 0, 2);

        var secondColumnValue = new Cell(new Phrase(StringTable.GetText2(95923), tableFont));
        secondColumnValue.Colspan = 1;
        secondColumnValue.HorizontalAlignment = Element.ALIGN_CENTER;
        // The same cell object fills both rows of the third column, so the two cells show
        // identical text.
        summary.AddCell(secondColumnValue, 1, 2);
        summary.AddCell(secondColumnValue, 2, 2);

        _chapter.Add(summary);
        AddSpacer(body);

        var summaryNote = new Paragraph();
        summaryNote.Add(new Chunk(StringTable.GetText2(95933), tableBold));
        _chapter.Add(summaryNote);
        AddSpacer(body);

        var listFont = new Font(ReportContext.BaseFont, 9, Font.NORMAL);
        var bodyBold = new Font(ReportContext.BaseFont, 10, Font.BOLD);
        var bodyItalic = new Font(ReportContext.BaseFont, 10, Font.ITALIC);

        // categoryText stays empty for Standard and for any category other than Option or
        // Alternate. It is read only in the non-Standard branches below.
        string categoryText = string.Empty;
        if (pricing.CategoryType == PricingCategory.Option)
        {
            categoryText = StringTable.GetText2(96000);
        }
        else if (pricing.CategoryType == PricingCategory.Alternate)
        {
            categoryText = StringTable.GetText2(96015);
        }

        AddSpacer(body);

        // The intro paragraph exists only for Standard pricing; other categories go straight to
        // the Appam paragraph.
        if (pricing.CategoryType == PricingCategory.Standard)
        {
            var intro = new Paragraph();
            intro.Add(new Chunk(StringTable.GetText2(96032), body));
            intro.Add(new Chunk(StringTable.GetText2(96163), bodyItalic));
            intro.Add(new Chunk(StringTable.GetText2(96220), body));
            _chapter.Add(intro);
            AddSpacer(body);
        }

        var Appam = new Paragraph();
        if (pricing.CategoryType == PricingCategory.Standard)
        {
            Appam.Add(new Chunk(StringTable.GetText2(96306), body));
            Appam.Add(new Chunk(StringTable.GetText2(96402), body));
        }
        else
        {
            // Non-Standard wording is built by placing categoryText between two fixed texts; the
            // same pattern is used in terms and notice.
            Appam.Add(new Chunk(string.Concat(StringTable.GetText2(96480), categoryText, StringTable.GetText2(96525)), body));
            Appam.Add(new Chunk(string.Concat(StringTable.GetText2(96581), categoryText, StringTable.GetText2(1183)), body));
        }
        _chapter.Add(Appam);
        AddSpacer(body);

        var terms = new Paragraph();
        terms.Add(new Chunk(StringTable.GetText2(96621), body));
        terms.Add(new Chunk(StringTable.GetText2(96788), bodyBold));
        terms.Add(new Chunk(StringTable.GetText2(96804), body));
        if (pricing.CategoryType == PricingCategory.Standard)
        {
            terms.Add(new Chunk(StringTable.GetText2(96826), body));
        }
        else
        {
            terms.Add(new Chunk(string.Concat(StringTable.GetText2(96983), categoryText, StringTable.GetText2(97011)), body));
        }
        terms.Add(new Chunk(StringTable.GetText2(96928), body));
        _chapter.Add(terms);
        AddSpacer(body);

        var notice = new Paragraph();
        if (pricing.CategoryType == PricingCategory.Standard)
        {
            notice.Add(new Chunk(StringTable.GetText2(97074), bodyBold));
        }
        else
        {
            notice.Add(new Chunk(string.Concat(StringTable.GetText2(97213), categoryText, StringTable.GetText2(97316)), bodyBold));
        }
        _chapter.Add(notice);
        AddSpacer(body);

        var closing = new Paragraph();
        closing.Add(new Chunk(StringTable.GetText2(97502), bodyBold));
        _chapter.Add(closing);
        AddSpacer(body);

        // A single left-aligned stop at 44 for the item list that follows.
        var itemGroup = new RtfTabGroup();
        itemGroup.Add(new RtfTab(44, RtfTab.TAB_LEFT_ALIGN));
        _chapter.Add(new Paragraph(StringTable.GetText2(97475), listFont));

        foreach (string item in pricing.Items)
        {
            // One line per item, with float.NaN passed as the leading instead of the -10.5 used by
            // spacers.
            AddLine(itemGroup, listFont, float.NaN, new[] { item });
        }
    }

    private void AddSpacer(Font font)
    {
        // A spacer is one line holding an empty string, so its only text is the prefix that the
        // string overload adds.
        AddLine(null, font, -10.5f, new[] { string.Empty });
    }

    private void AddLine(RtfTabGroup tabs, Font font, float leading, params string[] lines)
    {
        // Text 2301 goes before the first value and between every pair of values. For example,
        // lines {"a", "b"} become T+"a"+T+"b", where T is text 2301, all in one chunk.
        AddLine(tabs, font, leading, new Chunk[] { new Chunk(StringTable.GetText2(2301) + string.Join(StringTable.GetText2(2301), lines), font) });
    }

    private void AddLine(RtfTabGroup tabs, Font font, float leading, params Chunk[] chunks)
    {
        Paragraph paragraph = new Paragraph();

        // The tab group goes in before any chunk, so the text is laid out against those stops.
        paragraph.Add(tabs);
        paragraph.Font = font;
        paragraph.Leading = leading;

        // Add all the chunks in the parameters to the paragraph
        foreach (Chunk chunk in chunks)
        {
            paragraph.Add(chunk);
        }

        // Add the paragraph to the chapter
        _chapter.Add(paragraph);
    }

    /// <summary>
    /// Rows with a key go through the PairToFlaggedChunkWithText extension and use the same -10.5
    /// leading as spacers.
    /// </summary>
    private void AddLine<T>(RtfTabGroup tabs, Font font, KeyValuePair<T, string[]> row)
    {
        // A keyed row is one tabbed line: text 2301 before every value, as in the string overload.
        AddLine(tabs, font, -10.5f, row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, StringTable.GetText2(2301), tabs));
    }
}
