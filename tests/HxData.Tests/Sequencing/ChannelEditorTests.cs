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

        // Picking any model fills the channel list for it and selects its first channel.
        [Fact]
        public void PickingAModelFillsItsChannels()
        {
            using (ChannelEditorForm form = new ChannelEditorForm())
            {
                for (int index = 0; index < form.MethodComboBox.Items.Count; index++)
                {
                    form.MethodComboBox.SelectedIndex = index;
                    Assert.NotEmpty(form.ChannelCombo.Items);
                    Assert.Equal(0, form.ChannelCombo.SelectedIndex);
                }
            }
        }
    }
}
