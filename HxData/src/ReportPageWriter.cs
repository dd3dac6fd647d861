/*
 * Lays out one landscape report page. The page is rotated, given a near-empty RTF header and a
 * text footer, and filled with a four-column table. The table's first row holds a banner image, a
 * title and an optional image. Its second row holds customer and project text beside a logo scaled
 * into whatever height is left. Render sets the column percentages from the measured width of that
 * text, has exportHeader raise PageCurrentHeight to its tallest item, then lets exportRecs size
 * the logo from the remainder, and finally restores the original page size.
 */
using System;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.rtf.headerfooter;
using iTextSharp.text.rtf.text;
using iTextSharp.text.rtf.style;

public class ReportPageWriter : DocumentWriterBase2
{
    private static int TITLE_ROW_FONT_SIZE = 10;
    /// <summary>
    /// tableFont, at this size, is used only for the dummy header paragraph.
    /// </summary>
    private static int TABLE_ROW_FONT_SIZE = 1;
    Font titleFont;
    Font tableFont;
    Font titleFont2;
    /// <summary>
    /// Created once in the constructor, so every Render call on this writer adds its table to this
    /// same chapter.
    /// </summary>
    Chapter chapter;

    public ReportPageWriter()
        : base()
    {
        this.titleFont = new Font(ReportContext.BaseFont, TITLE_ROW_FONT_SIZE);
        this.tableFont = new Font(ReportContext.BaseFont, TABLE_ROW_FONT_SIZE);
        this.titleFont2 = new Font(ReportContext.BaseFont, TITLE_ROW_FONT_SIZE, Font.BOLD);

        this.chapter = new Chapter(1);
    }

    public override void Render(ReportContext context, Document doc, PlatecoilDocument data)
    {
        Rectangle rectPageSizeO = new Rectangle(doc.PageSize);
        doc.SetPageSize(doc.PageSize.Rotate());
        float PageCurrentHeight = 0.0F;
        float HEADER_FOOTER = 0.0F;
        // An empty chunk in the 1-point font keeps the header from taking visible room.
        Paragraph pDummy = new Paragraph(new Chunk());
        pDummy.Leading = -1.0F;
        pDummy.Font = tableFont;
        RtfHeaderFooter head = new RtfHeaderFooter(pDummy);
        doc.Header = head;
        // exportFooter also writes the footer height into HEADER_FOOTER, which must be set before
        // PageContentHeight is computed below.
        doc.Footer = exportFooter(data, ref HEADER_FOOTER, doc);
        float contentLength = doc.PageSize.Width - doc.LeftMargin - doc.RightMargin;
        // The footer height is reserved twice, once for the header and once for the footer.
        float PageContentHeight = doc.PageSize.Height - (doc.TopMargin + doc.BottomMargin + 2.0F * HEADER_FOOTER);
        // Column widths are percentages of the table width; they start as 0, 25, 50 and 25,
        // summing to 100.
        float sNumber = 0.0F;
        float sName = 25.0F;
        float sHeight = 50.0F;
        float sReceiveWeight = 25.0F;

        Table table = new Table(4);
        table.Border = Rectangle.BOX;
        table.DefaultCellBorder = 0;
        table.Width = 100.0F;

        // Converts the text width from points to a percentage of the content width.
        float imageSize = getAccountHeaderWidth(data) / contentLength * 100.0F;
        // If the text needs 10%, sNumber becomes 12 and sName 13. Otherwise the split is 24 and 1.
        // Either way the first two columns keep 25% together.
        if (imageSize < sName - 2.0F)
        {
            sNumber = imageSize + 2.0F;
            sName -= imageSize + 2.0F;
        }
        else
        {
            sNumber = 24.0F;
            sName = 1.0F;
        }
        float[] tableRatios = { sNumber, sName, sHeight, sReceiveWeight };
        table.Widths = tableRatios;

        // PageCurrentHeight goes in by ref and comes back as the tallest header item, then is
        // passed by value to exportRecs.
        exportHeader(contentLength, sNumber, sName, sHeight, sReceiveWeight, ref PageCurrentHeight, ref table, data);
        exportRecs(contentLength, PageContentHeight, sNumber, sName, sHeight, sReceiveWeight, PageCurrentHeight, ref table, data);
        chapter.Add(table);
        doc.Add(chapter);
        doc.SetPageSize(rectPageSizeO);
    }

