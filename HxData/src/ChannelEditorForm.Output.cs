/*
 * Loads a heat-exchanger sequencing record by numeric ID and fills the form's model, pass,
 * channel, gasket, reverse and nozzle controls from it. OnLoadClick uses the selected StateLabel
 * to choose one of three service queries. For state 1 it may ask the user to pick one of several
 * records, then adds COLD_SIDE_STARTS from a defaults XML fetched from the primary endpoint. Both
 * paths end in ShowSequencing. ApplyNozzleFlows can later rebuild the nozzle grid from the four
 * pass fields, and checkedStateText carries the reverse-checkbox state between OnColdSideChecked
 * and OnFormLoad.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Common;
using System.IO;

public partial class ChannelEditorForm : System.Windows.Forms.Form {
	/// <summary>
	/// Reads the ID typed in NoteTextBox and shows its record. State 2 uses the CdII query, any
	/// state above 2 the CdIII query, and state 1 the CdI query, which can return several records.
	/// Any other state, an empty box or a non-numeric ID ends in the numeric-value error box.
	/// </summary>
	private void OnLoadClick(System.Object sender,System.EventArgs e)
	{
		System.Int32 id;
		System.Boolean parsed;
		HxRemoting.Output.OutputSequencing sequencing = null;
		System.Collections.Generic.List<HxRemoting.Output.OutputSequencing> results = null;
		// modelCombo must have a StateLabel selected, because state is dereferenced right away.
		StateLabel state = this.modelCombo.SelectedItem as StateLabel;
		if(state.State > 1)
		{
			if(this.NoteTextBox.Text != "")
			{
				parsed = System.Int32.TryParse(System.Convert.ToString(this.NoteTextBox.Text),out id);
				if(parsed)
				{
					// The client uses the secondary endpoint, with a binding built from IsRunning.
					using(SEQ_GUI.HxSequencingService.HxSequencingClient hxSequencingClient = new SEQ_GUI.HxSequencingService.HxSequencingClient(BindingFactory.CreateBinding(this.IsRunning),this.SecondaryEndpoint))
					{
						try
						{
							if(state.State == 2)
							{
								sequencing = hxSequencingClient.GetCdIISequencingOutput(id);
							}
							else
							{
								sequencing = hxSequencingClient.GetCdIIISequencingOutput(id);
							}
						}
						catch(System.Exception exception)
						{
							// A failed call is reported and leaves sequencing null, so the
							// not-found message below also appears.
							ErrorReporter.ReportExceptionWithSubject(exception,string.Format("Error getting Sequencing data from the server. (Type: {0})",state.State));
							sequencing = null;
						}
						finally
						{
							// A faulted channel can't be closed normally, so it is aborted.
							// Otherwise Close runs before the using block disposes the client.
							if(hxSequencingClient.State == System.ServiceModel.CommunicationState.Faulted)
							{
								hxSequencingClient.Abort();
							}
							else
							{
								hxSequencingClient.Close();
							}
						}
					}
					if(sequencing != null)
					{
						this.ShowSequencing(sequencing,true);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(string.Format("EVVOTIX ID {0} not found in the database. Please check the value and try again.",this.NoteTextBox.Text.Trim()),"Database Input Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("EVVOTIX ID must be a valid numeric value.","Error");
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("EVVOTIX ID must be a valid numeric value.","Error");
			}
		}
		else if(state.State == 1 && this.NoteTextBox.Text != "")
		{
			// If parsing fails, results stays null and the branch below shows the numeric-value
			// error.
			parsed = System.Int32.TryParse(System.Convert.ToString(this.NoteTextBox.Text),out id);
			if(parsed)
			{
				using(SEQ_GUI.HxSequencingService.HxSequencingClient hxSequencingClient = new SEQ_GUI.HxSequencingService.HxSequencingClient(BindingFactory.CreateBinding(this.IsRunning),this.SecondaryEndpoint))
				{
					try
					{
						results = new System.Collections.Generic.List<HxRemoting.Output.OutputSequencing>(hxSequencingClient.GetCdISequencingOutput(id));
					}
					catch(System.Exception exception2)
					{
						ErrorReporter.ReportExceptionWithSubject(exception2,"Error getting Sequencing data from the server.");
						// An empty list on failure has Count 0, which leads to the same
						// numeric-value error below.
						results = new System.Collections.Generic.List<HxRemoting.Output.OutputSequencing>();
					}
					finally
					{
						if(hxSequencingClient.State == System.ServiceModel.CommunicationState.Faulted)
						{
							hxSequencingClient.Abort();
						}
						else
						{
							hxSequencingClient.Close();
						}
					}
				}
			}
			if(results != null && results.Count > 0)
			{
				System.Int32 num = 0;
				// With a single record num stays 0. With several, the picker gets one column per
				// record, and its SelectedColumn picks one, so three records give columns 0 to 2.
				if(results.Count > 1)
				{
					using(MainForm picker = new MainForm())
					{
						for(System.Int32 i = 0;i <= results.Count - 1;i += 1)
						{
							picker.AddColumn(i,System.Convert.ToString(results[i].MODEL_NAME.Trim()),System.Convert.ToString(results[i].HOT_PASS_1),System.Convert.ToString(results[i].HOT_PASS_2),System.Convert.ToString(results[i].CLD_PASS_1),System.Convert.ToString(results[i].CLD_PASS_2),System.Convert.ToString(results[i].HOT_CHNL_1),System.Convert.ToString(results[i].HOT_CHNL_2),System.Convert.ToString(results[i].CLD_CHNL_1),System.Convert.ToString(results[i].CLD_CHNL_2),System.Convert.ToString(results[i].HOT_CHNL_NAME_1.Trim()),System.Convert.ToString(results[i].HOT_CHNL_NAME_2.Trim()),System.Convert.ToString(results[i].CLD_CHNL_NAME_1.Trim()),System.Convert.ToString(results[i].CLD_CHNL_NAME_2.Trim()),System.Convert.ToString(results[i].DESCRIPTION));
						}
						picker.ShowDialog();
						// SelectedColumn is used directly as an index into results, so it must lie
						// in range.
						num = picker.SelectedColumn;
					}
				}
				sequencing = results[num];
				System.Data.DataSet dataSet = new System.Data.DataSet();
				// Defaults come from the primary endpoint, keyed by the chosen record's model
				// name, as Base64-encoded XML text.
				using(SEQ_GUI.HxFbDataService.HxFbDataClient hxFbDataClient = new SEQ_GUI.HxFbDataService.HxFbDataClient(BindingFactory.CreateBinding(this.IsRunning),this.PrimaryEndpoint))
				{
					System.String defaults = hxFbDataClient.GetDefaults(sequencing.MODEL_NAME);
					hxFbDataClient.Close();
					using(System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(defaults)))
					{
						System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
						// With DTDs prohibited and no resolver, the reader rejects DTD content and
						// does not fetch external resources.
						readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
						readerSettings.XmlResolver = null;
						using(System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(memoryStream,readerSettings))
						{
							// Auto mode infers the schema. The code below assumes the XML yields
							// at least one table.
							dataSet.ReadXml(xmlReader,System.Data.XmlReadMode.Auto);
						}
					}
				}
				// Only the first row's COLD_SIDE_STARTS is used. No rows gives 0, which
				// ShowSequencing treats as not reversed.
				if(dataSet.Tables[0].Rows.Count > 0)
				{
					sequencing.COLD_SIDE_STARTS = new System.Nullable<System.Int32>(System.Convert.ToInt32(dataSet.Tables[0].Rows[0]["COLD_SIDE_STARTS"]));
				}
				else
				{
					sequencing.COLD_SIDE_STARTS = new System.Nullable<System.Int32>(0);
				}
				this.ShowSequencing(sequencing,true);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("EVVOTIX ID must be a valid numeric value.","Error");
			}
		}
		else
		{
			System.Windows.Forms.MessageBox.Show("EVVOTIX ID must be a valid numeric value.","Error");
		}
	}

	/// <summary>
	/// Entry point for other callers. Passing fromLookup false lets ShowObsolete choose the
	/// matching path.
	/// </summary>
	public void ShowSequencing(HxRemoting.Output.OutputSequencing sequencing) {
		this.ShowSequencing(sequencing,false);
	}

	/// <summary>
	/// The model name is split at '-': parts[0] is the model code and parts[1] the variant, which
	/// both paths read, so the name needs a hyphen. If no MethodComboBox entry matches, the method
	/// reports an unsupported type and returns before any field is written.
	/// </summary>
	private void ShowSequencing(HxRemoting.Output.OutputSequencing sequencing,System.Boolean fromLookup) {
		System.String modelName=sequencing.MODEL_NAME.ToString().Trim();
		System.String[] parts=modelName.Split(new char[]{'-'});
		ModelIdentifier preset=null;
		// The obsolete path matches the whole trimmed name against entries. A variant of "AT" (as
		// in "X-AT") selects FullFlowRadio, and any other variant selects metricRadio.
		if(this.ShowObsolete && !(fromLookup))
		{
			preset=this.entries.Find((System.Predicate<ModelIdentifier>)
			                delegate(ModelIdentifier candidate) {
			                	return(candidate.Model.ToString().Trim()==modelName);
			                });
			switch(parts[1].Trim())
			{
				case "AT":
				{
					this.FullFlowRadio.Checked=true;
					break;
				}
				default:
				{
					this.metricRadio.Checked=true;
					break;
				}
			}
		}
		else
		{
			System.String modelCode=parts[0];
			if(modelCode.StartsWith("-"))
			{
				System.String prefix;
				if((prefix=modelCode.Substring(0,2))!=null)
				{
					if(prefix==("FH")||prefix==("AC")||prefix==("CO")||prefix==("BS"))
					{
						modelCode="E-"+modelCode.Remove(0,1);
					}
					else
					{
						if(prefix==("CF"))
						{
							modelCode="E-"+modelCode.Remove(0,2);
						}
					}
				}
			}
			// The code must equal a Sequencing.Model member name exactly. IsDefined and Parse with
			// a string compare names case-sensitively.
			if(System.Enum.IsDefined(typeof(Sequencing.Model),modelCode))
			{
				Sequencing.Model model=(Sequencing.Model)System.Enum.Parse(typeof(Sequencing.Model),modelCode);
				// Delta-format models select FullFlowRadio, which ApplyNozzleFlows reads as its
				// isHot flag.
				if(ModelExtensions.IsDeltaFormat(model))
				{
					this.FullFlowRadio.Checked=true;
				}
				else
				{
					this.metricRadio.Checked=true;
				}
				// Unlike the obsolete path above, the model name is compared here without trimming.
				System.String targetModel=ModelExtensions.ToHxModelByName(model,parts[1]).ToString();
				preset=this.entries.Find((System.Predicate<ModelIdentifier>)
				                delegate(ModelIdentifier candidate) {
				                	return(candidate.Model.ToString()==targetModel);
				                });
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(string.Format("Unsupported Equipment Type: {0}",System.Convert.ToString(modelName)),"Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}
		}
		// FindStringExact compares display text, so preset.ToString() must equal a combo item. No
		// preset gives -1 and the unsupported message.
		System.Int32 i=((preset!=null)?(MethodComboBox.FindStringExact(preset.ToString())):(-1));
		if(i>=0)
		{
			MethodComboBox.SelectedIndex=i;
		}
		else
		{
			System.Windows.Forms.MessageBox.Show(string.Format("Unsupported Equipment Type: {0}",System.Convert.ToString(modelName)),"Error",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			return;
		}
		// Width takes HOT_PASS, Height CLD_PASS, Offset HOT_CHNL and Span CLD_CHNL, with suffix A
		// for value 1 and B for value 2. The Width and Height fields later feed ApplyNozzleFlows.
		this.HeightA.Text=System.Convert.ToString(sequencing.CLD_PASS_1);
		// Gasket text is stripped of hyphens, trimmed and uppercased, so " ab-12 " becomes "AB12".
		// The cold gasket goes to HeaderTextB and the hot one to HeaderTextA.
		this.HeaderTextB.Text=System.Convert.ToString(sequencing.COLD_GASKET.Replace("-","").Trim().ToUpper());
		this.WidthB.Text=System.Convert.ToString(sequencing.HOT_PASS_2);
		this.OffsetB.Text=System.Convert.ToString(sequencing.HOT_CHNL_2);
		this.SpanA.Text=System.Convert.ToString(sequencing.CLD_CHNL_1);
		this.HeaderTextA.Text=System.Convert.ToString(sequencing.HOT_GASKET.Replace("-","").Trim().ToUpper());
		this.OffsetA.Text=System.Convert.ToString(sequencing.HOT_CHNL_1);
		this.WidthA.Text=System.Convert.ToString(sequencing.HOT_PASS_1);
		this.HeightB.Text=System.Convert.ToString(sequencing.CLD_PASS_2);
		this.SpanB.Text=System.Convert.ToString(sequencing.CLD_CHNL_2);
		// NZZL_FLOWS must hold at least eight codes for the loop at the end.
		System.Int32[] num=sequencing.NZZL_FLOWS;
		System.String str;
		// Equal hot names give "hot / cold2", so hot "L","L" with cold "X","Y" gives "L / Y".
		// Otherwise the label is "H1 - H2 / C1 - C2" with "(Both)" removed. Either way it must
		// match a ChannelCombo item exactly.
		if(sequencing.HOT_CHNL_NAME_1.ToString().Trim()==sequencing.HOT_CHNL_NAME_2.ToString().Trim())
		{
			str=string.Concat(sequencing.HOT_CHNL_NAME_1.ToString().Trim()," / ",sequencing.CLD_CHNL_NAME_2.ToString().Trim());
		}
		else
		{
			System.String[] strs=new System.String[] {
                sequencing.HOT_CHNL_NAME_1.ToString().Trim(),
                " - ",
                sequencing.HOT_CHNL_NAME_2.ToString().Trim(),
                " / ",
                sequencing.CLD_CHNL_NAME_1.ToString().Trim(),
                " - ",
                sequencing.CLD_CHNL_NAME_2.ToString().Trim()
            };
			str=System.String.Concat(strs).Replace("(Both)","");
		}
		System.Int32 j=this.ChannelCombo.Items.IndexOf(str);
		if(j>=0)
		{
			this.ChannelCombo.SelectedIndex=j;
		}
		else
		{
			// On a mismatch the message appears, but filling goes on and the previous channel
			// selection stays.
			System.Windows.Forms.MessageBox.Show("Equipment Type was not in the acceptable list. You can select one from the drop box.");
		}
		// COLD_SIDE_STARTS is nullable, so null or any value other than 1 clears the box.
		if(sequencing.COLD_SIDE_STARTS==1)
		{
			this.ReverseCheck.Checked=true;
		}
		else
		{
			this.ReverseCheck.Checked=false;
		}
		// Codes 0 to 4 map to NotSet, HotInlet, HotOutlet, ColdInlet and ColdOutlet for ports 0 to
		// 7. Any other code gives Other.
		System.Int32 k=0;
		while(k<=7)
		{
			if(num[k]==0)
			{
				this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.NotSet;
			}
			else if(num[k]==1)
			{
				this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.HotInlet;
			}
			else if(num[k]==2)
			{
				this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.HotOutlet;
			}
			else if(num[k]==3)
			{
				this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.ColdInlet;
			}
			else if(num[k]==4)
			{
				this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.ColdOutlet;
			}
			else
			{
				this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.Other;
			}
			k+=1;
		}
	}

	/// <summary>
	/// The orientation round-trips through Orientation.txt, opened by a relative path and so
	/// resolved against the current directory. The file stores "H" or "V", while the dialog uses
	/// "Horizontal" or "V".
	/// </summary>
	private void OnSettingsClick(System.Object sender,System.EventArgs e) {
		System.String str="";
		System.String str2="";
		System.String str3="";
		ChoiceDialog dialog=new ChoiceDialog();
		try
		{
			using(System.IO.StreamReader streamReader = new System.IO.StreamReader("Orientation.txt"))
			{
				// An empty file makes ReadLine return null, so the Trim call throws and control
				// goes to the catch.
				str = System.Convert.ToString(streamReader.ReadLine());
				// Any letter other than "V" is treated as horizontal.
				switch(str.Trim())
				{
					case "H":
					{
						str2="Horizontal";
						break;
					}
					case "V":
					{
						str2="V";
						break;
					}
					default:
					{
						str2="Horizontal";
						break;
					}
				}
			}
		}
		catch
		{
			System.Windows.Forms.MessageBox.Show("Cannot Read the File. Default Value = Horizontal.");
		}
		dialog.SelectOption(str2);
		try
		{
			if(dialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{
				str=dialog.SelectedOption;
				// The reverse mapping saves anything other than "V" as "H".
				switch(str.Trim())
				{
					case "Horizontal":
					{
						str3="H";
						break;
					}
					case "V":
					{
						str3="V";
						break;
					}
					default:
					{
						str3="H";
						break;
					}
				}
				using(System.IO.StreamWriter streamWriter = new System.IO.StreamWriter("Orientation.txt"))
				{
					streamWriter.Write(System.Convert.ToString(str3));
				}
				// The new orientation takes effect only after a restart, so the form closes once
				// the file is written.
				System.Windows.Forms.MessageBox.Show("Please close and restart the program to view the change.");
				this.Close();
			}
		}
		catch
		{
			// This catch covers a failure either in the dialog or in writing the file.
			System.Windows.Forms.MessageBox.Show("Select a Horizontal/Vertical file and try again.");
		}
	}

	private void OnCancelClick(System.Object sender,System.EventArgs e) {
		this.Close();
	}

	/// <summary>
	/// Only the ten text fields are cleared. The model, channel, reverse checkbox and nozzle grid
	/// keep their values.
	/// </summary>
	private void OnClearClick(System.Object sender,System.EventArgs e) {
		this.WidthA.Text="";
		this.HeightA.Text="";
		this.HeightB.Text="";
		this.WidthB.Text="";
		this.HeaderTextB.Text="";
		this.HeaderTextA.Text="";
		this.OffsetA.Text="";
		this.SpanA.Text="";
		this.OffsetB.Text="";
		this.SpanB.Text="";
	}

	/// <summary>
	/// This calls the parameterless ApplyNozzleFlows, not the event-signature overload below.
	/// </summary>
	private void OnRefreshClick(System.Object sender,System.EventArgs e) {
		this.ApplyNozzleFlows();
	}

	/// <summary>
	/// The first checked item, in the order CDI, CDII, CDIII, decides outputType. If none is
	/// checked, the old value stays, and Save still runs.
	/// </summary>
	private void OnFormClosed(System.Object sender,System.Windows.Forms.FormClosedEventArgs e) {
		if(this.detailsMenuItem.Checked)
		{
			SEQ_GUI.Properties.Settings.Instance.outputType="CDI";
		}
		else if(this.exitMenuItem.Checked)
		{
			SEQ_GUI.Properties.Settings.Instance.outputType="CDII";
		}
		else if(this.logMenuItem.Checked)
		{
			SEQ_GUI.Properties.Settings.Instance.outputType="CDIII";
		}
		SEQ_GUI.Properties.Settings.Instance.Save();
	}

	/// <summary>
	/// Each of these three handlers unchecks the other two, whatever the sender's own state, so
	/// OnFormClosed sees one choice.
	/// </summary>
	private void OnFirstOutputChecked(System.Object sender,System.EventArgs e) {
		this.exitMenuItem.Checked=false;
		this.logMenuItem.Checked=false;
	}

	private void OnSecondOutputChecked(System.Object sender,System.EventArgs e) {
		this.detailsMenuItem.Checked=false;
		this.logMenuItem.Checked=false;
	}

	private void OnThirdOutputChecked(System.Object sender,System.EventArgs e) {
		this.detailsMenuItem.Checked=false;
		this.exitMenuItem.Checked=false;
	}

	/// <summary>
	/// Rebuilds the nozzle grid from the pass fields. If WidthA, WidthB, HeightA or HeightB isn't
	/// an integer, the grid stays as it was.
	/// </summary>
	private void ApplyNozzleFlows(System.Object sender,System.EventArgs e) {
		System.Boolean useDefaults=true;
		System.Boolean isHot;
		System.Int32 topNas;
		System.Int32 topCa;
		System.Int32 botNas;
		System.Int32 botCa;
		System.Int32 hotInlet;
		System.Int32 hotOutlet;
		System.Int32 coldInlet;
		System.Int32 coldOutlet;
		System.Int32 spare1;
		System.Int32 spare2;
		System.Int32 spare3;
		System.Int32 spare4;
		System.Int32[] array=new System.Int32[8];
		if(System.Int32.TryParse(System.Convert.ToString(this.WidthA.Text),out topNas) && System.Int32.TryParse(System.Convert.ToString(this.WidthB.Text),out topCa) && System.Int32.TryParse(System.Convert.ToString(this.HeightA.Text),out botNas) && System.Int32.TryParse(System.Convert.ToString(this.HeightB.Text),out botCa))
		{
			if(this.FullFlowRadio.Checked)
			{
				isHot=true;
			}
			else
			{
				isHot=false;
			}
			// The hot total is WidthA+WidthB and the cold total is HeightA+HeightB, so 3, 2, 4 and
			// 1 give 5 and 5. The four returned port numbers are 1-based, and the spares are
			// unused.
			SequenceEngine.BuildAssignment(isHot,useDefaults,topNas+topCa,botNas+botCa,out hotInlet,out hotOutlet,out coldInlet,out coldOutlet,out spare1,out spare2,out spare3,out spare4);
			// Each port number must be 1 to 8, and each slot stores its own number. For example 1,
			// 4, 5, 8 give [1,0,0,4,5,0,0,8]: ports 0, 3, 4 and 7 get flows and the rest become
			// NotSet.
			array[hotInlet-1]=hotInlet;
			array[hotOutlet-1]=hotOutlet;
			array[coldInlet-1]=coldInlet;
			array[coldOutlet-1]=coldOutlet;
			System.Int32 k=0;
			while(k<=7)
			{
				// Roles are tested in order, so if two outputs share a port the earlier role wins;
				// hotInlet equal to coldInlet gives HotInlet.
				if(array[k]==0)
				{
					this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.NotSet;
				}
				else if(array[k]==hotInlet)
				{
					this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.HotInlet;
				}
				else if(array[k]==hotOutlet)
				{
					this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.HotOutlet;
				}
				else if(array[k]==coldInlet)
				{
					this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.ColdInlet;
				}
				else if(array[k]==coldOutlet)
				{
					this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.ColdOutlet;
				}
				else
				{
					this.NozzleGridData.Ports[k].Flow=Common.NozzleFlow.Other;
				}
				k+=1;
			}
		}
	}

	/// <summary>
	/// Saves the checkbox as "True" or "False" text, which OnFormLoad uses to restore it.
	/// </summary>
	private void OnColdSideChecked(System.Object sender,System.EventArgs e) {
		if(this.ReverseCheck.Checked)
		{
			this.checkedStateText=bool.TrueString;
		}
		else
		{
			this.checkedStateText=bool.FalseString;
		}
	}

	private void OnFormLoad(System.Object sender,System.EventArgs e) {
		// The handler is detached while Checked is set in code, so forcing the box on for model 0
		// doesn't overwrite the saved checkedStateText. It is reattached afterwards.
		this.ReverseCheck.CheckedChanged-=this.OnColdSideChecked;
		ModelIdentifier preset=this.MethodComboBox.SelectedItem as ModelIdentifier;
		// A ModelIdentifier must be selected in MethodComboBox. A sequencing model of 0 forces the cold side
		// to start regardless of the saved state.
		if(preset.GetSequencingModel(this.FullFlowRadio.Checked)==0)
		{
			this.ReverseCheck.Checked=true;
		}
		else
		{
			// Any saved text other than TrueString, including null, leaves the box unchecked.
			if(this.checkedStateText==bool.TrueString)
			{
				this.ReverseCheck.Checked=true;
			}
			else
			{
				this.ReverseCheck.Checked=false;
			}
		}
		this.ReverseCheck.CheckedChanged+=this.OnColdSideChecked;
		// The parameterless overload runs first. Then the event overload recomputes from the pass
		// fields, and if all four parse, its result replaces the grid.
		this.ApplyNozzleFlows();
		this.ApplyNozzleFlows(null,System.EventArgs.Empty);
	}

	/// <summary>
	/// Owned designer components are released only on explicit disposal, not during finalization.
	/// </summary>
	protected override void Dispose(System.Boolean disposing) {
		if(disposing && this.components!=null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
