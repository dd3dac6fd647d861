/*
 * Lets the user choose, for each physical quantity, which unit the shared custom output unit
 * system uses by default. InitializeComponent builds two columns of drop-down lists with labels,
 * and wires up Load, OK and Cancel. The Load handler fills each list with measurement objects from
 * one unit family. It then selects the entry whose text matches the current default read from
 * CustomOutputUnitSystem.Instance. OK copies the unit enum of each selected entry back into that
 * same singleton and closes, so every reader of Instance sees the change at once; Cancel closes
 * without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Measurements;
using Measurements.UnitSystems;

namespace CustomForms
{
    /// <summary>
    /// The form keeps no copy of the settings. The combo boxes are the only state between Load and
    /// OK: the singleton is read on load and written on OK.
    /// </summary>
    public class EditCustomUnitSystemForm : CustomInputForm
    {
        public EditCustomUnitSystemForm()
        {
            // This must run before Load fires, because it creates the boxes that the Load handler
            // fills and attaches that handler.
            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Only the managed path (disposing true) releases the designer container. When
            // disposing is false, only the base class cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: the following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
			this.Load += new EventHandler(this.EditCustomUnitSystemForm_Load);
            this._pressureAbsoluteUOM = new BindableComboBox();
            this._lengthUOM = new BindableComboBox();
            this._velocityUOM = new BindableComboBox();
            this._massFlowUOM = new BindableComboBox();
            this._foulingUOM = new BindableComboBox();
            this._heatUnitUOM = new BindableComboBox();
            this._volumeFlowUOM = new BindableComboBox();
            this._flowUOM = new BindableComboBox();
            this._volumeUOM = new BindableComboBox();
            this._temperatureUOM = new BindableComboBox();
            this._pressureGaugeUOM = new BindableComboBox();
            this._pressureAbsoluteLabel = new Label();
            this._pressureGaugeLabel = new Label();
            this._temperatureLabel = new Label();
            this._flowLabel = new Label();
            this._foulingLabel = new Label();
            this._velocityLabel = new Label();
            this._heatUnitLabel = new Label();
            this._volumeFlowLabel = new Label();
            this._massFlowLabel = new Label();
            this._volumeLabel = new Label();
            this._lengthLabel = new Label();
            this._areaUOM = new BindableComboBox();
            this._areaLabel = new Label();
            this._heatCoefLabel = new Label();
            this._heatCoefUOM = new BindableComboBox();
            this._thermalConductivityLabel = new Label();
            this._thermConductUOM = new BindableComboBox();
            this._viscosityLabel = new Label();
            this._viscosityUOM = new BindableComboBox();
            this._densityLabel = new Label();
            this._densityUOM = new BindableComboBox();
            this._specificHeatLabel = new Label();
            this._specificHeatUOM = new BindableComboBox();
            this.SuspendLayout();
            // 
            // okActiveButton
            // 
            this.okActiveButton.Location = new Point(489, 3);
            this.okActiveButton.Click += new EventHandler(this.okActiveButton_Click);
            // 
            // cancelActiveButton
            // 
            this.cancelActiveButton.Location = new Point(567, 3);
            this.cancelActiveButton.Click += new EventHandler(this.cancelActiveButton_Click);
            // 
            // applyActiveButton
            // 
            this.applyActiveButton.Location = new Point(1711, 3);
            // 
            // _pressureAbsoluteUOM
            // 
            this._pressureAbsoluteUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._pressureAbsoluteUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._pressureAbsoluteUOM.BackColor = SystemColors.Control;
            this._pressureAbsoluteUOM.DataSource = null;
            this._pressureAbsoluteUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._pressureAbsoluteUOM.DropDownWidth = 146;
            this._pressureAbsoluteUOM.FlatStyle = FlatStyle.Standard;
            this._pressureAbsoluteUOM.FormatProvider = null;
            this._pressureAbsoluteUOM.FormattingEnabled = true;
            this._pressureAbsoluteUOM.ItemHeight = 13;
            this._pressureAbsoluteUOM.Location = new Point(460, 11);
            this._pressureAbsoluteUOM.Margin = new Padding(3, 2, 20, 2);
            this._pressureAbsoluteUOM.Padding = new Padding(2);
            this._pressureAbsoluteUOM.Size = new Size(150, 25);
            this._pressureAbsoluteUOM.TabIndex = 0;
            // 
            // _lengthUOM
            // 
            this._lengthUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._lengthUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._lengthUOM.BackColor = SystemColors.Control;
            this._lengthUOM.DataSource = null;
            this._lengthUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._lengthUOM.DropDownWidth = 146;
            this._lengthUOM.FlatStyle = FlatStyle.Standard;
            this._lengthUOM.FormatProvider = null;
            this._lengthUOM.FormattingEnabled = true;
            this._lengthUOM.ItemHeight = 13;
            this._lengthUOM.Location = new Point(138, 185);
            this._lengthUOM.Margin = new Padding(3, 2, 20, 2);
            this._lengthUOM.Padding = new Padding(2);
            this._lengthUOM.Size = new Size(150, 25);
            this._lengthUOM.TabIndex = 1;
            // 
            // _velocityUOM
            // 
            this._velocityUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._velocityUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._velocityUOM.BackColor = SystemColors.Control;
            this._velocityUOM.DataSource = null;
            this._velocityUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._velocityUOM.DropDownWidth = 146;
            this._velocityUOM.FlatStyle = FlatStyle.Standard;
            this._velocityUOM.FormatProvider = null;
            this._velocityUOM.FormattingEnabled = true;
            this._velocityUOM.ItemHeight = 13;
            this._velocityUOM.Location = new Point(460, 156);
            this._velocityUOM.Margin = new Padding(3, 2, 20, 2);
            this._velocityUOM.Padding = new Padding(2);
            this._velocityUOM.Size = new Size(150, 25);
            this._velocityUOM.TabIndex = 2;
            // 
            // _massFlowUOM
            // 
            this._massFlowUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._massFlowUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._massFlowUOM.BackColor = SystemColors.Control;
            this._massFlowUOM.DataSource = null;
            this._massFlowUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._massFlowUOM.DropDownWidth = 146;
            this._massFlowUOM.FlatStyle = FlatStyle.Standard;
            this._massFlowUOM.FormatProvider = null;
            this._massFlowUOM.FormattingEnabled = true;
            this._massFlowUOM.ItemHeight = 13;
            this._massFlowUOM.Location = new Point(138, 214);
            this._massFlowUOM.Margin = new Padding(3, 2, 20, 2);
            this._massFlowUOM.Padding = new Padding(2);
            this._massFlowUOM.Size = new Size(150, 25);
            this._massFlowUOM.TabIndex = 3;
            // 
            // _foulingUOM
            // 
            this._foulingUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._foulingUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._foulingUOM.BackColor = SystemColors.Control;
            this._foulingUOM.DataSource = null;
            this._foulingUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._foulingUOM.DropDownWidth = 146;
            this._foulingUOM.FlatStyle = FlatStyle.Standard;
            this._foulingUOM.FormatProvider = null;
            this._foulingUOM.FormattingEnabled = true;
            this._foulingUOM.ItemHeight = 13;
            this._foulingUOM.Location = new Point(138, 98);
            this._foulingUOM.Margin = new Padding(3, 2, 20, 2);
            this._foulingUOM.Padding = new Padding(2);
            this._foulingUOM.Size = new Size(150, 25);
            this._foulingUOM.TabIndex = 4;
            // 
            // _heatUnitUOM
            // 
            this._heatUnitUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._heatUnitUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._heatUnitUOM.BackColor = SystemColors.Control;
            this._heatUnitUOM.DataSource = null;
            this._heatUnitUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._heatUnitUOM.DropDownWidth = 146;
            this._heatUnitUOM.FlatStyle = FlatStyle.Standard;
            this._heatUnitUOM.FormatProvider = null;
            this._heatUnitUOM.FormattingEnabled = true;
            this._heatUnitUOM.ItemHeight = 13;
            this._heatUnitUOM.Location = new Point(138, 156);
            this._heatUnitUOM.Margin = new Padding(3, 2, 20, 2);
            this._heatUnitUOM.Padding = new Padding(2);
            this._heatUnitUOM.Size = new Size(150, 25);
            this._heatUnitUOM.TabIndex = 5;
            // 
            // _volumeFlowUOM
            // 
            this._volumeFlowUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._volumeFlowUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._volumeFlowUOM.BackColor = SystemColors.Control;
            this._volumeFlowUOM.DataSource = null;
            this._volumeFlowUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._volumeFlowUOM.DropDownWidth = 146;
            this._volumeFlowUOM.FlatStyle = FlatStyle.Standard;
            this._volumeFlowUOM.FormatProvider = null;
            this._volumeFlowUOM.FormattingEnabled = true;
            this._volumeFlowUOM.ItemHeight = 13;
            this._volumeFlowUOM.Location = new Point(460, 243);
            this._volumeFlowUOM.Margin = new Padding(3, 2, 20, 2);
            this._volumeFlowUOM.Padding = new Padding(2);
            this._volumeFlowUOM.Size = new Size(150, 25);
            this._volumeFlowUOM.TabIndex = 6;
            // 
            // _flowUOM
            // 
            this._flowUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._flowUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._flowUOM.BackColor = SystemColors.Control;
            this._flowUOM.DataSource = null;
            this._flowUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._flowUOM.DropDownWidth = 146;
            this._flowUOM.FlatStyle = FlatStyle.Standard;
            this._flowUOM.FormatProvider = null;
            this._flowUOM.FormattingEnabled = true;
            this._flowUOM.ItemHeight = 13;
            this._flowUOM.Location = new Point(138, 69);
            this._flowUOM.Margin = new Padding(3, 2, 20, 2);
            this._flowUOM.Padding = new Padding(2);
            this._flowUOM.Size = new Size(150, 25);
            this._flowUOM.TabIndex = 7;
            // 
            // _volumeUOM
            // 
            this._volumeUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._volumeUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._volumeUOM.BackColor = SystemColors.Control;
            this._volumeUOM.DataSource = null;
            this._volumeUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._volumeUOM.DropDownWidth = 146;
            this._volumeUOM.FlatStyle = FlatStyle.Standard;
            this._volumeUOM.FormatProvider = null;
            this._volumeUOM.FormattingEnabled = true;
            this._volumeUOM.ItemHeight = 13;
            this._volumeUOM.Location = new Point(460, 214);
            this._volumeUOM.Margin = new Padding(3, 2, 20, 2);
            this._volumeUOM.Padding = new Padding(2);
            this._volumeUOM.Size = new Size(150, 25);
            this._volumeUOM.TabIndex = 8;
            // 
            // _temperatureUOM
            // 
            this._temperatureUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._temperatureUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._temperatureUOM.BackColor = SystemColors.Control;
            this._temperatureUOM.DataSource = null;
            this._temperatureUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._temperatureUOM.DropDownWidth = 146;
            this._temperatureUOM.FlatStyle = FlatStyle.Standard;
            this._temperatureUOM.FormatProvider = null;
            this._temperatureUOM.FormattingEnabled = true;
            this._temperatureUOM.ItemHeight = 13;
            this._temperatureUOM.Location = new Point(460, 98);
            this._temperatureUOM.Margin = new Padding(3, 2, 20, 2);
            this._temperatureUOM.Padding = new Padding(2);
            this._temperatureUOM.Size = new Size(150, 25);
            this._temperatureUOM.TabIndex = 9;
            // 
            // _pressureGaugeUOM
            // 
            this._pressureGaugeUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._pressureGaugeUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._pressureGaugeUOM.BackColor = SystemColors.Control;
            this._pressureGaugeUOM.DataSource = null;
            this._pressureGaugeUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._pressureGaugeUOM.DropDownWidth = 146;
            this._pressureGaugeUOM.FlatStyle = FlatStyle.Standard;
            this._pressureGaugeUOM.FormatProvider = null;
            this._pressureGaugeUOM.FormattingEnabled = true;
            this._pressureGaugeUOM.ItemHeight = 13;
            this._pressureGaugeUOM.Location = new Point(460, 40);
            this._pressureGaugeUOM.Margin = new Padding(3, 2, 20, 2);
            this._pressureGaugeUOM.Padding = new Padding(2);
            this._pressureGaugeUOM.Size = new Size(150, 25);
            this._pressureGaugeUOM.TabIndex = 10;
            // 
            // _pressureAbsoluteLabel
            // 
            this._pressureAbsoluteLabel.AutoSize = true;
            this._pressureAbsoluteLabel.Location = new Point(325, 17);
            this._pressureAbsoluteLabel.Size = new Size(129, 13);
            this._pressureAbsoluteLabel.TabIndex = 11;
            // 
            // _pressureGaugeLabel
            // 
            this._pressureGaugeLabel.AutoSize = true;
            this._pressureGaugeLabel.Location = new Point(334, 46);
            this._pressureGaugeLabel.Size = new Size(120, 13);
            this._pressureGaugeLabel.TabIndex = 12;
            // 
            // _temperatureLabel
            // 
            this._temperatureLabel.AutoSize = true;
            this._temperatureLabel.Location = new Point(350, 104);
            this._temperatureLabel.Size = new Size(104, 13);
            this._temperatureLabel.TabIndex = 13;
            // 
            // _flowLabel
            // 
            this._flowLabel.AutoSize = true;
            this._flowLabel.Location = new Point(66, 75);
            this._flowLabel.Size = new Size(66, 13);
            this._flowLabel.TabIndex = 14;
            // 
            // _foulingLabel
            // 
            this._foulingLabel.AutoSize = true;
            this._foulingLabel.Location = new Point(21, 104);
            this._foulingLabel.Size = new Size(111, 13);
            this._foulingLabel.TabIndex = 15;
            // 
            // _velocityLabel
            // 
            this._velocityLabel.AutoSize = true;
            this._velocityLabel.Location = new Point(373, 162);
            this._velocityLabel.Size = new Size(81, 13);
            this._velocityLabel.TabIndex = 16;
            // 
            // _heatUnitLabel
            // 
            this._heatUnitLabel.AutoSize = true;
            this._heatUnitLabel.Location = new Point(38, 162);
            this._heatUnitLabel.Size = new Size(94, 13);
            this._heatUnitLabel.TabIndex = 17;
            // 
            // _volumeFlowLabel
            // 
            this._volumeFlowLabel.AutoSize = true;
            this._volumeFlowLabel.Location = new Point(350, 249);
            this._volumeFlowLabel.Size = new Size(104, 13);
            this._volumeFlowLabel.TabIndex = 18;
            // 
            // _massFlowLabel
            // 
            this._massFlowLabel.AutoSize = true;
            this._massFlowLabel.Location = new Point(38, 220);
            this._massFlowLabel.Size = new Size(94, 13);
            this._massFlowLabel.TabIndex = 19;
            // 
            // _volumeLabel
            // 
            this._volumeLabel.AutoSize = true;
            this._volumeLabel.Location = new Point(375, 220);
            this._volumeLabel.Size = new Size(79, 13);
            this._volumeLabel.TabIndex = 20;
            // 
            // _lengthLabel
            // 
            this._lengthLabel.AutoSize = true;
            this._lengthLabel.Location = new Point(55, 191);
            this._lengthLabel.Size = new Size(77, 13);
            this._lengthLabel.TabIndex = 21;
            // 
            // _areaUOM
            // 
            this._areaUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._areaUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._areaUOM.BackColor = SystemColors.Control;
            this._areaUOM.DataSource = null;
            this._areaUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._areaUOM.DropDownWidth = 146;
            this._areaUOM.FlatStyle = FlatStyle.Standard;
            this._areaUOM.FormatProvider = null;
            this._areaUOM.FormattingEnabled = true;
            this._areaUOM.ItemHeight = 13;
            this._areaUOM.Location = new Point(138, 11);
            this._areaUOM.Margin = new Padding(3, 2, 20, 2);
            this._areaUOM.Padding = new Padding(2);
            this._areaUOM.Size = new Size(150, 25);
            this._areaUOM.TabIndex = 22;
            // 
            // _areaLabel
            // 
            this._areaLabel.AutoSize = true;
            this._areaLabel.Location = new Point(66, 17);
            this._areaLabel.Size = new Size(66, 13);
            this._areaLabel.TabIndex = 23;
            // 
            // _heatCoefUOM
            // 
            this._heatCoefUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._heatCoefUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._heatCoefUOM.BackColor = SystemColors.Control;
            this._heatCoefUOM.DataSource = null;
            this._heatCoefUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._heatCoefUOM.DropDownWidth = 146;
            this._heatCoefUOM.FlatStyle = FlatStyle.Standard;
            this._heatCoefUOM.FormatProvider = null;
            this._heatCoefUOM.FormattingEnabled = true;
            this._heatCoefUOM.ItemHeight = 13;
            this._heatCoefUOM.Location = new Point(138, 127);
            this._heatCoefUOM.Margin = new Padding(3, 2, 20, 2);
            this._heatCoefUOM.Padding = new Padding(2);
            this._heatCoefUOM.Size = new Size(150, 25);
            this._heatCoefUOM.TabIndex = 24;
            // 
            // _heatCoefLabel
            // 
            this._heatCoefLabel.AutoSize = true;
            this._heatCoefLabel.Location = new Point(12, 133);
            this._heatCoefLabel.Size = new Size(120, 13);
            this._heatCoefLabel.TabIndex = 25;
            // 
            // _thermConductUOM
            // 
            this._thermConductUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._thermConductUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._thermConductUOM.BackColor = SystemColors.Control;
            this._thermConductUOM.DataSource = null;
            this._thermConductUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._thermConductUOM.DropDownWidth = 146;
            this._thermConductUOM.FlatStyle = FlatStyle.Standard;
            this._thermConductUOM.FormatProvider = null;
            this._thermConductUOM.FormattingEnabled = true;
            this._thermConductUOM.ItemHeight = 13;
            this._thermConductUOM.Location = new Point(460, 127);
            this._thermConductUOM.Margin = new Padding(3, 2, 20, 2);
            this._thermConductUOM.Padding = new Padding(2);
            this._thermConductUOM.Size = new Size(150, 25);
            this._thermConductUOM.TabIndex = 26;
            // 
            // _thermalConductivityLabel
            // 
            this._thermalConductivityLabel.AutoSize = true;
            this._thermalConductivityLabel.Location = new Point(311, 133);
            this._thermalConductivityLabel.Size = new Size(143, 13);
            this._thermalConductivityLabel.TabIndex = 27;
            // 
            // _viscosityUOM
            // 
            this._viscosityUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._viscosityUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._viscosityUOM.BackColor = SystemColors.Control;
            this._viscosityUOM.DataSource = null;
            this._viscosityUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._viscosityUOM.DropDownWidth = 146;
            this._viscosityUOM.FlatStyle = FlatStyle.Standard;
            this._viscosityUOM.FormatProvider = null;
            this._viscosityUOM.FormattingEnabled = true;
            this._viscosityUOM.ItemHeight = 13;
            this._viscosityUOM.Location = new Point(460, 185);
            this._viscosityUOM.Margin = new Padding(3, 2, 20, 2);
            this._viscosityUOM.Padding = new Padding(2);
            this._viscosityUOM.Size = new Size(150, 25);
            this._viscosityUOM.TabIndex = 28;
            // 
            // _viscosityLabel
            // 
            this._viscosityLabel.AutoSize = true;
            this._viscosityLabel.Location = new Point(369, 191);
            this._viscosityLabel.Size = new Size(85, 13);
            this._viscosityLabel.TabIndex = 29;
            // 
            // _densityUOM
            // 
            this._densityUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._densityUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._densityUOM.BackColor = SystemColors.Control;
            this._densityUOM.DataSource = null;
            this._densityUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._densityUOM.DropDownWidth = 146;
            this._densityUOM.FlatStyle = FlatStyle.Standard;
            this._densityUOM.FormatProvider = null;
            this._densityUOM.FormattingEnabled = true;
            this._densityUOM.ItemHeight = 13;
            this._densityUOM.Location = new Point(138, 40);
            this._densityUOM.Margin = new Padding(3, 2, 20, 2);
            this._densityUOM.Padding = new Padding(2);
            this._densityUOM.Size = new Size(150, 25);
            this._densityUOM.TabIndex = 30;
            // 
            // _densityLabel
            // 
            this._densityLabel.AutoSize = true;
            this._densityLabel.Location = new Point(53, 46);
            this._densityLabel.Size = new Size(79, 13);
            this._densityLabel.TabIndex = 31;
            // 
            // _specificHeatUOM
            // 
            this._specificHeatUOM.AutoCompleteMode = AutoCompleteMode.None;
            this._specificHeatUOM.AutoCompleteSource = AutoCompleteSource.None;
            this._specificHeatUOM.BackColor = SystemColors.Control;
            this._specificHeatUOM.DataSource = null;
            this._specificHeatUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            this._specificHeatUOM.DropDownWidth = 146;
            this._specificHeatUOM.FlatStyle = FlatStyle.Standard;
            this._specificHeatUOM.FormatProvider = null;
            this._specificHeatUOM.FormattingEnabled = true;
            this._specificHeatUOM.ItemHeight = 13;
            this._specificHeatUOM.Location = new Point(460, 69);
            this._specificHeatUOM.Margin = new Padding(3, 2, 20, 2);
            this._specificHeatUOM.Padding = new Padding(2);
            this._specificHeatUOM.Size = new Size(150, 25);
            this._specificHeatUOM.TabIndex = 32;
            // 
            // _specificHeatLabel
            // 
            this._specificHeatLabel.AutoSize = true;
            this._specificHeatLabel.Location = new Point(346, 75);
            this._specificHeatLabel.Size = new Size(108, 13);
            this._specificHeatLabel.TabIndex = 33;
            // 
            // EditCustomUnitSystemForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(645, 321);
            this.Controls.Add(this._pressureGaugeLabel);
            this.Controls.Add(this._temperatureLabel);
            this.Controls.Add(this._volumeFlowLabel);
            this.Controls.Add(this._heatUnitLabel);
            this.Controls.Add(this._pressureGaugeUOM);
            this.Controls.Add(this._heatCoefUOM);
            this.Controls.Add(this._velocityLabel);
            this.Controls.Add(this._massFlowUOM);
            this.Controls.Add(this._velocityUOM);
            this.Controls.Add(this._viscosityLabel);
            this.Controls.Add(this._lengthUOM);
            this.Controls.Add(this._flowUOM);
            this.Controls.Add(this._densityUOM);
            this.Controls.Add(this._pressureAbsoluteLabel);
            this.Controls.Add(this._heatCoefLabel);
            this.Controls.Add(this._specificHeatUOM);
            this.Controls.Add(this._thermalConductivityLabel);
            this.Controls.Add(this._areaUOM);
            this.Controls.Add(this._temperatureUOM);
            this.Controls.Add(this._thermConductUOM);
            this.Controls.Add(this._foulingLabel);
            this.Controls.Add(this._massFlowLabel);
            this.Controls.Add(this._volumeLabel);
            this.Controls.Add(this._lengthLabel);
            this.Controls.Add(this._specificHeatLabel);
            this.Controls.Add(this._densityLabel);
            this.Controls.Add(this._pressureAbsoluteUOM);
            this.Controls.Add(this._foulingUOM);
            this.Controls.Add(this._volumeUOM);
            this.Controls.Add(this._heatUnitUOM);
            this.Controls.Add(this._flowLabel);
            this.Controls.Add(this._areaLabel);
            this.Controls.Add(this._viscosityUOM);
            this.Controls.Add(this._volumeFlowUOM);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowApply = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this._volumeFlowUOM, 0);
            this.Controls.SetChildIndex(this._viscosityUOM, 0);
            this.Controls.SetChildIndex(this._areaLabel, 0);
            this.Controls.SetChildIndex(this._flowLabel, 0);
            this.Controls.SetChildIndex(this._heatUnitUOM, 0);
            this.Controls.SetChildIndex(this._volumeUOM, 0);
            this.Controls.SetChildIndex(this._foulingUOM, 0);
            this.Controls.SetChildIndex(this._pressureAbsoluteUOM, 0);
            this.Controls.SetChildIndex(this._densityLabel, 0);
            this.Controls.SetChildIndex(this._specificHeatLabel, 0);
            this.Controls.SetChildIndex(this._lengthLabel, 0);
            this.Controls.SetChildIndex(this._volumeLabel, 0);
            this.Controls.SetChildIndex(this._massFlowLabel, 0);
            this.Controls.SetChildIndex(this._foulingLabel, 0);
            this.Controls.SetChildIndex(this._thermConductUOM, 0);
            this.Controls.SetChildIndex(this._temperatureUOM, 0);
            this.Controls.SetChildIndex(this._areaUOM, 0);
            this.Controls.SetChildIndex(this._thermalConductivityLabel, 0);
            this.Controls.SetChildIndex(this._specificHeatUOM, 0);
            this.Controls.SetChildIndex(this._heatCoefLabel, 0);
            this.Controls.SetChildIndex(this._pressureAbsoluteLabel, 0);
            this.Controls.SetChildIndex(this._densityUOM, 0);
            this.Controls.SetChildIndex(this._flowUOM, 0);
            this.Controls.SetChildIndex(this._lengthUOM, 0);
            this.Controls.SetChildIndex(this._viscosityLabel, 0);
            this.Controls.SetChildIndex(this._velocityUOM, 0);
            this.Controls.SetChildIndex(this._massFlowUOM, 0);
            this.Controls.SetChildIndex(this._velocityLabel, 0);
            this.Controls.SetChildIndex(this._heatCoefUOM, 0);
            this.Controls.SetChildIndex(this._pressureGaugeUOM, 0);
            this.Controls.SetChildIndex(this._heatUnitLabel, 0);
            this.Controls.SetChildIndex(this._volumeFlowLabel, 0);
            this.Controls.SetChildIndex(this._temperatureLabel, 0);
            this.Controls.SetChildIndex(this._pressureGaugeLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		/// <summary>
		/// Order matters here: every list is filled before any selection is made, because
		/// SelectItem searches items that are already present. Selecting before AddRange would find
		/// nothing to match. Each entry is a fresh measurement object built from one enum value.
		/// The box shows that object, while OK later reads back only its MeasurementUOM.
		/// </summary>
		private void EditCustomUnitSystemForm_Load(object sender, EventArgs e)
		{
            this._areaUOM.Items.AddRange(new object[] { new Area(AreaType.FootSqrd), new Area(AreaType.MeterSqrd) });
            this._densityUOM.Items.AddRange(new object[] { new Density(DensityType.GR_CM3), new Density(DensityType.KG_MT3), new Density(DensityType.LB_FT3), new Density(DensityType.LB_GAL) });
            this._flowUOM.Items.AddRange(new object[] { new VolumeFlow(VolumeFlowType.GallonsPerMin), new VolumeFlow(VolumeFlowType.GallonsPerHour), new VolumeFlow(VolumeFlowType.GallonsPerSec), new VolumeFlow(VolumeFlowType.LitersPerSec), new VolumeFlow(VolumeFlowType.LitersPerHour), new VolumeFlow(VolumeFlowType.LitersPerMin), new VolumeFlow(VolumeFlowType.CubicMetersPerMin), new VolumeFlow(VolumeFlowType.CubicMetersPerSec), new VolumeFlow(VolumeFlowType.CubicMetersPerHour), new MassFlow(MassFlowType.PoundsPerHour), new MassFlow(MassFlowType.PoundsPerMin), new MassFlow(MassFlowType.PoundsPerSec), new MassFlow(MassFlowType.KiloGramsPerHour), new MassFlow(MassFlowType.KiloGramsPerMin), new MassFlow(MassFlowType.KiloGramsPerSec), new MassFlow(MassFlowType.GramsPerHour), new MassFlow(MassFlowType.GramsPerMin), new MassFlow(MassFlowType.GramsPerSec), new MassFlow(MassFlowType.OuncesPerHour), new MassFlow(MassFlowType.OuncesPerMin), new MassFlow(MassFlowType.OuncesPerSec) });
            this._foulingUOM.Items.AddRange(new object[] { new HxResistance(HxResistanceType.H_FTF_BTU), new HxResistance(HxResistanceType.M2C_KWTTS), new HxResistance(HxResistanceType.M2C_WATTS), new HxResistance(HxResistanceType.M2K_WATTS), new HxResistance(HxResistanceType.H_M2C_KCAL) });
            this._heatCoefUOM.Items.AddRange(new object[] { new HeatCoefficient(HeatCoefficientType.BTU_H_FTF), new HeatCoefficient(HeatCoefficientType.KCAL_H_M2C), new HeatCoefficient(HeatCoefficientType.WATTS_M2C), new HeatCoefficient(HeatCoefficientType.WATTS_M2K) });
            this._heatUnitUOM.Items.AddRange(new object[] { new HeatUnit(HeatUnitType.BTU), new HeatUnit(HeatUnitType.KiloWatts), new HeatUnit(HeatUnitType.Watts), new HeatUnit(HeatUnitType.TonsR), new HeatUnit(HeatUnitType.KilocaloriesPerHour) });
            this._lengthUOM.Items.AddRange(new object[] { new Length(LengthType.MilliMeter), new Length(LengthType.Inch), new Length(LengthType.Foot), new Length(LengthType.Meter) });
            this._massFlowUOM.Items.AddRange(new object[] { new MassFlow(MassFlowType.PoundsPerHour), new MassFlow(MassFlowType.PoundsPerMin), new MassFlow(MassFlowType.PoundsPerSec), new MassFlow(MassFlowType.KiloGramsPerHour), new MassFlow(MassFlowType.KiloGramsPerMin), new MassFlow(MassFlowType.KiloGramsPerSec), new MassFlow(MassFlowType.GramsPerHour), new MassFlow(MassFlowType.GramsPerMin), new MassFlow(MassFlowType.GramsPerSec), new MassFlow(MassFlowType.OuncesPerHour), new MassFlow(MassFlowType.OuncesPerMin), new MassFlow(MassFlowType.OuncesPerSec) });
            // The absolute and gauge pressure boxes hold different PressureType members. So the
            // two defaults are chosen and stored separately, even though both use the Pressure
            // type.
            this._pressureAbsoluteUOM.Items.AddRange(new object[] { new Pressure(PressureType.BarAbsolute), new Pressure(PressureType.KilogramsPerSquareCentimeterAbsolute), new Pressure(PressureType.KilopascalsAbsolute), new Pressure(PressureType.MegapascalsAbsolute), new Pressure(PressureType.MetersOfWaterColumnAbsolute), new Pressure(PressureType.PascalsAbsolute), new Pressure(PressureType.PoundPerSquareInchAbsolute), new Pressure(PressureType.FeetHeadAbsolute), new Pressure(PressureType.TorrAbsolute), new Pressure(PressureType.MilimeterOfMercuryAbsolute) });
            this._pressureGaugeUOM.Items.AddRange(new object[] { new Pressure(PressureType.BarGauge), new Pressure(PressureType.KilogramsPerSquareCentimeterGauge), new Pressure(PressureType.KilopascalsGauge), new Pressure(PressureType.MegapascalsGauge), new Pressure(PressureType.MetersOfWaterColumnGauge), new Pressure(PressureType.PascalsGauge), new Pressure(PressureType.PoundPerSquareInchGauge), new Pressure(PressureType.FeetHeadGauge), new Pressure(PressureType.TorrGauge), new Pressure(PressureType.MilimeterOfMercuryGauge) });
            this._specificHeatUOM.Items.AddRange(new object[] { new SpecificHeat(SpecificHeatType.BT_LBF), new SpecificHeat(SpecificHeatType.J_KGK), new SpecificHeat(SpecificHeatType.KC_KGC), new SpecificHeat(SpecificHeatType.KC_KGK), new SpecificHeat(SpecificHeatType.KJ_KGC), new SpecificHeat(SpecificHeatType.KJ_KGK) });
            this._temperatureUOM.Items.AddRange(new object[] { new Temperature(TemperatureType.Celsius), new Temperature(TemperatureType.Fahrenheit), new Temperature(TemperatureType.Kelvin), new Temperature(TemperatureType.Rankine) });
            this._thermConductUOM.Items.AddRange(new object[] { new ThermalConductivity(ThermalConductivityType.B_HFF), new ThermalConductivity(ThermalConductivityType.K_HMC), new ThermalConductivity(ThermalConductivityType.W_MC), new ThermalConductivity(ThermalConductivityType.W_MK) });
            this._velocityUOM.Items.AddRange(new object[] { new Velocity(VelocityType.FeetPerSec), new Velocity(VelocityType.MeterPerSec) });
            this._viscosityUOM.Items.AddRange(new object[] { new Viscosity(ViscosityType.CPS), new Viscosity(ViscosityType.KG_MTS), new Viscosity(ViscosityType.MPA), new Viscosity(ViscosityType.PAS) });
            this._volumeUOM.Items.AddRange(new object[] { new Volume(VolumeType.CubicFeet), new Volume(VolumeType.CubicMeters), new Volume(VolumeType.Gallons), new Volume(VolumeType.Liters) });
            this._volumeFlowUOM.Items.AddRange(new object[] { new VolumeFlow(VolumeFlowType.GallonsPerMin), new VolumeFlow(VolumeFlowType.GallonsPerHour), new VolumeFlow(VolumeFlowType.GallonsPerSec), new VolumeFlow(VolumeFlowType.LitersPerSec), new VolumeFlow(VolumeFlowType.LitersPerHour), new VolumeFlow(VolumeFlowType.LitersPerMin), new VolumeFlow(VolumeFlowType.CubicMetersPerMin), new VolumeFlow(VolumeFlowType.CubicMetersPerSec), new VolumeFlow(VolumeFlowType.CubicMetersPerHour) });
            // Each default enum value is turned into text through the static Measurement<TType,
            // T>.ToString and matched by that text, not by object identity. This is needed because
            // the list holds new instances, not anything the singleton stores. For example, if
            // DefaultTemperature is Kelvin, the text produced for Kelvin must exactly match the
            // text of the third temperature entry for that entry to be selected.
            SelectItem(this._areaUOM, Measurement<AreaType, Area>.ToString(CustomOutputUnitSystem.Instance.DefaultArea));
            SelectItem(this._densityUOM, Measurement<DensityType, Density>.ToString(CustomOutputUnitSystem.Instance.DefaultDensity));
            SelectItem(this._foulingUOM, Measurement<HxResistanceType, HxResistance>.ToString(CustomOutputUnitSystem.Instance.DefaultFoulingResistance));
            SelectItem(this._heatCoefUOM, Measurement<HeatCoefficientType, HeatCoefficient>.ToString(CustomOutputUnitSystem.Instance.DefaultHeatCoefficient));
            SelectItem(this._heatUnitUOM, Measurement<HeatUnitType, HeatUnit>.ToString(CustomOutputUnitSystem.Instance.DefaultHeatUnit));
            SelectItem(this._lengthUOM, Measurement<LengthType, Length>.ToString(CustomOutputUnitSystem.Instance.DefaultLength));
            SelectItem(this._massFlowUOM, Measurement<MassFlowType, MassFlow>.ToString(CustomOutputUnitSystem.Instance.DefaultMassFlow));
            SelectItem(this._pressureAbsoluteUOM, Measurement<PressureType, Pressure>.ToString(CustomOutputUnitSystem.Instance.DefaultPressureAbsolute));
            SelectItem(this._pressureGaugeUOM, Measurement<PressureType, Pressure>.ToString(CustomOutputUnitSystem.Instance.DefaultPressureGauge));
            SelectItem(this._specificHeatUOM, Measurement<SpecificHeatType, SpecificHeat>.ToString(CustomOutputUnitSystem.Instance.DefaultSpecificHeat));
            SelectItem(this._temperatureUOM, Measurement<TemperatureType, Temperature>.ToString(CustomOutputUnitSystem.Instance.DefaultTemperature));
            SelectItem(this._thermConductUOM, Measurement<ThermalConductivityType, ThermalConductivity>.ToString(CustomOutputUnitSystem.Instance.DefaultThermalConductivity));
            SelectItem(this._velocityUOM, Measurement<VelocityType, Velocity>.ToString(CustomOutputUnitSystem.Instance.DefaultVelocity));
            SelectItem(this._viscosityUOM, Measurement<ViscosityType, Viscosity>.ToString(CustomOutputUnitSystem.Instance.DefaultViscosity));
            SelectItem(this._volumeUOM, Measurement<VolumeType, Volume>.ToString(CustomOutputUnitSystem.Instance.DefaultVolume));
            SelectItem(this._volumeFlowUOM, Measurement<VolumeFlowType, VolumeFlow>.ToString(CustomOutputUnitSystem.Instance.DefaultVolumeFlow));
		}

        /// <summary>
        /// Moves the box to the item that FindExactItemIndex reports as an exact text match for the
        /// given string. The returned index is assigned as is, so whatever the box returns for "no
        /// match" becomes its selection state.
        /// </summary>
        private void SelectItem(BindableComboBox comboBox, string text)
        {
            comboBox.SelectedIndex = comboBox.FindExactItemIndex(text);
        }

        /// <summary>
        /// Writes each default from its box, in a fixed order, straight into the shared singleton
        /// with no staging copy. If a step fails part way, the earlier properties stay changed.
        /// Every box read here needs a selection: a null SelectedItem casts to null, and reading
        /// MeasurementUOM then throws. Because the boxes use DropDownList style, the user can only
        /// pick among the objects added in Load, so the cast holds whenever something is selected.
        /// </summary>
        private void okActiveButton_Click(object sender, EventArgs e)
        {
            CustomOutputUnitSystem.Instance.DefaultArea = ((Measurements.Area)_areaUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultDensity = ((Measurements.Density)_densityUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultFoulingResistance = ((Measurements.HxResistance)_foulingUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultHeatCoefficient = ((Measurements.HeatCoefficient)_heatCoefUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultHeatUnit = ((Measurements.HeatUnit)_heatUnitUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultLength = ((Measurements.Length)_lengthUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultMassFlow = ((Measurements.MassFlow)_massFlowUOM.SelectedItem).MeasurementUOM;

            // Absolute and gauge pressure both come from Pressure entries, but from separate
            // boxes, so the two properties can hold unrelated units.
            CustomOutputUnitSystem.Instance.DefaultPressureAbsolute = ((Measurements.Pressure)_pressureAbsoluteUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultPressureGauge = ((Measurements.Pressure)_pressureGaugeUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultSpecificHeat = ((Measurements.SpecificHeat)_specificHeatUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultTemperature = ((Measurements.Temperature)_temperatureUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultThermalConductivity = ((Measurements.ThermalConductivity)_thermConductUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultVelocity = ((Measurements.Velocity)_velocityUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultViscosity = ((Measurements.Viscosity)_viscosityUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultVolume = ((Measurements.Volume)_volumeUOM.SelectedItem).MeasurementUOM;

            CustomOutputUnitSystem.Instance.DefaultVolumeFlow = ((Measurements.VolumeFlow)_volumeFlowUOM.SelectedItem).MeasurementUOM;

            // Closing happens only after every assignment above has run, so an exception in any of
            // them skips the close and leaves the form open.
            this.Close();
        }

        private void cancelActiveButton_Click(object sender, EventArgs e)
        {
            // Cancel leaves CustomOutputUnitSystem.Instance untouched. Choices made in the boxes
            // are dropped with the form, and the next Load reads the stored defaults again.
            this.Close();
        }

		/// <summary>
		/// Each unit box holds the measurement objects added in Load. Wherever OK reads a box, it
		/// casts SelectedItem to one specific measurement type, so the items added to that box and
		/// the cast in okActiveButton_Click must stay the same type.
		/// </summary>
		private BindableComboBox _pressureAbsoluteUOM;
		private BindableComboBox _lengthUOM;
		private BindableComboBox _velocityUOM;
		private BindableComboBox _massFlowUOM;
		private BindableComboBox _foulingUOM;
		private BindableComboBox _heatUnitUOM;
		private BindableComboBox _volumeFlowUOM;
		private BindableComboBox _flowUOM;
		private BindableComboBox _volumeUOM;
		private BindableComboBox _temperatureUOM;
		private BindableComboBox _pressureGaugeUOM;
		/// <summary>
		/// Each label sits beside its box, six pixels lower than the box's top, as set in
		/// InitializeComponent. The Load and button handlers never read or change the labels.
		/// </summary>
		private Label _pressureAbsoluteLabel;
		private Label _pressureGaugeLabel;
		private Label _temperatureLabel;
		private Label _flowLabel;
		private Label _foulingLabel;
		private Label _velocityLabel;
		private Label _heatUnitLabel;
		private Label _volumeFlowLabel;
		private Label _massFlowLabel;
		private Label _volumeLabel;
		private Label _lengthLabel;
		private BindableComboBox _areaUOM;
		private Label _areaLabel;
		private Label _heatCoefLabel;
		private BindableComboBox _heatCoefUOM;
		private Label _thermalConductivityLabel;
		private BindableComboBox _thermConductUOM;
		private Label _viscosityLabel;
		private BindableComboBox _viscosityUOM;
		private Label _densityLabel;
		private BindableComboBox _densityUOM;
		private Label _specificHeatLabel;
		private BindableComboBox _specificHeatUOM;
	}
}
