/*
 * Builds the pricing pages of a report as one chapter and adds that chapter to the document.
 * WriteContent narrows the side margins, installs a header carrying the pricing currency and a
 * footer, and runs WritePricing. It then adds the chapter and restores the original margins.
 * WritePricing lays out, in order, the tabbed pricing lines, a four-column price table, a fixed
 * three-by-three summary table, category-dependent text paragraphs and the notes. Every paragraph
 * and table is appended to the shared chapter field, so nothing reaches the document until
 * WriteContent adds that chapter.
 */
using iTextSharp.text;
using iTextSharp.text.rtf.text;
using OutputReportWriter.Data;
using System;
using System.Collections.Generic;

public partial class PricingReport : DocumentWriterBase
{
    /// <summary>
    /// Collects all content written by this instance; WriteContent adds it to the document once,
    /// after WritePricing has filled it.
    /// </summary>
    private Chapter chapter;

    public PricingReport()
    {
        chapter = new Chapter(1);
    }

    /// <summary>
    /// Runs once per type before first use, so the resolver is registered before any report content
    /// is built.
    /// </summary>
    static PricingReport()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public override void WriteContent(ReportStyles styles, Document document, PlatecoilReport report)
    {
        float left = document.LeftMargin;
        float right = document.RightMargin;
        float top = document.TopMargin;
        float bottom = document.BottomMargin;

        // Only the left and right margins change to 36; top and bottom are passed through, and the
        // saved left and right values are restored after the chapter is added.
        document.SetMargins(36, 36, top, bottom);
        document.Header = HeaderFooterFactory.CreateHeaderFooter(styles, document, report, report.PricingBlock.Currency);
        document.Footer = HeaderFooterFactory.CreateHeaderFooter(styles, document, report, true);
        WritePricing(document, report.PricingBlock);
        // Must follow WritePricing, because every helper appends to the chapter rather than to the
        // document.
        document.Add(chapter);
        document.SetMargins(left, right, top, bottom);
    }

