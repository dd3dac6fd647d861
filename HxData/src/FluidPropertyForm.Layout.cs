/*
 * Keeps the fluid-property dialog's conversion tabs and heat-release controls in step with the
 * chosen fluid phase and heat-release kind. It also checks two pressures whenever the fluid combo
 * is at index 2. Both pressures are converted to psig and the operating value must be strictly
 * below the secondary one. Otherwise both inputs take error colors and the OK and Cancel buttons
 * are turned off. The heat-release layout sets which controls and grid columns show, places them
 * at fixed pixel positions and stretches the grid to fill the bulk tab.
 */
using Measurements;
using System;
using System.Drawing;
using System.Windows.Forms;

public partial class FluidPropertyForm : CustomForms.CustomInputForm
{
    private void UpdateTabsAndPressure(object sender, EventArgs e)
    {
        // Liquid keeps only the liquid tab and Vapor only the vapor tab. Any other phase shows
        // liquid, vapor and bulk in that order. Each insert or remove is guarded by Contains, so
        // calling this again adds no duplicates and removes nothing absent.
        switch (FluidState)
        {
            case FluidPhase.Liquid:
                if (!conversionTabs.TabPages.Contains(liquidTab))
                    conversionTabs.TabPages.Insert(0, liquidTab);

                if (conversionTabs.TabPages.Contains(vaporTab))
                    conversionTabs.TabPages.Remove(vaporTab);

                if (conversionTabs.TabPages.Contains(bulkTab))
                    conversionTabs.TabPages.Remove(bulkTab);

                break;

            default:
                if (FluidState == FluidPhase.Vapor)
                {
                    if (!conversionTabs.TabPages.Contains(vaporTab))
                        conversionTabs.TabPages.Insert(0, vaporTab);

                    if (conversionTabs.TabPages.Contains(liquidTab))
                        conversionTabs.TabPages.Remove(liquidTab);

                    if (conversionTabs.TabPages.Contains(bulkTab))
                        conversionTabs.TabPages.Remove(bulkTab);
                }
                else
                {
                    // Inserting at 0, then 1, then 2 rebuilds the order from any start. For
                    // example, with only the vapor tab present, liquid goes to 0, giving [liquid,
                    // vapor], and bulk goes to 2, giving [liquid, vapor, bulk].
                    if (!conversionTabs.TabPages.Contains(liquidTab))
                        conversionTabs.TabPages.Insert(0, liquidTab);

                    if (!conversionTabs.TabPages.Contains(vaporTab))
                        conversionTabs.TabPages.Insert(1, vaporTab);

                    if (!conversionTabs.TabPages.Contains(bulkTab))
                        conversionTabs.TabPages.Insert(2, bulkTab);
                }

                break;
        }

        // Any other selection falls through to reset colors and buttons, which clears an error
        // state left by an earlier pressure check.
        if (fluidCombo.SelectedIndex == 2)
        {
            var pressureWork = new Pressure(operatingPressureInput.SelectedPressureType, operatingPressureInput.Value);
            var pressureOverride = new Pressure(secondaryPressureInput.SelectedPressureType, secondaryPressureInput.Value);
            // Both values go to the same gauge unit before comparing, so inputs entered in
            // different units compare correctly.
            pressureWork.Convert(PressureType.PoundPerSquareInchGauge);
            pressureOverride.Convert(PressureType.PoundPerSquareInchGauge);

            // Equal pressures also fail. For example, 50 psig against 50 psig turns both inputs
            // red.
            if (pressureWork >= pressureOverride)
            {
                operatingPressureInput.SetErrorColors(currentUnits);
                secondaryPressureInput.SetErrorColors(currentUnits);
                // While the pair is invalid, Cancel is disabled along with OK, so neither button
                // closes the dialog until the pressures are corrected.
                okActiveButton.IsActive = false;
                cancelButton.Enabled = false;
                return;
            }

            operatingPressureInput.SetNormalColors(currentUnits);
            secondaryPressureInput.SetNormalColors(currentUnits);
            okActiveButton.IsActive = true;
            cancelButton.Enabled = true;
            return;
        }

        operatingPressureInput.SetNormalColors(currentUnits);
        secondaryPressureInput.SetNormalColors(currentUnits);
        okActiveButton.IsActive = true;
        cancelButton.Enabled = true;
    }

