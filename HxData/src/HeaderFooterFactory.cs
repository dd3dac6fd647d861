using iTextSharp.text;
using iTextSharp.text.rtf.field;
using iTextSharp.text.rtf.headerfooter;
using iTextSharp.text.rtf.text;

/// <summary>
/// The page header and footer of a PlatecoilReport, as HeaderFooterBuilder builds them for a
/// PlatecoilDocument: the logo and the title over the job fields, and a rule with the page number.
/// </summary>
public static class HeaderFooterFactory
{
    /// <summary>Set by CreateReport when the report carries its own footer image.</summary>
    public static bool ShowFooter;

    public static HeaderFooter CreateHeaderFooter(ReportStyles styles, Document document, PlatecoilReport report, string title)
    {
        Font font = new Font(ReportStyles.FontFamily, 9f);
        Table table = new Table(2);
        table.Widths = new float[] { 33f, 67f };
        table.DefaultCellBorder = 0;
        table.Width = 100f;
        Cell logo = new Cell();
        // An EmptyImage logo (the no-logo style) is left out, as HeaderFooterBuilder does with NoImage.
        if (report.HeaderImage != null && report.HeaderImage != ReportStyles.EmptyImage)
        {
            float width = (document.PageSize.Width - (document.LeftMargin + document.RightMargin)) * 0.325f;
            report.HeaderImage.ScaleToFit(width, HeaderFooterBuilder.LogoMaxHeight);
            logo.Add(report.HeaderImage);
        }
        table.AddCell(logo);
        Paragraph heading = new Paragraph(title, report.BodyFont);
        heading.Leading = (float)(report.FontSize * -1);
        Cell titleCell = new Cell(heading);
        titleCell.HorizontalAlignment = Element.ALIGN_CENTER;
        titleCell.VerticalAlignment = Element.ALIGN_MIDDLE;
        table.AddCell(titleCell);
        // One line per job field, in the order CreateReport added them, over a rule.
        RtfTabGroup tabs = new RtfTabGroup();
        tabs.Add(new RtfTab(105f, RtfTab.TAB_LEFT_ALIGN));
        Paragraph fields = new Paragraph();
        fields.Add(tabs);
        fields.Leading = -10.5f;
        fields.Font = font;
        foreach (var row in report.NoteRows)
        {
            fields.Add(row.PairToFlaggedChunkWithText(StringTable.GetText2(2301), font, false, string.Empty, tabs));
            fields.Add(new Chunk(StringTable.GetText2(20403), font));
        }
        Cell fieldCell = new Cell();
        fieldCell.Colspan = 2;
        fieldCell.Border = Rectangle.BOTTOM_BORDER;
        fieldCell.AddElement(fields);
        table.AddCell(fieldCell);
        RtfHeaderFooter result = new RtfHeaderFooter(table);
        result.HeaderTop = document.TopMargin;
        return result;
    }

    /// <summary>
    /// The page footer: a rule, the report's footer image when ShowFooter is set, and the page
    /// number when numbered.
    /// </summary>
    public static HeaderFooter CreateHeaderFooter(ReportStyles styles, Document document, PlatecoilReport report, bool numbered)
    {
        Table table = new Table(1);
        table.Width = 100f;
        table.DefaultCellBorder = 0;
        Cell cell = new Cell();
        cell.Border = Rectangle.TOP_BORDER;
        cell.HorizontalAlignment = Element.ALIGN_CENTER;
        if (ShowFooter && report.FooterImage != null)
        {
            cell.Add(report.FooterImage);
        }
        if (numbered)
        {
            cell.Add(new RtfPageNumber(new Font(ReportStyles.FontFamily, 9f)));
        }
        table.AddCell(cell);
        RtfHeaderFooter result = new RtfHeaderFooter(table);
        result.FooterBottom = document.BottomMargin;
        return result;
    }
}
