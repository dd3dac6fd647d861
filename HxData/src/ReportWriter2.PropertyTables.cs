/*
 * Lays out parts of a PDF exchanger report with iTextSharp, writing each part straight into the
 * shared static Document of ReportWriter2. The properties table nests a label-and-unit grid beside
 * four value columns taken from two string arrays, the heading table is a single captioned cell,
 * and the inputs table reads values and units from the controls of an ExchangerDataForm. Every
 * builder appends to Document when it finishes, so the order in which callers invoke these
 * methods, including StartNewPage, is the order of the content in the PDF. Fonts come from the
 * shared ReportBaseFont with TitleFontSize or BodyFontSize.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows.Forms;
using Measurements;
using Measurements.UnitSystems;

public static partial class ReportWriter2
{
    /// <summary>
    /// Builds an eight-row property grid: a left block of 6 labels, 5 captions and 8 units,
    /// followed by four value columns. firstValues and secondValues each need at least 16 entries,
    /// with even indices feeding one column and odd indices the next.
    /// </summary>
    static void BuildPropertiesTable(string[] firstValues, string[] secondValues, ExchangerDataForm form)
    {
            string[] labels;
            string[] captions;
            string[] units;
            string firstCaption;
            string secondCaption;

            int labelIndex, unitIndex, captionIndex;

            Measurements.UnitSystems.UnitSystem unitSystem = form.Units;

            Table mainTable;
            Cell cell;
            float[] mainWidths;
            Table propertiesTable;
            float[] propertiesWidths;
            Table innerTable, topTable;
            float[] topWidths;
            Table bottomTable;
            Font bodyFont;
            labels = new string[6];
            labels[0] = Labels.vce;
            labels[1] = Labels.vkg.ToString();
            labels[2] = Labels.vml.ToString();
            labels[3] = Labels.vkh.ToString();
            labels[4] = Labels.vlb.ToString();
            labels[5] = Labels.vdz.ToString();
            units = new string[8];
            units[0] = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(unitSystem.DefaultMassFlow);
            units[1] = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(unitSystem.DefaultMassFlow);
            units[2] = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(unitSystem.DefaultMassFlow);
            units[3] = string.Empty;
            units[4] = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(unitSystem.DefaultViscosity);
            units[5] = Measurements.Measurement<Measurements.SpecificHeatType, Measurements.SpecificHeat>.ToString(unitSystem.DefaultSpecificHeat);
            units[6] = Measurements.Measurement<Measurements.ThermalConductivityType, Measurements.ThermalConductivity>.ToString(unitSystem.DefaultThermalConductivity);
            units[7] = Measurements.LatentHeat.ToString(unitSystem.DefaultSpecificHeat);
            firstCaption = string.Format(StringTable.GetText2(46910), Labels.vda.ToString());
            secondCaption = string.Format(StringTable.GetText2(46910), Labels.vmq.ToString());
            captions = new string[5];
            captions[0] = firstCaption;
            captions[1] = secondCaption;
            captions[2] = Labels.vgg.ToString();
            captions[3] = Labels.vgg.ToString();
            captions[4] = Labels.vki.ToString();
            // Title cell for the left strip of the properties table; it is added to
            // propertiesTable below, and its background is set later while cell still refers to
            // it.
            cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46928), Labels.veb.ToUpper()), new Font(ReportBaseFont, TitleFontSize, Font.NORMAL)));
            // Five columns: the wide first column (3.6) holds the nested label block and the four
            // narrow ones hold the value columns, in insertion order.
            mainTable = new Table(5, 1);
            mainTable.DefaultCellBorder = 0;
            mainTable.Cellspacing = 1.5f;
            mainTable.Cellpadding = 1f;
            mainWidths = new float[5];
            mainWidths[0] = 3.6f;
            mainWidths[1] = 1f;
            mainWidths[2] = 1f;
            mainWidths[3] = 1f;
            mainWidths[4] = 1f;
            mainTable.Widths = mainWidths;
            // An alignment of 1 is Element.ALIGN_CENTER.
            mainTable.DefaultHorizontalAlignment = 1;
            mainTable.AutoFillEmptyCells = true;
            propertiesTable = new Table(2, 1);
            propertiesTable.AutoFillEmptyCells = true;
            // Border 4 is Rectangle.LEFT in iTextSharp, so only a left edge is drawn.
            propertiesTable.Border = 4;
            propertiesWidths = new float[2];
            // A thin first column for the title cell, with the label grid taking the rest.
            propertiesWidths[0] = 0.075f;
            propertiesWidths[1] = 1.5f;
            propertiesTable.Widths = propertiesWidths;
            propertiesTable.AddCell(cell);
            innerTable = new Table(1, 2);
            topTable = new Table(5, 3);
            // A cell border of 3 is TOP | BOTTOM, so rows are ruled but columns are not.
            topTable.DefaultCellBorder = 3;
            topWidths = new float[5];
            topWidths[0] = 1.2f;
            topWidths[1] = 1f;
            topWidths[2] = 2f;
            topWidths[3] = 1f;
            topWidths[4] = 1f;
            topTable.Widths = topWidths;
            bottomTable = new Table(2, 5);
            bottomTable.DefaultCellBorder = 3;
            bodyFont = new Font(ReportBaseFont, BodyFontSize, Font.NORMAL);
            // This has to stay before the loops, because they reassign cell and it would then
            // point at a grid cell.
            cell.BackgroundColor = Color.LIGHT_GRAY;
            labelIndex = 0;
            unitIndex = 0;
            captionIndex = 0;
            // Fills 3 rows of 5 cells. Tracing the conditions: row 0 gives label 0, caption 0, two
            // blanks and unit 0; row 1 gives a blank, captions 1 and 2, a blank and unit 1; row 2
            // gives two blanks, captions 3 and 4, and unit 2. That uses 1 label, all 5 captions
            // and 3 units.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (j == 0 && i < 1)
                    {
                        cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46910), labels[labelIndex++]), bodyFont));
                    }
                    else if (j == 1 && i < 2 || (j == 2 && i > 0 || j == 3 && i == 2))
                    {
                        cell = new Cell(new Phrase(captions[captionIndex++], bodyFont));
                    }
                    else if (j == 4)
                    {
                        cell = new Cell(new Phrase(units[unitIndex++], bodyFont));
                        cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }
                    else
                    {
                        cell = new Cell();
                    }
                    topTable.AddCell(cell);
                }
            }
            // Five label/unit rows continue from labelIndex 1 and unitIndex 3, so they use labels
            // 1 to 5 and units 3 to 7, which exhausts both arrays. Together with the three top
            // rows this gives the eight rows matched by the value columns.
            for (int j = 0; j < 5; j++)
            {
                for (int k = 0; k < 2; k++)
                {
                    if (k == 0)
                    {
                        cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46910), labels[labelIndex++]), bodyFont));
                    }
                    else
                    {
                        cell = new Cell(new Phrase(units[unitIndex++], bodyFont));
                        cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }
                    bottomTable.AddCell(cell);
                }
            }
            // The top grid goes above the bottom grid in one column, and that stack fills the
            // second column of propertiesTable, next to the title cell.
            innerTable.InsertTable(topTable);
            innerTable.InsertTable(bottomTable);
            propertiesTable.InsertTable(innerTable);
            mainTable.InsertTable(propertiesTable);
            // Each value column is a one-by-eight table, one row per property row. This one takes
            // firstValues at 0, 2, up to 14.
            Table columnTable = new Table(1, 8);
            for (int j = 0; j < 8; j++)
            {
                cell = new Cell(new Phrase(firstValues[j * 2], bodyFont));
                cell.HorizontalAlignment = 1;
                columnTable.AddCell((cell));
            }
            mainTable.InsertTable(columnTable);
            // firstValues at odd indices 1 to 15.
            columnTable = new Table(1, 8);
            for (int j = 0; j < 8; j++)
            {
                cell = new Cell(new Phrase(firstValues[j * 2 + 1], bodyFont));
                cell.HorizontalAlignment = 1;
                columnTable.AddCell((cell));
            }
            mainTable.InsertTable(columnTable);
            // secondValues at even indices 0 to 14.
            columnTable = new Table(1, 8);
            for (int j = 0; j < 8; j++)
            {
                cell = new Cell(new Phrase(secondValues[j * 2], bodyFont));
                cell.HorizontalAlignment = 1;
                columnTable.AddCell((cell));
            }
            mainTable.InsertTable(columnTable);
            // secondValues at odd indices 1 to 15.
            columnTable = new Table(1, 8);
            for (int j = 0; j < 8; j++)
            {
                cell = new Cell(new Phrase(secondValues[j * 2 + 1], bodyFont));
                {
                    cell.HorizontalAlignment = 1;
                    columnTable.AddCell((cell));
                }
            }
            mainTable.InsertTable(columnTable);
            Document.Add(mainTable);
        }
        /// <summary>
        /// Writes a single-cell heading that combines an uppercased label with text through
        /// string-table format 46937.
        /// </summary>
        static void AddHeadingTable(string text)
        {
            var table = new Table(1, 1);
            table.Cellspacing = table.Cellpadding = 1.0f;
            var cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46937), Labels.vfk.ToUpper(), text), new Font(ReportBaseFont, BodyFontSize, Font.NORMAL)));
            table.AddCell(cell);
            Document.Add(table);
        }
        static void StartNewPage()
        {
            Document.NewPage();
        }
    /// <summary>
    /// Builds a 6-by-4 grid of label/value/unit triples, two triples per row. Values are formatted
    /// with string-table format 46947, and units come from each input's selected item.
    /// </summary>
    static void BuildInputsTable(ExchangerDataForm form)
        {
            string[] units, labels, values;
            Measurements.UnitSystems.UnitSystem unitSystem = form.Units;
            Table table;           Cell cell;           Font bodyFont;
            float spacing;
            float[] widths;
            table = new Table(6, 4);
            table.Cellpadding = 2f;
            table.DefaultCellBorder = 3;
            widths = new float[] { 2f, 1f, 1f, 1.5f, 1f, 1f };
            table.Widths = widths;
            values = new string[6];
            labels = new string[] {Labels.vef.ToString(), Labels.vez.ToString(),
                                Labels.vkq.ToString(), Labels.vdg.ToString(),
                                Labels.vae.ToString(), Labels.vgq.ToString()};
            units = new string[6];
            // The first row pairs an empty value with the default temperature unit.
            values[0] = "";
            values[1] = form.temperatureIntervalInput.Value.ToString(StringTable.GetText2(46947));
            values[2] = form.areaInput.Value.ToString(StringTable.GetText2(46947));
            values[3] = form.heatCoefficientInput.Value.ToString(StringTable.GetText2(46947));
            values[4] = form.overallCoefficientInput.Value.ToString(StringTable.GetText2(46947));
            // Parsed from the control's text with the current culture. Text that is not numeric
            // throws a FormatException, and in that case nothing is added to Document.
            double fouling = Convert.ToDouble(form.foulingInput.Text);
            values[5] = fouling.ToString(StringTable.GetText2(46947));
            units[0] = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(unitSystem.DefaultTemperature);
            units[1] = form.temperatureIntervalInput.SelectedItem.ToString();
            units[2] = form.areaInput.SelectedItem.ToString();
            units[3] = form.heatCoefficientInput.SelectedItem.ToString();
            units[4] = form.overallCoefficientInput.SelectedItem.ToString();
            // The fouling unit comes from the string table instead of a control.
            units[5] = StringTable.GetText2(22070);
            bodyFont = new Font(ReportBaseFont, BodyFontSize, Font.NORMAL);
            int labelIndex = 0, unitIndex = 0, valueIndex = 0;
            // Tracing the conditions: row 0 holds triples 0 and 1, row 1 triple 2 and three
            // blanks, row 2 triples 3 and 4, and row 3 triple 5 and three blanks. The last clause
            // lets row 3 column 2 take unit 5 while row < 3 keeps column 5 of row 3 blank. Each of
            // the three arrays is read exactly 6 times.
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 6; column++)
                {
                    if (column % 3 == 0 && !(row == 1 && column == 3) && !(row == 3 && column == 3))
                    {
                        cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46950), labels[labelIndex++]), bodyFont));
                    }
                    else if (column % 3 == 1 && !(row == 1 && column == 4) && !(row == 3 && column == 4))
                    {
                        cell = new Cell(new Phrase(values[valueIndex++], bodyFont));
                    }
                    else if ((column % 3 == 2) && !(row == 1 && column == 5) && row < 3 || row == 3 && column == 2)
                    {
                        cell = new Cell(new Phrase(units[unitIndex++], bodyFont));
                    }
                    else
                    {
                        cell = new Cell();
                    }
                    table.AddCell(cell);
                }
            }
            // Runs before Document.Add, so the padding of 2 set earlier is replaced and the table
            // is written with spacing and padding of 0.5.
            table.Cellspacing = spacing = 0.5f;
            table.Cellpadding = spacing;
            Document.Add(table);
        }
}
