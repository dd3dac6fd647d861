using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using OutputReportWriter.Data;
using iTextSharp.text.rtf.text;

/// <summary>
/// Builds the pricing chapter of a report: the pricing table, the summary
/// table, the accompanying letter text and the item list.
/// </summary>
public partial class PricingChapterBuilder : DocumentWriterBase2
{
    /// <summary>
    /// The report body chapter where all body content can be added.
    /// </summary>
    private Chapter bodyChapter;

    /// <summary>
    /// Default constructor, initializes the body chapter.
    /// </summary>
    public PricingChapterBuilder ()
        : base ()
    {
        // The chapter is created once per builder, and Render only ever appends to it. A
        // second call would add the new content after what is already there.
        bodyChapter = new Chapter (1);
    }

    /// <summary>
    /// Writes a report to specified output document based on contents of a reportContainer.
    /// </summary>
    /// <param name="context">The report context used for building header and footer.</param>
    /// <param name="iTextSharpDoc">The reference to a instance of a iTextSharp Document.
    /// The writing will take place in this object.</param>
    /// <param name="reportContainer">The information needed to construct the report.</param>
    public override void Render(ReportContext context, Document iTextSharpDoc, PlatecoilDocument reportContainer)
    {
        float marginLeft = iTextSharpDoc.LeftMargin;
        float marginTop = iTextSharpDoc.TopMargin;
        float marginRight = iTextSharpDoc.RightMargin;
        float marginBottom = iTextSharpDoc.BottomMargin;
        iTextSharpDoc.SetMargins (36, 36, marginTop, marginBottom);
        // set the header
        iTextSharpDoc.Header = HeaderFooterBuilder.BuildHeaderFooter (context, iTextSharpDoc, reportContainer, reportContainer.Pricing.Label);
        // set the footer
        iTextSharpDoc.Footer = HeaderFooterBuilder.BuildHeaderFooter (context, iTextSharpDoc, reportContainer, true);
        writeReport (iTextSharpDoc, reportContainer.Pricing);
        // Every paragraph and table goes into bodyChapter first, so nothing from this chapter
        // reaches the document until this call.
        iTextSharpDoc.Add (bodyChapter);
        iTextSharpDoc.SetMargins (marginLeft, marginRight, marginTop, marginBottom);
    }

