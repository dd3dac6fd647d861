/*
 * Builds and wires the model selection form, and exposes the view members that its
 * HeatExchangerPanel presenter and other callers read. The static constructor registers an
 * assembly resolver and resets shared static flags. The instance constructor then binds each
 * selector to its backing list, adds the enabled run types, and creates the presenter and helper
 * forms. Last, it subscribes the input controls to the change handlers. Each read of Calculation
 * rebuilds the exchanger model on the UI thread, and setting SequenceValue to a new number
 * retitles the window and signals an input change.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView
{
    static ModelSelectionForm()
    {
        // A static constructor runs once, before the type's first use, so the resolver is
        // registered a single time and ahead of every field set below.
        CachedAssemblyResolver.RegisterResolver();
        // Two to the fourth power gives a spacing of 16.
        ButtonSpacing = (int)Math.Pow(2d, 4d);
        DefaultRatio = 1.2999999523162842;
        MaxDoubleValue = double.MaxValue;
        InletPressure = null;
        OutletPressure = null;
        ProcessTemperature = null;
        ActiveFileName = "";
        IsBatchMode = false;
        IsCalculated = false;
        ActiveFluid = null;
        PendingSideIndex = -1;
        IsLoading = false;
        IsDirty = false;
        IsValidated = false;
        IsCalculated2 = false;
        IsExported = false;
        IsInitialized = false;
        SyncLock = new object();
    }

    public ModelSelectionForm()
    {
        InitializeComponent();

        UnitSelector.DataSource = TextItemsFive;

        // With an empty DisplayMember a ComboBox shows each item's ToString() text, while
        // ValueMember still picks the property that SelectedValue returns.
        ItemSelectorTwo.DataSource = plateThicknessBindingList;
        ItemSelectorTwo.ValueMember = StringTable.Get(63244);
        ItemSelectorTwo.DisplayMember = string.Empty;

        ItemSelectorTen.DataSource = side1NominalSizeBindingList;
        ItemSelectorTen.DisplayMember = StringTable.Get(63254);
        ItemSelectorTen.ValueMember = StringTable.Get(63254);

        ItemSelectorSeven.DataSource = side2NominalSizeBindingList;
        ItemSelectorSeven.DisplayMember = StringTable.Get(63254);
        ItemSelectorSeven.ValueMember = StringTable.Get(63254);

        // Several combos share side1NominalSizeBindingList or side2NominalSizeBindingList. Under
        // the form's default BindingContext, controls bound to the same list share one
        // CurrencyManager, so moving the selection in one can move it in the others.
        SideTwoNominalSelector.DataSource = side1NominalSizeBindingList;
        SideTwoNominalSelector.DisplayMember = StringTable.Get(63254);
        SideTwoNominalSelector.ValueMember = StringTable.Get(63254);

        SideTwoExtraSelector.DataSource = side2NominalSizeBindingList;
        SideTwoExtraSelector.DisplayMember = StringTable.Get(63254);
        SideTwoExtraSelector.ValueMember = StringTable.Get(63254);

        SideOneNominalSelector.DataSource = side1NominalSizeBindingList;
        SideOneNominalSelector.DisplayMember = StringTable.Get(63254);
        SideOneNominalSelector.ValueMember = StringTable.Get(63254);

        SideOneExtraSelector.DataSource = side2NominalSizeBindingList;
        SideOneExtraSelector.DisplayMember = StringTable.Get(63254);
        SideOneExtraSelector.ValueMember = StringTable.Get(63254);

        ItemSelectorNine.DataSource = side1ConnectionCodeBindingList;
        ItemSelectorNine.DisplayMember = StringTable.Get(31084);
        ItemSelectorNine.ValueMember = StringTable.Get(24312);

        ItemSelectorFive.DataSource = side2ConnectionCodeBindingList;
        ItemSelectorFive.DisplayMember = StringTable.Get(31084);
        ItemSelectorFive.ValueMember = StringTable.Get(24312);

        ItemSelectorFour.DataSource = CoverItemsBindingList;
        ItemSelectorFour.DisplayMember = StringTable.Get(35625);
        ItemSelectorFour.ValueMember = StringTable.Get(24312);

        ItemSelectorTwelve.DataSource = side1GasketMatlsBindingList;
        ItemSelectorTwelve.DisplayMember = StringTable.Get(31084);
        ItemSelectorTwelve.ValueMember = StringTable.Get(24312);

        ItemSelectorEight.DataSource = side2GasketMatlsBindingList;
        ItemSelectorEight.DisplayMember = StringTable.Get(31084);
        ItemSelectorEight.ValueMember = StringTable.Get(24312);

        ItemSelectorEleven.DataSource = GasketItemsBindingList;
        ItemSelectorEleven.DisplayMember = StringTable.Get(35625);
        ItemSelectorEleven.ValueMember = StringTable.Get(24312);

        ItemSelectorSix.DataSource = FlangeItemsBindingList;
        ItemSelectorSix.DisplayMember = StringTable.Get(35625);
        ItemSelectorSix.ValueMember = StringTable.Get(24312);

        ItemSelectorThree.DataSource = PrimaryItemsBindingList;
        ItemSelectorThree.DisplayMember = StringTable.Get(35625);
        ItemSelectorThree.ValueMember = StringTable.Get(24312);

        SideTwoSelector.DataSource = RunTypes;
        SideTwoSelector.ValueMember = StringTable.Get(63266);
        SideTwoSelector.DisplayMember = string.Empty;

        ItemSelectorOne.DataSource = engineeringStandardsBindingList;
        ItemSelectorOne.ValueMember = StringTable.Get(26581);
        ItemSelectorOne.DisplayMember = string.Empty;

        PerformanceSelector.DataSource = performanceFactorsBindingList;
        PerformanceSelector.DisplayMember = StringTable.Get(33518);
        PerformanceSelector.ValueMember = StringTable.Get(63274);

        // Only run types enabled in the settings are offered. They are appended in this fixed
        // order, after the list was already given to SideTwoSelector above.
        if (AppSetting.IsRunTypeEnabled(Common.RunType.Optimization))
        {
            RunTypes.Add(new IxdeTec.RunTypeGUI(Common.RunType.Optimization));
        }
        if (AppSetting.IsRunTypeEnabled(Common.RunType.Batch))
        {
            RunTypes.Add(new IxdeTec.RunTypeGUI(Common.RunType.Batch));
        }
        if (AppSetting.IsRunTypeEnabled(Common.RunType.BackCalculation))
        {
            RunTypes.Add(new IxdeTec.RunTypeGUI(Common.RunType.BackCalculation));
        }
        if (AppSetting.IsRunTypeEnabled(Common.RunType.Rating))
        {
            RunTypes.Add(new IxdeTec.RunTypeGUI(Common.RunType.Rating));
        }

        ProductionLocationCombo.DataSource = productionLocationsBindingList;
        // The presenter is handed this form as its view; the Presenter property returns this same
        // instance.
        PresenterInstance = new HeatExchangerPanel(this);
        MainGridSelectorTwo.ValueValidating += new CancelEventHandler(ValidateFlowRate);
        FirstCheckBox.CheckedChanged += new EventHandler(HandleWeldedChanged);
        ResultsProvider = new ProfileForm();
        // Profile changes and dirty-state changes raised by the helper form are routed back into
        // this form's handlers.
        ResultsProvider.ProfileChanged += new EventHandler<LengthValueEventArgs>(SendToUiContext);
        ResultsProvider.IsDirtyChanged += new EventHandler(HandleSelectionChanged);
        ValidationService = new LengthInputPanel();
        ChangeTracker = new PageEditor();
        ChangeTracker.Closed += new EventHandler(ShowTruncatedLabel);
        // The pressure handlers are called directly, with a null sender and empty args, so their
        // logic runs once for the initial control values.
        OnPrimaryPressureChanged(null, EventArgs.Empty);
        OnTertiaryPressureChanged(null, EventArgs.Empty);
        OnQuaternaryPressureChanged(null, EventArgs.Empty);
        ApplyLocalizedText();

        // These subscriptions come after the DataSource assignments above. Selection changes
        // raised while binding during construction therefore never reach
        // OnFirstMeasurementChanged.
        SideTwoSelector.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideOnePressureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        ProcessPressureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        SideTwoPressureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        ItemSelectorFive.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorSeven.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorSix.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorEight.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorEight.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideOneSelector.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorTwo.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorThree.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorNine.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorTen.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorEleven.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorTwelve.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorFour.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        ItemSelectorFour.SelectedIndexChanged += new EventHandler(UpdateCheckBoxVisibility);
        ToggleCheckBox.CheckedChanged += new EventHandler(OnThirdMeasurementChanged);
        SideOneRadioButton.CheckedChanged += new EventHandler(OnThirdMeasurementChanged);
        ApplicationSelector.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        MainGridSelector.ValueChanged += new EventHandler(OnFourthMeasurementChanged);
        SideOnePressureControl.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideOnePressureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        SideOnePressureControlTwo.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideOnePressureControlTwo.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        SideOneTemperatureControl.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideOneTemperatureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        FirstRadioButton.CheckedChanged += new EventHandler(OnThirdMeasurementChanged);
        SideTwoPressureControl.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideTwoPressureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        SideTwoPressureControlTwo.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideTwoPressureControlTwo.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        SideTwoTemperatureControl.SelectedIndexChanged += new EventHandler(OnFirstMeasurementChanged);
        SideTwoTemperatureControl.TextChanged += new EventHandler(OnSecondMeasurementChanged);
        SecondRadioButton.CheckedChanged += new EventHandler(OnThirdMeasurementChanged);

        // Collects the names of six of the selectors in ItemNames.
        ItemNames.Add(ItemSelectorFour.Name);
        ItemNames.Add(ItemSelectorThree.Name);
        ItemNames.Add(ItemSelectorTwelve.Name);
        ItemNames.Add(ItemSelectorEleven.Name);
        ItemNames.Add(ItemSelectorEight.Name);
        ItemNames.Add(ItemSelectorSix.Name);

        UseEnterKeyAsTab = AppSettings2.UseEnterKeyAsTab;
        // This goes through the setter, which returns early when the stored number already equals
        // 0. In that case the title is left untouched and OnInputChanged is not raised.
        SequenceValue = 0;
        MainGridSelectorTwo.Value = (decimal)AppSettings2.DefaultMinimum;
        SetFlowDirection(Common.FlowDirectionFluid.CounterCurrent);
        SideOneFlowsControl.CalculateDensity += new CustomCommon.Conversion.CalculateDensityDelegate(ComputeDensity);
        SideTwoFlowsControl.CalculateDensity += new CustomCommon.Conversion.CalculateDensityDelegate(ComputeDensityAlternate);
        ProductionLocationCombo.SelectedIndexChanged += new EventHandler(UpdateLocationDetails);
        AllFramesCheckBox.CheckedChanged += new EventHandler(HandleDisplayToggle);
        // Any configured value other than 2 selects SecondOptionRadio. A value of 2 keeps whatever
        // checked state the radios already have.
        if (AppSetting.ConfiguredIntValue != 2)
        {
            FirstOptionRadio.Checked = false;
            SecondOptionRadio.Checked = true;
        }
        CurrentProductionLocation = LoadCurrentProductionLocation();
    }

    public event EventHandler ValueChanged
    {
        // Lock-free add: it reads the current delegate, combines the new handler into it and swaps
        // it in only if the field still holds the value read. If another thread changed the field
        // in between, the loop retries with the newer delegate, so no handler is lost.
        add
        {
            EventHandler current = ValueChangedHandler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref ValueChangedHandler, combined, previous);
            }
            while (current != previous);
        }
        // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler that was
        // never added leaves the delegate unchanged.
        remove
        {
            EventHandler current = ValueChangedHandler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref ValueChangedHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    public bool IsLocked2
    {
        get
        {
            return IsLocked;
        }
    }

    public bool IsReadOnly2
    {
        get
        {
            return IsReadOnly;
        }
        set
        {
            // When switching from read-only to editable, the flag is cleared before ValidateFields
            // runs, so validation sees the form as editable. Other transitions just store the
            // value.
            if (IsReadOnly && !value)
            {
                IsReadOnly = value;
                ValidateFields();
            }
            IsReadOnly = value;
        }
    }

    public int SequenceValue
    {
        get
        {
            // The number is reported only when the run belongs to the signed-in user. A run owned
            // by another name reads as 0, although SequenceIndex still returns the stored number.
            if (SequenceSuffix.Equals(CredentialStore.SharedInstance.UserName))
            {
                return SequenceNumber;
            }
            return 0;
        }
        set
        {
            // Setting the current number again is a no-op, with no retitling and no change
            // notification.
            if (SequenceNumber == value)
            {
                return;
            }
            SequenceNumber = value;
            // An empty owner or the current user's name uses the one-argument title format; any
            // other owner is shown as a second argument. The number is left-padded with zeros to
            // six digits, so 42 becomes "000042".
            if (SequenceSuffix.Equals(CredentialStore.SharedInstance.UserName) || SequenceSuffix.Length == 0)
            {
                this.Text = string.Format(StringTable.Get(63278), (object)Localizer.FormatMessage(SequenceNumber.ToString().PadLeft(6, '0')));
            }
            else
            {
                this.Text = string.Format(StringTable.Get(63295), (object)Localizer.FormatMessage(SequenceNumber.ToString().PadLeft(6, '0')), (object)SequenceSuffix);
            }
            // Raised after the title is updated, so listeners see the new number already applied.
            OnInputChanged();
        }
    }

    public int SequenceIndex
    {
        get
        {
            // Returns the stored number whatever the owner is, unlike SequenceValue.
            return SequenceNumber;
        }
    }

    private ExchangerModel ResolveCalculation()
    {
        // Calls from a worker thread are marshalled to the UI thread with Invoke, because
        // BuildModel reads the form's controls. The calling thread blocks until the result comes
        // back.
        if (this.InvokeRequired)
        {
            Func<ExchangerModel> resolve = new Func<ExchangerModel>(ResolveCalculation);
            return (ExchangerModel)this.Invoke(resolve);
        }
        ExchangerModel model = BuildModel(false);
        // When BuildModel(false) yields null, the user is shown a message box and null is still
        // returned, so callers must check the result.
        if (model == null)
        {
            MessageBox.Show(Localizer.LocalizedText168);
        }
        return model;
    }

    public ExchangerModel Calculation
    {
        get
        {
            // Each read builds a new model. A caller that needs one consistent model should keep
            // the returned value rather than read the property again.
            return ResolveCalculation();
        }
    }

    public Measurements.UnitSystems.UnitSystem UnitSystemSetting
    {
        get
        {
            return unitSystem;
        }
        set
        {
            // Stores the value only when it is a different object reference from the current one.
            if (!ReferenceEquals(unitSystem, value))
            {
                unitSystem = value;
            }
        }
    }

    public HeatExchangerPanel Presenter
    {
        get
        {
            return PresenterInstance;
        }
    }

    /// <summary>The user whose numbered run the form holds (empty for the current user's new one).</summary>
    public string SequenceOwner
    {
        get { return SequenceSuffix; }
    }

    public System.Collections.Generic.List<HxData.Model.DuplicateModelComb> DuplicateModels
    {
        // The list is stored and returned as the same reference, so changes a caller makes to it
        // are seen by this form.
        get { return duplicateModels; }
        set { duplicateModels = value; }
    }
}
