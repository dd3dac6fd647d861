/*
 * Presents a dialog for choosing the default output unit for each physical quantity kept in the
 * shared CustomOutputUnitSystem.Instance singleton. When the form loads, each combo box is filled
 * with a fixed list of measurement objects, and the entry whose text matches the singleton's
 * current default is selected. OK casts each selected entry back to its measurement type and
 * writes its MeasurementUOM into the singleton before closing. Cancel closes without writing
 * anything. The Load step must run before OK, because the boxes are empty until Load fills them.
 */
namespace CustomForms
{
    using Measurements;
    using Measurements.UnitSystems;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Builds on CustomInputForm, which supplies okActiveButton, cancelActiveButton,
    /// applyActiveButton and the ShowApply switch used below; this class only wires their clicks.
    /// </summary>
    public class EditCustomUnitSystemForm : CustomInputForm
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null unless something else sets it,
        /// and Dispose has to check it first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Every combo box is created and styled the same way; only its position, name and tab
        /// index differ, and its items come from the Load handler.
        /// </summary>
        private ComboBoxHost cmbArea;
        private ComboBoxHost cmbDensity;
        private ComboBoxHost cmbFlowUnits;
        private ComboBoxHost cmbHeatCoef;
        private ComboBoxHost cmbHeatUnit;
        private ComboBoxHost cmbLength;
        private ComboBoxHost cmbMassFlow;
        private ComboBoxHost cmbPressure;
        private ComboBoxHost cmbResistance;
        private ComboBoxHost cmbSpecificHeat;
        private ComboBoxHost cmbTemperature;
        private ComboBoxHost cmbThermalCond;
        private ComboBoxHost cmbVelocity;
        private ComboBoxHost cmbVolume;
        private ComboBoxHost cmbVolumeFlow;
        private ComboBoxHost cmbViscosity;
        private System.Windows.Forms.Label lblArea;
        private System.Windows.Forms.Label lblDensity;
        private System.Windows.Forms.Label lblHeatCapacity;
        private System.Windows.Forms.Label lblHeatCoef;
        private System.Windows.Forms.Label lblHeatUnits;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.Label lblLiquidVolume;
        private System.Windows.Forms.Label lblMassFlow;
        private System.Windows.Forms.Label lblPressure;
        private System.Windows.Forms.Label lblResistance;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Label lblThermalCond;
        private System.Windows.Forms.Label lblVelocity;
        private System.Windows.Forms.Label lblViscosity;
        private System.Windows.Forms.Label lblVolFlow;
        private System.Windows.Forms.Label lblVolFlowUnits;
        /// <summary>
        /// Holds the gauge pressure units, while cmbPressure holds the absolute pressure units;
        /// both store Pressure items and are saved to separate defaults.
        /// </summary>
        private ComboBoxHost stlPressureGauge;
        private System.Windows.Forms.Label stlPSIGUnits;

        public EditCustomUnitSystemForm()
        {
            // Must run before anything touches the controls, because every field above is null
            // until InitializeComponent creates it.
            this.InitializeComponent();
        }

