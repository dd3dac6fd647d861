/*
 * Keeps the settings form consistent with its inputs by showing only the tab pages that fit the
 * current fluid phase, showing only the heat-release inputs and grid column that fit the chosen
 * kind, and checking inlet pressure against critical pressure. The pressure check appears in three
 * handlers. Each one blocks both the OK and Cancel buttons while the inlet pressure is not below
 * the critical pressure. The handlers read the same controls and flags, so the order in which they
 * run changes nothing.
 */
using System;
using Corner = HeatReleaseKind;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Measurements;
using Microsoft.VisualBasic;
using CustomDataGridViewTextBoxColumn = FluidPropertyForm.CustomDataGridViewTextBoxColumn;

public partial class ConversionSettingsForm : CustomForms.CustomInputForm
{
    /// <summary>
    /// Liquid keeps only the liquid tab and Vapor keeps only the vapor tab. Any other phase shows
    /// all three tabs. Pages are inserted only when missing and removed only when present, so
    /// repeated calls never duplicate a page.
    /// </summary>
    private void UpdateFormState(object sender, System.EventArgs e)
    {
        Measurements.Pressure d = default(Measurements.Pressure);
        FluidPhase i = FluidState;
        if (i == FluidPhase.Liquid)
        {
            if (!this.mainTabControl.TabPages.Contains(this.liquidTab))
            {
                this.mainTabControl.TabPages.Insert(0, this.liquidTab);
            }
            if (this.mainTabControl.TabPages.Contains(this.vaporTab))
            {
                this.mainTabControl.TabPages.Remove(this.vaporTab);
            }
            if (this.mainTabControl.TabPages.Contains(this.bulkTab))
            {
                this.mainTabControl.TabPages.Remove(this.bulkTab);
            }
        }
        else if ((this.FluidState == FluidPhase.Vapor))
        {
            if (!this.mainTabControl.TabPages.Contains(this.vaporTab))
            {
                this.mainTabControl.TabPages.Insert(0, this.vaporTab);
            }
            if (this.mainTabControl.TabPages.Contains(this.liquidTab))
            {
                this.mainTabControl.TabPages.Remove(this.liquidTab);
            }
            if (this.mainTabControl.TabPages.Contains(this.bulkTab))
            {
                this.mainTabControl.TabPages.Remove(this.bulkTab);
            }
        }
        else
        {
            // The fixed indices keep the order liquid, vapor, bulk. For example, coming from
            // Liquid with the liquid tab at 0, the vapor tab goes in at 1 and the bulk tab at 2.
            if (!this.mainTabControl.TabPages.Contains(this.liquidTab))
            {
                this.mainTabControl.TabPages.Insert(0, this.liquidTab);
            }
            if (!this.mainTabControl.TabPages.Contains(this.vaporTab))
            {
                this.mainTabControl.TabPages.Insert(1, this.vaporTab);
            }
            if (!this.mainTabControl.TabPages.Contains(this.bulkTab))
            {
                this.mainTabControl.TabPages.Insert(2, this.bulkTab);
            }
        }

        // Only pressure mode index 2 compares the two pressures. Both values are converted to psig
        // first, so inputs entered in different units are compared on one scale.
        if (this.pressureModeCombo.SelectedIndex == 2)
        {
            Measurements.Pressure c = new Measurements.Pressure(inletPressureInput.SelectedPressureType, inletPressureInput.Value);
            d = new Measurements.Pressure(criticalPressureControl.SelectedPressureType, criticalPressureControl.Value);
            c.Convert(Measurements.PressureType.PoundPerSquareInchGauge);
            d.Convert(Measurements.PressureType.PoundPerSquareInchGauge);
            // Equal values also fail. An inlet of 150 psig against a critical pressure of 150 psig
            // marks both inputs invalid.
            if (c >= d)
            {
                inletPressureInput.MarkInvalid(displayUnit);
                criticalPressureControl.MarkInvalid(displayUnit);
                okActiveButton.IsActive = false;
                cancelButton.Enabled = false;
            }
            else
            {
                inletPressureInput.MarkValid(displayUnit);
                criticalPressureControl.MarkValid(displayUnit);
                okActiveButton.IsActive = true;
                cancelButton.Enabled = true;
            }
        }
        else
        {
            // In every other mode, any invalid marking left over from mode 2 is cleared and both
            // buttons are enabled again.
            inletPressureInput.MarkValid(displayUnit);
            criticalPressureControl.MarkValid(displayUnit);
            okActiveButton.IsActive = true;
            cancelButton.Enabled = true;
        }
    }

    /// <summary>
    /// The `as` cast gives null when nothing is selected or the item is not a HeatReleaseItem, and
    /// reading ReleaseType then throws.
    /// </summary>
    private Corner GetHeatReleaseKind()
    {
        return (this.heatReleaseCombo.SelectedItem as HeatReleaseItem).ReleaseType;
    }

