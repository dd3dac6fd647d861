using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HxData.Tests.Data;
using HxData.Tests.Main;
using IxdeTec.OutputReport;
using Xunit;

namespace HxData.Tests.Reports
{
    /// <summary>
    /// The output report of the results window's candidate (ResultsWindowTests), as MainForm2
    /// writes it: the report dialog opened on the window (ShowPreviewDialog), then the report
    /// written with the dialog's choices (ExportDocument, ReportWriter2.BuildReport).
    /// </summary>
    public class ExchangerReportTests
    {
        private const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;

        /// <summary>
        /// ReportWriter2.BuildReport(file, sizing form, window, dialog) takes the calculation and the
        /// run number from the sizing form, which can't be built here (its fluid panels read fluid
        /// lists under hidden names). These are its steps, on the calculation the window shows and
        /// the run number of a sizing form never run (0).
        /// </summary>
        private static void WriteReport(string file, ExchangerDataForm form, OutputReportForm dialog)
        {
            ExchangerSpecification specification = form.PrimaryLayout;
            HeatExchangerForm sizing = (HeatExchangerForm)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(HeatExchangerForm));
            ModelOutput output = form.GetSelectedItem();
            CustomerDetails customer = new CustomerDetails(specification.Customer);
            global::ReportContext.IsImperialLayout = dialog.SelectedLayout == PageLayoutKind.IMPERIAL;
            ReportWriter2.OutputUnitSystem = dialog.SelectedUnitSystem;
            PlatecoilDocument document = new PlatecoilDocument();
            document.IsEnabled = ReportWriter2.PageSize == OutputReportPageSize.Letter;
            document.Header = HeaderBlock.SchematicReport;
            Type writer = typeof(ReportWriter2);
            writer.GetMethod("PrepareDocument", Static).Invoke(null, new object[] { document, false, true });
            writer.GetMethod("WriteRequestDetails", Static).Invoke(null, new object[] { document, sizing, form, specification, output, customer });
            writer.GetMethod("WriteCompanyInfo", Static).Invoke(null, new object[] { document, form, specification, output, customer });
            foreach (string section in new[] { "BuildExchangerReport", "BuildReport", "FillReportLines", "WriteRemarkRows" })
                writer.GetMethods(Static).Single(m => m.Name == section && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(
                    new[] { typeof(PlatecoilDocument), typeof(ExchangerDataForm), typeof(OutputReportForm), typeof(ModelOutput), typeof(ExchangerSpecification) }))
                    .Invoke(null, new object[] { document, form, dialog, output, specification });
            global::ReportContext.WriteReportWithDrawingPage<ReportModel, PricingReportWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, file, Labels.LanguageCode == Localizer.SimplifiedChineseLcid);
        }

        [Fact]
        public void TheDialogOpensOnTheCandidateAndItsReportIsWritten()
        {
            string storedCurrency = AppSettings2.Currency;
            string storedOutputCurrency = IxdeTec.Properties.Settings.Instance.OutputCurrency;
            bool storedDimensions = AppSettings2.OutputShowDimensions;
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            using (TestDatabase db = new TestDatabase())
            {
                try
                {
                    ResultsWindowTests.AddCatalogue(db);
                    AppSettings2.Currency = "USD";
                    db.LoadCurrencies();
                    AppSettings2.OutputCurrency = "";
                    // The dimensions chosen when the dialog was last saved.
                    AppSettings2.OutputShowDimensions = true;
                    // The main window registers the user's company at its start; the report's head reads it.
                    IxdeTec.Data.Company.Companies[CompanyId.UserCompany] = new IxdeTec.Data.Company { companyName = "Contoso Heat", city = "Tulsa" };
                    ExchangerSpecification input;
                    CalculationResult3 result = ResultsWindowTests.Candidate(db, out input);
                    using (ExchangerDataForm form = ResultsWindowTests.Open(input, result, new List<string>()))
                    using (OutputReportForm dialog = new OutputReportForm(form))
                    {
                        dialog.Show();
                        // Every unit system but AsIs is offered, the active one chosen; the
                        // currency is the program's, the dialog never saved.
                        ComboBoxHost unitSystems = (ComboBoxHost)typeof(OutputReportForm).GetField("unitSystemComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                        Assert.Equal(Enum.GetValues(typeof(OutputUnitSystem)).Length - 1, unitSystems.ItemCollection.Count);
                        Assert.Equal(OutputUnitSystem.US, dialog.SelectedUnitSystem);
                        Assert.Equal("USD", dialog.OutputPrefix);
                        Assert.True(dialog.ShowDimensions);

                        typeof(PlatecoilReportTests).GetMethod("EnsureEntryAssembly", Static).Invoke(null, null);
                        WriteReport(file, form, dialog);
                    }
                    // The report's figures that no hidden format holds (ReportWriter2 formats the
                    // performance figures with hidden number formats): one pass a side, 25 + 25 + 1
                    // plates, no unit count for one unit, the frame.s
                    // metal, surface and colour, the standard, and the dimensions row in inches with
                    // no widths (an overridden construction is no SuperchangerDesign).
                    int images;
                    string text = PlatecoilReportTests.PdfText(file, out images);
                    string cell = StringTable.GetText2(2301);
                    string and = StringTable.GetText2(45582);
                    Assert.Contains(cell + "1" + cell + "1" + cell, text);
                    Assert.Contains(cell + "51" + cell, text);
                    Assert.DoesNotContain(StringTable.GetText2(46286), text);
                    Assert.Contains("SA-240 316" + and + "Painted" + and + "Blue", text);
                    Assert.Contains(cell + "in" + cell + and + cell, text);
                    Assert.EndsWith(cell + "ASME", text);
                }
                finally
                {
                    AppSettings2.Currency = storedCurrency;
                    AppSettings2.OutputCurrency = storedOutputCurrency;
                    AppSettings2.OutputShowDimensions = storedDimensions;
                    IxdeTec.Data.Company.Companies.Remove(CompanyId.UserCompany);
                    AppSetting.Settings.Clear();
                    CultureItem.ClearCache();
                    Localizer.ClearCache();
                    File.Delete(file);
                }
            }
        }
    }
}
