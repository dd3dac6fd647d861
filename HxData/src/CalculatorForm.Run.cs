using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

public partial class CalculatorForm
{
    /// <summary>
    /// Reads the run from the form, as ChannelEditorForm reads its own: the model of the selected
    /// candidate in the chosen flow (diagonal for dual), the plates and channels of the two passes
    /// of each side, the channel names, the gaskets, and the port of each role from the port grid.
    /// A box that is not a number throws, which RunCalculation reports. False when no candidate is
    /// selected.
    /// </summary>
    private bool TryReadInputs(ref CalculationInputs inputs)
    {
        ModelIdentifier candidate = CandidateCombo.SelectedItem as ModelIdentifier;
        if (candidate == null)
        {
            return false;
        }
        inputs.ModelKind = candidate.GetSequencingModel(DualModeRadio.Checked);
        inputs.Level = candidate.GetNumber();
        inputs.Starts[0] = Convert.ToInt32(HotInletOneBox.Text);
        inputs.Starts[1] = Convert.ToInt32(HotPass2Text.Text);
        inputs.Ends[0] = Convert.ToInt32(ColdPass1Text.Text);
        inputs.Ends[1] = Convert.ToInt32(ColdPass2Text.Text);
        inputs.Steps[0] = Convert.ToInt32(HotChannel1Text.Text);
        inputs.Steps[1] = Convert.ToInt32(FourthBox.Text);
        inputs.Offsets[0] = Convert.ToInt32(ColdChannel1Text.Text);
        inputs.Offsets[1] = Convert.ToInt32(ColdChannel2Text.Text);
        inputs.Caption = nameTextBox.Text;
        inputs.Description = ColdGasketText.Text;
        inputs.Locked = CheckB.Checked;
        inputs.Visible = CheckA.Checked;

        // The channel names read hot and cold, each side first and second when its passes differ,
        // with the separators ShowSequencing writes.
        string[] names = ChannelEditorForm.SplitChannelNames(ChannelNameCombo.Text, StringTable.GetText2(3506), StringTable.GetText2(2011));
        inputs.Names[0] = names[0];
        inputs.Names[1] = names[1];
        inputs.Tags[0] = names[2];
        inputs.Tags[1] = names[3];

        IntList positions = ChannelEditorForm.PortPositions(NozzleFlowGrid, inputs.Starts[0] + inputs.Starts[1], inputs.Ends[0] + inputs.Ends[1], DualModeRadio.Checked);
        inputs.Gains[0] = positions[0];
        inputs.Gains[1] = positions[1];
        inputs.Pans[0] = positions[2];
        inputs.Pans[1] = positions[3];
        inputs.Tempos[0] = positions[4];
        inputs.Tempos[1] = positions[5];
        inputs.Delays[0] = positions[6];
        inputs.Delays[1] = positions[7];
        return true;
    }

    /// <summary>Puts the channel rows of the computed sequence into a new result window.</summary>
    private void ExportChannels(Sequencing.Model model, int level, NodeList channels)
    {
        ResultDialog = ReportDialog.ForRows(model + " " + level, channels);
    }

    /// <summary>
    /// The report of the computed sequence: the plate ranges with their channel and names
    /// (CollectRouteLabels), the count of each channel (RecordChannelEntries) and of each plate
    /// (RecordRouteEntries). It goes into the result window when the details are asked for (above
    /// the channel rows), else into a window of its own.
    /// </summary>
    private void PrintReport(Sequencing.Model model, int level, CalculationInputs inputs, NodeList channels)
    {
        ArrayList records = new ArrayList();
        ArrayList counts = new ArrayList();
        ArrayList plates = new ArrayList();
        CollectRouteLabels(channels, records);
        RecordChannelEntries(inputs, channels, counts);
        RecordRouteEntries(channels, plates);
        StringBuilder report = new StringBuilder();
        report.AppendLine(string.Join("\t", model, level, inputs.Caption, inputs.Description));
        foreach (ChannelRecord record in records)
        {
            report.AppendLine(string.Join("\t", record.Label, record.Channel, record.Separator, record.FirstChannel, record.SecondChannel));
        }
        report.AppendLine();
        foreach (ChannelInfo channel in counts)
        {
            report.AppendLine(string.Join("\t", channel.ChannelIndex, channel.ChannelKind, channel.Delimiter, channel.Label));
        }
        report.AppendLine();
        foreach (RouteEntry plate in plates)
        {
            report.AppendLine(string.Join("\t", plate.Position, plate.Symbol, plate.Name));
        }
        ReportDialog.ShowListing(this, ResultDialog, DetailedMenuItem.Checked, model + " " + level, report.ToString());
    }
}
