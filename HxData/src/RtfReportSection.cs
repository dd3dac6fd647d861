/*
 * Builds one landscape report section made of a four-column table. WriteContent rotates the page,
 * installs a header and a footer built from the signature rows, and sizes the first column from
 * the measured signature text. It then fills a logo row and a signature row. Row height measured
 * by AddLogoRow is passed to AddSignatureRow, so the signature image only gets the height that
 * remains. The caller's page size is restored afterwards.
 */
using System;

// Requires iTextSharp
using iTextSharp.text;
using iTextSharp.text.rtf.headerfooter;

public class RtfReportSection : ContentElementA
{
	/// <summary>
	/// Shared by every instance; the constructor reads these sizes, so they must be set before any
	/// instance exists.
	/// </summary>
	private static int bodyFontSize;
	private static int headerFontSize;
	private Font bodyFont;
	private Font headerFont;
	private Font boldFont;
	/// <summary>
	/// Holds the section's table; WriteContent adds it to the document as a single chapter.
	/// </summary>
	private Chapter chapter;

	static RtfReportSection()
	{
		// A static constructor runs before the first instance is built, so the resolver is
		// registered before any font is created.
		CachedAssemblyResolver.RegisterResolver();
		bodyFontSize = 10;
		headerFontSize = 1;
	}

	public RtfReportSection()
	{
		bodyFont = new Font(ReportStyles.FontFamily, bodyFontSize);
		headerFont = new Font(ReportStyles.FontFamily, headerFontSize);
		boldFont = new Font(ReportStyles.FontFamily, bodyFontSize, Font.BOLD);
		chapter = new Chapter(1);
	}

	public override void WriteContent(ReportStyles styles, Document document, PlatecoilReport report)
	{
		// Takes a copy of the page size before rotating so it can be restored at the end; the
		// caller keeps its own orientation.
		Rectangle pageSize = new Rectangle(document.PageSize);
		document.SetPageSize(document.PageSize.Rotate());
		float logoRowHeight = 0f;
		float footerHeight = 0f;
		Paragraph headerParagraph = new Paragraph(new Chunk());
		headerParagraph.Leading = -1f;
		headerParagraph.Font = headerFont;
		RtfHeaderFooter header = new RtfHeaderFooter(headerParagraph);
		document.Header = header;
		document.Footer = CreateFooter(report, ref footerHeight, document);
		float pageWidth = document.PageSize.Width - document.LeftMargin - document.RightMargin;
		// Footer height is subtracted twice on top of both margins, leaving the height the logo
		// and signature rows can share.
		float availableHeight = document.PageSize.Height - (document.TopMargin + document.BottomMargin + 2f * footerHeight);
		float nameColumn = 0f;
		float gapColumn = 25f;
		float centerColumn = 50f;
		float rightColumn = 25f;
		Table table = new Table(4);
		table.Border = 15;
		table.DefaultCellBorder = 0;
		table.Width = 100f;
		// Converts the measured text width from points to a percentage of the usable width,
		// matching the units of the column widths.
		float signatureWidth = MeasureSignatureWidth(report) / pageWidth * 100f;
		// Example: with 700 points of width and 70 points of text, the width is 10 percent, so the
		// name column is 12 and the gap is 13. Otherwise the columns are 24 and 1. In both cases
		// the four widths add up to 100.
		if (signatureWidth < gapColumn - 2f)
		{
			nameColumn = signatureWidth + 2f;
			gapColumn -= signatureWidth + 2f;
		}
		else
		{
			nameColumn = 24f;
			gapColumn = 1f;
		}
		table.Widths = new float[]
		{
			nameColumn,
			gapColumn,
			centerColumn,
			rightColumn
		};
		AddLogoRow(pageWidth, nameColumn, gapColumn, centerColumn, rightColumn, ref logoRowHeight, ref table, report);
		AddSignatureRow(pageWidth, availableHeight, nameColumn, gapColumn, centerColumn, rightColumn, logoRowHeight, ref table, report);
		chapter.Add(table);
		document.Add(chapter);
		document.SetPageSize(pageSize);
	}

