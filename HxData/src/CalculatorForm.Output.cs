/*
 * Fills the form from stored heat-exchanger sequencing results and recomputes nozzle flows from
 * the entered pass counts. It also edits a language settings file, keeps the output-type menu
 * choice and clears the text inputs. LoadSequencingOutput fetches a result from the sequencing
 * service by the typed number and hands it to ShowSequencing, which selects the matching model
 * candidate and fills the gasket, pass, channel and nozzle-port controls. The three output-type
 * menu handlers each uncheck the other two items, and SaveOutputOptions persists the checked
 * choice when the form closes. CheckA's state is mirrored into CheckedStateText, and
 * InitializeModelView detaches that handler while it sets CheckA.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml;
using Common;
using HxRemoting.Output;
using SEQ_GUI.HxFbDataService;
using SEQ_GUI.HxSequencingService;

public partial class CalculatorForm : Form
{
    /// <summary>
    /// Handles the lookup action. The selected kind's State chooses the path. Above 1 fetches a
    /// single result: 2 uses one service call and any higher value uses the other. Exactly 1
    /// fetches a list, may ask the user to pick one, and then reads defaults for cold-side starts.
    /// Any other State shows the input error message. Both found paths end in ShowSequencing with
    /// fromLookup set to true.
    /// </summary>
    private void LoadSequencingOutput(object sender, EventArgs e)
    {
        OutputSequencing output = null;
        List<OutputSequencing> outputs = null;
        int number = 0;
        int selected = 0;
        StateLabel type = KindComboBox.SelectedItem as StateLabel;
        // With State above 1 and empty number text, control falls through to the check below,
        // which reports the input error because State is not 1.
        if (type.State > 1 && SequenceNumberText.Text != "")
        {
            if (!int.TryParse(SequenceNumberText.Text, out number))
            {
                MessageBox.Show(StringTable.GetText2(107679), StringTable.GetText2(107216));
                return;
            }
            // The client is closed in finally, but a faulted channel is aborted instead, because
            // Close on a faulted channel throws.
            using (SEQ_GUI.HxSequencingService.HxSequencingClient client = new SEQ_GUI.HxSequencingService.HxSequencingClient(WcfBindingFactory.CreateHttpBinding(UseAltEndpoint), AlternateEndpoint))
            {
                try
                {
                    // The inner catch reports any service error and turns it into a null result,
                    // so the code after the using shows the not-found message instead of
                    // propagating the exception.
                    try
                    {
                        if (type.State == 2)
                        {
                            output = client.GetCdIISequencingOutput(number);
                        }
                        else
                        {
                            output = client.GetCdIIISequencingOutput(number);
                        }
                    }
                    catch (Exception exception)
                    {
                        ErrorReporter.Report(exception, string.Format(StringTable.GetText2(107586), type.State));
                        output = null;
                    }
                }
                finally
                {
                    if (client.State == CommunicationState.Faulted)
                    {
                        client.Abort();
                    }
                    else
                    {
                        client.Close();
                    }
                }
            }
            // A null output, from a failed call or an empty service answer, leads to the not-found
            // message with the trimmed number text.
            if (output != null)
            {
                ShowSequencing(output, true);
                return;
            }
            MessageBox.Show(string.Format(StringTable.GetText2(107625), SequenceNumberText.Text.Trim()), StringTable.GetText2(107655), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }
        if (type.State != 1 || SequenceNumberText.Text == "")
        {
            MessageBox.Show(StringTable.GetText2(107679), StringTable.GetText2(107216));
            return;
        }
        if (!int.TryParse(SequenceNumberText.Text, out number))
        {
            MessageBox.Show(StringTable.GetText2(107679), StringTable.GetText2(107216));
            return;
        }
        using (SEQ_GUI.HxSequencingService.HxSequencingClient client = new SEQ_GUI.HxSequencingService.HxSequencingClient(WcfBindingFactory.CreateHttpBinding(UseAltEndpoint), AlternateEndpoint))
        {
            try
            {
                try
                {
                    // The returned collection is copied into a list. On error an empty list is
                    // substituted, so the count check below treats failure and no match the same
                    // way.
                    outputs = new List<OutputSequencing>(client.GetCdISequencingOutput(number));
                }
                catch (Exception exception)
                {
                    ErrorReporter.Report(exception, StringTable.GetText2(107698));
                    outputs = new List<OutputSequencing>();
                }
            }
            finally
            {
                if (client.State == CommunicationState.Faulted)
                {
                    client.Abort();
                }
                else
                {
                    client.Close();
                }
            }
        }
        if (outputs.Count == 0)
        {
            MessageBox.Show(StringTable.GetText2(107679), StringTable.GetText2(107216));
            return;
        }
        // With exactly one match it is used directly. With several, each match becomes a column in
        // a MainForm grid and the user's SelectedColumn picks the result; for example, three
        // matches fill columns 0, 1 and 2.
        if (outputs.Count == 1)
        {
            selected = 0;
        }
        else
        {
            using (MainForm grid = new MainForm())
            {
                for (int row = 0; row <= outputs.Count - 1; row++)
                {
                    grid.AddColumn(row, outputs[row].MODEL_NAME.Trim(), outputs[row].HOT_PASS_1.ToString(), outputs[row].HOT_PASS_2.ToString(), outputs[row].CLD_PASS_1.ToString(), outputs[row].CLD_PASS_2.ToString(), outputs[row].HOT_CHNL_1.ToString(), outputs[row].HOT_CHNL_2.ToString(), outputs[row].CLD_CHNL_1.ToString(), outputs[row].CLD_CHNL_2.ToString(), outputs[row].HOT_CHNL_NAME_1.Trim(), outputs[row].HOT_CHNL_NAME_2.Trim(), outputs[row].CLD_CHNL_NAME_1.Trim(), outputs[row].CLD_CHNL_NAME_2.Trim(), outputs[row].DESCRIPTION);
                }
                grid.ShowDialog();
                // The selection is read after the modal dialog closes but before the using block
                // disposes the grid.
                selected = grid.SelectedColumn;
            }
        }
        output = outputs[selected];
        DataSet defaultsSet = new DataSet();
        // Only the list path reads defaults. The model name is sent to the data service, which
        // returns Base64 text holding an XML data set.
        using (SEQ_GUI.HxFbDataService.HxFbDataClient dataClient = new SEQ_GUI.HxFbDataService.HxFbDataClient(WcfBindingFactory.CreateHttpBinding(UseAltEndpoint), Endpoint))
        {
            string defaults = dataClient.GetDefaults(output.MODEL_NAME);
            dataClient.Close();
            // The reader prohibits DTD processing and has no resolver, so the XML cannot pull in
            // external entities or files.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(defaults)))
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                defaultsSet.ReadXml(reader, XmlReadMode.Auto);
            }
        }
        // Cold-side starts come from the first row of the first table, under the column named by
        // the string table entry. When that table has no rows, the value is 0.
        if (defaultsSet.Tables[0].Rows.Count > 0)
        {
            output.COLD_SIDE_STARTS = Convert.ToInt32(defaultsSet.Tables[0].Rows[0][StringTable.GetText2(107727)]);
        }
        else
        {
            output.COLD_SIDE_STARTS = 0;
        }
        ShowSequencing(output, true);
    }

    /// <summary>
    /// Public entry point for showing a result that did not come from the lookup; passing false
    /// lets the IncludeAllModels shortcut apply.
    /// </summary>
    public void ShowSequencing(OutputSequencing output)
    {
        this.ShowSequencing(output, false);
    }

    /// <summary>
    /// Fills the form from one result. The model name, split on '-', is first matched to a
    /// CandidateList entry and selected in CandidateCombo; if no match is found, a message is shown
    /// and nothing else changes. Then the gasket, pass and channel text boxes, the channel-name
    /// combo, the cold-side-starts check box and the eight nozzle ports are set from the result.
    /// </summary>
    private void ShowSequencing(OutputSequencing output, bool fromLookup)
    {
        string modelName = output.MODEL_NAME.ToString().Trim();
        ModelIdentifier candidate = null;
        string[] tokens = modelName.Split(new char[] { '-' });
        // When all models are included and the call is not from a lookup, the first token is
        // compared directly with the candidates' display text, and the second token alone picks
        // the dual-mode or primary radio button. Both tokens are read on every path, so the name
        // needs at least one '-'.
        if (IncludeAllModels && !fromLookup)
        {
            candidate = CandidateList.Find(item => item.ToString() == tokens[0]);
            if (tokens[1].Trim() == StringTable.GetText2(24548))
            {
                DualModeRadio.Checked = true;
            }
            else
            {
                PrimaryRadioButton.Checked = true;
            }
        }
        else
        {
            // Otherwise the first token is normalised before being parsed as a Sequencing.Model.
            // Names starting with a given prefix have their first one or two characters replaced
            // by another string table prefix, depending on their two-character prefix.
            string name = tokens[0];
            if (name.StartsWith(StringTable.GetText2(12520)))
            {
                string prefix = name.Substring(0, 2);
                if (prefix == StringTable.GetText2(36777) || prefix == StringTable.GetText2(107741) || prefix == StringTable.GetText2(107744) || prefix == StringTable.GetText2(107747))
                {
                    name = string.Concat(StringTable.GetText2(12531), name.Remove(0, 1));
                }
                else if (prefix == StringTable.GetText2(107750))
                {
                    name = string.Concat(StringTable.GetText2(102594), name.Remove(0, 2));
                }
            }
            // IsDefined is checked before Parse, so an unknown name gives the not-found message
            // instead of an ArgumentException.
            if (!Enum.IsDefined(typeof(Sequencing.Model), name))
            {
                MessageBox.Show(string.Format(StringTable.GetText2(107753), modelName), StringTable.GetText2(107780), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Sequencing.Model model = (Sequencing.Model)Enum.Parse(typeof(Sequencing.Model), name);
            // Delta-format models switch the form to dual mode. The model and the second name
            // token together select the HxModels value the candidate must carry.
            if (ModelExtensions.IsDeltaFormat(model))
            {
                DualModeRadio.Checked = true;
            }
            else
            {
                PrimaryRadioButton.Checked = true;
            }
            SEQ_GUI.HxModels hxModel = ModelExtensions.ToHxModelByName(model, tokens[1]);
            candidate = CandidateList.Find(item => item.Model == hxModel);
        }
        // No candidate, or a candidate missing from the combo box, gives index -1 and the same
        // not-found message.
        int index = candidate != null ? CandidateCombo.FindStringExact(candidate.ToString()) : -1;
        if (index < 0)
        {
            MessageBox.Show(string.Format(StringTable.GetText2(107753), modelName), StringTable.GetText2(107780), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }
        CandidateCombo.SelectedIndex = index;
        string[] names = new string[4];
        int[] flows = output.NZZL_FLOWS;
        // Both gasket strings have a string table marker removed, then are trimmed and upper-cased
        // for display.
        string hotGasket = output.HOT_GASKET.Replace(StringTable.GetText2(107798), "").Trim().ToUpper();
        string coldGasket = output.COLD_GASKET.Replace(StringTable.GetText2(107798), "").Trim().ToUpper();
        string hotPass1 = output.HOT_PASS_1.ToString();
        string hotPass2 = output.HOT_PASS_2.ToString();
        string coldPass1 = output.CLD_PASS_1.ToString();
        string coldPass2 = output.CLD_PASS_2.ToString();
        string hotChannel1 = output.HOT_CHNL_1.ToString();
        string hotChannel2 = output.HOT_CHNL_2.ToString();
        string coldChannel1 = output.CLD_CHNL_1.ToString();
        string coldChannel2 = output.CLD_CHNL_2.ToString();
        names[0] = output.HOT_CHNL_NAME_1.ToString().Trim();
        names[1] = output.HOT_CHNL_NAME_2.ToString().Trim();
        names[2] = output.CLD_CHNL_NAME_1.ToString().Trim();
        names[3] = output.CLD_CHNL_NAME_2.ToString().Trim();
        // COLD_SIDE_STARTS is nullable, and reading Value throws InvalidOperationException when it
        // holds none. The State 1 path in LoadSequencingOutput sets it before calling here.
        int coldSideStarts = output.COLD_SIDE_STARTS.Value;
        nameTextBox.Text = hotGasket.Trim();
        ColdGasketText.Text = coldGasket.Trim();
        HotInletOneBox.Text = hotPass1;
        HotPass2Text.Text = hotPass2;
        ColdPass1Text.Text = coldPass1;
        ColdPass2Text.Text = coldPass2;
        HotChannel1Text.Text = hotChannel1;
        FourthBox.Text = hotChannel2;
        ColdChannel1Text.Text = coldChannel1;
        ColdChannel2Text.Text = coldChannel2;
        string channelName = string.Empty;
        // When both hot names are equal, the channel text joins the first hot name and the second
        // cold name with one separator. Otherwise it joins each hot and cold pair with an inner
        // separator, puts the other separator between the pairs, and strips a string table
        // substring. The text must match a ChannelNameCombo item exactly, or a message is shown
        // and the selection stays unchanged.
        if (names[0] == names[1])
        {
            channelName = string.Concat(names[0], StringTable.GetText2(3506), names[3]);
        }
        else
        {
            channelName = string.Concat(new string[] { names[0], StringTable.GetText2(2011), names[1], StringTable.GetText2(3506), names[2], StringTable.GetText2(2011), names[3] });
            channelName = channelName.Replace(StringTable.GetText2(2013), "");
        }
        int channelIndex = ChannelNameCombo.Items.IndexOf(channelName);
        if (channelIndex >= 0)
        {
            ChannelNameCombo.SelectedIndex = channelIndex;
        }
        else
        {
            MessageBox.Show(StringTable.GetText2(107801));
        }
        // Only a value of exactly 1 checks CheckA; 0 or any other value clears it.
        if (coldSideStarts == 1)
        {
            CheckA.Checked = true;
        }
        else
        {
            CheckA.Checked = false;
        }
        // Each flow code maps to a port role: 0 not set, 1 hot inlet, 2 hot outlet, 3 cold inlet,
        // 4 cold outlet, and anything else Other. NZZL_FLOWS needs at least eight entries, or the
        // loop throws IndexOutOfRangeException.
        for (int port = 0; port <= 7; port++)
        {
            if (flows[port] == 0)
            {
                NozzleFlowGrid.Ports[port].Flow = NozzleFlow.NotSet;
            }
            else if (flows[port] == 1)
            {
                NozzleFlowGrid.Ports[port].Flow = NozzleFlow.HotInlet;
            }
            else if (flows[port] == 2)
            {
                NozzleFlowGrid.Ports[port].Flow = NozzleFlow.HotOutlet;
            }
            else if (flows[port] == 3)
            {
                NozzleFlowGrid.Ports[port].Flow = NozzleFlow.ColdInlet;
            }
            else if (flows[port] == 4)
            {
                NozzleFlowGrid.Ports[port].Flow = NozzleFlow.ColdOutlet;
            }
            else
            {
                NozzleFlowGrid.Ports[port].Flow = NozzleFlow.Other;
            }
        }
    }

    /// <summary>
    /// Lets the user pick a language stored as the first line of a settings file whose path comes
    /// from the string table. The current line is mapped to a dialog option, and unknown content
    /// falls back to the default option. On OK the choice is mapped back to its stored value,
    /// written over the file, and the form closes. A read or write failure shows its own message.
    /// </summary>
    private void EditSettingsFile(object sender, EventArgs e)
    {
        string language = "";
        string selectedLanguage = "";
        string line = "";
        string stored = "";
        ChoiceDialog dialog = new ChoiceDialog();
        try
        {
            using (StreamReader reader = new StreamReader(StringTable.GetText2(99654)))
            {
                // ReadLine returns null for an empty file, so Trim then throws and the catch shows
                // the read-error message with no option preselected.
                line = reader.ReadLine();
                string key = line.Trim();
                if (key == StringTable.GetText2(107411))
                {
                    language = StringTable.GetText2(107417);
                }
                else if (key == StringTable.GetText2(102618))
                {
                    language = StringTable.GetText2(99499);
                }
                else
                {
                    language = StringTable.GetText2(107417);
                }
            }
        }
        catch
        {
            MessageBox.Show(StringTable.GetText2(107425));
        }
        dialog.SelectOption(language);
        try
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                selectedLanguage = dialog.SelectedOption;
                string choice = selectedLanguage.Trim();
                if (choice == StringTable.GetText2(107417))
                {
                    stored = StringTable.GetText2(1116);
                }
                else if (choice == StringTable.GetText2(99499))
                {
                    stored = StringTable.GetText2(102618);
                }
                else
                {
                    stored = StringTable.GetText2(1116);
                }
                // The StreamWriter overwrites the file, so the stored value, written without a
                // newline, replaces all earlier content.
                using (StreamWriter writer = new StreamWriter(StringTable.GetText2(99654)))
                {
                    writer.Write(stored.ToString());
                }
                MessageBox.Show(StringTable.GetText2(107462));
                Close();
            }
        }
        catch
        {
            MessageBox.Show(StringTable.GetText2(107542));
        }
    }

    private void ExitClick(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Empties the ten gasket, pass and channel text boxes. The channel-name combo, radio buttons,
    /// check box and nozzle ports keep their values.
    /// </summary>
    private void ClearInputs(object sender, EventArgs e)
    {
        HotInletOneBox.Text = "";
        ColdChannel1Text.Text = "";
        nameTextBox.Text = "";
        ColdGasketText.Text = "";
        ColdPass1Text.Text = "";
        HotPass2Text.Text = "";
        ColdPass2Text.Text = "";
        HotChannel1Text.Text = "";
        FourthBox.Text = "";
        ColdChannel2Text.Text = "";
    }

    private void ClearClicked(object sender, EventArgs e)
    {
        this.ApplyNozzleFlows();
    }

    /// <summary>
    /// Runs when the form closes. The first checked item, in the order detailed, compact, full,
    /// decides the saved output type. If none is checked, the previous setting is kept, and the
    /// settings are saved either way.
    /// </summary>
    private void SaveOutputOptions(object sender, FormClosedEventArgs e)
    {
        if (DetailedMenuItem.Checked)
        {
            SEQ_GUI.Properties.Settings.Default.outputType = StringTable.GetText2(107262);
        }
        else if (CompactMenuItem.Checked)
        {
            SEQ_GUI.Properties.Settings.Default.outputType = StringTable.GetText2(107268);
        }
        else if (FullOutputMenu.Checked)
        {
            SEQ_GUI.Properties.Settings.Default.outputType = StringTable.GetText2(107278);
        }
        SEQ_GUI.Properties.Settings.Default.Save();
    }

    /// <summary>
    /// Each of these three handlers unchecks the other two output menu items, so at most one stays
    /// checked. The clicked item's own check state is not set here.
    /// </summary>
    private void SelectSimpleOutput(object sender, EventArgs e)
    {
        this.CompactMenuItem.Checked = false;
        this.FullOutputMenu.Checked = false;
    }

    private void SelectDetailedOutput(object sender, EventArgs e)
    {
        this.DetailedMenuItem.Checked = false;
        this.FullOutputMenu.Checked = false;
    }

    private void SelectFullOutput(object sender, EventArgs e)
    {
        this.DetailedMenuItem.Checked = false;
        this.CompactMenuItem.Checked = false;
    }

    /// <summary>
    /// Recomputes the nozzle ports from the four pass text boxes. If any box is not an integer, the
    /// method returns and the ports stay unchanged. BuildAssignment gets the dual-mode flag, a
    /// constant true flag and the total hot and cold passes; for example, hot passes 2 and 3 give
    /// 5.
    /// </summary>
    private void ApplyNozzleFlows(object sender, EventArgs e)
    {
        int hotPass1 = 0;
        int hotPass2 = 0;
        int coldPass1 = 0;
        int coldPass2 = 0;
        bool flag = true;
        int[] positions = new int[8];
        bool hotPass1Valid = int.TryParse(this.HotInletOneBox.Text.ToString(), out hotPass1);
        bool hotPass2Valid = int.TryParse(this.HotPass2Text.Text.ToString(), out hotPass2);
        bool coldPass1Valid = int.TryParse(this.ColdPass1Text.Text.ToString(), out coldPass1);
        bool coldPass2Valid = int.TryParse(this.ColdPass2Text.Text.ToString(), out coldPass2);
        if (!hotPass1Valid || !hotPass2Valid || !coldPass1Valid || !coldPass2Valid)
        {
            return;
        }
        bool dualMode = this.DualModeRadio.Checked;
        int hotInlet;
        int hotOutlet;
        int coldInlet;
        int coldOutlet;
        int extra1;
        int extra2;
        int extra3;
        int extra4;
        SequenceEngine.BuildAssignment(dualMode, flag, hotPass1 + hotPass2, coldPass1 + coldPass2, out hotInlet, out hotOutlet, out coldInlet, out coldOutlet, out extra1, out extra2, out extra3, out extra4);
        // BuildAssignment must return each port number in 1..8, because it is used minus one as an
        // index into the eight slots; any other value throws IndexOutOfRangeException. If two
        // outputs share a port, the later assignment wins that slot.
        positions[hotInlet - 1] = hotInlet;
        positions[hotOutlet - 1] = hotOutlet;
        positions[coldInlet - 1] = coldInlet;
        positions[coldOutlet - 1] = coldOutlet;
        // Slots still at 0 become NotSet. A filled slot takes the role of the first matching port
        // in the order hot inlet, hot outlet, cold inlet, cold outlet.
        for (int port = 0; port <= 7; port++)
        {
            if (positions[port] == 0)
            {
                this.NozzleFlowGrid.Ports[port].Flow = NozzleFlow.NotSet;
            }
            else if (positions[port] == hotInlet)
            {
                this.NozzleFlowGrid.Ports[port].Flow = NozzleFlow.HotInlet;
            }
            else if (positions[port] == hotOutlet)
            {
                this.NozzleFlowGrid.Ports[port].Flow = NozzleFlow.HotOutlet;
            }
            else if (positions[port] == coldInlet)
            {
                this.NozzleFlowGrid.Ports[port].Flow = NozzleFlow.ColdInlet;
            }
            else if (positions[port] == coldOutlet)
            {
                this.NozzleFlowGrid.Ports[port].Flow = NozzleFlow.ColdOutlet;
            }
            else
            {
                this.NozzleFlowGrid.Ports[port].Flow = NozzleFlow.Other;
            }
        }
    }

    /// <summary>
    /// Mirrors CheckA into CheckedStateText as "True" or "False", which InitializeModelView reads
    /// back to restore the choice.
    /// </summary>
    private void ColdSideStartsChanged(object sender, EventArgs e)
    {
        this.CheckedStateText = this.CheckA.Checked ? bool.TrueString : bool.FalseString;
    }

    /// <summary>
    /// Runs when the model view changes. The check-box handler is detached while CheckA is set, so
    /// a forced value does not overwrite the remembered text. A model whose sequencing model for
    /// the current mode is 0 forces CheckA on; other models restore the remembered state. The
    /// nozzle ports are then recomputed.
    /// </summary>
    private void InitializeModelView(object sender, EventArgs e)
    {
        this.CheckA.CheckedChanged -= new EventHandler(this.ColdSideStartsChanged);
        ModelIdentifier candidate = this.CandidateCombo.SelectedItem as ModelIdentifier;
        if (candidate.GetSequencingModel(this.DualModeRadio.Checked) == 0)
        {
            this.CheckA.Checked = true;
        }
        else
        {
            this.CheckA.Checked = this.CheckedStateText == bool.TrueString;
        }
        this.CheckA.CheckedChanged += new EventHandler(this.ColdSideStartsChanged);
        this.ApplyNozzleFlows();
        this.ApplyNozzleFlows(null, EventArgs.Empty);
    }

    /// <summary>
    /// Returns the candidate's ToString text, the same text ShowSequencing matches against the
    /// combo items.
    /// </summary>
    private static string DescribeCandidate(ModelIdentifier candidate)
    {
        return candidate.ToString();
    }

    /// <summary>
    /// Holds one channel's index, type, delimiter, label and four flags. The constructor sets index
    /// 0, type None, a space delimiter, an empty label and every flag false.
    /// </summary>
    private sealed class ChannelInfo
    {
        public int ChannelIndex;
        public Sequencing.ChannelType ChannelKind;
        public char Delimiter;
        public string Label;
        public bool[] Flags = new bool[4];

        public ChannelInfo()
        {
            ChannelIndex = 0;
            ChannelKind = Sequencing.ChannelType.None;
            Delimiter = ' ';
            Label = "";
            for (int index = 0; index <= 3; index++)
            {
                Flags[index] = false;
            }
        }
    }

    private sealed partial class ChannelRecord
    {
        public string Label;
        public Sequencing.ChannelType Channel;
        public char Separator;
        public string FirstChannel;
        public string SecondChannel;
    }
}
