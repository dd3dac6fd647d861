/*
 * Turns heat-exchanger inputs and costing results into the measurements rows of a report summary,
 * and supplies the fonts and PDF tables that the rest of ReportBuilder uses.
 * WriteMeasurementsSection converts each quantity to the active unit system and formats it with
 * format strings taken from StringTable. It then appends the rows to report.SummaryBlock in a
 * fixed order. When options.vai is set, it also classifies the tube fluid into a CE category and
 * module. The font properties cache one BaseFont per current LCID, and the two table helpers lay
 * out localized label and value pairs in PrimaryFont and add them straight to Document.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

public static partial class ReportBuilder
{
    /// <summary>
    /// Appends the rows in this order: heading, material and gauge, count, dimensions, volume,
    /// pressure, temperature range, mass, and description. The module row is added last, only when
    /// options.vai is true.
    /// </summary>
    private static void WriteMeasurementsSection(PlatecoilReport report, PlatecoilCosting costing, ExchangerInputs inputs, CalculationOptions options)
    {
        string materialLabel = costing.PlateMatlCode.defaultLabel;
        string pressureUnit;
        string temperatureUnit;
        string designPressureText;
        string designTemperatureText;
        string minimumTemperatureText;
        string volumeUnit;
        string gaugeLabel;
        double designPressureValue;
        double designTemperatureValue;
        double minimumTemperatureValue;
        Measurements.Temperature minimumTemperature;
        Measurements.Temperature shellTemperature;

        // The unit names are computed once and then reused as the unit column of the rows below,
        // so the numbers and their labels always use the same unit system.
        pressureUnit = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(ActiveUnitSystem.DefaultPressuresGauge);
        temperatureUnit = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
        designPressureValue = inputs.DesignPressure.Convert(ActiveUnitSystem.DefaultPressuresGauge);
        // Format 24497 is shared by pressure, both temperatures and plate volume, while the masses
        // use format 46052.
        designPressureText = designPressureValue.ToString(StringTable.tne(24497));
        designTemperatureValue = inputs.DesignTemperature.Convert(ActiveUnitSystem.DefaultTemperature);
        designTemperatureText = designTemperatureValue.ToString(StringTable.tne(24497));
        // The minimum temperature starts at -20 °F and is lowered only if the colder shell
        // temperature is below it, using the Temperature < operator. With inlet 10 °F and outlet
        // 50 °F, shellTemperature is 10 °F and the minimum stays -20 °F. With an inlet of -40 °F,
        // the minimum becomes -40 °F.
        minimumTemperature = new Measurements.Temperature(Measurements.TemperatureType.Fahrenheit, -20d);
        shellTemperature = (inputs.ShellInletTemperature < inputs.ShellOutletTemperature) ? inputs.ShellInletTemperature : inputs.ShellOutletTemperature;
        minimumTemperature = (shellTemperature < minimumTemperature) ? shellTemperature : minimumTemperature;
        minimumTemperatureValue = minimumTemperature.Convert(ActiveUnitSystem.DefaultTemperature);
        minimumTemperatureText = minimumTemperatureValue.ToString(StringTable.tne(24497));
        volumeUnit = Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.ToString(ActiveUnitSystem.DefaultVolume);
        gaugeLabel = "";
        // The thickness in millimetres is rounded to four decimals, the precision of these four
        // values, before the match; any other thickness leaves gaugeLabel empty, and the
        // material row is still formatted with it.
        if (Math.Round(costing.Thickness.Convert(Measurements.LengthType.MilliMeter), 4) == 3.4163)
        {
            gaugeLabel = StringTable.tne(47686);
        }
        else if (Math.Round(costing.Thickness.Convert(Measurements.LengthType.MilliMeter), 4) == 2.6568)
        {
            gaugeLabel = StringTable.tne(47692);
        }
        else if (Math.Round(costing.Thickness.Convert(Measurements.LengthType.MilliMeter), 4) == 1.8974)
        {
            gaugeLabel = StringTable.tne(47698);
        }
        else if (Math.Round(costing.Thickness.Convert(Measurements.LengthType.MilliMeter), 4) == 1.5189)
        {
            gaugeLabel = StringTable.tne(47704);
        }

        // The section heading is the localized text, upper-cased.
        report.SummaryBlock.AddRows(RowKind.ReportHeading, new string[] { Localizer.LocalizedText058.ToUpper() });
        // Both branches write the same four row kinds from the same values; only the label string
        // IDs differ.
        if (inputs.IsDoublePipe == true)
        {
            report.SummaryBlock.AddRows(RowKind.BasicDataHeading, new string[] { StringTable.tne(48124), string.Format(StringTable.tne(45983), materialLabel, gaugeLabel) });
            report.SummaryBlock.AddRows(RowKind.DimensionForFill, new string[] { StringTable.tne(48155), costing.PlatecoilCount.ToString() });
            // Width and height are converted to the default length unit and rounded to two
            // decimals each before format 48202 joins them into one cell.
            report.SummaryBlock.AddRows(RowKind.BasicDataVolume, new string[] { StringTable.tne(48173), Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength), string.Format(StringTable.tne(48202), Math.Round(costing.Width.Convert(ActiveUnitSystem.DefaultLength), 2), Math.Round(costing.Height.Convert(ActiveUnitSystem.DefaultLength), 2)) });
            report.SummaryBlock.AddRows(RowKind.ContainerVolume, new string[] { StringTable.tne(48212), volumeUnit, costing.PlateVolume.Convert(ActiveUnitSystem.DefaultVolume).ToString(StringTable.tne(24497)) });
        }
        else
        {
            report.SummaryBlock.AddRows(RowKind.BasicDataHeading, new string[] { StringTable.tne(48240), string.Format(StringTable.tne(45983), materialLabel, gaugeLabel) });
            report.SummaryBlock.AddRows(RowKind.DimensionForFill, new string[] { StringTable.tne(48271), costing.PlatecoilCount.ToString() });
            report.SummaryBlock.AddRows(RowKind.BasicDataVolume, new string[] { StringTable.tne(48289), Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength), string.Format(StringTable.tne(48202), Math.Round(costing.Width.Convert(ActiveUnitSystem.DefaultLength), 2), Math.Round(costing.Height.Convert(ActiveUnitSystem.DefaultLength), 2)) });
            report.SummaryBlock.AddRows(RowKind.ContainerVolume, new string[] { StringTable.tne(48318), volumeUnit, costing.PlateVolume.Convert(ActiveUnitSystem.DefaultVolume).ToString(StringTable.tne(24497)) });
        }
        report.SummaryBlock.AddRows(RowKind.BasicDataPressure, new string[] { StringTable.tne(48346), pressureUnit, designPressureText });
        // Format 45983 pairs two values in one cell. It is also used for material with gauge and
        // for plate mass with total mass, so here the cell shows the minimum temperature and then
        // the design temperature.
        report.SummaryBlock.AddRows(RowKind.BasicDataTemperature, new string[] { Localizer.LocalizedText379, temperatureUnit, string.Format(StringTable.tne(45983), minimumTemperatureText, designTemperatureText) });

        string massUnit = Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(ActiveUnitSystem.DefaultMass);
        double plateMass = costing.PlateMass.Convert(ActiveUnitSystem.DefaultMass);
        string plateMassText = plateMass.ToString(StringTable.tne(46052));
        double totalMass = costing.TotalMass.Convert(ActiveUnitSystem.DefaultMass);
        string totalMassText = totalMass.ToString(StringTable.tne(46052));
        report.SummaryBlock.AddRows(RowKind.BasicDataMass, new string[] { Localizer.LocalizedText380, massUnit, string.Format(StringTable.tne(45983), plateMassText, totalMassText) });
        report.SummaryBlock.AddRows(RowKind.BasicDataDescription, new string[] { Localizer.LocalizedText381, inputs.Description });

        // With options.vai false, the section ends after the description row and no CE module row
        // is written.
        if (!options.vai)
        {
            return;
        }

        // The CE classification works in litres and bar gauge. The product passed on is pressure
        // times volume; for example, 10 barg and 50 L give 500. The volume comes from the shell,
        // while the fluid and its operating pressure come from the tube side.
        Measurements.Pressure designPressure = inputs.DesignPressure;
        double shellVolume = inputs.ShellVolume.Convert(Measurements.VolumeType.Liters);
        double pressureBarGauge = designPressure.Convert(Measurements.PressureType.BarGauge);
        double pressureVolumeProduct = pressureBarGauge * shellVolume;
        IxdeTec.CeCategory category = CeCategoryClassifier.ClassifyByGroup(inputs.TubeFluid, inputs.TubeFluid.OperatingPressure, shellVolume, pressureBarGauge, pressureVolumeProduct);
        IxdeTec.Module module;
        // Category mapping: SEP gives SEP, Category1 gives A, and Category2 gives A1. Any other
        // category gives B_D when IsPressureWithinLimits holds, and G otherwise.
        if (category == IxdeTec.CeCategory.SEP)
        {
            module = IxdeTec.Module.SEP;
        }
        else if (category == IxdeTec.CeCategory.Category1)
        {
            module = IxdeTec.Module.A;
        }
        else if (category == IxdeTec.CeCategory.Category2)
        {
            module = IxdeTec.Module.A1;
        }
        else if (IsPressureWithinLimits(costing, inputs, designPressure))
        {
            module = IxdeTec.Module.B_D;
        }
        else
        {
            module = IxdeTec.Module.G;
        }

        // The result cell shows the category name and module name combined by format 47097.
        report.SummaryBlock.AddRows(RowKind.ResultModule, new string[] { Localizer.LocalizedText029, string.Format(StringTable.tne(47097), CeCategoryClassifier.CategoryName(category), CeCategoryClassifier.ModuleName(module)) });
    }

    /// <summary>
    /// True only when ReportHeaderStyle equals the Dorrevia header/footer style.
    /// </summary>
    public static bool IsDorreviaStyle
    {
        get
        {
            return (ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Dorrevia);
        }
    }

    public static bool IsCyberaStyle
    {
        get
        {
            return (ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Cybera);
        }
    }

    /// <summary>
    /// Reloads the font only when the current LCID differs from the cached id, so a language change
    /// triggers a new CreateFont and repeated reads reuse primaryBaseFont. The path is an
    /// environment variable's value followed by a file name. If that file is missing, the fallback
    /// file name 48363 is used. The font is created with embedding off.
    /// </summary>
    public static BaseFont PrimaryFont
    {

        get
        {
            if (cachedPrimaryFontId != Localizer.CurrentLcid)
            {
                cachedPrimaryFontId = Localizer.CurrentLcid;
                if (File.Exists(String.Concat(Environment.GetEnvironmentVariable(StringTable.tne(24317)), StringTable.tne(24328))))
                {
                    primaryBaseFont = BaseFont.CreateFont(String.Concat(Environment.GetEnvironmentVariable(StringTable.tne(24317)), StringTable.tne(24328)), GetFontFileName(), false);
                }
                else
                {
                    primaryBaseFont = BaseFont.CreateFont(String.Concat(Environment.GetEnvironmentVariable(StringTable.tne(24317)), StringTable.tne(48363)), GetFontFileName(), false);
                }
            }
            return primaryBaseFont;
        }
    }

    /// <summary>
    /// Returns the Encoding of the CultureItem for the current LCID, which both font properties
    /// pass to BaseFont.CreateFont as its encoding argument.
    /// </summary>
    private static string GetFontFileName()
    {
        CultureItem culture = CultureItem.GetCultureById(Localizer.CurrentLcid);
        return culture.Encoding;
    }


    /// <summary>
    /// Follows the same caching as PrimaryFont but with its own cached id. It checks the same
    /// preferred file as PrimaryFont and differs only in the fallback file name, 48381.
    /// </summary>
    public static BaseFont SecondaryFont
    {
        get
        {
            if (cachedSecondaryFontId != Localizer.CurrentLcid)
            {
                cachedSecondaryFontId = Localizer.CurrentLcid;
                if (File.Exists(String.Concat(Environment.GetEnvironmentVariable(StringTable.tne(24317)), StringTable.tne(24328))))
                {
                    secondaryBaseFont = BaseFont.CreateFont(String.Concat(Environment.GetEnvironmentVariable(StringTable.tne(24317)), StringTable.tne(24328)), GetFontFileName(), false);
                }
                else
                {
                    secondaryBaseFont = BaseFont.CreateFont(String.Concat(Environment.GetEnvironmentVariable(StringTable.tne(24317)), StringTable.tne(48381)), GetFontFileName(), false);
                }
            }
            return secondaryBaseFont;
        }
    }

    /// <summary>
    /// Sets the first 30 elements of both arrays to string.Empty through a chained assignment. Both
    /// arrays need at least 30 elements, or the loop throws IndexOutOfRangeException.
    /// </summary>
    private static void FillWithEmptyStrings(string[] first, string[] second)
    {
        int index = 0;
        while (index < 30)
        {
            string empty = (second[index] = string.Empty);
            first[index] = empty;
            index += 1;
        }
    }


    /// <summary>
    /// Ignores form and always returns an empty string.
    /// </summary>
    public static string GetEmptyLabel(FittingFilterForm form)
    {
       return String.Empty;
    }

    /// <summary>
    /// Builds a 4-column, 4-row table where columns 0 and 2 hold labels and columns 1 and 3 hold
    /// values. The values array interleaves left and right arguments so that valueIndex can advance
    /// row by row. For example, row 1 reads labels[2], leftRow2, labels[3], rightRow2.
    /// </summary>
    private static void AddSpecificationTable(string leftRow1, string leftRow2, string leftRow3, string leftRow4, string rightRow1, string rightRow2, string rightRow3, string rightRow4)
    {
        string[] values;
        string[] labels;

        Table table;
        float[] widths;
        int valueIndex;
        int labelIndex;
        Font font;
        int row;
        values = new String[8];

        values[0] = leftRow1;
        values[1] = rightRow1;
        values[2] = leftRow2;
        values[3] = rightRow2;
        values[4] = leftRow3;
        values[5] = rightRow3;
        values[6] = leftRow4;
        values[7] = rightRow4;
        labels = new String[8];
        labels[0] = Localizer.LocalizedText066.ToString();
        labels[1] = Localizer.LocalizedText081.ToString();
        labels[2] = Localizer.LocalizedText262.ToString();
        labels[3] = Localizer.LocalizedText276.ToString();
        labels[4] = Localizer.LocalizedText266.ToString();
        labels[5] = Localizer.LocalizedText068.ToString();
        labels[6] = Localizer.LocalizedText137.ToString();
        labels[7] = Localizer.LocalizedText145.ToString();
        table = new Table(4, 4);
        table.Cellspacing = 1.5f;
        // The widths are relative, so the label columns are narrower than the value columns.
        widths = new float[] { 0.3f, 1f, 0.4f, 1f };
        table.Widths = widths;
        font = new Font(PrimaryFont, FontSize, Font.NORMAL);
        valueIndex = 0;
        labelIndex = 0;
        for (row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                Cell cell;

                if (column % 2 == 0)
                {
                    // Each label is wrapped by format 48401. Labels in column 2 are right-aligned
                    // so they sit against the right-hand value column.
                    cell = new Cell(new Phrase(String.Format(StringTable.tne(48401), labels[labelIndex++]), font));
                    if (column == 2)
                    {
                        cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    }
                }
                else
                {
                    cell = new Cell(new Phrase(values[valueIndex++], font));
                }
                cell.NoWrap = true;
                table.AddCell(cell);
            }
        }
        // Cell padding is set after the cells are added, just before the table is written to
        // Document.
        table.Cellpadding = 0.5f;
        Document.Add(table);
    }

    /// <summary>
    /// Builds a 4-column, 3-row table holding five labels and five values. Row 0 holds label 0,
    /// value1, label 1 and value2; row 1 holds label 2, value3, label 3 and value4. Row 2 holds
    /// label 4, value5, a blank cell and values[5], which is empty, so the sixth slot stays empty.
    /// </summary>
    private static void AddThreeRowTable(string value1, string value2, string value3, string value4, string value5)
    {
        string[] values;
        string[] labels;

        Table table;
        float[] widths;
        int valueIndex;
        int labelIndex;
        Font font;
        int row;

        values = new String[6];
        values[0] = value1;
        values[1] = value2;
        values[2] = value3;
        values[3] = value4;
        values[4] = value5;
        values[5] = string.Empty;
        labels = new String[5];
        labels[0] = Localizer.LocalizedText259.ToString();
        labels[1] = Localizer.LocalizedText191.ToString();
        labels[2] = Localizer.LocalizedText161.ToString();
        labels[3] = Localizer.LocalizedText333.ToString();
        labels[4] = Localizer.LocalizedText115.ToString();
        table = new Table(4, 3);
        table.Cellspacing = 1.5f;
        widths = new float[] { 0.5f, 1f, 0.5f, 1f };
        table.Widths = widths;
        // Default cell borders are white, so label cells show no visible border. In iText border
        // bits, 13 is TOP, LEFT and RIGHT for the table frame.
        table.DefaultCellBorderColor = iTextSharp.text.Color.WHITE;
        table.Border = 13;
        font = new Font(PrimaryFont, FontSize, Font.NORMAL);
        valueIndex = 0;
        labelIndex = 0;
        for (row = 0; row < 3; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                Cell cell;

                if (column % 2 == 0)
                {
                    // The fifth label slot has no label, so labelIndex stops at 5 and never runs
                    // past the labels array.
                    if (row == 2 && column == 2)
                    {
                        cell = new Cell();
                    }
                    else
                    {
                        cell = new Cell(new Phrase(string.Format(StringTable.tne(48401), labels[labelIndex++]), font));
                    }
                }
                else
                {
                    cell = new Cell(new Phrase(values[valueIndex++], font));
                    cell.HorizontalAlignment = Element.ALIGN_CENTER;
                    cell.BorderColor = iTextSharp.text.Color.BLACK;
                    // Value cells are centred and get black borders on TOP and BOTTOM (3), which
                    // sets them off from the borderless labels.
                    cell.Border = 3;
                }
                cell.NoWrap = true;
                table.AddCell(cell);
            }
        }
        // Sets both padding and spacing to 1, replacing the 1.5 spacing set earlier, before the
        // table is added to Document.
        table.Cellpadding = (table.Cellspacing = 1f);
        Document.Add(table);
    }
}
