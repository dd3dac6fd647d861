using System;
using System.Windows.Forms;
using Common;

public partial class ChannelEditorForm
{
    /// <summary>
    /// Reads the run from the form: the model of the selected method in the chosen flow (diagonal
    /// for full flow), the plates and channels of the two passes of each side, the channel names,
    /// the gaskets, and the port of each role from the port grid. A box that is not a number
    /// throws, which RunSequence reports. False when no method is selected.
    /// </summary>
    private bool ReadInputsAndValidate(ref ChannelEditorForm.InputData inputs)
    {
        ModelIdentifier preset = MethodComboBox.SelectedItem as ModelIdentifier;
        if (preset == null)
        {
            return false;
        }
        inputs.ModelKind = preset.GetSequencingModel(FullFlowRadio.Checked);
        inputs.Revision = preset.GetNumber();
        inputs.Starts[0] = Convert.ToInt32(WidthA.Text);
        inputs.Starts[1] = Convert.ToInt32(WidthB.Text);
        inputs.Ends[0] = Convert.ToInt32(HeightA.Text);
        inputs.Ends[1] = Convert.ToInt32(HeightB.Text);
        inputs.Lengths[0] = Convert.ToInt32(OffsetA.Text);
        inputs.Lengths[1] = Convert.ToInt32(OffsetB.Text);
        inputs.Offsets[0] = Convert.ToInt32(SpanA.Text);
        inputs.Offsets[1] = Convert.ToInt32(SpanB.Text);
        inputs.Primary = HeaderTextA.Text;
        inputs.Secondary = HeaderTextB.Text;
        inputs.IsLocked = ForceCheck.Checked;
        inputs.IsVisible = ReverseCheck.Checked;

        // The channel names read "hot / cold", each side "first - second" when its passes differ,
        // as ShowSequencing writes them.
        string[] names = SplitChannelNames(ChannelCombo.Text, " / ", " - ");
        inputs.Names[0] = names[0];
        inputs.Names[1] = names[1];
        inputs.Aliases[0] = names[2];
        inputs.Aliases[1] = names[3];

        IntList positions = PortPositions(NozzleGridData, inputs.Starts[0] + inputs.Starts[1], inputs.Ends[0] + inputs.Ends[1], FullFlowRadio.Checked);
        inputs.Widths[0] = positions[0];
        inputs.Widths[1] = positions[1];
        inputs.Heights[0] = positions[2];
        inputs.Heights[1] = positions[3];
        inputs.Depths[0] = positions[4];
        inputs.Depths[1] = positions[5];
        inputs.Weights[0] = positions[6];
        inputs.Weights[1] = positions[7];
        return true;
    }

    /// <summary>
    /// The first and second hot and cold channel names of a channel list item: the two sides
    /// apart at sideSeparator, each side's two passes at passSeparator (one name for both).
    /// CalculatorForm reads its own items the same way.
    /// </summary>
    internal static string[] SplitChannelNames(string text, string sideSeparator, string passSeparator)
    {
        string[] sides = text.Split(new string[] { sideSeparator }, StringSplitOptions.None);
        string[] hot = sides[0].Split(new string[] { passSeparator }, StringSplitOptions.None);
        string[] cold = (sides.Length > 1 ? sides[1] : sides[0]).Split(new string[] { passSeparator }, StringSplitOptions.None);
        return new string[] { hot[0].Trim(), hot[hot.Length - 1].Trim(), cold[0].Trim(), cold[cold.Length - 1].Trim() };
    }

    /// <summary>
    /// The port of each role (UpdateState) from the flows set on the port grid, coded as the
    /// sequencing service numbers them: 1 hot inlet, 2 hot outlet, 3 cold inlet, 4 cold outlet,
    /// 5 any other use; horizontal is the diagonal gasket (FlowPlanner pairs the ports across the
    /// plate). CalculatorForm reads its grid the same way.
    /// </summary>
    internal static IntList PortPositions(PortGridControl grid, int hotPlates, int coldPlates, bool horizontal)
    {
        IntList codes = new IntList();
        for (int port = 0; port < grid.Ports.Count && port < codes.Count; port++)
        {
            switch (grid.Ports[port].Flow)
            {
                case NozzleFlow.HotInlet: codes[port] = 1; break;
                case NozzleFlow.HotOutlet: codes[port] = 2; break;
                case NozzleFlow.ColdInlet: codes[port] = 3; break;
                case NozzleFlow.ColdOutlet: codes[port] = 4; break;
                case NozzleFlow.Other: codes[port] = 5; break;
            }
        }
        IntList positions = new IntList();
        SequenceEngine.UpdateState(hotPlates, coldPlates, horizontal, codes, ref positions);
        return positions;
    }

    /// <summary>Puts the channel rows of the computed sequence into a new result window.</summary>
    private void ProcessChannels(Sequencing.Model model, int revision, NodeList rows)
    {
        reportDialog = ReportDialog.ForRows(model + " " + revision, rows);
    }

    /// <summary>
    /// Shows the plate listing of the computed sequence: in the result window that RunSequence
    /// opens when the details are asked for (below the channel rows), else in a window of its own.
    /// </summary>
    private void ShowSequenceDetail(Sequencing.Model model, int revision, ChannelEditorForm.InputData inputs, NodeList rows)
    {
        string listing = SequenceFormatter.FormatSequence(model, revision, inputs.Primary, inputs.Secondary, UseDefaults, rows);
        ReportDialog.ShowListing(this, reportDialog, detailsMenuItem.Checked, model + " " + revision, listing);
    }
}
