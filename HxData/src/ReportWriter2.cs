/*
 * Builds the text of a heat exchanger rating report from a finished model run and writes it into a
 * document. BuildReportRows reads the hot and complementary sides of the specification and the
 * answer, converts each value to the active unit system's default units and formats it. It stores
 * the resulting cells in a dictionary keyed by report section. The two Write methods fill the
 * document's header and company blocks through AddOption, each entry keyed by a field or row kind.
 * The only shared state is two lazily created static delegates and the process-wide unit system
 * and header style settings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fluids;
using Measurements;

public static partial class ReportWriter2
{
    // Collects the result table of a rating run, one row per report section.
    private static Dictionary<ReportSection2, string[]> BuildReportRows(ModelOutput output, AnswerHolder answer)
    {
        // Each section maps to its own cell array, and the arrays differ in length: the title has
        // five cells, temperature and quality rows have six, duty-like rows have three, and film,
        // pressure drop and flow rows have four. Readers of this dictionary must handle each
        // length.
        Dictionary<ReportSection2, string[]> rows = new Dictionary<ReportSection2, string[]>();

        // Both delegates are static fields created on the first call and reused on every later
        // call. The local copies keep the rest of the method on one instance even if a field is
        // reassigned.
        if (formatPairDelegate == null)
        {
            formatPairDelegate = new Func<double, double, string>(ReportBuilder.CompareDescription);
        }
        Func<double, double, string> formatPair = formatPairDelegate;

        if (temperatureCalculator == null)
        {
            temperatureCalculator = new Func<Temperature, VaporFraction, Fluid, double>(ReportBuilder.GetMolarVaporFraction);
        }
        Func<Temperature, VaporFraction, Fluid, double> vaporTemperature = temperatureCalculator;

        // HotSideIndex and ComplementSideIndex index Sides, Temperatures, VaporFractions,
        // FilmCoefficients, PressureDrops and FlowValues in parallel. Every hot/cold pair below
        // depends on those arrays sharing one side order.
        Fluid hotFluid = output.Specification.Sides[output.Specification.HotSideIndex].Fluid;
        Fluid coldFluid = output.Specification.Sides[output.Specification.ComplementSideIndex].Fluid;

        // The four qualities are computed once here because they feed both the title text and the
        // vapour quality row further down.
        double hotInletQuality = vaporTemperature(answer.Temperatures[output.Specification.HotSideIndex].Inlet, answer.VaporFractions[output.Specification.HotSideIndex].Inlet, hotFluid);
        double hotOutletQuality = vaporTemperature(answer.Temperatures[output.Specification.HotSideIndex].Outlet, answer.VaporFractions[output.Specification.HotSideIndex].Outlet, hotFluid);
        double coldInletQuality = vaporTemperature(answer.Temperatures[output.Specification.ComplementSideIndex].Inlet, answer.VaporFractions[output.Specification.ComplementSideIndex].Inlet, coldFluid);
        double coldOutletQuality = vaporTemperature(answer.Temperatures[output.Specification.ComplementSideIndex].Outlet, answer.VaporFractions[output.Specification.ComplementSideIndex].Outlet, coldFluid);

        // The title joins the hot pair's description, a separator text and the cold pair's
        // description, and is then upper-cased. Its four label cells line up with the hot inlet,
        // hot outlet, cold inlet and cold outlet columns of the rows below.
        string title = string.Concat(formatPair(hotInletQuality, hotOutletQuality), StringTable.GetText2(45582), formatPair(coldInletQuality, coldOutletQuality));
        AddRow(rows, ReportSection2.Title, title.ToUpper(), Labels.Inlet, Labels.Outlet, Labels.Inlet, Labels.Outlet);

        // temperatures
        string temperatureUnit = Measurement<TemperatureType, Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
        // Each temperature is converted to the default temperature unit before formatting, so the
        // unit text read just above matches the numbers.
        double hotInletTemperature = answer.Temperatures[output.Specification.HotSideIndex].Inlet.Convert(ActiveUnitSystem.DefaultTemperature);
        string hotInletText = hotInletTemperature.ToString(StringTable.GetText2(24233));
        double hotOutletTemperature = answer.Temperatures[output.Specification.HotSideIndex].Outlet.Convert(ActiveUnitSystem.DefaultTemperature);
        string hotOutletText = hotOutletTemperature.ToString(StringTable.GetText2(24233));
        double coldInletTemperature = answer.Temperatures[output.Specification.ComplementSideIndex].Inlet.Convert(ActiveUnitSystem.DefaultTemperature);
        string coldInletText = coldInletTemperature.ToString(StringTable.GetText2(24233));
        double coldOutletTemperature = answer.Temperatures[output.Specification.ComplementSideIndex].Outlet.Convert(ActiveUnitSystem.DefaultTemperature);
        string coldOutletText = coldOutletTemperature.ToString(StringTable.GetText2(24233));

        // vapour state
        string hotInletQualityText = hotInletQuality.ToString(StringTable.GetText2(45752));
        string hotOutletQualityText = hotOutletQuality.ToString(StringTable.GetText2(45752));
        string coldInletQualityText = coldInletQuality.ToString(StringTable.GetText2(45752));
        string coldOutletQualityText = coldOutletQuality.ToString(StringTable.GetText2(45752));

        AddRow(rows, ReportSection2.Temperature, Labels.Temperature, temperatureUnit, hotInletText, hotOutletText, coldInletText, coldOutletText);
        AddRow(rows, ReportSection2.VaporQuality, StringTable.GetText2(45755), StringTable.GetText2(45769), hotInletQualityText, hotOutletQualityText, coldInletQualityText, coldOutletQualityText);

        // units
        string heatUnit = Measurement<HeatUnitType, HeatUnit>.ToString(ActiveUnitSystem.DefaultHeatUnit);
        // The overall, required and film coefficients all use the default heat coefficient unit.
        // Their three unit strings are always identical.
        string overallCoefficientUnit = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
        string requiredCoefficientUnit = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
        string areaUnit = Measurement<AreaType, Area>.ToString(ActiveUnitSystem.DefaultArea);
        // The temperature difference uses the same default unit as the absolute temperatures, not
        // a separate difference unit.
        string temperatureDifferenceUnit = Measurement<TemperatureType, Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
        string foulingUnit = Measurement<HxResistanceType, HxResistance>.ToString(ActiveUnitSystem.DefaultFoulingResistance);
        string filmCoefficientUnit = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
        string pressureDropUnit = Measurement<PressureType, Pressure>.ToString(ActiveUnitSystem.DefaultPressureDrops);
        // Margin is the only value with a unit taken from the string table rather than the unit
        // system. Margin is also written below without any conversion.
        string marginUnit = StringTable.GetText2(22070);

        // values
        double duty = answer.Duty.Convert(ActiveUnitSystem.DefaultHeatUnit);
        string dutyText = duty.ToString(StringTable.GetText2(24233));
        double overallCoefficient = answer.OverallCoefficient.Convert(ActiveUnitSystem.DefaultHeatCoefficient);
        string overallCoefficientText = overallCoefficient.ToString(StringTable.GetText2(24233));
        double requiredCoefficient = answer.RequiredCoefficient.Convert(ActiveUnitSystem.DefaultHeatCoefficient);
        string requiredCoefficientText = requiredCoefficient.ToString(StringTable.GetText2(24233));
        double area = answer.Area.Convert(ActiveUnitSystem.DefaultArea);
        string areaText = area.ToString(StringTable.GetText2(24233));
        double temperatureDifference = answer.TemperatureDifference.Convert(ActiveUnitSystem.DefaultTemperature);
        string temperatureDifferenceText = temperatureDifference.ToString(StringTable.GetText2(24233));
        double fouling = answer.FoulingResistance.Convert(ActiveUnitSystem.DefaultFoulingResistance);
        // Fouling, film coefficients, pressure drops and flow values use the second format string.
        // Duty, coefficients, area, temperature difference and margin use the first.
        string foulingText = fouling.ToString(StringTable.GetText2(45752));
        double hotFilmCoefficient = answer.FilmCoefficients[output.Specification.HotSideIndex].Convert(ActiveUnitSystem.DefaultHeatCoefficient);
        string hotFilmCoefficientText = hotFilmCoefficient.ToString(StringTable.GetText2(45752));
        double coldFilmCoefficient = answer.FilmCoefficients[output.Specification.ComplementSideIndex].Convert(ActiveUnitSystem.DefaultHeatCoefficient);
        string coldFilmCoefficientText = coldFilmCoefficient.ToString(StringTable.GetText2(45752));
        double hotPressureDrop = answer.PressureDrops[output.Specification.HotSideIndex].Convert(ActiveUnitSystem.DefaultPressureDrops);
        string hotPressureDropText = hotPressureDrop.ToString(StringTable.GetText2(45752));
        double coldPressureDrop = answer.PressureDrops[output.Specification.ComplementSideIndex].Convert(ActiveUnitSystem.DefaultPressureDrops);
        string coldPressureDropText = coldPressureDrop.ToString(StringTable.GetText2(45752));
        // Flow values are formatted as they stand with no unit conversion, which is why their row
        // gets an empty unit cell.
        string hotFlowValueText = answer.FlowValues[output.Specification.HotSideIndex].ToString(StringTable.GetText2(45752));
        string coldFlowValueText = answer.FlowValues[output.Specification.ComplementSideIndex].ToString(StringTable.GetText2(45752));
        double margin = answer.Margin;
        string marginText = margin.ToString(StringTable.GetText2(24233));

        AddRow(rows, ReportSection2.Duty, Labels.Duty, heatUnit, dutyText);
        AddRow(rows, ReportSection2.OverallCoefficient, Labels.OverallCoefficient, overallCoefficientUnit, overallCoefficientText);
        AddRow(rows, ReportSection2.RequiredCoefficient, Labels.RequiredCoefficient, requiredCoefficientUnit, requiredCoefficientText);
        // Only the area label has a text appended to it; every other single-value row uses its
        // label unchanged.
        AddRow(rows, ReportSection2.Area, string.Concat(Labels.Area, StringTable.GetText2(45775)), areaUnit, areaText);
        AddRow(rows, ReportSection2.TemperatureDifference, Labels.TemperatureDifference, temperatureDifferenceUnit, temperatureDifferenceText);
        AddRow(rows, ReportSection2.FilmCoefficient, Labels.FilmCoefficient, filmCoefficientUnit, hotFilmCoefficientText, coldFilmCoefficientText);
        AddRow(rows, ReportSection2.PressureDrop, StringTable.GetText2(28659), pressureDropUnit, hotPressureDropText, coldPressureDropText);
        AddRow(rows, ReportSection2.FlowValue, Labels.FlowValue, string.Empty, hotFlowValueText, coldFlowValueText);
        AddRow(rows, ReportSection2.Fouling, Labels.Fouling, foulingUnit, foulingText);
        AddRow(rows, ReportSection2.Margin, Labels.Margin, marginUnit, marginText);

        return rows;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the key is already present, so each report
    /// section can be added only once per dictionary. The params array is stored as the row itself,
    /// so a caller that passes an existing array shares it with the dictionary.
    /// </summary>
    private static void AddRow<T>(Dictionary<T, string[]> rows, T key, params string[] cells)
    {
        rows.Add(key, cells);
    }

    // Writes the request header: contact, date, company, references and model.
    private static void WriteRequestDetails(PlatecoilDocument document, HeatExchangerForm form, ExchangerDataForm dataForm, ExchangerSpecification specification, ModelOutput output, CustomerDetails customer)
    {
        // Each header entry is a two-cell array holding a label plus a suffix text, and then the
        // value. The HeaderField key decides where the entry goes, and it often differs from the
        // label. For example, the CompanyName key receives the contact label and contact name, and
        // the LanguageName key receives the iterations label with TotalUnits.
        document.AddOption(HeaderField.CompanyName, new string[] { string.Concat(Labels.Contact, StringTable.GetText2(35093)), customer.ContactName });
        // DateTime.Today.ToShortDateString formats the local date with the current culture's short
        // date pattern.
        document.AddOption(HeaderField.Date, new string[] { string.Concat(Labels.Date, StringTable.GetText2(35093)), DateTime.Today.ToShortDateString() });
        // This is the only label taken straight from the string table without the suffix text.
        document.AddOption(HeaderField.UserName, new string[] { StringTable.GetText2(2013), customer.CompanyName });
        document.AddOption(HeaderField.Reference, new string[] { string.Concat(Labels.ReferenceNumber, StringTable.GetText2(35093)), specification.Customer.ReferenceNumber });
        document.AddOption(HeaderField.ProjectName, new string[] { string.Concat(Labels.Email, StringTable.GetText2(35093)), customer.Email });
        // Trim is called on ItemNumber, so ItemNumber must not be null here. The other values are
        // passed as they stand.
        document.AddOption(HeaderField.Quotation, new string[] { string.Concat(Labels.Location, StringTable.GetText2(35093)), specification.Remarks.ItemNumber.Trim() });
        document.AddOption(HeaderField.Location, new string[] { string.Concat(Labels.Rfq, StringTable.GetText2(35093)), specification.Customer.RFQ });
        document.AddOption(HeaderField.Revision, new string[] { string.Concat(Labels.Quantity, StringTable.GetText2(35093)), form.NumberValue.ToString() });
        document.AddOption(HeaderField.SlabSize, new string[] { string.Concat(Labels.Service, StringTable.GetText2(35093)), specification.Remarks.Remark });
        // The long model name depends on the surface colour override, the detail flag, the
        // configured name format and the user profile location, as well as the run output.
        document.AddOption(HeaderField.Model, new string[] { string.Concat(Labels.Model, StringTable.GetText2(35093)), output.Design.GetLongModelName(OverrideSurfaceColor, ShowDetails, output, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation) });
        document.AddOption(HeaderField.LanguageName, new string[] { string.Concat(Labels.Iterations, StringTable.GetText2(35093)), output.Performance.TotalUnits.ToString() });
    }

    // Writes the company block, the report date and the program version.
    private static void WriteCompanyInfo(PlatecoilDocument document, ExchangerDataForm dataForm, ExchangerSpecification specification, ModelOutput output, CustomerDetails customer)
    {
        // With this header style, the bitmap resource is passed to the conversion routine and only
        // the date and version rows are written. The title, company block and date separator
        // handling below are all skipped.
        if (HeaderFooter == IxdeTec.OutputReport.HeaderFooterStyle.Cybera)
        {
            ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.BitmapResource21);
            document.AddOption(CompanyRowKind.Date, new string[] { DateTime.Today.ToShortDateString() });
            // Assembly.GetEntryAssembly returns null when there is no managed entry assembly, so
            // this line and the version line at the end need one.
            document.AddOption(CompanyRowKind.Version, new string[] { Assembly.GetEntryAssembly().GetName().Version.ToString() });
            return;
        }

        // The title is built from a composite format string taking the report title and the
        // program name as arguments.
        document.AddOption(CompanyRowKind.Title, new string[] { string.Format(StringTable.GetText2(45782), Labels.ReportTitle, Labels.ProgramName) });

        IxdeTec.Data.Company company = IxdeTec.Data.Company.Companies[CompanyId.Primary];
        document.AddOption(CompanyRowKind.CompanyName, new string[] { company.companyName });

        // Each address and contact field gets a row only when it is non-null and non-empty. Blank
        // fields leave no row at all rather than an empty one.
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
            // Phone, fax and email rows carry two cells (label, value), while the address rows
            // carry only the value.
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

        PerformanceFactorSet factors = dataForm.PrimaryLayout.PerformanceFactor;
        string date = DateTime.Today.ToShortDateString();
        // The date's separator is rewritten only when at least one of the three performance
        // factors of the primary layout is non-zero. When all three are zero, the culture's date
        // is written unchanged.
        if (factors.FactorA != 0d || factors.FactorB != 0d || factors.FactorC != 0d)
        {
            // The separator is the first non-digit character of the formatted date. For example, a
            // date written as digits separated by dots gives ".". The string table default is used
            // only when the date contains no non-digit character.
            string separator = StringTable.GetText2(2011);
            for (int index = 0; index < date.Length; index++)
            {
                if (!char.IsDigit(date[index]))
                {
                    separator = date[index].ToString();
                    break;
                }
            }
            // Every occurrence of the detected separator is replaced. If it already equals the
            // first table text, it is swapped for a second text; otherwise it becomes the first
            // text. Either way, the written date's separator differs from the one the culture
            // produced.
            if (separator == StringTable.GetText2(1183))
            {
                date = date.Replace(separator, StringTable.GetText2(3506));
            }
            else
            {
                date = date.Replace(separator, StringTable.GetText2(1183));
            }
        }
        document.AddOption(CompanyRowKind.Date, new string[] { date });

        // The version is the entry assembly's four-part version (major.minor.build.revision),
        // matching the shorter path above.
        string version = Assembly.GetEntryAssembly().GetName().Version.ToString();
        document.AddOption(CompanyRowKind.Version, new string[] { version });
    }
}
