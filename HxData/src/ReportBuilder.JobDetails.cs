/*
 * Fills a PlatecoilReport with job details, a company header and measurement sections, drawing on
 * the exchanger inputs, the costing result and the customer info. Each writer adds labelled rows
 * through report.AddFormat or report.SummaryBlock.AddRows, keyed by a section or row enum, so each
 * value is tied to a named slot. WriteMeasurements sets a default section title and then calls the
 * section writers in a fixed order. Lengths, temperatures and mass flows are converted to the
 * active unit system before formatting, and their unit labels come from Measurement.ToString. The
 * date comes from DateTime.Today and the version from the entry assembly.
 */
using System;
using System.Linq;
using System.Text;
using Measurements;

public static partial class ReportBuilder
{
    // Job details: customer, date, address, reference and plate description
    private static void WriteJobDetails(PlatecoilReport report, ExchangerInputs inputs, PlatecoilCosting costing, CustomerInfoViewModel customer)
    {
        // Each row is a two-element array: a localized label joined with the same trailing string,
        // then the customer or input value.
        report.AddFormat(SectionKind.Customer, new string[] { string.Concat(Localizer.LocalizedText066, StringTable.tne(35461)), customer.CompanyName });
        // ToShortDateString follows the current culture's short date pattern, so the printed date
        // format depends on the machine's settings.
        report.AddFormat(SectionKind.Date, new string[] { string.Concat(Localizer.LocalizedText068, StringTable.tne(35461)), DateTime.Today.ToShortDateString() });
        report.AddFormat(SectionKind.Address, new string[] { StringTable.tne(2013), customer.FullAddress });
        report.AddFormat(SectionKind.Reference, new string[] { string.Concat(Localizer.LocalizedText263, StringTable.tne(35461)), customer.ReferenceNumber });
        report.AddFormat(SectionKind.Email, new string[] { string.Concat(Localizer.LocalizedText080, StringTable.tne(35461)), customer.Email });
        report.AddFormat(SectionKind.Contact, new string[] { string.Concat(Localizer.LocalizedText136, StringTable.tne(35461)), "" });
        report.AddFormat(SectionKind.Rfq, new string[] { string.Concat(Localizer.LocalizedText067, StringTable.tne(35461)), customer.Rfq });
        report.AddFormat(SectionKind.Passes, new string[] { string.Concat(Localizer.LocalizedText274, StringTable.tne(35461)), inputs.PassCount.ToString() });
        report.AddFormat(SectionKind.Initials, new string[] { string.Concat(Localizer.LocalizedText315, StringTable.tne(35461)), PlatecoilRemark.DefaultInitials });

        // Gauge from plate thickness
        string gauge = "";
        // Thickness is converted to millimetres whatever the active unit system is, so the fixed
        // comparisons below do not depend on the user's units.
        double thicknessMm = Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4);
        // The value is rounded to four decimals, the precision of these four millimetre values,
        // before the equality match. Any other thickness leaves the gauge empty and
        // the description gets a blank slot.
        if (thicknessMm == 3.4163)
            gauge = StringTable.tne(47686);
        else if (thicknessMm == 2.6568)
            gauge = StringTable.tne(47692);
        else if (thicknessMm == 1.8974)
            gauge = StringTable.tne(47698);
        else if (thicknessMm == 1.5189)
            gauge = StringTable.tne(47704);

