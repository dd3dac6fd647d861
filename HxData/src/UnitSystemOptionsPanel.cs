/*
 * Shows an options page for choosing the unit system stored in AppSettings.vxc and for editing a
 * custom input unit system. Load checks the radio button for the stored choice and fills the
 * editor from CustomInputUnitSystem.Instance. The preset and Open buttons only change what the
 * editor shows, and Save writes the editor to a chosen file. OptionsSaving writes the editor back
 * into the shared custom instance, records the checked radio button, and then calls
 * AppSettings.lyk.
 */
using CustomForms.Options;
using Measurements.UnitSystems;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public class UnitSystemOptionsPanel : OptionsPanel
{
	private IContainer components;

	private RadioButton customRadioButton;

	private RadioButton metricRadioButton;

	private RadioButton usRadioButton;

	private UnitSystemEditor unitSystemEditor;

	private Panel presetPanel;

	private Button metricButton;

	private Label presetLabel;

	private Button usButton;

	private RadioButton siRadioButton;

	private Button siButton;

	private Panel unitSystemPanel;

	private Panel filePanel;

	private Button saveButton;

	private Button openButton;

	static UnitSystemOptionsPanel()
	{
		CachedAssemblyResolver.RegisterResolver();
	}

	public UnitSystemOptionsPanel()
	{
		this.InitializeComponent();
		// The metric controls are hidden, but Load can still check the hidden metric radio when
		// the stored value is Metric, and OptionsSaving then keeps Metric.
		this.metricRadioButton.Visible = false;
		this.metricButton.Visible = false;
	}

	protected override void OptionsSaving(object sender, EventArgs e)
	{
		// If the page was never loaded, the radios still hold designer defaults, so
		// AppSettings.vxc is left as it was.
		if (!this.PanelLoaded)
		{
			return;
		}
		try
		{
			this.unitSystemEditor.Save((CustomUnitSystem)CustomInputUnitSystem.Instance);
		}
		catch (IOException)
		{
			// A failed write is reported, but the unit system choice below is still saved.
			MessageBox.Show(string.Format(StringTable.tne(43528), CustomUnitSystem.FilePath), StringTable.tne(42732));
		}
		// When none of the first three radios is checked, CustomInput is stored.
		if (this.usRadioButton.Checked)
		{
			AppSettings.vxc = Measurements.UnitSystems.UnitSystems.US;
		}
		else if (this.siRadioButton.Checked)
		{
			AppSettings.vxc = Measurements.UnitSystems.UnitSystems.SI;
		}
		else if (this.metricRadioButton.Checked)
		{
			AppSettings.vxc = Measurements.UnitSystems.UnitSystems.Metric;
		}
		else
		{
			AppSettings.vxc = Measurements.UnitSystems.UnitSystems.CustomInput;
		}
		AppSettings.lyk();
	}

	private void UnitSystemRadioButton_CheckedChanged(object sender, EventArgs e)
	{
		// The editor, preset buttons and file buttons can be used only while the custom radio is
		// checked.
		this.unitSystemEditor.Enabled = this.customRadioButton.Checked;
		this.presetPanel.Enabled = this.unitSystemEditor.Enabled;
		this.filePanel.Enabled = this.unitSystemEditor.Enabled;
	}

	private void UnitSystemOptionsPanel_Load(object sender, EventArgs e)
	{
		// Any other value leaves the designer default, with the US radio checked.
		switch (AppSettings.vxc)
		{
		case Measurements.UnitSystems.UnitSystems.US:
			this.usRadioButton.Checked = true;
			break;
		case Measurements.UnitSystems.UnitSystems.SI:
			this.siRadioButton.Checked = true;
			break;
		case Measurements.UnitSystems.UnitSystems.Metric:
			this.metricRadioButton.Checked = true;
			break;
		case Measurements.UnitSystems.UnitSystems.CustomInput:
			this.customRadioButton.Checked = true;
			break;
		}
		// The editor shows the shared custom system whichever radio is checked.
		this.unitSystemEditor.LoadUnitSystem(CustomInputUnitSystem.Instance);
	}

	private void UsButton_Click(object sender, EventArgs e)
	{
		// This only fills the editor; the shared custom system changes when OptionsSaving runs.
		this.unitSystemEditor.LoadUnitSystem(UnitSystem.CreateInstance(Measurements.UnitSystems.UnitSystems.US));
	}

	private void MetricButton_Click(object sender, EventArgs e)
	{
		this.unitSystemEditor.LoadUnitSystem(UnitSystem.CreateInstance(Measurements.UnitSystems.UnitSystems.Metric));
	}

	private void SiButton_Click(object sender, EventArgs e)
	{
		this.unitSystemEditor.LoadUnitSystem(UnitSystem.CreateInstance(Measurements.UnitSystems.UnitSystems.SI));
	}

	private void OpenButton_Click(object sender, EventArgs e)
	{
		using (OpenFileDialog openFileDialog = new OpenFileDialog())
		{
			openFileDialog.AddExtension = true;
			openFileDialog.CheckFileExists = true;
			openFileDialog.DefaultExt = StringTable.tne(43640);
			openFileDialog.Filter = StringTable.tne(43644);
			openFileDialog.Multiselect = false;
			openFileDialog.Title = StringTable.tne(43680);
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				UnitSystem unitSystem = GridHelpers.DeserializeUnitSystem(openFileDialog.FileName);
				// A null result is treated as an unreadable file, and the editor is left
				// unchanged.
				if (unitSystem != null)
				{
					this.unitSystemEditor.LoadUnitSystem(unitSystem);
				}
				else
				{
					MessageBox.Show(StringTable.tne(43697), StringTable.tne(43749));
				}
			}
		}
	}

	private void SaveButton_Click(object sender, EventArgs e)
	{
		using (SaveFileDialog saveFileDialog = new SaveFileDialog())
		{
			saveFileDialog.AddExtension = true;
			saveFileDialog.DefaultExt = StringTable.tne(43640);
			saveFileDialog.Filter = StringTable.tne(43644);
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.Title = StringTable.tne(43769);
			if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName.Length > 0)
			{
				this.unitSystemEditor.Save(saveFileDialog.FileName);
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Docked controls are added in reverse order, so unitSystemPanel takes the top, presetPanel
	/// sits below it, filePanel takes the bottom and the editor fills the rest.
	/// </summary>
	private void InitializeComponent()
	{
		this.siRadioButton = new RadioButton();
		this.customRadioButton = new RadioButton();
		this.metricRadioButton = new RadioButton();
		this.usRadioButton = new RadioButton();
		this.presetPanel = new Panel();
		this.siButton = new Button();
		this.metricButton = new Button();
		this.presetLabel = new Label();
		this.usButton = new Button();
		this.unitSystemPanel = new Panel();
		this.unitSystemEditor = new UnitSystemEditor();
		this.filePanel = new Panel();
		this.saveButton = new Button();
		this.openButton = new Button();
		this.presetPanel.SuspendLayout();
		this.unitSystemPanel.SuspendLayout();
		this.filePanel.SuspendLayout();
		this.SuspendLayout();
		this.siRadioButton.AutoSize = true;
		this.siRadioButton.Location = new Point(152, 7);
		this.siRadioButton.Name = StringTable.tne(43786);
		this.siRadioButton.Size = new Size(35, 17);
		this.siRadioButton.TabIndex = 3;
		this.siRadioButton.Text = StringTable.tne(43803);
		this.siRadioButton.UseVisualStyleBackColor = true;
		this.customRadioButton.AutoSize = true;
		this.customRadioButton.Location = new Point(193, 7);
		this.customRadioButton.Name = StringTable.tne(43806);
		this.customRadioButton.Size = new Size(60, 17);
		this.customRadioButton.TabIndex = 2;
		this.customRadioButton.Text = StringTable.tne(43827);
		this.customRadioButton.UseVisualStyleBackColor = true;
		this.customRadioButton.CheckedChanged += new EventHandler(this.UnitSystemRadioButton_CheckedChanged);
		this.metricRadioButton.AutoSize = true;
		this.metricRadioButton.Location = new Point(3, 7);
		this.metricRadioButton.Name = StringTable.tne(43834);
		this.metricRadioButton.Size = new Size(54, 17);
		this.metricRadioButton.TabIndex = 1;
		this.metricRadioButton.Text = StringTable.tne(43855);
		this.metricRadioButton.UseVisualStyleBackColor = true;
		this.metricRadioButton.CheckedChanged += new EventHandler(this.UnitSystemRadioButton_CheckedChanged);
		this.usRadioButton.AutoSize = true;
		this.usRadioButton.Checked = true;
		this.usRadioButton.Location = new Point(104, 7);
		this.usRadioButton.Name = StringTable.tne(43862);
		this.usRadioButton.Size = new Size(40, 17);
		this.usRadioButton.TabIndex = 0;
		this.usRadioButton.TabStop = true;
		this.usRadioButton.Text = StringTable.tne(938);
		this.usRadioButton.UseVisualStyleBackColor = true;
		this.usRadioButton.CheckedChanged += new EventHandler(this.UnitSystemRadioButton_CheckedChanged);
		this.presetPanel.BackColor = Color.Transparent;
		this.presetPanel.Controls.Add(this.siButton);
		this.presetPanel.Controls.Add(this.metricButton);
		this.presetPanel.Controls.Add(this.presetLabel);
		this.presetPanel.Controls.Add(this.usButton);
		this.presetPanel.Dock = DockStyle.Top;
		this.presetPanel.Enabled = false;
		this.presetPanel.Location = new Point(0, 30);
		this.presetPanel.Name = StringTable.tne(43879);
		this.presetPanel.Size = new Size(356, 32);
		this.presetPanel.TabIndex = 74;
		this.siButton.Location = new Point(256, 6);
		this.siButton.Name = StringTable.tne(43895);
		this.siButton.Size = new Size(45, 22);
		this.siButton.TabIndex = 3;
		this.siButton.Text = StringTable.tne(43803);
		this.siButton.UseVisualStyleBackColor = true;
		this.siButton.Click += new EventHandler(this.SiButton_Click);
		this.metricButton.Location = new Point(3, 4);
		this.metricButton.Name = StringTable.tne(43904);
		this.metricButton.Size = new Size(45, 22);
		this.metricButton.TabIndex = 2;
		this.metricButton.Text = StringTable.tne(43855);
		this.metricButton.UseVisualStyleBackColor = true;
		this.metricButton.Click += new EventHandler(this.MetricButton_Click);
		this.presetLabel.AutoSize = true;
		this.presetLabel.Location = new Point(56, 11);
		this.presetLabel.Name = StringTable.tne(4778);
		this.presetLabel.Size = new Size(143, 13);
		this.presetLabel.TabIndex = 1;
		this.presetLabel.Text = StringTable.tne(43927);
		this.usButton.Location = new Point(205, 6);
		this.usButton.Name = StringTable.tne(43958);
		this.usButton.Size = new Size(45, 22);
		this.usButton.TabIndex = 0;
		this.usButton.Text = StringTable.tne(938);
		this.usButton.UseVisualStyleBackColor = true;
		this.usButton.Click += new EventHandler(this.UsButton_Click);
		this.unitSystemPanel.Controls.Add(this.usRadioButton);
		this.unitSystemPanel.Controls.Add(this.siRadioButton);
		this.unitSystemPanel.Controls.Add(this.customRadioButton);
		this.unitSystemPanel.Controls.Add(this.metricRadioButton);
		this.unitSystemPanel.Dock = DockStyle.Top;
		this.unitSystemPanel.Location = new Point(0, 0);
		this.unitSystemPanel.Name = StringTable.tne(43977);
		this.unitSystemPanel.Size = new Size(356, 30);
		this.unitSystemPanel.TabIndex = 4;
		this.unitSystemEditor.Dock = DockStyle.Fill;
		this.unitSystemEditor.Enabled = false;
		this.unitSystemEditor.Location = new Point(0, 62);
		this.unitSystemEditor.Name = StringTable.tne(43993);
		this.unitSystemEditor.uxb = (EditorLayout)1;
		this.unitSystemEditor.Size = new Size(356, 401);
		this.unitSystemEditor.TabIndex = 73;
		this.filePanel.BackColor = Color.Transparent;
		this.filePanel.Controls.Add(this.saveButton);
		this.filePanel.Controls.Add(this.openButton);
		this.filePanel.Dock = DockStyle.Bottom;
		this.filePanel.Enabled = false;
		this.filePanel.Location = new Point(0, 463);
		this.filePanel.Name = StringTable.tne(44021);
		this.filePanel.Size = new Size(356, 32);
		this.filePanel.TabIndex = 78;
		this.saveButton.Location = new Point(111, 5);
		this.saveButton.Name = StringTable.tne(21556);
		this.saveButton.Size = new Size(96, 23);
		this.saveButton.TabIndex = 0;
		this.saveButton.Text = StringTable.tne(21573);
		this.saveButton.UseVisualStyleBackColor = true;
		this.saveButton.Click += new EventHandler(this.SaveButton_Click);
		this.openButton.Location = new Point(12, 5);
		this.openButton.Name = StringTable.tne(44038);
		this.openButton.Size = new Size(93, 23);
		this.openButton.TabIndex = 0;
		this.openButton.Text = StringTable.tne(21538);
		this.openButton.UseVisualStyleBackColor = true;
		this.openButton.Click += new EventHandler(this.OpenButton_Click);
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CategoryPath = StringTable.tne(44057);
		this.Controls.Add(this.unitSystemEditor);
		this.Controls.Add(this.filePanel);
		this.Controls.Add(this.presetPanel);
		this.Controls.Add(this.unitSystemPanel);
		this.DisplayName = StringTable.tne(44095);
		this.Location = new Point(0, 0);
		this.Name = StringTable.tne(44113);
		this.Size = new Size(356, 495);
		this.Load += new EventHandler(this.UnitSystemOptionsPanel_Load);
		this.presetPanel.ResumeLayout(false);
		this.presetPanel.PerformLayout();
		this.unitSystemPanel.ResumeLayout(false);
		this.unitSystemPanel.PerformLayout();
		this.filePanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
