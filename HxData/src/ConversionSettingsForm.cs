/*
 * Edits the conversion settings of a fluid in a dialog with three property grids (liquid, vapor
 * and bulk) and controls for phase, fluid group, heat release and units. Each grid is bound to its
 * own BindingList and gets its columns from ConfigureGrid, which builds them through the static
 * column factories. Row and cell validation both go through the static ValidateCell, which only
 * sets ErrorText and never cancels the edit. Callers set CurrentFluid, HasRemovableEntry and
 * IsCustomSelected before the dialog loads, because OnLoad reads them. After the dialog closes
 * with OK, reading CurrentFluid builds the result.
 */
using System;
using Corner = HeatReleaseKind;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using CustomCommon.Conversion;
using Fluids;
using Measurements;
using Measurements.UnitSystems;
using CustomDataGridViewTextBoxColumn = FluidPropertyForm.CustomDataGridViewTextBoxColumn;
using MeasurementDataGridViewTextBoxColumn = FluidPropertyForm.MeasurementDataGridViewTextBoxColumn;


public partial class ConversionSettingsForm : CustomForms.CustomInputForm
{
    #region Fields

    /// <summary>
    /// Marker stored as DataSourceNullValue for the bulk grid's latent heat and heat unit columns,
    /// so ValidateCell reports an entry equal to it as an error.
    /// </summary>
    const int NoValue = -9999;
    const int ColumnCount = 6;

    /// <summary>
    /// Set through CurrentFluid before the dialog loads. OnLoad fills the view from it when it is a
    /// CustomFluid, and the CurrentFluid getter replaces it after OK.
    /// </summary>
    Fluid currentFluid;
    string displayUnit = StringTable.tne(18568);

    /// <summary>
    /// These lists are the grids' data sources, so rows added or deleted in a grid change these
    /// lists directly.
    /// </summary>
    BindingList<FluidProperty> liquidProperties = new BindingList<FluidProperty>();
    BindingList<FluidProperty> vaporProperties = new BindingList<FluidProperty>();
    BindingList<BulkProperty> bulkProperties = new BindingList<BulkProperty>();

    /// <summary>
    /// Created from AppSettings.CurrentUnitSystem in the constructor. It supplies the default units
    /// for the input controls and for every grid column.
    /// </summary>
    UnitSystem unitSystem;

    IContainer components;
    Label fluidLabel;
    Panel mainPanel;
    GroupBox optionsGroup;
    Panel detailsPanel;
    CustomTextBox fluidNameBox;
    ActionButton unitSelectorBox;
    Label groupLabel;
    RichTextBox notesTextBox;
    Button okButton;
    Button cancelButton;
    Label noteLabel;
    BindableComboBox fluidGroupBox;
    TabControl mainTabControl;
    TabPage liquidTab;
    DataGridView liquidGrid;
    TabPage vaporTab;
    DataGridView vaporGrid;
    TabPage bulkTab;
    DataGridView bulkGrid;
    PressureUserControl inletPressureInput;
    Label pressureLabel;
    TemperatureUserControl temperatureInput;
    Label temperatureLabel;
    SpecificHeatUserControl specificHeatInput;
    ComboBox pressureModeCombo;
    Label stateLabel;
    PressureUserControl criticalPressureControl;
    Label vaporPressureLabel;
    MassFlowUserControl massFlowInput;
    ComboBox heatReleaseCombo;
    Label heatReleaseLabel;
    Label massFlowLabel;

    /// <summary>
    /// Backing store for SelectedUnits; the constructor starts it as an empty list.
    /// </summary>
    List<string> unitNames;

    /// <summary>
    /// Read by OnLoad. When this is true, the two-phase option is not selected automatically.
    /// </summary>
    bool customSelected;

    /// <summary>
    /// Read by OnLoad. When this is false, the two-phase option is removed from the phase combo.
    /// </summary>
    bool hasRemovableEntry;

    #endregion Fields

    #region Constructor

