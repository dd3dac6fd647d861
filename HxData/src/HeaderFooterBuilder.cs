/*
 * Builds the RTF page header and page footer of a report as iTextSharp tables wrapped in
 * RtfHeaderFooter objects. The header overload lays out a three-column table with optional top,
 * side and bottom images, a title cell that widens to fill empty columns, a spacer row, and a
 * top-bordered row of tab-aligned fields from the document's SecondaryOptions. The footer overload
 * holds a single rule cell, with an RTF page number after it when requested. CompactHeaderMode is
 * shared static state: the header overload reads it and sets it back to false after a compact
 * header is built, so callers must set it again before each header that needs it.
 */
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.rtf.headerfooter;
using iTextSharp.text.rtf.text;

public static class HeaderFooterBuilder
{
	public static HeaderFooter BuildHeaderFooter(ReportContext context, Document document, PlatecoilDocument platecoil, string title)
	{
		// Width percent of the first column; it also sizes the side and bottom images so that they
		// fit an outer column.
		float num = 33f;
		float[] widths = new float[]
		{
			num,
			34f,
			33f
		};
		Font font = new Font(ReportContext.BaseFont, 9f);
		Font font2 = new Font(ReportContext.BaseFont, 9f, 1);
		Font font3 = new Font(ReportContext.BaseFont, 10f, 0, BaseColor.White);
		Font font4 = new Font(ReportContext.BaseFont, 7f, 2);
		Table table = new Table(widths.Length);
		table.Widths = widths;
		table.DefaultCellBorder = 0;
		table.Width = 100f;
		// Printable width in points between the side margins; the top image is scaled to it and
		// capped at its own height.
		float x = document.PageSize.Width - (document.LeftMargin + document.RightMargin);
		if (platecoil.TopImage != null)
		{
			platecoil.TopImage.ScaleToFit(x, platecoil.TopImage.Height);
			Cell cell = new Cell();
			cell.Colspan = 3;
			cell.Add(platecoil.TopImage);
			table.AddCell(cell);
			Paragraph element = new Paragraph(StringTable.GetText2(95390), font3);
			element.Leading = -6f;
			cell = new Cell(element);
			cell.Colspan = 3;
			table.AddCell(cell);
			platecoil.TopImage.Alignment = 1;
		}
		if (platecoil.SideImage != null && platecoil.SideImage != ReportContext.NoImage)
		{
			Cell cell = new Cell();
			// Takes the first column's share of the printable width, less half a percent. For
			// example, x = 523 gives 32.5 / 100 * 523, about 170 points wide; the height cap of
			// 56.7 equals LogoMaxHeight.
			float w = (num - 0.5f) / 100f * x;
			platecoil.SideImage.ScaleToFit(w, 56.7f);
			platecoil.SideImage.Alignment = 0;
			cell.VerticalAlignment = 5;
			cell.Add(platecoil.SideImage);
			table.AddCell(cell);
		}
		Paragraph paragraph;
		// Compact mode applies only when the title equals string 95392. The title is then replaced
		// with string 95418, and the paragraph's font is finally set to the 7-point style-2 font4.
		if (HeaderFooterBuilder.CompactHeaderMode && title == StringTable.GetText2(95392))
		{
			title = StringTable.GetText2(95418);
			PlatecoilDocument compact = new PlatecoilDocument();
			compact.FontSize = 7;
			compact.BodyFont.SetStyle(-1);
			paragraph = new Paragraph(title, compact.BodyFont);
			paragraph.Leading = (float)(compact.FontSize * -1);
			paragraph.Font = font4;
		}
		else
		{
			paragraph = new Paragraph(title, platecoil.BodyFont);
			paragraph.Leading = (float)(platecoil.FontSize * -1);
		}
		Cell cell2 = new Cell();
		cell2.Add(paragraph);
		cell2.VerticalAlignment = 5;
		cell2.HorizontalAlignment = 1;
		// Starts at one column and gains one for each missing image, so the image-and-title row
		// fills all three columns. With no side image and no bottom image it spans 3.
		cell2.Colspan = 1;
		if (platecoil.BottomImage == null)
		{
			cell2.Colspan++;
		}
		if (platecoil.SideImage == null || platecoil.SideImage == ReportContext.NoImage)
		{
			cell2.Colspan++;
		}
		// Order matters: in normal mode the title cell comes before the bottom image; in compact
		// mode it is added after the image, left-aligned.
		if (!HeaderFooterBuilder.CompactHeaderMode)
		{
			table.AddCell(cell2);
		}
		if (platecoil.BottomImage != null)
		{
			Cell cell = new Cell();
			float w2 = (num - 0.5f) / 100f * x;
			platecoil.BottomImage.ScaleToFit(w2, 56.7f);
			cell.HorizontalAlignment = 1;
			cell.VerticalAlignment = 5;
			cell.Add(platecoil.BottomImage);
			table.AddCell(cell);
		}
		if (HeaderFooterBuilder.CompactHeaderMode)
		{
			cell2.HorizontalAlignment = 0;
			table.AddCell(cell2);
			// Resets the shared flag, so the next header is built in normal mode unless a caller
			// sets it again.
			HeaderFooterBuilder.CompactHeaderMode = false;
		}
		Paragraph element2 = new Paragraph(StringTable.GetText2(95390), font3);
		element2.Leading = -4f;
		Cell cell3 = new Cell(element2);
		cell3.Colspan = 3;
		table.AddCell(cell3);
		Paragraph separator = new Paragraph(StringTable.GetText2(20403), font);
		separator.Leading = -2.5f;
		// cell2 is reused for a new full-width cell with a top border (1) that holds the field
		// block.
		cell2 = new Cell();
		cell2.Colspan = 3;
		cell2.Border = 1;
		cell2.AddElement(separator);
		// Four tab stops at 97, 105, 462 and 471 points, right-aligned (2) then left-aligned (0)
		// in pairs. The fields below are placed against them in call order, and every call with
		// true ends a line.
		RtfTabGroup rtfTabGroup = new RtfTabGroup();
		rtfTabGroup.Add(new RtfTab(97f, 2));
		rtfTabGroup.Add(new RtfTab(105f, 0));
		rtfTabGroup.Add(new RtfTab(462f, 2));
		rtfTabGroup.Add(new RtfTab(471f, 0));
		Paragraph paragraph2 = new Paragraph();
		paragraph2.Add(rtfTabGroup);
		paragraph2.Leading = -10.5f;
		paragraph2.Font = font;
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.CompanyName, font));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.Date, font, true));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.UserName, font));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.Reference, font, true));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.ProjectName, font));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.Quotation, font, true));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.Location, font));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.Revision, font, true));
		paragraph2.Add(HeaderFooterBuilder.CreateText(string.Concat(new object[]
		{
			string.Empty,
			StringTable.GetText2(2301),
			string.Empty
		}), font));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.SlabSize, font, true));
		// Only the Model field uses the bold font2.
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.Model, font2));
		paragraph2.Add(HeaderFooterBuilder.CreateField(platecoil.SecondaryOptions, HeaderField.LanguageName, font));
		cell2.AddElement(paragraph2);
		table.AddCell(cell2);
		RtfHeaderFooter result = new RtfHeaderFooter(table);
		result.HeaderTop = document.TopMargin;
		return result;
	}

	/// <summary>
	/// The page footer: the rule cell over the full width, with the page number after it when numbered.
	/// </summary>
	public static HeaderFooter BuildHeaderFooter(ReportContext context, Document document, PlatecoilDocument platecoil, bool numbered)
	{
		Table table = new Table(1);
		table.Width = 100f;
		table.DefaultCellBorder = 0;
		// The footer table has one column, so the rule cell spans exactly 1.
		Cell cell = HeaderFooterBuilder.CreateRuleCell(1);
		if (numbered)
		{
			cell.Add(new iTextSharp.text.rtf.field.RtfPageNumber(new Font(ReportContext.BaseFont, 9f)));
		}
		table.AddCell(cell);
		RtfHeaderFooter result = new RtfHeaderFooter(table);
		result.FooterBottom = document.BottomMargin;
		return result;
	}

	/// <summary>
	/// Builds a centered cell with string 3536 in 10-point text, a top border (1) and the given
	/// column span.
	/// </summary>
	private static Cell CreateRuleCell(int colspan)
	{
		float num = 10f;
		Font font = new Font(ReportContext.BaseFont, num);
		Paragraph paragraph = new Paragraph(StringTable.GetText2(3536), font);
		Paragraph phrase = paragraph;
		float leading = -4f;
		phrase.Leading = leading;
		Cell result = new Cell(paragraph);
		result.HorizontalAlignment = 1;
		result.Border = 1;
		result.VerticalAlignment = 4;
		result.Colspan = colspan;
		return result;
	}

	private static Chunk CreateField(Dictionary<HeaderField, string[]> options, HeaderField field, Font font)
	{
		return HeaderFooterBuilder.CreateField(options, field, font, false);
	}

	/// <summary>
	/// newLine is passed through, and string 2301 is given to ToFlaggedChunkWithText in two
	/// argument positions.
	/// </summary>
	private static Chunk CreateField(Dictionary<HeaderField, string[]> options, HeaderField field, Font font, bool newLine)
	{
		return RtfTextExtensions.ToFlaggedChunkWithText<HeaderField>(options, field, StringTable.GetText2(2301), font, newLine, StringTable.GetText2(2301));
	}

	private static Chunk CreateText(string text, Font font)
	{
		return HeaderFooterBuilder.CreateText(text, font, false);
	}

	private static Chunk CreateText(string value, Font font, bool newLine)
	{
		// Prefixes string 2301 to the value and appends string 20403 only when newLine is true.
		string text = StringTable.GetText2(2301) + value;
		string content;
		if (newLine)
		{
			content = text + StringTable.GetText2(20403);
		}
		else
		{
			content = text;
		}
		return new Chunk(content, font);
	}

	public const float LogoMaxHeight = 56.7f;

	/// <summary>
	/// Must be set before calling the header overload, which clears it after one compact build.
	/// </summary>
	public static bool CompactHeaderMode;
}