    /// <summary>
    /// Writes the pricing table, the summary table and the accompanying text
    /// into the body chapter.
    /// </summary>
    /// <param name="iTextSharpDoc"></param>
    /// <param name="pricingTable"></param>
    private void writeReport (Document iTextSharpDoc, PricingTable pricingTable)
    {
        Font fromFontInMyPaper = new Font (ReportContext.BaseFont, 9);
        Font fromFontInProjectInfoSecondLine = new Font (ReportContext.BaseFont, 9, Font.BOLD);
        RtfTabGroup fromProjectInfoTabs = new RtfTabGroup ();
        // Each right-aligned stop has a left-aligned stop 9 after it (108/117 and 450/459). A
        // right-aligned label therefore ends just before the left-aligned value that follows it.
        fromProjectInfoTabs.Add (new RtfTab (108, RtfTab.TAB_RIGHT_ALIGN));
        fromProjectInfoTabs.Add (new RtfTab (117, RtfTab.TAB_LEFT_ALIGN));
        fromProjectInfoTabs.Add (new RtfTab (450, RtfTab.TAB_RIGHT_ALIGN));
        fromProjectInfoTabs.Add (new RtfTab (459, RtfTab.TAB_LEFT_ALIGN));
        addParagraph (fromFontInMyPaper);
        foreach (var blankRow in pricingTable.Rows)
        {
            KeyValuePair<string, string[]> blankRowPair =
                new KeyValuePair<string, string[]> (string.Empty, blankRow);
            printFromProjectInfoItems<string> (fromProjectInfoTabs,
                fromFontInMyPaper, blankRowPair);
        }
        addParagraph (fromFontInMyPaper);
        Table rows = new Table (4);
        // This starts at the number of PricingRow names and drops by one per pricing row. Whatever
        // is left becomes blank paragraphs below the table, so the section keeps the same height.
        // For example, 8 names and 5 rows give 3 blank paragraphs. With more rows than names the
        // count goes negative and no blanks are added.
        int blankRowCounter = Enum.GetNames (typeof (PricingRow)).Length;
        foreach (var row in pricingTable.PricingRows)
        {
            blankRowCounter -= 1;
            // This uses only Value[0], in one cell spanning all four columns, so the row needs at
            // least one value.
            if (row.Key == PricingRow.MajorInspection)
            {
                Font boldItalic = new Font (
                    ReportContext.BaseFont, 10, Font.BOLDITALIC);
                Cell tripleCellSpan = new Cell (new Phrase (row.Value[0], boldItalic));
                tripleCellSpan.Colspan = 4;
                tripleCellSpan.HorizontalAlignment = Element.ALIGN_CENTER;
                rows.AddCell (tripleCellSpan);
            }
            else if (row.Key == PricingRow.ColumnHeaders)
            {
                // This font has no style, so column headers print in regular weight.
                Font bold = new Font (ReportContext.BaseFont, 10);
                // Each value becomes one cell. It takes four values to fill exactly one row of the
                // 4-column table; any other count shifts every later cell.
                foreach (string item in row.Value)
                {
                    Cell fourCellSpan = new Cell (new Phrase (item, bold));
                    fourCellSpan.HorizontalAlignment = Element.ALIGN_CENTER;
                    rows.AddCell (fourCellSpan);
                }
            }
            else if (row.Key == PricingRow.GrandTotal)
            {
                // The label spans three columns and Value[1] fills the fourth, so this row needs
                // two values.
                Cell tripleCellSpan = new Cell (new Phrase (row.Value[0], fromFontInProjectInfoSecondLine));
                tripleCellSpan.Colspan = 3;
                rows.AddCell (tripleCellSpan);
                tripleCellSpan = new Cell (new Phrase (row.Value[1], fromFontInProjectInfoSecondLine));
                rows.AddCell (tripleCellSpan);
            }
            else
            {
                // Each value takes one cell, so a row must supply four values to stay aligned with
                // the columns.
                foreach (string item in row.Value)
                {
                    Cell cell = new Cell (new Phrase (item, fromFontInProjectInfoSecondLine));
                    rows.AddCell (cell);
                }
            }
        }
        bodyChapter.Add (rows);
        // adding the blank rows for the remaining entries in the enum
        // to achieve more styled look
        for (int i = 0; i < blankRowCounter; i++)
        {
            // This is the same as addParagraph, but it uses the bold font.
            printFromProjectInfoItems (null, fromFontInProjectInfoSecondLine, -10.5f, string.Empty);
        }
        Font timesNewRoman10 = new Font (ReportContext.BaseFont, 10, Font.NORMAL);

        // This table has 3 columns and 3 rows. Each cell is placed by (row, column), so the order
        // of the AddCell calls does not matter.
        Table summaryTable = new Table (3, 3);
        Font tableFont = new Font (ReportContext.BaseFont, 10);
        Font tableBoldFont = new Font (ReportContext.BaseFont, 10, Font.BOLD);

        Cell firstRowHeader = new Cell (new Phrase (StringTable.GetText2 (95832), tableBoldFont));
        firstRowHeader.Colspan = 1;
        firstRowHeader.HorizontalAlignment = Element.ALIGN_RIGHT;
        summaryTable.AddCell (firstRowHeader, 0, 0);
        Cell secondRowHeader = new Cell (new Phrase (StringTable.GetText2 (95839), tableFont));
        secondRowHeader.Colspan = 1;
        secondRowHeader.HorizontalAlignment = Element.ALIGN_RIGHT;
        summaryTable.AddCell (secondRowHeader, 1, 0);
        Cell thirdRowHeader = new Cell (new Phrase (StringTable.GetText2 (95859), tableFont));
        thirdRowHeader.Colspan = 1;
        thirdRowHeader.HorizontalAlignment = Element.ALIGN_RIGHT;
        summaryTable.AddCell (thirdRowHeader, 2, 0);

        Cell firstRowMiddle = new Cell (new Phrase (StringTable.GetText2 (62670), tableBoldFont));
        firstRowMiddle.Colspan = 1;
        firstRowMiddle.HorizontalAlignment = Element.ALIGN_CENTER;
        summaryTable.AddCell (firstRowMiddle, 0, 1);
        Cell secondRowMiddle = new Cell (new Phrase (StringTable.GetText2 (95879), tableFont));
        secondRowMiddle.Colspan = 1;
        secondRowMiddle.HorizontalAlignment = Element.ALIGN_CENTER;
        summaryTable.AddCell (secondRowMiddle, 1, 1);
        Cell thirdRowMiddle = new Cell (new Phrase (StringTable.GetText2 (95899), tableFont));
        thirdRowMiddle.Colspan = 1;
        thirdRowMiddle.HorizontalAlignment = Element.ALIGN_CENTER;
        summaryTable.AddCell (thirdRowMiddle, 2, 1);

        Cell firstRowLast = new Cell (new Phrase (StringTable.GetText2 (25683), tableBoldFont));
        firstRowLast.Colspan = 1;
        firstRowLast.HorizontalAlignment = Element.ALIGN_CENTER;
        summaryTable.AddCell (firstRowLast, 0, 2);
        Cell lastCell = new Cell (new Phrase (StringTable.GetText2 (95923), tableFont));
        lastCell.Colspan = 1;
        lastCell.HorizontalAlignment = Element.ALIGN_CENTER;
        summaryTable.AddCell (lastCell, 1, 2);
        // The same cell object fills rows 1 and 2 of the last column, so both show the same text.
        summaryTable.AddCell (lastCell, 2, 2);
        bodyChapter.Add (summaryTable);

        addParagraph (timesNewRoman10);
        Paragraph summaryNoteParagraph = new Paragraph ();
        summaryNoteParagraph.Add (new Chunk (StringTable.GetText2 (95933), tableBoldFont));
        bodyChapter.Add (summaryNoteParagraph);
        addParagraph (timesNewRoman10);

        Font itemFont = new Font (ReportContext.BaseFont, 9, Font.NORMAL);
        Font boldFont = new Font (ReportContext.BaseFont, 10, Font.BOLD);
        Font italicFont = new Font (ReportContext.BaseFont, 10, Font.ITALIC);

        // The currency wording stays empty for every category except JPY and EUR. In that case the
        // joined texts below simply meet with nothing between them.
        string yen = string.Empty;
        if (pricingTable.CategoryType == PricingCategory.JPY)
        {
            yen = StringTable.GetText2 (96000);
        }
        else if (pricingTable.CategoryType == PricingCategory.EUR)
        {
            yen = StringTable.GetText2 (96015);
        }

        addParagraph (timesNewRoman10);
        // The Japanese category gets its own address block and wording, and it never uses the
        // currency text.
        if (pricingTable.CategoryType == PricingCategory.Japanese)
        {
            Paragraph addressParagraph = new Paragraph ();
            addressParagraph.Add (new Chunk (StringTable.GetText2 (96032), timesNewRoman10));
            addressParagraph.Add (new Chunk (StringTable.GetText2 (96163), italicFont));
            addressParagraph.Add (new Chunk (StringTable.GetText2 (96220), timesNewRoman10));
            bodyChapter.Add (addressParagraph);
            addParagraph (timesNewRoman10);
        }
        Paragraph statementParagraph = new Paragraph ();
        if (pricingTable.CategoryType == PricingCategory.Japanese)
        {
            statementParagraph.Add (new Chunk (StringTable.GetText2 (96306), timesNewRoman10));
            statementParagraph.Add (new Chunk (StringTable.GetText2 (96402), timesNewRoman10));
        }
        else
        {
            statementParagraph.Add (new Chunk (
                StringTable.GetText2 (96480) + yen + StringTable.GetText2 (96525),
                timesNewRoman10));
            statementParagraph.Add (new Chunk (StringTable.GetText2 (96581) + yen + StringTable.GetText2 (1183),
                timesNewRoman10));
        }
        bodyChapter.Add (statementParagraph);
        addParagraph (timesNewRoman10);
        Paragraph regardsParagraph = new Paragraph ();
        regardsParagraph.Add (new Chunk (StringTable.GetText2 (96621), timesNewRoman10));
        regardsParagraph.Add (new Chunk (StringTable.GetText2 (96788), boldFont));
        regardsParagraph.Add (new Chunk (StringTable.GetText2 (96804), timesNewRoman10));
        if (pricingTable.CategoryType == PricingCategory.Japanese)
        {
            regardsParagraph.Add (new Chunk (StringTable.GetText2 (96826), timesNewRoman10));
        }
        else
        {
            regardsParagraph.Add (new Chunk (
                StringTable.GetText2 (96983) + yen + StringTable.GetText2 (97011),
                timesNewRoman10));
        }
        regardsParagraph.Add (new Chunk (StringTable.GetText2 (96928), timesNewRoman10));
        bodyChapter.Add (regardsParagraph);
        addParagraph (timesNewRoman10);
        Paragraph fromYourSincerelyParagraph = new Paragraph ();
        if (pricingTable.CategoryType == PricingCategory.Japanese)
        {
            fromYourSincerelyParagraph.Add (new Chunk (StringTable.GetText2 (97074), boldFont));
        }
        else
        {
            fromYourSincerelyParagraph.Add (new Chunk (
                StringTable.GetText2 (97213) + yen + StringTable.GetText2 (97316), boldFont));
        }
        bodyChapter.Add (fromYourSincerelyParagraph);
        addParagraph (timesNewRoman10);
        Paragraph regardingParagraph = new Paragraph ();
        regardingParagraph.Add (new Chunk (StringTable.GetText2 (97763), boldFont));
        bodyChapter.Add (regardingParagraph);
        addParagraph (timesNewRoman10);
        // This single left-aligned stop at 44 lines up the text of every item row.
        RtfTabGroup yen3500 = new RtfTabGroup ();
        yen3500.Add (new RtfTab (44, RtfTab.TAB_LEFT_ALIGN));
        bodyChapter.Add (new Paragraph (StringTable.GetText2 (97475), itemFont));
        // Each string in Items becomes its own paragraph. An empty list leaves only the heading
        // above.
        foreach (string transportRow in pricingTable.Items)
        {
            printFromProjectInfoItems (yen3500, itemFont, float.NaN, transportRow);
        }
    }

