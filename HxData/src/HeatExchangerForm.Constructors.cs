/*
 * Sets up the heat exchanger form. The instance constructor first creates every binding list and
 * helper object, then calls InitializeComponent. It then binds the designer-created boxes to those
 * lists and fills the run-type list from application settings. Finally it attaches the presenter
 * and event handlers and applies defaults. The static constructor sets type-wide values once,
 * before any instance exists, and Dispose releases the designer's component container before the
 * base form cleanup. Several lists feed more than one box, so filling one list updates every box
 * bound to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Common;

using CustomForms;

using HxData.Model;

using IxdeTec;

using Measurements.UnitSystems;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    #region Constructors and Destructors
    /// <summary>
    /// Initializes a new instance of the HeatExchangerForm class.
    /// </summary>
    public HeatExchangerForm()
    {
        // The lists are created before InitializeComponent and before the bindings below, so each
        // control receives an existing list rather than null. The lists start empty and are filled
        // elsewhere.
        modelItems = new BindingList<GuiMetalMatlCode>();
        plateThicknessBindingList = new BindingList<PlateThickness>();
        flangeItems = new BindingList<GuiMetalMatlCode>();
        side1GasketMatlsBindingList = new BindingList<GasketMatlCode>();
        side2GasketMatlsBindingList = new BindingList<GasketMatlCode>();
        designItems = new BindingList<GuiMetalMatlCode>();
        connectionItems = new BindingList<GuiMetalMatlCode>();
        side1ConnectionCodeBindingList = new BindingList<ConnectionCode>();
        side2ConnectionCodeBindingList = new BindingList<ConnectionCode>();
        side1NominalSizeBindingList = new BindingList<NominalSize>();
        side2NominalSizeBindingList = new BindingList<NominalSize>();
        metalMatlList = new BindingList<GuiMetalMatlCode>();
        frameTypeItems = new BindingList<FrameType>();
        StandardItems = new BindingList<string>();
        shellMaterialNames = new BindingList<string>();
        flangeMaterialItems = new BindingList<string>();
        pitchValues = new BindingList<int>();
        passCountItems = new BindingList<int>();
        BatchItems = new BindingList<string>();
        flowDiverterList = new BindingList<string>();
        runTypeItems = new BindingList<RunTypeGUI>();
        engineeringStandardsBindingList = new BindingList<EngineeringStandard>();
        productionLocationsBindingList = new BindingList<ProductionLocation>();
        performanceFactorsBindingList = new BindingList<PerformanceFactor>();
        applicationTypesBindingList = new BindingList<PerformanceFactor>();
        // headerFont is a new Font built from the default control font with only the style changed
        // to italic.
        headerFont = new Font(Control.DefaultFont, FontStyle.Italic);
        highlightColor = Color.DimGray;
        duplicateModels = new List<DuplicateModelComb>();
        ValueCache = new List<KeyValuePair<string, RunRequest>>();
        calculationResults = new List<CalculationCase>();
        isInitialized = true;
        // The form starts in the US unit system.
        unitSystem = UnitSystem.CreateInstance(UnitSystems.US);
        currentFileName = string.Empty;
        isExporting = true;
        changedFieldNames = new List<string>();
        dataProvider = new CurrencyRepository();

        // InitializeComponent creates the designer controls. Every control reference after this
        // line depends on it having run, and would be null if it were moved below them.
        InitializeComponent();

        #region Dropdown Data Sources
        // Each box gets its list through BoundDataSource. The member names come from StringTable
        // entries rather than literals, so renaming a property on a list item type also requires
        // the matching table entry to change.
        flowDiverterPanel.BoundDataSource = flowDiverterList;

        // Only a value member is set here. The display member is an empty string.
        ShellDiameterBox.BoundDataSource = plateThicknessBindingList;
        ShellDiameterBox.ValueMemberName = StringTable.GetText2(62533);
        ShellDiameterBox.DisplayMemberName = string.Empty;

        // BaffleSpacingBox, NozzleRatingBox and HeadRatingBox share side1NominalSizeBindingList.
        // TubeCountBox, TubeRatingBox and ShellRatingBox share side2NominalSizeBindingList. All
        // six use the same table entry for both display and value members.
        BaffleSpacingBox.BoundDataSource = side1NominalSizeBindingList;
        BaffleSpacingBox.DisplayMemberName = StringTable.GetText2(62543);
        BaffleSpacingBox.ValueMemberName = StringTable.GetText2(62543);

        TubeCountBox.BoundDataSource = side2NominalSizeBindingList;
        TubeCountBox.DisplayMemberName = StringTable.GetText2(62543);
        TubeCountBox.ValueMemberName = StringTable.GetText2(62543);

        NozzleRatingBox.BoundDataSource = side1NominalSizeBindingList;
        NozzleRatingBox.DisplayMemberName = StringTable.GetText2(62543);
        NozzleRatingBox.ValueMemberName = StringTable.GetText2(62543);

        TubeRatingBox.BoundDataSource = side2NominalSizeBindingList;
        TubeRatingBox.DisplayMemberName = StringTable.GetText2(62543);
        TubeRatingBox.ValueMemberName = StringTable.GetText2(62543);

        HeadRatingBox.BoundDataSource = side1NominalSizeBindingList;
        HeadRatingBox.DisplayMemberName = StringTable.GetText2(62543);
        HeadRatingBox.ValueMemberName = StringTable.GetText2(62543);

        ShellRatingBox.BoundDataSource = side2NominalSizeBindingList;
        ShellRatingBox.DisplayMemberName = StringTable.GetText2(62543);
        ShellRatingBox.ValueMemberName = StringTable.GetText2(62543);

        // The connection-code, gasket and metal-material boxes all use one shared table entry for
        // the value member. Their display member comes from one of two other entries, depending on
        // the item type.
        TubeDiameterBox.BoundDataSource = side1ConnectionCodeBindingList;
        TubeDiameterBox.DisplayMemberName = StringTable.GetText2(30711);
        TubeDiameterBox.ValueMemberName = StringTable.GetText2(24048);

        HeadDiameterBox.BoundDataSource = side2ConnectionCodeBindingList;
        HeadDiameterBox.DisplayMemberName = StringTable.GetText2(30711);
        HeadDiameterBox.ValueMemberName = StringTable.GetText2(24048);

        ShellThicknessBox.BoundDataSource = metalMatlList;
        ShellThicknessBox.DisplayMemberName = StringTable.GetText2(35214);
        ShellThicknessBox.ValueMemberName = StringTable.GetText2(24048);

        PassCountBox.BoundDataSource = side1GasketMatlsBindingList;
        PassCountBox.DisplayMemberName = StringTable.GetText2(30711);
        PassCountBox.ValueMemberName = StringTable.GetText2(24048);

        TubeLengthBox.BoundDataSource = side2GasketMatlsBindingList;
        TubeLengthBox.DisplayMemberName = StringTable.GetText2(30711);
        TubeLengthBox.ValueMemberName = StringTable.GetText2(24048);

        BaffleCutBox.BoundDataSource = designItems;
        BaffleCutBox.DisplayMemberName = StringTable.GetText2(35214);
        BaffleCutBox.ValueMemberName = StringTable.GetText2(24048);

        HeadThicknessBox.BoundDataSource = connectionItems;
        HeadThicknessBox.DisplayMemberName = StringTable.GetText2(35214);
        HeadThicknessBox.ValueMemberName = StringTable.GetText2(24048);

        ShellLengthBox.BoundDataSource = modelItems;
        ShellLengthBox.DisplayMemberName = StringTable.GetText2(35214);
        ShellLengthBox.ValueMemberName = StringTable.GetText2(24048);

        // ModeSelector is bound while runTypeItems is still empty. Because BindingList raises
        // ListChanged on Add, the run types added below still appear in it.
        ModeSelector.BoundDataSource = runTypeItems;
        ModeSelector.ValueMemberName = StringTable.GetText2(62555);
        ModeSelector.DisplayMemberName = string.Empty;

        engineeringStandardInput.BoundDataSource = engineeringStandardsBindingList;
        engineeringStandardInput.ValueMemberName = StringTable.GetText2(26208);
        engineeringStandardInput.DisplayMemberName = string.Empty;

        performanceFactorInput.BoundDataSource = performanceFactorsBindingList;
        performanceFactorInput.DisplayMemberName = StringTable.GetText2(33145);
        performanceFactorInput.ValueMemberName = StringTable.GetText2(62563);

        // Run types are added in this order: Optimization, Batch, BackCalculation, Rating, each
        // only if AppSetting enables it. With all four disabled, the selector has no items.
        if (AppSetting.IsRunTypeEnabled(RunType.Optimization))
        {
            runTypeItems.Add(new RunTypeGUI(RunType.Optimization));
        }

        if (AppSetting.IsRunTypeEnabled(RunType.Batch))
        {
            runTypeItems.Add(new RunTypeGUI(RunType.Batch));
        }

        if (AppSetting.IsRunTypeEnabled(RunType.BackCalculation))
        {
            runTypeItems.Add(new RunTypeGUI(RunType.BackCalculation));
        }

        if (AppSetting.IsRunTypeEnabled(RunType.Rating))
        {
            runTypeItems.Add(new RunTypeGUI(RunType.Rating));
        }

        // productionLocationBox takes its list through DataSource rather than BoundDataSource like
        // the other boxes.
        productionLocationBox.DataSource = productionLocationsBindingList;

        #endregion

        // The presenter is created only after the lists and bindings exist, and receives this form
        // as its view.
        ConversionState = new HeatExchangerPresenter(this);

        MinimumValueInput.ValueValidating += WhenValidatingRvalue;
        CheckBoxEnabled.CheckedChanged += OnWeldedPheCheckChanged;
        // formState, formController and printSettings are created here, but only formState and
        // printSettings get event handlers.
        formState = new RecordEditForm();
        formState.DataSubmitted += MarshalToUiThread;
        formState.IsDirtyChanged += OnFlagChanged;
        formController = new LengthInputPanel();
        printSettings = new PageEditor();
        printSettings.RemarksChanged += OnReportTextChanged;
        // The three sync methods are called directly with a null sender and EventArgs.Empty, so
        // they must not rely on the sender. They run before ApplyLocalizedTexts.
        SyncPressureValueOne(null, EventArgs.Empty);
        SyncPressureValueThree(null, EventArgs.Empty);
        SyncPressureValueFour(null, EventArgs.Empty);
        ApplyLocalizedTexts();

        // The measurement handlers are attached only after the initial sync calls and
        // localization. Events raised during those earlier steps therefore do not reach them.
        ModeSelector.ChildValidating += OnMeasurementChanged;
        inletPressure.TextChanged += OnMeasurementSelected;
        maxPressure.TextChanged += OnMeasurementSelected;
        designPressure.TextChanged += OnMeasurementSelected;
        HeadDiameterBox.ChildValidating += OnMeasurementChanged;
        TubeCountBox.ChildValidating += OnMeasurementChanged;
        HeadThicknessBox.ChildValidating += OnMeasurementChanged;
        TubeLengthBox.ChildValidating += OnMeasurementChanged;
        TubeLengthBox.ChildValidating += OnMeasurementChanged;
        ChnlPanel.ChildValidating += OnMeasurementChanged;
        ShellDiameterBox.ChildValidating += OnMeasurementChanged;
        ShellLengthBox.ChildValidating += OnMeasurementChanged;
        TubeDiameterBox.ChildValidating += OnMeasurementChanged;
        BaffleSpacingBox.ChildValidating += OnMeasurementChanged;
        BaffleCutBox.ChildValidating += OnMeasurementChanged;
        PassCountBox.ChildValidating += OnMeasurementChanged;
        ShellThicknessBox.ChildValidating += OnMeasurementChanged;
        ShellThicknessBox.ChildValidating += UpdateNullCheckVisibility;
        ReadyCheckBox.CheckedChanged += OnMeasurementEdited;
        ImperialRadio.CheckedChanged += OnMeasurementEdited;
        applicationTypeInput.ChildValidating += OnMeasurementChanged;
        // HeadMaterialCombo reports through ValueChanged to OnMeasurementRemoved. The boxes above
        // report through ChildValidating, TextChanged or CheckedChanged.
        HeadMaterialCombo.ValueChanged += OnMeasurementRemoved;

        // The pressure and temperature controls each route selection changes to
        // OnMeasurementChanged and text edits to OnMeasurementSelected.
        inletPressure.SelectedIndexChanged += OnMeasurementChanged;
        inletPressure.TextChanged += OnMeasurementSelected;
        outletPressure.SelectedIndexChanged += OnMeasurementChanged;
        outletPressure.TextChanged += OnMeasurementSelected;
        inletTemperature.SelectedIndexChanged += OnMeasurementChanged;
        inletTemperature.TextChanged += OnMeasurementSelected;
        RadioOptionFirst.CheckedChanged += OnMeasurementEdited;

        designPressure.SelectedIndexChanged += OnMeasurementChanged;
        designPressure.TextChanged += OnMeasurementSelected;
        designPressure2.SelectedIndexChanged += OnMeasurementChanged;
        designPressure2.TextChanged += OnMeasurementSelected;
        designTemperature.SelectedIndexChanged += OnMeasurementChanged;
        designTemperature.TextChanged += OnMeasurementSelected;
        BottomRadio.CheckedChanged += OnMeasurementEdited;

        // changedFieldNames starts with the control Names of six boxes: ShellThickness,
        // ShellLength, PassCount, BaffleCut, TubeLength and HeadThickness.
        changedFieldNames.Add(ShellThicknessBox.Name);
        changedFieldNames.Add(ShellLengthBox.Name);
        changedFieldNames.Add(PassCountBox.Name);
        changedFieldNames.Add(BaffleCutBox.Name);
        changedFieldNames.Add(TubeLengthBox.Name);
        changedFieldNames.Add(HeadThicknessBox.Name);

        // These defaults are applied after all handlers are attached, so any change event they
        // raise reaches the handlers above.
        this.UseEnterKeyAsTab = AppSettings2.UseEnterKeyAsTab;
        DisplayedNumber = 0;
        MinimumValueInput.Value = (decimal)AppSettings2.DefaultMinimum;
        // The flow direction starts as counter-current.
        SetFlowDirection(FlowDirectionFluid.CounterCurrent);

        // The inlet and outlet flow controls each ask the form to compute density through a
        // separate method.
        InletFlowControl.CalculateDensity += ComputeDensityFromInputs;
        OutletFlowControl.CalculateDensity += ComputeDensityFromOutputs;

        productionLocationBox.SelectedIndexChanged += OnProductionLocationChanged;
        IncludeHeaderCheck.CheckedChanged += HideDetailPanels;

        // When the configured value is 2, the filter radio buttons keep their designer state. For
        // any other value, the active filter is selected instead of the all filter.
        if (AppSetting.ConfiguredIntValue != 2)
        {
            allFilterRadio.Checked = false;
            activeFilterRadio.Checked = true;
        }
    }

    /// <summary>
    /// Runs once, before the first instance is created or any static member is used. Every form
    /// instance therefore shares these values, and a change made by one form is seen by the others.
    /// </summary>
    static HeatExchangerForm()
    {
        // Math.Pow returns the double 16.0, and the cast turns it into the int 16.
        DefaultGridSize = (int)Math.Pow(2, 4);
        cachedDesignPressure = null;
        absolutePressure = null;
        cachedDesignTemp = null;
        IsMetricMode = false;
        CurrentProjectName = "";
        // The f suffix stores the value as a float.
        cachedTestPressureFactor = 1.3f;
        // double.MaxValue is the starting value until the pressure limit is read.
        maxPressurePsig = double.MaxValue;
        IsCalculated = false;
        ActiveFluid = null;
        // An index of -1 together with a null ActiveFluid represents the state where no fluid is
        // selected.
        ActiveFluidIndex = -1;
    }

    /// <summary>
    /// The disposing flag is true on an explicit Dispose call and false from a finalizer. Only in
    /// the first case are the managed designer components released. A null components container is
    /// skipped. base.Dispose runs in every case, so the base form's cleanup is never bypassed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion
}
