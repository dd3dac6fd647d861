using System.IO;
using System.Text;
using Xunit;

namespace HxData.Tests.Reports
{
    public class TextEditorFormTests
    {
        [Fact]
        public void ClosingWritesTheCollectedLinesToTheTempFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "SizingTempFile.txt");
            // The file is deleted first, so reading it afterwards proves that closing the form
            // wrote it.
            File.Delete(file);

            using (var form = new TextEditorForm())
            {
                form.AppendText("Duty 120 kW");
                form.AppendText("Area 4.2 m2");
                form.Show();
                form.Close();
            }

            // The form writes UTF-16. Splitting on '\n' and trimming '\r' accepts either line
            // ending.
            string[] lines = File.ReadAllText(file, Encoding.Unicode).Split('\n');
            Assert.Equal("Duty 120 kW", lines[0].TrimEnd('\r'));
            Assert.Equal("Area 4.2 m2", lines[1].TrimEnd('\r'));
        }
    }
}
