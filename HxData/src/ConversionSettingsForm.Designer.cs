using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

public partial class ConversionSettingsForm : CustomForms.CustomInputForm
{
	/// <summary>
	/// mainPanel takes child index 0 last, so its Fill docks after buttonPanel.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionSettingsForm));
		this.fluidLabel = new System.Windows.Forms.Label();
		this.mainPanel = new System.Windows.Forms.Panel();
		this.optionsGroup = new System.Windows.Forms.GroupBox();
		this.mainTabControl = new System.Windows.Forms.TabControl();
		this.liquidTab = new System.Windows.Forms.TabPage();
		this.liquidGrid = new System.Windows.Forms.DataGridView();
		this.vaporTab = new System.Windows.Forms.TabPage();
		this.vaporGrid = new System.Windows.Forms.DataGridView();
		this.bulkTab = new System.Windows.Forms.TabPage();
		this.massFlowInput = new CustomCommon.Conversion.MassFlowUserControl();
		this.heatReleaseCombo = new System.Windows.Forms.ComboBox();
		this.temperatureInput = new CustomCommon.Conversion.TemperatureUserControl();
		this.heatReleaseLabel = new System.Windows.Forms.Label();
		this.massFlowLabel = new System.Windows.Forms.Label();
		this.temperatureLabel = new System.Windows.Forms.Label();
		this.specificHeatInput = new CustomCommon.Conversion.SpecificHeatUserControl();
		this.bulkGrid = new System.Windows.Forms.DataGridView();
		this.detailsPanel = new System.Windows.Forms.Panel();
		this.pressureModeCombo = new System.Windows.Forms.ComboBox();
		this.stateLabel = new System.Windows.Forms.Label();
		this.criticalPressureControl = new CustomCommon.Conversion.PressureUserControl();
		this.vaporPressureLabel = new System.Windows.Forms.Label();
		this.inletPressureInput = new CustomCommon.Conversion.PressureUserControl();
		this.pressureLabel = new System.Windows.Forms.Label();
		this.groupLabel = new System.Windows.Forms.Label();
		this.notesTextBox = new System.Windows.Forms.RichTextBox();
		this.unitSelectorBox = new ActionButton();
		this.fluidNameBox = new CustomTextBox();
		this.noteLabel = new System.Windows.Forms.Label();
		this.fluidGroupBox = new BindableComboBox();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.buttonPanel.SuspendLayout();
		this.mainPanel.SuspendLayout();
		this.optionsGroup.SuspendLayout();
		this.mainTabControl.SuspendLayout();
		this.liquidTab.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.liquidGrid)).BeginInit();
		this.vaporTab.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.vaporGrid)).BeginInit();
		this.bulkTab.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.bulkGrid)).BeginInit();
		this.detailsPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// cancelActiveButton
		// 
		this.cancelActiveButton.Location = new System.Drawing.Point(473, 3);
		this.cancelActiveButton.Click += new System.EventHandler(this.OnCancelClicked);
		// 
		// okActiveButton
		// 
		this.okActiveButton.Location = new System.Drawing.Point(395, 3);
		this.okActiveButton.Click += new System.EventHandler(this.ValidateAndAccept);
		// 
		// applyActiveButton
		// 
		this.applyActiveButton.Location = new System.Drawing.Point(5317, 3);
		// 
		// buttonPanel
		// 
		this.buttonPanel.Controls.Add(this.cancelButton);
		this.buttonPanel.Controls.Add(this.okButton);
		this.buttonPanel.Location = new System.Drawing.Point(0, 572);
		this.buttonPanel.Size = new System.Drawing.Size(551, 30);
		this.buttonPanel.Controls.SetChildIndex(this.okButton, 0);
		this.buttonPanel.Controls.SetChildIndex(this.cancelActiveButton, 0);
		this.buttonPanel.Controls.SetChildIndex(this.okActiveButton, 0);
		this.buttonPanel.Controls.SetChildIndex(this.applyActiveButton, 0);
		this.buttonPanel.Controls.SetChildIndex(this.cancelButton, 0);
		// 
		// fluidLabel
		// 
		this.fluidLabel.AutoSize = true;
		this.fluidLabel.Location = new System.Drawing.Point(53, 17);
		this.fluidLabel.Name = StringTable.tne(20733);
		this.fluidLabel.Size = new System.Drawing.Size(60, 13);
		this.fluidLabel.TabIndex = 0;
		this.fluidLabel.Text = StringTable.tne(20748);
		// 
		// mainPanel
		// 
		this.mainPanel.Controls.Add(this.optionsGroup);
		this.mainPanel.Controls.Add(this.detailsPanel);
		this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.mainPanel.Location = new System.Drawing.Point(0, 0);
		this.mainPanel.Name = StringTable.tne(20759);
		this.mainPanel.Size = new System.Drawing.Size(551, 572);
		this.mainPanel.TabIndex = 17;
		// 
		// optionsGroup
		// 
		this.optionsGroup.Controls.Add(this.mainTabControl);
		this.optionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
		this.optionsGroup.Location = new System.Drawing.Point(0, 166);
		this.optionsGroup.Name = StringTable.tne(20766);
		this.optionsGroup.Size = new System.Drawing.Size(551, 406);
		this.optionsGroup.TabIndex = 1;
		this.optionsGroup.TabStop = false;
		this.optionsGroup.Text = StringTable.tne(20792);
		// 
		// mainTabControl
		// 
		this.mainTabControl.Controls.Add(this.liquidTab);
		this.mainTabControl.Controls.Add(this.vaporTab);
		this.mainTabControl.Controls.Add(this.bulkTab);
		this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.mainTabControl.Location = new System.Drawing.Point(3, 16);
		this.mainTabControl.Name = StringTable.tne(20799);
		this.mainTabControl.SelectedIndex = 0;
		this.mainTabControl.Size = new System.Drawing.Size(545, 387);
		this.mainTabControl.TabIndex = 0;
		// 
		// liquidTab
		// 
		this.liquidTab.Controls.Add(this.liquidGrid);
		this.liquidTab.Location = new System.Drawing.Point(4, 22);
		this.liquidTab.Name = StringTable.tne(20825);
		this.liquidTab.Padding = new System.Windows.Forms.Padding(3);
		this.liquidTab.Size = new System.Drawing.Size(537, 361);
		this.liquidTab.TabIndex = 0;
		this.liquidTab.Text = StringTable.tne(20839);
		this.liquidTab.UseVisualStyleBackColor = true;
		// 
		// liquidGrid
		// 
		this.liquidGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.liquidGrid.Location = new System.Drawing.Point(3, 3);
		this.liquidGrid.Name = StringTable.tne(20857);
		this.liquidGrid.Size = new System.Drawing.Size(531, 355);
		this.liquidGrid.TabIndex = 0;
		// 
		// vaporTab
		// 
		this.vaporTab.Controls.Add(this.vaporGrid);
		this.vaporTab.Location = new System.Drawing.Point(4, 22);
		this.vaporTab.Name = StringTable.tne(20886);
		this.vaporTab.Padding = new System.Windows.Forms.Padding(3);
		this.vaporTab.Size = new System.Drawing.Size(537, 361);
		this.vaporTab.TabIndex = 1;
		this.vaporTab.Text = StringTable.tne(20899);
		this.vaporTab.UseVisualStyleBackColor = true;
		// 
		// vaporGrid
		// 
		this.vaporGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.vaporGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.vaporGrid.Location = new System.Drawing.Point(3, 3);
		this.vaporGrid.Name = StringTable.tne(20916);
		this.vaporGrid.Size = new System.Drawing.Size(531, 355);
		this.vaporGrid.TabIndex = 0;
		// 
		// bulkTab
		// 
		this.bulkTab.Controls.Add(this.massFlowInput);
		this.bulkTab.Controls.Add(this.heatReleaseCombo);
		this.bulkTab.Controls.Add(this.temperatureInput);
		this.bulkTab.Controls.Add(this.heatReleaseLabel);
		this.bulkTab.Controls.Add(this.massFlowLabel);
		this.bulkTab.Controls.Add(this.temperatureLabel);
		this.bulkTab.Controls.Add(this.specificHeatInput);
		this.bulkTab.Controls.Add(this.bulkGrid);
		this.bulkTab.Location = new System.Drawing.Point(4, 22);
		this.bulkTab.Name = StringTable.tne(20944);
		this.bulkTab.Padding = new System.Windows.Forms.Padding(3);
		this.bulkTab.Size = new System.Drawing.Size(537, 361);
		this.bulkTab.TabIndex = 2;
		this.bulkTab.Text = StringTable.tne(20956);
		this.bulkTab.UseVisualStyleBackColor = true;
		// 
		// massFlowInput
		// 
		this.massFlowInput.BackColor = System.Drawing.Color.Transparent;
		this.massFlowInput.Location = new System.Drawing.Point(116, 40);
		this.massFlowInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.massFlowInput.MinimumSize = new System.Drawing.Size(0, 25);
		this.massFlowInput.Name = StringTable.tne(20972);
		this.massFlowInput.Padding = new System.Windows.Forms.Padding(2);
		this.massFlowInput.Size = new System.Drawing.Size(144, 25);
		this.massFlowInput.TabIndex = 6;
		this.massFlowInput.TextBoxSize = new System.Drawing.Size(54, 21);
		// 
		// heatReleaseCombo
		// 
		this.heatReleaseCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.heatReleaseCombo.FormattingEnabled = true;
		this.heatReleaseCombo.Location = new System.Drawing.Point(143, 11);
		this.heatReleaseCombo.Name = StringTable.tne(21004);
		this.heatReleaseCombo.Size = new System.Drawing.Size(159, 21);
		this.heatReleaseCombo.TabIndex = 3;
		this.heatReleaseCombo.SelectedIndexChanged += new System.EventHandler(this.UpdateInputVisibility);
		// 
		// temperatureInput
		// 
		this.temperatureInput.BackColor = System.Drawing.Color.Transparent;
		this.temperatureInput.DecimalPlaces = 4;
		this.temperatureInput.Location = new System.Drawing.Point(339, 82);
		this.temperatureInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.temperatureInput.MinimumSize = new System.Drawing.Size(0, 25);
		this.temperatureInput.Name = StringTable.tne(21028);
		this.temperatureInput.Padding = new System.Windows.Forms.Padding(2);
		this.temperatureInput.Size = new System.Drawing.Size(144, 25);
		this.temperatureInput.TabIndex = 3;
		this.temperatureInput.TextBoxSize = new System.Drawing.Size(54, 21);
		this.temperatureInput.Tolerance = 0.005;
		// 
		// heatReleaseLabel
		// 
		this.heatReleaseLabel.AutoSize = true;
		this.heatReleaseLabel.Location = new System.Drawing.Point(9, 14);
		this.heatReleaseLabel.Name = StringTable.tne(4868);
		this.heatReleaseLabel.Size = new System.Drawing.Size(128, 13);
		this.heatReleaseLabel.TabIndex = 2;
		this.heatReleaseLabel.Text = StringTable.tne(21062);
		// 
		// massFlowLabel
		// 
		this.massFlowLabel.AutoSize = true;
		this.massFlowLabel.Location = new System.Drawing.Point(24, 47);
		this.massFlowLabel.Name = StringTable.tne(21087);
		this.massFlowLabel.Size = new System.Drawing.Size(86, 13);
		this.massFlowLabel.TabIndex = 2;
		this.massFlowLabel.Text = StringTable.tne(21105);
		// 
		// temperatureLabel
		// 
		this.temperatureLabel.AutoSize = true;
		this.temperatureLabel.Location = new System.Drawing.Point(181, 89);
		this.temperatureLabel.Name = StringTable.tne(21121);
		this.temperatureLabel.Size = new System.Drawing.Size(152, 13);
		this.temperatureLabel.TabIndex = 2;
		this.temperatureLabel.Text = StringTable.tne(21144);
		// 
		// specificHeatInput
		// 
		this.specificHeatInput.BackColor = System.Drawing.Color.Transparent;
		this.specificHeatInput.DecimalPlaces = 4;
		this.specificHeatInput.Location = new System.Drawing.Point(27, 82);
		this.specificHeatInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.specificHeatInput.MinimumSize = new System.Drawing.Size(0, 25);
		this.specificHeatInput.Name = StringTable.tne(21172);
		this.specificHeatInput.Padding = new System.Windows.Forms.Padding(2);
		this.specificHeatInput.Size = new System.Drawing.Size(144, 25);
		this.specificHeatInput.TabIndex = 1;
		this.specificHeatInput.Text = StringTable.tne(3587);
		this.specificHeatInput.TextBoxSize = new System.Drawing.Size(54, 21);
		this.specificHeatInput.UseLatentHeat = true;
		// 
		// bulkGrid
		// 
		this.bulkGrid.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.bulkGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.bulkGrid.Location = new System.Drawing.Point(6, 124);
		this.bulkGrid.Name = StringTable.tne(21220);
		this.bulkGrid.Size = new System.Drawing.Size(525, 231);
		this.bulkGrid.TabIndex = 5;
		// 
		// detailsPanel
		// 
		this.detailsPanel.Controls.Add(this.pressureModeCombo);
		this.detailsPanel.Controls.Add(this.stateLabel);
		this.detailsPanel.Controls.Add(this.criticalPressureControl);
		this.detailsPanel.Controls.Add(this.vaporPressureLabel);
		this.detailsPanel.Controls.Add(this.inletPressureInput);
		this.detailsPanel.Controls.Add(this.pressureLabel);
		this.detailsPanel.Controls.Add(this.groupLabel);
		this.detailsPanel.Controls.Add(this.notesTextBox);
		this.detailsPanel.Controls.Add(this.unitSelectorBox);
		this.detailsPanel.Controls.Add(this.fluidNameBox);
		this.detailsPanel.Controls.Add(this.noteLabel);
		this.detailsPanel.Controls.Add(this.fluidLabel);
		this.detailsPanel.Controls.Add(this.fluidGroupBox);
		this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.detailsPanel.Location = new System.Drawing.Point(0, 0);
		this.detailsPanel.Name = StringTable.tne(21247);
		this.detailsPanel.Size = new System.Drawing.Size(551, 166);
		this.detailsPanel.TabIndex = 0;
		// 
		// pressureModeCombo
		// 
		this.pressureModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.pressureModeCombo.FormattingEnabled = true;
		this.pressureModeCombo.Location = new System.Drawing.Point(121, 40);
		this.pressureModeCombo.Name = StringTable.tne(21254);
		this.pressureModeCombo.Size = new System.Drawing.Size(140, 21);
		this.pressureModeCombo.TabIndex = 3;
		this.pressureModeCombo.SelectedIndexChanged += new System.EventHandler(this.UpdateFormState);
		// 
		// stateLabel
		// 
		this.stateLabel.AutoSize = true;
		this.stateLabel.Location = new System.Drawing.Point(56, 43);
		this.stateLabel.Name = StringTable.tne(4994);
		this.stateLabel.Size = new System.Drawing.Size(57, 13);
		this.stateLabel.TabIndex = 2;
		this.stateLabel.Text = StringTable.tne(21273);
		// 
		// criticalPressureControl
		// 
		this.criticalPressureControl.BackColor = System.Drawing.Color.Transparent;
		this.criticalPressureControl.DecimalPlaces = 4;
		this.criticalPressureControl.Location = new System.Drawing.Point(119, 122);
		this.criticalPressureControl.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.criticalPressureControl.MeasurementType = Measurements.MeasurementType.Pressure;
		this.criticalPressureControl.MinimumSize = new System.Drawing.Size(0, 25);
		this.criticalPressureControl.Name = StringTable.tne(21285);
		this.criticalPressureControl.Padding = new System.Windows.Forms.Padding(2);
		this.criticalPressureControl.PressureType = CustomCommon.Conversion.PressureGroups.Both;
		this.criticalPressureControl.Size = new System.Drawing.Size(144, 25);
		this.criticalPressureControl.TabIndex = 9;
		this.criticalPressureControl.Text = StringTable.tne(3587);
		this.criticalPressureControl.TextBoxSize = new System.Drawing.Size(54, 21);
		this.criticalPressureControl.TextChanged += new System.EventHandler(this.RefreshPressureValues);
		// 
		// vaporPressureLabel
		// 
		this.vaporPressureLabel.AutoSize = true;
		this.vaporPressureLabel.Location = new System.Drawing.Point(31, 129);
		this.vaporPressureLabel.Name = StringTable.tne(4778);
		this.vaporPressureLabel.Size = new System.Drawing.Size(80, 13);
		this.vaporPressureLabel.TabIndex = 8;
		this.vaporPressureLabel.Text = StringTable.tne(21313);
		// 
		// inletPressureInput
		// 
		this.inletPressureInput.BackColor = System.Drawing.Color.Transparent;
		this.inletPressureInput.DecimalPlaces = 4;
		this.inletPressureInput.Location = new System.Drawing.Point(119, 95);
		this.inletPressureInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.inletPressureInput.MeasurementType = Measurements.MeasurementType.Pressure;
		this.inletPressureInput.MinimumSize = new System.Drawing.Size(0, 25);
		this.inletPressureInput.Name = StringTable.tne(21330);
		this.inletPressureInput.Padding = new System.Windows.Forms.Padding(2);
		this.inletPressureInput.PressureType = CustomCommon.Conversion.PressureGroups.Both;
		this.inletPressureInput.Size = new System.Drawing.Size(144, 25);
		this.inletPressureInput.TabIndex = 7;
		this.inletPressureInput.Text = StringTable.tne(3587);
		this.inletPressureInput.TextBoxSize = new System.Drawing.Size(54, 21);
		this.inletPressureInput.TextChanged += new System.EventHandler(this.RefreshPressureUnits);
		this.inletPressureInput.Load += new System.EventHandler(this.HandleNoOp);
		// 
		// pressureLabel
		// 
		this.pressureLabel.AutoSize = true;
		this.pressureLabel.Location = new System.Drawing.Point(16, 102);
		this.pressureLabel.Name = StringTable.tne(4942);
		this.pressureLabel.Size = new System.Drawing.Size(97, 13);
		this.pressureLabel.TabIndex = 6;
		this.pressureLabel.Text = StringTable.tne(21359);
		// 
		// groupLabel
		// 
		this.groupLabel.AutoSize = true;
		this.groupLabel.Location = new System.Drawing.Point(288, 11);
		this.groupLabel.Name = StringTable.tne(21378);
		this.groupLabel.Size = new System.Drawing.Size(51, 13);
		this.groupLabel.TabIndex = 10;
		this.groupLabel.Text = StringTable.tne(21391);
		// 
		// notesTextBox
		// 
		this.notesTextBox.Location = new System.Drawing.Point(345, 11);
		this.notesTextBox.Name = StringTable.tne(21399);
		this.notesTextBox.Size = new System.Drawing.Size(196, 104);
		this.notesTextBox.TabIndex = 11;
		this.notesTextBox.Text = "";
		// 
		// unitSelectorBox
		// 
		this.unitSelectorBox.Highlighted = true;
		this.unitSelectorBox.Location = new System.Drawing.Point(437, 124);
		this.unitSelectorBox.Name = StringTable.tne(21418);
		this.unitSelectorBox.Size = new System.Drawing.Size(104, 23);
		this.unitSelectorBox.TabIndex = 12;
		this.unitSelectorBox.Text = StringTable.tne(21441);
		this.unitSelectorBox.UseVisualStyleBackColor = true;
		this.unitSelectorBox.Click += new System.EventHandler(this.PickFluid);
		// 
		// fluidNameBox
		// 
		this.fluidNameBox.BackColor = System.Drawing.Color.Transparent;
		this.fluidNameBox.Location = new System.Drawing.Point(119, 11);
		this.fluidNameBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.fluidNameBox.MaximumSize = new System.Drawing.Size(500, 24);
		this.fluidNameBox.MaxCharacters = 32767;
		this.fluidNameBox.MinimumSize = new System.Drawing.Size(0, 24);
		this.fluidNameBox.Name = StringTable.tne(21462);
		this.fluidNameBox.Padding = new System.Windows.Forms.Padding(2);
		this.fluidNameBox.ScrollDirection = System.Windows.Forms.ScrollBars.None;
		this.fluidNameBox.SelectedCharCount = 0;
		this.fluidNameBox.SelectedCharStart = 0;
		this.fluidNameBox.Size = new System.Drawing.Size(144, 24);
		this.fluidNameBox.TabIndex = 1;
		this.fluidNameBox.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// noteLabel
		// 
		this.noteLabel.AutoSize = true;
		this.noteLabel.Location = new System.Drawing.Point(35, 73);
		this.noteLabel.Name = StringTable.tne(4811);
		this.noteLabel.Size = new System.Drawing.Size(78, 13);
		this.noteLabel.TabIndex = 4;
		this.noteLabel.Text = StringTable.tne(21485);
		// 
		// fluidGroupBox
		// 
		this.fluidGroupBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
		this.fluidGroupBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
		this.fluidGroupBox.BackColor = System.Drawing.Color.Transparent;
		this.fluidGroupBox.DataSource = (object)null;
		this.fluidGroupBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.fluidGroupBox.DropDownWidth = 140;
		this.fluidGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		this.fluidGroupBox.FormatProvider = (System.IFormatProvider)null;
		this.fluidGroupBox.FormattingEnabled = true;
		this.fluidGroupBox.ItemHeight = 13;
		this.fluidGroupBox.Location = new System.Drawing.Point(119, 66);
		this.fluidGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.fluidGroupBox.MaxLength = 64;
		this.fluidGroupBox.Name = StringTable.tne(21500);
		this.fluidGroupBox.Padding = new System.Windows.Forms.Padding(2);
		this.fluidGroupBox.Size = new System.Drawing.Size(144, 25);
		this.fluidGroupBox.TabIndex = 5;
		// 
		// okButton
		// 
		this.okButton.Location = new System.Drawing.Point(3, 3);
		this.okButton.Name = StringTable.tne(21527);
		this.okButton.Size = new System.Drawing.Size(110, 23);
		this.okButton.TabIndex = 1;
		this.okButton.Text = StringTable.tne(21538);
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.OpenFluidFile);
		// 
		// cancelButton
		// 
		this.cancelButton.Location = new System.Drawing.Point(119, 3);
		this.cancelButton.Name = StringTable.tne(21556);
		this.cancelButton.Size = new System.Drawing.Size(110, 23);
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Text = StringTable.tne(21573);
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new System.EventHandler(this.SaveFluidFile);
		// 
		// ConversionSettingsForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(551, 602);
		this.Controls.Add(this.mainPanel);
		this.Icon = (System.Drawing.Icon)resources.GetObject(StringTable.tne(8944));
		this.Name = StringTable.tne(21589);
		this.ShowApply = false;
		this.Text = StringTable.tne(21611);
		this.Controls.SetChildIndex(this.buttonPanel, 0);
		this.Controls.SetChildIndex(this.mainPanel, 0);
		this.buttonPanel.ResumeLayout(false);
		this.mainPanel.ResumeLayout(false);
		this.optionsGroup.ResumeLayout(false);
		this.mainTabControl.ResumeLayout(false);
		this.liquidTab.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.liquidGrid)).EndInit();
		this.vaporTab.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.vaporGrid)).EndInit();
		this.bulkTab.ResumeLayout(false);
		this.bulkTab.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.bulkGrid)).EndInit();
		this.detailsPanel.ResumeLayout(false);
		this.detailsPanel.PerformLayout();
		this.ResumeLayout(false);
	}
}
