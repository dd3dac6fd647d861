using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class MainWindowOpensCalculatorTests
    {
        // The main window's model-count button opens the sequencing screen as a dialog of its own,
        // with the settings it hands on: lookup by number only while the main window is locked
        // (offline), and with neither graph nor detailed output, the compact output alone.
        [Fact]
        public void TheMainWindowsButtonOpensTheScreenWithItsSettings()
        {
            using (var main = new MainForm2())
            {
                CalculatorForm opened = null;
                bool lookupEnabled = true, compact = false, exportShown = true;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    opened = Application.OpenForms.OfType<CalculatorForm>().FirstOrDefault();
                    if (opened == null)
                        return;
                    timer.Stop();
                    lookupEnabled = opened.ControlsEnabled;
                    compact = opened.CompactMenuItem.Checked;
                    exportShown = opened.ExportMenuItem.Visible;
                    opened.Close();
                };
                timer.Start();
                typeof(MainForm2).GetMethod("ShowReportOptions", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { null, System.EventArgs.Empty });
                timer.Dispose();

                Assert.NotNull(opened);
                Assert.Same(main, opened.Owner);
                Assert.Equal(MainForm2.IsOfflineMode, lookupEnabled);
                Assert.True(compact);
                Assert.False(exportShown);
            }
        }
    }
}
