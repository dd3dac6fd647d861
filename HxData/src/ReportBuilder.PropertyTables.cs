/*
 * Lays out report sections as iTextSharp tables and adds each one to the shared static Document.
 * The sections are a units panel beside four value columns, a one-cell titled header, a page break
 * and a grid of input values. Cell text comes from Localizer, StringTable.tne format strings, and
 * the unit system and controls of a FittingFilterForm. Each grid builder fills fixed-size label,
 * value and unit arrays, then walks rows and columns in order. Running indexes take the next array
 * entry whenever a cell's position calls for that kind of content, so the cell conditions and
 * array lengths must stay in step.
 */
using System;

using iTextSharp.text;
using iTextSharp.text.pdf;

using Measurements;
using Measurements.UnitSystems;

public static partial class ReportBuilder
{
    /// <summary>
    /// Builds a five-column table whose first column is a gray-captioned panel of labels, headings
    /// and unit names in eight rows. Each of the other four columns shows eight entries from
    /// leftColumns or rightColumns. Both arrays need at least 16 entries: even indexes go to one
    /// column and odd indexes to the next.
    /// </summary>
    static void BuildUnitsSection(string[] leftColumns, string[] rightColumns, FittingFilterForm form)
    {
        UnitSystem units = form.Units;

        // labels[0] is used by the properties table, and labels[1] to labels[5] fill the five
        // extras rows in that order.
        string[] labels = new string[6];
        labels[0] = Localizer.LocalizedText091;
        labels[1] = Localizer.LocalizedText301.ToString();
        labels[2] = Localizer.LocalizedText358.ToString();
        labels[3] = Localizer.LocalizedText302.ToString();
        labels[4] = Localizer.LocalizedText322.ToString();
        labels[5] = Localizer.LocalizedText138.ToString();

        // Consumed in order: indexes 0 to 2 fill column 4 of the three properties rows, and
        // indexes 3 to 7 fill the right column of the five extras rows. The first three all show
        // the default mass flow unit, and the last uses LatentHeat.ToString with the default
        // specific heat unit.
        string[] unitNames = new string[8];
        unitNames[0] = Measurement<MassFlowType, MassFlow>.ToString(units.DefaultMassFlow);
        unitNames[1] = Measurement<MassFlowType, MassFlow>.ToString(units.DefaultMassFlow);
        unitNames[2] = Measurement<MassFlowType, MassFlow>.ToString(units.DefaultMassFlow);
        unitNames[3] = string.Empty;
        unitNames[4] = Measurement<ViscosityType, Viscosity>.ToString(units.DefaultViscosity);
        unitNames[5] = Measurement<SpecificHeatType, SpecificHeat>.ToString(units.DefaultSpecificHeat);
        unitNames[6] = Measurement<ThermalConductivityType, ThermalConductivity>.ToString(units.DefaultThermalConductivity);
        unitNames[7] = LatentHeat.ToString(units.DefaultSpecificHeat);

        string firstHeading = string.Format(StringTable.tne(48401), Localizer.LocalizedText113.ToString());
        string secondHeading = string.Format(StringTable.tne(48401), Localizer.LocalizedText363.ToString());

        // Consumed by the properties loop in this order: row 0 column 1, row 1 columns 1 and 2,
        // row 2 columns 2 and 3.
        string[] headings = new string[5];
        headings[0] = firstHeading;
        headings[1] = secondHeading;
        headings[2] = Localizer.LocalizedText197.ToString();
        headings[3] = Localizer.LocalizedText197.ToString();
        headings[4] = Localizer.LocalizedText303.ToString();

        // Shared by both fill loops. The extras loop resumes where the properties loop stopped
        // (labels at 1, units at 3), so the loops must run in this order.
        int unitIndex = 0;
        int labelIndex = 0;
        int headingIndex = 0;

        Table outer = new Table(5, 1);
        outer.DefaultCellBorder = Rectangle.NO_BORDER;
        outer.AutoFillEmptyCells = true;
        outer.Cellspacing = 2.5F;
        outer.DefaultHorizontalAlignment = Element.ALIGN_CENTER;
        // The wide first column holds the units panel, and the four narrow ones hold the value
        // columns.
        outer.Widths = new float[] { 3.6F, 1F, 1F, 1F, 1F };
        outer.Cellspacing = 1.5F;

        // The narrow first column holds the gray caption cell, and the wide second column holds
        // the stacked properties and extras tables.
        Table panel = new Table(2, 1);
        panel.Widths = new float[] { 0.075F, 1.5F };
        panel.AutoFillEmptyCells = true;
        panel.Border = Rectangle.LEFT_BORDER;

        Cell cell = new Cell(new Phrase(string.Format(StringTable.tne(48419), Localizer.LocalizedText140.ToUpper()), new Font(PrimaryFont, HeaderFontSize, Font.NORMAL)));
        cell.BackgroundColor = Color.LIGHT_GRAY;
        panel.AddCell(cell);

        Table stack = new Table(1, 2);

        Table properties = new Table(5, 3);
        properties.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;
        properties.Widths = new float[] { 1.2F, 1F, 2F, 1F, 1F };

        Table extras = new Table(2, 5);
        extras.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;

        Font font = new Font(PrimaryFont, FontSize, Font.NORMAL);

        // Traced: row 0 is label, heading, empty, empty, unit; row 1 is empty, heading, heading,
        // empty, unit; row 2 is empty, empty, heading, heading, unit. That uses one label, all
        // five headings and three unit names.
        for (int row = 0; row < 3; row++)
        {
            for (int column = 0; column < 5; column++)
            {
                if (column == 0 && row < 1)
                {
                    cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), labels[labelIndex++]), font));
                }
                else if ((column == 1 && row < 2) || (column == 2 && row > 0) || (column == 3 && row == 2))
                {
                    cell = new Cell(new Phrase(headings[headingIndex++], font));
                }
                else if (column == 4)
                {
                    cell = new Cell(new Phrase(unitNames[unitIndex++], font));
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                }
                else
                {
                    cell = new Cell();
                }

                properties.AddCell(cell);
            }
        }

        // Each of the five rows pairs the next label with the next unit name, right-aligned.
        for (int row = 0; row < 5; row++)
        {
            for (int column = 0; column < 2; column++)
            {
                if (column == 0)
                {
                    cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), labels[labelIndex++]), font));
                }
                else
                {
                    cell = new Cell(new Phrase(unitNames[unitIndex++], font));
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                }

                extras.AddCell(cell);
            }
        }

        // Nesting: properties sits over extras in stack, stack goes in the panel's second column,
        // and the panel goes in the first column of outer.
        stack.InsertTable(properties);
        stack.InsertTable(extras);
        panel.InsertTable(stack);
        outer.InsertTable(panel);

        // Each value column has eight rows, one for each of the three properties rows and five
        // extras rows. This column takes leftColumns at even indexes 0, 2, ..., 14.
        Table columnTable = new Table(1, 8);
        for (int index = 0; index < 8; index++)
        {
            cell = new Cell(new Phrase(leftColumns[index * 2], font));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            columnTable.AddCell(cell);
        }
        outer.InsertTable(columnTable);

        // Odd indexes 1, 3, ..., 15 of leftColumns.
        columnTable = new Table(1, 8);
        for (int index = 0; index < 8; index++)
        {
            cell = new Cell(new Phrase(leftColumns[(index * 2) + 1], font));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            columnTable.AddCell(cell);
        }
        outer.InsertTable(columnTable);

        // rightColumns is split the same way: even indexes here, odd indexes in the next column.
        columnTable = new Table(1, 8);
        for (int index = 0; index < 8; index++)
        {
            cell = new Cell(new Phrase(rightColumns[index * 2], font));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            columnTable.AddCell(cell);
        }
        outer.InsertTable(columnTable);

        columnTable = new Table(1, 8);
        for (int index = 0; index < 8; index++)
        {
            cell = new Cell(new Phrase(rightColumns[(index * 2) + 1], font));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            columnTable.AddCell(cell);
        }
        outer.InsertTable(columnTable);

        outer.Cellpadding = 1F;
        Document.Add(outer);
    }

    /// <summary>
    /// Adds a one-cell table whose text combines the uppercased localized caption and the given
    /// title through the StringTable.tne(48428) format.
    /// </summary>
    static void AddHeaderTable(string title)
    {
        Table table = new Table(1, 1);

        table.Cellspacing = 1F;
        table.Cellpadding = 1F;

        Cell cell = new Cell(new Phrase(string.Format(StringTable.tne(48428), Localizer.LocalizedText175.ToUpper(), title), new Font(PrimaryFont, FontSize, Font.NORMAL)));
        table.AddCell(cell);

        Document.Add(table);
    }

    /// <summary>
    /// Sections added after this call start on the new page.
    /// </summary>
    static void StartNewPage()
    {
        Document.NewPage();
    }

    /// <summary>
    /// Adds a six-column, four-row grid of label, value and unit triples read from the form. Each
    /// control's numeric Value is shown next to its SelectedItem unit.
    /// </summary>
    static void BuildInputSummary(FittingFilterForm form)
    {
        UnitSystem units = form.Units;

        Table table = new Table(6, 4);
        float[] widths = new float[]
                {
                    2.0F,
                    1.0F,
                    1.0F,
                    1.5F,
                    1.0F,
                    1.0F
                };

        string[] values = new string[6];
        values[0] = string.Empty;
        values[1] = form.temperatureIntervalControl.Value.ToString(StringTable.tne(48438));
        values[2] = form.areaControl.Value.ToString(StringTable.tne(48438));
        values[3] = form.heatCoefficientControlA.Value.ToString(StringTable.tne(48438));
        values[4] = form.heatCoefficientControlB.Value.ToString(StringTable.tne(48438));
        values[5] = Convert.ToDouble(form.foulingValueEditor.Text).ToString(StringTable.tne(48438));

        string[] labels = new string[6];
        labels[0] = Localizer.LocalizedText144.ToString();
        labels[1] = Localizer.LocalizedText164.ToString();
        labels[2] = Localizer.LocalizedText311.ToString();
        labels[3] = Localizer.LocalizedText119.ToString();
        labels[4] = Localizer.LocalizedText041.ToString();
        labels[5] = Localizer.LocalizedText207.ToString();

        string[] unitNames = new string[6];
        unitNames[0] = Measurement<TemperatureType, Temperature>.ToString(units.DefaultTemperature);
        unitNames[1] = form.temperatureIntervalControl.SelectedItem.ToString();
        unitNames[2] = form.areaControl.SelectedItem.ToString();
        unitNames[3] = form.heatCoefficientControlA.SelectedItem.ToString();
        unitNames[4] = form.heatCoefficientControlB.SelectedItem.ToString();
        // This unit comes from the string table, not from the unit system or a control.
        unitNames[5] = StringTable.tne(22334);

        table.DefaultCellBorder = Rectangle.TOP_BORDER | Rectangle.BOTTOM_BORDER;
        table.Cellpadding = 2F;
        table.Widths = widths;

        Font font = new Font(PrimaryFont, FontSize, Font.NORMAL);

        int labelIndex = 0;
        int unitIndex = 0;
        int valueIndex = 0;

        // Columns 0 to 2 and 3 to 5 each form a label, value, unit triple. Traced: row 0 holds
        // triples 0 and 1, row 1 holds triple 2 with its right half empty, row 2 holds triples 3
        // and 4, and row 3 holds triple 5 with its right half empty. That uses exactly six entries
        // of each array. In row 3 the unit cell is matched only by the column 2 clause, because
        // the row < 3 test excludes it from the general one.
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 6; column++)
            {
                Cell cell;

                if ((column % 3) == 0 && !(row == 1 && column == 3) && !(row == 3 && column == 3))
                {
                    cell = new Cell(new Phrase(string.Format(StringTable.tne(48441), labels[labelIndex++]), font));
                }
                else if ((column % 3) == 1 && !(row == 1 && column == 4) && !(row == 3 && column == 4))
                {
                    cell = new Cell(new Phrase(values[valueIndex++], font));
                }
                else if (((column % 3) == 2 && !(row == 1 && column == 5) && row < 3) || (row == 3 && column == 2))
                {
                    cell = new Cell(new Phrase(unitNames[unitIndex++], font));
                }
                else
                {
                    cell = new Cell();
                }

                table.AddCell(cell);
            }
        }

        // These replace the earlier padding of 2 and are the values set when the table is added.
        table.Cellspacing = 0.5F;
        table.Cellpadding = 0.5F;

        Document.Add(table);
    }
}
