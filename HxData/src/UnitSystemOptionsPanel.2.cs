/*
 * An options page for choosing the application's unit system and editing a custom input unit
 * system. On load it checks the radio button that matches AppSettings2.UnitSystem and fills the
 * editor with the custom system. Only the custom choice enables the editor, the preset buttons and
 * the file buttons. Preset buttons and file loading replace what the editor shows. Saving writes
 * the editor back into the custom system and stores the checked radio button in the settings.
 */
using System;


using System.Windows.Forms;

using Measurements.UnitSystems;

public class UnitSystemOptionsPanel : CustomForms.Options.OptionsPanel
{
	private System.ComponentModel.IContainer components;
	private RadioButton customRadioButton;
	private RadioButton metricRadioButton;
	private RadioButton usRadioButton;
	private PressureUnitSystemControl unitSystemControl;
	private Panel presetPanel;
	private Button metricButton;
	private Label presetLabel;
	private Button usButton;
	private RadioButton siRadioButton;
	private Button siButton;
	private Panel systemPanel;
	private Panel filePanel;
	private Button saveButton;
	private Button loadButton;

	public UnitSystemOptionsPanel()
	{
		InitializeComponent();
		// Hiding the metric radio button does not stop Load from checking it when the stored
		// setting is Metric.
		metricButton.Visible = false;
		metricRadioButton.Visible = false;
		return;
	}

	protected override void OptionsSaving(object sender, EventArgs e)
	{
		// Before Load runs, the radio buttons still hold the designer default (US checked) and the
		// editor is empty, so saving then would overwrite the stored settings.
		if (PanelLoaded)
		{
			try
			{
				// The editor is written to the custom system even when a preset radio button is
				// chosen. If an IOException occurs, a message naming the custom file path is shown
				// and the settings are still saved.
				unitSystemControl.Save((CustomUnitSystem)CustomInputUnitSystem.Instance);
			}
			catch (System.IO.IOException)
			{
				MessageBox.Show(string.Format(StringTable.GetText2(43117), CustomUnitSystem.FilePath), StringTable.GetText2(42887));
			}
			if (usRadioButton.Checked)
			{
				AppSettings2.UnitSystem = UnitSystems.US;
			}
			else if (siRadioButton.Checked)
			{
				AppSettings2.UnitSystem = UnitSystems.SI;
			}
			else if (metricRadioButton.Checked)
			{
				AppSettings2.UnitSystem = UnitSystems.Metric;
			}
			else
			{
				AppSettings2.UnitSystem = UnitSystems.CustomInput;
			}
			AppSettings2.Save();
		}
	}

	/// <summary>
	/// Wired to the custom, metric and US radio buttons. customRadioButton raises CheckedChanged
	/// when it is unchecked too, so moving to SI also disables the editing panels.
	/// </summary>
	private void unitSystemRadioButton_CheckedChanged(object sender, EventArgs e)
	{
		unitSystemControl.Enabled = customRadioButton.Checked;
		presetPanel.Enabled = unitSystemControl.Enabled;
		filePanel.Enabled = unitSystemControl.Enabled;
	}

	private void UnitSystemOptionsPanel_Load(object sender, EventArgs e)
	{
		// Any value not listed here leaves the designer default, with US checked.
		switch (AppSettings2.UnitSystem)
		{
			case UnitSystems.US:
			{
				usRadioButton.Checked = true;
				break;
			}
			case UnitSystems.SI:
			{
				siRadioButton.Checked = true;
				break;
			}
			case UnitSystems.Metric:
			{
				metricRadioButton.Checked = true;
				break;
			}
			case UnitSystems.CustomInput:
			{
				customRadioButton.Checked = true;
				break;
			}
		}
		unitSystemControl.LoadUnitSystem(CustomInputUnitSystem.Instance);
	}

