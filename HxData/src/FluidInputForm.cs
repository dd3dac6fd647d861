/*
 * Collects a multi-component fluid definition in a dialog: name, pressure, temperature range,
 * vapor-quality basis, phase option, package names, hazard group, and a grid of components whose
 * compositions are normalized into fractions. The constructor builds the composition and result
 * grid columns and applies the default units of the configured unit system. On load, the form
 * either reuses fluid and package names cached in static lists or requests them asynchronously
 * from a web service, disabling OK on that path. On show, the fluid held in ActiveFluid is copied
 * into the controls and then passed to ApplyFluid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Measurements;
using Measurements.UnitSystems;
using System.ServiceModel;
using IxdeTec.HxMultiCompFluidService;
using IMultiCompFluid = Fluids.IMultiCompFluid;
using IxdeTec;
using Fluids;
using CustomForms;
using CustomCommon.Conversion;

public partial class FluidInputForm : CustomInputForm
{
    #region Private Members

    private const int defaultPhaseCount = 1;

    /// <summary>
    /// Static, so names fetched once are shared by every later instance; OnLoad skips the server
    /// only when both this list and fluidNames2 are non-empty.
    /// </summary>
    private static List<string> fluidNames;
    private static List<string> fluidNames2;
    /// <summary>
    /// Shared suggestion source that OnEditingControlShowing hands to the grid's completing
    /// text-box editors.
    /// </summary>
    private static AutoCompleteStringCollection fluidNameSuggestions;

    private List<int> componentIndexes = new List<int>();
    private ProgressForm fluidSettings;
    /// <summary>
    /// Bound to compositionGrid; every change runs OnBindingListChanged, which recomputes the total
    /// and the fractions.
    /// </summary>
    private BindingList<FluidComponent> components = new BindingList<FluidComponent>();
    private AutoCompleteTextBoxColumn nameColumn;
    private AutoCompleteTextBoxColumn componentColumn;
    private AutoCompleteTextBoxColumn fractionColumn;
    private IMultiCompFluid multiCompFluid   = null;
    private bool namesLoaded;
    private bool namesLoaded2;
    /// <summary>
    /// Guards the error report in OnLoad so that one load attempt reports at most once.
    /// </summary>
    private bool loadReported;
    private bool initialized = true;

    private IContainer componentContainer;
    private Button okButton;
    private Button cancelButton;
    private Button helpButton;
    private TabControl tabControl;
    private TabPage generalTab;
    private TemperatureUserControl maxTemperature;
    private TemperatureUserControl minTemperature;
    private PressureUserControl pressure;
    private TextBox temperatureTextBox;
    private Label totalCompositionLabel;
    private GroupBox phaseGroup;
    private RadioButton defaultRadio;
    private RadioButton massVaporQualityRadio;
    private Label phaseLabel;
    private Label pressureLabel;
    private ComboBox vaporPackageBox;
    private ComboBox liquidPackageBox;
    private Label liquidPackageLabel;
    private TextBox fluidNameBox;
    private Label minTemperatureLabel;
    private Label maxTemperatureLabel;
    private Label compositionLabel;
    private TabPage compositionTab;
    private DataGridView resultsGrid;
    private NumericUpDown intervalInput;
    private TemperatureIntervalUserControl intervalInput2;
    private RadioButton countRadio;
    private RadioButton intervalRadio;
    private Button addButton;
    private CheckBox showPropsCheck;
    private Label intervalLabel;
    private BindableComboBox fluidGroupSelector;
    private DataGridView compositionGrid;
    private Button calculateButton;
    private ComboBox phaseCombo;
    private Label phaseComboLabel;

    /// <summary>
    /// Backing field of ActiveFluid; OnShown loads whatever it holds into the controls.
    /// </summary>
    private IMultiCompFluid fluidCopy;
    private List<string> fluidNameList;
    private bool allowEdit;

    #endregion

    #region Constructors

    /// <summary>
    /// Registers the assembly resolver once per process before any instance is built. It also
    /// creates the shared name caches, so OnLoad can read their counts without null checks.
    /// </summary>
    static FluidInputForm()
    {
        CachedAssemblyResolver.RegisterResolver();
        fluidNames = new List<string>();
        fluidNames2 = new List<string>();
        fluidNameSuggestions = new AutoCompleteStringCollection();
    }

    public FluidInputForm()
    {
        InitializeComponent();

        this.FluidNameList = new List<string>();
        // Sets the static service location that OnLoad later formats into the web service
        // endpoint.
        Fluids.MultiCompFluid.Location = string.Format(StringTable.Get(38806), MainForm2.GetDefaultEndpointAddress());

        nameColumn = CreateColumn(StringTable.Get(35463), StringTable.Get(38822), true, null, false);
        componentColumn = CreateColumn(StringTable.Get(35477), StringTable.Get(35477), true, StringTable.Get(38838), false);
        fractionColumn = CreateColumn(StringTable.Get(38841), StringTable.Get(38841), true, StringTable.Get(38838), true);

        nameColumn.TextBoxStyle = Alignment2.Left;
        nameColumn.CompletionMode = AutoCompleteMode.Suggest;
        // Relative fill weights of 60:20:20 split the width that fill-sized columns share, giving
        // the name column three times the width of either numeric column.
        nameColumn.FillWeight = 60f;
        componentColumn.TextBoxStyle = Alignment2.Right;
        componentColumn.CandidateIndex = 6;
        componentColumn.FillWeight = 20f;
        fractionColumn.TextBoxStyle = Alignment2.Right;
        fractionColumn.CandidateIndex = 6;
        fractionColumn.FillWeight = 20f;

        compositionGrid.Columns.Add(nameColumn);
        compositionGrid.Columns.Add(componentColumn);
        compositionGrid.Columns.Add(fractionColumn);
        // Turned off before DataSource is set, so binding to components adds only the three
        // columns defined here and not one column per FluidComponent property.
        compositionGrid.AutoGenerateColumns = false;
        compositionGrid.DataSource = components;
        compositionGrid.EditingControlShowing += OnEditingControlShowing;
        components.ListChanged += OnBindingListChanged;

        // The unit system comes from the app setting; its defaults choose the units of the input
        // controls and the unit text in the result headers.
        UnitSystem unitSystem = UnitSystem.CreateInstance(AppSettings.UnitSystemName);
        pressure.SelectedPressureType = unitSystem.DefaultPressures;
        minTemperature.SelectedTemperatureType = unitSystem.DefaultTemperature;
        maxTemperature.SelectedTemperatureType = unitSystem.DefaultTemperature;
        // The enum cast keeps the underlying numeric value of the default temperature type.
        intervalInput2.SelectedTemperatureIntervalType = (TemperatureIntervalType)unitSystem.DefaultTemperature;

        fluidGroupSelector.Items.Add(new CeFluidGroupItem(CeFluidGroup.DangerousMedia));
        fluidGroupSelector.Items.Add(new CeFluidGroupItem(CeFluidGroup.NonDangerousMedia));
        fluidGroupSelector.SelectedItem = CeFluidGroup.NonDangerousMedia;

        phaseCombo.Items.Add(new PhaseOption(true));
        phaseCombo.Items.Add(new PhaseOption(false));
        // Index 0 is the option built with true, which matches the SinglePhase setter mapping true
        // to index 0.
        phaseCombo.SelectedIndex = 0;

        resultsGrid.AutoGenerateColumns = false;

        // Each key becomes a result column's DataPropertyName, so it must match a property of the
        // rows bound to resultsGrid. Each value is the header text, formatted with a unit where
        // one applies. Adding the same key twice would throw.
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add(StringTable.Get(18956), string.Format(StringTable.Get(38850), Measurement<TemperatureType, Temperature>.ToString(unitSystem.DefaultTemperature)));
        headers.Add(StringTable.Get(18754), string.Format(StringTable.Get(38868), LatentHeat.ToString(unitSystem.DefaultSpecificHeat)));
        headers.Add(StringTable.Get(38883), string.Format(StringTable.Get(38894), LatentHeat.ToString(unitSystem.DefaultSpecificHeat)));
        headers.Add(StringTable.Get(38912), StringTable.Get(38931));
        headers.Add(StringTable.Get(38952), StringTable.Get(38970));
        headers.Add(StringTable.Get(38990), string.Format(StringTable.Get(39001), Measurement<DensityType, Density>.ToString(unitSystem.DefaultDensity)));
        headers.Add(StringTable.Get(39020), string.Format(StringTable.Get(39033), Measurement<ViscosityType, Viscosity>.ToString(unitSystem.DefaultViscosity)));
        headers.Add(StringTable.Get(39054), string.Format(StringTable.Get(39069), Measurement<ThermalConductivityType, ThermalConductivity>.ToString(unitSystem.DefaultThermalConductivity)));
        headers.Add(StringTable.Get(39094), string.Format(StringTable.Get(39110), Measurement<SpecificHeatType, SpecificHeat>.ToString(unitSystem.DefaultSpecificHeat)));
        headers.Add(StringTable.Get(39135), string.Format(StringTable.Get(39146), Measurement<DensityType, Density>.ToString(unitSystem.DefaultDensity)));
        headers.Add(StringTable.Get(39165), string.Format(StringTable.Get(39178), Measurement<ViscosityType, Viscosity>.ToString(unitSystem.DefaultViscosity)));
        headers.Add(StringTable.Get(39199), string.Format(StringTable.Get(39214), Measurement<ThermalConductivityType, ThermalConductivity>.ToString(unitSystem.DefaultThermalConductivity)));
        headers.Add(StringTable.Get(39239), string.Format(StringTable.Get(39255), Measurement<SpecificHeatType, SpecificHeat>.ToString(unitSystem.DefaultSpecificHeat)));
        headers.Add(StringTable.Get(39280), string.Format(StringTable.Get(39292), Measurement<DensityType, Density>.ToString(unitSystem.DefaultDensity)));
        headers.Add(StringTable.Get(39311), string.Format(StringTable.Get(39325), Measurement<ViscosityType, Viscosity>.ToString(unitSystem.DefaultViscosity)));
        headers.Add(StringTable.Get(39346), string.Format(StringTable.Get(39362), Measurement<ThermalConductivityType, ThermalConductivity>.ToString(unitSystem.DefaultThermalConductivity)));
        headers.Add(StringTable.Get(39387), string.Format(StringTable.Get(39404), Measurement<SpecificHeatType, SpecificHeat>.ToString(unitSystem.DefaultSpecificHeat)));
        headers.Add(StringTable.Get(39429), StringTable.Get(39444));

        // Adds one read-only, wrapped, centered text column per entry, in the dictionary's
        // enumeration order.
        foreach (KeyValuePair<string, string> header in headers)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = header.Value;
            column.Name = string.Format(StringTable.Get(39466), header.Key);
            column.DataPropertyName = header.Key;
            column.ReadOnly = true;
            column.CellTemplate.Style.WrapMode = DataGridViewTriState.True;
            column.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resultsGrid.Columns.Add(column);
        }

        // Runs these handlers once with a null sender, so the interval, property-display and unit
        // controls match the initial radio and check states before the form is shown.
        UpdateIntervalControls(null, EventArgs.Empty);
        OnShowPropsChanged(null, EventArgs.Empty);

        if (defaultRadio.Checked)
        {
            UseMolarUnits(null, EventArgs.Empty);
        }
        else
        {
            UseMassUnits(null, EventArgs.Empty);
        }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Read by OnShown, so it must be set before the form is shown if the controls are to be
    /// prefilled.
    /// </summary>
    public IMultiCompFluid ActiveFluid
    {
        get { return fluidCopy; }
        set { fluidCopy = value; }
    }

    public List<string> FluidNameList
    {
        get { return fluidNameList; }
        set { fluidNameList = value; }
    }

    /// <summary>
    /// The setter maps true to index 0 and false to index 1 of phaseCombo. The getter reads
    /// IsSinglePhase from whichever option is selected.
    /// </summary>
    public bool SinglePhase
    {
        get { return (this.phaseCombo.SelectedItem  as PhaseOption).IsSinglePhase; }
        set { this.phaseCombo.SelectedIndex = value ? 0 : 1; }
    }

    public bool AllowEdit
    {
        get { return allowEdit; }
        set { allowEdit = value; }
    }

    public bool OkEnabled
    {
        get { return this.okButton.Enabled; }
        set { this.okButton.Enabled = value;}
    }
    #endregion

    #region Overrides

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // When editing is allowed, the combo is enabled and its current selection is reassigned.
        // Otherwise the combo is locked on index 0, the single-phase option built with true.
        if (AllowEdit)
        {
            this.phaseCombo.Enabled = true;
            this.phaseCombo.SelectedIndex = SinglePhase ? 0 : 1;
        }
        else
        {
            this.phaseCombo.SelectedIndex = 0;
            this.phaseCombo.Enabled = false;
        }

        // If an earlier instance filled both static caches, no server call is made: the flags are
        // set, OK is enabled and the package boxes are filled from the caches.
        if (fluidNames2.Count > 0 && fluidNames.Count > 0)
        {
            namesLoaded2 = true;
            namesLoaded = true;
            this.OkEnabled = true;
            this.FillPackageBoxes();
        }    
        else
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                this.OkEnabled = false;
                // Cleared before the requests start so that a failure in this attempt gets
                // reported.
                loadReported = false;

                // Creates a fresh client for each load. The secure-binding setting chooses the
                // binding, and the address is formatted from the static location set in the
                // constructor.
                MultiCompFluidClient webService = new MultiCompFluidClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), new EndpointAddress(string.Format(StringTable.Get(39479), Fluids.MultiCompFluid.Location)));

                // Each handler is attached before its async call starts. The client itself is
                // passed as user state, so each completion handler receives it along with the
                // result.
                webService.GetPackageNamesCompleted += OnPackageNamesLoaded;
                webService.GetPackageNamesAsync(webService);
                webService.GetFluidNamesCompleted += OnFluidNamesLoaded;
                webService.GetFluidNamesAsync(webService);
            }
            catch (Exception ex)
            {
                // Catches only exceptions thrown while creating the client or starting the calls.
                // Errors inside the event-based async requests reach the completion handlers
                // instead.
                if (!loadReported)
                {
                    loadReported = true;
                    ErrorReporter.ReportExceptionWithSubject(ex, "Unable to load Fluid or Package names from the server.  The server may be down, or you may not have a valid network connect.  If you would like to install these off-line, please find them in the install folder.  Called from: FluidInputForm.OnLoad()");
                   
                   
                    MessageBox.Show("HXUS has encountered en error.  Some features might function unintentionally.\n     Please restart HXUS and enter your login credentials when prompted.", "Error");
                }

                // The wait cursor is reset here only on failure; on the success path it is still
                // set when this method returns.
                this.Cursor = Cursors.Default;
            }
        }

    }

    protected override void OnShown(EventArgs e)
    {
        // LoadFluid runs before base.OnShown, so the controls are filled before any Shown
        // subscribers run.
        this.LoadFluid(ActiveFluid);

        this.fluidNameBox.Focus();
        
        base.OnShown(e);
    }

    #endregion

    #region Private Methods

    private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        // The grid reuses editing controls across cells, so the suggestion source is reassigned
        // each time an editor appears.
        TextBox textBox = e.Control as TextBox;

        // Editors that are not text boxes, or whose completion is off, keep their settings. Only
        // completing editors, such as the name column set to Suggest, get the shared fluid-name
        // list.
        if (textBox == null || textBox.AutoCompleteMode == AutoCompleteMode.None)
        {
            return;
        }

        textBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
        textBox.AutoCompleteCustomSource = fluidNameSuggestions;
    }

    private void OnBindingListChanged(object sender, ListChangedEventArgs e)
    {
        // An empty list returns early and leaves the last total in the text box unchanged.
        if (components.Count <= 0)
        {
            return;
        }

        // The total and fractions are recomputed from scratch on every change. For compositions 2
        // and 6, the box shows 8.0000 and the fractions become 0.25 and 0.75. A total of zero or
        // less leaves the fractions as they were.
        double sum = components.Sum(x => x.Composition);
        this.temperatureTextBox.Text = sum.ToString("0.0000");

        if (sum > 0)
        {
            foreach (FluidComponent component in components)
            {
                component.Fraction = component.Composition / sum;
            }
        }
    }

    /// <summary>
    /// Copies a fluid's settings into the controls and rebuilds the component list, then hands the
    /// fluid to ApplyFluid, which is called even when the fluid is null.
    /// </summary>
    private void LoadFluid(IMultiCompFluid fluid)
    {
       
        if (fluid != null)
        {
            this.fluidNameBox.Text = fluid.Name;
            this.pressure.SelectedItem = fluid.OperatingPressure;
            this.minTemperature.SelectedItem = fluid.GetMinTemp();
            this.maxTemperature.SelectedItem = fluid.GetMaxTemp();



            // Both radios are set explicitly so the molar or mass basis follows the fluid and not
            // the previous state.
            this.defaultRadio.Checked = fluid.IsMolarVaporQuality;
            this.massVaporQualityRadio.Checked = !fluid.IsMolarVaporQuality;
            this.SinglePhase = fluid.IsSinglePhase;
            // Clearing first replaces any rows left by an earlier load. Each Add below also raises
            // ListChanged and reruns OnBindingListChanged.
            this.components.Clear();

            for (int i = 0; i < fluid.Components.Count; i++)
            {
                // The stored composition is scaled by TotalComposition, so a component of 0.3 in a
                // fluid with a total of 10 shows as 3.
                components.Add(new FluidComponent()
                {
                    ComponentName = fluid.Components[i].FluidName,
                    Composition = fluid.TotalComposition * fluid.Components[i].Composition
                });                    
            }

            // Recomputed after the loop so the shown total and fractions reflect the full list.
            // With compositions 3 and 7, the box shows 10.0000 and the fractions are 0.3 and 0.7.
            double sum = components.Sum(x => x.Composition);
            this.temperatureTextBox.Text = sum.ToString("0.0000");

            foreach (FluidComponent component in components)
            {
                component.Fraction = component.Composition / sum;
            }

            this.liquidPackageBox.Text = fluid.LiquidPackageName;
            this.vaporPackageBox.Text = fluid.VaporPackageName;

            // An unset hazard group, the enum's default value, is shown as NonDangerousMedia, the
            // same default the constructor selects.
            if (fluid.CeFluidGroup == default(CeFluidGroup))
            {
                this.fluidGroupSelector.SelectedItem = CeFluidGroup.NonDangerousMedia;
            }
            else
            {
                this.fluidGroupSelector.SelectedItem = fluid.CeFluidGroup;
            }
           
        }

        this.ApplyFluid(fluid);
    }
    #endregion
}