	/// <summary>
	/// Returns the wider of two widths, plus 5 points. The first is the bold key-1 text plus one
	/// space. The second is the regular key-2 text plus three spaces.
	/// </summary>
	private float MeasureSignatureWidth(PlatecoilReport report)
	{
		float spaceWidth = bodyFont.BaseFont.GetWidthPoint(' ', bodyFontSize);
		float result = boldFont.BaseFont.GetWidthPoint(string.Format(StringTable.tne(36048), RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)1, "")), bodyFontSize) + 1f * spaceWidth;
		if (bodyFont.BaseFont.GetWidthPoint(string.Format(StringTable.tne(36048), RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)2, "")), bodyFontSize) + 3f * spaceWidth > result)
		{
			result = bodyFont.BaseFont.GetWidthPoint(string.Format(StringTable.tne(36048), RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)2, "")), bodyFontSize) + 3f * spaceWidth;
		}
		return result + 5f;
	}

	private void AddLogoRow(float pageWidth, float nameColumn, float gapColumn, float centerColumn, float rightColumn, ref float rowHeight, ref Table table, PlatecoilReport report)
	{
		Image headerImage = report.HeaderImage;
		Image footerImage = report.FooterImage;
		// The header image spans the name and gap columns. Its share is trimmed by 0.1 percent,
		// and its height is capped at 56.7 points.
		float headerImageWidth = pageWidth * ((nameColumn + gapColumn - 0.1f) / 100f);
		headerImage.ScaleToFit(headerImageWidth, 56.7f);
		if (headerImage.ScaledHeight > rowHeight)
		{
			rowHeight = headerImage.ScaledHeight;
		}
		Cell headerImageCell = new Cell(headerImage);
		headerImageCell.Colspan = 2;
		headerImageCell.VerticalAlignment = 5;
		table.AddCell(headerImageCell);
		Paragraph paragraph = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)0, StringTable.tne(20667)), report.BodyFont);
		paragraph.Leading = (float)(report.FontSize * -1);
		Cell textCell = new Cell(paragraph);
		textCell.HorizontalAlignment = 1;
		textCell.VerticalAlignment = 5;
		float textHeight = 0f;
		// Estimates the text height as font size times line count. If the lookup throws, the
		// estimate stays 0 and does not raise the row height.
		try
		{
			float lineHeight = report.BodyFont.CalculatedSize;
			int lineCount = report.SignatureBlock.SignatureRows[(FieldKey)0].Length;
			textHeight = lineHeight * lineCount;
		}
		catch (Exception)
		{
		}
		if (textHeight > rowHeight)
		{
			rowHeight = textHeight;
		}
		// Without a footer image, an empty cell still fills the fourth column. The two-column
		// image plus two single cells complete the four-column row.
		if (footerImage == null)
		{
			table.AddCell(textCell);
			table.AddCell(new Cell());
			return;
		}
		float footerImageWidth = pageWidth * (rightColumn / 100f);
		footerImage.ScaleToFit(footerImageWidth, 56.7f);
		if (footerImage.ScaledHeight > rowHeight)
		{
			rowHeight = footerImage.ScaledHeight;
		}
		Cell footerImageCell = new Cell(footerImage);
		footerImageCell.VerticalAlignment = 5;
		table.AddCell(textCell);
		table.AddCell(footerImageCell);
	}

	private void AddSignatureRow(float pageWidth, float availableHeight, float nameColumn, float gapColumn, float centerColumn, float rightColumn, float usedHeight, ref Table table, PlatecoilReport report)
	{
		Image signatureImage = report.SignatureBlock.SignatureImage;
		// The signature image may use only the height left after the logo row, and the width of
		// the last three columns.
		float maxHeight = availableHeight - usedHeight;
		float maxWidth = pageWidth * ((gapColumn + centerColumn + rightColumn) / 100f);
		signatureImage.ScaleToFit(maxWidth, maxHeight);
		Chunk nameChunk = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)1, StringTable.tne(2013)), boldFont);
		Chunk titleChunk = new Chunk(RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)2, StringTable.tne(2013)), bodyFont);
		Paragraph paragraph = new Paragraph(StringTable.tne(100087));
		paragraph.Leading = -10.5f;
		paragraph.Add(nameChunk);
		paragraph.Add(new Chunk(StringTable.tne(100094), paragraph.Font));
		paragraph.Add(titleChunk);
		Cell textCell = new Cell(paragraph);
		textCell.Border = 1;
		Cell imageCell = new Cell(signatureImage);
		// The text cell sits in the first column and the image spans the other three, filling one
		// four-column row.
		imageCell.Colspan = 3;
		imageCell.HorizontalAlignment = 1;
		imageCell.VerticalAlignment = 5;
		imageCell.Border = 1;
		table.AddCell(textCell);
		table.AddCell(imageCell);
	}

	private RtfHeaderFooter CreateFooter(PlatecoilReport report, ref float footerHeight, Document document)
	{
		try
		{
			// The footer height is body font size times the number of key-3 lines. It falls back
			// to 0 if the lookup throws. WriteContent reads this value through the ref parameter.
			float lineHeight = bodyFont.CalculatedSize;
			int lineCount = report.SignatureBlock.SignatureRows[(FieldKey)3].Length;
			footerHeight = lineHeight * lineCount;
		}
		catch (Exception)
		{
			footerHeight = 0f;
		}
		Table table = new Table(1);
		table.Width = 100f;
		table.DefaultCellBorder = 0;
		Paragraph paragraph = new Paragraph(RtfTextExtensions.JoinLines<FieldKey>(report.SignatureBlock.SignatureRows, (FieldKey)3, StringTable.tne(20667)), bodyFont);
		paragraph.Leading = (float)(bodyFontSize * -1);
		Cell cell = new Cell(paragraph);
		cell.HorizontalAlignment = 1;
		cell.VerticalAlignment = 6;
		table.AddCell(cell);
		RtfHeaderFooter result = new RtfHeaderFooter(table);
		// Places the footer at the document's bottom margin.
		result.FooterBottom = document.BottomMargin;
		return result;
	}
}
