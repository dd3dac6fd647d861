using System.IO;
using OutputReportWriter.Data;
using OutputReportWriter.Data.Platecoil;
using Xunit;

namespace HxData.Tests.Reports
{
    public class ReportContextTests
    {
        [Fact]
        public void OnlyTheChosenSectionsAreWritten()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            try
            {
                var data = new PlatecoilDocument();
                data.Specification.Title = "Specification of PC-12";
                data.Frame.AddTechnicalInfo(TechnicalInfo.PlateCount, "Plates", "42");
                // Only the output-report section is chosen, so the specification title set above
                // must not appear.
                data.Header = HeaderBlock.OutputReport;

                // The section writers that build today stand in the slots whose sections are not chosen.
                ReportContext.WriteReport<ReportModel, ReportModel, ReportModel, ReportWriter, ReportWriter>(ReportTarget.Pdf, data, file, false);

                int images;
                // The image count is not used here; only the extracted text is checked.
                string text = PlatecoilReportTests.PdfText(file, out images);
                Assert.Contains("Plates", text);
                Assert.Contains("42", text);
                Assert.DoesNotContain("Specification of PC-12", text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The platecoil report as BuildReport hands it on for input that is neither locked nor
        /// double-pipe: every section chosen, each through the section writer BuildReport names.
        /// </summary>
        [Fact]
        public void ThePlatecoilReportHoldsEachChosenSection()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            try
            {
                var data = new PlatecoilDocument();
                // The header flags pick the sections; all four together give the full report.
                data.Header = HeaderBlock.SchematicReport | HeaderBlock.OutputReport | HeaderBlock.ExceptionReport | HeaderBlock.SchematicDrawing;
                data.Specification.Title = "Specification of PC-12";
                data.Process.AddOption(MeasureRowKind.Temperatures, "Service", "Tank heating");
                data.Specification.AddOption(FinishKey.DesignCode, "Design code", "ASME VIII-1");
                data.Frame.AddTechnicalInfo(TechnicalInfo.PlateCount, "Plates", "42");
                data.Sheet.Name = "Technical information sheet";
                data.Sheet.AddTechnicalInfo(PlatecoilTechnicalInfo.Model, "Model", "EZ-Coil 8");
                data.Pricing.Label = "EUR";
                data.Pricing.Rows.Add(new[] { "Quotation", "Q-2026-117" });
                data.Logo.AddOption(FieldKey.Title, "Northwind Dairy");
                // BuildReport sets the logo (PrepareDocument) and renders the drawing and the product image
                // before the sections are written.
                data.SideImage = Picture();
                data.Logo.LogoImage = Picture();
                data.Summary.MainImage = Picture();

                ReportContext.WriteReportWithDrawingPage<ReportModel, PricingReportWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, data, file, false);

                int images;
                string text = PlatecoilReportTests.PdfText(file, out images);
                // Each section adds one value, so a missing string points to the section that was
                // dropped.
                foreach (string expected in new[] { "Specification of PC-12", "Tank heating", "ASME VIII-1", "42", "Technical information sheet", "EZ-Coil 8", "Q-2026-117", "Northwind Dairy" })
                    Assert.Contains(expected, text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Builds a solid 40 by 20 PNG, so each image slot holds a real picture.
        /// </summary>
        private static iTextSharp.text.Image Picture()
        {
            using (var bitmap = new System.Drawing.Bitmap(40, 20))
            using (var stream = new MemoryStream())
            {
                // The Graphics is disposed before Save, so the fill is complete in the bitmap.
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(System.Drawing.Color.SteelBlue);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                // The bytes are copied out with ToArray while the stream is still open.
                return iTextSharp.text.Image.GetInstance(stream.ToArray());
            }
        }
    }
}