    /// <summary>
    /// Runs once per type, before any instance is created, so the resolver is registered before
    /// InitializeComponent loads control types.
    /// </summary>
    static ConversionSettingsForm()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public ConversionSettingsForm()
    {
        InitializeComponent();

        // This must come before the control and grid setup below, since ConfigureGrid and the
        // input controls read their default units from unitSystem.
        unitSystem = UnitSystem.CreateInstance(AppSettings.CurrentUnitSystem);

        SelectedUnits = new List<string>();
        notesTextBox.Text = string.Empty;

        // The order of these items matters: OnLoad removes or selects the two-phase item by index
        // 2.
        pressureModeCombo.Items.Add(new FluidStateItem(FluidPhase.Liquid, StringTable.tne(18640)));
        pressureModeCombo.Items.Add(new FluidStateItem(FluidPhase.Vapor, StringTable.tne(18651)));
        pressureModeCombo.Items.Add(new FluidStateItem(FluidPhase.TwoPhase, StringTable.tne(18661)));
        pressureModeCombo.SelectedIndex = 0;

        // configure temperature conversion
        temperatureInput.SelectedTemperatureType = unitSystem.DefaultTemperature;

        // configure pressure conversion        
        inletPressureInput.SelectedPressureType = unitSystem.DefaultPressures;
        criticalPressureControl.SelectedPressureType = unitSystem.DefaultPressures;

        // configure mass flow
        massFlowInput.SelectedMassFlowType = unitSystem.DefaultMassFlow;

        // configure specific heat
        specificHeatInput.SelectedItem = unitSystem.DefaultSpecificHeat;

        // property grids
        ConfigureGrid(liquidGrid);
        // The data source is bound only after ConfigureGrid has turned off column generation, so
        // binding goes through the hand-built columns' DataPropertyName.
        liquidGrid.DataSource = liquidProperties;

        ConfigureGrid(vaporGrid);
        vaporGrid.DataSource = vaporProperties;

        ConfigureGrid(bulkGrid);
        bulkGrid.DataSource = bulkProperties;

        // Configure filtering of fluids list.
        fluidGroupBox.Items.Add(new IxdeTec.CeFluidGroupItem(CeFluidGroup.DangerousMedia));
        fluidGroupBox.Items.Add(new IxdeTec.CeFluidGroupItem(CeFluidGroup.NonDangerousMedia));
        fluidGroupBox.SelectedItem = CeFluidGroup.NonDangerousMedia;

        heatReleaseCombo.Items.Add(new HeatReleaseItem(Corner.Both));
        heatReleaseCombo.Items.Add(new HeatReleaseItem(Corner.Inlet));
        heatReleaseCombo.Items.Add(new HeatReleaseItem(Corner.Outlet));

        // Index 0 is Both, the first item added.
        heatReleaseCombo.SelectedIndex = 0;

        // Calls the visibility handler directly, with a null sender, once all combos have their
        // default selections.
        UpdateInputVisibility(null, EventArgs.Empty);
    }

    #endregion Constructor

    #region Event handling

    /// <summary>
    /// Order: a preselected custom fluid fills the view first, then the phase combo is adjusted,
    /// and base.OnLoad runs last so Load subscribers see the final state.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        // Handle showing dialog for existing fluid.
        if (currentFluid is CustomFluid) SetViewForPreselectedCustomFluid(currentFluid as CustomFluid, false);

        if (!HasRemovableEntry)
        {
            // Removes TwoPhase, the third item added. The selection stays valid because the
            // constructor selected index 0.
            pressureModeCombo.Items.RemoveAt(2);
        }
        else if (!IsCustomSelected)
        {
            // Selects TwoPhase only when a removable entry exists and custom is not selected.
            pressureModeCombo.SelectedIndex = 2;
        }

