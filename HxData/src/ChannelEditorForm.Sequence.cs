/*
 * Runs a two-sided sequence calculation from the form's inputs and shows either its result or a
 * localized error, and it also sets up and maintains the form's output menus, the nozzle-flow
 * context menu, the channel list and a saved culture-name setting. RunSequence reads and validates
 * the inputs into an InputData, passes them with the chosen CalcMode to
 * SequenceEngine.ComputeSequence, and on a zero return hands the filled NodeList to the detail
 * views. InitializeForm checks one output menu item from the saved output type, and RunSequence
 * later reads that choice through detailsMenuItem.Checked. InitializeForm also builds the nozzle
 * grid's context menu, whose tagged items OnNozzleFlowSelected applies to a port. OnProfileChanged
 * keeps the reverse check box state in checkedStateText across preset changes. ChooseOutputType
 * rewrites a one-line file with one of the culture-name strings that the other methods compare
 * with the current UI culture, then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Common;
using SEQ_GUI.Properties;
using System.IO;
using System.Windows.Forms.Integration;
using System.Drawing.Drawing2D;
using Microsoft.VisualBasic;

public partial class ChannelEditorForm : Form
{
    /// <summary>
    /// Handler that starts the calculation. No failure leaves this method as an exception. A failed
    /// validation returns quietly, a non-zero engine code shows a message box, and any exception is
    /// caught and shown at the end.
    /// </summary>
    private void RunSequence(object sender, EventArgs e)
    {
        // Both branches of the radio check below assign mode, so it is always set before the
        // engine call.
        CalcMode mode;
        int errorCode = 0;
        string errorText = "";
        // Filled by ReadInputsAndValidate through ref. Each of its per-side arrays is read at
        // indexes 0 and 1, so those arrays must hold at least two entries.
        ChannelEditorForm.InputData inputSet = new ChannelEditorForm.InputData();
        // Passed by ref to the engine, which fills it. It is then handed to ProcessChannels and
        // ShowSequenceDetail on success.
        NodeList rs = new NodeList();

        // Passed by ref to the engine, but this method does not read it again after the call.
        CounterSet counters = new CounterSet();
        try
        {
            // Removes a file in the user's temp folder before each run. File.Delete does not throw
            // when the file is absent, but other failures, such as denied access, end in the
            // generic catch below.
            File.Delete(Path.Combine(Path.GetTempPath(), StringTable.Get(100835)));
            if (FullFlowRadio.Checked == true)
            {
                mode = CalcMode.FullFlow;
            }
            else
            {
                mode = CalcMode.Standard;
            }

            // Convert.ToInt32 throws FormatException for empty or non-numeric text and
            // OverflowException for values outside the int range. A bad width text therefore
            // reaches the generic catch before any input is read.
            Convert.ToInt32(WidthA.Text);
            Convert.ToInt32(WidthB.Text);

            // When validation fails this method returns without a message box of its own.
            if (this.ReadInputsAndValidate(ref inputSet) == false)
            {
                return;
            }

            // A return of 0 means success, and any other value is mapped to a message below. Each
            // pair of arguments passes the side-0 value first and then the side-1 value.
            errorCode = SequenceEngine.ComputeSequence(inputSet.ModelKind, inputSet.Revision, inputSet.Starts[0], inputSet.Starts[1],
                                            inputSet.Ends[0], inputSet.Ends[1], inputSet.Lengths[0], inputSet.Lengths[1],
                                            inputSet.Offsets[0], inputSet.Offsets[1], inputSet.Names[0], inputSet.Names[1],
                                            inputSet.Aliases[0], inputSet.Aliases[1], inputSet.Widths[0], inputSet.Widths[1],
                                            inputSet.Heights[0], inputSet.Heights[1], inputSet.Depths[0], inputSet.Depths[1],
                                            inputSet.Weights[0], inputSet.Weights[1], inputSet.IsLocked, inputSet.IsVisible, inputSet.Options,
                                            mode, UseDefaults, ref counters, ref rs);

            if (errorCode == 0)
            {
                // ProcessChannels runs before ShowSequenceDetail, and only when the details output
                // is chosen. ShowSequenceDetail runs on every success.
                if (detailsMenuItem.Checked)
                {
                    this.ProcessChannels(inputSet.ModelKind, inputSet.Revision, rs);
                }
                this.ShowSequenceDetail(inputSet.ModelKind, inputSet.Revision, inputSet, rs);
                if (detailsMenuItem.Checked)
                {
                    try
                    {
                        // The form is dimmed to 20% opacity while the modal report dialog is open
                        // and is restored to full opacity once the dialog closes.
                        this.Opacity = 0.2;
                        reportDialog.ShowDialog();
                        this.Opacity = 1;
                    }
                    finally
                    {
                        // The finally block disposes the reportDialog field once ShowDialog
                        // returns, and also when ShowDialog throws.
                        reportDialog.Dispose();
                    }
                }
            }
            else
            {
                // Each handled code picks one of two texts, depending on whether the current UI
                // culture name equals string-table entry 1116 or 103131. If the culture matches
                // neither, errorText stays empty. For example, code 3 under a culture that matches
                // entry 103131 gives the text of entry 103778.
                switch (errorCode)
                {
                    case 1:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(103547);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(103573);
                        }
                        break;
                    case 2:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(103618);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(103658);
                        }
                        break;
                    case 3:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(103735);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(103778);
                        }
                        break;
                    case 4:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(103873);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(103905);
                        }
                        break;
                    case 5:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(103954);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(103998);
                        }
                        break;
                    case 6:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104100);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(104150);
                        }
                        break;
                    case 7:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104266);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(104315);
                        }
                        break;
                    case 8:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104427);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(104472);
                        }
                        break;
                    case 9:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104576);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(104627);
                        }
                        break;
                    case 10:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104743);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(104793);
                        }
                        break;
                    // Codes 11 through 19 set no text. Neither does the default case, for example
                    // code 40 or 99. For these codes the box below shows an empty message under
                    // its title.
                    case 11:
                        break;
                    case 12:
                        break;
                    case 13:
                        break;
                    case 14:
                        break;
                    case 15:
                        break;
                    case 16:
                        break;
                    case 17:
                        break;
                    case 18:
                        break;
                    case 19:
                        break;
                    case 20:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104905);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(104939);
                        }
                        break;
                    case 21:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(104983);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105013);
                        }
                        break;
                    case 22:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(105082);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105137);
                        }
                        break;
                    case 23:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(105244);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105285);
                        }
                        break;
                    case 24:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(105376);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105423);
                        }
                        break;
                    case 25:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(105529);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105601);
                        }
                        break;
                    case 26:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(105720);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105777);
                        }
                        break;
                    case 27:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(105857);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(105915);
                        }
                        break;
                    case 28:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106009);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106061);
                        }
                        break;
                    case 29:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106149);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106191);
                        }
                        break;
                    case 30:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106275);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106295);
                        }
                        break;
                    case 31:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106329);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106381);
                        }
                        break;
                    case 32:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106502);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106588);
                        }
                        break;
                    case 33:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106757);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106807);
                        }
                        break;
                    case 34:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(106884);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(106946);
                        }
                        break;
                    case 35:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107057);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107098);
                        }
                        break;
                    case 36:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107173);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107214);
                        }
                        break;
                    case 37:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107289);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107332);
                        }
                        break;
                    case 38:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107368);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107415);
                        }
                        break;
                    case 39:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107477);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107506);
                        }
                        break;
                    // Codes 100 and 200 are handled apart from the contiguous range 1 to 39.
                    case 100:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107565);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107593);
                        }
                        break;
                    case 200:
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(1116))
                        {
                            errorText = StringTable.Get(107639);
                        }
                        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
                        {
                            errorText = StringTable.Get(107674);
                        }
                        break;
                    default:
                        break;
                }
                // Shown once for any non-zero code, with its title taken from the string table.
                MessageBox.Show(errorText, StringTable.Get(107729));
            }
        }
        catch (Exception exception)
        {
            // A SequenceException carries a message meant for the user, so it is shown as it is
            // and not reported.
            if (exception is SequenceException)
            {
                MessageBox.Show(exception.Message);
            }
            else
            {
                // Every other exception, including width parse failures and file-delete failures
                // from above, gets a generic message and is then passed to ErrorReporter with a
                // subject line.
                MessageBox.Show(StringTable.Get(107741));
                ErrorReporter.ReportExceptionWithSubject(exception, StringTable.Get(107758));
            }
        }

    }

    /// <summary>
    /// Sets menu visibility and check states from two flags and the saved output type, then fills
    /// the nozzle context menu. For one culture it also fixes the file combo box.
    /// </summary>
    private void InitializeForm(object sender, EventArgs e)
    {
        this.SizeGripStyle = SizeGripStyle.Hide;

        // The log item is visible only when isCalibrated is set, and the details item only when
        // detailsMenuEnabled is set.
        logMenuItem.Visible = isCalibrated;
        detailsMenuItem.Visible = detailsMenuEnabled;
        // An empty or missing output type is replaced by the same entry that checks
        // detailsMenuItem below, and it is saved right away. Later starts therefore default to the
        // details output.
        if (string.IsNullOrEmpty(Settings.Instance.outputType))
        {
            Settings.Instance.outputType = StringTable.Get(107775);
            Settings.Instance.Save();
        }
        // When both flags are off, the exit item is checked whatever the saved setting says, and
        // two more menu items are hidden.
        if ((detailsMenuEnabled == false) && (isCalibrated == false))
        {
            exitMenuItem.Checked = true;
            firstMenuItem.Visible = false;
            extraMenuItem.Visible = false;
        }
        else
        {
            // A saved value that matches none of the three entries leaves all three items
            // unchecked.
            string outputType = Settings.Instance.outputType;
            if (outputType == StringTable.Get(107775))
            {
                detailsMenuItem.Checked = true;
            }
            else if (outputType == StringTable.Get(107781))
            {
                exitMenuItem.Checked = true;
            }
            else if (outputType == StringTable.Get(107791))
            {
                logMenuItem.Checked = true;
            }
        }
        // A separator is added first, then six items, each tagged with its NozzleFlow. The handler
        // subscribed below reads that tag.
        NozzleGridData.PortContextMenu.Items.Add(new ToolStripSeparator());
        this.AddNozzleFlowItem(StringTable.Get(107802), NozzleFlow.NotSet);
        this.AddNozzleFlowItem(StringTable.Get(107807), NozzleFlow.HotInlet);
        this.AddNozzleFlowItem(StringTable.Get(107814), NozzleFlow.HotOutlet);
        this.AddNozzleFlowItem(StringTable.Get(107822), NozzleFlow.ColdInlet);
        this.AddNozzleFlowItem(StringTable.Get(107830), NozzleFlow.ColdOutlet);
        this.AddNozzleFlowItem(StringTable.Get(107839), NozzleFlow.Other);
        NozzleGridData.ContextItemClicked += new EventHandler<PortGridControl.ContextItemEventArgs>(this.OnNozzleFlowSelected);

        // For a UI culture that equals entry 103131, the file box gets three fixed items, the
        // first is selected, and the box is disabled so the choice cannot be changed.
        if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.Get(103131))
        {
            fileComboBox.Items.Clear();
            fileComboBox.Items.Add(StringTable.Get(107845));
            fileComboBox.Items.Add(StringTable.Get(107869));
            fileComboBox.Items.Add(StringTable.Get(107892));
            fileComboBox.SelectedIndex = 0;
            fileComboBox.Enabled = false;
        }
    }

    /// <summary>
    /// Assigns default flows to eight nozzle ports. Ports must hold at least eight entries, or the
    /// indexing throws.
    /// </summary>
    private void ApplyNozzleFlows()
    {
        bool flag = metricRadio.Checked;
        // With metricRadio unchecked, port 0 is the hot inlet and port 3 the cold outlet. With it
        // checked these two swap: port 0 becomes the cold outlet and port 3 the hot inlet. Ports 1
        // and 2 get the same flows in both cases.
        if (flag == false)
        {
            NozzleGridData.Ports[2].Flow = NozzleFlow.HotOutlet;
            NozzleGridData.Ports[1].Flow = NozzleFlow.ColdInlet;
            NozzleGridData.Ports[3].Flow = NozzleFlow.ColdOutlet;
            NozzleGridData.Ports[0].Flow = NozzleFlow.HotInlet;
        }
        else
        {
            NozzleGridData.Ports[2].Flow = NozzleFlow.HotOutlet;
            NozzleGridData.Ports[1].Flow = NozzleFlow.ColdInlet;
            NozzleGridData.Ports[3].Flow = NozzleFlow.HotInlet;
            NozzleGridData.Ports[0].Flow = NozzleFlow.ColdOutlet;
        }
        // Ports 4 to 7 are cleared to NotSet in both cases.
        NozzleGridData.Ports[4].Flow = NozzleFlow.NotSet;
        NozzleGridData.Ports[5].Flow = NozzleFlow.NotSet;
        NozzleGridData.Ports[6].Flow = NozzleFlow.NotSet;
        NozzleGridData.Ports[7].Flow = NozzleFlow.NotSet;
    }


    //! @brief This function adds a clickable nozzle flow item to the context menu of the nozzle grid.
    //! @param[in] str The text of the menu item.
    //! @param[in] var The nozzle flow that the menu item stands for.
    private void AddNozzleFlowItem(string str, NozzleFlow var)
    {
        ToolStripItem toolStripItem = NozzleGridData.PortContextMenu.Items.Add(str);
        // OnNozzleFlowSelected reads this tag, and only items tagged this way change a port.
        toolStripItem.Tag = var;
    }

    //! @brief This function applies the nozzle flow of the clicked menu item to the clicked nozzle.
    //! @param[in] a The 'sender'.  Not used in this function!
    //! @param[in] b The 'event' itself, holding the clicked item and the nozzle index.
    private void OnNozzleFlowSelected(object a, PortGridControl.ContextItemEventArgs b)
    {
        // The separator and any item without a NozzleFlow tag are ignored, so clicking one changes
        // nothing.
        if    (!(b.ClickedItem.Tag is NozzleFlow)) return;
        // The event port number is one-based and the Ports list is zero-based. For example, port 1
        // sets Ports[0].
        NozzleGridData.Ports[b.PortNumber - 1].Flow = (NozzleFlow)b.ClickedItem.Tag;
    }


    //! @brief Refills the channel list and the check boxes for the selected preset.
    private void OnProfileChanged(object sender, EventArgs e)
    {
        // SelectedItem must be a ModelIdentifier, or the cast throws.
        ModelIdentifier preset = (ModelIdentifier)MethodComboBox.SelectedItem;
        // The preset's number and prefix together decide both the channel list and the ForceCheck
        // state below.
        int size = preset.GetNumber();
        string typeText = preset.GetPrefix();

                // Within this method checkedStateText is set only while it is empty. The first
                // call therefore captures ReverseCheck's state, and later calls restore that saved
                // text.
                if (checkedStateText.Length == 0)
                {
                    checkedStateText = ReverseCheck.Checked ? bool.TrueString : bool.FalseString;
                }
                // The list is cleared and then refilled. listFilled records whether any branch
                // added items, so the fallback below can fill it otherwise.
                ChannelCombo.Items.Clear();
                bool listFilled = false;
                // A null prefix skips every branch and ends in DefaultOptions.
                if (typeText != null)
                {
                    if (typeText == StringTable.Get(85817))
                    {
                        ChannelCombo.Items.AddRange(PrimaryOptions);
                        listFilled = true;
                    }
                    else if (typeText == StringTable.Get(103104))
                    {
                        ChannelCombo.Items.AddRange(SecondaryOptions);
                        listFilled = true;
                    }
                    else if (typeText == StringTable.Get(107912))
                    {
                        // For this prefix, sizes 30 and 80 get a single fixed entry. Every other
                        // size, for example 57, gets StandardOptions.
                        if (size == 30 || size == 80)
                        {
                            ChannelCombo.Items.Add(StringTable.Get(102323));
                        }
                        else
                        {
                            ChannelCombo.Items.AddRange(StandardOptions);
                        }
                        listFilled = true;
                    }
                    else if (typeText == StringTable.Get(107915))
                    {
                        if (size == 83)
                        {
                            ChannelCombo.Items.AddRange(SpecialOptions);
                        }
                        else
                        {
                            ChannelCombo.Items.AddRange(AlternateOptions);
                        }
                        listFilled = true;
                    }
                    else if (typeText == StringTable.Get(107918))
                    {
                        ChannelCombo.Items.AddRange(ExtendedOptions);
                        listFilled = true;
                    }
                    else if (typeText == StringTable.Get(103107))
                    {
                        // For this prefix only size 960 gets WideOptions. For example, size 900
                        // leaves listFilled false and falls to DefaultOptions.
                        if (size == 960)
                        {
                            ChannelCombo.Items.AddRange(WideOptions);
                            listFilled = true;
                        }
                    }
                    else if (typeText == StringTable.Get(107921))
                    {
                        // For this prefix, sizes 13, 16 and 30 fall to DefaultOptions. Any other
                        // size, for example 20, gets PrimaryOptions.
                        if (size != 13 && size != 16 && size != 30)
                        {
                            ChannelCombo.Items.AddRange(PrimaryOptions);
                            listFilled = true;
                        }
                    }
                }
                // Also reached for any prefix that matches no branch, including entry 85820, which
                // is tested only for ForceCheck below.
                if (!listFilled)
                {
                    ChannelCombo.Items.AddRange(DefaultOptions);
                }

                // Index 0 must exist, so whichever option array was chosen must hold at least one
                // item, or setting SelectedIndex throws ArgumentOutOfRangeException.
                ChannelCombo.SelectedIndex = 0;
                // ForceCheck follows prefix and size. For example, prefix 85817 with size 60
                // checks it and size 59 does not, and prefix 103107 uses a threshold of 801.
                // Prefixes not listed leave it unchecked.
                if (typeText == StringTable.Get(85817))
                {
                    ForceCheck.Checked = size >= 60;
                }
                else if (typeText == StringTable.Get(103107))
                {
                    ForceCheck.Checked = size >= 801;
                }
                else if (typeText == StringTable.Get(107912))
                {
                    ForceCheck.Checked = size == 57 || size == 97 || size == 187;
                }
                else if (typeText == StringTable.Get(85820))
                {
                    // Only the listed sizes check the box. For example, 145 checks it and 146 does
                    // not.
                    ForceCheck.Checked = size == 152 || size == 218 || size == 284 || size == 240 || size == 340 || size == 440 || size == 85 || size == 145 || size == 205;
                }
                else
                {
                    ForceCheck.Checked = false;
                }
                // The handler is unhooked so that setting Checked below does not raise
                // OnColdSideChecked. It is hooked again right after the assignment.
                ReverseCheck.CheckedChanged -= this.OnColdSideChecked;
                // A sequencing model of 0 forces the reverse option on. Otherwise the state saved
                // on the first call is restored.
                if (preset.GetSequencingModel(FullFlowRadio.Checked) == 0)
                {
                    ReverseCheck.Checked = true;
                }
                else
                {
                    ReverseCheck.Checked = (this.checkedStateText == bool.TrueString);
                }
                ReverseCheck.CheckedChanged += this.OnColdSideChecked;

    }

    /// <summary>
    /// Reads a saved culture name from a file and preselects the matching option. On OK it writes
    /// the chosen culture name back, confirms and closes the form.
    /// </summary>
    private void ChooseOutputType(object sender, EventArgs e)
    {
        // Stays empty if reading the file fails, so the dialog is then given an empty selection.
        string text = "";
        ChoiceDialog dialog = new ChoiceDialog();
        try
        {
            // The StreamReader constructor throws if the file is missing, and the outer catch
            // shows a message.
            StreamReader streamReader = new StreamReader(StringTable.Get(101111));
            try
            {
                // Only the first line is read and trimmed. An empty file makes ReadLine return
                // null, so Trim throws and the catch below handles it.
                string text3 = streamReader.ReadLine().Trim();
                // The read value is mapped to one of two option labels. Any value that is not
                // recognized gets the same label as entry 107924.
                if (text3 == StringTable.Get(107924))
                {
                    text = StringTable.Get(107930);
                }
                else if (text3 == StringTable.Get(103131))
                {
                    text = StringTable.Get(100956);
                }
                else
                {
                    text = StringTable.Get(107930);
                }
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Dispose();
                }
            }
        }
        catch
        {
            MessageBox.Show(StringTable.Get(107938));
        }
        // The option is preselected before the dialog is shown.
        dialog.SelectOption(text);
        try
        {
            // Only OK writes anything. Cancelling leaves both the file and the form as they were.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string text2 = dialog.SelectedOption.Trim();
                // Reverse mapping of the label: 107930 becomes 1116, 100956 becomes 103131, and
                // anything else becomes 1116.
                if (text2 == StringTable.Get(107930))
                {
                    text = StringTable.Get(1116);
                }
                else if (text2 == StringTable.Get(100956))
                {
                    text = StringTable.Get(103131);
                }
                else
                {
                    text = StringTable.Get(1116);
                }
                // A StreamWriter opened on a path overwrites the file. Write adds no newline, so
                // the file holds just the name, which ReadLine above returns whole.
                using (StreamWriter streamWriter = new StreamWriter(StringTable.Get(101111)))
                {
                    streamWriter.Write(text.ToString());
                }
                MessageBox.Show(StringTable.Get(107975));
                // The form closes only after a successful write and the confirmation message.
                Close();
            }
        }
        catch
        {
            // Covers write failures and dialog errors. The message is shown and the form stays
            // open.
            MessageBox.Show(StringTable.Get(108055));
        }
    }
}
