/*
 * Drives a drop-down panel for phase-change inputs: a primary and a secondary temperature, two
 * vapor-fraction controls, a fluid selector and two buttons that report back to the host.
 * Validating a vapor fraction, clicking the fluid selector and closing the panel raise Calculated,
 * while the two buttons raise TemperatureChanged with a chosen temperature and a flag.
 * UpdateDisplay picks a condensing or evaporating state, isothermal or not, from the selected
 * fluid and from which vapor fraction is higher. It then rewrites the temperature labels and hides
 * the secondary temperature in isothermal states. Bulk updates detach the validation handlers
 * first and restore them in a finally block, so programmatic changes do not validate or calculate
 * partway through.
 */
using System;
using System.ComponentModel;
using Fluids;
using CustomCommon.Conversion;
using Measurements;
using Units = Measurements.UnitSystems;

internal sealed partial class ConversionForm : TitleBarDropDown, ISelectable, IDirtyTrackable
{
    private const int IsothermalCondensingState = 5;

    /// <summary>
    /// Keys into the inherited Events list for the Calculated and TemperatureChanged events. Only
    /// their identity matters, so each is a fresh object created once in the static constructor.
    /// </summary>
    private static readonly object calculatedKey;
    private static readonly object temperatureChangedKey;
    private static readonly object spareEventKey;
    static ConversionForm()
    {
        calculatedKey = new object();
        temperatureChangedKey = new object();
        spareEventKey = new object();
    }
    /// <summary>
    /// Set to -1 by ClearInputs; otherwise it is only stored and returned through Precision.
    /// </summary>
    private int precision;
    private bool isCalculationEnabled;
    /// <summary>
    /// True while OnVaporFractionValidating is subscribed to both vapor-fraction controls. It
    /// guards AttachHandlers and DetachHandlers against double subscription, and the SelectedFluid
    /// setter only refreshes the display while it is true.
    /// </summary>
    private bool handlersAttached;
    /// <summary>
    /// While true, UpdateDisplay takes the condensing branch whatever the vapor fractions are.
    /// </summary>
    private bool needsRefresh;

    private Fluid selectedFluid;
    private bool isDirty;

    private EventHandler isDirtyChanged;
    private EventHandler calculationEnabledChanged;
    private EventHandler<ComponentEventArgs> enabledStateChanged;

    /// <summary>
    /// Starts as Condensing, and secondaryVisible starts as true, matching the designer layout
    /// where the secondary temperature is shown. ApplyDisplayState only acts on a state change, so
    /// these two fields must stay consistent with each other.
    /// </summary>
    private DisplayState displayState = DisplayState.Condensing;
    private bool secondaryVisible = true;

    /// <summary>
    /// Order matters: the controls must exist before AttachHandlers subscribes to them. Its
    /// UpdateDisplay call then runs with no fluid, which moves the form into IsothermalCondensing
    /// and hides the secondary temperature.
    /// </summary>
    public ConversionForm()
    {
        InitializeComponent();
        handlersAttached = false;
        AttachHandlers();
        fluidSelector.RegisterTarget(primaryVaporFraction);
        fluidSelector.RegisterTarget(secondaryVaporFraction);
        secondaryTemperature.DecimalPlaces = 6;
        primaryTemperature.DecimalPlaces = 6;
        // Typed text or a changed unit selection in either vapor-fraction control sets IsDirty,
        // which notifies only on the first change.
        secondaryVaporFraction.TextChanged += OnInputChanged;
        secondaryVaporFraction.SelectedIndexChanged += OnInputChanged;
        primaryVaporFraction.TextChanged += OnInputChanged;
        primaryVaporFraction.SelectedIndexChanged += OnInputChanged;
        fluidSelector.Focus();
        InitializeDropDown();
    }

