/*
 * Builds the form's controls, menus, event handlers and eight default nozzle grid ports.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class CalculatorForm : Form
{
	/// <summary>
	/// Layout stays suspended on each container until its children and resources are applied.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(CalculatorForm));
		FlowNozzle2<object> holder1 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder2 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder3 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder4 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder5 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder6 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder7 = new FlowNozzle2<object>();
		FlowNozzle2<object> holder8 = new FlowNozzle2<object>();
		FlowItemList holders = new FlowItemList();
		this.nameTextBox = new TextBox();
		this.headerLabel = new Label();
		this.runButton = new Button();
		this.ColdGasketText = new TextBox();
		this.pathLabel = new Label();
		this.HotInletOneBox = new TextBox();
		this.CandidateCombo = new ComboBox();
		this.ChannelNameCombo = new ComboBox();
		this.ColdPass1Text = new TextBox();
		this.HotPass2Text = new TextBox();
		this.ColdPass2Text = new TextBox();
		this.HotChannel1Text = new TextBox();
		this.FourthBox = new TextBox();
		this.ColdChannel1Text = new TextBox();
		this.ColdChannel2Text = new TextBox();
		this.clearButton = new Button();
		this.browseButton = new Button();
		this.CheckB = new CheckBox();
		this.CheckA = new CheckBox();
		this.NozzleFlowGrid = new PortGridControl();
		this.sourceGroup = new GroupBox();
		this.statusLabel = new Label();
		this.countLabel = new Label();
		this.hintLabel = new Label();
		this.ActionButton = new Button();
		this.formatGroup = new GroupBox();
		this.PrimaryRadioButton = new RadioButton();
		this.DualModeRadio = new RadioButton();
		this.formatLabel = new Label();
		this.OutletComboBox = new ComboBox();
		this.applyButton = new Button();
		this.fileMenuItem = new ToolStripMenuItem();
		this.SummaryMenuItem = new ToolStripMenuItem();
		this.DetailedMenuItem = new ToolStripMenuItem();
		this.CompactMenuItem = new ToolStripMenuItem();
		this.FullOutputMenu = new ToolStripMenuItem();
		this.helpMenuItem = new ToolStripMenuItem();
		this.mainMenu = new MenuStrip();
		this.aboutMenuItem = new ToolStripMenuItem();
		this.optionsMenuItem = new ToolStripMenuItem();
		this.exportMenuItem = new ToolStripMenuItem();
		this.importMenuItem = new ToolStripMenuItem();
		this.ExportMenuItem = new ToolStripMenuItem();
		this.viewMenuItem = new ToolStripMenuItem();
		this.optionsGroup = new GroupBox();
		this.KindComboBox = new ComboBox();
		this.SequenceNumberText = new TextBox();
		this.outputGroup = new GroupBox();
		this.sourceGroup.SuspendLayout();
		this.formatGroup.SuspendLayout();
		this.mainMenu.SuspendLayout();
		this.optionsGroup.SuspendLayout();
		this.outputGroup.SuspendLayout();
		this.SuspendLayout();

		this.nameTextBox.BackColor = SystemColors.Menu;
		this.nameTextBox.ForeColor = Color.Red;
		resources.ApplyResources(this.nameTextBox, StringTable.GetText2(101548));
		this.nameTextBox.Name = StringTable.GetText2(101548);

		resources.ApplyResources(this.headerLabel, StringTable.GetText2(101569));
		this.headerLabel.Name = StringTable.GetText2(101569);

		this.runButton.BackColor = Color.WhiteSmoke;
		resources.ApplyResources(this.runButton, StringTable.GetText2(101580));
		this.runButton.Name = StringTable.GetText2(101580);
		this.runButton.UseVisualStyleBackColor = false;
		this.runButton.Click += new EventHandler(this.RunCalculation);

		this.ColdGasketText.ForeColor = Color.RoyalBlue;
		resources.ApplyResources(this.ColdGasketText, StringTable.GetText2(101595));
		this.ColdGasketText.Name = StringTable.GetText2(101595);

		resources.ApplyResources(this.pathLabel, StringTable.GetText2(101617));
		this.pathLabel.Name = StringTable.GetText2(101617);

		this.HotInletOneBox.ForeColor = Color.Red;
		resources.ApplyResources(this.HotInletOneBox, StringTable.GetText2(101630));
		this.HotInletOneBox.Name = StringTable.GetText2(101630);
		this.HotInletOneBox.TextChanged += new EventHandler(this.ApplyNozzleFlows);

		resources.ApplyResources(this.CandidateCombo, StringTable.GetText2(101648));
		this.CandidateCombo.Name = StringTable.GetText2(101648);
		this.CandidateCombo.SelectedIndexChanged += new EventHandler(this.ProductChanged);

		resources.ApplyResources(this.ChannelNameCombo, StringTable.GetText2(101662));
		this.ChannelNameCombo.Name = StringTable.GetText2(101662);

		this.ColdPass1Text.ForeColor = Color.RoyalBlue;
		resources.ApplyResources(this.ColdPass1Text, StringTable.GetText2(101678));
		this.ColdPass1Text.Name = StringTable.GetText2(101678);
		this.ColdPass1Text.TextChanged += new EventHandler(this.ApplyNozzleFlows);

		this.HotPass2Text.ForeColor = Color.Red;
		resources.ApplyResources(this.HotPass2Text, StringTable.GetText2(101697));
		this.HotPass2Text.Name = StringTable.GetText2(101697);
		this.HotPass2Text.TextChanged += new EventHandler(this.ApplyNozzleFlows);

		this.ColdPass2Text.ForeColor = Color.RoyalBlue;
		resources.ApplyResources(this.ColdPass2Text, StringTable.GetText2(101715));
		this.ColdPass2Text.Name = StringTable.GetText2(101715);
		this.ColdPass2Text.TextChanged += new EventHandler(this.ApplyNozzleFlows);

		this.HotChannel1Text.ForeColor = Color.Red;
		resources.ApplyResources(this.HotChannel1Text, StringTable.GetText2(101734));
		this.HotChannel1Text.Name = StringTable.GetText2(101734);

		this.FourthBox.ForeColor = Color.Red;
		resources.ApplyResources(this.FourthBox, StringTable.GetText2(101753));
		this.FourthBox.Name = StringTable.GetText2(101753);

		this.ColdChannel1Text.ForeColor = Color.RoyalBlue;
		resources.ApplyResources(this.ColdChannel1Text, StringTable.GetText2(101772));
		this.ColdChannel1Text.Name = StringTable.GetText2(101772);

		this.ColdChannel2Text.ForeColor = Color.RoyalBlue;
		resources.ApplyResources(this.ColdChannel2Text, StringTable.GetText2(101792));
		this.ColdChannel2Text.Name = StringTable.GetText2(101792);

		resources.ApplyResources(this.clearButton, StringTable.GetText2(101812));
		this.clearButton.Name = StringTable.GetText2(101812);
		this.clearButton.TabStop = false;

		resources.ApplyResources(this.browseButton, StringTable.GetText2(101831));
		this.browseButton.Name = StringTable.GetText2(101831);
		this.browseButton.TabStop = false;

		resources.ApplyResources(this.CheckB, StringTable.GetText2(101851));
		this.CheckB.Name = StringTable.GetText2(101851);
		this.CheckB.TabStop = false;

		resources.ApplyResources(this.CheckA, StringTable.GetText2(101870));
		this.CheckA.Name = StringTable.GetText2(101870);
		this.CheckA.TabStop = false;
		this.CheckA.CheckedChanged += new EventHandler(this.ColdSideStartsChanged);

		resources.ApplyResources(this.NozzleFlowGrid, StringTable.GetText2(101895));
		this.NozzleFlowGrid.Name = StringTable.GetText2(101895);
		holder1.Payload = null;
		holder1.Flow = Common.NozzleFlow.NotSet;
		holder1.Diameter = 8d;
		holder2.Payload = null;
		holder2.Flow = Common.NozzleFlow.NotSet;
		holder2.Diameter = 8d;
		holder3.Payload = null;
		holder3.Flow = Common.NozzleFlow.NotSet;
		holder3.Diameter = 8d;
		holder4.Payload = null;
		holder4.Flow = Common.NozzleFlow.NotSet;
		holder4.Diameter = 8d;
		holder5.Payload = null;
		holder5.Flow = Common.NozzleFlow.NotSet;
		holder5.Diameter = 8d;
		holder6.Payload = null;
		holder6.Flow = Common.NozzleFlow.NotSet;
		holder6.Diameter = 8d;
		holder7.Payload = null;
		holder7.Flow = Common.NozzleFlow.NotSet;
		holder7.Diameter = 8d;
		holder8.Payload = null;
		holder8.Flow = Common.NozzleFlow.NotSet;
		holder8.Diameter = 8d;
		holders.Add(holder1);
		holders.Add(holder2);
		holders.Add(holder3);
		holders.Add(holder4);
		holders.Add(holder5);
		holders.Add(holder6);
		holders.Add(holder7);
		holders.Add(holder8);
		this.NozzleFlowGrid.Ports = holders;

		this.sourceGroup.BackColor = Color.Gainsboro;
		this.sourceGroup.Controls.Add(this.ColdChannel2Text);
		this.sourceGroup.Controls.Add(this.nameTextBox);
		this.sourceGroup.Controls.Add(this.statusLabel);
		this.sourceGroup.Controls.Add(this.ColdPass2Text);
		this.sourceGroup.Controls.Add(this.HotInletOneBox);
		this.sourceGroup.Controls.Add(this.countLabel);
		this.sourceGroup.Controls.Add(this.ColdChannel1Text);
		this.sourceGroup.Controls.Add(this.hintLabel);
		this.sourceGroup.Controls.Add(this.ColdGasketText);
		this.sourceGroup.Controls.Add(this.ColdPass1Text);
		this.sourceGroup.Controls.Add(this.HotPass2Text);
		this.sourceGroup.Controls.Add(this.HotChannel1Text);
		this.sourceGroup.Controls.Add(this.FourthBox);
		resources.ApplyResources(this.sourceGroup, StringTable.GetText2(101912));
		this.sourceGroup.ForeColor = SystemColors.ControlText;
		this.sourceGroup.Name = StringTable.GetText2(101912);
		this.sourceGroup.TabStop = false;

		resources.ApplyResources(this.statusLabel, StringTable.GetText2(101929));
		this.statusLabel.ForeColor = Color.Black;
		this.statusLabel.Name = StringTable.GetText2(101929);

		resources.ApplyResources(this.countLabel, StringTable.GetText2(101945));
		this.countLabel.ForeColor = Color.Black;
		this.countLabel.Name = StringTable.GetText2(101945);

		resources.ApplyResources(this.hintLabel, StringTable.GetText2(101959));
		this.hintLabel.ForeColor = Color.Black;
		this.hintLabel.Name = StringTable.GetText2(101959);

		this.ActionButton.BackColor = Color.WhiteSmoke;
		resources.ApplyResources(this.ActionButton, StringTable.GetText2(101971));
		this.ActionButton.Name = StringTable.GetText2(101971);
		this.ActionButton.UseVisualStyleBackColor = false;
		this.ActionButton.Click += new EventHandler(this.LoadSequencingOutput);

		this.formatGroup.Controls.Add(this.PrimaryRadioButton);
		this.formatGroup.Controls.Add(this.DualModeRadio);
		this.formatGroup.Controls.Add(this.CheckA);
		this.formatGroup.Controls.Add(this.CheckB);
		this.formatGroup.Controls.Add(this.headerLabel);
		this.formatGroup.Controls.Add(this.CandidateCombo);
		this.formatGroup.Controls.Add(this.pathLabel);
		this.formatGroup.Controls.Add(this.ChannelNameCombo);
		resources.ApplyResources(this.formatGroup, StringTable.GetText2(101984));
		this.formatGroup.ForeColor = SystemColors.ControlText;
		this.formatGroup.Name = StringTable.GetText2(101984);
		this.formatGroup.TabStop = false;

		resources.ApplyResources(this.PrimaryRadioButton, StringTable.GetText2(101998));
		this.PrimaryRadioButton.Name = StringTable.GetText2(101998);
		this.PrimaryRadioButton.UseVisualStyleBackColor = true;
		this.PrimaryRadioButton.CheckedChanged += new EventHandler(this.InitializeModelView);

		resources.ApplyResources(this.DualModeRadio, StringTable.GetText2(102018));
		this.DualModeRadio.Checked = true;
		this.DualModeRadio.Name = StringTable.GetText2(102018);
		this.DualModeRadio.TabStop = true;
		this.DualModeRadio.UseVisualStyleBackColor = true;
		this.DualModeRadio.CheckedChanged += new EventHandler(this.InitializeModelView);

		resources.ApplyResources(this.formatLabel, StringTable.GetText2(102038));
		this.formatLabel.Name = StringTable.GetText2(102038);

		this.OutletComboBox.BackColor = SystemColors.Control;
		resources.ApplyResources(this.OutletComboBox, StringTable.GetText2(102049));
		this.OutletComboBox.Items.AddRange(new object[]
		{
			resources.GetString(StringTable.GetText2(102061)),
			resources.GetString(StringTable.GetText2(102079)),
			resources.GetString(StringTable.GetText2(102098))
		});
		this.OutletComboBox.Name = StringTable.GetText2(102049);
		this.OutletComboBox.TabStop = false;

		this.applyButton.BackColor = Color.Gainsboro;
		resources.ApplyResources(this.applyButton, StringTable.GetText2(102117));
		this.applyButton.Name = StringTable.GetText2(102117);
		this.applyButton.UseVisualStyleBackColor = false;
		this.applyButton.Click += new EventHandler(this.EditSettings);

		this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[]
		{
			this.SummaryMenuItem,
			this.helpMenuItem
		});
		this.fileMenuItem.Name = StringTable.GetText2(102132);
		resources.ApplyResources(this.fileMenuItem, StringTable.GetText2(102132));

		this.SummaryMenuItem.DropDownItems.AddRange(new ToolStripItem[]
		{
			this.DetailedMenuItem,
			this.CompactMenuItem,
			this.FullOutputMenu
		});
		this.SummaryMenuItem.Name = StringTable.GetText2(102154);
		resources.ApplyResources(this.SummaryMenuItem, StringTable.GetText2(102154));

		this.DetailedMenuItem.CheckOnClick = true;
		this.DetailedMenuItem.Name = StringTable.GetText2(102178);
		resources.ApplyResources(this.DetailedMenuItem, StringTable.GetText2(102178));
		this.DetailedMenuItem.Click += new EventHandler(this.SelectSimpleOutput);

		this.CompactMenuItem.CheckOnClick = true;
		this.CompactMenuItem.Name = StringTable.GetText2(102206);
		resources.ApplyResources(this.CompactMenuItem, StringTable.GetText2(102206));
		this.CompactMenuItem.Click += new EventHandler(this.SelectDetailedOutput);

		this.FullOutputMenu.CheckOnClick = true;
		this.FullOutputMenu.Name = StringTable.GetText2(102233);
		resources.ApplyResources(this.FullOutputMenu, StringTable.GetText2(102233));
		this.FullOutputMenu.Click += new EventHandler(this.SelectFullOutput);

		this.helpMenuItem.Name = StringTable.GetText2(102260);
		resources.ApplyResources(this.helpMenuItem, StringTable.GetText2(102260));
		this.helpMenuItem.Click += new EventHandler(this.ExitClick);

		this.mainMenu.BackColor = Color.WhiteSmoke;
		this.mainMenu.Items.AddRange(new ToolStripItem[]
		{
			this.fileMenuItem,
			this.aboutMenuItem,
			this.ExportMenuItem
		});
		resources.ApplyResources(this.mainMenu, StringTable.GetText2(15654));
		this.mainMenu.Name = StringTable.GetText2(15654);

		this.aboutMenuItem.DropDownItems.AddRange(new ToolStripItem[]
		{
			this.optionsMenuItem
		});
		this.aboutMenuItem.Name = StringTable.GetText2(102283);
		resources.ApplyResources(this.aboutMenuItem, StringTable.GetText2(102283));

		this.optionsMenuItem.DropDownItems.AddRange(new ToolStripItem[]
		{
			this.exportMenuItem,
			this.importMenuItem
		});
		this.optionsMenuItem.Name = StringTable.GetText2(102305);
		resources.ApplyResources(this.optionsMenuItem, StringTable.GetText2(102305));

		this.exportMenuItem.Name = StringTable.GetText2(102328);
		resources.ApplyResources(this.exportMenuItem, StringTable.GetText2(102328));
		this.exportMenuItem.Click += new EventHandler(this.ClearInputs);

		this.importMenuItem.Name = StringTable.GetText2(102353);
		resources.ApplyResources(this.importMenuItem, StringTable.GetText2(102353));
		this.importMenuItem.Click += new EventHandler(this.ClearClicked);

		this.ExportMenuItem.DropDownItems.AddRange(new ToolStripItem[]
		{
			this.viewMenuItem
		});
		this.ExportMenuItem.Name = StringTable.GetText2(102379);
		resources.ApplyResources(this.ExportMenuItem, StringTable.GetText2(102379));

		resources.ApplyResources(this.viewMenuItem, StringTable.GetText2(102403));
		this.viewMenuItem.Name = StringTable.GetText2(102403);
		this.viewMenuItem.Click += new EventHandler(this.EditSettingsFile);

		this.optionsGroup.Controls.Add(this.KindComboBox);
		this.optionsGroup.Controls.Add(this.SequenceNumberText);
		this.optionsGroup.Controls.Add(this.formatLabel);
		this.optionsGroup.Controls.Add(this.ActionButton);
		resources.ApplyResources(this.optionsGroup, StringTable.GetText2(102435));
		this.optionsGroup.ForeColor = SystemColors.ControlText;
		this.optionsGroup.Name = StringTable.GetText2(102435);
		this.optionsGroup.TabStop = false;

		this.KindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.KindComboBox.FormattingEnabled = true;
		resources.ApplyResources(this.KindComboBox, StringTable.GetText2(38205));
		this.KindComboBox.Name = StringTable.GetText2(38205);

		resources.ApplyResources(this.SequenceNumberText, StringTable.GetText2(102449));
		this.SequenceNumberText.Name = StringTable.GetText2(102449);

		this.outputGroup.Controls.Add(this.NozzleFlowGrid);
		resources.ApplyResources(this.outputGroup, StringTable.GetText2(102462));
		this.outputGroup.ForeColor = SystemColors.ControlText;
		this.outputGroup.Name = StringTable.GetText2(102462);
		this.outputGroup.TabStop = false;

		this.AcceptButton = this.ActionButton;
		resources.ApplyResources(this, StringTable.GetText2(99362));
		this.BackColor = Color.Gainsboro;
		this.Controls.Add(this.outputGroup);
		this.Controls.Add(this.optionsGroup);
		this.Controls.Add(this.sourceGroup);
		this.Controls.Add(this.applyButton);
		this.Controls.Add(this.OutletComboBox);
		this.Controls.Add(this.clearButton);
		this.Controls.Add(this.browseButton);
		this.Controls.Add(this.runButton);
		this.Controls.Add(this.formatGroup);
		this.Controls.Add(this.mainMenu);
		this.FormBorderStyle = FormBorderStyle.FixedSingle;
		this.MainMenuStrip = this.mainMenu;
		this.Name = StringTable.GetText2(102477);
		this.ShowIcon = false;
		this.FormClosed += new FormClosedEventHandler(this.SaveOutputOptions);
		this.Load += new EventHandler(this.LoadSettings);
		this.sourceGroup.ResumeLayout(false);
		this.sourceGroup.PerformLayout();
		this.formatGroup.ResumeLayout(false);
		this.formatGroup.PerformLayout();
		this.mainMenu.ResumeLayout(false);
		this.mainMenu.PerformLayout();
		this.optionsGroup.ResumeLayout(false);
		this.optionsGroup.PerformLayout();
		this.outputGroup.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
