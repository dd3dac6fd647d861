/*
 * Binds one side of a heat exchanger input form (fluid picker, concentration box, flow, inlet and
 * outlet temperature, pressure and a drop-down flash panel) to a single-phase or two-phase
 * calculation mode. The constructor wires the mode radio buttons and flash panel and caches
 * cloned, sorted fluid lists. SetCalculationMode, reached directly or through the radio buttons
 * and fluid selection, reloads the picker with the matching list and raises StateChanged and
 * ValueChanged. Input properties wrap each control's value in a PhaseInput flagged by whether the
 * user entered it. CalculateOutputs reads these to settle pressure and flash temperature,
 * DisplayValues writes results back, and the validation methods mark controls whose values break
 * the selected fluid's limits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using CustomCommon.Conversion;
using Fluids;
using Measurements;
using Measurements.UnitSystems;

public class HeatExchangerPanel2
{
    #region Fields

    /// <summary>
    /// Sorted clones of the repository's single-phase fluids, filled once in the constructor; the
    /// picker is loaded with a new FluidList built from this each time single-phase mode is
    /// applied.
    /// </summary>
    FluidList singlePhaseFluids;
    /// <summary>
    /// Sorted clones of the repository's two-phase fluids, loaded into the picker by
    /// ApplyFluidSelection in two-phase mode; when empty, the picker is left cleared.
    /// </summary>
    FluidList twoPhaseFluids;
    /// <summary>
    /// Guards SubscribeHandlers and UnsubscribeHandlers so each wiring step is applied or removed
    /// at most once in a row; both return false when called out of turn.
    /// </summary>
    bool handlersSubscribed;

    /// <summary>
    /// Drop-down panel holding the flash temperature and the inlet and outlet vapor-fraction
    /// controls; several properties and methods here read and write its child controls directly.
    /// </summary>
    internal ConversionPanel flashPanel;

    /// <summary>
    /// Holds the enum's default value until SetCalculationMode first assigns it; IsFirstMode,
    /// IsSecondMode and the vapor and flash properties all branch on it.
    /// </summary>
    CalculationMode calculationMode;
    RadioButton rbOperatingTemp;
    RadioButton rbOperatingQuality;
    FluidPicker fluidPicker;
    CustomTextBox concentrationTextBox;
    LinkLabel linkShowFlash;

    FlowsUserControl ucFlow;
    TemperatureUserControl ucInlet;
    TemperatureUserControl ucOutlet;
    PressureUserControl ucPressure;
    HeatExchangerPanel parentPanel;
    HeatExchangerSide side;

    #endregion Fields

    #region Constructors

    public HeatExchangerPanel2(
        HeatExchangerPanel parentPanel,
        HeatExchangerSide side,
        RadioButton rbOperatingTemp,
        RadioButton rbOperatingQuality,
        FluidPicker fluidPicker,
        CustomTextBox concentrationTextBox,
        LinkLabel linkShowFlash,
        FlowsUserControl ucFlow,
        TemperatureUserControl ucInlet,
        TemperatureUserControl ucOutlet,
        PressureUserControl ucPressure
        )
    {
        this.rbOperatingTemp = rbOperatingTemp;
        this.rbOperatingQuality = rbOperatingQuality;
        this.fluidPicker = fluidPicker;
        this.concentrationTextBox = concentrationTextBox;
        this.linkShowFlash = linkShowFlash;
        this.ucFlow = ucFlow;
        this.ucInlet = ucInlet;
        this.ucOutlet = ucOutlet;
        this.ucPressure = ucPressure;
        this.parentPanel = parentPanel;
        this.side = side;

        // The radio-button handlers are wired here rather than in SubscribeHandlers, so mode
        // toggling works even while the other handlers are unsubscribed.
        flashPanel = new ConversionPanel();
        flashPanel.SelectionChanged += new EventHandler<ReadingEventArgs>(flashPanel_TemperatureChanged);
        this.rbOperatingTemp.CheckedChanged += new EventHandler(HandleToggleState);
        this.rbOperatingQuality.CheckedChanged += new EventHandler(HandleToggleState);
        this.linkShowFlash.LinkClicked += new LinkLabelLinkClickedEventHandler(linkShowFlash_LinkClicked);

        // Each fluid is cloned so edits made later, such as concentration or operating pressure
        // set in CalculateOutputs, act on this panel's copies.
        twoPhaseFluids = new FluidList();
        foreach (Fluid fluid in FluidRepository.GetTwoPhaseFluids())
            twoPhaseFluids.Add(fluid.Clone());

        singlePhaseFluids = new FluidList();
        foreach (Fluid fluid in FluidRepository.FetchSinglePhaseFluids(true))
            singlePhaseFluids.Add(fluid.Clone());

        twoPhaseFluids.Sort(new Comparison<Fluid>(FluidRepository.CompareByDisplay));
        singlePhaseFluids.Sort(new Comparison<Fluid>(FluidRepository.CompareByDisplay));

        fluidPicker.SpecificProperties = true;
        fluidPicker.CanEditProperties = true;
        fluidPicker.MultiComponent = true;
    }

    #endregion Constructors

    #region Events

    /// <summary>
    /// Raised through RaiseValueChanged, which the control validators and the flash panel's
    /// Calculated event call once SubscribeHandlers has run.
    /// </summary>
    public event EventHandler ValueChanged;

    /// <summary>
    /// Raised only by SetCalculationMode, and only when the mode actually changed.
    /// </summary>
    public event EventHandler StateChanged;

    #endregion Events

    #region Properties

    public HeatExchangerSide Side
    {
        get { return side; }
    }

    public bool IsFirstMode
    {
        get { return calculationMode == CalculationMode.SinglePhase; }
    }

    public bool IsSecondMode
    {
        get { return calculationMode == CalculationMode.TwoPhase; }
    }

    public bool IsPrimarySide
    {
        // True when this panel's side equals the parent panel's current side; passed to the
        // fluid's phase-change temperature lookups.
        get { return Side == parentPanel.CurrentSide; }
    }

    public Fluid SelectedFluid
    {
        get { return fluidPicker.SelectedFluid; }
    }

    /// <summary>
    /// Counts as user-specified only when the control is user-defined and either has text or holds
    /// a value other than its open value; the other input properties use the same rule.
    /// </summary>
    public PhaseInput<IFlow> FlowValue
    {
        get
        {
            IFlow flow = ucFlow.SelectedFlow;
            bool specified = ucFlow.IsUserDefined && (ucFlow.Text.Length > 0 || ucFlow.Value != ucFlow.OpenValue);
            return new PhaseInput<IFlow>(flow, specified);
        }
    }

    public PhaseInput<Temperature> FeedTemperatureValue
    {
        get
        {
            Temperature temperature = ucInlet.SelectedTemperature;
            bool specified = ucInlet.IsUserDefined && (ucInlet.Text.Length > 0 || ucInlet.Value != ucInlet.OpenValue);
            return new PhaseInput<Temperature>(temperature, specified);
        }
    }

    public PhaseInput<Temperature> ProductTemperatureValue
    {
        get
        {
            Temperature temperature = ucOutlet.SelectedTemperature;
            bool specified = ucOutlet.IsUserDefined && (ucOutlet.Text.Length > 0 || ucOutlet.Value != ucOutlet.OpenValue);
            return new PhaseInput<Temperature>(temperature, specified);
        }
    }

    public PhaseInput<VaporFraction> VaporFractionValue
    {
        get
        {
            // In single-phase mode the quality is not entered but derived from the fluid at the
            // feed temperature, and is always flagged as not user-specified; with no fluid or an
            // open feed temperature it is an empty VaporFraction.
            if (calculationMode == CalculationMode.SinglePhase)
            {
                VaporFraction quality;
                if (SelectedFluid != null && !FeedTemperatureValue.Value.IsValueOpen)
                    quality = SelectedFluid.GetVaporQuality((Temperature)FeedTemperatureValue);
                else
                    quality = new VaporFraction();

                return new PhaseInput<VaporFraction>(quality, false);
            }

            // In two-phase mode the inlet quality comes from the flash panel's inlet
            // vapor-fraction control.
            VaporFractionUserControl control = flashPanel.vaporFractionInput;
            VaporFraction fraction = control.SelectedVaporFraction;
            bool specified = control.IsUserDefined && (control.Text.Length > 0 || control.Value != control.OpenValue);
            return new PhaseInput<VaporFraction>(fraction, specified);
        }
    }

    public PhaseInput<VaporFraction> SecondVaporFractionValue
    {
        get
        {
            // Mirrors VaporFractionValue, deriving the outlet quality from the product temperature
            // in single-phase mode and reading the flash panel's outlet control otherwise.
            if (calculationMode == CalculationMode.SinglePhase)
            {
                VaporFraction quality;
                if (SelectedFluid != null && !ProductTemperatureValue.Value.IsValueOpen)
                    quality = SelectedFluid.GetVaporQuality((Temperature)ProductTemperatureValue);
                else
                    quality = new VaporFraction();

                return new PhaseInput<VaporFraction>(quality, false);
            }

            VaporFractionUserControl control = flashPanel.vaporFractionOutput;
            VaporFraction fraction = control.SelectedVaporFraction;
            bool specified = control.IsUserDefined && (control.Text.Length > 0 || control.Value != control.OpenValue);
            return new PhaseInput<VaporFraction>(fraction, specified);
        }
    }

    public PhaseInput<Pressure> PressureValue
    {
        get
        {
            Pressure pressure = ucPressure.SelectedPressure;
            bool specified = ucPressure.IsUserDefined && (ucPressure.Text.Length > 0 || ucPressure.Value != ucPressure.OpenValue);
            return new PhaseInput<Pressure>(pressure, specified);
        }
    }

    public PhaseInput<Temperature> PanelTemperatureValue
    {
        get
        {
            // Single-phase mode has no flash temperature, so an empty, unspecified Temperature is
            // returned.
            if (calculationMode == CalculationMode.SinglePhase)
                return new PhaseInput<Temperature>(new Temperature(), false);

            TemperatureUserControl control = flashPanel.temperatureInput;
            Temperature temperature = control.SelectedTemperature;
            bool specified = control.IsUserDefined && (control.Text.Length > 0 || control.Value != control.OpenValue);
            return new PhaseInput<Temperature>(temperature, specified);
        }
    }

    #endregion Properties

    #region Public Methods

    /// <summary>
    /// Closes the flash panel's drop-down through its CloseIconControl view.
    /// </summary>
    public void CloseHost()
    {
        ((CloseIconControl)flashPanel).DropDown.Close();
    }

    /// <summary>
    /// Closing the drop-down first keeps it from staying open across a mode switch. The mode is
    /// stored before a radio button is checked, so the CheckedChanged call into HandleToggleState
    /// sees the mode already matching the button and does not call back in. For example, going to
    /// TwoPhase sets calculationMode and then checks rbOperatingQuality; HandleToggleState finds
    /// IsFirstMode false and does nothing.
    /// </summary>
    public void SetCalculationMode(CalculationMode mode)
    {
        CloseHost();
        bool changed = false;
        if (calculationMode != mode)
        {
            calculationMode = mode;
            changed = true;
            if (mode == CalculationMode.SinglePhase)
                rbOperatingTemp.Checked = true;
            else
                rbOperatingQuality.Checked = true;
        }

        // Pressure is required only in two-phase mode, and multi-component editing is offered only
        // in single-phase mode; these lines, the fluid reload and validation run even when the
        // mode did not change.
        ucPressure.IsRequired = mode == CalculationMode.TwoPhase;
        fluidPicker.CanEditMultiComponent = calculationMode == CalculationMode.SinglePhase;
        ApplyFluidSelection();
        ValidateInputs(new CancelEventArgs());

        // Listeners hear StateChanged and then ValueChanged only for a real mode change.
        if (!changed)
            return;

        EventHandler handler = StateChanged;
        if (handler != null)
            handler(this, EventArgs.Empty);

        RaiseValueChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Applies the unit system's default flow and temperature units to the flow, inlet and outlet
    /// controls and passes the unit system on to the flash panel; the pressure control is not
    /// changed here.
    /// </summary>
    public void ApplyUnitSystem(UnitSystem unitSystem)
    {
        ucFlow.SelectedItem = unitSystem.DefaultFlow;
        ucInlet.SelectedTemperatureType = unitSystem.DefaultTemperature;
        ucOutlet.SelectedTemperatureType = unitSystem.DefaultTemperature;
        flashPanel.ApplyUnitSystem(unitSystem);
    }

    /// <summary>
    /// The flash link and the flash panel's auto-calculation follow the mode, and both are set
    /// before the early return below, so they stay in step even with no two-phase fluids.
    /// </summary>
    public void ApplyFluidSelection()
    {
        linkShowFlash.Visible = IsSecondMode;
        flashPanel.AutoCalculate = IsSecondMode;

        if (IsSecondMode)
        {
            fluidPicker.ClearFluids();
            // With no two-phase fluids the picker is left cleared and nothing is selected.
            if (twoPhaseFluids.Count <= 0)
                return;

            fluidPicker.LoadFluids(new FluidList(twoPhaseFluids));

            // The default two-phase fluid is looked up by its translated display name, falling
            // back to the untranslated string when no translation exists; FindExactItemIndex then
            // gives the index to select.
            string fluidName = TranslationCache.GetTranslation(StringTable.GetString(48851));
            if (string.IsNullOrEmpty(fluidName))
                fluidName = StringTable.GetString(48851);

            fluidPicker.SelectedIndex = fluidPicker.FindExactItemIndex(fluidName);
        }
        else
        {
            fluidPicker.ClearFluids();
            fluidPicker.LoadFluids(new FluidList(singlePhaseFluids));
            // In single-phase mode the picker defaults to fluid number 1 of the Standard tier.
            fluidPicker.SelectFluidByNumber(1, Tier.Standard);
        }
    }

    /// <summary>
    /// Returns false without doing anything when already subscribed. The concentration and fluid
    /// validators are run once right away so errors show for the current values. Because the
    /// validators are added to ValueValidating and ValidatingValue before RaiseValueChanged, they
    /// run first when those events fire.
    /// </summary>
    public bool SubscribeHandlers()
    {
        if (handlersSubscribed)
            return false;

        concentrationTextBox.ValidatingValue += new CancelEventHandler(concentrationTextBox_Validating);
        concentrationTextBox_Validating(concentrationTextBox, new CancelEventArgs());
        fluidPicker.ValueValidating += new CancelEventHandler(fluidPicker_Validating);
        fluidPicker.SelectedIndexChanged += new EventHandler(fluidPicker_SelectedIndexChanged);
        fluidPicker_Validating(fluidPicker, new CancelEventArgs());

        ucOutlet.EditStateChanged += new EventHandler(control_EditStateChanged);
        ucInlet.EditStateChanged += new EventHandler(control_EditStateChanged);
        ucFlow.EditStateChanged += new EventHandler(control_EditStateChanged);

        // RequiredByDefault records each control's IsRequired as it stands at subscription time.
        ucOutlet.RequiredByDefault = ucOutlet.IsRequired;
        ucInlet.RequiredByDefault = ucInlet.IsRequired;
        ucFlow.RequiredByDefault = ucFlow.IsRequired;

        fluidPicker.ValueValidating += new CancelEventHandler(RaiseValueChanged);
        concentrationTextBox.ValidatingValue += new CancelEventHandler(RaiseValueChanged);
        ucOutlet.ValidatingValue += new CancelEventHandler(RaiseValueChanged);
        ucInlet.ValidatingValue += new CancelEventHandler(RaiseValueChanged);
        ucFlow.ValidatingValue += new CancelEventHandler(RaiseValueChanged);
        ucPressure.ValidatingValue += new CancelEventHandler(RaiseValueChanged);
        flashPanel.Calculated += new EventHandler(RaiseValueChanged);
        flashPanel.AttachHandlers();

        handlersSubscribed = true;
        return true;
    }

    /// <summary>
    /// Mirrors SubscribeHandlers; removing with new delegate instances works because delegates
    /// built from the same method on the same object compare equal. Returns false when nothing is
    /// subscribed.
    /// </summary>
    public bool UnsubscribeHandlers()
    {
        if (!handlersSubscribed)
            return false;

        concentrationTextBox.ValidatingValue -= new CancelEventHandler(concentrationTextBox_Validating);
        fluidPicker.ValueValidating -= new CancelEventHandler(fluidPicker_Validating);
        fluidPicker.SelectedIndexChanged -= new EventHandler(fluidPicker_SelectedIndexChanged);

        ucOutlet.EditStateChanged -= new EventHandler(control_EditStateChanged);
        ucInlet.EditStateChanged -= new EventHandler(control_EditStateChanged);
        ucFlow.EditStateChanged -= new EventHandler(control_EditStateChanged);

        fluidPicker.ValueValidating -= new CancelEventHandler(RaiseValueChanged);
        concentrationTextBox.ValidatingValue -= new CancelEventHandler(RaiseValueChanged);
        ucOutlet.ValidatingValue -= new CancelEventHandler(RaiseValueChanged);
        ucInlet.ValidatingValue -= new CancelEventHandler(RaiseValueChanged);
        ucFlow.ValidatingValue -= new CancelEventHandler(RaiseValueChanged);
        ucPressure.ValidatingValue -= new CancelEventHandler(RaiseValueChanged);
        flashPanel.Calculated -= new EventHandler(RaiseValueChanged);
        flashPanel.TryDetachHandlers();

        handlersSubscribed = false;
        return true;
    }

    /// <summary>
    /// Copies the event to a local before testing it for null, then forwards the original sender
    /// with EventArgs.Empty, so a CancelEventArgs from a validating event is not passed on.
    /// </summary>
    public void RaiseValueChanged(object sender, EventArgs e)
    {
        EventHandler handler = ValueChanged;
        if (handler != null)
            handler(sender, EventArgs.Empty);
    }

    /// <summary>
    /// Returns the flash vapor-fraction controls and the outlet, inlet and flow controls to an
    /// editable, user-defined, empty state; pressure and flash temperature are left as they are.
    /// </summary>
    public void ResetInputs()
    {
        flashPanel.vaporFractionInput.IsEditable = true;
        flashPanel.vaporFractionInput.IsUserDefined = true;
        flashPanel.vaporFractionInput.Text = string.Empty;

        flashPanel.vaporFractionOutput.IsEditable = true;
        flashPanel.vaporFractionOutput.IsUserDefined = true;
        flashPanel.vaporFractionOutput.Text = string.Empty;

        ucOutlet.IsEditable = true;
        ucOutlet.IsUserDefined = true;
        ucOutlet.Text = string.Empty;

        ucInlet.IsEditable = true;
        ucInlet.IsUserDefined = true;
        ucInlet.Text = string.Empty;

        ucFlow.IsEditable = true;
        ucFlow.IsUserDefined = true;
        ucFlow.Text = string.Empty;
    }

    public bool ValidateInputs(CancelEventArgs e)
    {
        // Both validators run before the result is computed, so their error markers are refreshed
        // even when the outcome is already cancelled.
        concentrationTextBox_Validating(concentrationTextBox, e);
        fluidPicker_Validating(fluidPicker, e);
        // The validators only show their errors (as the boxes' own handlers they must let the
        // focus leave), so what they found is set on e here.
        e.Cancel |= concentrationTextBox.HasError() || fluidPicker.SelectedFluid == null;
        // Because of the |=, an e.Cancel already set by the caller stays set and makes this return
        // false.
        return !e.Cancel;
    }

    /// <summary>
    /// The radio buttons are set first: their CheckedChanged handler may switch the mode, which
    /// reloads the picker's fluid list, so the snapshot's fluid has to be selected afterwards or it
    /// would be replaced.
    /// </summary>
    public void LoadState(InputSnapshot snapshot, UnitSystem unitSystem)
    {
        if (snapshot.IsTwoPhase && rbOperatingTemp.Checked)
            rbOperatingQuality.Checked = true;
        else if (!snapshot.IsTwoPhase && rbOperatingQuality.Checked)
            rbOperatingTemp.Checked = true;

        // Multi-component fluids and fluids with Run access are placed directly into the picker.
        // Other fluids are looked up by number and package, and a single-phase fluid first forces
        // the temperature radio button so the matching list is loaded.
        if (snapshot.Fluid.IsMultiCompFluid)
        {
            fluidPicker.SetMultiCompFluid(snapshot.Fluid as IMultiCompFluid);
        }
        else if (snapshot.Fluid.FluidAccessLevel == FluidAccessLevel.Run)
        {
            fluidPicker.SetSingleFluid(snapshot.Fluid);
        }
        else
        {
            if (snapshot.Fluid.IsSinglePhase)
                rbOperatingTemp.Checked = true;

            fluidPicker.SelectFluidByNumber(snapshot.Fluid.FluidNumber, snapshot.Fluid.Package);
        }

        concentrationTextBox.Text = snapshot.Fluid.Concentration.ToString();
        UpdateConcentrationEditable(snapshot.Fluid);

        // A user-specified mass flow wins over a volume flow when both are flagged.
        if (snapshot.MassFlowUserSpecified || snapshot.VolumeFlowUserSpecified)
        {
            if (snapshot.MassFlowUserSpecified)
            {
                ucFlow.SelectedItem = snapshot.MassFlow;
                ucFlow.IsUserDefined = true;
            }
            else
            {
                ucFlow.SelectedItem = snapshot.VolumeFlow;
                ucFlow.IsUserDefined = true;
            }
        }
        else
        {
            // With no specified flow, the box is cleared and set to the unit system's default
            // flow, switched to the default mass flow when the selected fluid has IsFluidHackSteam
            // set and the default is a volume flow, and marked as not user-defined.
            ucFlow.Text = string.Empty;
            ucFlow.SelectedItem = unitSystem.DefaultFlow;
            if (fluidPicker.SelectedFluid != null && fluidPicker.SelectedFluid.IsFluidHackSteam && ucFlow.SelectedItem is VolumeFlow)
                ucFlow.SelectedItem = unitSystem.DefaultMassFlow;

            ucFlow.IsUserDefined = false;
        }

        ucInlet.SelectedItem = snapshot.Inlet;
        ucInlet.IsUserDefined = snapshot.InletUserSpecified;
        ucOutlet.SelectedItem = snapshot.Outlet;
        ucOutlet.IsUserDefined = snapshot.OutletUserSpecified;

        // IsSecondMode is read after the radio buttons and fluid are set, so it reflects any mode
        // change they caused; only then does the flash panel get the fluid and snapshot inputs.
        if (IsSecondMode)
        {
            flashPanel.Fluid = snapshot.Fluid;
            flashPanel.SetInputValues((ChannelSpec)snapshot);
        }
    }

    /// <summary>
    /// Returns true when it stopped on an error it marked on a control and false otherwise.
    /// firstFlag and secondFlag are only ever set to false here. Out values the user did not
    /// specify are left null.
    /// </summary>
    public bool CalculateOutputs(
        out Temperature inletTemperature,
        out Temperature outletTemperature,
        out IFlow flow,
        out VaporFraction inletVaporFraction,
        out VaporFraction outletVaporFraction,
        out PhaseInput<Pressure> pressure,
        out PhaseInput<Temperature> flashTemperature,
        out bool firstFlag,
        out bool secondFlag)
    {
        // Multi-component and custom fluids carry their own operating pressure, which is copied
        // into the pressure box, unless the user is typing there, before pressure is read at the
        // next step.
        if ((SelectedFluid.IsMultiCompFluid || SelectedFluid.IsCustomFluid) && !ucPressure.ContainsFocus)
        {
            ucPressure.Value = SelectedFluid.OperatingPressure.Convert(ucPressure.SelectedPressureType);
            ucPressure.IsUserDefined = true;
        }

        pressure = PressureValue;
        flashTemperature = PanelTemperatureValue;
        inletTemperature = null;
        outletTemperature = null;
        flow = null;
        inletVaporFraction = null;
        outletVaporFraction = null;
        firstFlag = false;
        secondFlag = false;

        PhaseInput<Temperature> inlet = FeedTemperatureValue;
        PhaseInput<Temperature> outlet = ProductTemperatureValue;
        PhaseInput<VaporFraction> inletVapor = VaporFractionValue;
        PhaseInput<VaporFraction> outletVapor = SecondVaporFractionValue;
        PhaseInput<IFlow> flowInput = FlowValue;
        Fluid fluid = SelectedFluid;

        // When the concentration text does not parse, the fluid keeps its current concentration.
        // The fluid here is the picker's selected fluid object, so this and the pressure
        // assignments below change that object.
        double concentration;
        if (double.TryParse(concentrationTextBox.Text, out concentration))
            fluid.Concentration = concentration;

        if (IsSecondMode)
        {
            // When the user is editing pressure while a flash temperature is also given, pressure
            // wins and the flash temperature is recomputed from it as the ending phase-change
            // temperature, flagged as calculated.
            if (flashTemperature.IsEnabled && pressure.IsEnabled && ucPressure.ContainsFocus)
            {
                fluid.OperatingPressure = pressure.Value;
                flashTemperature = new PhaseInput<Temperature>(fluid.GetEndingPhaseChangeTemperature(IsPrimarySide), false);
            }
            else if (flashTemperature.IsEnabled)
            {
                // A given flash temperature fixes the pressure at the fluid's dew pressure; it is
                // written back to the pressure box as a calculated value unless the user is
                // editing it, and pressure is then read again.
                fluid.OperatingPressure = fluid.GetDewPressure((Temperature)flashTemperature);
                if (!ucPressure.ContainsFocus)
                {
                    ucPressure.Value = fluid.OperatingPressure.Convert(ucPressure.SelectedPressureType);
                    ucPressure.IsUserDefined = false;
                }

                pressure = PressureValue;
            }
            else if (pressure.IsEnabled)
            {
                // With pressure alone, the flash temperature is taken in this order: an outlet
                // temperature that lies between the bubble and dew points, then the temperature at
                // the given outlet vapor fraction when MathHelper accepts it against the bounds 0
                // and 1 with tolerance 0.0001, and otherwise the dew point.
                fluid.OperatingPressure = pressure.Value;
                Temperature bubblePoint = fluid.GetInitialPhaseChangeTemperature(IsPrimarySide);
                Temperature dewPoint = fluid.GetEndingPhaseChangeTemperature(IsPrimarySide);

                Temperature temperature;
                if (outlet.IsEnabled && outlet.Value.Between(bubblePoint, dewPoint, false))
                    temperature = outlet.Value;
                else if (outletVapor.IsEnabled && MathHelper.IsNearlyBelowOrEqual(outletVapor.Value.Value, 0d, 1d, 0.0001, true))
                    temperature = SelectedFluid.GetTemperature(outletVapor.Value);
                else
                    temperature = dewPoint;

                flashTemperature = new PhaseInput<Temperature>(temperature, false);
            }
            else
            {
                // Neither pressure nor flash temperature is specified in two-phase mode, so both
                // controls are marked and the method returns true with every value output still
                // null.
                ucPressure.SetError(StringTable.GetString(48989));
                flashPanel.temperatureInput.SetError(StringTable.GetString(49021));
                return true;
            }
        }
        else
        {
            // Single-phase mode uses the pressure input as it stands.
            fluid.OperatingPressure = pressure.Value;
        }

        // A flash temperature the code chose, rather than one the user entered, is shown in the
        // flash panel as a calculated value.
        if (!flashTemperature.IsEnabled)
        {
            flashPanel.temperatureInput.Value = flashTemperature.Value.Convert(flashPanel.temperatureInput.SelectedTemperatureType);
            flashPanel.temperatureInput.IsUserDefined = false;
        }

        // The errors that the branch above can set are cleared once a pressure and flash
        // temperature have been settled.
        ucPressure.ClearErrors();
        flashPanel.temperatureInput.ClearErrors();

        if (inlet.IsEnabled)
            inletTemperature = inlet.Value;
        if (outlet.IsEnabled)
            outletTemperature = outlet.Value;
        if (flowInput.IsEnabled)
            flow = flowInput.Value;
        if (inletVapor.IsEnabled)
            inletVaporFraction = inletVapor.Value;
        if (outletVapor.IsEnabled)
            outletVaporFraction = outletVapor.Value;

        // Only custom fluids get the temperature range check below; ValidateControls range-checks
        // temperatures for all other fluids. Feed is checked before product, and the first one out
        // of range is marked and ends the method with true.
        if (!SelectedFluid.IsCustomFluid)
            return false;

        if (!FeedTemperatureValue.Value.IsValueOpen
            && ((Temperature)FeedTemperatureValue > SelectedFluid.GetMaxTemp() || (Temperature)FeedTemperatureValue < SelectedFluid.GetMinTemp()))
        {
            ucInlet.SetError(StringTable.GetString(49059));
            return true;
        }

        if (ProductTemperatureValue.Value.IsValueOpen)
            return false;

        if ((Temperature)ProductTemperatureValue > SelectedFluid.GetMaxTemp() || (Temperature)ProductTemperatureValue < SelectedFluid.GetMinTemp())
        {
            ucOutlet.SetError(StringTable.GetString(49059));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each value is shown unless its skip flag is set or its control has focus, so text the user
    /// is typing is not overwritten. A null value clears the control; any other value is converted
    /// to the control's unit and marked as calculated.
    /// </summary>
    public void DisplayValues(
        Temperature inletTemperature,
        Temperature outletTemperature,
        Temperature flashTemperature,
        IFlow flow,
        VaporFraction inletVaporFraction,
        VaporFraction outletVaporFraction,
        bool skipInlet,
        bool skipOutlet,
        bool skipFlashTemperature,
        bool skipFlow,
        bool skipInletVapor,
        bool skipOutletVapor)
    {
        if (!skipFlashTemperature && !flashPanel.temperatureInput.ContainsFocus)
        {
            if (flashTemperature != null)
            {
                flashPanel.temperatureInput.Value = flashTemperature.Convert(flashPanel.temperatureInput.SelectedTemperatureType);
                flashPanel.temperatureInput.IsUserDefined = false;
            }
            else
                flashPanel.temperatureInput.Text = string.Empty;
        }

        if (!skipFlow && !ucFlow.ContainsFocus)
        {
            if (flow != null)
            {
                // The flow is converted into the control's unit using a density the
                // DensityCalculator derives from the fluid, the inlet and outlet temperatures and
                // the inlet vapor fraction, which allows a mass or volume flow to be shown in the
                // other kind of unit.
                ucFlow.Value = flow.Convert(ucFlow.SelectedFlow.MeasurementUOM, DensityCalculator.GetDensity(SelectedFluid, inletTemperature, inletVaporFraction, outletTemperature), default(double?));
                ucFlow.IsUserDefined = false;
            }
            else
                ucFlow.Text = string.Empty;
        }

        if (!skipInlet && !ucInlet.ContainsFocus)
        {
            if (inletTemperature != null)
            {
                ucInlet.IsUserDefined = false;
                ucInlet.Value = inletTemperature.Convert(ucInlet.SelectedTemperatureType);
            }
            else
                ucInlet.Text = string.Empty;
        }

        if (!skipOutlet && !ucOutlet.ContainsFocus)
        {
            if (outletTemperature != null)
            {
                ucOutlet.IsUserDefined = false;
                ucOutlet.Value = outletTemperature.Convert(ucOutlet.SelectedTemperatureType);
            }
            else
                ucOutlet.Text = string.Empty;
        }

        if (!skipInletVapor && !flashPanel.vaporFractionInput.ContainsFocus)
        {
            if (inletVaporFraction != null)
            {
                flashPanel.vaporFractionInput.IsUserDefined = false;
                flashPanel.vaporFractionInput.Value = inletVaporFraction.Convert(flashPanel.vaporFractionInput.SelectedVaporFractionType, SelectedFluid);
            }
            else
                flashPanel.vaporFractionInput.Text = string.Empty;
        }

        // The last control uses an early return rather than a nested block; it follows the same
        // skip and focus rules as the ones above.
        if (skipOutletVapor || flashPanel.vaporFractionOutput.ContainsFocus)
            return;

        if (outletVaporFraction != null)
        {
            flashPanel.vaporFractionOutput.IsUserDefined = false;
            flashPanel.vaporFractionOutput.Value = outletVaporFraction.Convert(flashPanel.vaporFractionOutput.SelectedVaporFractionType, SelectedFluid);
        }
        else
            flashPanel.vaporFractionOutput.Text = string.Empty;
    }

    /// <summary>
    /// Checks that an entered vapor fraction agrees with the entered temperature on each end. The
    /// check is skipped when either value is not specified, or for an isothermal fluid sitting at
    /// its phase-change temperature. Both qualities are compared on a mass basis with tolerance
    /// 0.001, so a specified 0.500 against a calculated 0.4985 (difference 0.0015) marks the vapor
    /// control and the temperature control.
    /// </summary>
    internal void RefreshErrorStates()
    {
        string inletMessage = StringTable.GetString(49107);
        if (VaporFractionValue.IsEnabled && FeedTemperatureValue.IsEnabled
            && (!SelectedFluid.IsIsoThermal || !FeedTemperatureValue.Value.EqualsWithTolerance(SelectedFluid.GetInitialPhaseChangeTemperature(IsPrimarySide))))
        {
            // A vapor control that already shows an error is left untouched, so this mismatch
            // message does not overwrite or clear it.
            if (flashPanel.vaporFractionInput.ErrorText.Length == 0)
            {
                VaporFraction expected = SelectedFluid.GetVaporQuality(FeedTemperatureValue.Value);
                double specified = VaporFractionValue.Value.Convert(VaporFractionType.Mass, SelectedFluid);
                double calculated = expected.Convert(VaporFractionType.Mass, SelectedFluid);
                if (Math.Abs(specified - calculated) > 0.001)
                {
                    flashPanel.vaporFractionInput.SetError(inletMessage);
                    ucInlet.SetError(inletMessage);
                }
                else
                {
                    flashPanel.vaporFractionInput.HideError(inletMessage);
                    ucInlet.HideError(inletMessage);
                }
            }
        }
        else
        {
            flashPanel.vaporFractionInput.HideError(inletMessage);
            ucInlet.HideError(inletMessage);
        }

        // The outlet check repeats the inlet logic against the ending phase-change temperature and
        // the outlet controls.
        string outletMessage = StringTable.GetString(49182);
        if (!SecondVaporFractionValue.IsEnabled || !ProductTemperatureValue.IsEnabled
            || SelectedFluid.IsIsoThermal && ProductTemperatureValue.Value.EqualsWithTolerance(SelectedFluid.GetEndingPhaseChangeTemperature(IsPrimarySide)))
        {
            flashPanel.vaporFractionOutput.HideError(outletMessage);
            ucOutlet.HideError(outletMessage);
            return;
        }

        if (flashPanel.vaporFractionOutput.ErrorText.Length != 0)
            return;

        VaporFraction expectedOutlet = SelectedFluid.GetVaporQuality(ProductTemperatureValue.Value);
        double specifiedOutlet = SecondVaporFractionValue.Value.Convert(VaporFractionType.Mass, SelectedFluid);
        double calculatedOutlet = expectedOutlet.Convert(VaporFractionType.Mass, SelectedFluid);
        if (Math.Abs(specifiedOutlet - calculatedOutlet) > 0.001)
        {
            flashPanel.vaporFractionOutput.SetError(outletMessage);
            ucOutlet.SetError(outletMessage);
        }
        else
        {
            flashPanel.vaporFractionOutput.HideError(outletMessage);
            ucOutlet.HideError(outletMessage);
        }
    }

    /// <summary>
    /// Returns true when any range check failed. The checks are combined with |=, so every check
    /// runs and marks its own control. With no selected fluid nothing is checked and false is
    /// returned.
    /// </summary>
    public bool ValidateControls()
    {
        bool hasErrors = false;
        if (SelectedFluid == null)
            return hasErrors;

        // Custom fluids have their temperature limits checked in CalculateOutputs instead, so any
        // errors on the temperature boxes are cleared here.
        if (SelectedFluid.IsCustomFluid)
        {
            ucInlet.ClearErrors();
            ucOutlet.ClearErrors();
        }
        else
        {
            PhaseInput<Temperature> inlet = FeedTemperatureValue;
            PhaseInput<Temperature> outlet = ProductTemperatureValue;
            if (inlet.IsEnabled)
                hasErrors |= CheckTemperatureRange(inlet.Value, ucInlet);
            if (outlet.IsEnabled)
                hasErrors |= CheckTemperatureRange(outlet.Value, ucOutlet);
        }

        PhaseInput<VaporFraction> inletVapor = VaporFractionValue;
        PhaseInput<VaporFraction> outletVapor = SecondVaporFractionValue;
        if (inletVapor.IsEnabled)
            hasErrors |= CheckVaporFractionRange(inletVapor.Value, flashPanel.vaporFractionInput);
        if (outletVapor.IsEnabled)
            hasErrors |= CheckVaporFractionRange(outletVapor.Value, flashPanel.vaporFractionOutput);

        PhaseInput<Pressure> pressure = PressureValue;
        // Pressure is range-checked only when the control is required, which SetCalculationMode
        // sets for two-phase mode.
        if (pressure.IsEnabled && ucPressure.IsRequired)
            hasErrors |= CheckPressureRange(pressure.Value, ucPressure);

        return hasErrors;
    }

    /// <summary>
    /// The outlet box of this panel is read-only and cleared when this panel's side is the active
    /// side, and required when the other side is active. For example, a Side2 panel with activeSide
    /// Side1 gets an editable, required outlet.
    /// </summary>
    internal void SetSide(HeatExchangerSide activeSide)
    {
        if (Side == HeatExchangerSide.Side1)
        {
            ucOutlet.ReadOnly = activeSide == HeatExchangerSide.Side1;
            ucOutlet.IsRequired = activeSide == HeatExchangerSide.Side2;
            if (activeSide == HeatExchangerSide.Side1)
                ucOutlet.Text = string.Empty;
        }
        else
        {
            ucOutlet.ReadOnly = activeSide == HeatExchangerSide.Side2;
            ucOutlet.IsRequired = activeSide == HeatExchangerSide.Side1;
            if (activeSide == HeatExchangerSide.Side2)
                ucOutlet.Text = string.Empty;
        }
    }

    #endregion Public Methods

    #region Event Handling Methods

    /// <summary>
    /// The flash panel reports a reading meant for one end: when Flagged it is written to the
    /// inlet, otherwise to the outlet, in each case as a user-defined value.
    /// </summary>
    void flashPanel_TemperatureChanged(object sender, ReadingEventArgs e)
    {
        if (e.Flagged)
        {
            ucInlet.Value = e.Reading.Convert(ucInlet.SelectedTemperatureType);
            ucInlet.IsUserDefined = true;
        }
        else
        {
            ucOutlet.Value = e.Reading.Convert(ucOutlet.SelectedTemperatureType);
            ucOutlet.IsUserDefined = true;
        }
    }

    /// <summary>
    /// Both radio buttons share this handler, so it runs for the button being unchecked too; it
    /// only acts when the checked button and the stored mode disagree, which also keeps the calls
    /// from SetCalculationMode from looping.
    /// </summary>
    void HandleToggleState(object sender, EventArgs e)
    {
        if (rbOperatingTemp.Checked && IsSecondMode)
        {
            SetCalculationMode(CalculationMode.SinglePhase);
            return;
        }

        if (rbOperatingQuality.Checked && IsFirstMode)
            SetCalculationMode(CalculationMode.TwoPhase);
    }

    /// <summary>
    /// State changes on the four flash controls are turned off before the drop-down opens under the
    /// link.
    /// </summary>
    void linkShowFlash_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        flashPanel.temperatureOutput.AllowStateToChange = false;
        flashPanel.temperatureInput.AllowStateToChange = false;
        flashPanel.vaporFractionInput.AllowStateToChange = false;
        flashPanel.vaporFractionOutput.AllowStateToChange = false;
        flashPanel.ShowDropDown(linkShowFlash);
    }

    /// <summary>
    /// An empty box gets the empty-value error and skips the range check. Otherwise that error is
    /// hidden only when the value is within the fluid's range; IsConcentrationValid shows the range
    /// error itself. e.Cancel is never set here.
    /// </summary>
    void concentrationTextBox_Validating(object sender, CancelEventArgs e)
    {
        if (concentrationTextBox.Text.Length == 0)
        {
            concentrationTextBox.SetError(Localizer.LocalizedText344);
            return;
        }

        if (IsConcentrationValid(concentrationTextBox, SelectedFluid))
            concentrationTextBox.HideError(Localizer.LocalizedText344);
    }

    /// <summary>
    /// Static because it works only through the sender; a sender that is not a FluidPicker is
    /// ignored.
    /// </summary>
    static void fluidPicker_Validating(object sender, CancelEventArgs e)
    {
        FluidPicker picker = sender as FluidPicker;
        if (picker == null)
            return;

        if (picker.SelectedFluid != null)
            picker.HideError(StringTable.GetString(48966));
        else
            picker.SetError(StringTable.GetString(48966));
    }

    /// <summary>
    /// The toggle handler is detached while the mode follows the new fluid, so the radio changes
    /// SetCalculationMode makes do not re-enter it. SetCalculationMode reloads the picker's list
    /// and default selection, so ApplyFluid puts the user's chosen fluid back afterwards.
    /// </summary>
    void fluidPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        Fluid fluid = SelectedFluid;
        if (fluid == null)
            return;

        flashPanel.Fluid = fluid;

        rbOperatingTemp.CheckedChanged -= new EventHandler(HandleToggleState);
        rbOperatingQuality.CheckedChanged -= new EventHandler(HandleToggleState);

        if (calculationMode == CalculationMode.SinglePhase && fluid.IsTwoPhase)
        {
            SetCalculationMode(CalculationMode.TwoPhase);
            fluidPicker.ApplyFluid(fluid);
        }
        else if (calculationMode == CalculationMode.TwoPhase && fluid.IsSinglePhase)
        {
            SetCalculationMode(CalculationMode.SinglePhase);
            fluidPicker.ApplyFluid(fluid);
        }

        rbOperatingTemp.CheckedChanged += new EventHandler(HandleToggleState);
        rbOperatingQuality.CheckedChanged += new EventHandler(HandleToggleState);

        // A concentration text that does not parse counts as 0. When MathHelper does not accept
        // the value between the fluid's minimum and maximum, the text is reset to the maximum. For
        // example, a blank box with a fluid range of 10 to 100 becomes "100".
        double minConcentration = fluid.GetMinConc();
        double maxConcentration = fluid.GetMaxConc();
        double concentration;
        double.TryParse(concentrationTextBox.Text, out concentration);
        UpdateConcentrationEditable(fluid);

        if (!MathHelper.IsNearlyBelowOrEqual(concentration, minConcentration, maxConcentration, 0.0001, false))
            concentrationTextBox.Text = maxConcentration.ToString();

        // Multi-component and custom fluids bring their own operating pressure into the pressure
        // box in its current unit.
        if (fluid.IsMultiCompFluid || fluid.IsCustomFluid)
            ucPressure.Value = fluid.OperatingPressure.Convert(ucPressure.SelectedPressureType);
    }

    /// <summary>
    /// For a sender that implements ISelectable, visibility follows its selected state; other
    /// senders are ignored.
    /// </summary>
    void control_EditStateChanged(object sender, EventArgs e)
    {
        ISelectable item = sender as ISelectable;
        if (item != null)
            item.IsVisible = item.IsSelected;
    }

    #endregion Event Handling Methods

    #region Private Methods

    /// <summary>
    /// Text that does not parse is treated as 0, and with no fluid there is no range, so the value
    /// passes. Bounds are inclusive: for a range of 0 to 60, 60 passes and 75 sets the formatted
    /// range error. The range message is hidden only when it is currently shown.
    /// </summary>
    static bool IsConcentrationValid(CustomTextBox textBox, Fluid fluid)
    {
        double concentration;
        double.TryParse(textBox.Text, out concentration);

        if (fluid == null)
            return true;

        double minConcentration = fluid.GetMinConc();
        double maxConcentration = fluid.GetMaxConc();
        if (concentration >= minConcentration && concentration <= maxConcentration)
        {
            if (textBox.HasError(string.Format(StringTable.GetString(48900), minConcentration, maxConcentration)))
                textBox.HideError(string.Format(StringTable.GetString(48900), minConcentration, maxConcentration));

            return true;
        }

        textBox.SetError(string.Format(StringTable.GetString(48900), minConcentration, maxConcentration));
        return false;
    }

    /// <summary>
    /// The box is locked when the fluid allows exactly one concentration, for example a minimum and
    /// maximum both 100; with no fluid the editable state is left as it is.
    /// </summary>
    void UpdateConcentrationEditable(Fluid fluid)
    {
        if (fluid == null)
            return;

        double minConcentration = fluid.GetMinConc();
        double maxConcentration = fluid.GetMaxConc();
        concentrationTextBox.IsEditable = minConcentration != maxConcentration;
    }

    /// <summary>
    /// Returns true and sets an error naming the limit, rounded to 2 decimals in the control's
    /// temperature unit, when the value is above the fluid's maximum or below its minimum. A null
    /// or open value, or one in range, clears the control's errors.
    /// </summary>
    bool CheckTemperatureRange(Temperature value, TemperatureUserControl control)
    {
        bool outOfRange = false;
        Temperature maxTemperature = SelectedFluid.GetMaxTemp();
        Temperature minTemperature = SelectedFluid.GetMinTemp();

        if (value != null && !value.IsValueOpen && !value.Between(maxTemperature, minTemperature, false))
        {
            if (value > maxTemperature)
            {
                control.SetError(Localizer.FormatPair(Math.Round(maxTemperature.Convert(control.SelectedTemperatureType), 2), Measurement<TemperatureType, Temperature>.ToString(control.SelectedTemperatureType)));
                outOfRange = true;
            }
            else if (value < minTemperature)
            {
                control.SetError(Localizer.FormatItemPair(Math.Round(minTemperature.Convert(control.SelectedTemperatureType), 2), Measurement<TemperatureType, Temperature>.ToString(control.SelectedTemperatureType)));
                outOfRange = true;
            }
        }

        if (!outOfRange)
            control.ClearErrors();

        return outOfRange;
    }

    /// <summary>
    /// Qualities are compared on a mass basis, while the limit in the error message is shown in the
    /// control's own vapor-fraction type, rounded to 6 decimals. Null or open values pass, and the
    /// control's errors are cleared whenever nothing is out of range.
    /// </summary>
    bool CheckVaporFractionRange(VaporFraction value, VaporFractionUserControl control)
    {
        bool outOfRange = false;
        double maxQuality = SelectedFluid.MaxVaporQuality.Convert(VaporFractionType.Mass, SelectedFluid);
        double minQuality = SelectedFluid.MinVaporQuality.Convert(VaporFractionType.Mass, SelectedFluid);

        if (value != null && !value.IsValueOpen)
        {
            double massQuality = value.Convert(VaporFractionType.Mass, SelectedFluid);
            if (!MathHelper.IsNearlyBelowOrEqual(massQuality, maxQuality, minQuality, 0.0001, false))
            {
                if (massQuality > maxQuality)
                {
                    control.SetError(string.Format(StringTable.GetString(49259), Math.Round(SelectedFluid.MaxVaporQuality.Convert(control.SelectedVaporFractionType, SelectedFluid), 6), VaporFraction.ToString(control.SelectedVaporFractionType)));
                    outOfRange = true;
                }
                else if (massQuality < minQuality)
                {
                    control.SetError(string.Format(StringTable.GetString(49288), Math.Round(SelectedFluid.MinVaporQuality.Convert(control.SelectedVaporFractionType, SelectedFluid), 6), VaporFraction.ToString(control.SelectedVaporFractionType)));
                    outOfRange = true;
                }
            }
        }

        if (!outOfRange)
            control.ClearErrors();

        return outOfRange;
    }

    /// <summary>
    /// Pressure is compared against the fluid's operating limits, and a limit that is exceeded is
    /// reported in the control's pressure unit, rounded to 6 decimals. A null, open or in-range
    /// value clears the control's errors and returns false.
    /// </summary>
    bool CheckPressureRange(Pressure value, PressureUserControl control)
    {
        bool outOfRange = false;
        Pressure maxPressure = SelectedFluid.MaxOperatingPressure;
        Pressure minPressure = SelectedFluid.MinOperatingPressure;

        if (value != null && !value.IsValueOpen && !value.Between(maxPressure, minPressure, false))
        {
            if (value > maxPressure)
            {
                control.SetError(string.Format(StringTable.GetString(49317), Math.Round(SelectedFluid.MaxOperatingPressure.Convert(control.SelectedPressureType), 6), Measurement<PressureType, Pressure>.ToString(control.SelectedPressureType)));
                outOfRange = true;
            }
            else if (value < minPressure)
            {
                control.SetError(string.Format(StringTable.GetString(49351), Math.Round(SelectedFluid.MinOperatingPressure.Convert(control.SelectedPressureType), 6), Measurement<PressureType, Pressure>.ToString(control.SelectedPressureType)));
                outOfRange = true;
            }
        }

        if (!outOfRange)
            control.ClearErrors();

        return outOfRange;
    }

    #endregion Private Methods
}