    private void WritePricing(Document document, PricingBlock pricing)
    {
        Font lineFont = new Font(ReportStyles.FontFamily, 9f);
        Font boldLineFont = new Font(ReportStyles.FontFamily, 9f, Font.BOLD);
        RtfTabGroup lineTabs = new RtfTabGroup();
        // Two pairs of tab stops, at 108/117 and 450/459, each pair 9 points apart with alignment
        // codes 2 then 0.
        lineTabs.Add(new RtfTab(108f, 2));
        lineTabs.Add(new RtfTab(117f, 0));
        lineTabs.Add(new RtfTab(450f, 2));
        lineTabs.Add(new RtfTab(459f, 0));

        WriteBlankLine(lineFont);
        foreach (string[] line in pricing.Lines)
        {
            // The key is left empty; only the value array is laid out as tabbed text.
            KeyValuePair<string, string[]> entry = new KeyValuePair<string, string[]>(string.Empty, line);
            WriteTabbedLine<string>(lineTabs, lineFont, entry);
        }

        WriteBlankLine(lineFont);
        Table table = new Table(4);
        // Starts at the number of PricingRow names and drops by one per supplied row; e.g. 6 names
        // and 4 rows leave 2, so two padding lines follow the table. More rows than names make it
        // negative, and no padding is written.
        int missingRows = Enum.GetNames(typeof(PricingRow)).Length;
        foreach (KeyValuePair<PricingRow, string[]> row in pricing.PricingRows)
        {
            missingRows--;
            // The title row reads only its first value and spans all four columns, centered.
            if (row.Key == PricingRow.TableHeader)
            {
                Font headerFont = new Font(ReportStyles.FontFamily, 10f, Font.BOLDITALIC);
                Cell headerCell = new Cell(new Phrase(row.Value[0], headerFont));
                headerCell.Colspan = 4;
                headerCell.HorizontalAlignment = 1;
                table.AddCell(headerCell);
            }
            else if (row.Key == PricingRow.ColumnHeaders)
            {
                // One centered cell per value; the row fills the four columns only if it supplies
                // four values.
                Font columnFont = new Font(ReportStyles.FontFamily, 10f);
                foreach (string text in row.Value)
                {
                    Cell columnCell = new Cell(new Phrase(text, columnFont));
                    columnCell.HorizontalAlignment = 1;
                    table.AddCell(columnCell);
                }
            }
            else if (row.Key == PricingRow.GrandTotal)
            {
                // Needs at least two values: the label spans three columns and the amount takes
                // the fourth.
                Cell totalCell = new Cell(new Phrase(row.Value[0], boldLineFont));
                totalCell.Colspan = 3;
                table.AddCell(totalCell);
                totalCell = new Cell(new Phrase(row.Value[1], boldLineFont));
                table.AddCell(totalCell);
            }
            else
            {
                // Any other row key adds one bold cell per value, in order.
                foreach (string text in row.Value)
                {
                    Cell valueCell = new Cell(new Phrase(text, boldLineFont));
                    table.AddCell(valueCell);
                }
            }
        }
        ((Section)chapter).Add(table);

        for (int i = 0; i < missingRows; i++)
        {
            // Same output as WriteBlankLine but in the bold line font.
            WriteLine(null, boldLineFont, -10.5f, new string[] { string.Empty });
        }

        Font normalFont = new Font(ReportStyles.FontFamily, 10f, Font.NORMAL);
        // Three columns by three rows; each cell is placed by explicit (row, column), so adding
        // order does not matter. Column 0 is right-aligned, columns 1 and 2 centered.
        Table summary = new Table(3, 3);
        Font tableFont = new Font(ReportStyles.FontFamily, 10f);
        Font tableBoldFont = new Font(ReportStyles.FontFamily, 10f, Font.BOLD);

        Cell labelHeader = new Cell(new Phrase(StringTable.tne(97289), tableBoldFont));
        labelHeader.Colspan = 1;
        labelHeader.HorizontalAlignment = 2;
        summary.AddCell(labelHeader, 0, 0);

        Cell firstLabel = new Cell(new Phrase(StringTable.tne(97296), tableFont));
        firstLabel.Colspan = 1;
        firstLabel.HorizontalAlignment = 2;
        summary.AddCell(firstLabel, 1, 0);

        Cell secondLabel = new Cell(new Phrase(StringTable.tne(97316), tableFont));
        secondLabel.Colspan = 1;
        secondLabel.HorizontalAlignment = 2;
        summary.AddCell(secondLabel, 2, 0);

        Cell middleHeader = new Cell(new Phrase(StringTable.tne(64562), tableBoldFont));
        middleHeader.Colspan = 1;
        middleHeader.HorizontalAlignment = 1;
        summary.AddCell(middleHeader, 0, 1);

        Cell firstMiddle = new Cell(new Phrase(StringTable.tne(97336), tableFont));
        firstMiddle.Colspan = 1;
        firstMiddle.HorizontalAlignment = 1;
        summary.AddCell(firstMiddle, 1, 1);

        Cell secondMiddle = new Cell(new Phrase(StringTable.tne(97356), tableFont));
        secondMiddle.Colspan = 1;
        secondMiddle.HorizontalAlignment = 1;
        summary.AddCell(secondMiddle, 2, 1);

        Cell rightHeader = new Cell(new Phrase(StringTable.tne(26056), tableBoldFont));
        rightHeader.Colspan = 1;
        rightHeader.HorizontalAlignment = 1;
        summary.AddCell(rightHeader, 0, 2);

        Cell rightValue = new Cell(new Phrase(StringTable.tne(97380), tableFont));
        rightValue.Colspan = 1;
        rightValue.HorizontalAlignment = 1;
        summary.AddCell(rightValue, 1, 2);
        // The same cell object fills both lower cells of the last column.
        summary.AddCell(rightValue, 2, 2);

        ((Section)chapter).Add(summary);
        WriteBlankLine(normalFont);

        Paragraph summaryNote = new Paragraph();
        summaryNote.Add(new Chunk(StringTable.tne(97390), tableBoldFont));
        ((Section)chapter).Add(summaryNote);
        WriteBlankLine(normalFont);

        Font smallFont = new Font(ReportStyles.FontFamily, 9f, Font.NORMAL);
        Font boldFont = new Font(ReportStyles.FontFamily, 10f, Font.BOLD);
        Font italicFont = new Font(ReportStyles.FontFamily, 10f, Font.ITALIC);

        // Stays empty for Direct and for any category other than Representative or International,
        // so the non-Direct branches below then join their fixed texts with nothing between.
        string categoryText = string.Empty;
        if (pricing.ResolvedCategory.Equals(Category6.Representative))
        {
            categoryText = StringTable.tne(97457);
        }
        else if (pricing.ResolvedCategory.Equals(Category6.International))
        {
            categoryText = StringTable.tne(97472);
        }

        WriteBlankLine(normalFont);
        // Direct reports get an extra note whose middle chunk is italic.
        if (pricing.ResolvedCategory.Equals(Category6.Direct))
        {
            Paragraph directNote = new Paragraph();
            directNote.Add(new Chunk(StringTable.tne(97489), normalFont));
            directNote.Add(new Chunk(StringTable.tne(97620), italicFont));
            directNote.Add(new Chunk(StringTable.tne(97677), normalFont));
            ((Section)chapter).Add(directNote);
            WriteBlankLine(normalFont);
        }

        // Both branches add two chunks; non-Direct ones wrap categoryText between fixed texts.
        Paragraph validity = new Paragraph();
        if (pricing.ResolvedCategory.Equals(Category6.Direct))
        {
            validity.Add(new Chunk(StringTable.tne(97763), normalFont));
            validity.Add(new Chunk(StringTable.tne(97859), normalFont));
        }
        else
        {
            validity.Add(new Chunk(StringTable.tne(97937) + categoryText + StringTable.tne(97982), normalFont));
            validity.Add(new Chunk(StringTable.tne(98038) + categoryText + StringTable.tne(1183), normalFont));
        }
        ((Section)chapter).Add(validity);
        WriteBlankLine(normalFont);

        Paragraph terms = new Paragraph();
        terms.Add(new Chunk(StringTable.tne(98078), normalFont));
        terms.Add(new Chunk(StringTable.tne(98245), boldFont));
        terms.Add(new Chunk(StringTable.tne(98261), normalFont));
        // Only the fourth chunk depends on the category; the chunks before and after it are
        // shared.
        if (pricing.ResolvedCategory.Equals(Category6.Direct))
        {
            terms.Add(new Chunk(StringTable.tne(98283), normalFont));
        }
        else
        {
            terms.Add(new Chunk(StringTable.tne(98440) + categoryText + StringTable.tne(98468), normalFont));
        }
        terms.Add(new Chunk(StringTable.tne(98385), normalFont));
        ((Section)chapter).Add(terms);
        WriteBlankLine(normalFont);

        Paragraph conditions = new Paragraph();
        if (pricing.ResolvedCategory.Equals(Category6.Direct))
        {
            conditions.Add(new Chunk(StringTable.tne(98531), boldFont));
        }
        else
        {
            conditions.Add(new Chunk(StringTable.tne(98670) + categoryText + StringTable.tne(98773), boldFont));
        }
        ((Section)chapter).Add(conditions);
        WriteBlankLine(normalFont);

        Paragraph closing = new Paragraph();
        closing.Add(new Chunk(StringTable.tne(98796), boldFont));
        ((Section)chapter).Add(closing);
        WriteBlankLine(normalFont);

        RtfTabGroup noteTabs = new RtfTabGroup();
        // A single tab stop at 44 for the note lines.
        noteTabs.Add(new RtfTab(44f, 0));
        ((Section)chapter).Add(new Paragraph(StringTable.tne(98932), smallFont));
        foreach (string note in pricing.Notes)
        {
            // Notes use NaN leading instead of the -10.5 used by every other line.
            WriteLine(noteTabs, smallFont, float.NaN, new string[] { note });
        }
    }

