using System;
using System.Windows.Forms;

public partial class ChannelEditorForm : Form {
	void InitializeComponent () {
		// Resources are looked up for this class under the current UI culture at the moment this
		// runs. Changing the culture later does not update controls already set up here.
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ChannelEditorForm));
		FlowNozzle2<object> flowItem1, flowItem2, flowItem3, flowItem4, flowItem5, flowItem6, flowItem7, flowItem8;
		flowItem1 = new FlowNozzle2<object> ();
		flowItem2 = new FlowNozzle2<object> ();
		flowItem3 = new FlowNozzle2<object> ();
		flowItem4 = new FlowNozzle2<object> ();
		flowItem5 = new FlowNozzle2<object> ();
		flowItem6 = new FlowNozzle2<object> ();
		flowItem7 = new FlowNozzle2<object> ();
		flowItem8 = new FlowNozzle2<object> ();
		FlowItemList flowItems = new FlowItemList ();
		HeaderTextA = new System.Windows.Forms.TextBox ();
		titleLabel = new System.Windows.Forms.Label ();
		browseButton = new System.Windows.Forms.Button ();
		HeaderTextB = new System.Windows.Forms.TextBox ();
		portLabel = new System.Windows.Forms.Label ();
		WidthA = new System.Windows.Forms.TextBox ();
		MethodComboBox = new System.Windows.Forms.ComboBox ();
		ChannelCombo = new System.Windows.Forms.ComboBox ();
		HeightA = new System.Windows.Forms.TextBox ();
		WidthB = new System.Windows.Forms.TextBox ();
		HeightB = new System.Windows.Forms.TextBox ();
		OffsetA = new System.Windows.Forms.TextBox ();
		OffsetB = new System.Windows.Forms.TextBox ();
		SpanA = new System.Windows.Forms.TextBox ();
		SpanB = new System.Windows.Forms.TextBox ();
		stopButton = new System.Windows.Forms.Button ();
		startButton = new System.Windows.Forms.Button ();
		ForceCheck = new System.Windows.Forms.CheckBox ();
		ReverseCheck = new System.Windows.Forms.CheckBox ();
		NozzleGridData = new PortGridControl ();
		optionsGroup = new System.Windows.Forms.GroupBox ();
		warningLabel = new System.Windows.Forms.Label ();
		infoLabel = new System.Windows.Forms.Label ();
		hintLabel = new System.Windows.Forms.Label ();
		clearButton = new System.Windows.Forms.Button ();
		resultsGroup = new System.Windows.Forms.GroupBox ();
		metricRadio = new System.Windows.Forms.RadioButton ();
		FullFlowRadio = new System.Windows.Forms.RadioButton ();
		statusLabel = new System.Windows.Forms.Label ();
		fileComboBox = new System.Windows.Forms.ComboBox ();
		refreshButton = new System.Windows.Forms.Button ();
		fileMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		firstMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		detailsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		exitMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		logMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		helpMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		mainMenu = new System.Windows.Forms.MenuStrip ();
		viewMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		extraMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		languageMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
		regionGroup = new System.Windows.Forms.GroupBox ();
		modelCombo = new System.Windows.Forms.ComboBox ();
		NoteTextBox = new System.Windows.Forms.TextBox ();
		gridGroup = new System.Windows.Forms.GroupBox ();
		// Layout is suspended for every container before any control is added or sized, so that
		// each container lays out once at the end instead of after every change.
		optionsGroup.SuspendLayout ();
		resultsGroup.SuspendLayout ();
		mainMenu.SuspendLayout ();
		regionGroup.SuspendLayout ();
		gridGroup.SuspendLayout ();
		SuspendLayout ();
		// HeaderTextA
		HeaderTextA.BackColor = System.Drawing.SystemColors.Menu;
		HeaderTextA.ForeColor = System.Drawing.Color.Red;
		// The key passed to ApplyResources decides which stored properties are applied. Name is
		// set separately and plays no part in the lookup.
		resources.ApplyResources (HeaderTextA, "rrs");
		HeaderTextA.Name = "rrs";
		// titleLabel
		resources.ApplyResources (titleLabel, "rrq");
		titleLabel.Name = "rrq";
		// browseButton
		browseButton.BackColor = System.Drawing.Color.WhiteSmoke;
		resources.ApplyResources (browseButton, "rrr");
		browseButton.Name = "rrr";
		browseButton.UseVisualStyleBackColor = false;
		// This button's Click runs RunSequence.
		browseButton.Click += new System.EventHandler (this.RunSequence);
		// HeaderTextB
		HeaderTextB.ForeColor = System.Drawing.Color.RoyalBlue;
		resources.ApplyResources (HeaderTextB, "rrt");
		HeaderTextB.Name = "rrt";
		// portLabel
		resources.ApplyResources (portLabel, "rru");
		portLabel.Name = "rru";
		// WidthA
		WidthA.ForeColor = System.Drawing.Color.Red;
		resources.ApplyResources (WidthA, "rrv");
		WidthA.Name = "rrv";
		// TextChanged is hooked only after ApplyResources, so filling in the stored Text does not
		// call ApplyNozzleFlows during setup. WidthA, HeightA, WidthB and HeightB all share this
		// handler; the offset and span boxes have none.
		WidthA.TextChanged += new System.EventHandler(ApplyNozzleFlows);
		// MethodComboBox
		resources.ApplyResources (MethodComboBox, "rrw");
		MethodComboBox.Name = "rrw";
		// Hooked after the resources are applied, so setting up the combo does not raise
		// OnProfileChanged.
		MethodComboBox.SelectedIndexChanged += new System.EventHandler (OnProfileChanged);
		// ChannelCombo
		resources.ApplyResources (ChannelCombo, "rrx");
		ChannelCombo.Name = "rrx";
		// HeightA
		HeightA.ForeColor = System.Drawing.Color.RoyalBlue;
		resources.ApplyResources (HeightA, "rry");
		HeightA.Name = "rry";
		HeightA.TextChanged += new System.EventHandler(ApplyNozzleFlows);
		// WidthB
		WidthB.ForeColor = System.Drawing.Color.Red;
		resources.ApplyResources (WidthB, "rrz");
		WidthB.Name = "rrz";
		WidthB.TextChanged += new System.EventHandler(ApplyNozzleFlows);
		// HeightB
		HeightB.ForeColor = System.Drawing.Color.RoyalBlue;
		resources.ApplyResources (HeightB, "rsa");
		HeightB.Name = "rsa";
		HeightB.TextChanged += new System.EventHandler(ApplyNozzleFlows);
		// OffsetA
		OffsetA.ForeColor = System.Drawing.Color.Red;
		resources.ApplyResources (OffsetA, "rsb");
		OffsetA.Name = "rsb";
		// OffsetB
		OffsetB.ForeColor = System.Drawing.Color.Red;
		resources.ApplyResources (OffsetB, "rsc");
		OffsetB.Name = "rsc";
		// SpanA
		SpanA.ForeColor = System.Drawing.Color.RoyalBlue;
		resources.ApplyResources (SpanA, "rsd");
		SpanA.Name = "rsd";
		// SpanB
		SpanB.ForeColor = System.Drawing.Color.RoyalBlue;
		resources.ApplyResources (SpanB, "rse");
		SpanB.Name = "rse";
		// stopButton
		resources.ApplyResources (stopButton, "rsi");
		stopButton.Name = "rsi";
		// TabStop is false here and on startButton, ForceCheck and ReverseCheck, so the Tab key
		// skips them.
		stopButton.TabStop = false;
		// startButton
		resources.ApplyResources (startButton, "rsh");
		startButton.Name = "rsh";
		startButton.TabStop = false;
		// ForceCheck
		resources.ApplyResources (ForceCheck, "rsg");
		ForceCheck.Name = "rsg";
		ForceCheck.TabStop = false;
		// ReverseCheck
		resources.ApplyResources (ReverseCheck, "rsf");
		ReverseCheck.Name = "rsf";
		ReverseCheck.TabStop = false;
		ReverseCheck.CheckedChanged += new System.EventHandler(OnColdSideChecked);
		// NozzleGridData
		resources.ApplyResources (NozzleGridData, "rsm");
		NozzleGridData.Name = "rsm";
		// All eight flow items start with no payload, Flow set to NotSet and a diameter of 8.
		flowItem1.Payload = null;
		flowItem1.Flow = Common.NozzleFlow.NotSet;
		flowItem1.Diameter = 8d;
		flowItem2.Payload = null;
		flowItem2.Flow = Common.NozzleFlow.NotSet;
		flowItem2.Diameter = 8d;
		flowItem3.Payload = null;
		flowItem3.Flow = Common.NozzleFlow.NotSet;
		flowItem3.Diameter = 8d;
		flowItem4.Payload = null;
		flowItem4.Flow = Common.NozzleFlow.NotSet;
		flowItem4.Diameter = 8d;
		flowItem5.Payload = null;
		flowItem5.Flow = Common.NozzleFlow.NotSet;
		flowItem5.Diameter = 8d;
		flowItem6.Payload = null;
		flowItem6.Flow = Common.NozzleFlow.NotSet;
		flowItem6.Diameter = 8d;
		flowItem7.Payload = null;
		flowItem7.Flow = Common.NozzleFlow.NotSet;
		flowItem7.Diameter = 8d;
		flowItem8.Payload = null;
		flowItem8.Flow = Common.NozzleFlow.NotSet;
		flowItem8.Diameter = 8d;
		flowItems.Add (flowItem1);
		flowItems.Add (flowItem2);
		flowItems.Add (flowItem3);
		flowItems.Add (flowItem4);
		flowItems.Add (flowItem5);
		flowItems.Add (flowItem6);
		flowItems.Add (flowItem7);
		flowItems.Add (flowItem8);
		NozzleGridData.Ports = flowItems;
		// optionsGroup
		optionsGroup.BackColor = System.Drawing.Color.Gainsboro;
		optionsGroup.Controls.Add (SpanB);
		optionsGroup.Controls.Add (HeaderTextA);
		optionsGroup.Controls.Add (warningLabel);
		optionsGroup.Controls.Add (HeightB);
		optionsGroup.Controls.Add (WidthA);
		optionsGroup.Controls.Add (infoLabel);
		optionsGroup.Controls.Add (SpanA);
		optionsGroup.Controls.Add (hintLabel);
		optionsGroup.Controls.Add (HeaderTextB);
		optionsGroup.Controls.Add (HeightA);
		optionsGroup.Controls.Add (WidthB);
		optionsGroup.Controls.Add (OffsetA);
		optionsGroup.Controls.Add (OffsetB);
		resources.ApplyResources (optionsGroup, "rsn");
		optionsGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		optionsGroup.Name = "rsn";
		optionsGroup.TabStop = false;
		// warningLabel
		resources.ApplyResources (warningLabel, "rsv");
		warningLabel.ForeColor = System.Drawing.Color.Black;
		warningLabel.Name = "rsv";
		// infoLabel
		resources.ApplyResources (infoLabel, "rsu");
		infoLabel.ForeColor = System.Drawing.Color.Black;
		infoLabel.Name = "rsu";
		// hintLabel
		resources.ApplyResources (hintLabel, "rst");
		hintLabel.ForeColor = System.Drawing.Color.Black;
		hintLabel.Name = "rst";
		// clearButton
		clearButton.BackColor = System.Drawing.Color.WhiteSmoke;
		resources.ApplyResources (clearButton, "rso");
		clearButton.Name = "rso";
		clearButton.UseVisualStyleBackColor = false;
		// clearButton is also the form's AcceptButton, so pressing Enter on the form runs
		// OnLoadClick as well.
		clearButton.Click += new System.EventHandler(OnLoadClick);
		// resultsGroup
		resultsGroup.Controls.Add (metricRadio);
		resultsGroup.Controls.Add (FullFlowRadio);
		resultsGroup.Controls.Add (ReverseCheck);
		resultsGroup.Controls.Add (ForceCheck);
		resultsGroup.Controls.Add (titleLabel);
		resultsGroup.Controls.Add (MethodComboBox);
		resultsGroup.Controls.Add (portLabel);
		resultsGroup.Controls.Add (ChannelCombo);
		resources.ApplyResources (resultsGroup, "rsp");
		resultsGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		resultsGroup.Name = "rsp";
		resultsGroup.TabStop = false;
		// metricRadio
		resources.ApplyResources (metricRadio, "rsk");
		metricRadio.Name = "rsk";
		metricRadio.UseVisualStyleBackColor = true;
		// metricRadio and FullFlowRadio share resultsGroup, so checking one unchecks the other. A
		// switch therefore raises OnFormLoad twice: once for the button losing its check and once
		// for the one gaining it.
		metricRadio.CheckedChanged += new System.EventHandler(OnFormLoad);
		// FullFlowRadio
		resources.ApplyResources (FullFlowRadio, "rsl");
		// Checked is set before CheckedChanged is hooked, so this starting choice does not call
		// OnFormLoad.
		FullFlowRadio.Checked = true;
		FullFlowRadio.Name = "rsl";
		FullFlowRadio.TabStop = true;
		FullFlowRadio.UseVisualStyleBackColor = true;
		FullFlowRadio.CheckedChanged += new System.EventHandler(OnFormLoad);
		// statusLabel
		resources.ApplyResources (statusLabel, "rsq");
		statusLabel.Name = "rsq";
		// fileComboBox
		fileComboBox.BackColor = System.Drawing.SystemColors.Control;
		resources.ApplyResources (fileComboBox, "rsr");
		// The three entries are localized strings. Their order here fixes the index each one has
		// in the list.
		fileComboBox.Items.AddRange (new object[] {resources.GetString ("Md."), resources.GetString ("Cm."), resources.GetString ("M.")});
		fileComboBox.Name = "rsr";
		fileComboBox.TabStop = false;
		// refreshButton
		refreshButton.BackColor = System.Drawing.Color.Gainsboro;
		resources.ApplyResources (refreshButton, "rss");
		refreshButton.Name = "rss";
		refreshButton.UseVisualStyleBackColor = false;
		// refreshButton's Click runs ChooseOutputType.
		refreshButton.Click += new System.EventHandler(ChooseOutputType);
		// fileMenuItem
		fileMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {firstMenuItem, helpMenuItem});
		fileMenuItem.Name = "rsw";
		resources.ApplyResources (fileMenuItem, "rsw");
		// firstMenuItem
		firstMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {detailsMenuItem, exitMenuItem, logMenuItem});
		firstMenuItem.Name = "rsx";
		resources.ApplyResources (firstMenuItem, "rsx");
		// detailsMenuItem
		detailsMenuItem.CheckOnClick = true;
		detailsMenuItem.Name = "rsy";
		resources.ApplyResources (detailsMenuItem, "rsy");
		detailsMenuItem.Click += new System.EventHandler(OnFirstOutputChecked);
		// exitMenuItem
		exitMenuItem.CheckOnClick = true;
		exitMenuItem.Name = "rsz";
		resources.ApplyResources (exitMenuItem, "rsz");
		exitMenuItem.Click += new System.EventHandler(OnSecondOutputChecked);
		// logMenuItem
		logMenuItem.CheckOnClick = true;
		logMenuItem.Name = "rtj";
		resources.ApplyResources (logMenuItem, "rtj");
		logMenuItem.Click += new System.EventHandler(OnThirdOutputChecked);
		// helpMenuItem
		helpMenuItem.Name = "rta";
		resources.ApplyResources (helpMenuItem, "rta");
		// helpMenuItem sits in fileMenuItem's drop-down and runs OnCancelClick.
		helpMenuItem.Click += new System.EventHandler(OnCancelClick);
		// mainMenu
		mainMenu.BackColor = System.Drawing.Color.WhiteSmoke;
		// fileMenuItem, viewMenuItem and extraMenuItem appear in this order on the menu bar.
		mainMenu.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {fileMenuItem, viewMenuItem, extraMenuItem});
		resources.ApplyResources (mainMenu, "rtb");
		mainMenu.Name = "rtb";
		// viewMenuItem
		viewMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {aboutMenuItem});
		viewMenuItem.Name = "rtc";
		resources.ApplyResources (viewMenuItem, "rtc");
		// aboutMenuItem
		aboutMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {settingsMenuItem, zoomMenuItem});
		aboutMenuItem.Name = "rtd";
		resources.ApplyResources (aboutMenuItem, "rtd");
		// settingsMenuItem
		settingsMenuItem.Name = "rte";
		resources.ApplyResources (settingsMenuItem, "rte");
		// settingsMenuItem runs OnClearClick, zoomMenuItem runs OnRefreshClick, and
		// languageMenuItem runs OnSettingsClick.
		settingsMenuItem.Click += new System.EventHandler(OnClearClick);
		// zoomMenuItem
		zoomMenuItem.Name = "rtg";
		resources.ApplyResources (zoomMenuItem, "rtg");
		zoomMenuItem.Click += new System.EventHandler(OnRefreshClick);
		// extraMenuItem
		extraMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem[] {languageMenuItem});
		extraMenuItem.Name = "rth";
		resources.ApplyResources (extraMenuItem, "rth");
		// languageMenuItem
		resources.ApplyResources (languageMenuItem, "rti");
		languageMenuItem.Name = "rti";
		languageMenuItem.Click += new System.EventHandler(OnSettingsClick);
		// regionGroup
		regionGroup.Controls.Add (modelCombo);
		regionGroup.Controls.Add (NoteTextBox);
		regionGroup.Controls.Add (statusLabel);
		regionGroup.Controls.Add (clearButton);
		resources.ApplyResources (regionGroup, "rtk");
		regionGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		regionGroup.Name = "rtk";
		regionGroup.TabStop = false;
		// modelCombo
		modelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		modelCombo.FormattingEnabled = true;
		resources.ApplyResources (modelCombo, "rtm");
		modelCombo.Name = "rtm";
		// NoteTextBox
		resources.ApplyResources (NoteTextBox, "rsj");
		NoteTextBox.Name = "rsj";
		// gridGroup
		gridGroup.Controls.Add (NozzleGridData);
		resources.ApplyResources (gridGroup, "rtl");
		gridGroup.ForeColor = System.Drawing.SystemColors.ControlText;
		gridGroup.Name = "rtl";
		gridGroup.TabStop = false;
		// ChannelEditorForm
		AcceptButton = clearButton;
		// "$this" is the resource key for the form's own properties.
		resources.ApplyResources (this, "$this");
		BackColor = System.Drawing.Color.Gainsboro;
		Controls.Add (gridGroup);
		Controls.Add (regionGroup);
		Controls.Add (optionsGroup);
		Controls.Add (refreshButton);
		Controls.Add (fileComboBox);
		Controls.Add (stopButton);
		Controls.Add (startButton);
		Controls.Add (browseButton);
		Controls.Add (resultsGroup);
		// The menu strip is added last, which puts it at the back of the z-order. Docking is laid
		// out from the back, so the strip takes its edge before the other controls are placed.
		Controls.Add (mainMenu);
		// With a fixed border the window cannot be resized, so the positions and sizes from the
		// resources stay as stored.
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		// This makes mainMenu the form's main menu strip.
		MainMenuStrip = mainMenu;
		Name = "akw";
		ShowIcon = false;
		// InitializeForm runs on Load, after this method has built every control. OnFormClosed
		// runs after the form has closed.
		FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
		Load += new System.EventHandler(InitializeForm);
		// ResumeLayout(false) lifts the suspension without an immediate pass; PerformLayout then
		// lays out each container once. The inner groups are resumed before the form, so the
		// form's own pass sees their final sizes.
		optionsGroup.ResumeLayout (false);
		optionsGroup.PerformLayout ();
		resultsGroup.ResumeLayout (false);
		resultsGroup.PerformLayout ();
		mainMenu.ResumeLayout (false);
		mainMenu.PerformLayout ();
		regionGroup.ResumeLayout (false);
		regionGroup.PerformLayout ();
		gridGroup.ResumeLayout (false);
		ResumeLayout (false);
		PerformLayout ();
	}
}
