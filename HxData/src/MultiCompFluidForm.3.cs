/*
 * Computes and shows per-temperature property results for a multi-component fluid in a grid, and
 * decides which grid columns are visible. GetFluidPropertyResult turns one temperature and
 * vapor-fraction point into a FluidPropertyResult of formatted strings. It fills only the liquid,
 * vapor or bulk fields whose temperature range, relative to the fluid's dew and bubble
 * temperatures, contains that point. The column-visibility methods read the shared currentFluid
 * field and find each column by the name StringTable.GetText2 returns for a numeric key. Event
 * handlers check the interval input before refreshing results, reset the form, and label rows in
 * the row header.
 */
using System;
using System.Windows.Forms;
using CustomCommon.Conversion;
using CustomForms;
using Fluids;
using IxdeTec;
using Measurements;
using Measurements.UnitSystems;

public partial class MultiCompFluidForm : CustomInputForm
{

    #region Constructor & Destructor

    /// <summary>
    /// Releases the component container only on an explicit dispose (disposing true), then always
    /// lets the base form release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (componentContainer != null))
        {
            componentContainer.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Text keys of the liquid and vapor property columns, which UpdateResultColumns shows or hides
    /// as two groups; each key's GetText2 text is the column name.
    /// </summary>
    private static readonly int[] LiquidColumnIds = { 40053, 40070, 40089, 40110 };
    private static readonly int[] VaporColumnIds = { 40132, 40149, 40168, 40189 };

    /// <summary>
    /// Returns display strings: properties are rounded to 3 decimals, vapor fractions to
    /// roundVaporQuality decimals. TempC and PhFrac keep unrounded numbers. Any field not set by a
    /// branch below keeps the value FluidPropertyResult starts with.
    /// </summary>
    private static FluidPropertyResult GetFluidPropertyResult(IMultiCompFluid fluid, UnitSystem unitSystem, Temperature temp, VaporFraction phFrac, bool dewOrBub, int roundVaporQuality)
    {
        // Example: format "n3" with Math.Round(998.20715, 3) gives 998.207 and prints "998.207",
        // with group separators as the current culture sets them.
        int roundProperties = 3;
        string numberFormat = "n" + roundProperties;
        string numberFormat2 = "n" + roundVaporQuality;

        Temperature dew = ((FluidProperties)fluid).GetDewTemperature();
        Temperature bub = ((FluidProperties)fluid).GetBubTemperature();

        FluidPropertyResult fpRes = new FluidPropertyResult();

        fpRes.TempC = temp.Convert(TemperatureType.Celsius);
        fpRes.Temperature = Math.Round(temp.Convert(unitSystem.DefaultTemperature), roundProperties).ToString(numberFormat);
        fpRes.IsDewOrBub = dewOrBub;

        // The molar fraction is rounded and then formatted, but the mass fraction is only
        // formatted; the "n" format also limits it to roundVaporQuality decimals.
        fpRes.MolarVaporFraction = Math.Round(phFrac.Convert(VaporFractionType.Molar, fluid), roundVaporQuality).ToString(numberFormat2);
        fpRes.MassVaporFraction = phFrac.Convert(VaporFractionType.Mass, fluid).ToString(numberFormat2);
        fpRes.PhFrac = phFrac.Convert(VaporFractionType.Molar, fluid);
        fpRes.SurfaceTension = fluid.GetSurfaceTension(temp, phFrac).ToString(numberFormat);

        // Enthalpy is only computed for fluids not flagged single-phase. Latent heat is added only
        // when the temperature lies in the same dew-to-bubble range used for the bulk values.
        if (!fluid.IsSinglePhase)
        {
            FluidPropertySet enthalpy = fluid.GetEnthalpy(temp, phFrac);
            fpRes.Enthalpy = Math.Round(enthalpy.MassBasedTotal.Convert(unitSystem.DefaultSpecificHeat), roundProperties).ToString(numberFormat);

            if (temp >= dew && temp <= bub)
            {
                fpRes.LatentHeat = Math.Round(enthalpy.MassBasedLatent.Convert(unitSystem.DefaultSpecificHeat), roundProperties).ToString(numberFormat);
            }
        }

        // Bulk values need dew <= temp <= bub, both ends included.
        if (temp >= dew && temp <= bub)
        {
            fpRes.BulkDensity = Math.Round(fluid.GetDensity(
                temp, phFrac).Bulk.Convert(unitSystem.DefaultDensity), roundProperties).ToString(numberFormat);
            fpRes.BulkHeatCapacity = Math.Round(fluid.GetSpecificHeat(
                temp, phFrac).Bulk.Convert(unitSystem.DefaultSpecificHeat), roundProperties).ToString(numberFormat);
            fpRes.BulkThermalCond = Math.Round(fluid.GetThermalConductivity(
                temp, phFrac).Bulk.Convert(unitSystem.DefaultThermalConductivity), roundProperties).ToString(numberFormat);
            fpRes.BulkViscosity = Math.Round(fluid.GetViscosity(
                temp, phFrac).Bulk.Convert(unitSystem.DefaultViscosity), roundProperties).ToString(numberFormat);
        }

        // Liquid values are set at or below the bubble temperature. Vapor values below are set at
        // or above the dew temperature, so a point equal to both gets both sets.
        if (temp <= bub)
        {
            fpRes.LiqDensity = Math.Round(
                fluid.GetDensity(temp, phFrac).Liq.Convert(unitSystem.DefaultDensity), roundProperties).ToString(numberFormat);
            fpRes.LiqThermalCond = Math.Round(
                fluid.GetThermalConductivity(temp, phFrac).Liq.Convert(unitSystem.DefaultThermalConductivity), roundProperties).ToString(numberFormat);
            fpRes.LiqHeatCapacity = Math.Round(
                fluid.GetSpecificHeat(temp, phFrac).Liq.Convert(unitSystem.DefaultSpecificHeat), roundProperties).ToString(numberFormat);
            fpRes.LiqViscosity = Math.Round(
                fluid.GetViscosity(temp, phFrac).Liq.Convert(unitSystem.DefaultViscosity), roundProperties).ToString(numberFormat);
        }

        if (temp >= dew)
        {
            fpRes.VapDensity = Math.Round(fluid.GetDensity(
                temp, phFrac).Vap.Convert(unitSystem.DefaultDensity), roundProperties).ToString(numberFormat);
            fpRes.VapHeatCapacity = Math.Round(fluid.GetSpecificHeat(
                temp, phFrac).Vap.Convert(unitSystem.DefaultSpecificHeat), roundProperties).ToString(numberFormat);
            fpRes.VapThermalCond = Math.Round(fluid.GetThermalConductivity(
                temp, phFrac).Vap.Convert(unitSystem.DefaultThermalConductivity), roundProperties).ToString(numberFormat);
            fpRes.VapViscosity = Math.Round(fluid.GetViscosity(
                temp, phFrac).Vap.Convert(unitSystem.DefaultViscosity), roundProperties).ToString(numberFormat);
        }

        // Above the bubble temperature the surface tension set earlier is blanked, so its cell
        // shows empty.
        if (temp > bub)
        {
            fpRes.SurfaceTension = string.Empty;
        }

        return fpRes;

    }

    /// <summary>
    /// The four columns follow enableCheck, but a single-phase fluid hides them whatever the
    /// checkbox says. With no fluid loaded, the checkbox alone decides.
    /// </summary>
    private void UpdateColumnVisibility()
    {
        bool visible = this.enableCheck.Checked;
        if (this.currentFluid != null && this.currentFluid.IsSinglePhase)
        {
            visible = false;
        }

        this.resultsGrid.Columns[StringTable.GetText2(39970)].Visible = visible;
        this.resultsGrid.Columns[StringTable.GetText2(39988)].Visible = visible;
        this.resultsGrid.Columns[StringTable.GetText2(40008)].Visible = visible;
        this.resultsGrid.Columns[StringTable.GetText2(40030)].Visible = visible;
    }

    /// <summary>
    /// For a single-phase fluid, each column group follows its validity flag. Otherwise, including
    /// when no fluid is loaded, every liquid and vapor column is shown.
    /// </summary>
    private void UpdateResultColumns()
    {
        if (this.currentFluid != null && this.currentFluid.IsSinglePhase)
        {
            foreach (int id in LiquidColumnIds)
            {
                this.resultsGrid.Columns[StringTable.GetText2(id)].Visible = this.currentFluid.IsLiquidPropsValid;
            }
            foreach (int id in VaporColumnIds)
            {
                this.resultsGrid.Columns[StringTable.GetText2(id)].Visible = this.currentFluid.IsVaporPropsValid;
            }
        }
        else
        {
            foreach (int id in LiquidColumnIds)
            {
                this.resultsGrid.Columns[StringTable.GetText2(id)].Visible = true;
            }
            foreach (int id in VaporColumnIds)
            {
                this.resultsGrid.Columns[StringTable.GetText2(id)].Visible = true;
            }
        }

        // The two-phase and surface-tension columns follow the fluid's flags and are hidden when
        // no fluid is loaded.
        if (this.currentFluid != null)
        {
            this.resultsGrid.Columns[StringTable.GetText2(40211)].Visible = this.currentFluid.IsTwoPhase;
            this.resultsGrid.Columns[StringTable.GetText2(40226)].Visible = this.currentFluid.IsTwoPhase;
            this.resultsGrid.Columns[StringTable.GetText2(40243)].Visible = this.currentFluid.HasSurfaceTension;
        }
        else
        {
            this.resultsGrid.Columns[StringTable.GetText2(40243)].Visible = false;
            this.resultsGrid.Columns[StringTable.GetText2(40211)].Visible = false;
            this.resultsGrid.Columns[StringTable.GetText2(40226)].Visible = false;
        }

        // The "is" test is false for null, so this column is shown only for a loaded
        // MultiCompFluidRaw.
        this.resultsGrid.Columns[StringTable.GetText2(40264)].Visible = this.currentFluid is MultiCompFluidRaw;
    }

    #endregion

    #region Events

    void OnShowColumnsChanged(object sender, EventArgs e)
    {
        this.UpdateColumnVisibility();
    }

    /// <summary>
    /// When countModeRadio is checked, the interval needs non-empty text and a closed value above 0
    /// in Celsius. Any other interval shows an error and does not refresh. In the other mode,
    /// results refresh without any check.
    /// </summary>
    void ValidateInterval(object sender, EventArgs e)
    {
        TemperatureInterval dewBubTempInterval = this.intervalControl.SelectedItem as TemperatureInterval;
        if (this.countModeRadio.Checked == true)
        {
            if (this.intervalControl.Text.Length > 0)
            {
                if (dewBubTempInterval.IsValueOpen == false && dewBubTempInterval.Convert(TemperatureIntervalType.Celsius) > 0)
                {
                    RefreshResults(currentFluid);
                }
                else
                {
                    MessageBox.Show("Invalid temperature interval.", "Error");
                }
            }
            else
            {
                MessageBox.Show("Invalid temperature interval.", "Error");
            }
        }
        else
        {
            RefreshResults(currentFluid);
        }

    }

    /// <summary>
    /// Each radio button enables one input, so the two inputs switch together whenever the mode
    /// changes.
    /// </summary>
    private void UpdateIntervalControls(object sender, EventArgs e)
    {
        this.pointCountInput.Enabled = this.intervalModeRadio.Checked;
        this.intervalControl.InputEnabled = this.countModeRadio.Checked;
    }

    /// <summary>
    /// Gives focus to the sender when it is a Control; any other sender is ignored.
    /// </summary>
    private void FocusSender(object sender, EventArgs e)
    {
        if (sender is Control)
        {
            (sender as Control).Focus();
        }
    }

    /// <summary>
    /// Unloads the current fluid first via LoadFluid2(null), then clears the text inputs and the
    /// component list. It restores the defaults for the CE group, the unit radio, both package
    /// boxes and the input box.
    /// </summary>
    private void ClearInputs(object sender, EventArgs e)
    {
        this.LoadFluid2(null);

        this.fluidNameBox.Clear();

        this.pressureInput.Text = string.Empty;
        this.maxTempControl.Text = string.Empty;
        this.maxTemperatureInput.Text = string.Empty;

        this.components.Clear();

        this.ceGroupSource.SelectedEntry = CeFluidGroup.NonDangerousMedia;

        this.defaultUnitRadio.Checked = true;

        this.liquidPackageBox.Text = StringTable.GetText2(40288);
        this.vaporPackageBox.Text = StringTable.GetText2(40288);
        this.inputTextBox.Text = StringTable.GetText2(40311);
    }

    /// <summary>
    /// The column binds to dataPropName but is named with ReportHelpers.WithSuffix of it. A null or
    /// empty format leaves the default cell style format unchanged.
    /// </summary>
    private static AutoCompleteTextBoxColumn CreateColumn(
        string dataPropName,
        string headerText,
        bool visible,
        string format,
        bool readOnly)
    {
        AutoCompleteTextBoxColumn col;
        var dgvColumn = new AutoCompleteTextBoxColumn();
        {
            col = dgvColumn;
            col.DataPropertyName = dataPropName;
            col.Name = ReportHelpers.WithSuffix(dataPropName);
            col.Visible = visible;
            col.HeaderText = headerText;

            if (!string.IsNullOrEmpty(format))
            {
                col.DefaultCellStyle.Format = format;
            }

            col.ReadOnly = readOnly;
        }
        return dgvColumn;
    }

    /// <summary>
    /// Runs for every formatted cell, so each row's header is rewritten repeatedly. Rows whose
    /// bound result is flagged IsDewOrBub get the text for key 40317, and the rest get an empty
    /// header.
    /// </summary>
    private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        FluidPropertyResult temp = resultsGrid.Rows[e.RowIndex].DataBoundItem as FluidPropertyResult;
        if (temp.IsDewOrBub)
        {
            resultsGrid.Rows[e.RowIndex].HeaderCell.Value = StringTable.GetText2(40317);
        }
        else
        {
            resultsGrid.Rows[e.RowIndex].HeaderCell.Value = string.Empty;
        }

    }

    #endregion

}
