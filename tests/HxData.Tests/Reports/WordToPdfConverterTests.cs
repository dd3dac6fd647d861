using System.IO;
using iTextSharp.text;
using iTextSharp.text.rtf;
using Xunit;

namespace HxData.Tests.Reports
{
    public class WordToPdfConverterTests
    {
        [Fact]
        public void AWrittenReportIsConvertedToPdfBesideIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string source = Path.Combine(folder, "quotation.rtf");
                var document = new Document();
                using (var stream = new FileStream(source, FileMode.Create))
                {
                    RtfWriter2.GetInstance(document, stream);
                    document.Open();
                    document.Add(new Paragraph("Plate heat exchanger quotation"));
                    document.Close();
                }

                // A null second argument is accepted here.
                string pdf = WordToPdfConverter.ConvertFile(source, null);

                // The PDF goes beside the source with an upper-case ".PDF" extension.
                Assert.Equal(Path.Combine(folder, "quotation.PDF"), pdf);
                byte[] head = new byte[5];
                using (var stream = File.OpenRead(pdf))
                    stream.Read(head, 0, 5);
                // Every PDF file begins with the bytes "%PDF-".
                Assert.Equal("%PDF-", System.Text.Encoding.ASCII.GetString(head));
                // Only a ".docx" input is moved aside and removed; this one stays.
                Assert.True(File.Exists(source));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AMissingReportFailsWithoutAPdf()
        {
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");

            Assert.ThrowsAny<System.Exception>(() => WordToPdfConverter.ConvertFile(missing, null));
            // A failed conversion must not leave a partly written PDF behind.
            Assert.False(File.Exists(Path.ChangeExtension(missing, ".PDF")));
        }
    }
}