        // Plate
        string plateString = string.Format(StringTable.tne(47710), new object[] {
            inputs.ThermalResults.Message.Replace(StringTable.tne(47421), string.Empty).Trim(),
            inputs.IsLocked ? StringTable.tne(24921) : StringTable.tne(10208),
            gauge,
            inputs.PlatecoilMatlCode.defaultLabel,
            Math.Round(costing.Width.Convert(ActiveUnitSystem.DefaultLength), 2),
            Measurements.Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength),
            Math.Round(costing.Height.Convert(ActiveUnitSystem.DefaultLength), 2),
            Measurements.Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength),
            costing.PlatecoilCount
        });

        // plateString fills its template with nine values in this order: the thermal result
        // message with one substring removed and trimmed, a lock-dependent string, the gauge
        // (possibly empty), the material label, the width and height each rounded to two decimals
        // in default length units and followed by that unit label, and the platecoil count.
        report.AddFormat(SectionKind.Description, new string[] { string.Concat(Localizer.LocalizedText160, StringTable.tne(35461)), plateString });
    }

    // Internal CompanyName, address, Version
    private static void WriteCompanyHeader(PlatecoilReport report, ExchangerInputs inputs, PlatecoilCosting costing, CustomerInfoViewModel customer)
    {
        // In the Cybera style only an image conversion, the date and the version are written; the
        // early return skips the address and all company contact rows.
        if (ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Cybera)
        {
            ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource22);
            report.AddFormat(CompanySection.ReportDate, new string[] { System.DateTime.Today.ToShortDateString() });
            report.AddFormat(CompanySection.Version, new string[] { System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString() });
            return;
        }

        // Internal address and city
        report.AddFormat(CompanySection.Address, new string[] { string.Format(StringTable.tne(46196), Localizer.LocalizedText098, Localizer.LocalizedText099) });

        // Company data is looked up by CompanyId.UserCompany in the shared Companies collection.
        var comp = IxdeTec.Data.Company.Companies[CompanyId.UserCompany];

        // The company name is always added, but every later contact field is added only when
        // non-empty, so a blank field produces no row rather than an empty one; phone, fax and
        // email rows carry a localized label before the value.
        report.AddFormat(CompanySection.CompanyName, new string[] { comp.companyName });

        // Company's AddressLine 1, City, State
        if (string.IsNullOrEmpty(comp.address1) == false)
            report.AddFormat(CompanySection.AddressLine1, new string[] { comp.address1 });
        if (string.IsNullOrEmpty(comp.city) == false)
            report.AddFormat(CompanySection.City, new string[] { comp.city });
        if (string.IsNullOrEmpty(comp.state) == false)
            report.AddFormat(CompanySection.State, new string[] { comp.state });

        // Zip
        if (string.IsNullOrEmpty(comp.postalCode) == false)
            report.AddFormat(CompanySection.ZipCode, new string[] { comp.postalCode });

        // Phone
        if (string.IsNullOrEmpty(comp.phone) == false)
            report.AddFormat(CompanySection.Phone, new string[] { Localizer.LocalizedText225, comp.phone });

        // Fax
        if (string.IsNullOrEmpty(comp.fax) == false)
            report.AddFormat(CompanySection.Fax, new string[] { Localizer.LocalizedText085, comp.fax });

        // Email
        if (string.IsNullOrEmpty(comp.email) == false)
            report.AddFormat(CompanySection.Email, new string[] { Localizer.LocalizedText080, comp.email });

        // The date and version rows are written last and come from the same sources as in the
        // Cybera branch.
        var today = System.DateTime.Today;

        // Internal Today
        report.AddFormat(CompanySection.ReportDate, new string[] { today.ToShortDateString() });

        // GetEntryAssembly refers to the process's entry assembly, so the reported version is that
        // of the running application rather than of the assembly holding this class.
        var version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

        // Version
        report.AddFormat(CompanySection.Version, new string[] { version });
    }

    private static void WriteMeasurements(PlatecoilReport report, ExchangerInputs inputs, PlatecoilCosting costing, CalculationOptions options)
    {
        // Only an exactly empty title is replaced; a null title stays null, because comparing null
        // with string.Empty is false.
        if (report.Section.Title == string.Empty)
            report.Section.Title = Localizer.LocalizedText222;

        // All writers share the same report, costing and inputs; options are passed only to the
        // three that take calculation settings.
        WriteProcessValues(report, costing, inputs);
        WriteFluidPropertySection(report, costing, inputs, options);
        WriteLengthDetails(report, costing, inputs);
        WritePressureDropSection(report, costing, inputs, options);
        WriteMeasurementsSection(report, costing, inputs, options);
    }

    // Section process temperatures and flows
    private static void WriteProcessValues(PlatecoilReport report, PlatecoilCosting costing, ExchangerInputs inputs)
    {
        string tubeInletValue, tubeInletUnits;
        string shellInletValue, shellInletUnits;
        string tubeOutletValue, tubeOutletUnits;
        string shellOutletValue, shellOutletUnits;
        string wallValue, wallUnits;
        string velocityValue, velocityUnits;

        // FormatMeasurement splits each measurement into separate value and unit strings through
        // out parameters, using the same format string for all six.
        FormatMeasurement(inputs.TubeInletTemperature, StringTable.tne(24497), out tubeInletValue, out tubeInletUnits);
        FormatMeasurement(inputs.ShellInletTemperature, StringTable.tne(24497), out shellInletValue, out shellInletUnits);
        FormatMeasurement(inputs.TubeOutletTemperature, StringTable.tne(24497), out tubeOutletValue, out tubeOutletUnits);
        FormatMeasurement(inputs.ShellOutletTemperature, StringTable.tne(24497), out shellOutletValue, out shellOutletUnits);
        FormatMeasurement(inputs.WallTemperature, StringTable.tne(24497), out wallValue, out wallUnits);
        FormatMeasurement(inputs.FlowVelocity, StringTable.tne(24497), out velocityValue, out velocityUnits);

        report.SummaryBlock.AddRows(DetailKey.Header, new string[] { Localizer.LocalizedText371.ToUpper(), StringTable.tne(47747), StringTable.tne(47756), Localizer.LocalizedText127, Localizer.LocalizedText200 });
        // Only the tube inlet unit label is written, so the row shows a single unit for all four
        // temperature values.
        report.SummaryBlock.AddRows(DetailKey.Temperatures, new string[] { Localizer.LocalizedText196, tubeInletUnits, tubeInletValue, tubeOutletValue, shellInletValue, shellOutletValue });
        report.SummaryBlock.AddRows(DetailKey.WallTemperature, new string[] { StringTable.tne(47763), wallUnits, wallValue });

        // The velocity row is left out when the value is open, even though velocity was formatted
        // above in every case.
        if (!inputs.FlowVelocity.IsValueOpen)
            report.SummaryBlock.AddRows(DetailKey.FlowVelocity, new string[] { StringTable.tne(47783), velocityUnits, velocityValue });

        // For finned inputs the diameter is converted but not rounded, so it prints at full double
        // precision, unlike the two-decimal values elsewhere.
        if (inputs.IsFinned)
        {
            report.SummaryBlock.AddRows(DetailKey.Diameter, new string[] { StringTable.tne(47796),
                Measurements.Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength),
                inputs.Diameter.Convert(ActiveUnitSystem.DefaultLength).ToString() });
            report.SummaryBlock.AddRows(DetailKey.TubeCount, new string[] { StringTable.tne(47814), StringTable.tne(47829), inputs.TubeCount.ToString() });
        }

        if (inputs.IsCleanable)
        {
            // The fouling temperature takes its unit label from the tube outlet temperature, while
            // its value is converted to the active default temperature unit and rounded to two
            // decimals.
            report.SummaryBlock.AddRows(DetailKey.FoulingTemperature, new string[] { StringTable.tne(47833), tubeOutletUnits,
                Math.Round(inputs.FoulingTemperature.Convert(ActiveUnitSystem.DefaultTemperature), 2).ToString() });
            report.SummaryBlock.AddRows(DetailKey.MassFlow, new string[] { StringTable.tne(47856),
                Measurements.Measurement<MassFlowType, MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow),
                Math.Round(inputs.MassFlowRate.Convert(ActiveUnitSystem.DefaultMassFlow), 2).ToString() });
        }
    }

    // Section nozzle layout and dimensions
    private static void WriteLengthDetails(PlatecoilReport report, PlatecoilCosting costing, ExchangerInputs inputs)
    {
        string volumeValue, volumeUnits;
        // The slots start empty so that any slot a category does not set is filled with a blank in
        // the format templates below.
        string first = string.Empty, second = string.Empty, third = string.Empty;
        string lengthUnits = Measurements.Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength);
        bool detailed = false;

        AreaCategory category = inputs.NozzleConfiguration;
        string categoryLabel = StateExtensions.GetLabel(category);

        FormatMeasurement(inputs.ShellVolume, StringTable.tne(24497), out volumeValue, out volumeUnits);

        // For Second through Fifth, baffle spacing goes in the first slot and shell thickness in
        // the second; only Third also fills the third slot, with tube wall thickness.
        if (category == AreaCategory.Second || category == AreaCategory.Fifth || category == AreaCategory.Fourth || category == AreaCategory.Third)
        {
            FormatValue(inputs.BaffleSpacing, StringTable.tne(24497), out first);
            FormatValue(inputs.ShellThickness, StringTable.tne(24497), out second);
            if (category == AreaCategory.Third)
                FormatValue(inputs.TubeWallThickness, StringTable.tne(24497), out third);
            detailed = true;
        }
        else if (category == AreaCategory.First)
        {
            // First swaps the first two slots (shell thickness first, baffle spacing second),
            // fills the third slot and uses the plain template.
            FormatValue(inputs.BaffleSpacing, StringTable.tne(24497), out second);
            FormatValue(inputs.ShellThickness, StringTable.tne(24497), out first);
            FormatValue(inputs.TubeWallThickness, StringTable.tne(24497), out third);
            detailed = false;
        }
        else if (category == AreaCategory.Sixth)
        {
            // Sixth leaves the first slot empty, which later suppresses the leading separator.
            FormatValue(inputs.ShellThickness, StringTable.tne(24497), out second);
            FormatValue(inputs.TubeWallThickness, StringTable.tne(24497), out third);
            detailed = true;
        }

        string fouling = inputs.IsFoulingEnabled ? StringTable.tne(47120) : StringTable.tne(47124);

        report.SummaryBlock.AddRows(ItemKey.Header, new string[] { StringTable.tne(47877) });
        report.SummaryBlock.AddRows(ItemKey.Configuration, new string[] { StringTable.tne(47893), categoryLabel });
        report.SummaryBlock.AddRows(ItemKey.Volume, new string[] { StringTable.tne(37822), volumeUnits, volumeValue });

        // A category not matched above leaves all three slots empty and detailed false, so it
        // falls through to the plain row with blank values.
        if (detailed)
        {
            // Third appends a suffix to the base caption, while Sixth replaces the caption
            // entirely.
            string caption = StringTable.tne(47903);
            if (category == AreaCategory.Third)
                caption += StringTable.tne(47919);
            else if (category == AreaCategory.Sixth)
                caption = StringTable.tne(47932);

            // The separator is appended only after a non-empty first slot; for example, Second
            // with baffle spacing "12" gives "12" plus separator, while Sixth gives nothing there.
            if (first != "")
                first += StringTable.tne(2011);

            // Only Third and Sixth get a third part, prefixed by the same separator; for Second,
            // Fourth and Fifth it is an empty string and the third value is dropped.
            string thirdPart = (category == AreaCategory.Third || category == AreaCategory.Sixth)
                ? string.Concat(StringTable.tne(2011), third)
                : "";

            report.SummaryBlock.AddRows(ItemKey.Dimensions, new string[] { caption, lengthUnits, string.Format(StringTable.tne(47957), first, second, thirdPart) });
        }
        else
        {
            // The plain template receives the third slot raw, with no separator added here.
            report.SummaryBlock.AddRows(ItemKey.Dimensions, new string[] { StringTable.tne(47967), lengthUnits, string.Format(StringTable.tne(47987), first, second, third) });
        }

        // The fouling value is one of two fixed strings, chosen by IsFoulingEnabled before the
        // rows were written.
        report.SummaryBlock.AddRows(ItemKey.Fouling, new string[] { StringTable.tne(47999), fouling });
    }
}
