/*
 * Builds the PDF tables the report writer adds to its shared Document: a specification grid, a
 * summary grid and a rating grid. Each is wrapped in a one-column outer table, with a light-gray
 * title row above the content. The file also supplies page decorations: a logo loader, a footer
 * that writes the date and the entry assembly version straight onto the page, and a rule drawn
 * above an image when the logo style is active. Small helpers read the form's selected item.
 * Everything uses the class-level ReportBaseFont, BodyFontSize and Document, so these must be
 * ready before any method here runs.
 */
#region Using Directives
using System;
using System.Reflection;
using IxdeTec.OutputReport;
using iTextSharp.text;
using iTextSharp.text.pdf;
#endregion

public static partial class ReportWriter2
{
    #region Specification table

    /// <summary>
    /// Lays out eleven values as label/value pairs in a 4x6 grid, with labels in columns 0 and 2
    /// and values in columns 1 and 3. The grid has twelve pair slots, so the first pair of the last
    /// row (row 5, columns 0 and 1) is left blank. Row 0 shows items 0 and 1, row 4 shows items 8
    /// and 9, and row 5 shows only item 10 on the right.
    /// </summary>
    private static void BuildSpecificationTable(string value0, string value1, string value2, string value3, string value4, string value5, string value6, string value7, string value8, string value9, string value10, Measurements.UnitSystems.UnitSystem unitSystem)
    {
        // Each value is paired with the itemNames entry at the same index, so the parameter order
        // must match the label order below.
        string[] items = new string[11];             // the items' values
        items[0] = value0;
        items[1] = value1;
        items[2] = value2;
        items[3] = value3;
        items[4] = value4;
        items[5] = value5;
        items[6] = value6;
        items[7] = value7;
        items[8] = value8;
        items[9] = value9;
        items[10] = value10;

        string[] itemNames = new string[11];
        itemNames[0] = Labels.vjo.ToString();
        itemNames[1] = Labels.uzb.ToString();
        itemNames[2] = Labels.vib.ToString();
        itemNames[3] = Labels.vfb.ToString();
        itemNames[4] = Labels.vfg.ToString();
        itemNames[5] = Labels.uzt.ToString();
        itemNames[6] = Labels.vaj.ToString();
        // This label is built from a format string, a label and the mass unit of the given unit
        // system, so its text changes with unitSystem.DefaultMass.
        itemNames[7] = string.Format(StringTable.GetText2(46956), Labels.vmr.ToString(), Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(unitSystem.DefaultMass));
        itemNames[8] = Labels.vbd.ToString();
        itemNames[9] = Labels.vhx.ToString();
        itemNames[10] = Labels.vjs.ToString();

        Font font = new Font(ReportBaseFont, BodyFontSize, Font.NORMAL);

        // Setup a main table with one column and two rows
        Table tableMain = new Table(1, 2);

        // define a title row
        Table tableTitle = new Table(1, 1);
        // Padding is set only on the title table; the content table keeps its default.
        tableTitle.Cellpadding = 5f;

        // define the table containing content, four columns by six rows
        Table tableContent = new Table(4, 6);

        Cell cell = new Cell(new Phrase(Labels.vax.ToUpper(), font));
        cell.HorizontalAlignment = Element.ALIGN_CENTER;
        cell.BackgroundColor = Color.LIGHT_GRAY;
        tableTitle.AddCell(cell);

        // The two counters advance separately, and only when a filled cell is created. The blank
        // label slot and the blank value slot must sit in the same pair, or every later label
        // would shift against its value.
        int itemIdx = 0;
        int valueIdx = 0;
        for (int row = 0; row < 6; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                if (column % 2 == 0)            // using column 0 and 2 for text
                {
                    if (row == 5 && column == 0)
                    {
                        cell = new Cell();
                    }
                    else
                    {
                        // Each label is passed through format string 46910 before it is placed in
                        // the cell.
                        cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46910), itemNames[itemIdx++]), font));
                    }
                }
                else                            // using column 1 and 3 for numbers
                {
                    if (!(row == 5 && column == 1))
                    {
                        cell = new Cell(new Phrase(items[valueIdx++], font));
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    }
                    else
                    {
                        cell = new Cell();
                    }
                }
                // NoWrap keeps each label and value on a single line.
                cell.NoWrap = true;
                tableContent.AddCell(cell);
            }
        }

        // set up the main table structure.
        tableMain.InsertTable(tableTitle);
        tableMain.InsertTable(tableContent);
        // The chained assignment sets both spacing and padding of the outer table to 1.
        tableMain.Cellspacing = tableMain.Cellpadding = 1.0f;
        // The table is appended at the document's current position, so the order of Build calls
        // sets the order of the tables on the page.
        Document.Add(tableMain);
    }

    #endregion Specification table

    #region Summary table

    /// <summary>
    /// Uses the same pair layout as the specification table, with nine values in a 4x5 grid of ten
    /// slots. Here the blank pair is the second one in the last row (row 4, columns 2 and 3), so
    /// row 4 shows only item 8, on the left.
    /// </summary>
    private static void BuildSummaryTable(string value0, string value1, string value2, string value3, string value4, string value5, string value6, string value7, string value8)
    {
        string[] items = new string[9];              // the items' values
        items[0] = value0;
        items[1] = value1;
        items[2] = value2;
        items[3] = value3;
        items[4] = value4;
        items[5] = value5;
        items[6] = value6;
        items[7] = value7;
        items[8] = value8;

        string[] itemNames = new string[9];
        itemNames[0] = Labels.vhj.ToString();
        itemNames[1] = Labels.vhw.ToString();
        itemNames[2] = Labels.vjm.ToString();
        itemNames[3] = Labels.vjr.ToString();
        itemNames[4] = Labels.vjn.ToString();
        itemNames[5] = Labels.vkp.ToString();
        itemNames[6] = Labels.vjc.ToString();
        itemNames[7] = Labels.uzp.ToString();
        itemNames[8] = Labels.vjp.ToString();

        Font font = new Font(ReportBaseFont, BodyFontSize, Font.NORMAL);

        // Setup a main table with one column and two rows
        Table tableMain = new Table(1, 2);

        // define a title row
        Table tableTitle = new Table(1, 1);

        // define the table containing content, four columns by five rows
        Table tableContent = new Table(4, 5);
        // Only the content table gets 1.5 spacing here; the outer table still gets 1.0 below.
        tableContent.Cellspacing = 1.5f;

        Cell cell = new Cell(new Phrase(Labels.vej.ToUpper(), font));
        cell.HorizontalAlignment = Element.ALIGN_CENTER;
        cell.BackgroundColor = Color.LIGHT_GRAY;
        tableTitle.AddCell(cell);

        int itemIdx = 0;
        int valueIdx = 0;
        for (int row = 0; row < 5; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                if (column % 2 == 0)            // using column 0 and 2 for text
                {
                    if (row == 4 && column == 2)
                    {
                        cell = new Cell();
                    }
                    else
                    {
                        cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46910), itemNames[itemIdx++]), font));
                    }
                }
                else                            // using column 1 and 3 for numbers
                {
                    if (!(row == 4 && column == 3))
                    {
                        cell = new Cell(new Phrase(items[valueIdx++], font));
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    }
                    else
                    {
                        cell = new Cell();
                    }
                }
                cell.NoWrap = true;
                tableContent.AddCell(cell);
            }
        }

        // set up the main table structure.
        tableMain.InsertTable(tableTitle);
        tableMain.InsertTable(tableContent);
        tableMain.Cellspacing = tableMain.Cellpadding = 1.0f;
        Document.Add(tableMain);
    }

    #endregion Summary table

    #region Rating table

    /// <summary>
    /// Builds a 3x5 grid. Row 0 holds a blank corner and two header sub-tables, each with a title
    /// and the three column names. Rows 1 to 4 each hold a row label followed by two three-cell
    /// sub-tables drawn from firstValues and secondValues. Both arrays need at least twelve
    /// entries: row r reads indexes 3r to 3r+2, so row 2 reads 6, 7 and 8.
    /// </summary>
    private static void BuildRatingTable(bool draretra, string[] firstValues, string[] secondValues)
    {
        string[] headers = new string[2];
        // The flag decides which second label goes with each header. When true, vdl is paired with
        // vhj and vap with vjm; when false, the two second labels trade places.
        if (draretra)
        {
            headers[0] = string.Format(StringTable.GetText2(46965), Labels.vdl.ToUpper(), Labels.vhj.ToString());
            headers[1] = string.Format(StringTable.GetText2(46965), Labels.vap.ToUpper(), Labels.vjm.ToString());
        }
        else
        {
            headers[0] = string.Format(StringTable.GetText2(46965), Labels.vdl.ToUpper(), Labels.vjm.ToString());
            headers[1] = string.Format(StringTable.GetText2(46965), Labels.vap.ToString(), Labels.vhj.ToString());
        }

        string[] columnNames = new string[3];
        columnNames[0] = Labels.viv.ToString();
        columnNames[1] = Labels.vkb.ToString();
        columnNames[2] = Labels.viz.ToString();

        string[] rowNames = new string[4];
        rowNames[0] = Labels.vdo.ToString();
        rowNames[1] = Labels.vgj.ToString();
        rowNames[2] = Labels.vmi.ToString();
        rowNames[3] = Labels.vbr.ToString();

        // Setup a main table with one column and two rows
        Table tableMain = new Table(1, 2);

        // define a title row
        Table tableTitle = new Table(1, 1);

        Table tableData = new Table(3, 5);
        // This empty cell fills column 0 of the first row, so the two header sub-tables land in
        // columns 1 and 2, above the value columns.
        tableData.AddCell(new Cell());         // blank corner cell

        Font font = new Font(ReportBaseFont, BodyFontSize, Font.NORMAL);
        Cell cell = new Cell(new Phrase(Labels.vfm.ToUpper(), font));
        cell.HorizontalAlignment = Element.ALIGN_CENTER;
        cell.BackgroundColor = Color.LIGHT_GRAY;
        tableTitle.AddCell(cell);

        for (int headerIdx = 0; headerIdx < 2; headerIdx++)
        {
            Table tableSub = new Table(1, 2);

            Table tableSubTitle = new Table(1, 1);
            Table tableSubData = new Table(3, 1);
            // The 1:1:3 widths are repeated in every value sub-table below, so the values line up
            // under their column names.
            tableSubData.Widths = new float[] { 1f, 1f, 3f };

            cell = new Cell(new Phrase(headers[headerIdx], font));
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            tableSubTitle.AddCell(cell);

            for (int column = 0; column < 3; column++)
            {
                cell = new Cell(new Phrase(columnNames[column], font));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                tableSubData.AddCell(cell);
            }

            tableSub.InsertTable(tableSubTitle);
            tableSub.InsertTable(tableSubData);
            tableData.InsertTable(tableSub);
        }

        for (int row = 0; row < 4; row++)
        {
            // The row label fills column 0; the two inserted tables then fill columns 1 and 2 of
            // the same row.
            cell = new Cell(new Phrase(string.Format(StringTable.GetText2(46910), rowNames[row]), font));
            tableData.AddCell(cell);

            Table tableFirst = new Table(3, 1);
            tableFirst.Widths = new float[] { 1f, 1f, 3f };
            for (int valueIdx = row * 3; valueIdx < row * 3 + 3; valueIdx++)
            {
                cell = new Cell(new Phrase(firstValues[valueIdx], font));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                tableFirst.AddCell(cell);
            }
            tableData.InsertTable(tableFirst);

            Table tableSecond = new Table(3, 1);
            tableSecond.Widths = new float[] { 1f, 1f, 3f };
            for (int valueIdx = row * 3; valueIdx < row * 3 + 3; valueIdx++)
            {
                cell = new Cell(new Phrase(secondValues[valueIdx], font));
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                tableSecond.AddCell(cell);
            }
            tableData.InsertTable(tableSecond);
        }

        tableMain.InsertTable(tableTitle);
        tableMain.InsertTable(tableData);
        tableMain.Cellspacing = tableMain.Cellpadding = 1.0f;
        Document.Add(tableMain);
    }

    #endregion Rating table

    #region Ask if the selected unit is DRARETRA certified

    /// <summary>
    /// Returns false when the form has no selected item; otherwise returns the IsDRARETRA flag of
    /// the selection's model combination.
    /// </summary>
    public static bool IsDraretraCombination(ExchangerDataForm form)
    {
        ModelOutput setting = form.GetSelectedItem();
        return setting != null && setting.Selection.ModelComb.IsDRARETRA;
    }

    #endregion Ask if the selected unit is DRARETRA certified

    /// <summary>
    /// ScaleToFit keeps the aspect ratio, so the logo fits within a 134x134-point box without
    /// distortion.
    /// </summary>
    public static Image LoadLogo()
    {
        Jpeg image = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.BitmapResource02);
        image.ScaleToFit(134f, 134f);
        return image;
    }

    /// <summary>
    /// Writes 7-point text at a baseline 10 points above the page bottom. The date is left-aligned
    /// 5 points from the left edge. The version is right-aligned at Document.Right plus RightMargin
    /// minus 5, which is the page's right edge minus 5. The text calls must stay between BeginText
    /// and EndText.
    /// </summary>
    private static void WriteFooter(PdfWriter writer, ExchangerDataForm form)
    {
        PdfContentByte c = writer.DirectContent;
        c.BeginText();
        c.SetFontAndSize(ReportBaseFont, 7f);

        PerformanceFactorSet factors = form.PrimaryLayout.PerformanceFactor;
        string strDate = DateTime.Today.ToShortDateString();

        // The date separator is swapped only when at least one of the three performance factors is
        // nonzero, so the printed date format changes with those factors. The first non-digit
        // character of the short date is taken as the separator. If the date has no non-digit
        // character, text 2011 is used instead. A separator equal to text 1183 is replaced with
        // text 3506; any other separator is replaced with text 1183.
        if (factors.FactorA != 0d || factors.FactorB != 0d || factors.FactorC != 0d)
        {
            string strChar = StringTable.GetText2(2011);
            for (int count = 0; count < strDate.Length; count++)
            {
                if (!char.IsDigit(strDate[count]))
                {
                    char ch = strDate[count];
                    strChar = ch.ToString();
                    break;
                }
            }

            if (strChar == StringTable.GetText2(1183))
                strDate = strDate.Replace(strChar, StringTable.GetText2(3506));
            else
                strDate = strDate.Replace(strChar, StringTable.GetText2(1183));
        }

        int spaceRight = 5;
        c.ShowTextAligned(PdfContentByte.ALIGN_LEFT, strDate, spaceRight, 10, 0);

        // The version shown is that of the entry assembly, not of this class's own assembly.
        string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
        c.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, version, Document.Right + Document.RightMargin - spaceRight, 10, 0);

        c.EndText();
    }

    /// <summary>
    /// Draws only when HeaderFooter is Logo. The image is scaled to 60% and its bottom is placed at
    /// the bottom margin. Its x is (page width - scaled width + 20) / 2, so for a 595-point page
    /// and a 200-point image, x = (595 - 200 + 20) / 2 = 207.5. A rule is stroked from x = 20 to
    /// the page width minus 20, five points above the image's top, and the image is then added.
    /// </summary>
    private static void DrawHeaderLine(PdfWriter writer)
    {
        HeaderFooterStyle ws = HeaderFooter;
        if (ws == HeaderFooterStyle.Logo)
        {
            PdfContentByte cb = writer.DirectContent;

            int spaceRight = 20;
            Jpeg image = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.BitmapResource21);
            image.ScalePercent(60);
            image.SetAbsolutePosition((Document.Right + Document.RightMargin - image.ScaledWidth + spaceRight) / 2, Document.BottomMargin);
            cb.MoveTo(spaceRight, image.AbsoluteY + image.ScaledHeight + 5);
            cb.LineTo(Document.Right + Document.RightMargin - spaceRight, image.AbsoluteY + image.ScaledHeight + 5);
            cb.Stroke();
            cb.AddImage(image);
        }
    }

    /// <summary>
    /// Maps the selected model's family code to report flags through GetModelType. Unlike
    /// IsDraretraCombination, it does not check for a missing selection, so the form must have a
    /// selected item.
    /// </summary>
    private static ReportFlags GetFamilyType(ExchangerDataForm form)
    {
        ModelOutput setting = form.GetSelectedItem();
        return GetModelType(setting.Selection.ModelComb.Model.FamilyCode.Code);
    }
}