    /// <summary>
    /// Syntactic sugar, adds an empty paragraph.
    /// </summary>
    /// <param name="fromFontInMyPaper">Font of the empty paragraph.</param>
    private void addParagraph (Font fromFontInMyPaper)
    {
        printFromProjectInfoItems (null, fromFontInMyPaper, -10.5f, string.Empty);
    }

    /// <summary>
    /// Syntactic sugar, joins the items into one chunk.
    /// </summary>
    /// <param name="tabGroup">Tab group added to the paragraph.</param>
    /// <param name="paragraphFont">Font of the paragraph and the chunk.</param>
    /// <param name="leading">Leading of the paragraph.</param>
    /// <param name="v">Items to join.</param>
    private void printFromProjectInfoItems (RtfTabGroup tabGroup, Font paragraphFont, float leading, params string[] v)
    {
        // The separator text is placed before the first item as well as between items. Items a and
        // b give sep+a+sep+b, and one empty string gives sep alone.
        printFromProjectInfoItems (tabGroup, paragraphFont,
            leading, new Chunk (StringTable.GetText2 (2301) + string.Join (StringTable.GetText2 (2301), v),
            paragraphFont));
    }

    /// <summary>
    /// Creates a paragraph composed of the tab group and <paramref name="items"/>
    /// with the font <paramref name="paragraphFont"/> and adds it to the body chapter.
    /// </summary>
    /// <param name="tabGroup">Tab group added to the paragraph.</param>
    /// <param name="paragraphFont">Font that the paragraph will have.</param>
    /// <param name="leading">Leading of the paragraph.</param>
    /// <param name="items">Items to add to the paragraph.</param>
    private void printFromProjectInfoItems (RtfTabGroup tabGroup, Font paragraphFont,
        float leading, params Chunk[] items)
    {
        Paragraph paragraph = new Paragraph ();
        // tabGroup is null for the blank paragraphs built by addParagraph and the filler rows, and
        // it is added as given.
        paragraph.Add (tabGroup);
        paragraph.Font = paragraphFont;
        paragraph.Leading = leading;
        foreach (Chunk item in items)
        {
            paragraph.Add (item);
        }
        // Paragraphs go into the chapter, not into the document directly.
        bodyChapter.Add (paragraph);
    }

    private void printFromProjectInfoItems<T>(RtfTabGroup tabs, Font font, KeyValuePair<T, string[]> row)
    {
        // A keyed row is one tabbed line: text 2301 before every value, as in the string overload.
        printFromProjectInfoItems(tabs, font, -10.5f, row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, StringTable.GetText2(2301), tabs));
    }
}