    /// <summary>
    /// Only custom fluids are checked. If the control uses a fraction type other than Mass and the
    /// fluid lacks molar vapor quality support, an error is shown and Calculated is not raised; in
    /// every other case, including no fluid, it is raised.
    /// </summary>
    private void OnVaporFractionValidating(object sender, CancelEventArgs e)
    {
        if (selectedFluid != null && selectedFluid.IsCustomFluid)
        {
            VaporFractionUserControl control = sender as VaporFractionUserControl;
            if (control.SelectedVaporFractionType != VaporFractionType.Mass && !selectedFluid.HasMolarVaporQaulity)
            {
                control.ShowError(StringTable.GetString(58477));
                return;
            }
            control.ClearError();
        }
        OnCalulate(EventArgs.Empty);
    }
    private void OnInputChanged(object sender, EventArgs e)
    {
        IsDirty = true;
    }
    /// <summary>
    /// Both temperatures follow the unit system's default temperature, while both vapor fractions
    /// are reset to Mass whatever the unit system is.
    /// </summary>
    public void ApplyUnitSystem(Units.UnitSystem unitSystem)
    {
        secondaryTemperature.SelectedTemperatureType = unitSystem.DefaultTemperature;
        primaryTemperature.SelectedTemperatureType = unitSystem.DefaultTemperature;
        primaryVaporFraction.SelectedVaporFractionType = VaporFractionType.Mass;
        secondaryVaporFraction.SelectedVaporFractionType = VaporFractionType.Mass;
    }
    /// <summary>
    /// Occurs when the current selection has been calculated.
    /// </summary>
    public event EventHandler Calculated
    {
        add { Events.AddHandler(calculatedKey, value); }
        remove { Events.RemoveHandler(calculatedKey, value); }
    }
    /// <summary>
    /// Occurs when one of the temperature buttons has been clicked.
    /// </summary>
    public event EventHandler<TemperatureEventArgs> TemperatureChanged
    {
        add { Events.AddHandler(temperatureChangedKey, value); }
        remove { Events.RemoveHandler(temperatureChangedKey, value); }
    }

    /// <summary>
    /// Setting a different fluid re-evaluates the display state, since an isothermal fluid hides
    /// the secondary temperature. While handlers are detached, the refresh waits for
    /// AttachHandlers, which calls UpdateDisplay.
    /// </summary>
    public Fluid SelectedFluid
    {
        get { return selectedFluid; }
        set
        {
            if (selectedFluid != value)
            {
                selectedFluid = value;

                if (handlersAttached)
                    UpdateDisplay();
            }
        }
    }
    public int Precision
    {
        get { return precision; }
        set { precision = value; }
    }

    /// <summary>
    /// For each field, a user-specified value is copied in whole; otherwise only its unit is
    /// applied and the text is blanked. Handlers are detached so these assignments do not trigger
    /// validation, and the secondary temperature is made to share the primary's unit.
    /// </summary>
    public void ApplyFluidSelection(InputSnapshot snapshot)
    {
        bool wasAttached = DetachHandlers();
        try
        {
            if (snapshot.PhaseChangeTemperatureUserSpecified)
            {
                primaryTemperature.SelectedItem = snapshot.PhaseChangeTemperature;
            }
            else
            {
                primaryTemperature.SelectedTemperatureType = snapshot.PhaseChangeTemperature.MeasurementUOM;
                primaryTemperature.Text = string.Empty;
            }
            primaryTemperature.IsUserDefined = snapshot.PhaseChangeTemperatureUserSpecified;

            if (snapshot.InletVaporQualityUserSpecified)
            {
                primaryVaporFraction.SelectedItem = snapshot.InletVaporQuality;
            }
            else
            {
                primaryVaporFraction.SelectedVaporFractionType = snapshot.InletVaporQuality.MeasurementUOM;
                primaryVaporFraction.Text = string.Empty;
            }
            primaryVaporFraction.IsUserDefined = snapshot.InletVaporQualityUserSpecified;

            if (snapshot.OutletVaporQualityUserSpecified)
            {
                secondaryVaporFraction.SelectedItem = snapshot.OutletVaporQuality;
            }
            else
            {
                secondaryVaporFraction.SelectedVaporFractionType = snapshot.OutletVaporQuality.MeasurementUOM;
                secondaryVaporFraction.Text = string.Empty;
            }
            secondaryVaporFraction.IsUserDefined = snapshot.OutletVaporQualityUserSpecified;

            secondaryTemperature.SelectedTemperatureType = primaryTemperature.SelectedTemperatureType;
        }
        finally
        {
            if (wasAttached)
                AttachHandlers();
        }
        // Runs after handler state is restored, so it covers the case where handlers were already
        // detached on entry and AttachHandlers was not called. Calculated is then raised once for
        // the whole load.
        UpdateDisplay();
        OnCalulate(EventArgs.Empty);
    }

