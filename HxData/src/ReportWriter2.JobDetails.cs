/*
 * Fills a platecoil report document with header and process rows: customer and job fields plus a
 * generated one-line description, a company block or a short date-and-version block, and
 * measurement and dimension rows. WriteReportBody sets a default title when the title is empty,
 * then calls the row writers in a fixed order, ending with BuildReport. Each row is added through
 * AddOption, keyed by a row-kind enum, with a string array that is usually a label followed by
 * unit and value texts. Quantities are converted into the active unit system's default units
 * before they are turned into text, and most labels come from StringTable lookups.
 */
using System;
using Measurements;

public static partial class ReportWriter2
{
    /// <summary>
    /// Adds one header row per job field; most rows pair a label plus a shared StringTable suffix
    /// with the customer value. The HeaderField key only chooses the slot, so for example the
    /// ProjectName slot carries the email and the Revision slot carries the quantity.
    /// </summary>
    private static void WriteJobSummary(PlatecoilDocument document, CalculationInput input, CalculationResult result, CustomerDetails customer)
    {
        document.AddOption(HeaderField.CompanyName, new string[] { Labels.Customer + StringTable.GetText2(35093), customer.CompanyName });
        document.AddOption(HeaderField.Date, new string[] { Labels.Date + StringTable.GetText2(35093), DateTime.Today.ToShortDateString() });
        document.AddOption(HeaderField.UserName, new string[] { StringTable.GetText2(2013), customer.Reference });
        document.AddOption(HeaderField.Reference, new string[] { Labels.Contact + StringTable.GetText2(35093), customer.ContactName });
        document.AddOption(HeaderField.ProjectName, new string[] { Labels.Email + StringTable.GetText2(35093), customer.Email });
        // The Order row is always written with an empty value.
        document.AddOption(HeaderField.Quotation, new string[] { Labels.Order + StringTable.GetText2(35093), "" });
        document.AddOption(HeaderField.Location, new string[] { Labels.Telephone + StringTable.GetText2(35093), customer.Phone });
        document.AddOption(HeaderField.Revision, new string[] { Labels.Quantity + StringTable.GetText2(35093), input.Quantity.ToString() });
        // The model name comes from PageModel, not from the calculation input.
        document.AddOption(HeaderField.SlabSize, new string[] { Labels.Model + StringTable.GetText2(35093), PageModel.ModelName });

        // Stays empty unless one of the thickness checks below matches.
        string thicknessNote = "";
        // Only these four millimetre thicknesses, to four decimals, get a note; any other
        // converted value leaves thicknessNote empty and the description carries nothing in that
        // slot.
        if (Math.Round(result.CoilThickness.Convert(LengthType.MilliMeter), 4) != 3.4163)
        {
            // Each branch repeats the conversion and the rounding, so a value such as 2.65684 mm
            // rounds to 2.6568 and matches exactly here.
            if (Math.Round(result.CoilThickness.Convert(LengthType.MilliMeter), 4) == 2.6568)
            {
                thicknessNote = StringTable.GetText2(47358);
            }
            else if (Math.Round(result.CoilThickness.Convert(LengthType.MilliMeter), 4) == 1.8974)
            {
                thicknessNote = StringTable.GetText2(47364);
            }
            else if (Math.Round(result.CoilThickness.Convert(LengthType.MilliMeter), 4) == 1.5189)
            {
                thicknessNote = StringTable.GetText2(47370);
            }
        }
        else
        {
            thicknessNote = StringTable.GetText2(47352);
        }

        // Length and width are rounded to two places in the active length unit, so 1.23456 prints
        // as 1.23; the platecoil count comes last.
        string description = string.Format(StringTable.GetText2(47376),
                                           input.Style.Label.Replace(StringTable.GetText2(47087), string.Empty).Trim(),
                                           input.IsBoxAnneal ? StringTable.GetText2(24548) : StringTable.GetText2(10202),
                                           thicknessNote,
                                           input.PlatecoilMatlCode.defaultLabel,
                                           Math.Round(result.PlatecoilLength.Convert(ActiveUnitSystem.DefaultLength), 2),
                                           Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength),
                                           Math.Round(result.PlatecoilWidth.Convert(ActiveUnitSystem.DefaultLength), 2),
                                           Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength),
                                           result.PlateCount);

        // The description built above has one StringTable substring removed from the style label
        // before trimming, and picks one of two texts by IsBoxAnneal. It is placed in the Model
        // slot under the Description label.
        document.AddOption(HeaderField.Model, new string[] { Labels.Description + StringTable.GetText2(35093), description });
    }

    /// <summary>
    /// Writes the company block in one of two ways. The Cybera style converts a bitmap resource and
    /// adds only the publish date and version before returning, so it gets no title, name or
    /// address rows. Every other style writes the full block and then the same date and version
    /// rows.
    /// </summary>
    private static void WriteCompanyHeader(PlatecoilDocument document, CalculationInput input, CalculationResult result, CustomerDetails customer)
    {
        if (HeaderFooter == IxdeTec.OutputReport.HeaderFooterStyle.Cybera)
        {
            // The converted image is not kept or added to the document in this method.
            ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.BitmapResource21);
            document.AddOption(CompanyRowKind.PublishDate, new string[] { DateTime.Today.ToShortDateString() });
            // The version text comes from the entry assembly's name, so it reflects the running
            // program rather than this class's assembly.
            document.AddOption(CompanyRowKind.Version, new string[] { System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString() });
            return;
        }

        document.AddOption(CompanyRowKind.Title, new string[] { string.Format(StringTable.GetText2(45782), Labels.CompanyTitle, Labels.CompanySubtitle) });

        IxdeTec.Data.Company company = IxdeTec.Data.Company.Companies[CompanyId.Local];
        document.AddOption(CompanyRowKind.Name, new string[] { company.companyName });
        // Each optional company field is added only when it is neither null nor empty, so missing
        // address parts leave no blank rows.
        if (!string.IsNullOrEmpty(company.address1))
        {
            document.AddOption(CompanyRowKind.Address, new string[] { company.address1 });
        }
        if (!string.IsNullOrEmpty(company.city))
        {
            document.AddOption(CompanyRowKind.City, new string[] { company.city });
        }
        if (!string.IsNullOrEmpty(company.state))
        {
            document.AddOption(CompanyRowKind.State, new string[] { company.state });
        }
        if (!string.IsNullOrEmpty(company.postalCode))
        {
            document.AddOption(CompanyRowKind.PostalCode, new string[] { company.postalCode });
        }
        if (!string.IsNullOrEmpty(company.phone))
        {
            // Phone, fax and email rows carry a label and a value, while the address rows carry
            // only the value.
            document.AddOption(CompanyRowKind.Phone, new string[] { Labels.Phone, company.phone });
        }
        if (!string.IsNullOrEmpty(company.fax))
        {
            document.AddOption(CompanyRowKind.Fax, new string[] { Labels.Fax, company.fax });
        }
        if (!string.IsNullOrEmpty(company.email))
        {
            document.AddOption(CompanyRowKind.Email, new string[] { Labels.Email, company.email });
        }

        // Date and version are added last, after whichever company rows were written.
        string publishDate = DateTime.Today.ToShortDateString();
        string version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        document.AddOption(CompanyRowKind.PublishDate, new string[] { publishDate });
        document.AddOption(CompanyRowKind.Version, new string[] { version });
    }

    /// <summary>
    /// Sets up the title, then adds the report sections in a fixed order: measurement rows, fluid
    /// summary, dimension rows, fluid report, and finally BuildReport.
    /// </summary>
    private static void WriteReportBody(PlatecoilDocument document, CalculationInput input, CalculationResult result, ReportOptionsForm options)
    {
        // Only an empty title is replaced; a null title fails this comparison and is left as it
        // is.
        if (document.Specification.Title == string.Empty)
        {
            document.Specification.Title = Labels.DefaultTitle;
        }

        WriteMeasurementRows(document, result, input);
        WriteFluidSummary(document, result, input, options);
        WriteDimensionRows(document, result, input);
        WriteFluidReport(document, result, input, options);
        BuildReport(document, result, input, options);
    }

    private static void WriteMeasurementRows(PlatecoilDocument document, CalculationResult result, CalculationInput input)
    {
        string initialValue, temperatureUnit;
        string mediaInletValue, mediaInletUnit;
        string finalValue, finalUnit;
        string mediaOutletValue, mediaOutletUnit;
        string loadValue, loadUnit;
        string flowValue, flowUnit;

        // Each call splits a quantity into value text and unit text. Only the initial
        // temperature's unit is shown in the Temperatures row, and the final temperature's unit is
        // reused later for steam.
        FormatMeasurementUnits(input.InitialTemperature, StringTable.GetText2(24233), out initialValue, out temperatureUnit);
        FormatMeasurementUnits(input.MediaInletTemperature, StringTable.GetText2(24233), out mediaInletValue, out mediaInletUnit);
        FormatMeasurementUnits(input.FinalTemperature, StringTable.GetText2(24233), out finalValue, out finalUnit);
        FormatMeasurementUnits(input.MediaOutletTemperature, StringTable.GetText2(24233), out mediaOutletValue, out mediaOutletUnit);
        FormatMeasurementUnits(input.HeatLoad, StringTable.GetText2(24233), out loadValue, out loadUnit);
        FormatMeasurementUnits(input.FlowRate, StringTable.GetText2(24233), out flowValue, out flowUnit);

        // The heading has five cells and the Temperatures row six: label, unit, then initial,
        // final, media inlet and media outlet values under the heading's columns.
        document.Process.AddOption(MeasureRowKind.Heading, new string[] { Labels.Process.ToUpper(), StringTable.GetText2(47413), StringTable.GetText2(47422), Labels.Inlet, Labels.Outlet });
        document.Process.AddOption(MeasureRowKind.Temperatures, new string[] { Labels.Temperature, temperatureUnit, initialValue, finalValue, mediaInletValue, mediaOutletValue });
        document.Process.AddOption(MeasureRowKind.HeatLoad, new string[] { StringTable.GetText2(47429), loadUnit, loadValue });

        // The flow row is left out entirely when the flow rate value is open.
        if (!input.FlowRate.IsValueOpen)
        {
            document.Process.AddOption(MeasureRowKind.FlowRate, new string[] { StringTable.GetText2(47449), flowUnit, flowValue });
        }

        if (input.HasTankDimensions)
        {
            // Tank height is converted but not rounded, unlike the steam values below, which are
            // rounded to two places.
            document.Process.AddOption(MeasureRowKind.TankHeight, new string[] { StringTable.GetText2(47462), Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength), input.TankHeight.Convert(ActiveUnitSystem.DefaultLength).ToString() });
            document.Process.AddOption(MeasureRowKind.TankCount, new string[] { StringTable.GetText2(47480), StringTable.GetText2(47495), input.TankCount.ToString() });
        }

        if (input.HasSteamSupply)
        {
            // The steam temperature is converted to the default temperature unit but labelled with
            // finalUnit from the formatting above.
            document.Process.AddOption(MeasureRowKind.SteamTemperature, new string[] { StringTable.GetText2(47499), finalUnit, Math.Round(input.SteamTemperature.Convert(ActiveUnitSystem.DefaultTemperature), 2).ToString() });
            document.Process.AddOption(MeasureRowKind.SteamFlow, new string[] { StringTable.GetText2(47522), Measurement<MassFlowType, MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow), Math.Round(input.SteamFlow.Convert(ActiveUnitSystem.DefaultMassFlow), 2).ToString() });
        }
    }

    /// <summary>
    /// Writes the dimension section: heading, flow type, plate size, one connections row whose
    /// layout depends on the conversion mode, and the finish.
    /// </summary>
    private static void WriteDimensionRows(PlatecoilDocument document, CalculationResult result, CalculationInput input)
    {
        string sizeValue, sizeUnit;
        string firstText = string.Empty;
        string secondText = string.Empty;
        string thirdText = string.Empty;
        string lengthUnit = Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength);
        bool hasConnectionTitle = false;
        ConversionMode mode = input.Mode;
        string flowType = FlowTypeResolver.GetName(mode);

        FormatMeasurementUnits(input.PlateSize, StringTable.GetText2(24233), out sizeValue, out sizeUnit);

        // The dual modes and Triple fill the first and second texts in order, and only Triple also
        // fills the third. A mode matching none of the branches leaves all three texts empty and
        // uses the untitled layout below.
        if (mode == ConversionMode.Dual || mode == ConversionMode.DualParallel || mode == ConversionMode.DualCrossed || mode == ConversionMode.Triple)
        {
            FormatMeasurement(input.FirstConnection, StringTable.GetText2(24233), out firstText);
            FormatMeasurement(input.SecondConnection, StringTable.GetText2(24233), out secondText);
            if (mode == ConversionMode.Triple)
            {
                FormatMeasurement(input.ThirdConnection, StringTable.GetText2(24233), out thirdText);
            }
            hasConnectionTitle = true;
        }
        else if (mode == ConversionMode.Single)
        {
            // Single swaps the connections: the first connection's text goes into secondText and
            // the second's into firstText.
            FormatMeasurement(input.FirstConnection, StringTable.GetText2(24233), out secondText);
            FormatMeasurement(input.SecondConnection, StringTable.GetText2(24233), out firstText);
            FormatMeasurement(input.ThirdConnection, StringTable.GetText2(24233), out thirdText);
            hasConnectionTitle = false;
        }
        else if (mode == ConversionMode.Return)
        {
            // Return never fills firstText, so it stays empty.
            FormatMeasurement(input.SecondConnection, StringTable.GetText2(24233), out secondText);
            FormatMeasurement(input.ThirdConnection, StringTable.GetText2(24233), out thirdText);
            hasConnectionTitle = true;
        }

        string finish = input.IsPolished ? StringTable.GetText2(46675) : StringTable.GetText2(46679);

        document.Process.AddOption(DimensionRowKind.Heading, new string[] { StringTable.GetText2(47543) });
        document.Process.AddOption(DimensionRowKind.FlowType, new string[] { StringTable.GetText2(47559), flowType });
        document.Process.AddOption(DimensionRowKind.Size, new string[] { StringTable.GetText2(37411), sizeUnit, sizeValue });

        if (hasConnectionTitle)
        {
            string title = StringTable.GetText2(47569);
            if (mode == ConversionMode.Triple)
            {
                // Triple appends to the base title, while Return replaces it outright.
                title += StringTable.GetText2(47585);
            }
            else if (mode == ConversionMode.Return)
            {
                title = StringTable.GetText2(47598);
            }

            // The separator is added only after a non-empty first text. For Return the empty first
            // text therefore gets no leading separator; for Dual, "2" becomes "2" plus the
            // separator before "3".
            if (firstText != "")
            {
                firstText += StringTable.GetText2(2011);
            }

            // The third part, with its separator in front, is used only for Triple or Return; the
            // dual modes pass an empty string.
            string thirdPart = (mode == ConversionMode.Triple || mode == ConversionMode.Return) ? StringTable.GetText2(2011) + thirdText : "";
            document.Process.AddOption(DimensionRowKind.Connections, new string[] { title, lengthUnit, string.Format(StringTable.GetText2(47623), firstText, secondText, thirdPart) });
        }
        else
        {
            // Single and any unmatched mode use a different label and format string, and all three
            // texts are passed without separators.
            document.Process.AddOption(DimensionRowKind.Connections, new string[] { StringTable.GetText2(47633), lengthUnit, string.Format(StringTable.GetText2(47653), firstText, secondText, thirdText) });
        }

        // The finish text is one of two StringTable entries, chosen by IsPolished.
        document.Process.AddOption(DimensionRowKind.Finish, new string[] { StringTable.GetText2(47665), finish });
    }
}
