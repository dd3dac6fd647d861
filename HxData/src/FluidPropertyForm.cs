/*
 * Sets up a dialog for entering fluid property data: three data grids bound to liquid, vapor and
 * bulk property lists, plus phase, fluid group, heat release and unit selectors that start from
 * the application's unit system. The constructor builds the controls and the unit system before
 * ConfigureGrid adds each grid's typed columns and validation handlers. OnLoad then shows a preset
 * CustomFluid and trims or preselects the phase list according to IsBulkMode and HasExtraItem, so
 * those properties must be set before the form is shown. Grid columns come from the two static
 * factories, whose IsSortable and IsHiddenInDesigner flags and null values drive ValidateCell's
 * checks whenever a cell or row is validated. Reading SelectedFluid after an OK result rebuilds
 * the fluid from the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Measurements;
using Measurements.UnitSystems;
using CustomCommon;
using CustomCommon.Conversion;
using Fluids;
using IxdeTec;
using System.Data.SQLite;

public partial class FluidPropertyForm : CustomForms.CustomInputForm
{
    /// <summary>
    /// Used as the null value of the bulk grid's latent heat and heat unit columns, so ValidateCell
    /// reports an entry of -9999 in either column as a missing value.
    /// </summary>
    private const int NoValueSentinel = -9999;
    private const int DefaultDecimals = 6;

    private Fluid currentFluid;
    private string currentUnits;
    /// <summary>
    /// Bound as the DataSource of the liquid, vapor and bulk grids in the constructor, so rows
    /// edited in the grids are read and written through these lists.
    /// </summary>
    private BindingList<FluidProperty> liquidProperties, vaporProperties;
    private BindingList<BulkProperty> bulkProperties;
    private UnitSystem unitSystem;

    private IContainer components;
    private Label fluidLabel;
    private Panel headerPanel;
    private GroupBox propertiesGroup;
    private Panel detailsPanel;
    private CaptionLabel fluidNameBox;
    private ActionButton conversionPanel;
    private Label noteLabel;
    private RichTextBox commentBox;
    private Button okButton;
    private Button cancelButton;
    private Label groupLabel;
    private ComboBoxHost fluidGroupSelector;
    private TabControl conversionTabs;
    private TabPage liquidTab;
    private DataGridView liquidGrid;
    private TabPage vaporTab;
    private DataGridView vaporGrid;
    private TabPage bulkTab;
    private DataGridView bulkGrid;
    private PressureUserControl operatingPressureInput;
    private Label pressureLabel;
    private TemperatureUserControl temperatureInput;
    private Label temperatureLabel;
    private SpecificHeatUserControl specificHeatInput;
    private ComboBox fluidCombo;
    private Label fluidStateLabel;
    private PressureUserControl secondaryPressureInput;
    private Label secondaryPressureLabel;
    private MassFlowUserControl massFlowInput;
    private ComboBox heatReleaseCombo;
    private Label heatReleaseLabel;
    private Label heatLabel;

    private List<string> columnNames;
    private bool isBulkMode;
    private bool hasExtraItem;

    public FluidPropertyForm()
    {
        currentUnits = StringTable.GetText2(18313);
        liquidProperties = new BindingList<FluidProperty>();
        vaporProperties = new BindingList<FluidProperty>();
        bulkProperties = new BindingList<BulkProperty>();

        // Must come first, because every later step in the constructor works on these controls.
        BuildControls();

        // Must exist before the ConfigureGrid calls below, which read each column's default unit
        // from it.
        unitSystem = UnitSystem.CreateInstance(AppSettings2.UnitSystem);

        PendingColumnNames = new List<string>();

        commentBox.Text = string.Empty;

        // The three states are added in this order because OnLoad removes or selects the third
        // entry by index 2.
        fluidCombo.Items.Add(new FluidStateItem(FluidPhase.Liquid, StringTable.GetText2(18385)));
        fluidCombo.Items.Add(new FluidStateItem(FluidPhase.Vapor, StringTable.GetText2(18396)));
        fluidCombo.Items.Add(new FluidStateItem(FluidPhase.TwoPhase, StringTable.GetText2(18406)));
        fluidCombo.SelectedIndex = 0;

        fluidGroupSelector.ItemCollection.Add(new CeFluidGroupItem(CeFluidGroup.DangerousMedia));
        fluidGroupSelector.ItemCollection.Add(new CeFluidGroupItem(CeFluidGroup.NonDangerousMedia));
        fluidGroupSelector.SelectedEntry = CeFluidGroup.NonDangerousMedia;

        operatingPressureInput.SelectedPressureType = unitSystem.DefaultPressures;
        secondaryPressureInput.SelectedPressureType = unitSystem.DefaultPressures;
        specificHeatInput.SelectedItem = unitSystem.DefaultSpecificHeat;
        temperatureInput.SelectedTemperatureType = unitSystem.DefaultTemperature;
        massFlowInput.SelectedMassFlowType = unitSystem.DefaultMassFlow;

        // Columns are added before binding, and AutoGenerateColumns is off, so only these columns
        // appear and each maps to a list property through its DataPropertyName.
        ConfigureGrid(liquidGrid);
        ConfigureGrid(vaporGrid);
        ConfigureGrid(bulkGrid);

        liquidGrid.DataSource = liquidProperties;
        vaporGrid.DataSource = vaporProperties;
        bulkGrid.DataSource = bulkProperties;

        heatReleaseCombo.Items.Add(new HeatReleaseItem(HeatReleaseKind.Combined));
        heatReleaseCombo.Items.Add(new HeatReleaseItem(HeatReleaseKind.Sensible));
        heatReleaseCombo.Items.Add(new HeatReleaseItem(HeatReleaseKind.Latent));
        heatReleaseCombo.SelectedIndex = 0;

        UpdateHeatReleaseLayout(null, EventArgs.Empty);
    }

    protected override void OnLoad(EventArgs e)
    {
        CustomFluid customFluid = currentFluid as CustomFluid;

        if (customFluid != null)
            DisplayFluid(customFluid, false);

        // Index 2 is the TwoPhase entry added in the constructor: without HasExtraItem it is
        // removed, and with it, forms not in bulk mode start on two-phase.
        if (!HasExtraItem)
            fluidCombo.Items.RemoveAt(2);
        else if (!IsBulkMode)
            fluidCombo.SelectedIndex = 2;

        base.OnLoad(e);
    }

    private void ConfigureGrid(DataGridView grid)
    {
        grid.AutoGenerateColumns = false;
        grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

        grid.AllowUserToOrderColumns = true;
        grid.AllowUserToResizeColumns = true;

        grid.DataError += new DataGridViewDataErrorEventHandler(OnGridDataError);
        grid.CellValidating += new DataGridViewCellValidatingEventHandler(OnCellValidating);
        grid.RowValidating += new DataGridViewCellCancelEventHandler(OnRowValidating);
        grid.KeyDown += new KeyEventHandler(OnGridKeyDown);

        // Every grid starts with a temperature column, which under the default arguments must hold
        // a number other than the open value and gets no negative check.
        grid.Columns.Add(CreateMeasurementColumn(MeasurementType.Temperature,
            new Temperature(unitSystem.DefaultTemperature)));

        if (grid == bulkGrid)
        {
            // Both custom columns use -1 as their null value and have the negative check on; only
            // the first must contain a number, so the second may be left empty or be -1, but not,
            // say, -5.
            grid.Columns.Add(CreateCustomColumn(StringTable.GetText2(18416), StringTable.GetText2(18433), -1, true, false));
            grid.Columns.Add(CreateCustomColumn(StringTable.GetText2(18452), StringTable.GetText2(18470), -1, false, false));
            grid.Columns.Add(CreateMeasurementColumn(
                MeasurementType.LatentHeat, new LatentHeat(unitSystem.DefaultSpecificHeat), StringTable.GetText2(18490), null, NoValueSentinel));
            grid.Columns.Add(CreateMeasurementColumn(MeasurementType.HeatUnit,
                new HeatUnit(unitSystem.DefaultHeatUnit), StringTable.GetText2(18499), StringTable.GetText2(18508), NoValueSentinel));
        }
        else
        {
            // Each property column requires a number other than its measurement type's open value
            // and rejects negatives, so -2 in the density column gets the negative-value error.
            grid.Columns.Add(CreateMeasurementColumn(
                MeasurementType.Density, new Density(unitSystem.DefaultDensity), null, null, null, true, false));
            grid.Columns.Add(CreateMeasurementColumn(MeasurementType.Viscosity,
                new Viscosity(unitSystem.DefaultViscosity), null, null, null, true, false));
            grid.Columns.Add(CreateMeasurementColumn(
                MeasurementType.SpecificHeat, new SpecificHeat(unitSystem.DefaultSpecificHeat), null, StringTable.GetText2(18513), null, true, false));
            grid.Columns.Add(CreateMeasurementColumn(
                MeasurementType.ThermalConductivity, new ThermalConductivity(
                    unitSystem.DefaultThermalConductivity), null, StringTable.GetText2(18527), null, true, false));
        }

        // Mono's grid sizes the new-row cells before adding them, so it sizes columns only once they are all added.
        grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
    }

    /// <summary>
    /// Builds a bound measurement column: the property name falls back to the measurement type's
    /// name, the header falls back to that property name, and the control Name adds
    /// AppendUnitSuffix. showInUnitUser becomes IsSortable, which makes ValidateCell require a
    /// number that differs from the null value; userCanChange becomes IsHiddenInDesigner, which
    /// when true turns off ValidateCell's negative check.
    /// </summary>
    internal static MeasurementDataGridViewTextBoxColumn CreateMeasurementColumn(MeasurementType measurementType,
        IMeasurement defaultMeasurement, string dataPropertyName = null, string headerText = null, double? defaultValue = null, bool showInUnitUser = true, bool userCanChange = true)
    {
        string str = string.IsNullOrEmpty(dataPropertyName) ? measurementType.ToString() : dataPropertyName;
        MeasurementDataGridViewTextBoxColumn measurementColumn = new MeasurementDataGridViewTextBoxColumn(headerText = string.IsNullOrEmpty(headerText) ? str : headerText,
            measurementType);
        measurementColumn.Name = AppendUnitSuffix(str);
        measurementColumn.IsSortable = showInUnitUser;
        measurementColumn.IsHiddenInDesigner = userCanChange;

        if (defaultMeasurement != null)
            measurementColumn.SelectedMeasurement = defaultMeasurement;

        measurementColumn.DataPropertyName = str;

        // Without a given default, the type's open value becomes the DataSourceNullValue; it is
        // stored as a boxed double, which the Equals comparison in ValidateCell depends on.
        if (ReferenceEquals(defaultValue, null))
            defaultValue = Measurement.GetOpenValue(measurementType);

        measurementColumn.DefaultCellStyle.DataSourceNullValue = defaultValue.Value;
        measurementColumn.DefaultCellStyle.Format = StringTable.GetText2(18541);
        measurementColumn.DefaultCellStyle.NullValue = string.Empty;

        return measurementColumn;
    }

    /// <summary>
    /// Same flag mapping as CreateMeasurementColumn, for a plain column whose null value is the
    /// given number, -1 by default, with no unit or format set.
    /// </summary>
    internal static CustomDataGridViewTextBoxColumn CreateCustomColumn(string dataPropertyName,
        string headerText, double defaultValue = -1, bool showInUnitUser = true, bool userCanChange = true)
    {
        CustomDataGridViewTextBoxColumn textColumn = new CustomDataGridViewTextBoxColumn();

        textColumn.Name = AppendUnitSuffix(dataPropertyName);
        textColumn.HeaderText = headerText;
        textColumn.IsSortable = showInUnitUser;
        textColumn.IsHiddenInDesigner = userCanChange;
        textColumn.DataPropertyName = dataPropertyName;
        textColumn.DefaultCellStyle.DataSourceNullValue = defaultValue;

        return textColumn;
    }

    /// <summary>
    /// Both factories build the column Name with this, so each column's Name is its
    /// DataPropertyName plus this table suffix.
    /// </summary>
    public static string AppendUnitSuffix(string value)
    {
        return value + StringTable.GetText2(18544);
    }

    /// <summary>
    /// Reports binding or formatting failures from any of the three grids in a message box naming
    /// the DataError context.
    /// </summary>
    private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        MessageBox.Show(string.Format(StringTable.GetText2(18551), e.Context), StringTable.GetText2(4272));
    }

    /// <summary>
    /// Checks every cell of a committed row against its stored value; the new placeholder row is
    /// skipped so a blank row shows no errors.
    /// </summary>
    private void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
    {
        var grid = sender as DataGridView;

        if (grid.Rows[e.RowIndex].IsNewRow)
            return;

        ValidateRowCells(e.RowIndex, grid);
    }

    private static void ValidateRowCells(int rowIndex, DataGridView grid)
    {
        foreach (DataGridViewColumn col in grid.Columns)
        {
            ValidateCell(grid, rowIndex, col.Index);
        }
    }

    /// <summary>
    /// Validates the text being committed (FormattedValue) rather than the stored value; the event
    /// is never cancelled, so an invalid entry only gets an error icon.
    /// </summary>
    private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        var grid = sender as DataGridView;

        if (grid.Rows[e.RowIndex].IsNewRow)
            return;

        ValidateCell(grid, e.RowIndex, e.ColumnIndex, e.FormattedValue);
    }

    /// <summary>
    /// Validates the grid cell value and update the grid alert text if it's invalid.
    /// Returns true if the cell's value is valid.
    /// </summary>
    private static bool ValidateCell(DataGridView grid, int rowIndex, int columnIndex, object value = null)
    {
        // Every column added by ConfigureGrid is one of the two custom types, so this cast has a
        // value; measurement columns use BaseHeaderText in messages.
        CustomDataGridViewTextBoxColumn measurementColumn = grid.Columns[columnIndex] as CustomDataGridViewTextBoxColumn;
        string header;

        MeasurementDataGridViewTextBoxColumn measurementColu = measurementColumn as MeasurementDataGridViewTextBoxColumn;
        header = measurementColumn.HeaderText;

        if (measurementColu != null)
            header = measurementColu.BaseHeaderText;

        DataGridViewCell cell = grid[columnIndex, rowIndex];

        // Row validation passes no value, so the stored cell value is checked instead.
        if (value == null)
            value = cell.Value;

        string formattedValue = Convert.ToString(value);

        // Applies only to IsSortable columns: the text must parse as a double and must not equal
        // the column's null value, e.g. -9999 in the latent heat column; empty text fails parsing.
        if (measurementColumn.IsSortable)
        {
            //Validate the cell content for empty and null values. It will show the error icon on the cell
            double number;
            if (double.TryParse(formattedValue, out number))
            {
                //Try to convert the Measurement and check if it's null
                if (number.Equals(measurementColumn.DefaultCellStyle.DataSourceNullValue))
                    cell.ErrorText = string.Format(StringTable.GetText2(18627), header);
                else
                    cell.ErrorText = string.Empty;
            }
            else
                cell.ErrorText = string.Format(StringTable.GetText2(18601), header);
        }
        else
            cell.ErrorText = string.Empty;

        // Runs only when no error was set, the text is not empty and IsHiddenInDesigner is false;
        // a negative number fails unless it equals the column's null value, so -1 passes in a
        // custom bulk column.
        if (string.IsNullOrEmpty(cell.ErrorText) && !string.IsNullOrEmpty(formattedValue) && !measurementColumn.IsHiddenInDesigner)
        {
            double? openValue = null;

            if (!ReferenceEquals(measurementColumn.DefaultCellStyle.DataSourceNullValue, null))
            {
                double number;
                if (double.TryParse(Convert.ToString(measurementColumn.DefaultCellStyle.DataSourceNullValue), out number))
                    openValue = number;
            }

            double newValue;

            if (double.TryParse(Convert.ToString(value), out newValue) && newValue < 0
                && openValue.HasValue && newValue != openValue)
                cell.ErrorText = StringTable.GetText2(18647);
        }

        // True when no error text remains on the cell.
        return string.IsNullOrEmpty(cell.ErrorText);
    }

    public List<string> PendingColumnNames
    {
        get { return columnNames; }
        set { columnNames = value; }
    }

    public FluidPhase FluidState
    {
        // The constructor selects index 0, so a selection exists from the start.
        get { return (fluidCombo.SelectedItem as FluidStateItem).FluidState; }
        set { fluidCombo.SelectedItem = value; }
    }

    /// <summary>
    /// Read only in OnLoad, so it must be set before the form is shown.
    /// </summary>
    public bool IsBulkMode
    {
        get { return isBulkMode; }
        set { isBulkMode = value; }
    }

    /// <summary>
    /// Read only in OnLoad, where it decides whether the TwoPhase entry is kept.
    /// </summary>
    public bool HasExtraItem
    {
        get { return hasExtraItem; }
        set { hasExtraItem = value; }
    }

    public Fluid SelectedFluid
    {
        get 
        {
            // Each read after an OK result rebuilds the fluid from the form and replaces the
            // stored one; otherwise the value assigned before showing is returned.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
                currentFluid = BuildFluid();

            return currentFluid;
        }
        set { currentFluid = value; }
    }
}
