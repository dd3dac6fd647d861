/*
 * Builds the pricing section of a report and lays it into an iTextSharp document. Render narrows
 * the left and right margins to 36 points, sets a header titled with the pricing label and a
 * footer, lets WritePricing fill the shared chapter, then adds that chapter and restores the
 * margins it saved. WritePricing appends tabbed rows, a four-column pricing table, a
 * three-by-three summary grid and a run of paragraphs whose wording depends on the pricing
 * category, ending with the disclaimer items. Everything goes through the chapter field, much of
 * it through the AddPricingElement overloads, so nothing reaches the document until Render adds
 * the chapter.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.rtf.text;
using OutputReportWriter.Data;

public partial class PricingReportWriter : DocumentWriterBase2
{
    /// <summary>
    /// Shared by WritePricing and every AddPricingElement overload, each of which appends to it in
    /// call order.
    /// </summary>
    private Chapter chapter;

    public PricingReportWriter()
    {
        // The chapter lives as long as the writer. WritePricing only appends to it, and the
        // document receives it in Render.
        chapter = new Chapter(1);
    }

    public override void Render(ReportContext context, iTextSharp.text.Document document, PlatecoilDocument platecoil)
    {
        // The four margins are saved first so the last line can put them back; top and bottom are
        // passed through unchanged, so only left and right differ while the chapter is added.
        float m_LeftMargin = document.LeftMargin;
        float m_RightMargin = document.RightMargin;
        float m_TopMargin = document.TopMargin;
        float m_BottomMargin = document.BottomMargin;
        document.SetMargins(36f, 36f, m_TopMargin, m_BottomMargin);
        document.Header = HeaderFooterBuilder.BuildHeaderFooter(context, document, platecoil, platecoil.Pricing.Label);
        document.Footer = HeaderFooterBuilder.BuildHeaderFooter(context, document, platecoil, true);
        // WritePricing has to run before the chapter is added, since the chapter holds nothing of
        // the pricing until then, and the add happens while the narrowed margins are in force.
        this.WritePricing(document, platecoil.Pricing);
        document.Add(this.chapter);
        document.SetMargins(m_LeftMargin, m_RightMargin, m_TopMargin, m_BottomMargin);
    }

    /// <summary>
    /// Appends the pricing section to the chapter; the order of the calls below is the order the
    /// content appears, and it reads pricing.Rows, PricingRows, CategoryType and Items.
    /// </summary>
    private void WritePricing(iTextSharp.text.Document document, PricingTable pricing)
    {
        iTextSharp.text.Font normalFont;
        iTextSharp.text.Font normalFontUnderline;

        normalFont = new iTextSharp.text.Font(ReportContext.BaseFont, 9f);
        normalFontUnderline = new iTextSharp.text.Font(ReportContext.BaseFont, 9f, iTextSharp.text.Font.BOLD);

        // Four tab stops in points: right-aligned at 108 with left-aligned text from 117, and the
        // same right/left pair at 450 and 459.
        RtfTabGroup standardTabGroup = new RtfTabGroup();
        standardTabGroup.Add(new RtfTab(108f, RtfTab.TAB_RIGHT_ALIGN));
        standardTabGroup.Add(new RtfTab(117f, RtfTab.TAB_LEFT_ALIGN));
        standardTabGroup.Add(new RtfTab(450f, RtfTab.TAB_RIGHT_ALIGN));
        standardTabGroup.Add(new RtfTab(459f, RtfTab.TAB_LEFT_ALIGN));

        AddPricingElement(normalFont);

        foreach (var item in pricing.Rows)
        {
            // Each row from pricing.Rows is wrapped with an empty key only so it fits the generic
            // overload, which takes a key/value pair.
            var row = new KeyValuePair<string, string[]>(string.Empty, item);
            AddPricingElement<string>(standardTabGroup, normalFont, row);
        }

        AddPricingElement(normalFont);

        // Cells fill left to right, four per row, so each entry in the plain-row branch needs four
        // values to stay on one table row.
        iTextSharp.text.Table m_table = new iTextSharp.text.Table(4);

        // cellsToFill starts at the number of PricingRow names and drops by one per entry; what
        // remains becomes spacer lines after the table. With six names and four entries, two
        // spacers follow; if entries outnumber the names the count goes negative and no spacer is
        // added.
        int cellsToFill = Enum.GetNames(typeof(PricingRow)).Length;
        foreach (var key in pricing.PricingRows)
        {
            cellsToFill--;
            if (key.Key == PricingRow.Header)
            {
                var headingFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f, iTextSharp.text.Font.BOLD | iTextSharp.text.Font.ITALIC);
                // Only the first value is used; spanning all four columns with alignment 1 centres
                // it across the table.
                var headingCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(key.Value[0], headingFont));
                headingCell.Colspan = 4;
                headingCell.HorizontalAlignment = 1;
                m_table.AddCell(headingCell);
            }

            else if (key.Key == PricingRow.ColumnHeaders)
            {
                var colFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f);
                foreach (var val in key.Value)
                {
                    // One centred cell per value, so this row is as wide as its value count.
                    var tableHeaderCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(val, colFont));
                    tableHeaderCell.HorizontalAlignment = 1;
                    m_table.AddCell(tableHeaderCell);
                }
            }
            else if (key.Key == PricingRow.GrandTotal)
            {
                // GrandTotal reads exactly two values: the first spans three columns and the
                // second fills the fourth, keeping the row four cells wide.
                var tableHeaderCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(key.Value[0], normalFontUnderline));
                tableHeaderCell.Colspan = 3;
                m_table.AddCell(tableHeaderCell);
                tableHeaderCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(key.Value[1], normalFontUnderline));
                m_table.AddCell(tableHeaderCell);
            }
            else
            {
                // Any other row kind writes one cell per value in the bold font.
                foreach (var val in key.Value)
                {
                    var tableHeaderCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(val, normalFontUnderline));
                    m_table.AddCell(tableHeaderCell);
                }
            }

        }

        //This adds the table to the document.
        this.chapter.Add(m_table);

        //This will add space between the table and the rest of the report.
        for (int i = 0; i < cellsToFill; i++)
        {
            // string.Empty becomes a one-element params array, so each spacer holds text 2301
            // alone, like the blank-line helper but in the bold font.
            AddPricingElement(null, normalFontUnderline, -10.5f, string.Empty);
        }

        iTextSharp.text.Font bodyFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f, iTextSharp.text.Font.NORMAL);

        // summary grid
        iTextSharp.text.Table summaryTable = new iTextSharp.text.Table(3, 3);
        iTextSharp.text.Font cellFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f);
        iTextSharp.text.Font cellBoldFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f, iTextSharp.text.Font.BOLD);

        // The summary grid is filled by explicit (row, column) positions: column 0 is
        // right-aligned (2), columns 1 and 2 are centred (1), and row 0 uses the bold font.
        iTextSharp.text.Cell titleCell1 = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(95832), cellBoldFont));
        titleCell1.Colspan = 1;
        titleCell1.HorizontalAlignment = 2;
        summaryTable.AddCell(titleCell1, 0, 0);

        iTextSharp.text.Cell titleCell2 = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(95839), cellFont));
        titleCell2.Colspan = 1;
        titleCell2.HorizontalAlignment = 2;
        summaryTable.AddCell(titleCell2, 1, 0);

        iTextSharp.text.Cell titleCell3 = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(95859), cellFont));
        titleCell3.Colspan = 1;
        titleCell3.HorizontalAlignment = 2;
        summaryTable.AddCell(titleCell3, 2, 0);

        iTextSharp.text.Cell middleCell1 = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(62670), cellBoldFont));
        middleCell1.Colspan = 1;
        middleCell1.HorizontalAlignment = 1;
        summaryTable.AddCell(middleCell1, 0, 1);

        iTextSharp.text.Cell middleCell2 = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(95879), cellFont));
        middleCell2.Colspan = 1;
        middleCell2.HorizontalAlignment = 1;
        summaryTable.AddCell(middleCell2, 1, 1);

        iTextSharp.text.Cell middleCell3 = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(95899), cellFont));
        middleCell3.Colspan = 1;
        middleCell3.HorizontalAlignment = 1;
        summaryTable.AddCell(middleCell3, 2, 1);

        iTextSharp.text.Cell valueTitleCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(25683), cellBoldFont));
        valueTitleCell.Colspan = 1;
        valueTitleCell.HorizontalAlignment = 1;
        summaryTable.AddCell(valueTitleCell, 0, 2);

        iTextSharp.text.Cell valueCell = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(StringTable.GetText2(95923), cellFont));
        valueCell.Colspan = 1;
        valueCell.HorizontalAlignment = 1;
        summaryTable.AddCell(valueCell, 1, 2);
        // The same valueCell object is placed at both (1,2) and (2,2), so both rows show text
        // 95923.
        summaryTable.AddCell(valueCell, 2, 2);

        this.chapter.Add(summaryTable);

        AddPricingElement(bodyFont);

        Paragraph summaryNote = new Paragraph();
        summaryNote.Add(new Chunk(StringTable.GetText2(95933), cellBoldFont));
        this.chapter.Add(summaryNote);

        AddPricingElement(bodyFont);

        iTextSharp.text.Font smallFont = new iTextSharp.text.Font(ReportContext.BaseFont, 9f, iTextSharp.text.Font.NORMAL);
        iTextSharp.text.Font boldFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f, iTextSharp.text.Font.BOLD);
        iTextSharp.text.Font italicFont = new iTextSharp.text.Font(ReportContext.BaseFont, 10f, iTextSharp.text.Font.ITALIC);

        string numberOfCollections = string.Empty;

        // numberOfCollections is set only for US and UK and is used only in the non-Standard
        // branches, so a category that is none of Standard, US or UK gets those sentences with an
        // empty string spliced in.
        if (pricing.CategoryType.Equals(PricingCategory.US))
        {
            numberOfCollections = StringTable.GetText2(96000);
        }
        else if (pricing.CategoryType.Equals(PricingCategory.UK))
        {
            numberOfCollections = StringTable.GetText2(96015);
        }

        AddPricingElement(bodyFont);

        // Only Standard pricing gets this three-part paragraph, its middle chunk in italics,
        // followed by its own spacer.
        if (pricing.CategoryType.Equals(PricingCategory.Standard))
        {
            Paragraph nested = new Paragraph();
            nested.Add(new Chunk(StringTable.GetText2(96032), bodyFont));
            nested.Add(new Chunk(StringTable.GetText2(96163), italicFont));
            nested.Add(new Chunk(StringTable.GetText2(96220), bodyFont));
            this.chapter.Add(nested);

            AddPricingElement(bodyFont);
        }

        Paragraph numberConvention = new Paragraph();
        if (pricing.CategoryType.Equals(PricingCategory.Standard))
        {
            numberConvention.Add(new Chunk(StringTable.GetText2(96306), bodyFont));
            numberConvention.Add(new Chunk(StringTable.GetText2(96402), bodyFont));
        }
        else
        {
            // Non-Standard text is stitched around numberOfCollections, for example text 96480,
            // then the US or UK string, then text 96525.
            numberConvention.Add(new Chunk(StringTable.GetText2(96480) + numberOfCollections + StringTable.GetText2(96525), bodyFont));
            numberConvention.Add(new Chunk(StringTable.GetText2(96581) + numberOfCollections + StringTable.GetText2(1183), bodyFont));
        }
        this.chapter.Add(numberConvention);

        AddPricingElement(bodyFont);

        Paragraph punctuationnested = new Paragraph();

        punctuationnested.Add(new Chunk(StringTable.GetText2(96621), bodyFont));
        // Only this middle chunk is bold; the chunks around it use the body font.
        punctuationnested.Add(new Chunk(StringTable.GetText2(96788), boldFont));
        punctuationnested.Add(new Chunk(StringTable.GetText2(96804), bodyFont));
        if (pricing.CategoryType.Equals(PricingCategory.Standard))
        {
            punctuationnested.Add(new Chunk(StringTable.GetText2(96826), bodyFont));
        }
        else
        {
            punctuationnested.Add(new Chunk(StringTable.GetText2(96983) + numberOfCollections + StringTable.GetText2(97011), bodyFont));
        }
        // Text 96928 closes the paragraph for every category.
        punctuationnested.Add(new Chunk(StringTable.GetText2(96928), bodyFont));

        this.chapter.Add(punctuationnested);

        //Signature

        AddPricingElement(bodyFont);

        Paragraph signed = new Paragraph();
        // Standard uses a fixed signature text; other categories splice numberOfCollections
        // between texts 97213 and 97316, all in bold.
        if (pricing.CategoryType.Equals(PricingCategory.Standard))
        {
            signed.Add(new Chunk(StringTable.GetText2(97074), boldFont));
        }
        else
        {
            signed.Add(new Chunk(StringTable.GetText2(97213) + numberOfCollections + StringTable.GetText2(97316), boldFont));
        }
        this.chapter.Add(signed);

        AddPricingElement(bodyFont);

        Paragraph juste = new Paragraph();
        juste.Add(new Chunk(StringTable.GetText2(97627), boldFont));
        this.chapter.Add(juste);

        //Disclaimer

        AddPricingElement(bodyFont);

        // This single left-aligned tab at 44 points is passed to each item line, not to the
        // heading paragraph added just after it.
        RtfTabGroup disclaimergroup = new RtfTabGroup();
        disclaimergroup.Add(new RtfTab(44f, RtfTab.TAB_LEFT_ALIGN));
        this.chapter.Add(new iTextSharp.text.Paragraph(StringTable.GetText2(97475), smallFont));

        foreach (var item in pricing.Items)
        {
            // Items are written with a NaN leading rather than the -10.5 used by the row and
            // spacer lines.
            AddPricingElement(disclaimergroup, smallFont, float.NaN, item);
        }
    }

    /// <summary>
    /// Blank-line helper: no tab group, leading -10.5 and one empty value, so through the string
    /// overload the paragraph holds only text 2301.
    /// </summary>
    private void AddPricingElement(iTextSharp.text.Font normalFont)
    {
        AddPricingElement(null, normalFont, -10.5f, new[] { string.Empty });
    }

    /// <summary>
    /// Text 2301 goes before the first value and between each pair, so it precedes every value:
    /// values {a, b} give 2301 a 2301 b, written as one chunk in the given font.
    /// </summary>
    private void AddPricingElement(RtfTabGroup tableText, iTextSharp.text.Font normalFont, float spacing, params string[] values)
    {
        AddPricingElement(tableText, normalFont, spacing, new Chunk(StringTable.GetText2(2301) + string.Join(StringTable.GetText2(2301), values), normalFont));
    }

    /// <summary>
    /// Builds one Paragraph with the given font and leading, adds the tab group first so it
    /// precedes the chunks, then each chunk in order, and appends the paragraph to the chapter; a
    /// null group, as the blank-line helper passes, goes to Paragraph.Add as it is.
    /// </summary>
    private void AddPricingElement(RtfTabGroup tableText, iTextSharp.text.Font normalFont, float spacing, params Chunk[] chunks)
    {
        Paragraph xcv = new Paragraph();
        xcv.Font = normalFont;
        xcv.Leading = spacing;

        xcv.Add(tableText);

        foreach (var chunk in chunks)
        {
            xcv.Add(chunk);
        }
        chapter.Add(xcv);
    }

    /// <summary>
    /// T is used only as the key type passed on to PairToFlaggedChunkWithText; WritePricing calls
    /// this with empty string keys.
    /// </summary>
    private void AddPricingElement<T>(RtfTabGroup tabs, Font font, KeyValuePair<T, string[]> row)
    {
        // A keyed row is one tabbed line: text 2301 before every value, as in the string overload.
        AddPricingElement(tabs, font, -10.5f, row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, StringTable.GetText2(2301), tabs));
    }
}
