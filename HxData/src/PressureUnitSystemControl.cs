/*
 * Extends the custom unit-system editor with three drop-down lists, for pressure, pressure drop
 * and shear stress units, and moves the inherited rows around them. The constructor builds the
 * layout and hides the inherited gauge and absolute pressure pickers. On load, the base handler
 * runs first and then the three lists are filled with Pressure items. LoadUnitSystem shows a unit
 * system's defaults as the selected items, and SetUnits writes the selections back before the base
 * class stores the rest. Changing CurrentView shows or hides a fixed group of rows.
 */
#region Imports

using System;
using System.Windows.Forms;
using CustomForms.Options;
using Measurements;
using Measurements.UnitSystems;

#endregion

public class PressureUnitSystemControl : CustomUnitSystemUserControl
{
    /// <summary>
    /// Container released in Dispose. Nothing in this class assigns it, so unless something else
    /// does, the null check in Dispose skips it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private ComboBoxHost pressureDrops;
    private ComboBoxHost pressures;
    private Label pressureDropLabel;
    private Label pressureLabel;
    private Label shearStressLabel;
    private ComboBoxHost shearStresses;
    /// <summary>
    /// Backing field for CurrentView. It starts at the enum's default value, and
    /// SetControlVisibilities is not called until the value changes. Until then, the rows keep the
    /// visibility set during InitializeComponent.
    /// </summary>
    private UnitSystemKind _currentView;

    #region Methods

    public PressureUnitSystemControl()
    {
        InitializeComponent();

        // The single pressures list offers both absolute and gauge units, so the inherited
        // separate pickers are hidden here. Their labels are hidden inside InitializeComponent.
        this.gaugePressures.Visible = false;
        this.absolutePressures.Visible = false;
    }