        base.OnLoad(e);
    }

    /// <summary>
    /// Configures <see cref="DataGridView"/>s appropriately for the <see cref="Fluid"/>s.
    /// </summary>
    void ConfigureGrid(DataGridView dgv)
    {
        // Turn off autogenerated columns.
        dgv.AutoGenerateColumns = false;

        dgv.AllowUserToResizeColumns = true;
        dgv.AllowUserToOrderColumns = true;

        dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

        // Every grid starts with a temperature column.
        dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.Temperature, new Temperature(unitSystem.DefaultTemperature)));

        // Compared by reference with the bulkGrid field. Liquid and vapor grids get four property
        // columns, while bulk gets two custom columns plus latent heat and heat unit.
        if (dgv != bulkGrid)
        {
            // isRealValue true and canDisable false: ValidateCell runs both its numeric check and
            // its negative-value check on these columns.
            dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.Density, new Density(unitSystem.DefaultDensity), null, null, null, true, false));
            dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.Viscosity, new Viscosity(unitSystem.DefaultViscosity), null, null, null, true, false));
            dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.SpecificHeat, new SpecificHeat(unitSystem.DefaultSpecificHeat), null, StringTable.tne(18777), null, true, false));
            dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.ThermalConductivity, new ThermalConductivity(unitSystem.DefaultThermalConductivity), null, StringTable.tne(18791), null, true, false));
        }
        else
        {
            // Both custom columns have -1 as their null value. The first needs a number; the
            // second has SerializeEnabled false, so it skips the numeric check.
            dgv.Columns.Add(CreateCustomColumn(StringTable.tne(18671), StringTable.tne(18688), -1, true, false));
            dgv.Columns.Add(CreateCustomColumn(StringTable.tne(18716), StringTable.tne(18734), -1, false, false));
            // Latent heat uses the default specific heat unit. With canDisable left true, the
            // negative-value check is skipped for this column and the next.
            dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.LatentHeat, new LatentHeat(unitSystem.DefaultSpecificHeat), StringTable.tne(18754), null, NoValue));
            dgv.Columns.Add(CreateMeasurementColumn(MeasurementType.HeatUnit, new HeatUnit(unitSystem.DefaultHeatUnit), StringTable.tne(18763), StringTable.tne(18772), NoValue));
        }

        // ConfigureGrid is called once per grid, so each handler is attached only once.
        dgv.RowValidating += HandleRowValidating;
        dgv.KeyDown += OnGridKeyDown;
        dgv.CellValidating += HandleCellValidating;
        dgv.DataError += HandleDataError;
    }

    /// <summary>
    /// Creates a measurement column in a <see cref="DataGridView"/>.
    /// </summary>
    internal static MeasurementDataGridViewTextBoxColumn CreateMeasurementColumn(
        MeasurementType measurementType,
        IMeasurement measurementValue,
        string headerText = null,
        string name = null,
        double? defaultCellValue = null,
        bool isRealValue = true,
        bool canDisable = true
    )
    {
        // Fallbacks: with no header, a Temperature column gets header and DataPropertyName
        // "Temperature", so the bound item must expose a property with that name.
        if (string.IsNullOrEmpty(headerText)) headerText = measurementType.ToString();
        if (string.IsNullOrEmpty(name)) name = headerText;

        var dgvcol = new MeasurementDataGridViewTextBoxColumn(name, measurementType)
        {
            SerializeEnabled = isRealValue,
            InternalFlag = canDisable,
            DataPropertyName = headerText,
            Name = MakeColumnName(headerText)
        };

        {
            if (measurementValue != null) dgvcol.SelectedMeasurement = measurementValue;

            // With no default given, the column uses the type's open value from
            // Measurement.GetOpenValue as its null marker.
            if (!defaultCellValue.HasValue) defaultCellValue = Measurement.GetOpenValue(measurementType);

            // Empty cells write this value back to the data source, and ValidateCell rejects typed
            // entries equal to it.
            dgvcol.DefaultCellStyle.DataSourceNullValue = defaultCellValue.Value;
            // . We don't want to show null value to the user, so just show an empty cell.
            dgvcol.DefaultCellStyle.NullValue = string.Empty;

            dgvcol.DefaultCellStyle.Format = StringTable.tne(18805);
        }

        return dgvcol;
    }

    /// <summary>
    /// Creates a non-measurement column in a <see cref="DataGridView"/>.
    /// </summary>
    internal static CustomDataGridViewTextBoxColumn CreateCustomColumn(
        string name, string headerText,
        double defaultCellValue = -1,
        bool isRealValue = true, bool canDisable = true)
    {
        // The nested DefaultCellStyle initializer changes the column's existing style object
        // rather than replacing it.
        var result = new CustomDataGridViewTextBoxColumn()
        {
            HeaderText = headerText,
            Name = MakeColumnName(name),
            DataPropertyName = name,
            SerializeEnabled = isRealValue,
            InternalFlag = canDisable,
            DefaultCellStyle =
        {
            DataSourceNullValue = defaultCellValue
        }
        };

        return result;
    }

    /// <summary>
    /// Adds a fixed suffix, so a column's Name differs from its DataPropertyName. Both factories
    /// use this.
    /// </summary>
    public static string MakeColumnName(string columnHeaderText)
    {
        return columnHeaderText + StringTable.tne(18808);
    }

    void HandleDataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        MessageBox.Show(string.Format(StringTable.tne(18815), e.Context), StringTable.tne(4272));
    }

    /// <summary>
    /// Skips the placeholder new row. The result of ValidateRow is ignored and e.Cancel is never
    /// set, so errors are only shown, not enforced.
    /// </summary>
    void HandleRowValidating(object sender, DataGridViewCellCancelEventArgs e)
    {
        DataGridView dgv = sender as DataGridView;
        if (dgv.Rows[e.RowIndex].IsNewRow) return;

        ValidateRow(e.RowIndex, dgv);
    }

    /// <summary>
    /// Calls ValidateCell without a formatted value, so each cell is checked against its committed
    /// Value.
    /// </summary>
    static void ValidateRow(int rowIndex, DataGridView dgv)
    {
        foreach (DataGridViewColumn column in dgv.Columns)
        {
            ValidateCell(dgv, rowIndex, column.Index);
        }
    }

    /// <summary>
    /// Passes e.FormattedValue because the edited text is not yet committed to cell.Value.
    /// </summary>
    void HandleCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        DataGridView dgv = sender as DataGridView;
        if (dgv.Rows[e.RowIndex].IsNewRow) return;

        ValidateCell(dgv, e.RowIndex, e.ColumnIndex, e.FormattedValue);
    }

    /// <summary>
    /// Example for a column with null value -1 and canDisable false: "abc" fails to parse; "-1"
    /// matches the null marker; "-5" fails the negative check; "3.2" clears the error.
    /// </summary>
    static bool ValidateCell(DataGridView dgv, int rowIndex, int columnIndex, object formattedValue = null)
    {
        var dgvcol = dgv.Columns[columnIndex] as CustomDataGridViewTextBoxColumn;
        var dgvmcol = dgvcol as MeasurementDataGridViewTextBoxColumn;

        var headerText = dgvcol.HeaderText;
        if (dgvmcol != null)
        {
            // Measurement columns use BaseHeaderText in their messages.
            headerText = dgvmcol.BaseHeaderText;
        }

        var cell = dgv[columnIndex, rowIndex];
        // This is the ValidateRow path, which checks the stored value.
        if (formattedValue == null) formattedValue = cell.Value;

        var testValue = Convert.ToString(formattedValue);

        // Validate that the cell is a number.
        if (dgvcol.SerializeEnabled)
        {
            double numValue;
            if (!double.TryParse(testValue, out numValue))
            {
                cell.ErrorText = string.Format(StringTable.tne(18865), headerText);
            }
            else if (numValue.Equals(dgvcol.DefaultCellStyle.DataSourceNullValue))
            {
                // Equals(object) is true only when the boxed null value is a double with the same
                // value.
                cell.ErrorText = string.Format(StringTable.tne(18891), headerText);
            }
            else cell.ErrorText = string.Empty;
        }
        else cell.ErrorText = string.Empty;

        // Can only check if the cell does not have an error already.
        if (string.IsNullOrEmpty(cell.ErrorText))
        {
            // The negative check runs only for non-empty text in columns created with canDisable
            // false. If the text does not parse, no error is set.
            if (!string.IsNullOrEmpty(testValue) && !dgvcol.InternalFlag)
            {
                double? nullValue = null;
                // Parsing the null marker from its string form makes the comparison independent of
                // its boxed type.
                if (dgvcol.DefaultCellStyle.DataSourceNullValue != null)
                {
                    double result;
                    if (double.TryParse(Convert.ToString(dgvcol.DefaultCellStyle.DataSourceNullValue), out result))
                    {
                        nullValue = result;
                    }
                }

                double numValue;
                if (double.TryParse(Convert.ToString(formattedValue), out numValue) && numValue < 0 && nullValue != null && numValue != nullValue)
                {
                    cell.ErrorText = StringTable.tne(18911);
                }
            }
        }

        // True when the cell ends without an error. No caller in this class uses the result.
        return string.IsNullOrEmpty(cell.ErrorText);
    }
    #endregion Event handling

    #region Properties

    /// <summary>
    /// Plain accessor: assigning replaces the list object itself, not its contents.
    /// </summary>
    public List<string> SelectedUnits
    {
        get { return unitNames; }
        set { unitNames = value; }
    }

    /// <summary>
    /// The getter needs a selected item; otherwise the as-cast yields null. The constructor selects
    /// index 0.
    /// </summary>
    public FluidPhase FluidState
    {
        get { return (pressureModeCombo.SelectedItem as FluidStateItem).FluidState; }
        set { pressureModeCombo.SelectedItem = value; }
    }

    /// <summary>
    /// Must be set before the dialog is shown, because OnLoad reads it.
    /// </summary>
    public bool IsCustomSelected 
    { 
        get 
        { 
            return customSelected; 
        }
        set 
        { 
            customSelected = value; 
        }
    }
    
    /// <summary>
    /// Must be set before the dialog is shown, because OnLoad decides from it whether to remove the
    /// two-phase item.
    /// </summary>
    public bool HasRemovableEntry 
    { 
        get 
        { 
            return hasRemovableEntry; 
        }
        set 
        { 
            hasRemovableEntry = value; 
        }
    }

    /// <summary>
    /// After OK, every read rebuilds the fluid through GetCurrentFluid and stores it; before that,
    /// the getter returns whatever was set.
    /// </summary>
    public Fluid CurrentFluid
    {
        get
        {
            if (DialogResult == DialogResult.OK) currentFluid = GetCurrentFluid();
            return currentFluid;
        }
        set { currentFluid = value; }
    }

    #endregion
}
