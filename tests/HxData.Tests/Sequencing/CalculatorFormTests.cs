using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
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
                SequenceEngine.BuildAssignment(true, true, 2, 1, out hotIn, out hotOut, out coldIn, out coldOut, out s1, out s2, out s3, out s4);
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

        // Run reads the ports for the engine by the gasket chosen, not by the cold-side-starts box
        // (which goes to the engine on its own): parallel (primary) with the box unchecked hands
        // on the pairs the screen laid out for one pass a side.
        [Fact]
        public void RunReadsThePortsOfTheGasketChosen()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            using (CalculatorForm form = new CalculatorForm())
            {
                form.PrimaryRadioButton.Checked = true;
                ((CheckBox)typeof(CalculatorForm).GetField("CheckA", flags).GetValue(form)).Checked = false;
                form.HotInletOneBox.Text = "1";
                form.HotPass2Text.Text = "0";
                form.ColdPass1Text.Text = "1";
                form.ColdPass2Text.Text = "0";
                foreach (string box in new[] { "HotChannel1Text", "FourthBox", "ColdChannel1Text", "ColdChannel2Text" })
                {
                    ((TextBox)typeof(CalculatorForm).GetField(box, flags).GetValue(form)).Text = box == "HotChannel1Text" ? "19" : box == "ColdChannel1Text" ? "20" : "0";
                }
                object inputs = Activator.CreateInstance(typeof(CalculatorForm).GetNestedType("CalculationInputs", BindingFlags.NonPublic), true);
                Assert.True((bool)typeof(CalculatorForm).GetMethod("TryReadInputs", flags).Invoke(form, new[] { inputs }));
                Func<string, object> read = name => inputs.GetType().GetField(name).GetValue(inputs);
                Assert.Equal(global::Sequencing.Model.GCP, read("ModelKind"));
                Assert.Equal(false, read("Visible"));
                Assert.Equal(new[] { 1, 0 }, read("Starts"));
                Assert.Equal(new[] { 1, 0 }, read("Ends"));
                Assert.Equal(new[] { 19, 0 }, read("Steps"));
                Assert.Equal(new[] { 20, 0 }, read("Offsets"));
                Assert.Equal(new[] { 1, 0 }, read("Gains"));
                Assert.Equal(new[] { 2, 0 }, read("Pans"));
                Assert.Equal(new[] { 3, 0 }, read("Tempos"));
                Assert.Equal(new[] { 4, 0 }, read("Delays"));
            }
        }

        // The report's plate ranges reach a last row that could extend a run (all four Muted and
        // Active flags set, no marker): a run of interleaved rows closes on it (rows 1 and 3, row
        // 2), and one that follows a plain row is written alone (row 1, row 2).
        [Fact]
        public void TheReportRangesEndOnALastRowThatCouldExtendARun()
        {
            foreach (bool plainFirst in new[] { false, true })
            {
                NodeList rows = new NodeList();
                foreach (string code in new[] { "A", "B", "A" })
                {
                    ChannelDescriptor row = new ChannelDescriptor { Slot = rows.Count + 1, Code = code, Side = code == "A" ? 'H' : 'C' };
                    row.Primary = row.Secondary = new FlagSet(!plainFirst || rows.Count > 0, true, true, true);
                    rows.Add(row);
                }
                if (plainFirst)
                    rows.RemoveAt(2);
                ArrayList records = new ArrayList();
                using (CalculatorForm form = new CalculatorForm())
                {
                    typeof(CalculatorForm).GetMethod("CollectRouteLabels", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { rows, records });
                }
                Assert.Equal(2, records.Count);
                Assert.Equal("2", records[1].GetType().GetField("Label").GetValue(records[1]));
            }
        }
    }
}
