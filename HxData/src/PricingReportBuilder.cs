/*
 * Builds the pricing section of a report as one iTextSharp chapter. The public WriteContent
 * narrows the side margins, sets the header and footer, fills the chapter through the private
 * WriteContent, adds it to the document and restores the margins. The private WriteContent lays
 * out, in order, the block's lines, a four-column pricing table, blank padding, a three-by-three
 * summary table, category-dependent paragraphs and tabbed notes. Every paragraph goes through the
 * WriteParagraphLine overloads, which append to the shared _mainChapter field rather than to the
 * document, so nothing reaches the document until the chapter is added. Most text comes from
 * StringTable by number, and the Standard, Extended and Export categories choose between variants.
 */
using System;
using System.IO;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.rtf.text;

using OutputReportWriter.Data;

public partial class PricingReportBuilder : DocumentWriterBase
{
    /// <summary>
    /// Created once per builder instance, so every paragraph and table written by the private
    /// methods accumulates in this one chapter. A second WriteContent call on the same instance
    /// adds to the chapter that already holds the earlier content.
    /// </summary>
    private Chapter _mainChapter;

    public PricingReportBuilder()
    {
        _mainChapter = new Chapter(1);
    }

    /// <summary>
    /// Only the left and right margins change, to 36 each; top and bottom are passed back as they
    /// were. The header carries the pricing block's currency, and both header and footer are
    /// assigned before the chapter is added to the document. The saved margins are put back
    /// afterwards, so later writers get the old values.
    /// </summary>
    public override void WriteContent(ReportStyles styles, Document document, PlatecoilReport report)
    {
        // Keep the current margins
        float oldLeftMargin = document.LeftMargin;
        float oldRightMargin = document.RightMargin;
        float oldTopMargin = document.TopMargin;
        float oldBottMargin = document.BottomMargin;

        document.SetMargins(36f, 36f, oldTopMargin, oldBottMargin);

        // Set the header and footer of page
        document.Header = HeaderFooterFactory.CreateHeaderFooter(styles, document, report, report.PricingBlock.Currency);
        document.Footer = HeaderFooterFactory.CreateHeaderFooter(styles, document, report, true);

        // Insert page contents to chapter
        WriteContent(document, report.PricingBlock);

        // This is the single point where the built content reaches the document; every call above
        // only filled _mainChapter.
        document.Add(_mainChapter);

        // Restore margins
        document.SetMargins(oldLeftMargin, oldRightMargin, oldTopMargin, oldBottMargin);
    }

