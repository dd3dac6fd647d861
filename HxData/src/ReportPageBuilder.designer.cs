using iTextSharp.text;
using iTextSharp.text.rtf.headerfooter;
using System;

public class ReportPageBuilder : ContentElementA
{
	private static int normalFontSize;
	private static int tinyFontSize;
	private Font normalFont;
	private Font tinyFont;
	private Font boldFont;
	private Chapter chapter;

	public ReportPageBuilder()
	{
		this.normalFont = new Font(ReportStyles.FontFamily, ReportPageBuilder.normalFontSize);
		this.tinyFont = new Font(ReportStyles.FontFamily, ReportPageBuilder.tinyFontSize);
		this.boldFont = new Font(ReportStyles.FontFamily, ReportPageBuilder.normalFontSize, Font.BOLD);
		this.chapter = new Chapter(1);
	}

	static ReportPageBuilder()
	{
		CachedAssemblyResolver.RegisterResolver();
		ReportPageBuilder.normalFontSize = 10;
		ReportPageBuilder.tinyFontSize = 1;
	}

	public override void WriteContent(ReportStyles styles, Document document, PlatecoilReport report)
	{
		Rectangle pageSize = new Rectangle(document.PageSize);
		document.SetPageSize(document.PageSize.Rotate());
		float headerHeight = 0f;
		float footerHeight = 0f;
		Paragraph spacer = new Paragraph(new Chunk());
		spacer.Leading = -1f;
		spacer.Font = this.tinyFont;
		RtfHeaderFooter header = new RtfHeaderFooter(spacer);
		document.Header = header;
		document.Footer = this.CreateFooter(report, ref footerHeight, document);
		float width = document.PageSize.Width - document.LeftMargin - document.RightMargin;
		float height = document.PageSize.Height - (document.TopMargin + document.BottomMargin + 2f * footerHeight);
		float labelColumn = 0f;
		float textColumn = 25f;
		float middleColumn = 50f;
		float rightColumn = 25f;
		Table table = new Table(4);
		table.Border = Rectangle.BOX;
		table.DefaultCellBorder = Rectangle.NO_BORDER;
		table.Width = 100f;
		float labelWidth = this.MeasureStampLabel(report) / width * 100f;
		if (labelWidth < textColumn - 2f)
		{
			labelColumn = labelWidth + 2f;
			textColumn -= labelWidth + 2f;
		}
		else
		{
			labelColumn = 24f;
			textColumn = 1f;
		}
		table.Widths = new float[4] { labelColumn, textColumn, middleColumn, rightColumn };
		this.AddHeaderRow(width, labelColumn, textColumn, middleColumn, rightColumn, ref headerHeight, ref table, report);
		this.AddStampRow(width, height, labelColumn, textColumn, middleColumn, rightColumn, headerHeight, ref table, report);
		this.chapter.Add(table);
		document.Add(this.chapter);
		document.SetPageSize(pageSize);
	}

	private float MeasureStampLabel(PlatecoilReport report)
	{
		float space = this.normalFont.BaseFont.GetWidthPoint(32, ReportPageBuilder.normalFontSize);
		float width = this.boldFont.BaseFont.GetWidthPoint(string.Format(StringTable.tne(36048), RtfTextExtensions.JoinLines<FieldKey>(report.StampBlock.StampRows, FieldKey.Label, "")), ReportPageBuilder.normalFontSize) + 1f * space;
		float valueWidth = this.normalFont.BaseFont.GetWidthPoint(string.Format(StringTable.tne(36048), RtfTextExtensions.JoinLines<FieldKey>(report.StampBlock.StampRows, FieldKey.Value, "")), ReportPageBuilder.normalFontSize) + 3f * space;
		if (valueWidth > width)
		{
			width = valueWidth;
		}
		return width + 5f;
	}

