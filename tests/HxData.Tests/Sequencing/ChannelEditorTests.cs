using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class ChannelEditorTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Flags).GetValue(owner);
        }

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

        // The language dialog opens on the language the tool preselects (the second one here), and
        // OK returns it.
        [Fact]
        public void TheLanguageDialogKeepsThePreselectedLanguage()
        {
            using (ChoiceDialog dialog = new ChoiceDialog())
            {
                dialog.SelectOption(StringTable.Get(100956));
                dialog.Show();
                Field<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal(StringTable.Get(100956), dialog.SelectedOption);
            }
        }

        // Run reads the ports for the engine by the gasket chosen, not by Reverse (which goes to the
        // engine on its own): parallel with Reverse unchecked and diagonal with it checked each
        // hand on the pairs the form laid out for one pass a side (hot down, cold up).
        [Fact]
        public void RunReadsThePortsOfTheGasketChosenWhateverReverseSays()
        {
            foreach (bool diagonal in new[] { false, true })
            {
                using (ChannelEditorForm form = new ChannelEditorForm())
                {
                    Field<RadioButton>(form, diagonal ? "FullFlowRadio" : "metricRadio").Checked = true;
                    Field<CheckBox>(form, "ReverseCheck").Checked = diagonal;
                    string[] boxes = { "WidthA", "WidthB", "HeightA", "HeightB", "OffsetA", "OffsetB", "SpanA", "SpanB" };
                    string[] values = { "1", "0", "1", "0", "19", "0", "20", "0" };
                    for (int index = 0; index < boxes.Length; index++)
                    {
                        Field<TextBox>(form, boxes[index]).Text = values[index];
                    }
                    object inputs = Activator.CreateInstance(typeof(ChannelEditorForm).GetNestedType("InputData", BindingFlags.NonPublic), true);
                    object[] arguments = { inputs };
                    Assert.True((bool)typeof(ChannelEditorForm).GetMethod("ReadInputsAndValidate", Flags).Invoke(form, arguments));
                    Func<string, object> read = name => inputs.GetType().GetField(name).GetValue(inputs);
                    Assert.Equal(diagonal ? global::Sequencing.Model.GCD : global::Sequencing.Model.GCP, read("ModelKind"));
                    Assert.Equal(8, read("Revision"));
                    Assert.Equal(diagonal, read("IsVisible"));
                    Assert.Equal(new[] { 1, 0 }, read("Starts"));
                    Assert.Equal(new[] { 1, 0 }, read("Ends"));
                    Assert.Equal(new[] { 19, 0 }, read("Lengths"));
                    Assert.Equal(new[] { 20, 0 }, read("Offsets"));
                    Assert.Equal(new[] { 1, 0 }, read("Widths"));
                    Assert.Equal(new[] { diagonal ? 3 : 2, 0 }, read("Heights"));
                    Assert.Equal(new[] { diagonal ? 2 : 3, 0 }, read("Depths"));
                    Assert.Equal(new[] { 4, 0 }, read("Weights"));
                }
            }
        }
    }
}