        /// <summary>
        /// Frees the designer container only on an explicit dispose; a finalizer call (disposing
        /// false) goes straight to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Null check is required because components is never created in this class's
            // InitializeComponent.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the controls out in two columns of label and combo pairs: combo boxes sit at x 138
        /// and x 460, on rows 29 pixels apart starting at y 11 (11, 40, 69 and so on up to 243),
        /// and each label is 6 pixels lower, so that its text lines up with the box beside it. Tab
        /// indexes follow creation order, not screen order. The SetChildIndex(…, 0) calls each move
        /// a control to the front, so the last one moved, cmbSpecificHeat, ends up at index 0.
        /// ShowApply is false, so only OK and Cancel are offered.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbPressure = new ComboBoxHost();
            this.cmbLength = new ComboBoxHost();
            this.cmbVelocity = new ComboBoxHost();
            this.cmbMassFlow = new ComboBoxHost();
            this.cmbResistance = new ComboBoxHost();
            this.cmbHeatUnit = new ComboBoxHost();
            this.cmbVolumeFlow = new ComboBoxHost();
            this.cmbFlowUnits = new ComboBoxHost();
            this.cmbVolume = new ComboBoxHost();
            this.cmbTemperature = new ComboBoxHost();
            this.stlPressureGauge = new ComboBoxHost();
            this.lblPressure = new System.Windows.Forms.Label();
            this.stlPSIGUnits = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.lblVolFlowUnits = new System.Windows.Forms.Label();
            this.lblResistance = new System.Windows.Forms.Label();
            this.lblVelocity = new System.Windows.Forms.Label();
            this.lblHeatUnits = new System.Windows.Forms.Label();
            this.lblVolFlow = new System.Windows.Forms.Label();
            this.lblMassFlow = new System.Windows.Forms.Label();
            this.lblLiquidVolume = new System.Windows.Forms.Label();
            this.lblLength = new System.Windows.Forms.Label();
            this.cmbArea = new ComboBoxHost();
            this.lblArea = new System.Windows.Forms.Label();
            this.cmbHeatCoef = new ComboBoxHost();
            this.lblHeatCoef = new System.Windows.Forms.Label();
            this.cmbThermalCond = new ComboBoxHost();
            this.lblThermalCond = new System.Windows.Forms.Label();
            this.cmbViscosity = new ComboBoxHost();
            this.lblViscosity = new System.Windows.Forms.Label();
            this.cmbDensity = new ComboBoxHost();
            this.lblDensity = new System.Windows.Forms.Label();
            this.cmbSpecificHeat = new ComboBoxHost();
            this.lblHeatCapacity = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // applyActiveButton
            // 
            this.applyActiveButton.Location = new System.Drawing.Point(1711, 3);
            // 
            // cancelActiveButton
            // 
            this.cancelActiveButton.Location = new System.Drawing.Point(567, 3);
            // 
            // okActiveButton
            // 
            this.okActiveButton.Location = new System.Drawing.Point(489, 3);
            // 
            // cmbPressure
            // 
            this.cmbPressure.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbPressure.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbPressure.BackColor = System.Drawing.SystemColors.Control;
            this.cmbPressure.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPressure.DropDownWidth = 146;
            this.cmbPressure.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbPressure.IsFormattingEnabled = true;
            this.cmbPressure.ItemHeight = 13;
            this.cmbPressure.Location = new System.Drawing.Point(460, 11);
            this.cmbPressure.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbPressure.Name = "cmbPressure";
            this.cmbPressure.Padding = new System.Windows.Forms.Padding(2);
            this.cmbPressure.Size = new System.Drawing.Size(150, 25);
            this.cmbPressure.TabIndex = 0;
            this.cmbPressure.FormatProvider = null;
            this.cmbPressure.BoundDataSource = null;
            // 
            // cmbLength
            // 
            this.cmbLength.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbLength.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbLength.BackColor = System.Drawing.SystemColors.Control;
            this.cmbLength.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLength.DropDownWidth = 146;
            this.cmbLength.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbLength.IsFormattingEnabled = true;
            this.cmbLength.ItemHeight = 13;
            this.cmbLength.Location = new System.Drawing.Point(138, 185);
            this.cmbLength.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbLength.Name = "cmbLength";
            this.cmbLength.Padding = new System.Windows.Forms.Padding(2);
            this.cmbLength.Size = new System.Drawing.Size(150, 25);
            this.cmbLength.TabIndex = 1;
            this.cmbLength.FormatProvider = null;
            this.cmbLength.BoundDataSource = null;
            // 
            // cmbVelocity
            // 
            this.cmbVelocity.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbVelocity.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbVelocity.BackColor = System.Drawing.SystemColors.Control;
            this.cmbVelocity.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVelocity.DropDownWidth = 146;
            this.cmbVelocity.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbVelocity.IsFormattingEnabled = true;
            this.cmbVelocity.ItemHeight = 13;
            this.cmbVelocity.Location = new System.Drawing.Point(460, 156);
            this.cmbVelocity.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbVelocity.Name = "cmbVelocity";
            this.cmbVelocity.Padding = new System.Windows.Forms.Padding(2);
            this.cmbVelocity.Size = new System.Drawing.Size(150, 25);
            this.cmbVelocity.TabIndex = 2;
            this.cmbVelocity.FormatProvider = null;
            this.cmbVelocity.BoundDataSource = null;
            // 
            // cmbMassFlow
            // 
            this.cmbMassFlow.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbMassFlow.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbMassFlow.BackColor = System.Drawing.SystemColors.Control;
            this.cmbMassFlow.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMassFlow.DropDownWidth = 146;
            this.cmbMassFlow.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbMassFlow.IsFormattingEnabled = true;
            this.cmbMassFlow.ItemHeight = 13;
            this.cmbMassFlow.Location = new System.Drawing.Point(138, 214);
            this.cmbMassFlow.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbMassFlow.Name = "cmbMassFlow";
            this.cmbMassFlow.Padding = new System.Windows.Forms.Padding(2);
            this.cmbMassFlow.Size = new System.Drawing.Size(150, 25);
            this.cmbMassFlow.TabIndex = 3;
            this.cmbMassFlow.FormatProvider = null;
            this.cmbMassFlow.BoundDataSource = null;
            // 
            // cmbResistance
            // 
            this.cmbResistance.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbResistance.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbResistance.BackColor = System.Drawing.SystemColors.Control;
            this.cmbResistance.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResistance.DropDownWidth = 146;
            this.cmbResistance.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbResistance.IsFormattingEnabled = true;
            this.cmbResistance.ItemHeight = 13;
            this.cmbResistance.Location = new System.Drawing.Point(138, 98);
            this.cmbResistance.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbResistance.Name = "cmbResistance";
            this.cmbResistance.Padding = new System.Windows.Forms.Padding(2);
            this.cmbResistance.Size = new System.Drawing.Size(150, 25);
            this.cmbResistance.TabIndex = 4;
            this.cmbResistance.FormatProvider = null;
            this.cmbResistance.BoundDataSource = null;
            // 
            // cmbHeatUnit
            // 
            this.cmbHeatUnit.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbHeatUnit.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbHeatUnit.BackColor = System.Drawing.SystemColors.Control;
            this.cmbHeatUnit.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeatUnit.DropDownWidth = 146;
            this.cmbHeatUnit.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbHeatUnit.IsFormattingEnabled = true;
            this.cmbHeatUnit.ItemHeight = 13;
            this.cmbHeatUnit.Location = new System.Drawing.Point(138, 156);
            this.cmbHeatUnit.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbHeatUnit.Name = "cmbHeatUnit";
            this.cmbHeatUnit.Padding = new System.Windows.Forms.Padding(2);
            this.cmbHeatUnit.Size = new System.Drawing.Size(150, 25);
            this.cmbHeatUnit.TabIndex = 5;
            this.cmbHeatUnit.FormatProvider = null;
            this.cmbHeatUnit.BoundDataSource = null;
            // 
            // cmbVolumeFlow
            // 
            this.cmbVolumeFlow.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbVolumeFlow.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbVolumeFlow.BackColor = System.Drawing.SystemColors.Control;
            this.cmbVolumeFlow.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVolumeFlow.DropDownWidth = 146;
            this.cmbVolumeFlow.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbVolumeFlow.IsFormattingEnabled = true;
            this.cmbVolumeFlow.ItemHeight = 13;
            this.cmbVolumeFlow.Location = new System.Drawing.Point(460, 243);
            this.cmbVolumeFlow.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbVolumeFlow.Name = "cmbVolumeFlow";
            this.cmbVolumeFlow.Padding = new System.Windows.Forms.Padding(2);
            this.cmbVolumeFlow.Size = new System.Drawing.Size(150, 25);
            this.cmbVolumeFlow.TabIndex = 6;
            this.cmbVolumeFlow.FormatProvider = null;
            this.cmbVolumeFlow.BoundDataSource = null;
            // 
            // cmbFlowUnits
            // 
            this.cmbFlowUnits.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbFlowUnits.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbFlowUnits.BackColor = System.Drawing.SystemColors.Control;
            this.cmbFlowUnits.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFlowUnits.DropDownWidth = 146;
            this.cmbFlowUnits.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbFlowUnits.IsFormattingEnabled = true;
            this.cmbFlowUnits.ItemHeight = 13;
            this.cmbFlowUnits.Location = new System.Drawing.Point(138, 69);
            this.cmbFlowUnits.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbFlowUnits.Name = "cmbFlowUnits";
            this.cmbFlowUnits.Padding = new System.Windows.Forms.Padding(2);
            this.cmbFlowUnits.Size = new System.Drawing.Size(150, 25);
            this.cmbFlowUnits.TabIndex = 7;
            this.cmbFlowUnits.FormatProvider = null;
            this.cmbFlowUnits.BoundDataSource = null;
            // 
            // cmbVolume
            // 
            this.cmbVolume.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbVolume.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbVolume.BackColor = System.Drawing.SystemColors.Control;
            this.cmbVolume.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVolume.DropDownWidth = 146;
            this.cmbVolume.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbVolume.IsFormattingEnabled = true;
            this.cmbVolume.ItemHeight = 13;
            this.cmbVolume.Location = new System.Drawing.Point(460, 214);
            this.cmbVolume.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbVolume.Name = "cmbVolume";
            this.cmbVolume.Padding = new System.Windows.Forms.Padding(2);
            this.cmbVolume.Size = new System.Drawing.Size(150, 25);
            this.cmbVolume.TabIndex = 8;
            this.cmbVolume.FormatProvider = null;
            this.cmbVolume.BoundDataSource = null;
            // 
            // cmbTemperature
            // 
            this.cmbTemperature.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbTemperature.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbTemperature.BackColor = System.Drawing.SystemColors.Control;
            this.cmbTemperature.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemperature.DropDownWidth = 146;
            this.cmbTemperature.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbTemperature.IsFormattingEnabled = true;
            this.cmbTemperature.ItemHeight = 13;
            this.cmbTemperature.Location = new System.Drawing.Point(460, 98);
            this.cmbTemperature.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbTemperature.Name = "cmbTemperature";
            this.cmbTemperature.Padding = new System.Windows.Forms.Padding(2);
            this.cmbTemperature.Size = new System.Drawing.Size(150, 25);
            this.cmbTemperature.TabIndex = 9;
            this.cmbTemperature.FormatProvider = null;
            this.cmbTemperature.BoundDataSource = null;
            // 
            // stlPressureGauge
            // 
            this.stlPressureGauge.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.stlPressureGauge.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.stlPressureGauge.BackColor = System.Drawing.SystemColors.Control;
            this.stlPressureGauge.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stlPressureGauge.DropDownWidth = 146;
            this.stlPressureGauge.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.stlPressureGauge.IsFormattingEnabled = true;
            this.stlPressureGauge.ItemHeight = 13;
            this.stlPressureGauge.Location = new System.Drawing.Point(460, 40);
            this.stlPressureGauge.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.stlPressureGauge.Name = "stlPressureGauge";
            this.stlPressureGauge.Padding = new System.Windows.Forms.Padding(2);
            this.stlPressureGauge.Size = new System.Drawing.Size(150, 25);
            this.stlPressureGauge.TabIndex = 10;
            this.stlPressureGauge.FormatProvider = null;
            this.stlPressureGauge.BoundDataSource = null;
            // 
            // lblPressure
            // 
            this.lblPressure.AutoSize = true;
            this.lblPressure.Location = new System.Drawing.Point(325, 17);
            this.lblPressure.Name = "lblPressure";
            this.lblPressure.Size = new System.Drawing.Size(129, 13);
            this.lblPressure.TabIndex = 11;
            this.lblPressure.Text = "Liquid Therm Cond:";
            // 
            // stlPSIGUnits
            // 
            this.stlPSIGUnits.AutoSize = true;
            this.stlPSIGUnits.Location = new System.Drawing.Point(334, 46);
            this.stlPSIGUnits.Name = "stlPSIGUnits";
            this.stlPSIGUnits.Size = new System.Drawing.Size(120, 13);
            this.stlPSIGUnits.TabIndex = 12;
            this.stlPSIGUnits.Text = "Liquid Therm Cond:";
            // 
            // lblTemperature
            // 
            this.lblTemperature.AutoSize = true;
            this.lblTemperature.Location = new System.Drawing.Point(350, 104);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(104, 13);
            this.lblTemperature.TabIndex = 13;
            this.lblTemperature.Text = "Liquid In Temperature:";
            // 
            // lblVolFlowUnits
            // 
            this.lblVolFlowUnits.AutoSize = true;
            this.lblVolFlowUnits.Location = new System.Drawing.Point(66, 75);
            this.lblVolFlowUnits.Name = "lblVolFlowUnits";
            this.lblVolFlowUnits.Size = new System.Drawing.Size(66, 13);
            this.lblVolFlowUnits.TabIndex = 14;
            this.lblVolFlowUnits.Text = "Flow Units:";
            // 
            // lblResistance
            // 
            this.lblResistance.AutoSize = true;
            this.lblResistance.Location = new System.Drawing.Point(21, 104);
            this.lblResistance.Name = "lblResistance";
            this.lblResistance.Size = new System.Drawing.Size(111, 13);
            this.lblResistance.TabIndex = 15;
            this.lblResistance.Text = "Fouling Resistance:";
            // 
            // lblVelocity
            // 
            this.lblVelocity.AutoSize = true;
            this.lblVelocity.Location = new System.Drawing.Point(373, 162);
            this.lblVelocity.Name = "lblVelocity";
            this.lblVelocity.Size = new System.Drawing.Size(81, 13);
            this.lblVelocity.TabIndex = 16;
            this.lblVelocity.Text = "Velocity:";
            // 
            // lblHeatUnits
            // 
            this.lblHeatUnits.AutoSize = true;
            this.lblHeatUnits.Location = new System.Drawing.Point(38, 162);
            this.lblHeatUnits.Name = "lblHeatUnits";
            this.lblHeatUnits.Size = new System.Drawing.Size(94, 13);
            this.lblHeatUnits.TabIndex = 17;
            this.lblHeatUnits.Text = "Heat Units:";
            // 
            // lblVolFlow
            // 
            this.lblVolFlow.AutoSize = true;
            this.lblVolFlow.Location = new System.Drawing.Point(350, 249);
            this.lblVolFlow.Name = "lblVolFlow";
            this.lblVolFlow.Size = new System.Drawing.Size(104, 13);
            this.lblVolFlow.TabIndex = 18;
            this.lblVolFlow.Text = "Liquid Hot Volumetric Flowrate:";
            // 
            // lblMassFlow
            // 
            this.lblMassFlow.AutoSize = true;
            this.lblMassFlow.Location = new System.Drawing.Point(38, 220);
            this.lblMassFlow.Name = "lblMassFlow";
            this.lblMassFlow.Size = new System.Drawing.Size(94, 13);
            this.lblMassFlow.TabIndex = 19;
            this.lblMassFlow.Text = "Mass Flow:";
            // 
            // lblLiquidVolume
            // 
            this.lblLiquidVolume.AutoSize = true;
            this.lblLiquidVolume.Location = new System.Drawing.Point(375, 220);
            this.lblLiquidVolume.Name = "lblLiquidVolume";
            this.lblLiquidVolume.Size = new System.Drawing.Size(79, 13);
            this.lblLiquidVolume.TabIndex = 20;
            this.lblLiquidVolume.Text = "Liquid Hot Volume:";
            // 
            // lblLength
            // 
            this.lblLength.AutoSize = true;
            this.lblLength.Location = new System.Drawing.Point(55, 191);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new System.Drawing.Size(77, 13);
            this.lblLength.TabIndex = 21;
            this.lblLength.Text = "Tube Length:";
            // 
            // cmbArea
            // 
            this.cmbArea.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbArea.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbArea.BackColor = System.Drawing.SystemColors.Control;
            this.cmbArea.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArea.DropDownWidth = 146;
            this.cmbArea.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbArea.IsFormattingEnabled = true;
            this.cmbArea.ItemHeight = 13;
            this.cmbArea.Location = new System.Drawing.Point(138, 11);
            this.cmbArea.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbArea.Name = "cmbArea";
            this.cmbArea.Padding = new System.Windows.Forms.Padding(2);
            this.cmbArea.Size = new System.Drawing.Size(150, 25);
            this.cmbArea.TabIndex = 22;
            this.cmbArea.FormatProvider = null;
            this.cmbArea.BoundDataSource = null;
            // 
            // lblArea
            // 
            this.lblArea.AutoSize = true;
            this.lblArea.Location = new System.Drawing.Point(66, 17);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(66, 13);
            this.lblArea.TabIndex = 23;
            this.lblArea.Text = "Tube Area:";
            // 
            // cmbHeatCoef
            // 
            this.cmbHeatCoef.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbHeatCoef.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbHeatCoef.BackColor = System.Drawing.SystemColors.Control;
            this.cmbHeatCoef.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeatCoef.DropDownWidth = 146;
            this.cmbHeatCoef.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbHeatCoef.IsFormattingEnabled = true;
            this.cmbHeatCoef.ItemHeight = 13;
            this.cmbHeatCoef.Location = new System.Drawing.Point(138, 127);
            this.cmbHeatCoef.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbHeatCoef.Name = "cmbHeatCoef";
            this.cmbHeatCoef.Padding = new System.Windows.Forms.Padding(2);
            this.cmbHeatCoef.Size = new System.Drawing.Size(150, 25);
            this.cmbHeatCoef.TabIndex = 24;
            this.cmbHeatCoef.FormatProvider = null;
            this.cmbHeatCoef.BoundDataSource = null;
            // 
            // lblHeatCoef
            // 
            this.lblHeatCoef.AutoSize = true;
            this.lblHeatCoef.Location = new System.Drawing.Point(12, 133);
            this.lblHeatCoef.Name = "lblHeatCoef";
            this.lblHeatCoef.Size = new System.Drawing.Size(120, 13);
            this.lblHeatCoef.TabIndex = 25;
            this.lblHeatCoef.Text = "Inside Film Coefficient:";
            // 
            // cmbThermalCond
            // 
            this.cmbThermalCond.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbThermalCond.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbThermalCond.BackColor = System.Drawing.SystemColors.Control;
            this.cmbThermalCond.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbThermalCond.DropDownWidth = 146;
            this.cmbThermalCond.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbThermalCond.IsFormattingEnabled = true;
            this.cmbThermalCond.ItemHeight = 13;
            this.cmbThermalCond.Location = new System.Drawing.Point(460, 127);
            this.cmbThermalCond.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbThermalCond.Name = "cmbThermalCond";
            this.cmbThermalCond.Padding = new System.Windows.Forms.Padding(2);
            this.cmbThermalCond.Size = new System.Drawing.Size(150, 25);
            this.cmbThermalCond.TabIndex = 26;
            this.cmbThermalCond.FormatProvider = null;
            this.cmbThermalCond.BoundDataSource = null;
            // 
            // lblThermalCond
            // 
            this.lblThermalCond.AutoSize = true;
            this.lblThermalCond.Location = new System.Drawing.Point(311, 133);
            this.lblThermalCond.Name = "lblThermalCond";
            this.lblThermalCond.Size = new System.Drawing.Size(143, 13);
            this.lblThermalCond.TabIndex = 27;
            this.lblThermalCond.Text = "Liquid Therm Cond:";
            // 
            // cmbViscosity
            // 
            this.cmbViscosity.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbViscosity.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbViscosity.BackColor = System.Drawing.SystemColors.Control;
            this.cmbViscosity.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbViscosity.DropDownWidth = 146;
            this.cmbViscosity.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbViscosity.IsFormattingEnabled = true;
            this.cmbViscosity.ItemHeight = 13;
            this.cmbViscosity.Location = new System.Drawing.Point(460, 185);
            this.cmbViscosity.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbViscosity.Name = "cmbViscosity";
            this.cmbViscosity.Padding = new System.Windows.Forms.Padding(2);
            this.cmbViscosity.Size = new System.Drawing.Size(150, 25);
            this.cmbViscosity.TabIndex = 28;
            this.cmbViscosity.FormatProvider = null;
            this.cmbViscosity.BoundDataSource = null;
            // 
            // lblViscosity
            // 
            this.lblViscosity.AutoSize = true;
            this.lblViscosity.Location = new System.Drawing.Point(369, 191);
            this.lblViscosity.Name = "lblViscosity";
            this.lblViscosity.Size = new System.Drawing.Size(85, 13);
            this.lblViscosity.TabIndex = 29;
            this.lblViscosity.Text = "Viscosity:";
            // 
            // cmbDensity
            // 
            this.cmbDensity.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbDensity.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbDensity.BackColor = System.Drawing.SystemColors.Control;
            this.cmbDensity.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDensity.DropDownWidth = 146;
            this.cmbDensity.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbDensity.IsFormattingEnabled = true;
            this.cmbDensity.ItemHeight = 13;
            this.cmbDensity.Location = new System.Drawing.Point(138, 40);
            this.cmbDensity.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbDensity.Name = "cmbDensity";
            this.cmbDensity.Padding = new System.Windows.Forms.Padding(2);
            this.cmbDensity.Size = new System.Drawing.Size(150, 25);
            this.cmbDensity.TabIndex = 30;
            this.cmbDensity.FormatProvider = null;
            this.cmbDensity.BoundDataSource = null;
            // 
            // lblDensity
            // 
            this.lblDensity.AutoSize = true;
            this.lblDensity.Location = new System.Drawing.Point(53, 46);
            this.lblDensity.Name = "lblDensity";
            this.lblDensity.Size = new System.Drawing.Size(79, 13);
            this.lblDensity.TabIndex = 31;
            this.lblDensity.Text = "Liquid Hot Density:";
            // 
            // cmbSpecificHeat
            // 
            this.cmbSpecificHeat.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
            this.cmbSpecificHeat.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
            this.cmbSpecificHeat.BackColor = System.Drawing.SystemColors.Control;
            this.cmbSpecificHeat.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpecificHeat.DropDownWidth = 146;
            this.cmbSpecificHeat.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cmbSpecificHeat.IsFormattingEnabled = true;
            this.cmbSpecificHeat.ItemHeight = 13;
            this.cmbSpecificHeat.Location = new System.Drawing.Point(460, 69);
            this.cmbSpecificHeat.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.cmbSpecificHeat.Name = "cmbSpecificHeat";
            this.cmbSpecificHeat.Padding = new System.Windows.Forms.Padding(2);
            this.cmbSpecificHeat.Size = new System.Drawing.Size(150, 25);
            this.cmbSpecificHeat.TabIndex = 32;
            this.cmbSpecificHeat.FormatProvider = null;
            this.cmbSpecificHeat.BoundDataSource = null;
            // 
            // lblHeatCapacity
            // 
            this.lblHeatCapacity.AutoSize = true;
            this.lblHeatCapacity.Location = new System.Drawing.Point(346, 75);
            this.lblHeatCapacity.Name = "lblHeatCapacity";
            this.lblHeatCapacity.Size = new System.Drawing.Size(108, 13);
            this.lblHeatCapacity.TabIndex = 33;
            this.lblHeatCapacity.Text = "Liquid Heat Cap:";
            // 
            // EditCustomUnitSystemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(645, 321);
            this.Controls.Add(this.lblPressure);
            this.Controls.Add(this.cmbPressure);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.cmbLength);
            this.Controls.Add(this.lblVelocity);
            this.Controls.Add(this.cmbVelocity);
            this.Controls.Add(this.lblMassFlow);
            this.Controls.Add(this.cmbMassFlow);
            this.Controls.Add(this.lblResistance);
            this.Controls.Add(this.cmbResistance);
            this.Controls.Add(this.lblHeatUnits);
            this.Controls.Add(this.cmbHeatUnit);
            this.Controls.Add(this.lblVolFlow);
            this.Controls.Add(this.cmbVolumeFlow);
            this.Controls.Add(this.lblVolFlowUnits);
            this.Controls.Add(this.cmbFlowUnits);
            this.Controls.Add(this.lblLiquidVolume);
            this.Controls.Add(this.cmbVolume);
            this.Controls.Add(this.lblTemperature);
            this.Controls.Add(this.cmbTemperature);
            this.Controls.Add(this.stlPSIGUnits);
            this.Controls.Add(this.stlPressureGauge);
            this.Controls.Add(this.lblArea);
            this.Controls.Add(this.cmbArea);
            this.Controls.Add(this.lblHeatCoef);
            this.Controls.Add(this.cmbHeatCoef);
            this.Controls.Add(this.lblThermalCond);
            this.Controls.Add(this.cmbThermalCond);
            this.Controls.Add(this.lblViscosity);
            this.Controls.Add(this.cmbViscosity);
            this.Controls.Add(this.lblDensity);
            this.Controls.Add(this.cmbDensity);
            this.Controls.Add(this.lblHeatCapacity);
            this.Controls.Add(this.cmbSpecificHeat);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCustomUnitSystemForm";
            this.ShowApply = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Custom Unit Settings";
            this.Load += new System.EventHandler(this.EditCustomUnitSystemForm_Load);
            this.Controls.SetChildIndex(this.lblPressure, 0);
            this.Controls.SetChildIndex(this.cmbPressure, 0);
            this.Controls.SetChildIndex(this.lblLength, 0);
            this.Controls.SetChildIndex(this.cmbLength, 0);
            this.Controls.SetChildIndex(this.lblVelocity, 0);
            this.Controls.SetChildIndex(this.cmbVelocity, 0);
            this.Controls.SetChildIndex(this.lblMassFlow, 0);
            this.Controls.SetChildIndex(this.cmbMassFlow, 0);
            this.Controls.SetChildIndex(this.lblResistance, 0);
            this.Controls.SetChildIndex(this.cmbResistance, 0);
            this.Controls.SetChildIndex(this.lblHeatUnits, 0);
            this.Controls.SetChildIndex(this.cmbHeatUnit, 0);
            this.Controls.SetChildIndex(this.lblVolFlow, 0);
            this.Controls.SetChildIndex(this.cmbVolumeFlow, 0);
            this.Controls.SetChildIndex(this.lblVolFlowUnits, 0);
            this.Controls.SetChildIndex(this.cmbFlowUnits, 0);
            this.Controls.SetChildIndex(this.lblLiquidVolume, 0);
            this.Controls.SetChildIndex(this.cmbVolume, 0);
            this.Controls.SetChildIndex(this.lblTemperature, 0);
            this.Controls.SetChildIndex(this.cmbTemperature, 0);
            this.Controls.SetChildIndex(this.stlPSIGUnits, 0);
            this.Controls.SetChildIndex(this.stlPressureGauge, 0);
            this.Controls.SetChildIndex(this.lblArea, 0);
            this.Controls.SetChildIndex(this.cmbArea, 0);
            this.Controls.SetChildIndex(this.lblHeatCoef, 0);
            this.Controls.SetChildIndex(this.cmbHeatCoef, 0);
            this.Controls.SetChildIndex(this.lblThermalCond, 0);
            this.Controls.SetChildIndex(this.cmbThermalCond, 0);
            this.Controls.SetChildIndex(this.lblViscosity, 0);
            this.Controls.SetChildIndex(this.cmbViscosity, 0);
            this.Controls.SetChildIndex(this.lblDensity, 0);
            this.Controls.SetChildIndex(this.cmbDensity, 0);
            this.Controls.SetChildIndex(this.lblHeatCapacity, 0);
            this.Controls.SetChildIndex(this.cmbSpecificHeat, 0);
            this.cancelActiveButton.Click += new System.EventHandler(this.cancelActiveButton_Click);
            this.okActiveButton.Click += new System.EventHandler(this.okActiveButton_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs once, on the form's Load event. It pairs each AddRange with a SelectUnit call, so
        /// that the box shows the singleton's current default before the user edits anything.
        /// </summary>
        private void EditCustomUnitSystemForm_Load(object sender, EventArgs e)
        {
            // Each item is a measurement object built from its unit enum; the box stores the
            // object itself, which is why the OK handler can cast SelectedEntry straight back to
            // Area.
            this.cmbArea.ItemCollection.AddRange(new object[] { new Area(AreaType.FootSqrd), new Area(AreaType.MeterSqrd) });
            // Selection works by text: the default unit is turned into a string with
            // Measurement<,>.ToString, and the item whose text matches it exactly is picked. If no
            // item's text matches, nothing is found for that box.
            this.SelectUnit(this.cmbArea, Measurement<AreaType, Area>.ToString(CustomOutputUnitSystem.Instance.DefaultArea));
            this.cmbVelocity.ItemCollection.AddRange(new object[] { new Velocity(VelocityType.FeetPerSec), new Velocity(VelocityType.MeterPerSec) });
            this.SelectUnit(this.cmbVelocity, Measurement<VelocityType, Velocity>.ToString(CustomOutputUnitSystem.Instance.DefaultVelocity));
            // Twelve mass flow units: pounds, kilograms, grams and ounces, each per hour, per
            // minute and per second.
            this.cmbMassFlow.ItemCollection.AddRange(new object[]
            {
                new MassFlow(MassFlowType.PoundsPerHour),
                new MassFlow(MassFlowType.PoundsPerMin),
                new MassFlow(MassFlowType.PoundsPerSec),
                new MassFlow(MassFlowType.KiloGramsPerHour),
                new MassFlow(MassFlowType.KiloGramsPerMin),
                new MassFlow(MassFlowType.KiloGramsPerSec),
                new MassFlow(MassFlowType.GramsPerHour),
                new MassFlow(MassFlowType.GramsPerMin),
                new MassFlow(MassFlowType.GramsPerSec),
                new MassFlow(MassFlowType.OuncesPerHour),
                new MassFlow(MassFlowType.OuncesPerMin),
                new MassFlow(MassFlowType.OuncesPerSec)
            });
            this.SelectUnit(this.cmbMassFlow, Measurement<MassFlowType, MassFlow>.ToString(CustomOutputUnitSystem.Instance.DefaultMassFlow));
            this.cmbLength.ItemCollection.AddRange(new object[]
            {
                new Length(LengthType.MilliMeter),
                new Length(LengthType.Inch),
                new Length(LengthType.Foot),
                new Length(LengthType.Meter)
            });
            this.SelectUnit(this.cmbLength, Measurement<LengthType, Length>.ToString(CustomOutputUnitSystem.Instance.DefaultLength));
            // Fouling resistance choices; they are saved to DefaultFoulingResistance, not to a
            // property named after the box.
            this.cmbResistance.ItemCollection.AddRange(new object[]
            {
                new HxResistance(HxResistanceType.H_FTF_BTU),
                new HxResistance(HxResistanceType.M2C_KWTTS),
                new HxResistance(HxResistanceType.M2C_WATTS),
                new HxResistance(HxResistanceType.M2K_WATTS),
                new HxResistance(HxResistanceType.H_M2C_KCAL)
            });
            this.SelectUnit(this.cmbResistance, Measurement<HxResistanceType, HxResistance>.ToString(CustomOutputUnitSystem.Instance.DefaultFoulingResistance));
            this.cmbHeatCoef.ItemCollection.AddRange(new object[]
            {
                new HeatCoefficient(HeatCoefficientType.BTU_H_FTF),
                new HeatCoefficient(HeatCoefficientType.KCAL_H_M2C),
                new HeatCoefficient(HeatCoefficientType.WATTS_M2C),
                new HeatCoefficient(HeatCoefficientType.WATTS_M2K)
            });
            this.SelectUnit(this.cmbHeatCoef, Measurement<HeatCoefficientType, HeatCoefficient>.ToString(CustomOutputUnitSystem.Instance.DefaultHeatCoefficient));
            this.cmbHeatUnit.ItemCollection.AddRange(new object[]
            {
                new HeatUnit(HeatUnitType.BTU),
                new HeatUnit(HeatUnitType.KiloWatts),
                new HeatUnit(HeatUnitType.Watts),
                new HeatUnit(HeatUnitType.TonsR),
                new HeatUnit(HeatUnitType.KilocaloriesPerHour)
            });
            this.SelectUnit(this.cmbHeatUnit, Measurement<HeatUnitType, HeatUnit>.ToString(CustomOutputUnitSystem.Instance.DefaultHeatUnit));
            this.cmbViscosity.ItemCollection.AddRange(new object[]
            {
                new Viscosity(ViscosityType.CPS),
                new Viscosity(ViscosityType.KG_MTS),
                new Viscosity(ViscosityType.MPA),
                new Viscosity(ViscosityType.PAS)
            });
            this.SelectUnit(this.cmbViscosity, Measurement<ViscosityType, Viscosity>.ToString(CustomOutputUnitSystem.Instance.DefaultViscosity));
            this.cmbVolume.ItemCollection.AddRange(new object[]
            {
                new Volume(VolumeType.CubicFeet),
                new Volume(VolumeType.CubicMeters),
                new Volume(VolumeType.Gallons),
                new Volume(VolumeType.Liters)
            });
            this.SelectUnit(this.cmbVolume, Measurement<VolumeType, Volume>.ToString(CustomOutputUnitSystem.Instance.DefaultVolume));
            // Nine volume flow units: gallons, liters and cubic meters, each over three time
            // bases.
            this.cmbVolumeFlow.ItemCollection.AddRange(new object[]
            {
                new VolumeFlow(VolumeFlowType.GallonsPerMin),
                new VolumeFlow(VolumeFlowType.GallonsPerHour),
                new VolumeFlow(VolumeFlowType.GallonsPerSec),
                new VolumeFlow(VolumeFlowType.LitersPerSec),
                new VolumeFlow(VolumeFlowType.LitersPerHour),
                new VolumeFlow(VolumeFlowType.LitersPerMin),
                new VolumeFlow(VolumeFlowType.CubicMetersPerMin),
                new VolumeFlow(VolumeFlowType.CubicMetersPerSec),
                new VolumeFlow(VolumeFlowType.CubicMetersPerHour)
            });
            // Takes the same nine VolumeFlow items followed by the twelve MassFlow items, 21
            // entries of two different types in all. Load makes no SelectUnit call for this box,
            // and the OK handler does not read it.
            this.cmbFlowUnits.ItemCollection.AddRange(new object[]
            {
                new VolumeFlow(VolumeFlowType.GallonsPerMin),
                new VolumeFlow(VolumeFlowType.GallonsPerHour),
                new VolumeFlow(VolumeFlowType.GallonsPerSec),
                new VolumeFlow(VolumeFlowType.LitersPerSec),
                new VolumeFlow(VolumeFlowType.LitersPerHour),
                new VolumeFlow(VolumeFlowType.LitersPerMin),
                new VolumeFlow(VolumeFlowType.CubicMetersPerMin),
                new VolumeFlow(VolumeFlowType.CubicMetersPerSec),
                new VolumeFlow(VolumeFlowType.CubicMetersPerHour),
                new MassFlow(MassFlowType.PoundsPerHour),
                new MassFlow(MassFlowType.PoundsPerMin),
                new MassFlow(MassFlowType.PoundsPerSec),
                new MassFlow(MassFlowType.KiloGramsPerHour),
                new MassFlow(MassFlowType.KiloGramsPerMin),
                new MassFlow(MassFlowType.KiloGramsPerSec),
                new MassFlow(MassFlowType.GramsPerHour),
                new MassFlow(MassFlowType.GramsPerMin),
                new MassFlow(MassFlowType.GramsPerSec),
                new MassFlow(MassFlowType.OuncesPerHour),
                new MassFlow(MassFlowType.OuncesPerMin),
                new MassFlow(MassFlowType.OuncesPerSec)
            });
            // Is placed after the cmbFlowUnits fill but still selects in cmbVolumeFlow, which was
            // filled just before it.
            this.SelectUnit(this.cmbVolumeFlow, Measurement<VolumeFlowType, VolumeFlow>.ToString(CustomOutputUnitSystem.Instance.DefaultVolumeFlow));
            this.cmbDensity.ItemCollection.AddRange(new object[]
            {
                new Density(DensityType.GR_CM3),
                new Density(DensityType.KG_MT3),
                new Density(DensityType.LB_FT3),
                new Density(DensityType.LB_GAL)
            });
            this.SelectUnit(this.cmbDensity, Measurement<DensityType, Density>.ToString(CustomOutputUnitSystem.Instance.DefaultDensity));
            this.cmbSpecificHeat.ItemCollection.AddRange(new object[]
            {
                new SpecificHeat(SpecificHeatType.BT_LBF),
                new SpecificHeat(SpecificHeatType.J_KGK),
                new SpecificHeat(SpecificHeatType.KC_KGC),
                new SpecificHeat(SpecificHeatType.KC_KGK),
                new SpecificHeat(SpecificHeatType.KJ_KGC),
                new SpecificHeat(SpecificHeatType.KJ_KGK)
            });
            this.SelectUnit(this.cmbSpecificHeat, Measurement<SpecificHeatType, SpecificHeat>.ToString(CustomOutputUnitSystem.Instance.DefaultSpecificHeat));
            this.cmbThermalCond.ItemCollection.AddRange(new object[]
            {
                new ThermalConductivity(ThermalConductivityType.B_HFF),
                new ThermalConductivity(ThermalConductivityType.K_HMC),
                new ThermalConductivity(ThermalConductivityType.W_MC),
                new ThermalConductivity(ThermalConductivityType.W_MK)
            });
            this.SelectUnit(this.cmbThermalCond, Measurement<ThermalConductivityType, ThermalConductivity>.ToString(CustomOutputUnitSystem.Instance.DefaultThermalConductivity));
            this.cmbTemperature.ItemCollection.AddRange(new object[]
            {
                new Temperature(TemperatureType.Celsius),
                new Temperature(TemperatureType.Fahrenheit),
                new Temperature(TemperatureType.Kelvin),
                new Temperature(TemperatureType.Rankine)
            });
            this.SelectUnit(this.cmbTemperature, Measurement<TemperatureType, Temperature>.ToString(CustomOutputUnitSystem.Instance.DefaultTemperature));
            // Ten gauge pressure units; each one matches an absolute unit in the cmbPressure list
            // below, in the same order.
            this.stlPressureGauge.ItemCollection.AddRange(new object[]
            {
                new Pressure(PressureType.BarGauge),
                new Pressure(PressureType.KilogramsPerSquareCentimeterGauge),
                new Pressure(PressureType.KilopascalsGauge),
                new Pressure(PressureType.MegapascalsGauge),
                new Pressure(PressureType.MetersOfWaterColumnGauge),
                new Pressure(PressureType.PascalsGauge),
                new Pressure(PressureType.PoundPerSquareInchGauge),
                new Pressure(PressureType.FeetHeadGauge),
                new Pressure(PressureType.TorrGauge),
                new Pressure(PressureType.MilimeterOfMercuryGauge)
            });
            this.SelectUnit(this.stlPressureGauge, Measurement<PressureType, Pressure>.ToString(CustomOutputUnitSystem.Instance.DefaultPressureGauge));
            this.cmbPressure.ItemCollection.AddRange(new object[]
            {
                new Pressure(PressureType.BarAbsolute),
                new Pressure(PressureType.KilogramsPerSquareCentimeterAbsolute),
                new Pressure(PressureType.KilopascalsAbsolute),
                new Pressure(PressureType.MegapascalsAbsolute),
                new Pressure(PressureType.MetersOfWaterColumnAbsolute),
                new Pressure(PressureType.PascalsAbsolute),
                new Pressure(PressureType.PoundPerSquareInchAbsolute),
                new Pressure(PressureType.FeetHeadAbsolute),
                new Pressure(PressureType.TorrAbsolute),
                new Pressure(PressureType.MilimeterOfMercuryAbsolute)
            });
            // This box reads DefaultPressureAbsolute, while stlPressureGauge reads
            // DefaultPressureGauge, so the two pressure defaults stay independent.
            this.SelectUnit(this.cmbPressure, Measurement<PressureType, Pressure>.ToString(CustomOutputUnitSystem.Instance.DefaultPressureAbsolute));
        }

        /// <summary>
        /// Shared by every box in Load. It turns a unit's display text into an index through the
        /// control's exact-match search and sets that index as the selection.
        /// </summary>
        private void SelectUnit(ComboBoxHost comboBox, string unitText)
        {
            // Whatever FindExactItem returns is assigned directly, so the result when nothing
            // matches depends on how ComboBoxHost handles that index.
            comboBox.SelectedItemIndex = comboBox.FindExactItem(unitText);
        }

        /// <summary>
        /// Copies every saved box's current choice into the singleton. Each cast matches the only
        /// type Load puts into that box, for example Pressure for both cmbPressure and
        /// stlPressureGauge.
        /// </summary>
        private void okActiveButton_Click(object sender, EventArgs e)
        {
            // Each assignment writes through to the shared singleton at once, so other code
            // reading CustomOutputUnitSystem.Instance sees the new unit as soon as the assignment
            // runs.
            CustomOutputUnitSystem.Instance.DefaultArea = ((Area)this.cmbArea.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultViscosity = ((Viscosity)this.cmbViscosity.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultLength = ((Length)this.cmbLength.SelectedEntry).MeasurementUOM;
            // The local variables here and for mass flow change nothing: the effect is the same as
            // the inline casts on the other lines.
            VelocityType measurementUOM = ((Velocity)this.cmbVelocity.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultVelocity = measurementUOM;
            MassFlow massFlow = (MassFlow)this.cmbMassFlow.SelectedEntry;
            CustomOutputUnitSystem.Instance.DefaultMassFlow = massFlow.MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultHeatCoefficient = ((HeatCoefficient)this.cmbHeatCoef.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultVolume = ((Volume)this.cmbVolume.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultVolumeFlow = ((VolumeFlow)this.cmbVolumeFlow.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultHeatUnit = ((HeatUnit)this.cmbHeatUnit.SelectedEntry).MeasurementUOM;
            // The absolute pressure box feeds DefaultPressureAbsolute; the gauge box is saved
            // separately a few lines below.
            CustomOutputUnitSystem.Instance.DefaultPressureAbsolute = ((Pressure)this.cmbPressure.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultThermalConductivity = ((ThermalConductivity)this.cmbThermalCond.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultSpecificHeat = ((SpecificHeat)this.cmbSpecificHeat.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultPressureGauge = ((Pressure)this.stlPressureGauge.SelectedEntry).MeasurementUOM;
            // cmbResistance is saved as the fouling resistance default, matching the property it
            // was selected from in Load.
            CustomOutputUnitSystem.Instance.DefaultFoulingResistance = ((HxResistance)this.cmbResistance.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultTemperature = ((Temperature)this.cmbTemperature.SelectedEntry).MeasurementUOM;
            CustomOutputUnitSystem.Instance.DefaultDensity = ((Density)this.cmbDensity.SelectedEntry).MeasurementUOM;
            // Closes only after all sixteen writes. If a cast or property access throws partway
            // through, the writes already made stay in the singleton and the form stays open.
            this.Close();
        }

        /// <summary>
        /// Leaves the singleton untouched, so any choices made in the boxes are dropped when the
        /// form closes.
        /// </summary>
        private void cancelActiveButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
