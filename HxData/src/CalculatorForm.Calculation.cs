/*
 * Runs a two-channel sequence calculation from the form's inputs and shows either its results or a
 * message picked by result code and UI culture. It also sets up and reacts to the output-type
 * menu, the nozzle-flow port grid and the product-dependent channel name list. RunCalculation
 * checks two text boxes, gathers inputs through TryReadInputs and calls
 * SequenceEngine.ComputeSequence, then exports, prints and shows results. LoadSettings restores
 * the saved output type and builds the nozzle context menu whose items NozzleItemClicked applies
 * to ports, while ApplyNozzleFlows resets all eight ports at once. ProductChanged refills
 * ChannelNameCombo through a lazily built shared lookup, and EditSettings rewrites the culture
 * file and closes the form.
 */
using Common;
using SEQ_GUI.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class CalculatorForm : Form
{
	/// <summary>
	/// Shared by every instance of the form and built on first use in ProductChanged. It maps each
	/// prefix string to a group number from 0 to 11, which picks the channel name list. It is only
	/// assigned while null, so it is filled once per process.
	/// </summary>
	private static Dictionary<string, int> productGroups;

	/// <summary>
	/// Result code 0 means success and any other code becomes a message box. Parse and engine
	/// failures raised inside the try reach the user through the catch block rather than escaping
	/// the handler.
	/// </summary>
	private void RunCalculation(object sender, EventArgs e)
	{
		NodeList channels = new NodeList();
		CalculationInputs inputs = new CalculationInputs();
		CalcMode mode;
		CounterSet counters = new CounterSet();
		string message = "";
		try
		{
			// Removes the previous run's temporary file before computing. File.Delete does nothing
			// when the file is absent, but an inaccessible path throws into the general catch.
			File.Delete(Path.Combine(Path.GetTempPath(), StringTable.GetText2(99378)));
			// Dual mode follows the radio button; any other state gives Single.
			mode = (!DualModeRadio.Checked ? CalcMode.Single : CalcMode.Dual);
			// The parsed values are not kept. These calls only stop the run when either box holds
			// non-integer text, such as "12a" or an empty box, or a value beyond int range. The
			// exception goes to the general catch and its generic message.
			int.Parse(HotInletOneBox.Text);
			int.Parse(HotPass2Text.Text);
			// When TryReadInputs returns false, the handler returns without calling the engine or
			// showing anything here.
			if (!TryReadInputs(ref inputs))
			{
				return;
			}
			// Each per-channel input array is read at indices 0 and 1, so TryReadInputs must have
			// filled at least two entries in each. The engine fills counters and channels through
			// ref parameters, and channels is what the export and report below consume.
			int result = SequenceEngine.ComputeSequence(inputs.ModelKind, inputs.Level, inputs.Starts[0], inputs.Starts[1], inputs.Ends[0], inputs.Ends[1], inputs.Steps[0], inputs.Steps[1], inputs.Offsets[0], inputs.Offsets[1], inputs.Names[0], inputs.Names[1], inputs.Tags[0], inputs.Tags[1], inputs.Gains[0], inputs.Gains[1], inputs.Pans[0], inputs.Pans[1], inputs.Tempos[0], inputs.Tempos[1], inputs.Delays[0], inputs.Delays[1], inputs.Locked, inputs.Visible, inputs.Slots, mode, KeepOpen, ref counters, ref channels);
			if (result == 0)
			{
				// Export runs before the report, and both run only on a zero result.
				if (DetailedMenuItem.Checked)
				{
					ExportChannels(inputs.ModelKind, inputs.Level, channels);
				}
				PrintReport(inputs.ModelKind, inputs.Level, inputs, channels);
				if (DetailedMenuItem.Checked)
				{
					try
					{
						// The form is dimmed to 20% opacity while the modal result dialog is open,
						// and set back to full opacity after ShowDialog returns.
						base.Opacity = 0.2;
						ResultDialog.ShowDialog();
						base.Opacity = 1.0;
					}
					finally
					{
						// ResultDialog is disposed after each display, whether or not ShowDialog
						// threw.
						ResultDialog.Dispose();
					}
				}
			}
			else
			{
				// Each listed code picks one of two texts by comparing the current UI culture name
				// with GetText2(1116) and GetText2(102618). When the culture matches neither,
				// message stays empty and an empty box is still shown below.
				switch (result)
				{
					// For example, result 1 under the culture named GetText2(1116) shows
					// GetText2(103034), and under GetText2(102618) it shows GetText2(103060).
					// Codes 2 to 10 follow the same pattern, each with its own pair of ids.
					case 1:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103034);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103060);
						}
						break;
					case 2:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103105);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103145);
						}
						break;
					case 3:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103222);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103265);
						}
						break;
					case 4:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103360);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103392);
						}
						break;
					case 5:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103441);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103485);
						}
						break;
					case 6:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103587);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103637);
						}
						break;
					case 7:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103753);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103802);
						}
						break;
					case 8:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(103914);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(103959);
						}
						break;
					case 9:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104063);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104114);
						}
						break;
					case 10:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104230);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104280);
						}
						break;
					// Codes 11 to 19 leave message empty, and so does any code not listed, such as
					// 40 or 150.
					case 11:
					case 12:
					case 13:
					case 14:
					case 15:
					case 16:
					case 17:
					case 18:
					case 19:
						break;
					case 20:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104392);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104426);
						}
						break;
					case 21:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104470);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104500);
						}
						break;
					case 22:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104569);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104624);
						}
						break;
					case 23:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104731);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104772);
						}
						break;
					case 24:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(104863);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(104910);
						}
						break;
					case 25:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105016);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105088);
						}
						break;
					case 26:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105207);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105264);
						}
						break;
					case 27:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105344);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105402);
						}
						break;
					case 28:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105496);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105548);
						}
						break;
					case 29:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105636);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105678);
						}
						break;
					case 30:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105762);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105782);
						}
						break;
					case 31:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105816);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(105868);
						}
						break;
					case 32:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(105989);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106075);
						}
						break;
					case 33:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106244);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106294);
						}
						break;
					case 34:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106371);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106433);
						}
						break;
					case 35:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106544);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106585);
						}
						break;
					case 36:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106660);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106701);
						}
						break;
					case 37:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106776);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106819);
						}
						break;
					case 38:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106855);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106902);
						}
						break;
					case 39:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(106964);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(106993);
						}
						break;
					// Codes 100 and 200 sit outside the 1 to 39 run but are handled the same way.
					case 100:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(107052);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(107080);
						}
						break;
					case 200:
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(1116))
						{
							message = StringTable.GetText2(107126);
						}
						if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
						{
							message = StringTable.GetText2(107161);
						}
						break;
				}
				// Shown for every nonzero result with the same caption, even when message is
				// empty.
				MessageBox.Show(message, StringTable.GetText2(107216));
			}
		}
		catch (Exception exception)
		{
			// ValidationException messages are shown as they are and not reported. Every other
			// exception gets the fixed generic text and is passed to ErrorReporter with a fixed
			// context string.
			if (exception is ValidationException)
			{
				MessageBox.Show(exception.Message);
			}
			else
			{
				MessageBox.Show(StringTable.GetText2(107228));
				ErrorReporter.Report(exception, StringTable.GetText2(107245));
			}
		}
	}

	/// <summary>
	/// Load handler: menu visibility depends on GraphAvailable and PdfAvailable, and the saved
	/// outputType setting is then mapped to one checked menu item.
	/// </summary>
	private void LoadSettings(object sender, EventArgs e)
	{
		SizeGripStyle = SizeGripStyle.Hide;
		FullOutputMenu.Visible = GraphAvailable;
		DetailedMenuItem.Visible = PdfAvailable;
		// An empty or missing setting is replaced by GetText2(107262) and saved at once, so later
		// starts read that value.
		if (string.IsNullOrEmpty(Settings.Default.outputType))
		{
			Settings.Default.outputType = StringTable.GetText2(107262);
			Settings.Default.Save();
		}
		// With neither PDF nor graph output available, the compact item is checked and the summary
		// and export items are hidden, whatever the saved setting says.
		if (!PdfAvailable && !GraphAvailable)
		{
			CompactMenuItem.Checked = true;
			SummaryMenuItem.Visible = false;
			ExportMenuItem.Visible = false;
		}
		else
		{
			string outputType = Settings.Default.outputType;
			if (outputType != null)
			{
				// GetText2(107262) checks DetailedMenuItem, GetText2(107268) checks
				// CompactMenuItem and GetText2(107278) checks FullOutputMenu. Any other saved text
				// leaves all three as they were.
				if (!(outputType == StringTable.GetText2(107262)))
				{
					if (outputType == StringTable.GetText2(107268))
					{
						CompactMenuItem.Checked = true;
					}
					else if (outputType == StringTable.GetText2(107278))
					{
						FullOutputMenu.Checked = true;
					}
				}
				else
				{
					DetailedMenuItem.Checked = true;
				}
			}
		}
		// The separator divides the grid's existing context items from the nozzle options. It has
		// no NozzleFlow tag, so NozzleItemClicked ignores a click on it.
		NozzleFlowGrid.PortContextMenu.Items.Add(new ToolStripSeparator());
		// Menu order follows these calls, and each item carries its NozzleFlow value in Tag.
		AddNozzleOption(StringTable.GetText2(107289), NozzleFlow.NotSet);
		AddNozzleOption(StringTable.GetText2(107294), NozzleFlow.HotInlet);
		AddNozzleOption(StringTable.GetText2(107301), NozzleFlow.HotOutlet);
		AddNozzleOption(StringTable.GetText2(107309), NozzleFlow.ColdInlet);
		AddNozzleOption(StringTable.GetText2(107317), NozzleFlow.ColdOutlet);
		AddNozzleOption(StringTable.GetText2(107326), NozzleFlow.Other);
		// Connects menu clicks to NozzleItemClicked, which turns the clicked item's tag into a
		// port flow.
		NozzleFlowGrid.ContextItemClicked += new EventHandler<PortGridControl.ContextItemEventArgs>(NozzleItemClicked);
		// Only for the culture named GetText2(102618), the outlet list is replaced by three fixed
		// entries. The first entry is selected and the box is disabled so the user cannot change
		// it.
		if (Thread.CurrentThread.CurrentUICulture.ToString() == StringTable.GetText2(102618))
		{
			OutletComboBox.Items.Clear();
			OutletComboBox.Items.Add(StringTable.GetText2(107332));
			OutletComboBox.Items.Add(StringTable.GetText2(107356));
			OutletComboBox.Items.Add(StringTable.GetText2(107379));
			OutletComboBox.SelectedIndex = 0;
			OutletComboBox.Enabled = false;
		}
	}

	/// <summary>
	/// Resets ports 0 to 7, so the grid must hold at least eight ports or indexing throws. Ports 1
	/// and 2 become ColdInlet and HotOutlet in both branches, and ports 4 to 7 are cleared to
	/// NotSet. Only ports 0 and 3 depend on PrimaryRadioButton: unchecked gives port 0 HotInlet and
	/// port 3 ColdOutlet, and checked swaps them to ColdOutlet and HotInlet.
	/// </summary>
	private void ApplyNozzleFlows()
	{
		if (!PrimaryRadioButton.Checked)
		{
			NozzleFlowGrid.Ports[2].Flow = NozzleFlow.HotOutlet;
			NozzleFlowGrid.Ports[1].Flow = NozzleFlow.ColdInlet;
			NozzleFlowGrid.Ports[3].Flow = NozzleFlow.ColdOutlet;
			NozzleFlowGrid.Ports[0].Flow = NozzleFlow.HotInlet;
			NozzleFlowGrid.Ports[4].Flow = NozzleFlow.NotSet;
			NozzleFlowGrid.Ports[5].Flow = NozzleFlow.NotSet;
			NozzleFlowGrid.Ports[6].Flow = NozzleFlow.NotSet;
			NozzleFlowGrid.Ports[7].Flow = NozzleFlow.NotSet;
			return;
		}
		NozzleFlowGrid.Ports[2].Flow = NozzleFlow.HotOutlet;
		NozzleFlowGrid.Ports[1].Flow = NozzleFlow.ColdInlet;
		NozzleFlowGrid.Ports[3].Flow = NozzleFlow.HotInlet;
		NozzleFlowGrid.Ports[0].Flow = NozzleFlow.ColdOutlet;
		NozzleFlowGrid.Ports[4].Flow = NozzleFlow.NotSet;
		NozzleFlowGrid.Ports[5].Flow = NozzleFlow.NotSet;
		NozzleFlowGrid.Ports[6].Flow = NozzleFlow.NotSet;
		NozzleFlowGrid.Ports[7].Flow = NozzleFlow.NotSet;
	}

	/// <summary>
	/// Items.Add returns the new item, whose Tag holds the flow boxed as an object;
	/// NozzleItemClicked reads it back with a type test.
	/// </summary>
	private void AddNozzleOption(string text, NozzleFlow flow)
	{
		NozzleFlowGrid.PortContextMenu.Items.Add(text).Tag = flow;
	}

	/// <summary>
	/// PortNumber counts from 1 while Ports is indexed from 0, so port 1 maps to Ports[0]. Items
	/// whose Tag is not a NozzleFlow, such as the separator or other grid menu items, are ignored.
	/// </summary>
	private void NozzleItemClicked(object sender, PortGridControl.ContextItemEventArgs e)
	{
		if (e.ClickedItem.Tag is NozzleFlow)
		{
			NozzleFlowGrid.Ports[e.PortNumber - 1].Flow = (NozzleFlow)e.ClickedItem.Tag;
		}
	}

	/// <summary>
	/// Selection handler for CandidateCombo. It rebuilds ChannelNameCombo from the model's prefix
	/// and number, selects the first entry, sets CheckB from number thresholds and then restores
	/// CheckA.
	/// </summary>
	private void ProductChanged(object sender, EventArgs e)
	{
		ModelIdentifier candidate = (ModelIdentifier)CandidateCombo.SelectedItem;
		int number = candidate.GetNumber();
		string prefix = candidate.GetPrefix();
		// Records CheckA's state as bool.TrueString or bool.FalseString only while the text is
		// empty, so later calls keep the first recorded value. That value is read back below.
		if (CheckedStateText.Length == 0)
		{
			CheckedStateText = (!CheckA.Checked ? bool.FalseString : bool.TrueString);
		}
		ChannelNameCombo.Items.Clear();
		// -1 means no group. A null prefix, or one missing from the table, keeps this value and
		// falls to the default branch with CommonItems.
		int group = -1;
		if (prefix != null)
		{
			// Built on the first call with a non-null prefix. The collection initializer uses Add,
			// which throws ArgumentException if two ids yield the same text.
			if (productGroups == null)
			{
				Dictionary<string, int> strs = new Dictionary<string, int>(12)
				{
					{ StringTable.GetText2(84594), 0 },
					{ StringTable.GetText2(102591), 1 },
					{ StringTable.GetText2(84597), 2 },
					{ StringTable.GetText2(102597), 3 },
					{ StringTable.GetText2(84571), 4 },
					{ StringTable.GetText2(107396), 5 },
					{ StringTable.GetText2(81344), 6 },
					{ StringTable.GetText2(107399), 7 },
					{ StringTable.GetText2(107402), 8 },
					{ StringTable.GetText2(107405), 9 },
					{ StringTable.GetText2(102594), 10 },
					{ StringTable.GetText2(107408), 11 }
				};
				productGroups = strs;
			}
			// TryGetValue sets group to 0 on a miss, so it is reset to -1 to reach the default
			// branch instead of group 0.
			if (!productGroups.TryGetValue(prefix, out group))
			{
				group = -1;
			}
		}
		switch (group)
		{
			case 0:
			{
				ChannelNameCombo.Items.AddRange(GroupZeroItems);
				break;
			}
			case 1:
			{
				ChannelNameCombo.Items.AddRange(GroupOneItems);
				break;
			}
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			{
				ChannelNameCombo.Items.AddRange(CommonItems);
				break;
			}
			// Group 7 numbers 30 and 80 get a single fixed entry, and every other number gets
			// GroupSevenItems.
			case 7:
			{
				if (number == 30 || number == 80)
				{
					ChannelNameCombo.Items.Add(StringTable.GetText2(100866));
					break;
				}
				else
				{
					ChannelNameCombo.Items.AddRange(GroupSevenItems);
					break;
				}
			}
			// Within group 8, only number 83 takes the alternate list.
			case 8:
			{
				if (number != 83)
				{
					ChannelNameCombo.Items.AddRange(GroupEightItems);
					break;
				}
				else
				{
					ChannelNameCombo.Items.AddRange(GroupEightAltItems);
					break;
				}
			}
			case 9:
			{
				ChannelNameCombo.Items.AddRange(GroupNineItems);
				break;
			}
			// Example: group 10 with number 960 lists GroupTenItems, while 961 gets CommonItems.
			case 10:
			{
				if (number == 960)
				{
					ChannelNameCombo.Items.AddRange(GroupTenItems);
				}
				else
				{
					ChannelNameCombo.Items.AddRange(CommonItems);
				}
				break;
			}
			// Numbers 13, 16 and 30 get CommonItems; any other number, for example 20, gets
			// GroupZeroItems.
			case 11:
			{
				if (number == 13 || number == 16 || number == 30)
				{
					ChannelNameCombo.Items.AddRange(CommonItems);
				}
				else
				{
					ChannelNameCombo.Items.AddRange(GroupZeroItems);
				}
				break;
			}
			default:
			{
				ChannelNameCombo.Items.AddRange(CommonItems);
				break;
			}
		}
		ChannelNameCombo.SelectedIndex = 0;
		// CheckB depends on prefix and number. With GetText2(84594), 60 and above check it but 59
		// does not. With GetText2(102594), 801 and above check it. With GetText2(107399), only 57,
		// 97 or 187 check it. Any other prefix clears it.
		if (prefix == StringTable.GetText2(84594))
		{
			CheckB.Checked = number >= 60;
		}
		else if (prefix == StringTable.GetText2(102594))
		{
			CheckB.Checked = number >= 801;
		}
		else if (prefix == StringTable.GetText2(107399))
		{
			CheckBox checkBox = CheckB;
			bool isChecked = (number == 57 ? true : number == 97 || number == 187);
			checkBox.Checked = isChecked;
		}
		else
		{
			CheckB.Checked = false;
		}
		// ColdSideStartsChanged is detached while CheckA is set from code, so that change does not
		// run the handler, and it is reattached afterwards.
		CheckA.CheckedChanged -= new EventHandler(ColdSideStartsChanged);
		// A sequencing model of 0 always forces CheckA on, as in InitializeModelView. The others get
		// back the state recorded on the first change.
		if (candidate.GetSequencingModel(DualModeRadio.Checked) == 0)
		{
			CheckA.Checked = true;
		}
		else
		{
			CheckA.Checked = CheckedStateText == bool.TrueString;
		}
		CheckA.CheckedChanged += new EventHandler(ColdSideStartsChanged);
	}

	/// <summary>
	/// Settings menu handler. It reads a culture string from the first line of the file at
	/// GetText2(99654) and preselects the matching option in a ChoiceDialog. On OK it writes the
	/// chosen culture back to that file and closes the form.
	/// </summary>
	private void EditSettings(object sender, EventArgs e)
	{
		string line = "";
		string language = "";
		string culture = "";
		ChoiceDialog dialog = new ChoiceDialog();
		try
		{
			using (StreamReader streamReader = new StreamReader(StringTable.GetText2(99654)))
			{
				line = streamReader.ReadLine();
				// Several failures end in the catch with language left empty before SelectOption:
				// a missing or unreadable file, or an empty file where ReadLine returns null so
				// Trim throws.
				string trimmed = line.Trim();
				// Both GetText2(107411) and any unrecognized text preselect GetText2(107417). Only
				// GetText2(102618) preselects GetText2(99499).
				if (trimmed == StringTable.GetText2(107411))
				{
					language = StringTable.GetText2(107417);
				}
				else if (trimmed == StringTable.GetText2(102618))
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
			// Cancelling leaves the file untouched and the form open.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				language = dialog.SelectedOption;
				string selected = language.Trim();
				// Option GetText2(99499) stores culture GetText2(102618), while GetText2(107417)
				// and anything else store GetText2(1116).
				if (selected == StringTable.GetText2(107417))
				{
					culture = StringTable.GetText2(1116);
				}
				else if (selected == StringTable.GetText2(99499))
				{
					culture = StringTable.GetText2(102618);
				}
				else
				{
					culture = StringTable.GetText2(1116);
				}
				// StreamWriter overwrites the whole file with just the culture string and no line
				// break. ReadLine above still returns it as the first line.
				using (StreamWriter streamWriter = new StreamWriter(StringTable.GetText2(99654)))
				{
					streamWriter.Write(culture.ToString());
				}
				MessageBox.Show(StringTable.GetText2(107462));
				// The form closes after the confirmation. A failure while writing goes to the
				// catch instead, before Close is reached, so the form stays open.
				Close();
			}
		}
		catch
		{
			MessageBox.Show(StringTable.GetText2(107542));
		}
	}
}
