using IxdeTec.OutputReport;

public static partial class ReportWriter2
{
    /// <summary>
    /// Writes the plate-exchanger report MainForm2 exports: the calculation of the sizing form, the
    /// model chosen on the data form and the choices of the output form, through the section writers
    /// beside it, to one specification section of the report, under the report style's header as
    /// the platecoil report has it.
    /// </summary>
    public static void BuildReport(string fileName, HeatExchangerForm form, ExchangerDataForm dataForm, OutputReportForm options)
    {
        ExchangerSpecification specification = form.CurrentCalculation;
        ModelOutput output = dataForm.GetSelectedItem();
        CustomerDetails customer = new CustomerDetails(specification.Customer);
        global::ReportContext.IsImperialLayout = options.SelectedLayout == PageLayoutKind.IMPERIAL;
        OutputUnitSystem = options.SelectedUnitSystem;
        PlatecoilDocument document = new PlatecoilDocument();
        document.IsEnabled = PageSize == OutputReportPageSize.Letter;
        document.Header = HeaderBlock.SchematicReport;
        PrepareDocument(document, false, true);
        WriteRequestDetails(document, form, dataForm, specification, output, customer);
        WriteCompanyInfo(document, dataForm, specification, output, customer);
        BuildExchangerReport(document, dataForm, options, output, specification);
        BuildReport(document, dataForm, options, output, specification);
        FillReportLines(document, dataForm, options, output, specification);
        WriteRemarkRows(document, dataForm, options, output, specification);
        global::ReportContext.WriteReportWithDrawingPage<ReportModel, PricingReportWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, Labels.LanguageCode == Localizer.SimplifiedChineseLcid);
    }
}
