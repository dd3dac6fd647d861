/*
 * Moves a custom fluid definition between this form's controls and a CustomFluid object.
 * GetCustomFluid reads the name, notes, group and pressures, then turns the rows of the liquid,
 * vapor and bulk grids into measurement objects tagged with the unit chosen on each column.
 * PopulateControls goes the other way: it fills the simple controls, then
 * PopulateControlsBasedOnPhase works out the phase, refills the grids' binding lists and sets the
 * heat-release inputs. The convertToUOMOnGUI flag decides between two paths: convert stored values
 * into the units already shown, or first switch columns and inputs to the stored units.
 */
using System;
using Corner = HeatReleaseKind;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using IxdeTec;
using CustomForms;
using Fluids;
using System.ComponentModel;
using Measurements;
using CustomCommon.Conversion;
using MeasurementDataGridViewTextBoxColumn = FluidPropertyForm.MeasurementDataGridViewTextBoxColumn;

public partial class ConversionSettingsForm : CustomInputForm
{
    /// <summary>
    /// Which lists get filled depends on FluidState. The liquid grid is read for Liquid or
    /// TwoPhase, and the vapor grid for Vapor or TwoPhase. A two-phase fluid also gets either bulk
    /// rows or a latent heat with a phase-change temperature, depending on the selected heat
    /// release kind.
    /// </summary>
    private CustomFluid GetCustomFluid()
    {
        // The selected group item must be a CeFluidGroupItem; otherwise the as cast yields null
        // and reading CeFluidGroup throws.
        CustomFluid fluid = new CustomFluid
        {
            Name = this.fluidNameBox.Text,
            Comment = this.notesTextBox.Text,
            CeFluidGroup = (this.fluidGroupBox.SelectedItem as CeFluidGroupItem).CeFluidGroup,
            OperatingPressure = this.inletPressureInput.SelectedPressure,
            PsuedoCriticalPressure = this.criticalPressureControl.SelectedPressure
        };

        if (FluidState == FluidPhase.Liquid || FluidState == FluidPhase.TwoPhase)
            fluid.LiquidProperties.AddRange(GetFluidProperties(this.liquidGrid));
        if (FluidState == FluidPhase.Vapor || FluidState == FluidPhase.TwoPhase)
            fluid.VaporProperties.AddRange(GetFluidProperties(this.vaporGrid));
        // A single-phase fluid is returned here, so its heat-release fields stay at whatever
        // CustomFluid sets by default.
        if (FluidState != FluidPhase.TwoPhase)
            return fluid;

        Corner heatReleaseKind = GetHeatReleaseKind();
        // These two kinds describe heat release as a table of bulk rows; every other kind uses one
        // latent heat and one phase-change temperature.
        if (heatReleaseKind == Corner.ANDT || heatReleaseKind == Corner.NTUDischargePressureANDHeat)
        {
            fluid.BulkProperties.AddRange(GetBulkProperties(this.bulkGrid));
            // Only the discharge-pressure kind also stores the mass flow used for total duty.
            if (heatReleaseKind == Corner.NTUDischargePressureANDHeat)
                fluid.TotalDutyFromInletMassFlow = this.massFlowInput.SelectedMassFlow;
        }
        else
        {
            // Boxing and then using an as cast means a SelectedHeat that is not a LatentHeat gives
            // null here instead of throwing.
            fluid.LatentHeatOfVaporization = (object)this.specificHeatInput.SelectedHeat as LatentHeat;
            fluid.PhaseChangeTemperature = this.temperatureInput.SelectedTemperature;
        }
        return fluid;
    }
    /// <summary>
    /// Each unit is read once from its column, and every bound row is wrapped in measurement
    /// objects tagged with that unit. The numbers are labelled with the unit, not converted. For
    /// example, a TS column set to Celsius with a row temperature of 40 yields Temperature(Celsius,
    /// 40).
    /// </summary>
    private IEnumerable<CustomBulkFluidProperty> GetBulkProperties(DataGridView dataGridView)
    {
        TemperatureType tUnit = (TemperatureType)(dataGridView.Columns[MakeColumnName("TS")] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        LatentHeatType hUnit = (LatentHeatType)(dataGridView.Columns[MakeColumnName("HVUnit")] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        HeatUnitType qConvert = (HeatUnitType)(dataGridView.Columns[MakeColumnName("Q")] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        List<CustomBulkFluidProperty> bulkFluidProperties = new List<CustomBulkFluidProperty>();
        // The grid must be bound to a sequence of BulkProperty; otherwise the as cast gives null
        // and the foreach throws.
        IEnumerable<BulkProperty> gridBulkFluidProperties = dataGridView.DataSource as IEnumerable<BulkProperty>;
        foreach (var property in gridBulkFluidProperties)
        {
            bulkFluidProperties.Add
            (
                new CustomBulkFluidProperty
                {
                    Enthalpy = new LatentHeat(hUnit, property.Enthalpy),
                    Temperature = new Temperature(tUnit, property.Temperature),
                    MassVaporQuality = property.MassVaporQuality,
                    MolarVaporQuality = property.MolarVaporQuality,
                    Heatload = new HeatUnit(qConvert, property.Heatload)
                }
            );
        }
        return bulkFluidProperties;
    }
    /// <summary>
    /// This works like GetBulkProperties but for liquid or vapor grids. The column names here are
    /// fixed strings, while the bulk columns are found through MakeColumnName.
    /// </summary>
    private List<CustomFluidProperty> GetFluidProperties(DataGridView dataGridView)
    {
        TemperatureType tUnit = (TemperatureType)(dataGridView.Columns["gydTemperature"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        DensityType dUnit = (DensityType)(dataGridView.Columns["gydDensity"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        ViscosityType vUnit = (ViscosityType)(dataGridView.Columns["gydViscosity"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        SpecificHeatType sUnit = (SpecificHeatType)(dataGridView.Columns["gydSpecificHeat"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        ThermalConductivityType cUnit = (ThermalConductivityType)(dataGridView.Columns["gydThermalCond"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
        List<CustomFluidProperty> fluidProperties = new List<CustomFluidProperty>();
        // The DataSource must be a sequence of FluidProperty, or the loop below throws on null.
        IEnumerable<FluidProperty> gridFluidProperties = dataGridView.DataSource as IEnumerable<FluidProperty>;
        foreach (var property in gridFluidProperties)
        {
            fluidProperties.Add
            (
                new CustomFluidProperty
                (
                    new Temperature(tUnit, property.Temperature),
                    new Density(dUnit, property.Density),
                    new SpecificHeat(sUnit, property.SpecificHeat),
                    new ThermalConductivity(cUnit, property.ThermalConductivity),
                    new Viscosity(vUnit, property.Viscosity)            
                )
            );
        }
        return fluidProperties;
    }

    /// <summary>
    /// With convertToUOMOnGUI true, the critical pressure control keeps its current unit and gets
    /// the number converted into it. With false, it takes the stored pressure unit and all.
    /// </summary>
    private void PopulateControls(CustomFluid fluid, bool convertToUOMOnGUI = true)
    {
        this.fluidNameBox.Text = fluid.Name;
        this.fluidGroupBox.SelectedItem = fluid.CeFluidGroup;
        this.inletPressureInput.SelectedPressure = fluid.OperatingPressure;
        notesTextBox.Text = fluid.Comment;
        if (convertToUOMOnGUI)
        {
            this.criticalPressureControl.Value = fluid.CritialPressure.Convert(this.criticalPressureControl.SelectedPressureType);
        }
        else
        {
            this.criticalPressureControl.SelectedPressure = fluid.CritialPressure;
        }

        // Phase-specific controls are filled last, after the shared fields are set.
        PopulateControlsBasedOnPhase(fluid, convertToUOMOnGUI);
    }

    private void PopulateControlsBasedOnPhase(CustomFluid fluid, bool convertToUOMOnGUI = true)
    {
        // A fluid that is not two-phase counts as Vapor when it has any vapor rows and as Liquid
        // otherwise, so a fluid with no rows at all shows as liquid.
        bool isTwoPhase = fluid.IsTwoPhase;
        this.FluidState = isTwoPhase == false
            ? fluid.VaporProperties.Count > 0
                ? FluidPhase.Vapor
                : FluidPhase.Liquid
            : FluidPhase.TwoPhase;

        // Both grids are always refilled, and each call clears its list first, so an empty list
        // leaves that grid empty instead of keeping old rows.
        SetFluidProperties(fluid.LiquidProperties, this.liquidGrid, convertToUOMOnGUI);
        SetFluidProperties(fluid.VaporProperties, this.vaporGrid, convertToUOMOnGUI);
        // The bulk grid is only replaced for a two-phase fluid that has bulk rows; in every other
        // case its current rows stay.
        if (this.FluidState == FluidPhase.TwoPhase && fluid.BulkProperties.Count > 0)
            SetFluidProperties(fluid.BulkProperties, this.bulkGrid, convertToUOMOnGUI);

        Corner heatType = fluid.GetHeatReleaseType();
        this.heatReleaseCombo.SelectedItem = heatType;

        // This mirrors the branch in GetCustomFluid, so a fluid saved from the form comes back
        // into the same inputs.
        if (heatType == Corner.ANDT || heatType == Corner.NTUDischargePressureANDHeat)
        {
            if(heatType == Corner.NTUDischargePressureANDHeat)
                this.massFlowInput.SelectedMassFlow = fluid.TotalDutyFromInletMassFlow;
            PopulateEfficiencyControlUnits(fluid, convertToUOMOnGUI);
        }
        else if (convertToUOMOnGUI)
        {
            // Here the inputs keep their displayed units and receive the stored values converted
            // into them.
            this.specificHeatInput.Value = fluid.LatentHeatOfVaporization.Convert((LatentHeatType)this.specificHeatInput.SelectedMeasure.MeasurementUOM);
            this.temperatureInput.Value = fluid.PhaseChangeTemperature.Convert(temperatureInput.SelectedTemperatureType);
        }
        else
        {
            // Here the inputs take the stored measurements, so they switch to the stored units.
            this.specificHeatInput.SelectedMeasure = fluid.LatentHeatOfVaporization;
            this.temperatureInput.SelectedTemperature = fluid.PhaseChangeTemperature;
        }
            
        // The liquid tab is shown whenever the liquid grid has rows, even for a two-phase fluid;
        // otherwise the vapor tab is shown.
        if(this.liquidGrid.Rows.Count>0)
            this.mainTabControl.SelectedTab = liquidTab;
        else
            this.mainTabControl.SelectedTab = vaporTab;
    }

    /// <summary>
    /// When not converting and rows exist, the three bulk columns take their units from the first
    /// stored row. The heat column is only changed if that row has a heat load. Every row is then
    /// converted into the column units and added to bulkProperties, which is cleared first.
    /// </summary>
    private void PopulateEfficiencyControlUnits(CustomFluid fluid, bool convertToUOMOnGUI)
    {
        MeasurementDataGridViewTextBoxColumn colTemperature = this.bulkGrid.Columns[MakeColumnName("TS")] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn colEnthalpy = this.bulkGrid.Columns[MakeColumnName("HVUnit")] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn colHeat = this.bulkGrid.Columns[MakeColumnName("Q")] as MeasurementDataGridViewTextBoxColumn;
        if (!convertToUOMOnGUI && fluid.BulkProperties.Count>0)
        {
            // Only the first row sets the column units, but each row is converted afterward, so
            // rows stored in other units still display in one consistent unit.
            colTemperature.SelectedMeasurement = new Temperature(fluid.BulkProperties[0].Temperature.MeasurementUOM);
            colEnthalpy.SelectedMeasurement = new LatentHeat(fluid.BulkProperties[0].Enthalpy.MeasurementUOM);
            if(fluid.BulkProperties[0].Heatload != null)
                colHeat.SelectedMeasurement = new HeatUnit(fluid.BulkProperties[0].Heatload.MeasurementUOM);
        }

        // These reads use whatever units the columns now hold: either the ones just set or the
        // ones already on screen.
        TemperatureType tUnit = (TemperatureType)colTemperature.SelectedMeasurement.MeasurementUOM;
        LatentHeatType hUnit = (LatentHeatType)colEnthalpy.SelectedMeasurement.MeasurementUOM;
        HeatUnitType qConvert = (HeatUnitType)colHeat.SelectedMeasurement.MeasurementUOM;

        this.bulkProperties.Clear();
        foreach (var property in fluid.BulkProperties)
        {
            this.bulkProperties.Add
            (
                new BulkProperty
                {
                    Temperature = property.Temperature.Convert(tUnit),
                    MassVaporQuality = property.MassVaporQuality,
                    MolarVaporQuality = property.MolarVaporQuality,
                    Enthalpy = property.Enthalpy.Convert(hUnit),
                    Heatload = property.Heatload != null ? property.Heatload.Convert(qConvert) : -9999
                }
            );
        }
    }
    /// <summary>
    /// When not converting and rows exist, the five columns adopt the first row's units. Each row
    /// is then converted into the column units. With convert false, a stored 300 in Kelvin makes
    /// the temperature column Kelvin, and the row shows 300.
    /// </summary>
    private static void SetFluidProperties(List<Fluids.CustomFluidProperty> fluidProperties, DataGridView dataGridView, bool convertToUOMOnGUI)
    {
        // The grid must be bound to a BindingList of FluidProperty; other sources give null and
        // the Clear call throws.
        var fluidPropertyBindingList = dataGridView.DataSource as BindingList<FluidProperty>;

        MeasurementDataGridViewTextBoxColumn tempCol = dataGridView.Columns["gydTemperature"] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn denCol = dataGridView.Columns["gydDensity"] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn visCol = dataGridView.Columns["gydViscosity"] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn speCol = dataGridView.Columns["gydSpecificHeat"] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn thcCol = dataGridView.Columns["gydThermalCond"] as MeasurementDataGridViewTextBoxColumn;
        if (!convertToUOMOnGUI && fluidProperties.Count>0)
        {
            tempCol.SelectedMeasurement = new Temperature(fluidProperties[0].Temperature.MeasurementUOM);
            denCol.SelectedMeasurement = new Density(fluidProperties[0].Density.MeasurementUOM);
            visCol.SelectedMeasurement = new Viscosity(fluidProperties[0].Viscosity.MeasurementUOM);
            speCol.SelectedMeasurement = new SpecificHeat(fluidProperties[0].SpecificHeat.MeasurementUOM);
            thcCol.SelectedMeasurement = new ThermalConductivity(fluidProperties[0].ThermalConductivity.MeasurementUOM);
        }

        var tUnit = (TemperatureType)tempCol.SelectedMeasurement.MeasurementUOM;
        var dUnit = (DensityType)denCol.SelectedMeasurement.MeasurementUOM;
        var vUnit = (ViscosityType)visCol.SelectedMeasurement.MeasurementUOM;
        var sUnit = (SpecificHeatType)speCol.SelectedMeasurement.MeasurementUOM;
        var cUnit = (ThermalConductivityType)thcCol.SelectedMeasurement.MeasurementUOM;

        // The list is cleared first, so the grid shows only this fluid's rows.
        fluidPropertyBindingList.Clear();
        foreach (var property in fluidProperties)
        {
            fluidPropertyBindingList.Add
            (
                new FluidProperty
                {
                    Density = property.Density.Convert(dUnit),
                    SpecificHeat = property.SpecificHeat.Convert(sUnit),
                    Temperature = property.Temperature.Convert(tUnit),
                    ThermalConductivity = property.ThermalConductivity.Convert(cUnit),
                    Viscosity = property.Viscosity.Convert(vUnit)                        
                }
            );
        }        
    }

    /// <summary>
    /// This bulk overload sets units only for the temperature and enthalpy columns. Its rows carry
    /// no heat load, so that column's unit and values are left untouched here.
    /// </summary>
    private static void SetFluidProperties(List<Fluids.CustomBulkFluidProperty> fluidProperties, DataGridView dataGridView, bool convertToUOMOnGUI)
    {
        var bulkPropertyBindingList = dataGridView.DataSource as BindingList<BulkProperty>;

        MeasurementDataGridViewTextBoxColumn tempCol = dataGridView.Columns[MakeColumnName("TS")] as MeasurementDataGridViewTextBoxColumn;
        MeasurementDataGridViewTextBoxColumn hCol = dataGridView.Columns[MakeColumnName("HVUnit")] as MeasurementDataGridViewTextBoxColumn;
        if (!convertToUOMOnGUI && fluidProperties.Count>0)
        {
            tempCol.SelectedMeasurement = new Temperature(fluidProperties[0].Temperature.MeasurementUOM);
            hCol.SelectedMeasurement = new LatentHeat(fluidProperties[0].Enthalpy.MeasurementUOM);
        }

        var tUnit = (TemperatureType)tempCol.SelectedMeasurement.MeasurementUOM;
        var hUnit = (LatentHeatType)hCol.SelectedMeasurement.MeasurementUOM;

        // Existing bulk rows are dropped before the stored ones are added.
        bulkPropertyBindingList.Clear();
        foreach (var property in fluidProperties)
        {
            bulkPropertyBindingList.Add
            (
                new BulkProperty
                {
                    MassVaporQuality = property.MassVaporQuality,
                    MolarVaporQuality = property.MolarVaporQuality,
                    Temperature = property.Temperature.Convert(tUnit),
                    Enthalpy = property.Enthalpy.Convert(hUnit)
                }
            ); 
        }
    }
}
