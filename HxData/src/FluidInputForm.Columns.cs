/*
 * Holds the helper logic for a fluid property form: it resets the inputs, checks the temperature
 * interval before filling the results grid, and turns each temperature point into a row of
 * formatted strings. GetFluidPropertyResult builds one row: each value is converted to the unit
 * system's default unit, rounded and formatted as text. Which value groups are filled depends on
 * where the temperature sits against the dew and bubble temperatures. Column visibility depends on
 * the multiCompFluid field, so UpdateColumnVisibility and UpdatePropertyColumns must run again
 * whenever that fluid or the show-properties check changes.
 */
using System;
using System.Windows.Forms;
using Fluids;
using Measurements;
using IxdeTec;

public partial class FluidInputForm : CustomForms.CustomInputForm
{

    #region Form Construction

    /// <summary>
    /// Releases componentContainer only on an explicit dispose (disposing true), then always passes
    /// on to the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (componentContainer != null)
            {
                componentContainer.Dispose();
            }
            
        }

        base.Dispose(disposing);
    }

    #endregion

    #region Static Methods

    /// <summary>
    /// Properties whose temperature test fails are left unassigned. For example, a temperature
    /// below the dew temperature but not above the bubble temperature fills only the liquid group.
    /// Every reading is fetched again from the fluid for each property.
    /// </summary>
    private static FluidPropertyResult GetFluidPropertyResult(IMultiCompFluid fluid, Measurements.UnitSystems.UnitSystem unitSystem, Temperature temp,
        VaporFraction phFrac, bool dewOrBub, int roundVaporQuality)
    {
        const int decimals = 3;
        // "n" formats add group separators, so 1234.5 with three decimals gives "1,234.500" in an
        // invariant-style culture. The vapour fractions use roundVaporQuality digits instead.
        string format = string.Concat("n", decimals), format2 = string.Concat("n", roundVaporQuality);
        double temperature;
        Temperature dewTemp, bubTemp;
        FluidPropertyResult result = new FluidPropertyResult();
        result.IsDewOrBub = dewOrBub;
        result.TempC = temp.Convert(TemperatureType.Celsius);
        result.PhFrac = phFrac.Convert(VaporFractionType.Molar, fluid);
        // The molar fraction is rounded before it is formatted. The mass fraction is only
        // formatted, and the format rounds it to the same digits for display.
        result.MolarVaporFraction = Math.Round(phFrac.Convert(VaporFractionType.Molar, fluid), roundVaporQuality).ToString(format2);
        result.MassVaporFraction = phFrac.Convert(VaporFractionType.Mass, fluid).ToString(format2);
        dewTemp = fluid.GetDewTemperature();
        bubTemp = fluid.GetBubTemperature();
        // Surface tension is computed for every row here, but it is blanked further down when the
        // temperature is above the bubble temperature.
        result.SurfaceTension = fluid.GetSurfaceTension(temp, phFrac).ToString(format);
        // The displayed temperature is rounded to three decimals in the unit system's default
        // unit, while TempC keeps the unrounded Celsius value.
        temperature = Math.Round(temp.Convert(unitSystem.DefaultTemperature), decimals);
        var txtTemp = temperature.ToString(format);
        result.Temperature = txtTemp;
        // Enthalpy is only filled for fluids that are not single-phase. Latent heat also needs the
        // temperature inside the dew–bubble range, with both ends included.
        if (!fluid.IsSinglePhase)
        {
            LatentHeatProfile enthalpyResult = fluid.GetEnthalpy(temp, phFrac);
            result.Enthalpy = Math.Round(enthalpyResult.FinalHeat.Convert(unitSystem.DefaultSpecificHeat), decimals).ToString(format);
            if (temp >= dewTemp && temp <= bubTemp)
            {
                result.LatentHeat = Math.Round(enthalpyResult.HeatDelta.Convert(unitSystem.DefaultSpecificHeat),
                decimals).ToString(format);
            }
        }
        // Bulk values need the temperature inside both limits, with both ends included.
        // Liquid values need it at or below the bubble temperature, and vapour values
        // at or above the dew temperature. A row can therefore carry any mix of the three groups.
        if (temp >= dewTemp && temp <= bubTemp)
        {
            result.BulkDensity = Math.Round(fluid.GetDensity(temp, phFrac).Bulk.Convert(unitSystem.DefaultDensity), decimals).ToString(format);
            result.BulkHeatCapacity = Math.Round(fluid.GetSpecificHeat(temp, phFrac).Bulk.Convert(unitSystem.DefaultSpecificHeat), decimals).ToString(format);
            result.BulkThermalCond = Math.Round(fluid.GetThermalConductivity(temp, phFrac).Bulk.Convert(unitSystem.DefaultThermalConductivity), decimals).ToString(format);
            result.BulkViscosity = Math.Round(fluid.GetViscosity(temp, phFrac).Bulk.Convert(unitSystem.DefaultViscosity), decimals).ToString(format);
        }
        if (temp <= bubTemp)
        {
            result.LiqDensity = Math.Round(fluid.GetDensity(temp, phFrac).Liquid.Convert(unitSystem.DefaultDensity), decimals).ToString(format);
            result.LiqHeatCapacity = Math.Round(fluid.GetSpecificHeat(temp, phFrac).Liquid.Convert(unitSystem.DefaultSpecificHeat), decimals).ToString(format);
            result.LiqThermalCond = Math.Round(fluid.GetThermalConductivity(temp, phFrac).Liquid.Convert(unitSystem.DefaultThermalConductivity), decimals).ToString(format);
            result.LiqViscosity = Math.Round(fluid.GetViscosity(temp, phFrac).Liquid.Convert(unitSystem.DefaultViscosity), decimals).ToString(format);
        }
        if (temp >= dewTemp)
        {
            result.VapDensity = Math.Round(fluid.GetDensity(temp, phFrac).Vapor.Convert(unitSystem.DefaultDensity), decimals).ToString(format);
            result.VapHeatCapacity = Math.Round(fluid.GetSpecificHeat(temp, phFrac).Vapor.Convert(unitSystem.DefaultSpecificHeat), decimals).ToString(format);
            result.VapThermalCond = Math.Round(fluid.GetThermalConductivity(temp, phFrac).Vapor.Convert(unitSystem.DefaultThermalConductivity), decimals).ToString(format);
            result.VapViscosity = Math.Round(fluid.GetViscosity(temp, phFrac).Vapor.Convert(unitSystem.DefaultViscosity), decimals).ToString(format);
        }
        // Uses a strict comparison, so a temperature exactly at the bubble temperature keeps its
        // surface tension.
        if (temp > bubTemp)
        {
            result.SurfaceTension = string.Empty;
        }
        return result;
    }

    /// <summary>
    /// The column Name gets a suffix from GridHelpers.WithSuffix while DataPropertyName keeps the
    /// plain property name, so lookups by column name must use the suffixed form. A null or empty
    /// format leaves the default cell style unchanged.
    /// </summary>
    private static AutoCompleteTextBoxColumn CreateColumn(string propertyName, string headerText, bool visible, string format, bool readOnly)
    {
        var column = new AutoCompleteTextBoxColumn();
        column.Name = GridHelpers.WithSuffix(propertyName);
        column.DataPropertyName = propertyName;
        column.HeaderText = headerText;
        column.Visible = visible;
        column.ReadOnly = readOnly;
        if (!string.IsNullOrEmpty(format))
            column.DefaultCellStyle.Format = format;
        return column;
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Both controls follow the current radio states rather than the sender, so this handler can be
    /// wired to either radio button.
    /// </summary>
    private void UpdateIntervalControls(object sender, EventArgs e)
    {
        intervalInput.Enabled = intervalRadio.Checked;
        intervalInput2.IsEditable = countRadio.Checked;
    }

    private void OnShowPropsChanged(object sender, EventArgs e)
    {
        UpdateColumnVisibility();
    }

    /// <summary>
    /// Senders that are not controls are ignored.
    /// </summary>
    private void FocusControl(object sender, System.EventArgs e)
    {
        if (sender is Control)
            ((Control)sender).Focus();
    }

    /// <summary>
    /// Clears the fluid first through ApplyFluid; the cast gives the null argument the fluid
    /// interface type. It then empties the text inputs and component list and restores the default
    /// group, radio choice and text-box texts.
    /// </summary>
    private void ResetForm(object sender, EventArgs e)
    {
        ApplyFluid((IMultiCompFluid)null);
        fluidNameBox.Clear();

        pressure.Text = string.Empty;
        minTemperature.Text = string.Empty;
        maxTemperature.Text = string.Empty;

        components.Clear();

        fluidGroupSelector.SelectedItem = Fluids.CeFluidGroup.NonDangerousMedia;

        defaultRadio.Checked = true;

        liquidPackageBox.Text = StringTable.tne(40699);
        vaporPackageBox.Text = StringTable.tne(40699);
        temperatureTextBox.Text = StringTable.tne(40722);
    }

    /// <summary>
    /// Each formatting event sets the header explicitly, marking dew/bubble rows and blanking the
    /// rest, so a row never keeps a header left from earlier data.
    /// </summary>
    private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        var row = resultsGrid.Rows[e.RowIndex].DataBoundItem as FluidPropertyResult;
        if (row.IsDewOrBub)
            resultsGrid.Rows[e.RowIndex].HeaderCell.Value = StringTable.tne(40728);
        else
            resultsGrid.Rows[e.RowIndex].HeaderCell.Value = string.Empty;
    }

    #endregion

    #region Non-Public Methods

    /// <summary>
    /// The interval is only checked when counting mode is on. Empty text, an open value or a
    /// Celsius interval of zero or less (for example -5) shows an error and skips the calculation.
    /// Otherwise the grid is filled for the current multiCompFluid.
    /// </summary>
    private void ValidateAndCalculate(object sender, System.EventArgs e)
    {
        var ti = intervalInput2.SelectedItem as TemperatureInterval;
        if (countRadio.Checked && (intervalInput2.Text.Length <= 0 || ti.IsValueOpen || ti.Convert(TemperatureIntervalType.Celsius) <= 0))
            MessageBox.Show("Temperature interval must be a nonzero number!", "Temperature Interval Error");
        else FillResultsGrid(multiCompFluid);
    }

    /// <summary>
    /// These four columns follow the check box, but are always hidden for a single-phase fluid.
    /// With no fluid loaded they follow the check box alone.
    /// </summary>
    private void UpdateColumnVisibility()
    {
        bool visible = showPropsCheck.Checked;
        if (multiCompFluid != null && multiCompFluid.IsSinglePhase)
            visible = false;
        resultsGrid.Columns[StringTable.tne(40381)].Visible = visible;
        resultsGrid.Columns[StringTable.tne(40399)].Visible = visible;
        resultsGrid.Columns[StringTable.tne(40419)].Visible = visible;
        resultsGrid.Columns[StringTable.tne(40441)].Visible = visible;
    }

    /// <summary>
    /// For a single-phase fluid, the first four columns follow IsLiquidPropsValid and the next four
    /// follow IsVaporPropsValid. For a multi-phase fluid or no fluid, all eight are shown.
    /// </summary>
    private void UpdatePropertyColumns()
    {
        if (multiCompFluid != null && multiCompFluid.IsSinglePhase)
        {
            resultsGrid.Columns[StringTable.tne(40464)].Visible = multiCompFluid.IsLiquidPropsValid;
            resultsGrid.Columns[StringTable.tne(40481)].Visible = multiCompFluid.IsLiquidPropsValid;
            resultsGrid.Columns[StringTable.tne(40500)].Visible = multiCompFluid.IsLiquidPropsValid;
            resultsGrid.Columns[StringTable.tne(40521)].Visible = multiCompFluid.IsLiquidPropsValid;
            resultsGrid.Columns[StringTable.tne(40543)].Visible = multiCompFluid.IsVaporPropsValid;
            resultsGrid.Columns[StringTable.tne(40560)].Visible = multiCompFluid.IsVaporPropsValid;
            resultsGrid.Columns[StringTable.tne(40579)].Visible = multiCompFluid.IsVaporPropsValid;
            resultsGrid.Columns[StringTable.tne(40600)].Visible = multiCompFluid.IsVaporPropsValid;
        }
        else
        {
            resultsGrid.Columns[StringTable.tne(40464)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40481)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40500)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40521)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40543)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40560)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40579)].Visible = true;
            resultsGrid.Columns[StringTable.tne(40600)].Visible = true;
        }

        // Two columns follow IsTwoPhase and one follows HasSurfaceTension. All three are hidden
        // when no fluid is loaded.
        if (multiCompFluid != null)
        {
            resultsGrid.Columns[StringTable.tne(40622)].Visible = multiCompFluid.IsTwoPhase;
            resultsGrid.Columns[StringTable.tne(40637)].Visible = multiCompFluid.IsTwoPhase;
            resultsGrid.Columns[StringTable.tne(40654)].Visible = multiCompFluid.HasSurfaceTension;
        }
        else
        {
            resultsGrid.Columns[StringTable.tne(40654)].Visible = false;
            resultsGrid.Columns[StringTable.tne(40622)].Visible = false;
            resultsGrid.Columns[StringTable.tne(40637)].Visible = false;
        }

        // This column is shown only when the fluid is a MultiCompFluidRaw instance; a null fluid
        // hides it.
        if (multiCompFluid is Fluids.MultiCompFluidRaw) resultsGrid.Columns[StringTable.tne(40675)].Visible = true;
        else resultsGrid.Columns[StringTable.tne(40675)].Visible = false;
    }

    #endregion

}