    private void WriteBlankLine(Font font)
    {
        // The value is empty, but WriteLine still prefixes the text stored under 2301, so the
        // paragraph is not empty.
        WriteLine(null, font, -10.5f, new string[] { string.Empty });
    }

    private void WriteLine(RtfTabGroup tabs, Font font, float leading, params string[] texts)
    {
        // Entry 2301 serves as both prefix and separator: with S as that entry, {"a","b"} becomes
        // S+"a"+S+"b" in one chunk of the given font.
        WriteLine(tabs, font, leading, new Chunk[] { new Chunk(StringTable.tne(2301) + string.Join(StringTable.tne(2301), texts), font) });
    }

    private void WriteLine(RtfTabGroup tabs, Font font, float leading, params Chunk[] chunks)
    {
        // Tabs go in first, then font and leading apply to the whole paragraph before the chunks
        // are appended and the paragraph joins the chapter.
        Paragraph paragraph = new Paragraph();
        paragraph.Add(tabs);
        paragraph.Font = font;
        paragraph.Leading = leading;
        foreach (Chunk chunk in chunks)
        {
            paragraph.Add(chunk);
        }
        ((Section)chapter).Add(paragraph);
    }

    /// <summary>
    /// Uses the same fixed -10.5 leading as the blank and padding lines.
    /// </summary>
    private void WriteTabbedLine<T>(RtfTabGroup tabs, Font font, KeyValuePair<T, string[]> row)
    {
        // A keyed row is one tabbed line: text 2301 before every value, as in the string overload.
        WriteLine(tabs, font, -10.5f, row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, StringTable.GetText2(2301), tabs));
    }
}