	private void usButton_Click(object sender, EventArgs e)
	{
		unitSystemControl.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.US));
	}

	private void metricButton_Click(object sender, EventArgs e)
	{
		unitSystemControl.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.Metric));
	}

	private void siButton_Click(object sender, EventArgs e)
	{
		unitSystemControl.LoadUnitSystem(UnitSystem.CreateInstance(UnitSystems.SI));
	}

	private void loadButton_Click(object sender, EventArgs e)
	{
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			{
				dialog.AddExtension = true;
				dialog.CheckFileExists = true;
				dialog.DefaultExt = StringTable.GetText2(43229);
				dialog.Filter = StringTable.GetText2(43233);
				dialog.Multiselect = false;
				dialog.Title = StringTable.GetText2(43269);
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// A null result means the file could not be read as a unit system, so the
					// editor is left unchanged.
					UnitSystem unitSystem = GridHelpers.DeserializeUnitSystem(dialog.FileName);
					if (unitSystem != null)
					{
						unitSystemControl.LoadUnitSystem(unitSystem);
					}
					else
					{
						MessageBox.Show(StringTable.GetText2(43286), StringTable.GetText2(43338));
					}
				}
			}
		}
	}

	private void saveButton_Click(object sender, EventArgs e)
	{
		using (SaveFileDialog dialog = new SaveFileDialog())
		{
			{
				dialog.AddExtension = true;
				dialog.DefaultExt = StringTable.GetText2(43229);
				dialog.Filter = StringTable.GetText2(43233);
				dialog.OverwritePrompt = true;
				dialog.Title = StringTable.GetText2(43358);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// An empty file name is skipped rather than passed to Save.
					if (dialog.FileName.Length > 0)
					{
						unitSystemControl.Save(dialog.FileName);
					}
				}
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Docked controls lay out in reverse order of adding. systemPanel takes the top first,
	/// presetPanel sits below it, filePanel takes the bottom and the editor fills the rest.
	/// </summary>
	private void InitializeComponent()
	{
		siRadioButton = new RadioButton();
		customRadioButton = new RadioButton();
		metricRadioButton = new RadioButton();
		usRadioButton = new RadioButton();
		presetPanel = new Panel();
		siButton = new Button();
		metricButton = new Button();
		presetLabel = new Label();
		usButton = new Button();
		systemPanel = new Panel();
		unitSystemControl = new PressureUnitSystemControl();
		filePanel = new Panel();
		saveButton = new Button();
		loadButton = new Button();
		presetPanel.SuspendLayout();
		systemPanel.SuspendLayout();
		filePanel.SuspendLayout();
		this.SuspendLayout();
		//
		// siRadioButton
		//
		siRadioButton.AutoSize = true;
		siRadioButton.Location = new System.Drawing.Point(152, 7);
		siRadioButton.Name = StringTable.GetText2(43375);
		siRadioButton.Size = new System.Drawing.Size(35, 17);
		siRadioButton.TabIndex = 3;
		siRadioButton.Text = StringTable.GetText2(43392);
		siRadioButton.UseVisualStyleBackColor = true;
		//
		// customRadioButton
		//
		customRadioButton.AutoSize = true;
		customRadioButton.Location = new System.Drawing.Point(193, 7);
		customRadioButton.Name = StringTable.GetText2(43395);
		customRadioButton.Size = new System.Drawing.Size(60, 17);
		customRadioButton.TabIndex = 2;
		customRadioButton.Text = StringTable.GetText2(43416);
		customRadioButton.UseVisualStyleBackColor = true;
		customRadioButton.CheckedChanged += new EventHandler(unitSystemRadioButton_CheckedChanged);
		//
		// metricRadioButton
		//
		metricRadioButton.AutoSize = true;
		metricRadioButton.Location = new System.Drawing.Point(3, 7);
		metricRadioButton.Name = StringTable.GetText2(43423);
		metricRadioButton.Size = new System.Drawing.Size(54, 17);
		metricRadioButton.TabIndex = 1;
		metricRadioButton.Text = StringTable.GetText2(43444);
		metricRadioButton.UseVisualStyleBackColor = true;
		metricRadioButton.CheckedChanged += new EventHandler(unitSystemRadioButton_CheckedChanged);
		//
		// usRadioButton
		//
		usRadioButton.AutoSize = true;
		usRadioButton.Checked = true;
		usRadioButton.Location = new System.Drawing.Point(104, 7);
		usRadioButton.Name = StringTable.GetText2(43451);
		usRadioButton.Size = new System.Drawing.Size(40, 17);
		usRadioButton.TabIndex = 0;
		usRadioButton.TabStop = true;
		usRadioButton.Text = StringTable.GetText2(938);
		usRadioButton.UseVisualStyleBackColor = true;
		usRadioButton.CheckedChanged += new EventHandler(unitSystemRadioButton_CheckedChanged);
		//
		// presetPanel
		//
		presetPanel.BackColor = System.Drawing.Color.Transparent;
		presetPanel.Controls.Add(siButton);
		presetPanel.Controls.Add(metricButton);
		presetPanel.Controls.Add(presetLabel);
		presetPanel.Controls.Add(usButton);
		presetPanel.Dock = System.Windows.Forms.DockStyle.Top;
		presetPanel.Enabled = false;
		presetPanel.Location = new System.Drawing.Point(0, 30);
		presetPanel.Name = StringTable.GetText2(43468);
		presetPanel.Size = new System.Drawing.Size(356, 32);
		presetPanel.TabIndex = 74;
		//
		// siButton
		//
		siButton.Location = new System.Drawing.Point(256, 6);
		siButton.Name = StringTable.GetText2(43484);
		siButton.Size = new System.Drawing.Size(45, 22);
		siButton.TabIndex = 3;
		siButton.Text = StringTable.GetText2(43392);
		siButton.UseVisualStyleBackColor = true;
		siButton.Click += new EventHandler(siButton_Click);
		//
		// metricButton
		//
		metricButton.Location = new System.Drawing.Point(3, 4);
		metricButton.Name = StringTable.GetText2(43493);
		metricButton.Size = new System.Drawing.Size(45, 22);
		metricButton.TabIndex = 2;
		metricButton.Text = StringTable.GetText2(43444);
		metricButton.UseVisualStyleBackColor = true;
		metricButton.Click += new EventHandler(metricButton_Click);
		//
		// presetLabel
		//
		presetLabel.AutoSize = true;
		presetLabel.Location = new System.Drawing.Point(56, 11);
		presetLabel.Name = StringTable.GetText2(4778);
		presetLabel.Size = new System.Drawing.Size(143, 13);
		presetLabel.TabIndex = 1;
		presetLabel.Text = StringTable.GetText2(43516);
		//
		// usButton
		//
		usButton.Location = new System.Drawing.Point(205, 6);
		usButton.Name = StringTable.GetText2(43547);
		usButton.Size = new System.Drawing.Size(45, 22);
		usButton.TabIndex = 0;
		usButton.Text = StringTable.GetText2(938);
		usButton.UseVisualStyleBackColor = true;
		usButton.Click += new EventHandler(usButton_Click);
		//
		// systemPanel
		//
		systemPanel.Controls.Add(usRadioButton);
		systemPanel.Controls.Add(siRadioButton);
		systemPanel.Controls.Add(customRadioButton);
		systemPanel.Controls.Add(metricRadioButton);
		systemPanel.Dock = System.Windows.Forms.DockStyle.Top;
		systemPanel.Location = new System.Drawing.Point(0, 0);
		systemPanel.Name = StringTable.GetText2(43566);
		systemPanel.Size = new System.Drawing.Size(356, 30);
		systemPanel.TabIndex = 4;
		//
		// unitSystemControl
		//
		unitSystemControl.Dock = System.Windows.Forms.DockStyle.Fill;
		unitSystemControl.Enabled = false;
		unitSystemControl.Location = new System.Drawing.Point(0, 62);
		unitSystemControl.Name = StringTable.GetText2(43582);
		unitSystemControl.CurrentView = UnitSystemKind.CustomMenuOnly;
		unitSystemControl.Size = new System.Drawing.Size(356, 401);
		unitSystemControl.TabIndex = 73;
		//
		// filePanel
		//
		filePanel.BackColor = System.Drawing.Color.Transparent;
		filePanel.Controls.Add(saveButton);
		filePanel.Controls.Add(loadButton);
		filePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		filePanel.Enabled = false;
		filePanel.Location = new System.Drawing.Point(0, 463);
		filePanel.Name = StringTable.GetText2(43610);
		filePanel.Size = new System.Drawing.Size(356, 32);
		filePanel.TabIndex = 78;
		//
		// saveButton
		//
		saveButton.Location = new System.Drawing.Point(111, 5);
		saveButton.Name = StringTable.GetText2(21292);
		saveButton.Size = new System.Drawing.Size(96, 23);
		saveButton.TabIndex = 0;
		saveButton.Text = StringTable.GetText2(21309);
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += new EventHandler(saveButton_Click);
		//
		// loadButton
		//
		loadButton.Location = new System.Drawing.Point(12, 5);
		loadButton.Name = StringTable.GetText2(43627);
		loadButton.Size = new System.Drawing.Size(93, 23);
		loadButton.TabIndex = 0;
		loadButton.Text = StringTable.GetText2(21274);
		loadButton.UseVisualStyleBackColor = true;
		loadButton.Click += new EventHandler(loadButton_Click);
		//
		// this
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CategoryPath = StringTable.GetText2(43646);
		this.Controls.Add(unitSystemControl);
		this.Controls.Add(filePanel);
		this.Controls.Add(presetPanel);
		this.Controls.Add(systemPanel);
		DisplayName = StringTable.GetText2(43684);
		this.Location = new System.Drawing.Point(0, 0);
		this.Name = StringTable.GetText2(43702);
		this.Size = new System.Drawing.Size(356, 495);
		Load += new EventHandler(UnitSystemOptionsPanel_Load);
		presetPanel.ResumeLayout(false);
		presetPanel.PerformLayout();
		systemPanel.ResumeLayout(false);
		systemPanel.PerformLayout();
		filePanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