    private void UpdateInputVisibility(object sender, System.EventArgs e)
    {
        CustomDataGridViewTextBoxColumn massFlowColumn = default(CustomDataGridViewTextBoxColumn);
        CustomDataGridViewTextBoxColumn tableColumn = default(CustomDataGridViewTextBoxColumn);
        // Every visibility and layout choice below depends on this one kind.
        Corner j = this.GetHeatReleaseKind();

        this.specificHeatInput.Visible = (j == Corner.SpecificHeat);
        this.temperatureInput.Visible = (j == Corner.SpecificHeat);
        this.temperatureLabel.Visible = (j == Corner.SpecificHeat);
        this.massFlowLabel.Visible = (j == Corner.MassFlow);
        this.massFlowInput.Visible = (j == Corner.MassFlow);
        // The bulk grid is shared by the MassFlow and Table kinds; only its columns differ between
        // them.
        this.bulkGrid.Visible = ((j == Corner.MassFlow) || (j == Corner.Table));

        // SpecificHeat returns early, so the grid's columns and layout stay untouched while the
        // grid is hidden.
        if ((j == Corner.SpecificHeat))
        {
            this.specificHeatInput.Location = new System.Drawing.Point(31, 35);

            this.temperatureInput.Location = new System.Drawing.Point(343, 35);

            this.temperatureLabel.Location = new System.Drawing.Point(185, 42);
            return;
        }

        // The columns are found by names built from string-table entries. Each lookup must yield a
        // CustomDataGridViewTextBoxColumn, or the assignments below throw.
        massFlowColumn = (this.bulkGrid.Columns[MakeColumnName(StringTable.Get(18763))] as CustomDataGridViewTextBoxColumn);
        tableColumn = (this.bulkGrid.Columns[MakeColumnName(StringTable.Get(18754))] as CustomDataGridViewTextBoxColumn);

        // Only the column that fits the kind is shown and serialized. A kind that is neither
        // MassFlow nor Table hides and skips both columns.
        tableColumn.Visible = (j == Corner.Table);
        massFlowColumn.Visible = (j == Corner.MassFlow);
        tableColumn.SerializeEnabled = (j == Corner.Table);
        massFlowColumn.SerializeEnabled = (j == Corner.MassFlow);

        // For MassFlow, the grid sits lower, at y 68, to leave a row for the mass-flow label and
        // input; otherwise it starts at y 38.
        if ((j == Corner.MassFlow))
        {
            this.massFlowLabel.Location = new System.Drawing.Point(24, 47);
            this.massFlowInput.Location = new System.Drawing.Point(116, 40);
            this.bulkGrid.Location = new System.Drawing.Point(6, 68);
        }
        else
        {
            this.bulkGrid.Location = new System.Drawing.Point(6, 38);
        }
        // The size must be set after the location because it reads Top. The grid fills the tab
        // with a 6-pixel margin: a 400×300 tab with Top 68 gives 388×226.
        this.bulkGrid.Size = new System.Drawing.Size(this.bulkTab.Width - 12, this.bulkTab.Height - (this.bulkGrid.Top + 6));
    }

    /// <summary>
    /// Runs the same pressure check as UpdateFormState. Outside mode 2 it changes nothing, so the
    /// marks and button states stay as they were.
    /// </summary>
    private void RefreshPressureUnits(object sender, System.EventArgs e)
    {
        Measurements.Pressure d = default(Measurements.Pressure);
        int i = this.pressureModeCombo.SelectedIndex;

        if (i != 2)
        {
            return;
        }

        Measurements.Pressure c = new Measurements.Pressure(inletPressureInput.SelectedPressureType, inletPressureInput.Value);
        d = new Measurements.Pressure(criticalPressureControl.SelectedPressureType, criticalPressureControl.Value);
        c.Convert(Measurements.PressureType.PoundPerSquareInchGauge);
        d.Convert(Measurements.PressureType.PoundPerSquareInchGauge);

        if (c >= d)
        {
            inletPressureInput.MarkInvalid(displayUnit);
            criticalPressureControl.MarkInvalid(displayUnit);
            okActiveButton.IsActive = false;
            cancelButton.Enabled = false;
        }
        else
        {
            inletPressureInput.MarkValid(displayUnit);
            criticalPressureControl.MarkValid(displayUnit);
            okActiveButton.IsActive = true;
            cancelButton.Enabled = true;
        }
    }

    /// <summary>
    /// The same check again for value changes, and it likewise returns at once outside mode 2.
    /// </summary>
    private void RefreshPressureValues(object sender, System.EventArgs e)
    {
        Measurements.Pressure d = default(Measurements.Pressure);
        int i = this.pressureModeCombo.SelectedIndex;

        if (i != 2)
        {
            return;
        }

        Measurements.Pressure c = new Measurements.Pressure(inletPressureInput.SelectedPressureType, inletPressureInput.Value);
        d = new Measurements.Pressure(criticalPressureControl.SelectedPressureType, criticalPressureControl.Value);
        c.Convert(Measurements.PressureType.PoundPerSquareInchGauge);
        d.Convert(Measurements.PressureType.PoundPerSquareInchGauge);

        if (c >= d)
        {
            inletPressureInput.MarkInvalid(displayUnit);
            criticalPressureControl.MarkInvalid(displayUnit);
            okActiveButton.IsActive = false;
            cancelButton.Enabled = false;
        }
        else
        {
            inletPressureInput.MarkValid(displayUnit);
            criticalPressureControl.MarkValid(displayUnit);
            okActiveButton.IsActive = true;
            cancelButton.Enabled = true;
        }
    }

    private void HandleNoOp(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// The components container is disposed only when disposing is true, which means the call came
    /// through Dispose and not a finalizer. The base class then releases the form's own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
}
