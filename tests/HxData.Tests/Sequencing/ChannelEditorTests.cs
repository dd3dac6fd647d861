using System;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class ChannelEditorTests
    {
        // The tool's main window offers every model in its method list, sorted by their names.
        [Fact]
        public void TheEditorOffersEveryModel()
        {
            using (ChannelEditorForm form = new ChannelEditorForm())
            {
                Assert.Equal(Enum.GetValues(typeof(SEQ_GUI.HxModels)).Length, form.MethodComboBox.Items.Count);
                Assert.Equal(0, form.MethodComboBox.SelectedIndex);
                Assert.IsType<ModelIdentifier>(form.MethodComboBox.Items[0]);
            }
        }
    }
}
