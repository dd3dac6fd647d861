/*
 * A Windows Forms panel that collects a phase-change temperature and inlet and outlet vapor
 * fractions for a Fluid, then raises events so a host can run the conversion. Edits to the
 * vapor-fraction controls are validated, mark the panel dirty and raise Calculated; the calculate
 * button's click and enabled state raise Calculated and ConversionRequested. After input changes,
 * InitializeConditionsDisplayFromInput compares the two mass-based fractions, picks a condensing
 * or evaporating state, adds an isothermal flag when there is no fluid or the fluid is isothermal,
 * and relabels the temperature rows. In the isothermal state the output temperature row is hidden.
 * SetInputValues and ResetInputs detach the validation handlers while they fill the controls, then
 * reattach them and refresh.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CustomCommon.Conversion;
using Fluids;
using Measurements;
using Measurements.UnitSystems;

/// <summary>
/// A user control that inputs the temperature and vapor fraction into a <see cref="Fluid"/>.
/// </summary>
internal sealed class ConversionPanel : CloseIconControl, ApplyEventArgs, FlagChangedEventArgs
{
    #region FIELDS

    private const int _minimumVisibleRows = 5;
    /// <summary>
    /// Key into the component's Events list for the Calculated event, which OnCalulate raises.
    /// </summary>
    private static readonly Object s_stateChanged = new Object();
    /// <summary>
    /// Key into the Events list for the SelectionChanged event, which OnSelectionChanged raises.
    /// </summary>
    private static readonly Object s_userSpecifiedConditionsChanged = new Object();
    private static readonly Object s_userSpecifiedConditionsOptionsChanged = new Object();
    /// <summary>
    /// Backs Mode; ResetInputs sets it to -1.
    /// </summary>
    private int _pressureIndex;
    /// <summary>
    /// True while the output temperature row is visible; UpdateVisibility flips it when the
    /// isothermal flag is gained or lost, so each switch is applied once.
    /// </summary>
    private bool _allowConditionSwitch = true;
    /// <summary>
    /// Backs AutoCalculate; its starting value matches the property's DefaultValue attribute.
    /// </summary>
    private bool _enableCalculate = true;
    /// <summary>
    /// True while the ValueValidating handlers are subscribed; AttachHandlers and TryDetachHandlers
    /// check it so handlers are never added twice or removed when absent.
    /// </summary>
    private bool _eventsHookedUp;
    /// <summary>
    /// When true, InitializeConditionsDisplayFromInput takes the condensing branch whatever the
    /// vapor fractions are.
    /// </summary>
    private bool _needsRefresh;
    private Fluid _processFluid;
    private bool _isDirty;
    /// <summary>
    /// Combined with the Isothermal flag through bitwise OR and AND, so it is a flags value; it
    /// starts as plain Condensing.
    /// </summary>
    private DisplayState _displayState = DisplayState.Condensing;
    /// <summary>
    /// Owns the tool tip, and Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label temperatureInputLabel;
    private System.Windows.Forms.Label vaporFractionInputLabel;
    /// <summary>The <see cref="ActionButton"/> to allow the user to calculate.</summary>
    internal ActionButton calculateButton;
    private System.Windows.Forms.Label vaporFractionOutputLabel;
    private System.Windows.Forms.Label temperatureOutputLabel;
    internal TemperatureUserControl temperatureInput;
    /// <summary>
    /// Set read-only in InitializeComponent, so it only displays a temperature; it is hidden in the
    /// isothermal state.
    /// </summary>
    internal TemperatureUserControl temperatureOutput;
    /// <summary>A user control that lets the user select/specify the input vapor quality.</summary>
    internal VaporFractionUserControl vaporFractionInput;
    /// <summary>A user control that lets the user select/specify the output vapor quality.</summary>
    internal VaporFractionUserControl vaporFractionOutput;
    /// <summary>
    /// Raises SelectionChanged with a temperature and the flag true.
    /// </summary>
    internal ActionButton temperatureButton;
    /// <summary>
    /// Raises SelectionChanged with the input temperature and the flag false.
    /// </summary>
    internal ActionButton vaporFractionButton;
    private ToolTip toolTip;

    #endregion FIELDS

    #region CONSTRUCTORS

    /// <summary>Initializes a new instance of the <see cref="ConversionPanel"/> class.</summary>
    public ConversionPanel()
    {
        InitializeComponent();

        // AttachHandlers returns early when this is true, so it must be false before that first
        // call.
        _eventsHookedUp = false;
        // This first refresh runs with no fluid set, so IsVaporFractionHigher returns true and the
        // panel starts in the isothermal condensing state with the output temperature row hidden.
        AttachHandlers();

        // The calculate button validates both vapor-fraction controls, and IsPrimaryFieldValid
        // reads its IsActive result.
        calculateButton.AddValidatedControl(vaporFractionInput);
        calculateButton.AddValidatedControl(vaporFractionOutput);

        temperatureOutput.DecimalPlaces = 6;
        temperatureInput.DecimalPlaces = 6;

        // These stay subscribed for the panel's lifetime, unlike the validation handlers, so they
        // are not affected by TryDetachHandlers.
        vaporFractionOutput.TextChanged += new EventHandler(Input_Changed);
        vaporFractionOutput.SelectedIndexChanged += new EventHandler(Input_Changed);
        vaporFractionInput.TextChanged += new EventHandler(Input_Changed);
        vaporFractionInput.SelectedIndexChanged += new EventHandler(Input_Changed);

        calculateButton.Focus();

        WireDropDownEvents();
    }

    #endregion CONSTRUCTORS

    #region PROPERTIES

    /// <summary>The process fluid used for the conversion.</summary>
    /// <value>The currently user selected <see cref="Fluid"/>.</value>
    public Fluid Fluid
    {
        get { return _processFluid; }
        set
        {
            Fluid _oldFluid = _processFluid;
            Fluid _newFluid = value;

            // Only a different instance counts as a change; assigning the current fluid again does
            // nothing.
            if (!ReferenceEquals(_oldFluid, _newFluid))
            {
                _processFluid = value;

                // While the validation handlers are detached the refresh is skipped;
                // AttachHandlers refreshes when they are reattached.
                if (_eventsHookedUp)
                {
                    InitializeConditionsDisplayFromInput();
                }
            }
        }
    }

    public int Mode
    {
        get { return _pressureIndex; }
        set { _pressureIndex = value; }
    }

    /// <summary>Whether the panel's side is the hot one; the sizing presenter sets it for the phase-change lookup.</summary>
    public bool IsHotSide { get; set; }

    /// <summary>Gets a value indicating whether the input vapor fraction is higher than the output vapor fraction.</summary>
    public bool IsVaporFractionHigher
    {
        get
        {
            // With no fluid the fractions cannot be converted, so the panel is treated as
            // condensing.
            if (_processFluid == null)
            {
                return true;
            }

            // Both fractions are converted to a mass basis with the fluid's data, so a molar input
            // can be compared with a mass output; for example an input of 0.8 against an output of
            // 0.2 returns true, which selects condensing.
            double inputFraction = vaporFractionInput.SelectedVaporFraction.Convert(VaporFractionType.Mass, _processFluid);
            double outputFraction = vaporFractionOutput.SelectedVaporFraction.Convert(VaporFractionType.Mass, _processFluid);

            return inputFraction > outputFraction;
        }
    }

    public bool NeedsRefresh
    {
        get { return _needsRefresh; }
        set
        {
            _needsRefresh = value;
            // The setter refreshes the display for either value; true forces the condensing
            // branch.
            InitializeConditionsDisplayFromInput();
        }
    }

    /// <summary>Gets or sets a value indicating whether the current state of the control is considered dirty.</summary>
    /// <value><see langword="true" /> if the state of the control is considered dirty; otherwise, <see langword="false" />.</value>
    public bool IsDirty
    {
        get
        {
            return _isDirty;
        }
        set
        {
            bool _isDirty_o2 = _isDirty;
            bool _isDirty_o3 = value;

            // DirtyChanged is raised only on a real change, so repeated edits raise it once until
            // something sets the flag back to false.
            if (_isDirty_o2 != _isDirty_o3)
            {
                _isDirty = value;

                OnIsDirtyChanged();
            }
        }
    }

    [DefaultValue(true)]
    public bool AutoCalculate
    {
        get
        {
            return _enableCalculate;
        }
        set
        {
            bool _oldValue = _enableCalculate;
            bool _newValue = value;

            // AutoCalculateChanged is raised only when the value actually changes.
            if (_oldValue != _newValue)
            {
                _enableCalculate = value;

                EventHandler handler = AutoCalculateChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
    }

    public string DisplayName
    {
        get { return Name; }
    }

    /// <summary>
    /// Always reports false, and the setter discards its value.
    /// </summary>
    public bool IsReadOnly
    {
        get { return false; }
        set { }
    }

    public bool IsPrimaryFieldValid
    {
        get { return calculateButton.IsActive; }
    }

    /// <summary>
    /// The value applied from the panel (FluidInputPanel copies the entered one here).
    /// </summary>
    object ApplyEventArgs.AppliedValue { get; set; }

    /// <summary>
    /// The temperature entered in the panel.
    /// </summary>
    object ApplyEventArgs.EnteredValue
    {
        get { return temperatureInput.SelectedTemperature; }
    }

    /// <summary>
    /// The panel holds an error while its calculate button is not valid.
    /// </summary>
    bool ApplyEventArgs.HasError()
    {
        return !IsPrimaryFieldValid;
    }

    /// <summary>
    /// The panel's flag is its dirty state.
    /// </summary>
    bool FlagChangedEventArgs.IsSet
    {
        get { return IsDirty; }
    }

    #endregion PROPERTIES

    #region EVENTS

    /// <summary>
    /// Handlers are stored in the component's Events list under s_stateChanged instead of a
    /// delegate field.
    /// </summary>
    public event EventHandler Calculated
    {
        add { Events.AddHandler(s_stateChanged, value); }
        remove { Events.RemoveHandler(s_stateChanged, value); }
    }

    public event EventHandler<ReadingEventArgs> SelectionChanged
    {
        add { Events.AddHandler(s_userSpecifiedConditionsChanged, value); }
        remove { Events.RemoveHandler(s_userSpecifiedConditionsChanged, value); }
    }

    /// <summary>
    /// Raised by OnIsDirtyChanged whenever IsDirty changes value.
    /// </summary>
    public event EventHandler DirtyChanged;

    public event EventHandler AutoCalculateChanged;

    /// <summary>
    /// Raised by RaiseConversionRequested, which runs whenever the calculate button's Enabled
    /// property changes.
    /// </summary>
    public event EventHandler<NotificationArgs> ConversionRequested;

    #endregion EVENTS

    #region METHODS

    private void VaporFraction_EditStatusChanging(object sender, CancelEventArgs e)
    {
        // Only custom fluids are checked. A non-mass type on a fluid without molar quality calls
        // SetError and returns before Calculated is raised. Every other case calls ClearError, if
        // custom, and then calculates.
        if (_processFluid != null && _processFluid.IsCustomFluid)
        {
            VaporFractionUserControl control = sender as VaporFractionUserControl;

            if (control.SelectedVaporFractionType != VaporFractionType.Mass && !_processFluid.HasMolarVaporQuality)
            {
                control.SetError(StringTable.GetText2(58026));
                return;
            }

            control.ClearError();
        }

        OnCalulate(EventArgs.Empty);
    }

    /// <summary>
    /// Marks the panel dirty on any text or selection change of either vapor-fraction control;
    /// nothing here clears the flag.
    /// </summary>
    private void Input_Changed(object sender, EventArgs e)
    {
        IsDirty = true;
    }

    /// <summary>Applies the default temperature of the unit system.</summary>
    /// <param name="unitSystem">The unit system.</param>
    public void ApplyUnitSystem(UnitSystem unitSystem)
    {
        // Both temperature controls take the unit system's default type, and both vapor fractions
        // are reset to a mass basis.
        temperatureOutput.SelectedTemperatureType = unitSystem.DefaultTemperature;
        temperatureInput.SelectedTemperatureType = unitSystem.DefaultTemperature;

        vaporFractionInput.SelectedVaporFractionType = VaporFractionType.Mass;
        vaporFractionOutput.SelectedVaporFractionType = VaporFractionType.Mass;
    }

    public void SetInputValues(ChannelSpec spec)
    {
        // The validation handlers are removed while the controls are filled so that setting each
        // value does not run VaporFraction_EditStatusChanging and raise Calculated several times;
        // Calculated is raised once at the end.
        bool reattach = TryDetachHandlers();

        try
        {
            if (spec.PhaseChangeTemperatureUserSpecified)
            {
                temperatureInput.SelectedItem = spec.PhaseChangeTemperature;
            }
            else
            {
                // When a value is not user specified, only its unit is kept and the text is
                // cleared, so the control shows an empty field in that unit.
                temperatureInput.SelectedTemperatureType = spec.PhaseChangeTemperature.MeasurementUOM;
                temperatureInput.Text = string.Empty;
            }
            temperatureInput.IsUserDefined = spec.PhaseChangeTemperatureUserSpecified;

            if (spec.InletVaporQualityUserSpecified)
            {
                vaporFractionInput.SelectedItem = spec.InletVaporQuality;
            }
            else
            {
                vaporFractionInput.SelectedVaporFractionType = spec.InletVaporQuality.MeasurementUOM;
                vaporFractionInput.Text = string.Empty;
            }
            vaporFractionInput.IsUserDefined = spec.InletVaporQualityUserSpecified;

            if (spec.OutletVaporQualityUserSpecified)
            {
                vaporFractionOutput.SelectedItem = spec.OutletVaporQuality;
            }
            else
            {
                vaporFractionOutput.SelectedVaporFractionType = spec.OutletVaporQuality.MeasurementUOM;
                vaporFractionOutput.Text = string.Empty;
            }
            vaporFractionOutput.IsUserDefined = spec.OutletVaporQualityUserSpecified;

            // The output temperature always uses the same unit as the input temperature.
            temperatureOutput.SelectedTemperatureType = temperatureInput.SelectedTemperatureType;
        }
        finally
        {
            // Handlers are restored only if they were attached on entry, and the finally block
            // restores them even if filling a control throws.
            if (reattach)
            {
                AttachHandlers();
            }
        }

        // Refreshes again in case the handlers were not reattached, because AttachHandlers would
        // otherwise have done it.
        InitializeConditionsDisplayFromInput();

        OnCalulate(EventArgs.Empty);
    }

    private void CalculateButton_Click(object sender, System.EventArgs e)
    {
        OnCalulate(EventArgs.Empty);
    }

    /// <summary>Invokes the calculation event.</summary>
    /// <param name="e"><see cref="EventArgs"/> that contain the event data.</param>
    /// <remarks>Raises the <see cref="Calculated"/> event.</remarks>
    protected void OnCalulate(EventArgs e)
    {
        // Reads the Calculated delegate from the Events list; it is null when there are no
        // subscribers.
        EventHandler s_CalulationCompleted = (EventHandler)Events[s_stateChanged];

        if (s_CalulationCompleted != null)
        {
            s_CalulationCompleted(this, e);
        }
    }

    /// <summary>Raises the Opened event.</summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);
        // The state-change permission of all four input controls is turned on when the panel
        // opens.
        temperatureOutput.AllowStateToChange = true;
        temperatureInput.AllowStateToChange = true;
        vaporFractionInput.AllowStateToChange = true;
        vaporFractionOutput.AllowStateToChange = true;

        calculateButton.Focus();
    }

    /// <summary>Raises the Closed event.</summary>
    /// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);

        // Closing the panel raises Calculated after the base close.
        OnCalulate(e);
    }

    /// <summary>
    /// Works out the display state and relabels the temperature rows; for example, with a
    /// non-isothermal fluid, input fraction 1 and output fraction 0, condensing is chosen, the
    /// output label gets text 58142 and the input label gets text 58165. A value of -1 takes the
    /// same branch as a fraction inside the range. The visibility of the output row changes only
    /// when the state differs from the one on entry.
    /// </summary>
    private void InitializeConditionsDisplayFromInput()
    {
        DisplayState _oldState = _displayState;

        if (IsVaporFractionHigher || NeedsRefresh)
        {
            if (Fluid != null && !Fluid.IsIsoThermal)
            {
                _displayState = DisplayState.Condensing;
            }
            else if (_displayState != (DisplayState.Condensing | DisplayState.Isothermal))
            {
                temperatureInputLabel.Text = StringTable.GetText2(58106);
                _displayState = DisplayState.Condensing | DisplayState.Isothermal;
            }
        }
        else
        {
            if (Fluid != null && !Fluid.IsIsoThermal)
            {
                _displayState = DisplayState.Evaporating;
            }
            else if (_displayState != (DisplayState.Evaporating | DisplayState.Isothermal))
            {
                temperatureInputLabel.Text = StringTable.GetText2(58118);
                _displayState = DisplayState.Evaporating | DisplayState.Isothermal;
            }
        }

        // Labels that depend on the fraction are set only when not isothermal, since the output
        // row is then hidden.
        if ((_displayState & DisplayState.Isothermal) != DisplayState.Isothermal)
        {
            if (_displayState == DisplayState.Condensing)
            {
                if (vaporFractionInput.Value < 1d || vaporFractionInput.Value == -1d)
                {
                    temperatureOutputLabel.Text = StringTable.GetText2(58130);
                }
                else
                {
                    temperatureOutputLabel.Text = StringTable.GetText2(58142);
                }

                if (vaporFractionOutput.Value > 0d || vaporFractionOutput.Value == -1d)
                {
                    temperatureInputLabel.Text = StringTable.GetText2(58152);
                }
                else
                {
                    temperatureInputLabel.Text = StringTable.GetText2(58165);
                }
            }
            else if (_displayState == DisplayState.Evaporating)
            {
                if (vaporFractionInput.Value > 0d || vaporFractionInput.Value == -1d)
                {
                    temperatureOutputLabel.Text = StringTable.GetText2(58130);
                }
                else
                {
                    temperatureOutputLabel.Text = StringTable.GetText2(58175);
                }

                if (vaporFractionOutput.Value < 1d || vaporFractionOutput.Value == -1d)
                {
                    temperatureInputLabel.Text = StringTable.GetText2(58152);
                }
                else
                {
                    temperatureInputLabel.Text = StringTable.GetText2(58142);
                }
            }
        }

        // Right-aligns each label 6 pixels left of its control; with the output control at 109 and
        // a label 62 wide, the label's left edge is 41.
        temperatureOutputLabel.Left = temperatureOutput.Left - temperatureOutputLabel.Width - 6;
        temperatureInputLabel.Left = temperatureInput.Left - temperatureInputLabel.Width - 6;

        if (_displayState != _oldState)
        {
            UpdateVisibility(_displayState);
        }
    }

    private void UpdateVisibility(DisplayState state)
    {
        // Hides the output temperature row on the first switch into an isothermal state, and shows
        // it again on the first switch out.
        if (_allowConditionSwitch && (state & DisplayState.Isothermal) == DisplayState.Isothermal)
        {
            temperatureOutputLabel.Visible = false;
            temperatureOutput.Visible = false;
            _allowConditionSwitch = false;
            return;
        }

        if (!_allowConditionSwitch && (state & DisplayState.Isothermal) != DisplayState.Isothermal)
        {
            temperatureOutputLabel.Visible = true;
            temperatureOutput.Visible = true;
            _allowConditionSwitch = true;
        }
    }

    private void CalculateButton_EnabledChanged(object sender, EventArgs e)
    {
        RaiseConversionRequested();
    }

    /// <summary>
    /// Subscribes VaporFraction_EditStatusChanging to both vapor-fraction controls and refreshes
    /// the display; a second call while already attached does nothing.
    /// </summary>
    public void AttachHandlers()
    {
        if (_eventsHookedUp)
        {
            return;
        }

        vaporFractionInput.ValueValidating += new CancelEventHandler(VaporFraction_EditStatusChanging);
        vaporFractionOutput.ValueValidating += new CancelEventHandler(VaporFraction_EditStatusChanging);

        InitializeConditionsDisplayFromInput();

        _eventsHookedUp = true;
    }

    /// <summary>
    /// Returns whether handlers were removed, so callers reattach only what they removed.
    /// </summary>
    public bool TryDetachHandlers()
    {
        if (!_eventsHookedUp)
        {
            return false;
        }

        vaporFractionInput.ValueValidating -= new CancelEventHandler(VaporFraction_EditStatusChanging);
        vaporFractionOutput.ValueValidating -= new CancelEventHandler(VaporFraction_EditStatusChanging);

        _eventsHookedUp = false;

        return true;
    }

    /// <summary>
    /// Sets the fluid field directly, so the Fluid setter's refresh does not run while the controls
    /// are being cleared.
    /// </summary>
    public void ResetInputs()
    {
        bool reattach = TryDetachHandlers();

        try
        {
            _processFluid = null;

            // Vapor fractions go back to 6 decimal places, not the 8 set in InitializeComponent.
            vaporFractionInput.DecimalPlaces = 6;
            vaporFractionOutput.DecimalPlaces = 6;

            temperatureInput.Text = string.Empty;

            vaporFractionInput.SelectedVaporFraction = new VaporFraction();
            vaporFractionOutput.SelectedVaporFraction = new VaporFraction();

            _pressureIndex = -1;
        }
        finally
        {
            if (reattach)
            {
                AttachHandlers();
            }
        }

        // With the fluid now null, this refresh puts the panel into the isothermal condensing
        // state.
        InitializeConditionsDisplayFromInput();
    }

    /// <summary>Raises the <see cref="DirtyChanged"/> event.</summary>
    protected void OnIsDirtyChanged()
    {
        EventHandler handler = DirtyChanged;

        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    /// <summary>Raises the <see cref="ConversionRequested"/> event.</summary>
    public void RaiseConversionRequested()
    {
        EventHandler<NotificationArgs> handler = ConversionRequested;

        if (handler != null)
        {
            handler(this, new NotificationArgs());
        }
    }

    private void TemperatureButton_Click(object sender, EventArgs e)
    {
        // In the isothermal state the output row is hidden, so the input temperature is sent
        // instead of the output one.
        if ((_displayState & DisplayState.Isothermal) == DisplayState.Isothermal)
        {
            OnSelectionChanged(new ReadingEventArgs(temperatureInput.SelectedTemperature, true));
            return;
        }

        OnSelectionChanged(new ReadingEventArgs(temperatureOutput.SelectedTemperature, true));
    }

    private void VaporFractionButton_Click(object sender, EventArgs e)
    {
        // Sends the input temperature with the flag false, which tells this button's selection
        // apart from the temperature button's.
        OnSelectionChanged(new ReadingEventArgs(temperatureInput.SelectedTemperature, false));
    }

    /// <summary>Raises the <see cref="SelectionChanged"/> event.</summary>
    /// <param name="e">A <see cref="ReadingEventArgs"/> that contains the event data.</param>
    private void OnSelectionChanged(ReadingEventArgs e)
    {
        // Reads the SelectionChanged delegate from the Events list, where the event's add and
        // remove accessors store it.
        EventHandler<ReadingEventArgs> handler = (EventHandler<ReadingEventArgs>)Events[s_userSpecifiedConditionsChanged];

        if (handler != null)
        {
            handler(this, e);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion METHODS

    #region COMPONENT METHODS

    /// <summary>
    /// Creates and places the child controls, takes their names, texts, tool tips and font family
    /// from StringTable, and wires the button events. Each SetChildIndex call moves a control to
    /// the front in turn, so the last one set, vaporFractionOutput, ends on top.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.temperatureInputLabel = new System.Windows.Forms.Label();
        this.vaporFractionInputLabel = new System.Windows.Forms.Label();
        this.calculateButton = new ActionButton();
        this.temperatureInput = new CustomCommon.Conversion.TemperatureUserControl();
        this.vaporFractionOutputLabel = new System.Windows.Forms.Label();
        this.temperatureOutputLabel = new System.Windows.Forms.Label();
        this.temperatureOutput = new CustomCommon.Conversion.TemperatureUserControl();
        this.vaporFractionInput = new CustomCommon.Conversion.VaporFractionUserControl();
        this.vaporFractionOutput = new CustomCommon.Conversion.VaporFractionUserControl();
        this.temperatureButton = new ActionButton();
        this.vaporFractionButton = new ActionButton();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        // 
        // temperatureInputLabel
        // 
        this.temperatureInputLabel.AutoSize = true;
        this.temperatureInputLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.temperatureInputLabel.Location = new System.Drawing.Point(41, 62);
        this.temperatureInputLabel.Name = StringTable.GetText2(58186);
        this.temperatureInputLabel.Size = new System.Drawing.Size(62, 13);
        this.temperatureInputLabel.TabIndex = 6;
        this.temperatureInputLabel.Text = StringTable.GetText2(58142);
        this.temperatureInputLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // vaporFractionInputLabel
        // 
        this.vaporFractionInputLabel.AutoSize = true;
        this.vaporFractionInputLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.vaporFractionInputLabel.Location = new System.Drawing.Point(21, 142);
        this.vaporFractionInputLabel.Name = StringTable.GetText2(58207);
        this.vaporFractionInputLabel.Size = new System.Drawing.Size(82, 13);
        this.vaporFractionInputLabel.TabIndex = 9;
        this.vaporFractionInputLabel.Text = StringTable.GetText2(58227);
        this.vaporFractionInputLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // calculateButton
        // 
        this.calculateButton.Highlighted = true;
        this.calculateButton.Location = new System.Drawing.Point(155, 206);
        this.calculateButton.Name = StringTable.GetText2(58244);
        this.calculateButton.Size = new System.Drawing.Size(86, 23);
        this.calculateButton.TabIndex = 5;
        this.calculateButton.Text = StringTable.GetText2(58266);
        this.calculateButton.UseVisualStyleBackColor = true;
        this.calculateButton.EnabledChanged += new System.EventHandler(this.CalculateButton_EnabledChanged);
        this.calculateButton.Click += new System.EventHandler(this.CalculateButton_Click);
        // 
        // temperatureInput
        // 
        this.temperatureInput.BackColor = System.Drawing.Color.Transparent;
        this.temperatureInput.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.temperatureInput.ForeColor = System.Drawing.SystemColors.ControlText;
        this.temperatureInput.Location = new System.Drawing.Point(109, 55);
        this.temperatureInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.temperatureInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.temperatureInput.Name = StringTable.GetText2(20764);
        this.temperatureInput.Padding = new System.Windows.Forms.Padding(2);
        this.temperatureInput.Size = new System.Drawing.Size(132, 25);
        this.temperatureInput.TabIndex = 1;
        this.temperatureInput.TextBoxSize = new System.Drawing.Size(70, 21);
        this.temperatureInput.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.temperatureInput.Tolerance = 0.005D;
        // 
        // vaporFractionOutputLabel
        // 
        this.vaporFractionOutputLabel.AutoSize = true;
        this.vaporFractionOutputLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.vaporFractionOutputLabel.Location = new System.Drawing.Point(13, 167);
        this.vaporFractionOutputLabel.Name = StringTable.GetText2(58276);
        this.vaporFractionOutputLabel.Size = new System.Drawing.Size(90, 13);
        this.vaporFractionOutputLabel.TabIndex = 10;
        this.vaporFractionOutputLabel.Text = StringTable.GetText2(58297);
        this.vaporFractionOutputLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // temperatureOutputLabel
        // 
        this.temperatureOutputLabel.AutoSize = true;
        this.temperatureOutputLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.temperatureOutputLabel.Location = new System.Drawing.Point(41, 37);
        this.temperatureOutputLabel.Name = StringTable.GetText2(58315);
        this.temperatureOutputLabel.Size = new System.Drawing.Size(62, 13);
        this.temperatureOutputLabel.TabIndex = 6;
        this.temperatureOutputLabel.Text = StringTable.GetText2(58175);
        this.temperatureOutputLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // temperatureOutput
        // 
        this.temperatureOutput.BackColor = System.Drawing.Color.Transparent;
        this.temperatureOutput.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.temperatureOutput.ForeColor = System.Drawing.SystemColors.ControlText;
        this.temperatureOutput.Location = new System.Drawing.Point(109, 30);
        this.temperatureOutput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.temperatureOutput.MinimumSize = new System.Drawing.Size(0, 25);
        this.temperatureOutput.Name = StringTable.GetText2(58331);
        this.temperatureOutput.Padding = new System.Windows.Forms.Padding(2);
        this.temperatureOutput.ReadOnly = true;
        this.temperatureOutput.Size = new System.Drawing.Size(132, 25);
        this.temperatureOutput.TabIndex = 1;
        this.temperatureOutput.TextBoxSize = new System.Drawing.Size(70, 21);
        this.temperatureOutput.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.temperatureOutput.Tolerance = 0.005D;
        // 
        // vaporFractionInput
        // 
        this.vaporFractionInput.BackColor = System.Drawing.Color.Transparent;
        this.vaporFractionInput.DecimalPlaces = 8;
        this.vaporFractionInput.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.vaporFractionInput.ForeColor = System.Drawing.SystemColors.ControlText;
        this.vaporFractionInput.Location = new System.Drawing.Point(109, 135);
        this.vaporFractionInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.vaporFractionInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.vaporFractionInput.Name = StringTable.GetText2(58364);
        this.vaporFractionInput.Padding = new System.Windows.Forms.Padding(2);
        this.vaporFractionInput.Size = new System.Drawing.Size(132, 25);
        this.vaporFractionInput.TabIndex = 11;
        this.vaporFractionInput.TextBoxSize = new System.Drawing.Size(70, 21);
        // 
        // vaporFractionOutput
        // 
        this.vaporFractionOutput.BackColor = System.Drawing.Color.Transparent;
        this.vaporFractionOutput.DecimalPlaces = 8;
        this.vaporFractionOutput.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.vaporFractionOutput.ForeColor = System.Drawing.SystemColors.ControlText;
        this.vaporFractionOutput.Location = new System.Drawing.Point(109, 160);
        this.vaporFractionOutput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.vaporFractionOutput.MinimumSize = new System.Drawing.Size(0, 25);
        this.vaporFractionOutput.Name = StringTable.GetText2(58403);
        this.vaporFractionOutput.Padding = new System.Windows.Forms.Padding(2);
        this.vaporFractionOutput.Size = new System.Drawing.Size(132, 25);
        this.vaporFractionOutput.TabIndex = 11;
        this.vaporFractionOutput.TextBoxSize = new System.Drawing.Size(70, 21);
        // 
        // temperatureButton
        // 
        this.temperatureButton.Highlighted = false;
        this.temperatureButton.Location = new System.Drawing.Point(65, 83);
        this.temperatureButton.Name = StringTable.GetText2(58443);
        this.temperatureButton.Size = new System.Drawing.Size(86, 23);
        this.temperatureButton.TabIndex = 5;
        this.temperatureButton.Text = StringTable.GetText2(58464);
        this.toolTip.SetToolTip(this.temperatureButton, StringTable.GetText2(58474));
        this.temperatureButton.UseVisualStyleBackColor = true;
        this.temperatureButton.Click += new System.EventHandler(this.TemperatureButton_Click);
        // 
        // vaporFractionButton
        // 
        this.vaporFractionButton.Highlighted = true;
        this.vaporFractionButton.Location = new System.Drawing.Point(157, 83);
        this.vaporFractionButton.Name = StringTable.GetText2(58537);
        this.vaporFractionButton.Size = new System.Drawing.Size(86, 23);
        this.vaporFractionButton.TabIndex = 5;
        this.vaporFractionButton.Text = StringTable.GetText2(58559);
        this.toolTip.SetToolTip(this.vaporFractionButton, StringTable.GetText2(58570));
        this.vaporFractionButton.UseVisualStyleBackColor = true;
        this.vaporFractionButton.Click += new System.EventHandler(this.VaporFractionButton_Click);
        // 
        // ConversionPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.vaporFractionOutput);
        this.Controls.Add(this.vaporFractionInput);
        this.Controls.Add(this.vaporFractionInputLabel);
        this.Controls.Add(this.vaporFractionOutputLabel);
        this.Controls.Add(this.temperatureOutput);
        this.Controls.Add(this.temperatureInput);
        this.Controls.Add(this.vaporFractionButton);
        this.Controls.Add(this.temperatureButton);
        this.Controls.Add(this.calculateButton);
        this.Controls.Add(this.temperatureOutputLabel);
        this.Controls.Add(this.temperatureInputLabel);
        this.Name = StringTable.GetText2(58635);
        this.Size = new System.Drawing.Size(269, 244);
        this.Controls.SetChildIndex(this.temperatureInputLabel, 0);
        this.Controls.SetChildIndex(this.temperatureOutputLabel, 0);
        this.Controls.SetChildIndex(this.calculateButton, 0);
        this.Controls.SetChildIndex(this.temperatureButton, 0);
        this.Controls.SetChildIndex(this.vaporFractionButton, 0);
        this.Controls.SetChildIndex(this.temperatureInput, 0);
        this.Controls.SetChildIndex(this.temperatureOutput, 0);
        this.Controls.SetChildIndex(this.vaporFractionOutputLabel, 0);
        this.Controls.SetChildIndex(this.vaporFractionInputLabel, 0);
        this.Controls.SetChildIndex(this.vaporFractionInput, 0);
        this.Controls.SetChildIndex(this.vaporFractionOutput, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion COMPONENT METHODS
}