    private void OnFluidSelectorClick(object sender, EventArgs e)
    {
        OnCalulate(EventArgs.Empty);
    }
    /// <summary>
    /// Calculates the selected value.
    /// </summary>
    protected void OnCalulate(EventArgs e)
    {
        EventHandler calculated = (EventHandler)Events[calculatedKey];
        if (calculated != null)
        {
            calculated(this, e);
        }
    }

    /// <summary>
    /// Each opening re-enables state changes on all four input controls and returns focus to the
    /// fluid selector.
    /// </summary>
    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);
        secondaryTemperature.AllowStateToChange = true;
        primaryTemperature.AllowStateToChange = true;
        primaryVaporFraction.AllowStateToChange = true;
        secondaryVaporFraction.AllowStateToChange = true;
        fluidSelector.Focus();
    }
    /// <summary>
    /// Closing always raises Calculated with the close arguments, so the host recalculates from
    /// whatever was entered.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        OnCalulate(e);
    }

    /// <summary>
    /// Chooses the state in two steps: condensing if the primary fraction is higher or NeedsRefresh
    /// is set, else evaporating; then isothermal unless a non-isothermal fluid is selected, so a
    /// null fluid counts as isothermal. Example: a non-isothermal fluid with primary 0.9 and
    /// secondary 0.1 by mass gives Condensing.
    /// </summary>
    private void UpdateDisplay()
    {
        DisplayState previousState = displayState;

        if (IsPrimaryVaporFractionHigher || NeedsRefresh)
        {
            if (SelectedFluid != null && !SelectedFluid.IsIsoThermal)
            {
                if (displayState != DisplayState.Condensing)
                {
                    displayState = DisplayState.Condensing;
                }
            }
            else if (displayState != DisplayState.IsothermalCondensing)
            {
                // The primary label is only set here when entering an isothermal state, whereas
                // non-isothermal states rewrite both labels below on every call.
                primaryTemperatureLabel.Text = StringTable.GetString(58557);
                displayState = DisplayState.IsothermalCondensing;
            }
        }
        else
        {
            if (SelectedFluid != null && !SelectedFluid.IsIsoThermal)
            {
                if (displayState != DisplayState.Evaporating)
                {
                    displayState = DisplayState.Evaporating;
                }
            }
            else if (displayState != DisplayState.IsothermalEvaporating)
            {
                primaryTemperatureLabel.Text = StringTable.GetString(58569);
                displayState = DisplayState.IsothermalEvaporating;
            }
        }
        // In non-isothermal states the label texts follow the current values, and -1 takes the
        // same branch as an in-between fraction. Example: Condensing with primary 1.0 and
        // secondary 0.0 takes both else branches, while primary 0.5 takes the first branch for the
        // secondary label.
        if ((displayState & DisplayState.Isothermal) != DisplayState.Isothermal)
        {
            if (displayState == DisplayState.Condensing)
            {
                if (primaryVaporFraction.Value < 1.0d || primaryVaporFraction.Value == -1.0d)
                {
                    secondaryTemperatureLabel.Text = StringTable.GetString(58581);
                }
                else
                {
                    secondaryTemperatureLabel.Text = StringTable.GetString(58593);
                }
                if (secondaryVaporFraction.Value > 0.0d || secondaryVaporFraction.Value == -1.0d)
                {
                    primaryTemperatureLabel.Text = StringTable.GetString(58603);
                }
                else
                {
                    primaryTemperatureLabel.Text = StringTable.GetString(58616);
                }
            }
            else if (displayState == DisplayState.Evaporating)
            {
                if (primaryVaporFraction.Value > 0.0d || primaryVaporFraction.Value == -1.0d)
                {
                    secondaryTemperatureLabel.Text = StringTable.GetString(58581);
                }
                else
                {
                    secondaryTemperatureLabel.Text = StringTable.GetString(58626);
                }
                if (secondaryVaporFraction.Value < 1.0d || secondaryVaporFraction.Value == -1.0d)
                {
                    primaryTemperatureLabel.Text = StringTable.GetString(58603);
                }
                else
                {
                    primaryTemperatureLabel.Text = StringTable.GetString(58593);
                }
            }
        }

        // Right-aligns each label against its control with a 6-pixel gap, since the text and width
        // may just have changed. Example: a control at 109 and a 62-wide label put the label at
        // 41.
        secondaryTemperatureLabel.Left = secondaryTemperature.Left - secondaryTemperatureLabel.Width - 6;
        primaryTemperatureLabel.Left = primaryTemperature.Left - primaryTemperatureLabel.Width - 6;

        // Visibility is only touched on a state change, so repeated calls in the same state leave
        // it alone.
        if (displayState != previousState)
            ApplyDisplayState(displayState);
    }
    /// <summary>
    /// Hides the secondary temperature and its label in isothermal states and shows them otherwise.
    /// secondaryVisible records the current visibility so each direction is applied only once.
    /// </summary>
    private void ApplyDisplayState(DisplayState state)
    {
        if (secondaryVisible && (state & DisplayState.Isothermal) == DisplayState.Isothermal)
        {
            secondaryTemperatureLabel.Visible = false;
            secondaryTemperature.Visible = false;
            secondaryVisible = false;
            return;
        }
        if (!secondaryVisible && (state & DisplayState.Isothermal) != DisplayState.Isothermal)
        {
            secondaryTemperatureLabel.Visible = true;
            secondaryTemperature.Visible = true;
            secondaryVisible = true;
        }
    }

    /// <summary>
    /// Forwards the change as EnabledStateChanged through this class's Refresh, which hides
    /// Control.Refresh and does not call the base repaint.
    /// </summary>
    private void OnFluidSelectorEnabledChanged(object sender, EventArgs e)
    {
        Refresh();
    }

    /// <summary>
    /// A second call returns at once. The display is refreshed here, and callers that reattach
    /// after a bulk update rely on that refresh.
    /// </summary>
    public void AttachHandlers()
    {
        if (handlersAttached)
            return;
        primaryVaporFraction.ValueValidating += OnVaporFractionValidating;
        secondaryVaporFraction.ValueValidating += OnVaporFractionValidating;
        UpdateDisplay();
        handlersAttached = true;
    }
    /// <summary>
    /// Returns whether handlers were attached, so callers reattach in finally only if they
    /// detached. A nested detach and attach pair therefore leaves an outer caller's detachment
    /// intact.
    /// </summary>
    public bool DetachHandlers()
    {
        if (!handlersAttached)
            return false;
        primaryVaporFraction.ValueValidating -= OnVaporFractionValidating;
        secondaryVaporFraction.ValueValidating -= OnVaporFractionValidating;
        handlersAttached = false;
        return true;
    }

    /// <summary>
    /// Clears the fluid by writing the field directly, bypassing the SelectedFluid setter. It sets
    /// decimal places to 6 where the designer used 8, blanks the primary temperature, gives both
    /// fraction controls a default VaporFraction and sets precision to -1. The final UpdateDisplay
    /// runs with no fluid and so selects IsothermalCondensing.
    /// </summary>
    public void ClearInputs()
    {
        bool wasAttached = DetachHandlers();
        try
        {
            selectedFluid = null;
            primaryVaporFraction.DecimalPlaces = 6;
            secondaryVaporFraction.DecimalPlaces = 6;
            primaryTemperature.Text = string.Empty;
            primaryVaporFraction.SelectedVaporFraction = new VaporFraction();
            secondaryVaporFraction.SelectedVaporFraction = new VaporFraction();
            precision = -1;
        }
        finally
        {
            if (wasAttached)
                AttachHandlers();
        }
        UpdateDisplay();
    }

    /// <summary>
    /// Converts both fractions to a mass basis with the selected fluid before comparing, so molar
    /// and mass entries compare alike. Equal values give false, which means evaporating, and no
    /// fluid gives true.
    /// </summary>
    public bool IsPrimaryVaporFractionHigher
    {
        get
        {
            if (selectedFluid == null)
                return true;
            double primary = primaryVaporFraction.SelectedVaporFraction.Convert(VaporFractionType.Mass, selectedFluid);
            double secondary = secondaryVaporFraction.SelectedVaporFraction.Convert(VaporFractionType.Mass, selectedFluid);
            return primary > secondary;
        }
    }

    /// <summary>
    /// Every assignment, even of the same value, reruns UpdateDisplay; while the value is true the
    /// display stays condensing.
    /// </summary>
    public bool NeedsRefresh
    {
        get { return needsRefresh; }
        set
        {
            needsRefresh = value;
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Raises IsDirtyChanged only on an actual change, so repeated edits notify once until
    /// something sets it back to false.
    /// </summary>
    public bool IsDirty
    {
        get { return isDirty; }
        set
        {
            if (isDirty != value)
            {
                isDirty = value;
                OnIsDirtyChanged();
            }
        }
    }

    public event EventHandler IsDirtyChanged
    {
        add { isDirtyChanged += value; }
        remove { isDirtyChanged -= value; }
    }
    protected void OnIsDirtyChanged()
    {
        EventHandler handler = isDirtyChanged;
        if (handler != null)
            handler(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raises CalculationEnabledChanged only when the value actually changes.
    /// </summary>
    [DefaultValue(true)]
    public bool IsCalculationEnabled
    {
        get { return isCalculationEnabled; }
        set
        {
            if (isCalculationEnabled != value)
            {
                isCalculationEnabled = value;
                EventHandler handler = calculationEnabledChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }

    public event EventHandler CalculationEnabledChanged
    {
        add { calculationEnabledChanged += value; }
        remove { calculationEnabledChanged -= value; }
    }
    public string DisplayName
    {
        get { return Name; }
    }
    public new void Refresh()
    {
        EventHandler<ComponentEventArgs> handler = enabledStateChanged;
        if (handler != null)
            handler(this, new ComponentEventArgs());
    }
    /// <summary>
    /// Always reports false; assignments are accepted and ignored.
    /// </summary>
    public bool IsReadOnly
    {
        get { return false; }
        set { }
    }

    public event EventHandler<ComponentEventArgs> EnabledStateChanged
    {
        add { enabledStateChanged += value; }
        remove { enabledStateChanged -= value; }
    }

    public bool HasFluidSelection
    {
        get { return fluidSelector.HasSelection; }
    }

    /// <summary>
    /// In isothermal states the secondary temperature is hidden, so the primary temperature is sent
    /// instead. Both cases pass true as the flag, while the secondary button sends the primary
    /// temperature with false.
    /// </summary>
    private void OnPrimaryButtonClick(object sender, EventArgs e)
    {
        if ((displayState & DisplayState.Isothermal) == DisplayState.Isothermal)
        {
            OnTemperatureChanged(new TemperatureEventArgs(primaryTemperature.SelectedTemperature, true));
            return;
        }
        OnTemperatureChanged(new TemperatureEventArgs(secondaryTemperature.SelectedTemperature, true));
    }
    private void OnSecondaryButtonClick(object sender, EventArgs e)
    {
        OnTemperatureChanged(new TemperatureEventArgs(primaryTemperature.SelectedTemperature, false));
    }
    /// <summary>
    /// Looks up subscribers by key in the inherited Events list, the same scheme OnCalulate uses,
    /// so nothing happens when no handler is registered.
    /// </summary>
    private void OnTemperatureChanged(TemperatureEventArgs e)
    {
        EventHandler<TemperatureEventArgs> temperatureChanged = (EventHandler<TemperatureEventArgs>)Events[temperatureChangedKey];
        if (temperatureChanged != null)
        {
            temperatureChanged(this, e);
        }
    }
}