    protected override void Dispose(bool disposing)
    {
        // Components are released only on the explicit-dispose path, not when disposing is false.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the six new controls, moves the inherited labels and lists to new positions inside
    /// customUOMPanel, and adds the new controls to it. Layout is suspended throughout and resumed
    /// at the end, so the panel is laid out once.
    /// </summary>
    private void InitializeComponent()
    {
        this.pressureLabel = new Label();
        this.pressureDropLabel = new Label();
        this.pressures = new ComboBoxHost();
        this.pressureDrops = new ComboBoxHost();
        this.shearStressLabel = new Label();
        this.shearStresses = new ComboBoxHost();
        this.customUOMPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // customUOMPanel
        // 
        this.volumeFlows.Location = new System.Drawing.Point(151, 139);
        this.volumes.Location = new System.Drawing.Point(151, 424);
        this.velocities.Location = new System.Drawing.Point(150, 453);
        this.temperatures.Location = new System.Drawing.Point(151, 308);
        this.lengths.Location = new System.Drawing.Point(151, 539);
        this.gaugePressures.Location = new System.Drawing.Point(150, 689);
        this.massFlows.Location = new System.Drawing.Point(151, 110);
        this.foulingFactors.Location = new System.Drawing.Point(151, 168);
        this.heatLoads.Location = new System.Drawing.Point(151, 197);
        this.absolutePressures.Location = new System.Drawing.Point(150, 660);
        this.thermalConductivities.Location = new System.Drawing.Point(151, 337);
        this.viscosities.Location = new System.Drawing.Point(151, 396);
        this.areas.Location = new System.Drawing.Point(151, 482);
        this.specificHeats.Location = new System.Drawing.Point(151, 279);
        this.heatCoefficients.Location = new System.Drawing.Point(151, 510);
        this.densities.Location = new System.Drawing.Point(151, 29);
        this.times.Location = new System.Drawing.Point(151, 367);
        this.energies.Location = new System.Drawing.Point(151, 59);
        this.masses.Location = new System.Drawing.Point(151, 568);
        this.pressureAbsoluteLabel.Location = new System.Drawing.Point(14, 667);
        this.pressureAbsoluteLabel.Visible = false;
        this.pressureGuageLabel.Location = new System.Drawing.Point(24, 696);
        this.pressureGuageLabel.Visible = false;
        this.temperatureLabel.Location = new System.Drawing.Point(40, 316);
        this.velocityLabel.Location = new System.Drawing.Point(62, 461);
        this.volumeFlowLabel.Location = new System.Drawing.Point(40, 147);
        this.foulingFactorLabel.Location = new System.Drawing.Point(31, 177);
        this.volumeLabel.Location = new System.Drawing.Point(65, 432);
        this.heatLoadLabel.Location = new System.Drawing.Point(49, 206);
        this.massFlowLabel.Location = new System.Drawing.Point(49, 119);
        this.thermalConductivityLabel.Location = new System.Drawing.Point(1, 345);
        this.lengthLabel.Location = new System.Drawing.Point(66, 547);
        this.areaLabel.Location = new System.Drawing.Point(77, 490);
        this.viscosityLabel.Location = new System.Drawing.Point(59, 404);
        this.defaultSpecificHeatLabel.Location = new System.Drawing.Point(36, 287);
        this.heatCoefficientLabel.Location = new System.Drawing.Point(23, 518);
        this.densityLabel.Location = new System.Drawing.Point(66, 36);
        this.timeLabel.Location = new System.Drawing.Point(77, 375);
        this.energyLabel.Location = new System.Drawing.Point(68, 66);
        this.massLabel.Location = new System.Drawing.Point(74, 576);
        this.customUOMPanel.Controls.Add(this.shearStresses);
        this.customUOMPanel.Controls.Add(this.shearStressLabel);
        this.customUOMPanel.Controls.Add(this.pressureDrops);
        this.customUOMPanel.Controls.Add(this.pressures);
        this.customUOMPanel.Controls.Add(this.pressureDropLabel);
        this.customUOMPanel.Controls.Add(this.pressureLabel);
        this.customUOMPanel.Size = new System.Drawing.Size(347, 726);
        this.customUOMPanel.Controls.SetChildIndex(this.isDefaultFlowMassFlowCheckBox, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.label1, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.batchHeatLoads, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.batchHeatLoadLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.pressureLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.volumeFlows, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.volumes, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.velocities, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.temperatures, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.lengths, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.gaugePressures, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.massFlows, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.pressureAbsoluteLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.foulingFactors, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.pressureGuageLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.heatLoads, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.temperatureLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.velocityLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.volumeFlowLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.foulingFactorLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.volumeLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.absolutePressures, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.heatLoadLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.thermalConductivities, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.massFlowLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.thermalConductivityLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.lengthLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.viscosities, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.areaLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.viscosityLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.areas, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.specificHeats, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.heatCoefficients, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.defaultSpecificHeatLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.heatCoefficientLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.densities, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.densityLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.times, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.timeLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.energies, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.energyLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.masses, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.massLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.pressureDropLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.pressures, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.pressureDrops, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.shearStressLabel, 0);
        this.customUOMPanel.Controls.SetChildIndex(this.shearStresses, 0);
        this.batchHeatLoadLabel.Location = new System.Drawing.Point(20, 9);
        this.batchHeatLoads.Location = new System.Drawing.Point(151, 2);
        this.label1.Location = new System.Drawing.Point(9, 91);
        this.isDefaultFlowMassFlowCheckBox.Location = new System.Drawing.Point(154, 91);
        // 
        // pressureLabel
        // 
        this.pressureLabel.AutoSize = true;
        this.pressureLabel.Location = new System.Drawing.Point(53, 233);
        this.pressureLabel.Name = StringTable.GetText2(42926);
        this.pressureLabel.Size = new System.Drawing.Size(90, 13);
        this.pressureLabel.TabIndex = 88;
        this.pressureLabel.Text = StringTable.GetText2(42941);
        // 
        // pressureDropLabel
        // 
        this.pressureDropLabel.AutoSize = true;
        this.pressureDropLabel.Location = new System.Drawing.Point(27, 261);
        this.pressureDropLabel.Name = StringTable.GetText2(42959);
        this.pressureDropLabel.Size = new System.Drawing.Size(116, 13);
        this.pressureDropLabel.TabIndex = 89;
        this.pressureDropLabel.Text = StringTable.GetText2(42978);
        // 
        // pressures
        // 
        this.pressures.AutoCompleteBehavior = AutoCompleteMode.None;
        this.pressures.AutoCompleteOrigin = AutoCompleteSource.None;
        this.pressures.BackColor = System.Drawing.Color.Transparent;
        this.pressures.BoundDataSource = null;
        this.pressures.DropDownMode = ComboBoxStyle.DropDownList;
        this.pressures.DropDownWidth = 146;
        this.pressures.AppearanceStyle = FlatStyle.Standard;
        this.pressures.FormatProvider = null;
        this.pressures.IsFormattingEnabled = true;
        this.pressures.ItemHeight = 13;
        this.pressures.Location = new System.Drawing.Point(151, 224);
        this.pressures.Margin = new Padding(3, 0, 20, 0);
        this.pressures.Name = StringTable.GetText2(3297);
        this.pressures.Padding = new Padding(2);
        this.pressures.Size = new System.Drawing.Size(150, 25);
        this.pressures.TabIndex = 90;
        // 
        // pressureDrops
        // 
        this.pressureDrops.AutoCompleteBehavior = AutoCompleteMode.None;
        this.pressureDrops.AutoCompleteOrigin = AutoCompleteSource.None;
        this.pressureDrops.BackColor = System.Drawing.Color.Transparent;
        this.pressureDrops.BoundDataSource = null;
        this.pressureDrops.DropDownMode = ComboBoxStyle.DropDownList;
        this.pressureDrops.DropDownWidth = 146;
        this.pressureDrops.AppearanceStyle = FlatStyle.Standard;
        this.pressureDrops.FormatProvider = null;
        this.pressureDrops.IsFormattingEnabled = true;
        this.pressureDrops.ItemHeight = 13;
        this.pressureDrops.Location = new System.Drawing.Point(151, 252);
        this.pressureDrops.Margin = new Padding(3, 0, 20, 0);
        this.pressureDrops.Name = StringTable.GetText2(3297);
        this.pressureDrops.Padding = new Padding(2);
        this.pressureDrops.Size = new System.Drawing.Size(150, 25);
        this.pressureDrops.TabIndex = 91;
        // 
        // shearStressLabel
        // 
        this.shearStressLabel.AutoSize = true;
        this.shearStressLabel.Location = new System.Drawing.Point(39, 603);
        this.shearStressLabel.Name = StringTable.GetText2(43001);
        this.shearStressLabel.Size = new System.Drawing.Size(104, 13);
        this.shearStressLabel.TabIndex = 92;
        this.shearStressLabel.Text = StringTable.GetText2(43018);
        // 
        // shearStresses
        // 
        this.shearStresses.AutoCompleteBehavior = AutoCompleteMode.None;
        this.shearStresses.AutoCompleteOrigin = AutoCompleteSource.None;
        this.shearStresses.BackColor = System.Drawing.Color.Transparent;
        this.shearStresses.BoundDataSource = null;
        this.shearStresses.DropDownMode = ComboBoxStyle.DropDownList;
        this.shearStresses.DropDownWidth = 146;
        this.shearStresses.AppearanceStyle = FlatStyle.Standard;
        this.shearStresses.FormatProvider = null;
        this.shearStresses.IsFormattingEnabled = true;
        this.shearStresses.ItemHeight = 13;
        this.shearStresses.Location = new System.Drawing.Point(151, 595);
        this.shearStresses.Margin = new Padding(3, 0, 20, 0);
        this.shearStresses.Name = StringTable.GetText2(3297);
        this.shearStresses.Padding = new Padding(2);
        this.shearStresses.Size = new System.Drawing.Size(150, 25);
        this.shearStresses.TabIndex = 93;
        // 
        // PressureUnitSystemControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.Name = StringTable.GetText2(43039);
        this.Size = new System.Drawing.Size(347, 726);
        this.customUOMPanel.ResumeLayout(false);
        this.customUOMPanel.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Exposes the property in the designer's property grid.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public UnitSystemKind CurrentView
    {
        get { return _currentView; }
        set
        {
            // Assigning the current value again does nothing, so visibilities are only recomputed
            // on a real change.
            if (_currentView != value)
            {
                _currentView = value;
                this.SetControlVisibilities();
            }
        }
    }

    /// <summary>
    /// Simple view hides the area, heat coefficient, mass, length and shear stress rows, each label
    /// with its list. Every other kind shows them. Controls keep their fixed locations either way.
    /// </summary>
    private void SetControlVisibilities()
    {
        if (_currentView == UnitSystemKind.Simple)
        {
            this.areaLabel.Visible = false;
            this.areas.Visible = false;
            this.heatCoefficientLabel.Visible = false;
            this.heatCoefficients.Visible = false;
            this.massLabel.Visible = false;
            this.masses.Visible = false;
            this.lengthLabel.Visible = false;
            this.lengths.Visible = false;
            this.shearStressLabel.Visible = false;
            this.shearStresses.Visible = false;
        }
        else
        {
            this.areaLabel.Visible = true;
            this.areas.Visible = true;
            this.heatCoefficientLabel.Visible = true;
            this.heatCoefficients.Visible = true;
            this.massLabel.Visible = true;
            this.masses.Visible = true;
            this.lengthLabel.Visible = true;
            this.lengths.Visible = true;
            this.shearStressLabel.Visible = true;
            this.shearStresses.Visible = true;
        }
    }

    protected override void CustomInputPanel_Load(object sender, EventArgs e)
    {
        // The base load handler runs before the three lists below are filled.
        base.CustomInputPanel_Load(sender, e);
        // Twenty items: ten absolute units, then their gauge counterparts in the same order.
        this.pressures.ItemCollection.AddRange(new object[] {
            GetHelperInstance<Pressure>(new Pressure(PressureType.BarAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilogramsPerSquareCentimeterAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilopascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MegapascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MetersOfWaterColumnAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PoundPerSquareInchAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.FeetHeadAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.TorrAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MilimeterOfMercuryAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.BarGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilogramsPerSquareCentimeterGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilopascalsGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MegapascalsGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MetersOfWaterColumnGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PascalsGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PoundPerSquareInchGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.FeetHeadGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.TorrGauge)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MilimeterOfMercuryGauge))
        });
        // Pressure drops offer only the ten absolute units.
        this.pressureDrops.ItemCollection.AddRange(new object[] {
            GetHelperInstance<Pressure>(new Pressure(PressureType.BarAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilogramsPerSquareCentimeterAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilopascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MegapascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MetersOfWaterColumnAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PoundPerSquareInchAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.FeetHeadAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.TorrAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MilimeterOfMercuryAbsolute))});
        // Shear stress uses the same ten absolute Pressure units as pressure drops.
        this.shearStresses.ItemCollection.AddRange(new object[] {
            GetHelperInstance<Pressure>(new Pressure(PressureType.BarAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilogramsPerSquareCentimeterAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.KilopascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MegapascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MetersOfWaterColumnAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PascalsAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.PoundPerSquareInchAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.FeetHeadAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.TorrAbsolute)),
            GetHelperInstance<Pressure>(new Pressure(PressureType.MilimeterOfMercuryAbsolute))});
    }

    public override void LoadUnitSystem(UnitSystem unitSystem)
    {
        base.LoadUnitSystem(unitSystem);
        // Each stored default is turned into text with Measurement.ToString and selected by that
        // text among the items added in CustomInputPanel_Load.
        SelectItem(this.shearStresses, Measurement<PressureType, Pressure>.ToString(unitSystem.DefaultShearStress));
        SelectItem(this.pressureDrops, Measurement<PressureType, Pressure>.ToString(unitSystem.DefaultPressureDrops));
        SelectItem(this.pressures, Measurement<PressureType, Pressure>.ToString(unitSystem.DefaultPressures));
    }

    protected override void SetUnits(CustomUnitSystem customUnitSystem)
    {
        // Reverse of LoadUnitSystem: each list's selection is read back as a PressureType and
        // stored on the custom unit system.
        customUnitSystem.DefaultPressures = GetSelectedEnum<PressureType>(this.pressures);
        customUnitSystem.DefaultPressureDrops = GetSelectedEnum<PressureType>(this.pressureDrops);
        customUnitSystem.DefaultShearStress = GetSelectedEnum<PressureType>(this.shearStresses);
        CustomUnitSystem cus = customUnitSystem;
        // The base call comes last, after the three pressure defaults have been assigned.
        base.SetUnits(cus);
    }
    #endregion
}