	private void AddHeaderRow(float pageWidth, float labelColumn, float textColumn, float middleColumn, float rightColumn, ref float rowHeight, ref Table table, PlatecoilReport report)
	{
		Image logo = report.HeaderImage;
		Image sideImage = report.FooterImage;
		float logoWidth = pageWidth * ((labelColumn + textColumn - 0.1f) / 100f);
		logo.ScaleToFit(logoWidth, 56.7f);
		if (logo.ScaledHeight > rowHeight)
		{
			rowHeight = logo.ScaledHeight;
		}
		Cell logoCell = new Cell(logo);
		logoCell.Colspan = 2;
		logoCell.VerticalAlignment = Element.ALIGN_MIDDLE;
		table.AddCell(logoCell);
		Paragraph title = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(report.StampBlock.StampRows, FieldKey.Title, StringTable.tne(20667)), report.BodyFont);
		title.Leading = report.FontSize * -1;
		Cell titleCell = new Cell(title);
		titleCell.HorizontalAlignment = Element.ALIGN_CENTER;
		titleCell.VerticalAlignment = Element.ALIGN_MIDDLE;
		float titleHeight = 0f;
		try
		{
			float fontSize = report.BodyFont.CalculatedSize;
			int length = report.StampBlock.StampRows[FieldKey.Title].Length;
			titleHeight = fontSize * length;
		}
		catch (Exception)
		{
		}
		if (titleHeight > rowHeight)
		{
			rowHeight = titleHeight;
		}
		if (sideImage == null)
		{
			table.AddCell(titleCell);
			table.AddCell(new Cell());
			return;
		}
		float sideWidth = pageWidth * (rightColumn / 100f);
		sideImage.ScaleToFit(sideWidth, 56.7f);
		if (sideImage.ScaledHeight > rowHeight)
		{
			rowHeight = sideImage.ScaledHeight;
		}
		Cell sideCell = new Cell(sideImage);
		sideCell.VerticalAlignment = Element.ALIGN_MIDDLE;
		table.AddCell(titleCell);
		table.AddCell(sideCell);
	}

	private void AddStampRow(float pageWidth, float bodyHeight, float labelColumn, float textColumn, float middleColumn, float rightColumn, float headerHeight, ref Table table, PlatecoilReport report)
	{
		Image stamp = report.StampBlock.StampImage;
		float maxHeight = bodyHeight - headerHeight;
		float maxWidth = pageWidth * ((textColumn + middleColumn + rightColumn) / 100f);
		stamp.ScaleToFit(maxWidth, maxHeight);
		Chunk label = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(report.StampBlock.StampRows, FieldKey.Label, StringTable.tne(2013)), this.boldFont);
		Chunk value = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(report.StampBlock.StampRows, FieldKey.Value, StringTable.tne(2013)), this.normalFont);
		Paragraph text = new Paragraph(StringTable.tne(100087));
		text.Leading = -10.5f;
		text.Add(label);
		text.Add(new Chunk(StringTable.tne(100094), text.Font));
		text.Add(value);
		Cell textCell = new Cell(text);
		textCell.Border = Rectangle.TOP_BORDER;
		Cell stampCell = new Cell(stamp);
		stampCell.Colspan = 3;
		stampCell.HorizontalAlignment = Element.ALIGN_CENTER;
		stampCell.VerticalAlignment = Element.ALIGN_MIDDLE;
		stampCell.Border = Rectangle.TOP_BORDER;
		table.AddCell(textCell);
		table.AddCell(stampCell);
	}

	private RtfHeaderFooter CreateFooter(PlatecoilReport report, ref float footerHeight, Document document)
	{
		try
		{
			float fontSize = this.normalFont.CalculatedSize;
			int length = report.StampBlock.StampRows[FieldKey.Footer].Length;
			footerHeight = fontSize * length;
		}
		catch (Exception)
		{
			footerHeight = 0f;
		}
		Table table = new Table(1);
		table.Width = 100f;
		table.DefaultCellBorder = Rectangle.NO_BORDER;
		Paragraph text = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(report.StampBlock.StampRows, FieldKey.Footer, StringTable.tne(20667)), this.normalFont);
		text.Leading = ReportPageBuilder.normalFontSize * -1;
		Cell cell = new Cell(text);
		cell.HorizontalAlignment = Element.ALIGN_CENTER;
		cell.VerticalAlignment = Element.ALIGN_BOTTOM;
		table.AddCell(cell);
		RtfHeaderFooter footer = new RtfHeaderFooter(table);
		footer.FooterBottom = document.BottomMargin;
		return footer;
	}
}