    /// <summary>
    /// Builds the whole section into _mainChapter in a fixed order, so moving a block moves its
    /// position in the output. The fonts are created here at 9 or 10 points in
    /// ReportStyles.FontFamily.
    /// </summary>
    private void WriteContent(Document document, PricingBlock pricingBlock)
    {
        // Determine common fonts
        Font tableTextFont = new Font(ReportStyles.FontFamily, 9f);
        Font boldTableTextFont = new Font(ReportStyles.FontFamily, 9f, Font.BOLD);
        // The four stops form right/left pairs, 108 with 117 and 450 with 459. Text after a
        // right-aligned stop ends at it, and text after the following left-aligned stop begins 9
        // units further on.
        RtfTabGroup rtfTabs = new RtfTabGroup();
        rtfTabs.Add(new RtfTab(108, RtfTab.TAB_RIGHT_ALIGN));
        rtfTabs.Add(new RtfTab(117, RtfTab.TAB_LEFT_ALIGN));
        rtfTabs.Add(new RtfTab(450, RtfTab.TAB_RIGHT_ALIGN));
        rtfTabs.Add(new RtfTab(459, RtfTab.TAB_LEFT_ALIGN));
        Font currentFont = tableTextFont;

        WriteEmptyLine(currentFont);

        // Get the "sentence header"
        foreach (string[] keys in pricingBlock.Lines)
        {
            // The key is empty and the line's strings become the value, so each entry of Lines is
            // written as one tabbed paragraph through the generic overload.
            string tabString = string.Empty;
            string[] value = keys;
            KeyValuePair<string, string[]> current = new KeyValuePair<string, string[]>(tabString, value);

            // Write the line
            WriteParagraphLine<string>(rtfTabs, tableTextFont, current);
        }

        WriteEmptyLine(currentFont);

        // Add the pricing table
        Table pricings = new Table(4);
        // Starts at the number of names in PricingRow and drops by one for each row written; what
        // remains after the loop is the count of blank lines added below the table. For example, 8
        // names and 5 rows leave 3 blank lines, while more rows than names leave a negative count
        // and no blank lines.
        int remainIndx = System.Enum.GetNames(typeof(PricingRow)).Length;

        // Add the table
        foreach (KeyValuePair<PricingRow, string[]> current in pricingBlock.PricingRows)
        {
            remainIndx--;

            // Cells fill the four columns left to right and wrap to a new row. Rows stay aligned
            // only while each row kind adds four columns' worth: Account adds one cell spanning 4,
            // GrandTotal one spanning 3 plus one more, and the other kinds one cell per value.
            if (current.Key == PricingRow.Account)
            {
                // Formatting
                Font font = new Font(ReportStyles.FontFamily, 10f, Font.BOLDITALIC);

                // Add a row spanning the table
                Cell cellBank = new Cell(new Phrase(current.Value[0], font));
                // Only Value[0] is used, so an Account entry with an empty array throws.
                cellBank.Colspan = 4;
                cellBank.HorizontalAlignment = Element.ALIGN_CENTER;
                pricings.AddCell(cellBank);
            }
            else if (current.Key == PricingRow.ColumnHeaders)
            {
                Font font = new Font(ReportStyles.FontFamily, 10f);

                // Add the column header and center the headers
                foreach (string str in current.Value)
                {
                    Cell cell = new Cell(new Phrase(str, font));
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    pricings.AddCell(cell);
                }

                // Do the grand total
            }
            else if (current.Key == PricingRow.GrandTotal)
            {
                // The label in Value[0] spans the first three columns and the amount in Value[1]
                // takes the fourth; a GrandTotal entry with fewer than two values throws.
                Cell cellGrandTotal = new Cell(new Phrase(current.Value[0], boldTableTextFont));
                cellGrandTotal.Colspan = 3;
                pricings.AddCell(cellGrandTotal);
                cellGrandTotal = new Cell(new Phrase(current.Value[1], boldTableTextFont));
                pricings.AddCell(cellGrandTotal);

                // The rest
            }
            else
            {
                foreach (string str in current.Value)
                {
                    Cell cell = new Cell(new Phrase(str, boldTableTextFont));
                    pricings.AddCell(cell);
                }
            }
        }
        _mainChapter.Add(pricings);

        // Add the white space (hacky way to add white space)
        for (int i = 0; i < remainIndx; i++)
        {
            // Each pass writes one tab-only paragraph with the same -10.5 leading as
            // WriteEmptyLine, padding below the table by the unused PricingRow count.
            WriteParagraphLine(null, boldTableTextFont, -10.5f, string.Empty);
        }
        Font cq = new Font(ReportStyles.FontFamily, 10f, Font.NORMAL);

        // Add the summary table
        Table summary = new Table(3, 3);
        Font summaryFont = new Font(ReportStyles.FontFamily, 10f);
        Font boldSummaryFont = new Font(ReportStyles.FontFamily, 10f, Font.BOLD);

        // Column 0 holds right-aligned captions and columns 1 and 2 hold centered entries; row 0
        // of each column uses the bold font as a heading. AddCell with a row and a column places
        // each cell explicitly, so the order of these calls does not set the layout.
        Cell headerCaption = new Cell(new Phrase(StringTable.Get(97289), boldSummaryFont));
        headerCaption.HorizontalAlignment = Element.ALIGN_RIGHT;
        summary.AddCell(headerCaption, 0, 0);

        Cell firstCaption = new Cell(new Phrase(StringTable.Get(97296), summaryFont));
        firstCaption.HorizontalAlignment = Element.ALIGN_RIGHT;
        summary.AddCell(firstCaption, 1, 0);

        Cell secondCaption = new Cell(new Phrase(StringTable.Get(97316), summaryFont));
        secondCaption.HorizontalAlignment = Element.ALIGN_RIGHT;
        summary.AddCell(secondCaption, 2, 0);

        Cell firstHeader = new Cell(new Phrase(StringTable.Get(64562), boldSummaryFont));
        firstHeader.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(firstHeader, 0, 1);

        Cell firstValue = new Cell(new Phrase(StringTable.Get(97336), summaryFont));
        firstValue.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(firstValue, 1, 1);

        Cell secondValue = new Cell(new Phrase(StringTable.Get(97356), summaryFont));
        secondValue.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(secondValue, 2, 1);

        Cell secondHeader = new Cell(new Phrase(StringTable.Get(26056), boldSummaryFont));
        secondHeader.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(secondHeader, 0, 2);

        // One Cell is placed at both row 1 and row 2 of the last column, so both rows show the
        // same text.
        Cell sharedValue = new Cell(new Phrase(StringTable.Get(97380), summaryFont));
        sharedValue.HorizontalAlignment = Element.ALIGN_CENTER;
        summary.AddCell(sharedValue, 1, 2);
        summary.AddCell(sharedValue, 2, 2);

        _mainChapter.Add(summary);
        WriteEmptyLine(cq);

        Paragraph summaryNote = new Paragraph();
        summaryNote.Add(new Chunk(StringTable.Get(97390), boldSummaryFont));
        _mainChapter.Add(summaryNote);
        WriteEmptyLine(cq);

        Font notesFont = new Font(ReportStyles.FontFamily, 9f, Font.NORMAL);
        Font headingFont = new Font(ReportStyles.FontFamily, 10f, Font.BOLD);
        Font italicFont = new Font(ReportStyles.FontFamily, 10f, Font.ITALIC);

        // Text that depends on the category
        string variantText = string.Empty;
        // variantText stays empty for Standard and for any category other than Extended or Export.
        // For such another category, the non-standard branches below join their two strings with
        // nothing between them.
        if (pricingBlock.ResolvedCategory.Equals(Category6.Extended))
        {
            variantText = StringTable.Get(97457);
        }
        else if (pricingBlock.ResolvedCategory.Equals(Category6.Export))
        {
            variantText = StringTable.Get(97472);
        }
        // Together with the blank line after the summary note, this leaves two blank lines before
        // the category-dependent paragraphs.
        WriteEmptyLine(cq);

        // Standard selects fixed texts below; every other category, including one without a
        // variantText, takes the branches that insert variantText.
        bool isStandard = pricingBlock.ResolvedCategory.Equals(Category6.Standard);

        if (isStandard)
        {
            // Only the middle chunk of this notice is italic; the chunks around it use the normal
            // 10-point font.
            Paragraph noticePara = new Paragraph();

            // Set the line
            noticePara.Add(new Chunk(StringTable.Get(97489), cq));
            noticePara.Add(new Chunk(StringTable.Get(97620), italicFont));
            noticePara.Add(new Chunk(StringTable.Get(97677), cq));
            _mainChapter.Add(noticePara);
            WriteEmptyLine(cq);
        }

        Paragraph replPara = new Paragraph();

        if (isStandard)
        {
            replPara.Add(new Chunk(StringTable.Get(97763), cq));
            replPara.Add(new Chunk(StringTable.Get(97859), cq));
        }
        else
        {
            replPara.Add(new Chunk(StringTable.Get(97937) + variantText + StringTable.Get(97982), cq));
            replPara.Add(new Chunk(StringTable.Get(98038) + variantText + StringTable.Get(1183), cq));
        }

        _mainChapter.Add(replPara);
        WriteEmptyLine(cq);

        Paragraph featuresPara = new Paragraph();
        featuresPara.Add(new Chunk(StringTable.Get(98078), cq));
        featuresPara.Add(new Chunk(StringTable.Get(98245), headingFont));
        featuresPara.Add(new Chunk(StringTable.Get(98261), cq));
        if (isStandard)
        {
            featuresPara.Add(new Chunk(StringTable.Get(98283), cq));
        }
        else
        {
            featuresPara.Add(new Chunk(StringTable.Get(98440) + variantText + StringTable.Get(98468), cq));
        }
        // Appended after either branch, so it ends the paragraph for every category.
        featuresPara.Add(new Chunk(StringTable.Get(98385), cq));
        _mainChapter.Add(featuresPara);
        WriteEmptyLine(cq);

        Paragraph conditionsPara = new Paragraph();
        if (isStandard)
        {
            conditionsPara.Add(new Chunk(StringTable.Get(98531), headingFont));
        }
        else
        {
            conditionsPara.Add(new Chunk(StringTable.Get(98670) + variantText + StringTable.Get(98773), headingFont));
        }
        _mainChapter.Add(conditionsPara);
        WriteEmptyLine(cq);

        // Terms of Sale and Settlement
        Paragraph termsPara = new Paragraph();
        termsPara.Add(new Chunk("Terms of Sale and Settlement", headingFont));
        _mainChapter.Add(termsPara);
        WriteEmptyLine(cq);

        // A single left-aligned stop at 44. Each note gets a leading tab from the string overload,
        // so its text starts at that stop, while the caption paragraph added next has no tab
        // group.
        RtfTabGroup rtfTabs2 = new RtfTabGroup();
        rtfTabs2.Add(new RtfTab(44, RtfTab.TAB_LEFT_ALIGN));
        _mainChapter.Add(new Paragraph(StringTable.Get(98932), notesFont));

        // Write the notes
        foreach (string text in pricingBlock.Notes)
        {
            WriteParagraphLine(rtfTabs2, notesFont, float.NaN, text);
        }
    }