    private float getAccountHeaderWidth(PlatecoilDocument data)
    {
        // Width of character code 32, a space, at the title size.
        float space = titleFont.BaseFont.GetWidthPoint(32, TITLE_ROW_FONT_SIZE);
        // Bold customer text plus one space is compared with regular project text plus three
        // spaces; the wider wins, plus 5 points of padding.
        float width = titleFont2.BaseFont.GetWidthPoint(String.Format(StringTable.GetText2(35637), RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Customer, "")), TITLE_ROW_FONT_SIZE) + 1.0F * space;
        if (titleFont.BaseFont.GetWidthPoint(String.Format(StringTable.GetText2(35637), RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Project, "")), TITLE_ROW_FONT_SIZE) + 3.0F * space > width)
        {
            width = titleFont.BaseFont.GetWidthPoint(String.Format(StringTable.GetText2(35637), RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Project, "")), TITLE_ROW_FONT_SIZE) + 3.0F * space;
        }

        return width + 5.0F;
    }

    private void exportRecs(float contentLength, float PageContentHeight, float sNumber, float sName, float sHeight, float sReceiveWeight, float PageCurrentHeight, ref Table table, PlatecoilDocument data)
    {
        Image image = data.Logo.LogoImage;
        Cell cellInfo;
        Cell cellImage;
        Paragraph paraContent;
        Chunk nameChunk;
        Chunk projectChunk;

        // The logo may use the page content height minus the header row height.
        float imageHeight = PageContentHeight - PageCurrentHeight;
        // The logo spans the last three columns, for example (13+50+25)/100 of 700 points gives
        // 616 points.
        float picRatio = contentLength * ((sName + sHeight + sReceiveWeight) / 100.0F);
        image.ScaleToFit(picRatio, imageHeight);

        nameChunk = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Customer, StringTable.GetText2(2013)), titleFont2);
        projectChunk = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Project, StringTable.GetText2(2013)), titleFont);

        paraContent = new Paragraph(StringTable.GetText2(98630));
        paraContent.Leading = -10.5F;
        paraContent.Add(nameChunk);
        paraContent.Add(new Chunk(StringTable.GetText2(98637), paraContent.Font));
        paraContent.Add(projectChunk);

        cellInfo = new Cell(paraContent);
        cellInfo.Border = Rectangle.TOP_BORDER;

        cellImage = new Cell(image);
        cellImage.Colspan = 3;
        cellImage.HorizontalAlignment = Element.ALIGN_CENTER;
        cellImage.VerticalAlignment = Element.ALIGN_MIDDLE;
        cellImage.Border = Rectangle.TOP_BORDER;

        table.AddCell(cellInfo);
        table.AddCell(cellImage);
    }

    private void exportHeader(float contentLength, float sNumber, float sName, float sHeight, float sReceiveWeight, ref float PageCurrentHeight, ref Table table, PlatecoilDocument data)
    {
        Image bannerImage = data.SideImage;
        Image image = data.BottomImage;
        Cell cellImage;
        Paragraph paraContent;
        float picRatio;

        // The banner spans the first two columns, less 0.1%, with its height capped at 56.7
        // points.
        picRatio = contentLength * ((sNumber + sName - 0.1F) / 100.0F);
        bannerImage.ScaleToFit(picRatio, 56.7F);
        if (bannerImage.ScaledHeight > PageCurrentHeight)
        {
            PageCurrentHeight = bannerImage.ScaledHeight;
        }
        cellImage = new Cell(bannerImage);
        cellImage.Colspan = 2;
        cellImage.VerticalAlignment = Element.ALIGN_MIDDLE;
        table.AddCell(cellImage);

        paraContent = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Title, StringTable.GetText2(20403)), data.BodyFont);
        paraContent.Leading = (float)(data.FontSize * -1);

        Cell cellH = new Cell(paraContent);
        cellH.HorizontalAlignment = Element.ALIGN_CENTER;
        cellH.VerticalAlignment = Element.ALIGN_MIDDLE;

        float bWidth = 0.0F;
        // Estimates the title height as font size times the Length of the Title entry. Any
        // exception, such as a missing key, leaves bWidth at 0.
        try
        {
            float width = data.BodyFont.CalculatedSize;
            int rows = data.Logo.LogoOptions[FieldKey.Title].Length;
            bWidth = width * rows;
        }
        catch (Exception)
        {
        }

        if (bWidth > PageCurrentHeight)
        {
            PageCurrentHeight = bWidth;
        }

        // Without this image the row is still completed with four cells: the title fills the third
        // and an empty cell fills the fourth.
        if (image == null)
        {
            table.AddCell(cellH);
            table.AddCell(new Cell());
            return;
        }

        // The optional image is fitted to the last column's width.
        float picRatio_2 = contentLength * (sReceiveWeight / 100.0F);
        image.ScaleToFit(picRatio_2, 56.7F);
        if (image.ScaledHeight > PageCurrentHeight)
        {
            PageCurrentHeight = image.ScaledHeight;
        }

        Cell cellImage_2 = new Cell(image);
        cellImage_2.VerticalAlignment = Element.ALIGN_MIDDLE;
        table.AddCell(cellH);
        table.AddCell(cellImage_2);
    }

    private RtfHeaderFooter exportFooter(PlatecoilDocument data, ref float HEADER_FOOTER, Document doc)
    {
        Paragraph paraContent;
        Cell footCellDate;
        RtfHeaderFooter foot;

        // The footer height is the title font size times the Length of the Footer entry. Any
        // failure sets it to 0, so no space is reserved.
        try
        {
            float _footerSize = titleFont.CalculatedSize;
            float footerSize = _footerSize;
            int rows = data.Logo.LogoOptions[FieldKey.Footer].Length;
            HEADER_FOOTER = footerSize * rows;
        }
        catch (Exception)
        {
            HEADER_FOOTER = 0.0F;
        }

        // A one-column borderless table lets the footer text be centred and bottom-aligned.
        Table foottb = new Table(1);
        foottb.Width = 100.0F;
        foottb.DefaultCellBorder = Rectangle.NO_BORDER;

        paraContent = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(data.Logo.LogoOptions, FieldKey.Footer, StringTable.GetText2(20403)), titleFont);
        paraContent.Leading = -(float)(TITLE_ROW_FONT_SIZE);
        footCellDate = new Cell(paraContent);
        footCellDate.HorizontalAlignment = Element.ALIGN_CENTER;
        footCellDate.VerticalAlignment = Element.ALIGN_BOTTOM;
        foottb.AddCell(footCellDate);

        foot = new RtfHeaderFooter(foottb);
        // Places the footer at the document's bottom margin.
        foot.FooterBottom = doc.BottomMargin;

        return foot;
    }
}
