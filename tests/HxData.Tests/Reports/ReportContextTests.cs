using System.IO;
using Xunit;

namespace HxData.Tests.Reports
{
    public class ReportContextTests
    {
        [Fact]
        public void OnlyTheChosenSectionsAreWritten()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rtf");
            try
            {
                var data = new PlatecoilDocument();
                data.Specification.Title = "Specification of PC-12";
                data.Frame.AddTechnicalInfo(OutputReportWriter.Data.TechnicalInfo.PlateCount, "Plates", "42");
                data.Header = HeaderBlock.OutputReport;

                // The section writers that build today stand in the slots whose sections are not chosen.
                ReportContext.rbu<ReportModel, ReportModel, ReportModel, ReportWriter, ReportWriter>(ReportTarget.Pdf, data, file, false);

                string text = File.ReadAllText(file);
                Assert.StartsWith("{\\rtf1", text);
                Assert.Contains("Plates", text);
                Assert.Contains("42", text);
                Assert.DoesNotContain("Specification of PC-12", text);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
