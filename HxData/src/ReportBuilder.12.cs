/*
 * Lays out two iTextSharp tables for a PDF report. Each table pairs localized row labels with two
 * sets of value strings supplied by the caller. BuildSummaryTable writes a flat four-column grid
 * with one label and one value from each array per row. BuildUnitsSection builds a five-column
 * grid: its label column is built from nested tables of labels and unit names taken from the
 * form's unit system, and four single-column tables of values follow it. Both methods add their
 * table to Document when they finish, so the order of the calls sets the order in the output.
 */
using System;
using iTextSharp.text;
using Measurements;
using Measurements.UnitSystems;

public static partial class ReportBuilder
{
	/// <summary>
	/// Builds eleven rows: a header row, then ten rows that each hold a label, an empty spacer cell
	/// and the next entry of firstValues and secondValues. Each array must hold at least ten
	/// entries, because fewer throws IndexOutOfRangeException; entries after index 9 are ignored.
	/// </summary>
	private static void BuildSummaryTable(string[] firstValues, string[] secondValues)
	{
		// Four columns by eleven rows. AddCell fills cells left to right, row by row, so the order
		// of the AddCell calls below decides where each cell lands.
		Table table = new Table(4, 11);
		table.DefaultCellBorder = Rectangle.BOTTOM_BORDER;
		int labelIndex = 0;
		int firstIndex = 0;
		int secondIndex = 0;

		string[] labels = new string[10];
		labels[0] = Localizer.LocalizedText097.ToString();
		labels[1] = Localizer.LocalizedText212.ToString();
		labels[2] = Localizer.LocalizedText328.ToString();
		labels[3] = Localizer.LocalizedText075.ToString();
		labels[4] = Localizer.LocalizedText158.ToString();
		labels[5] = Localizer.LocalizedText073.ToString();
		labels[6] = Localizer.LocalizedText321;
		labels[7] = Localizer.LocalizedText253.ToString();
		labels[8] = Localizer.LocalizedText343.ToString();
		labels[9] = Localizer.LocalizedText101.ToString();

		// These two empty cells sit above the label and spacer columns, so the two gray headers
		// fall over the value columns.
		table.AddCell(new Cell());
		table.AddCell(new Cell());

		Font font = new Font(PrimaryFont, (float)FontSize, Font.NORMAL);

		Cell cell = new Cell(new Phrase(Localizer.LocalizedText124.ToUpper(), font));
		cell.HorizontalAlignment = Element.ALIGN_CENTER;
		cell.VerticalAlignment = Element.ALIGN_MIDDLE;
		cell.BackgroundColor = Color.LIGHT_GRAY;
		cell.Border = Rectangle.BOTTOM_BORDER | Rectangle.LEFT_BORDER;
		table.AddCell(cell);

		cell = new Cell(new Phrase(Localizer.LocalizedText051.ToUpper(), font));
		cell.HorizontalAlignment = Element.ALIGN_CENTER;
		cell.VerticalAlignment = Element.ALIGN_MIDDLE;
		cell.BackgroundColor = Color.LIGHT_GRAY;
		cell.Border = Rectangle.TOP_BORDER | Rectangle.LEFT_BORDER;
		table.AddCell(cell);

		// Relative widths: the label column is widest and the spacer column narrowest.
		table.Widths = new float[] { 2.3f, 1.3f, 2f, 2f };

		for (int row = 0; row < 10; row++)
		{
			for (int column = 0; column < 4; column++)
			{
				if (column == 0)
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), (object)labels[labelIndex++]), font));
				}
				else if (column == 1)
				{
					// Spacer cell with no content, kept only for its borders and alignment.
					cell = new Cell();
					cell.HorizontalAlignment = Element.ALIGN_RIGHT;
					cell.Border = Rectangle.TOP_BORDER | Rectangle.RIGHT_BORDER;
				}
				else if (column == 2)
				{
					// firstIndex and secondIndex each grow by one per row, so row r shows
					// firstValues[r] and secondValues[r].
					cell = new Cell(new Phrase(firstValues[firstIndex++], font));
					cell.HorizontalAlignment = Element.ALIGN_CENTER;
				}
				else
				{
					cell = new Cell(new Phrase(secondValues[secondIndex++], font));
					cell.Border = Rectangle.TOP_BORDER | Rectangle.LEFT_BORDER;
					cell.HorizontalAlignment = Element.ALIGN_CENTER;
				}
				cell.VerticalAlignment = Element.ALIGN_TOP;
				// NoWrap keeps each label and value on a single line.
				cell.NoWrap = true;
				table.AddCell(cell);
			}
		}

		table.Cellpadding = 1f;
		table.Cellspacing = 1f;
		Document.Add(table);
	}

	/// <summary>
	/// Needs firstValues and secondValues to hold at least twenty entries each, because each of the
	/// ten rows reads two consecutive entries from each array. The label column is one cell holding
	/// nested tables, and the value columns are separate one-column tables that line up with it row
	/// by row.
	/// </summary>
	private static void BuildUnitsSection(string[] firstValues, string[] secondValues, FittingFilterForm form)
	{
		UnitSystem units = form.Units;

		string[] headers = new string[2];
		headers[0] = Localizer.LocalizedText127.ToUpper();
		headers[1] = Localizer.LocalizedText200.ToUpper();

		string[] labels = new string[8];
		labels[0] = Localizer.LocalizedText196.ToString();
		labels[1] = Localizer.LocalizedText195.ToString();
		labels[2] = Localizer.LocalizedText091.ToString();
		labels[3] = Localizer.LocalizedText165.ToString();
		labels[4] = Localizer.LocalizedText070.ToString();
		labels[5] = Localizer.LocalizedText358.ToString();
		labels[6] = Localizer.LocalizedText302.ToString();
		labels[7] = Localizer.LocalizedText322.ToString();

		string[] sideLabels = new string[3];
		sideLabels[0] = Localizer.LocalizedText113.ToString();
		sideLabels[1] = Localizer.LocalizedText363.ToString();
		sideLabels[2] = Localizer.LocalizedText169.ToString();

		// Indexed in step with the label rows. Entries 0 and 1 serve the property rows, 2 to 4 the
		// flow rows and 5 to 9 the physical rows. Entries 3 and 4 both show the mass flow unit.
		string[] unitNames = new string[10];
		unitNames[0] = string.Empty;
		unitNames[1] = string.Empty;
		unitNames[2] = string.Empty;
		unitNames[3] = Measurement<MassFlowType, MassFlow>.ToString(units.DefaultMassFlow);
		unitNames[4] = Measurement<MassFlowType, MassFlow>.ToString(units.DefaultMassFlow);
		unitNames[5] = string.Empty;
		unitNames[6] = Measurement<DensityType, Density>.ToString(units.DefaultDensity);
		unitNames[7] = Measurement<ViscosityType, Viscosity>.ToString(units.DefaultViscosity);
		unitNames[8] = Measurement<SpecificHeatType, SpecificHeat>.ToString(units.DefaultSpecificHeat);
		unitNames[9] = Measurement<ThermalConductivityType, ThermalConductivity>.ToString(units.DefaultThermalConductivity);

		Table table = new Table(5, 2);
		table.DefaultCellBorder = Rectangle.NO_BORDER;
		table.Cellspacing = 2.5f;
		table.DefaultHorizontalAlignment = Element.ALIGN_CENTER;
		table.Widths = new float[] { 3.6f, 1f, 1f, 1f, 1f };
		table.Cellpadding = 1.5f;
		table.Cellspacing = 1.5f;

		int unitIndex = 0;
		int labelIndex = 0;
		int sideIndex = 0;

		table.AddCell(new Cell());

		Font font = new Font(PrimaryFont, (float)FontSize, Font.NORMAL);
		Cell cell;

		// Runs four times over a two-entry array. headerIndex % 2 gives indexes 0, 1, 0, 1, so
		// each header appears over two value columns.
		for (int headerIndex = 0; headerIndex < 4; headerIndex++)
		{
			cell = new Cell(new Phrase(headers[headerIndex % 2], font));
			cell.BackgroundColor = Color.LIGHT_GRAY;
			cell.Border = Rectangle.LEFT_BORDER;
			table.AddCell(cell);
		}

		// labelColumn stacks propertyTable above fluidTable. fluidTable holds a gray side header
		// next to fluidBody, and fluidBody stacks flowTable above physicalTable.
		Table labelColumn = new Table(1, 2);

		Table propertyTable = new Table(2, 2);
		propertyTable.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;

		Table fluidTable = new Table(2, 1);

		Table fluidBody = new Table(1, 2);
		fluidBody.Border = Rectangle.BOTTOM_BORDER | Rectangle.LEFT_BORDER;

		Table flowTable = new Table(3, 3);
		flowTable.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;

		Table physicalTable = new Table(2, 5);
		physicalTable.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;

		// Uses labels[0..1] and unitNames[0..1], which leaves labelIndex and unitIndex at 2 for
		// the flow rows.
		for (int row = 0; row < 2; row++)
		{
			for (int column = 0; column < 2; column++)
			{
				if (column == 0)
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), (object)labels[labelIndex++]), font));
				}
				else
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48406), (object)unitNames[unitIndex++]), font));
					cell.HorizontalAlignment = Element.ALIGN_RIGHT;
				}
				propertyTable.AddCell(cell);
			}
		}

		// A narrow first column for the gray header cell and a wide second column into which
		// fluidBody is inserted later.
		fluidTable.Widths = new float[] { 0.075f, 1.5f };

		cell = new Cell(new Phrase(string.Format(StringTable.tne(48411), (object)Localizer.LocalizedText345.ToUpper()), new Font(PrimaryFont, (float)HeaderFontSize, Font.NORMAL)));
		cell.BackgroundColor = Color.LIGHT_GRAY;
		fluidTable.AddCell(cell);

		flowTable.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;

		for (int row = 0; row < 3; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				// Only row 0 takes a label in column 0 (labels[2]); rows 1 and 2 fall through to
				// an empty cell. Column 1 takes sideLabels[0..2] and column 2 takes
				// unitNames[2..4]. After this loop labelIndex is 3 and unitIndex is 5.
				if (column == 0 && row < 1)
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), (object)labels[labelIndex++]), font));
				}
				else if (column == 1)
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), (object)sideLabels[sideIndex++]), font));
				}
				else if (column == 2)
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48406), (object)unitNames[unitIndex++]), font));
					cell.HorizontalAlignment = Element.ALIGN_RIGHT;
				}
				else
				{
					cell = new Cell();
				}
				flowTable.AddCell(cell);
			}
		}

		// Takes labels[3..7] and unitNames[5..9], which uses up all eight labels and ten unit
		// names. Two property rows, three flow rows and five physical rows give ten label rows,
		// matching the ten cells of each value column.
		for (int row = 0; row < 5; row++)
		{
			for (int column = 0; column < 2; column++)
			{
				if (column == 0)
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), (object)labels[labelIndex++]), font));
				}
				else
				{
					cell = new Cell(new Phrase(string.Format(StringTable.tne(48406), (object)unitNames[unitIndex++]), font));
					cell.HorizontalAlignment = Element.ALIGN_RIGHT;
				}
				physicalTable.AddCell(cell);
			}
		}

		// InsertTable puts each nested table in the parent's next free cell, so this order
		// matters. flowTable goes above physicalTable and propertyTable above fluidTable.
		// labelColumn lands in the first cell after the header row.
		fluidBody.InsertTable(flowTable);
		fluidBody.InsertTable(physicalTable);
		fluidTable.InsertTable(fluidBody);
		labelColumn.InsertTable(propertyTable);
		labelColumn.InsertTable(fluidTable);
		table.InsertTable(labelColumn);

		// The value columns interleave each array: even entries of firstValues go to the second
		// column and odd entries to the third, then secondValues follows the same pattern. For
		// example, row 3 shows firstValues[6], firstValues[7], secondValues[6] and
		// secondValues[7].
		Table valueColumn = new Table(1, 10);
		for (int row = 0; row < 10; row++)
		{
			cell = new Cell(new Phrase(firstValues[row * 2], font));
			cell.HorizontalAlignment = Element.ALIGN_CENTER;
			valueColumn.AddCell(cell);
		}
		table.InsertTable(valueColumn);

		valueColumn = new Table(1, 10);
		for (int row = 0; row < 10; row++)
		{
			cell = new Cell(new Phrase(firstValues[row * 2 + 1], font));
			cell.HorizontalAlignment = Element.ALIGN_CENTER;
			valueColumn.AddCell(cell);
		}
		table.InsertTable(valueColumn);

		valueColumn = new Table(1, 10);
		for (int row = 0; row < 10; row++)
		{
			cell = new Cell(new Phrase(secondValues[row * 2], font));
			cell.HorizontalAlignment = Element.ALIGN_CENTER;
			valueColumn.AddCell(cell);
		}
		table.InsertTable(valueColumn);

		valueColumn = new Table(1, 10);
		for (int row = 0; row < 10; row++)
		{
			cell = new Cell(new Phrase(secondValues[row * 2 + 1], font));
			cell.HorizontalAlignment = Element.ALIGN_CENTER;
			valueColumn.AddCell(cell);
		}
		table.InsertTable(valueColumn);

		table.Cellpadding = CellPadding;
		Document.Add(table);
	}
}