    /// <summary>
    /// An empty line is a paragraph holding a single tab with leading -10.5, because the string
    /// overload prefixes a tab even to an empty string.
    /// </summary>
    private void WriteEmptyLine(Font line)
    {
        WriteParagraphLine(null, line, -10.5f, string.Empty);
    }

    /// <summary>
    /// Prefixes one tab and joins the values with tabs into a single chunk, so the values land on
    /// successive tab stops: {"A","B"} becomes "\tA\tB", with A at the first stop and B at the
    /// second.
    /// </summary>
    private void WriteParagraphLine(RtfTabGroup tabs, Font font, float leading, params string[] tabbedLines)
    {
        WriteParagraphLine(tabs, font, leading, new Chunk("\t" + string.Join("\t", tabbedLines), font));
    }

    /// <summary>
    /// Builds one paragraph and appends it to _mainChapter, not to the document. When a tab group
    /// is given, it is added ahead of the chunks; null tabs means the paragraph gets no stops.
    /// </summary>
    private void WriteParagraphLine(RtfTabGroup tabs, Font font, float leading, params Chunk[] tabbedLines)
    {
        // Create and write
        Paragraph paragraph = new Paragraph();
        paragraph.Leading = leading;
        paragraph.Font = font;

        // Add tab(s)
        if (tabs != null)
        {
            paragraph.Add(tabs);
        }

        // Add line(s)
        for (int index = 0; index < tabbedLines.Length; index++)
        {
            Chunk tabbedLine = tabbedLines[index];
            paragraph.Add(tabbedLine);
        }
        _mainChapter.Add(paragraph);
    }

    /// <summary>
    /// Writes a keyed row with leading -10.5. Its chunks come from PairToFlaggedChunkWithText,
    /// which receives the same font and tab group, so T only needs to suit that method.
    /// </summary>
    private void WriteParagraphLine<T>(RtfTabGroup tabs, Font font, KeyValuePair<T, string[]> row)
    {
        // A keyed row is one tabbed line: text 2301 before every value, as in the string overload.
        WriteParagraphLine(tabs, font, -10.5f, row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, StringTable.GetText2(2301), tabs));
    }
}