    private void UpdateHeatReleaseLayout(object sender, EventArgs e)
    {
        // Needs a HeatReleaseItem selected in the combo. The as-cast gives null for anything else
        // and the property read then throws.
        HeatReleaseKind kind = GetSelectedHeatReleaseKind();

        specificHeatInput.Visible = kind == HeatReleaseKind.SpecificHeat;
        temperatureLabel.Visible = kind == HeatReleaseKind.SpecificHeat;
        temperatureInput.Visible = kind == HeatReleaseKind.SpecificHeat;
        heatLabel.Visible = kind == HeatReleaseKind.MassFlow;
        massFlowInput.Visible = kind == HeatReleaseKind.MassFlow;
        // Specific heat hides the grid and only places its three inputs, returning before the grid
        // columns are looked up.
        bulkGrid.Visible = kind == HeatReleaseKind.MassFlow || kind == HeatReleaseKind.Tabulated;

        if (kind == HeatReleaseKind.SpecificHeat)
        {
            specificHeatInput.Location = new Point(31, 35);
            temperatureLabel.Location = new Point(185, 42);
            temperatureInput.Location = new Point(343, 35);
            return;
        }

        // Columns are found by header text, built from string-table text plus the unit suffix.
        // This text must match the grid's column names or the cast yields null.
        var massFlowColumn = bulkGrid.Columns[AppendUnitSuffix(StringTable.GetText2(18499))] as CustomDataGridViewTextBoxColumn;
        var tabulatedColumn = bulkGrid.Columns[AppendUnitSuffix(StringTable.GetText2(18490))] as CustomDataGridViewTextBoxColumn;

        // Exactly one of the two value columns is visible and sortable for the chosen kind.
        tabulatedColumn.Visible = kind == HeatReleaseKind.Tabulated;
        massFlowColumn.Visible = kind == HeatReleaseKind.MassFlow;
        tabulatedColumn.IsSortable = kind == HeatReleaseKind.Tabulated;
        massFlowColumn.IsSortable = kind == HeatReleaseKind.MassFlow;

        // Mass flow places an input row above the grid, so the grid starts at y 68 instead of 38.
        if (kind == HeatReleaseKind.MassFlow)
        {
            heatLabel.Location = new Point(24, 47);
            massFlowInput.Location = new Point(116, 40);
            bulkGrid.Location = new Point(6, 68);
        }
        else
        {
            bulkGrid.Location = new Point(6, 38);
        }

        // Leaves a 6-pixel margin at left, right and bottom. For example, a 400x300 tab with the
        // grid top at 68 gives a 388x226 grid.
        bulkGrid.Size = new Size(bulkTab.Width - 12, bulkTab.Height - (bulkGrid.Top + 6));
    }

    private HeatReleaseKind GetSelectedHeatReleaseKind()
    {
        return (heatReleaseCombo.SelectedItem as HeatReleaseItem).ReleaseType;
    }

    private void OnPressureOptionChanged(object sender, EventArgs e)
    {
        // Unlike the tab handler, other selections return here without resetting colors or
        // buttons.
        if (fluidCombo.SelectedIndex != 2)
            return;

        var pressureWork = new Pressure(operatingPressureInput.SelectedPressureType, operatingPressureInput.Value);
        var pressureOverride = new Pressure(secondaryPressureInput.SelectedPressureType, secondaryPressureInput.Value);
        pressureWork.Convert(PressureType.PoundPerSquareInchGauge);
        pressureOverride.Convert(PressureType.PoundPerSquareInchGauge);

        if (pressureWork >= pressureOverride)
        {
            operatingPressureInput.SetErrorColors(currentUnits);
            secondaryPressureInput.SetErrorColors(currentUnits);
            okActiveButton.IsActive = false;
            cancelButton.Enabled = false;
            return;
        }

        operatingPressureInput.SetNormalColors(currentUnits);
        secondaryPressureInput.SetNormalColors(currentUnits);
        okActiveButton.IsActive = true;
        cancelButton.Enabled = true;
    }

    private void OnPressureUnitChanged(object sender, EventArgs e)
    {
        if (fluidCombo.SelectedIndex != 2)
            return;

        // Re-runs the check on a unit change, because the new unit alters the value once converted
        // to psig.
        var pressureWork = new Pressure(operatingPressureInput.SelectedPressureType, operatingPressureInput.Value);
        var pressureOverride = new Pressure(secondaryPressureInput.SelectedPressureType, secondaryPressureInput.Value);
        pressureWork.Convert(PressureType.PoundPerSquareInchGauge);
        pressureOverride.Convert(PressureType.PoundPerSquareInchGauge);

        if (pressureWork >= pressureOverride)
        {
            operatingPressureInput.SetErrorColors(currentUnits);
            secondaryPressureInput.SetErrorColors(currentUnits);
            okActiveButton.IsActive = false;
            cancelButton.Enabled = false;
            return;
        }

        operatingPressureInput.SetNormalColors(currentUnits);
        secondaryPressureInput.SetNormalColors(currentUnits);
        okActiveButton.IsActive = true;
        cancelButton.Enabled = true;
    }

    private void HandleUnusedEvent(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the components container only on explicit disposal, then lets the base form
        // release its own resources.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
