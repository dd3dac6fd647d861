using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Main
{
    public class RecallDialogTests
    {
        private static T Field<T>(RecallVersionForm form, string name)
        {
            return (T)typeof(RecallVersionForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Recall a run by number (MainForm2's recall command): the dialog only lets OK through for a
        // whole run number, and hands the main window the number with the chosen program version.
        [Fact]
        public void TheDialogTakesAWholeRunNumberAndItsVersion()
        {
            using (var form = new RecallVersionForm())
            {
                var number = Field<ComboBoxHost>(form, "VesselNumberBox");
                var versions = Field<ComboBox>(form, "VersionBox");
                var ok = Field<ActionButton>(form, "okActiveButton");

                // Each entry is validated as leaving the box does it.
                number.Text = "12a";
                form.ValidateChildren();
                Assert.True(number.HasError());
                Assert.False(ok.IsActive, "ok active with 12a");

                number.Text = "1234";
                form.ValidateChildren();
                versions.SelectedIndex = 1;
                Assert.False(number.HasError(), "error with 1234");
                Assert.True(ok.IsActive);

                RecallInfo selection = form.Selection;
                Assert.Equal(1234, selection.Id);
                Assert.Equal(IxdeTec.RecallVersion.ConductorII, selection.Version);
                Assert.False(selection.Enabled, "enabled");
            }
        }

        // The burst test is offered only for the first version: ticked there, it is not asked for
        // once another version is chosen.
        [Fact]
        public void TheBurstTestGoesOnlyWithTheVersionThatOffersIt()
        {
            using (var form = new RecallVersionForm())
            {
                Field<ComboBoxHost>(form, "VesselNumberBox").Text = "1234";
                Field<CheckBox>(form, "BurstTestCheck").Checked = true;
                Assert.True(form.Selection.Enabled, "enabled with the first version");

                Field<ComboBox>(form, "VersionBox").SelectedIndex = 1;
                Assert.False(form.Selection.Enabled, "enabled with the second version");
            }
        }
    }
}
