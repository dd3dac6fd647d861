using System.IO;
using OutputReportWriter.Data;
using OutputReportWriter.Data.Platecoil;
using Xunit;

namespace HxData.Tests.Reports
{
    public class ReportStylesTests
    {
        /// <summary>
        /// The platecoil quotation as CreateReport hands it on for unlocked, single-pipe input: every
        /// section chosen, each through the section writer CreateReport names for it.
        /// </summary>
        [Fact]
        public void TheQuotationHoldsEachChosenSection()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rtf");
            try
            {
                var report = new PlatecoilReport();
                report.Context = DocumentContext.Measurements | DocumentContext.TechnicalInfo | DocumentContext.Pricing | DocumentContext.Drawings;
                report.DataBlock.Title = "Platecoil PC-12 quotation";
                report.DataBlock.AddTechnicalInfo(TechnicalInfo.PlateCount, "Plates", "42");
                report.Section.Title = "Measurements";
                report.Section.HeaderRows.Add(HeaderKey.Size, new[] { "Plate size", "1200 x 600", "mm" });
                report.TechnicalBlock.Code = "Technical data";
                report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.Model, "Model", "EZ-Coil 8");
                report.PricingBlock.Currency = "EUR";
                report.PricingBlock.Lines.Add(new[] { "Quotation", "Q-2026-117" });
                report.PricingBlock.AddPricingRow(PricingRow.GrandTotal, "Total", "12 480.00");
                report.StampBlock.AddStampRow(FieldKey.Title, "Northwind Dairy");
                // CreateReport sets the logo and the two sketches before the drawings are written.
                report.HeaderImage = Picture();
                report.StampBlock.StampImage = Picture();
                report.SignatureBlock.SignatureImage = Picture();

                ReportStyles.WriteSectionedReport<ReportDocumentFactory, PricingReportBuilder, RtfReportSection, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, file, false);

                string text = File.ReadAllText(file);
                Assert.StartsWith("{\\rtf1", text);
                foreach (string expected in new[] { "Platecoil PC-12 quotation", "42", "1200 x 600", "EZ-Coil 8", "Q-2026-117", "12 480.00", "Northwind Dairy" })
                    Assert.Contains(expected, text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        internal static iTextSharp.text.Image Picture()
        {
            using (var bitmap = new System.Drawing.Bitmap(40, 20))
            using (var stream = new MemoryStream())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(System.Drawing.Color.SteelBlue);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return iTextSharp.text.Image.GetInstance(stream.ToArray());
            }
        }
    }
}
