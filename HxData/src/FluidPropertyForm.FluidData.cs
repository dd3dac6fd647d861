/*
 * Moves fluid data between a CustomFluid object and the form's text boxes, unit inputs and the
 * liquid, vapor and bulk grids. BuildFluid reads the controls into a new fluid, wrapping each grid
 * number in a measurement of the unit chosen on that grid column. DisplayFluid goes the other way:
 * it fills the header controls and hands off to ApplyFluid, which sets FluidState from the fluid's
 * contents, refills the grids and the heat-release inputs, and picks a tab. The convertToUOMOnGUI
 * flag chooses between converting stored values into the units the form already shows and first
 * switching the form's units to the fluid's own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using CustomForms;
using CustomCommon.Conversion;

using Fluids;
using Measurements;



public partial class FluidPropertyForm : CustomInputForm
{
    /// <summary>
    /// Which grids are read depends on FluidState. A two-phase fluid gets both liquid and vapor
    /// lists. Only two-phase fluids get the bulk table or the latent-heat pair, chosen by the
    /// selected heat-release kind.
    /// </summary>
    private CustomFluid BuildFluid()
    {
        var fluid = new CustomFluid();

        fluid.Name = fluidNameBox.Text;
        // A group entry must be selected. The as-cast gives null for anything else, and reading
        // CeFluidGroup from it then throws.
        fluid.CeFluidGroup = (fluidGroupSelector.SelectedEntry as IxdeTec.CeFluidGroupItem).CeFluidGroup;
        fluid.Comment = commentBox.Text;
        fluid.OperatingPressure = operatingPressureInput.SelectedPressure;
        // DisplayFluid fills this same input from CritialPressure, while here it is written to
        // PsuedoCriticalPressure.
        fluid.PsuedoCriticalPressure = secondaryPressureInput.SelectedPressure;


            //set liquid properties
            if (FluidState == FluidPhase.Liquid || FluidState == FluidPhase.TwoPhase)
            { fluid.LiquidProperties.AddRange(GetFluidProperties(liquidGrid)); }

            //Note the vapor check here....
            if (FluidState == FluidPhase.Vapor || FluidState == FluidPhase.TwoPhase)
            { fluid.VaporProperties.AddRange(GetFluidProperties(vaporGrid)); }

        //add bulk constants
        if (FluidState == FluidPhase.TwoPhase)
        {
            var heatState = GetSelectedHeatReleaseKind();

            // Both constant kinds take their data from the bulk table. ConstantInlet also stores
            // the inlet mass flow.
            if (heatState == HeatReleaseKind.ConstantAverage || heatState == HeatReleaseKind.ConstantInlet)
            {

                fluid.BulkProperties.AddRange(GetBulkProperties(bulkGrid));

                if (heatState == HeatReleaseKind.ConstantInlet)
                {
                    fluid.TotalDutyFromInletMassFlow = massFlowInput.SelectedMassFlow;
                }

            }
            else
            {

                // Any other heat-release kind stores a single latent heat and phase-change
                // temperature instead of a table. The as-cast leaves the property null if the
                // input holds some other measurement type.
                fluid.LatentHeatOfVaporization = specificHeatInput.SelectedHeat as LatentHeat;
                fluid.PhaseChangeTemperature = temperatureInput.SelectedTemperature;

            }

        } //end if twophasae


        //return result
        return fluid;



    }

    /// <summary>
    /// Each row's unit comes from its grid column. The temperature column's name is passed through
    /// AppendUnitSuffix, while the other two names are used as written. The numbers are wrapped in
    /// those units and not converted, so a row showing 50 in the column's temperature unit becomes
    /// a Temperature of 50 in that unit.
    /// </summary>
    private IEnumerable<CustomBulkFluidProperty> GetBulkProperties(DataGridView dataGridView)
    {
        //-Define UOM
        var temperatureType = (TemperatureType)((dataGridView.Columns[AppendUnitSuffix("clmnBulkTempertaure")] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var latentHeatType = (LatentHeatType)((dataGridView.Columns["clmnBulkLatentHeat"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var heatUnitType = (HeatUnitType)((dataGridView.Columns["clnBulkHeatDuty"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);

        //--HOLDER
        var result = new List<CustomBulkFluidProperty>();

        //-Define Data source
        var fluidProperties = dataGridView.DataSource as IEnumerable<BulkProperty>;


        //-Comop UI to data store unit (might not be necessary but doens't hurt
        foreach (var fluidProperty in fluidProperties)
        {
            var temperature = new Temperature(temperatureType, fluidProperty.Temperature);
            var latentHeat = new LatentHeat(latentHeatType, fluidProperty.Enthalpy);
            var heatUnit = new HeatUnit(heatUnitType, fluidProperty.Heatload);

            // Both vapor qualities are copied as plain numbers with no unit.
            result.Add(

                new CustomBulkFluidProperty() { Enthalpy = latentHeat, Temperature = temperature, MassVaporQuality = fluidProperty.MassVaporQuality, MolarVaporQuality = fluidProperty.MolarVaporQuality, Heatload = heatUnit});


        }

        //-Return.
        return result;

    }

    /// <summary>
    /// Works like GetBulkProperties but reads five property columns. An empty grid yields an empty
    /// list, so AddRange in BuildFluid adds nothing.
    /// </summary>
    private List<CustomFluidProperty> GetFluidProperties(DataGridView dataGridView)
    {
        //-Setup properties
        var temperatureType = (TemperatureType)((dataGridView.Columns["clmnTemperature"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var densityType = (DensityType)((dataGridView.Columns["clmnDensity"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var viscosityType = (ViscosityType)((dataGridView.Columns["clmnViscosity"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var specificHeatType = (SpecificHeatType)((dataGridView.Columns["clmnSpecificHeat"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var thermalConductivityType = (ThermalConductivityType)((dataGridView.Columns["clmnThermalConductivity"] as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);

        //-Hold results
        var result = new List<CustomFluidProperty>();

        //-Define datasource
        var fluidProperties = dataGridView.DataSource as IEnumerable<FluidProperty>;


        //-Convert to UOM
        foreach (var fluidProperty in fluidProperties)
        {
            var temperature = new Temperature(temperatureType, fluidProperty.Temperature);
            var thermalConductivity = new ThermalConductivity(thermalConductivityType, fluidProperty.ThermalConductivity);
            var specificHeat = new SpecificHeat(specificHeatType, fluidProperty.SpecificHeat);
            var viscosity = new Viscosity(viscosityType, fluidProperty.Viscosity);
            var density = new Density(densityType, fluidProperty.Density);

            result.Add(
                new CustomFluidProperty(temperature, density, specificHeat, thermalConductivity, viscosity));
        }

        return result;

    }

    /// <summary>
    /// The name, comment, group and operating pressure are always assigned as stored. Only the
    /// secondary pressure follows convertToUOMOnGUI; the grids and heat inputs follow it inside
    /// ApplyFluid.
    /// </summary>
    private void DisplayFluid(CustomFluid FluidInput, bool convertToUOMOnGUI = true)
    {

        fluidNameBox.Text = FluidInput.Name;
        commentBox.Text = FluidInput.Comment;
        fluidGroupSelector.SelectedEntry = FluidInput.CeFluidGroup;
        operatingPressureInput.SelectedPressure = FluidInput.OperatingPressure;

        if (convertToUOMOnGUI)
        {
            // With conversion, the input keeps its current unit and only its number changes, set
            // to the stored pressure expressed in that unit. Without conversion, the input takes
            // the fluid's pressure object and so shows the fluid's own unit.
            secondaryPressureInput.Value = FluidInput.CritialPressure.Convert(secondaryPressureInput.SelectedPressureType);
        }
        else
        {
            secondaryPressureInput.SelectedPressure = FluidInput.CritialPressure;
        }

        var convert = convertToUOMOnGUI;

        ApplyFluid(FluidInput, convert);

    }

    /// <summary>
    /// After filling the grids, the method selects the liquid tab when the liquid grid has rows and
    /// the vapor tab otherwise.
    /// </summary>
    private void ApplyFluid(CustomFluid fluid, bool convertToUOMOnGUI = true)
    {
        //--o-Now mange sections of change for specific phases
        var isTwoPhase = fluid.IsTwoPhase;

        //Note this logic order is intentional
        if (isTwoPhase)
        {
            // IsTwoPhase is tested first so that a two-phase fluid, which may also carry vapor
            // rows, is not classed as vapor. A fluid with no vapor rows that is not two-phase,
            // including an empty one, ends up as liquid.
            FluidState = FluidPhase.TwoPhase;
        }
        else if (fluid.VaporProperties.Count > 0)
        {
            FluidState = FluidPhase.Vapor;
        }
        else
        {
            FluidState = FluidPhase.Liquid;
        }

        // Both grids are refilled whatever the phase. Since SetFluidProperties clears the binding
        // list first, an empty property list empties its grid.
        SetFluidProperties(fluid.LiquidProperties, liquidGrid, convertToUOMOnGUI);

        SetFluidProperties(fluid.VaporProperties, vaporGrid, convertToUOMOnGUI);

        // The bulk grid is only rewritten for a two-phase fluid that has bulk rows. In every other
        // case it keeps whatever rows it already had.
        if (FluidState == FluidPhase.TwoPhase && fluid.BulkProperties.Count > 0)
        {
            SetFluidProperties(fluid.BulkProperties, bulkGrid, convertToUOMOnGUI);
        }


        // The combo is set from the fluid's own heat-release kind, and that kind then selects
        // which inputs are loaded.
        var heatState = fluid.GetHeatReleaseType();
        heatReleaseCombo.SelectedItem = heatState;


        if (heatState == HeatReleaseKind.ConstantAverage || heatState == HeatReleaseKind.ConstantInlet)
        {
            
            if (heatState == HeatReleaseKind.ConstantInlet) { massFlowInput.SelectedMassFlow = fluid.TotalDutyFromInletMassFlow; }
          
            // Fills this.bulkProperties with the same bulk points, converted into the bulk grid's
            // column units.
            LoadBulkProperties(fluid ,convertToUOMOnGUI);

        }
        else//else two phase
        {

            // This branch runs for every heat kind other than the two constant ones, whatever the
            // phase found above.
            if (!convertToUOMOnGUI)
            {
                specificHeatInput.SelectedMeasure = fluid.LatentHeatOfVaporization;
                temperatureInput.SelectedTemperature = fluid.PhaseChangeTemperature;
            }
            else
            {
                // The target unit is read from the measurement the input currently holds, so the
                // input's unit stays as it is and only its number is replaced.
                specificHeatInput.Value = fluid.LatentHeatOfVaporization.Convert((LatentHeatType)specificHeatInput.SelectedMeasure.MeasurementUOM);
                temperatureInput.Value = fluid.PhaseChangeTemperature.Convert(temperatureInput.SelectedTemperatureType);
            }

        }


        //--o-Now fix tab views to be consistant
        if (liquidGrid.Rows.Count > 0)
        { conversionTabs.SelectedTab = liquidTab; }
        else
        { conversionTabs.SelectedTab = vaporTab; }

    }

    /// <summary>
    /// If convertToUOMOnGUI is false and the fluid has bulk points, the columns first take the
    /// units of the first point. The points are then converted into the columns' units, whichever
    /// they are now. When the units were just taken from the fluid, values stored in those same
    /// units convert to themselves.
    /// </summary>
    private void LoadBulkProperties(CustomFluid fluid ,bool convertToUOMOnGUI){

        //--Setup UOM
            DataGridViewColumn columnT = bulkGrid.Columns[AppendUnitSuffix("clmnBulkTempertaure")];
            DataGridViewColumn columnLH = bulkGrid.Columns["clmnBulkLatentHeat"];
            DataGridViewColumn columnHD = bulkGrid.Columns["clnBulkHeatDuty"];

            if (!convertToUOMOnGUI && fluid.BulkProperties.Count > 0)
            {
                (columnT as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new Temperature(fluid.BulkProperties[0].Temperature.MeasurementUOM);
                (columnLH as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new LatentHeat(fluid.BulkProperties[0].Enthalpy.MeasurementUOM);
                // Only the first point decides whether the heat-duty column's unit is replaced. If
                // its Heatload is null, that column keeps its previous unit.
                if (fluid.BulkProperties[0].Heatload != null)
                {
                    (columnHD as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new HeatUnit(fluid.BulkProperties[0].Heatload.MeasurementUOM);
                }
            }

            // The units are read after the optional replacement above, so they are the conversion
            // targets for every point.
            var columnTUOM = (TemperatureType)(columnT as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
            var columnLHUOM = (LatentHeatType)(columnLH as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;
            var columnHUOM = (HeatUnitType)(columnHD as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM;

        //--Load points into data grid
            this.bulkProperties.Clear();

            // A point without a Heatload is stored as -9999 rather than converted. A point whose
            // load is present is converted into the heat-duty column's unit.
            foreach (var CustomBulkPoint in fluid.BulkProperties)
            {
                this.bulkProperties.Add(new BulkProperty()
                {
                    Temperature = CustomBulkPoint.Temperature.Convert(columnTUOM),
                    MassVaporQuality = CustomBulkPoint.MassVaporQuality,
                    MolarVaporQuality = CustomBulkPoint.MolarVaporQuality,
                    Enthalpy = CustomBulkPoint.Enthalpy.Convert(columnLHUOM),
                    Heatload = CustomBulkPoint.Heatload != null ? CustomBulkPoint.Heatload.Convert(columnHUOM) : -9999d,
                });
            }

}

    /// <summary>
    /// Refills a liquid or vapor grid through its BindingList&lt;FluidProperty&gt; data source, the
    /// same list GetFluidProperties later reads. The data source is cleared before any rows are
    /// added, so the grid ends up holding exactly the given properties.
    /// </summary>
    static void SetFluidProperties(List<CustomFluidProperty> fluidProperties, DataGridView dataGridView, bool convertToUOMOnGUI)
    {
        //---Create a grid data source
        var dataSource = dataGridView.DataSource as BindingList<FluidProperty>;

        //--Set the UOM's
        var temperatureType = dataGridView.Columns["clmnTemperature"];
        var densityType = dataGridView.Columns["clmnDensity"];
        var viscosityType = dataGridView.Columns["clmnViscosity"];
        var specificHeatType = dataGridView.Columns["clmnSpecificHeat"];
        // If convertToUOMOnGUI is false and the list is not empty, the column units are copied
        // from the first property only. Every later row is still converted into those units, so
        // rows stored in other units stay correct. For example, if row one is in unit A and row
        // two in unit B, row two's values are shown in A.
        var thermialConductivityType = dataGridView.Columns["clmnThermalConductivity"];

        //-If not setting from fluid uom, create new uoms from fluids UOM
        if (!convertToUOMOnGUI && fluidProperties.Count > 0)
        {
            (temperatureType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new Temperature(fluidProperties[0].Temperature.MeasurementUOM);
            (densityType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new Density(fluidProperties[0].Density.MeasurementUOM);
            (viscosityType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new Viscosity(fluidProperties[0].Viscosity.MeasurementUOM);
            (specificHeatType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new SpecificHeat(fluidProperties[0].SpecificHeat.MeasurementUOM);
            (thermialConductivityType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new ThermalConductivity(fluidProperties[0].ThermalConductivity.MeasurementUOM);
        }

        //---Set UOM
        var temperatureUOM = (TemperatureType)((temperatureType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        // The units are read after the optional replacement above, so they are the conversion
        // targets for every row.
        var densityUOM = (DensityType)((densityType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var viscosityUOM = (ViscosityType)((viscosityType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var specificHeatUOM = (SpecificHeatType)((specificHeatType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var thermalConductivityUOM = (ThermalConductivityType)((thermialConductivityType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);

        //---Place data in grid.
        dataSource.Clear();


        foreach (var fluidProperty in fluidProperties)
        {
            dataSource.Add(
                new FluidProperty()
                {


                    Density = fluidProperty.Density.Convert(densityUOM),
                    SpecificHeat = fluidProperty.SpecificHeat.Convert(specificHeatUOM),
                    Temperature = fluidProperty.Temperature.Convert(temperatureUOM),
                    ThermalConductivity = fluidProperty.ThermalConductivity.Convert(thermalConductivityUOM),
                    Viscosity = fluidProperty.Viscosity.Convert(viscosityUOM)
                }
                );

        }
    }

    /// <summary>
    /// Handles the bulk grid the same way but sets units and values for temperature and enthalpy
    /// only. Heatload is not written to the new rows, so it is left unset here, unlike in
    /// LoadBulkProperties.
    /// </summary>
    static void SetFluidProperties(List<CustomBulkFluidProperty> fluidProperties, DataGridView dataGridView, bool convertToUOMOnGUI)
    {
        //---Create a grid data source
        var dataSource = dataGridView.DataSource as BindingList<BulkProperty>;

        //--Set the UOM's
        var tempetureType = dataGridView.Columns[AppendUnitSuffix("clmnBulkTempertaure")];
        var latentHeatType = dataGridView.Columns["clmnBulkLatentHeat"];

        //-If not setting from fluid uom, create new uoms from fluids UOM
        if (!convertToUOMOnGUI && fluidProperties.Count > 0)
        {
            (tempetureType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new Temperature(fluidProperties[0].Temperature.MeasurementUOM);
            (latentHeatType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement = new LatentHeat(fluidProperties[0].Enthalpy.MeasurementUOM);

        }

        //---Set UOM
        var temperatureUOM = (TemperatureType)((tempetureType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);
        var latentHeatUOM = (LatentHeatType)((latentHeatType as MeasurementDataGridViewTextBoxColumn).SelectedMeasurement.MeasurementUOM);



        //---Place data in grid.
        dataSource.Clear();

        // Both vapor qualities are copied unchanged, since they carry no unit.
        foreach (var fluidProperty in fluidProperties)
        {
            dataSource.Add(

                new BulkProperty()
                {
                    MassVaporQuality = fluidProperty.MassVaporQuality,
                    MolarVaporQuality = fluidProperty.MolarVaporQuality,

                    Temperature = fluidProperty.Temperature.Convert(temperatureUOM),
                    Enthalpy = fluidProperty.Enthalpy.Convert(latentHeatUOM)
                }

            );
        }

    }



}
