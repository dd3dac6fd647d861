using System;
using Common;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class CalculatorFormTests
    {
        // The main window's sequencing screen opens as the main window sets it up, with every
        // model among its candidates and the two lookup kinds.
        [Fact]
        public void TheScreenOpensWithItsCandidates()
        {
            using (CalculatorForm form = new CalculatorForm())
            {
                form.ControlsEnabled = true;
                form.UseAltEndpoint = false;
                form.IsLocked = false;
                form.IsDirty = false;
                form.IncludeAllModels = true;
                Assert.Equal(Enum.GetValues(typeof(SEQ_GUI.HxModels)).Length, form.CandidateCombo.Items.Count);
                Assert.IsType<ModelIdentifier>(form.CandidateCombo.SelectedItem);
                Assert.Equal(2, form.KindComboBox.Items.Count);
            }
        }

        // Typing the passes of each side sets the ports of the nozzle assignment on the grid: two
        // hot passes and one cold one, diagonal gasket (dual, the screen's default).
        [Fact]
        public void ThePassesSetTheNozzlesOnTheGrid()
        {
            using (CalculatorForm form = new CalculatorForm())
            {
                form.HotInletOneBox.Text = "1";
                form.HotPass2Text.Text = "1";
                form.ColdPass1Text.Text = "1";
                form.ColdPass2Text.Text = "0";
                int hotIn, hotOut, coldIn, coldOut, s1, s2, s3, s4;
                ObfuscatedLookupHelpers.BuildAssignment(true, true, 2, 1, out hotIn, out hotOut, out coldIn, out coldOut, out s1, out s2, out s3, out s4);
                Assert.Equal(NozzleFlow.HotInlet, form.NozzleFlowGrid.Ports[hotIn - 1].Flow);
                Assert.Equal(NozzleFlow.HotOutlet, form.NozzleFlowGrid.Ports[hotOut - 1].Flow);
                Assert.Equal(NozzleFlow.ColdInlet, form.NozzleFlowGrid.Ports[coldIn - 1].Flow);
                Assert.Equal(NozzleFlow.ColdOutlet, form.NozzleFlowGrid.Ports[coldOut - 1].Flow);
                Assert.Equal(4, Array.FindAll(form.NozzleFlowGrid.Ports.ToArray(), port => port.Flow == NozzleFlow.NotSet).Length);
            }
        }

        // Choosing the parallel gasket (primary) moves the hot inlet across to port 4 and the cold
        // outlet to port 1; the diagonal one (the default) has them the other way round.
        [Fact]
        public void TheGasketChoiceSetsTheInletSide()
        {
            using (CalculatorForm form = new CalculatorForm())
            {
                Assert.Equal(NozzleFlow.HotInlet, form.NozzleFlowGrid.Ports[0].Flow);
                form.PrimaryRadioButton.Checked = true;
                Assert.Equal(NozzleFlow.ColdOutlet, form.NozzleFlowGrid.Ports[0].Flow);
                Assert.Equal(NozzleFlow.HotInlet, form.NozzleFlowGrid.Ports[3].Flow);
            }
        }
    }
}
