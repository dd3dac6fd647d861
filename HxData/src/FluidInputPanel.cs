/*
 * Binds one heat-exchanger side's fluid, flow, temperature, pressure and concentration controls to
 * a calculation mode, either single-phase or two-phase. The mode is kept in step with two radio
 * buttons and with the kind of fluid picked in the selector. The controls are created elsewhere
 * and passed in; the panel only subscribes to them and also owns a ConversionPanel drop-down that
 * holds the side temperature and vapor fraction fields. A caller typically fills the panel with
 * LoadState, gathers values with ReadInputs before a calculation, writes results back with
 * SetState, and flags out-of-range values with ValidateAll and UpdateVaporFractionMessages. The
 * validation and StateChanged wiring exists only between AttachHandlers and DetachHandlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Base = Common;
using Controls = CustomCommon.Conversion;

/// <summary>
/// The panel does not create the controls it manages, so it never disposes of them; it subscribes
/// to the radio and link events in the constructor and to every other event only in AttachHandlers.
/// </summary>
public class FluidInputPanel
{
    /// <summary>
    /// Raised through RaiseStateChanged whenever a watched control validates or the calculator
    /// finishes, and once by SetMode after a real mode change. The originating sender is passed on,
    /// and the arguments are always EventArgs.Empty.
    /// </summary>
    public event EventHandler StateChanged;

    /// <summary>
    /// Raised only by SetMode, only when the mode actually changes, and before the StateChanged
    /// that follows it.
    /// </summary>
    public event EventHandler ConfigurationChanged;

    /// <summary>
    /// Sorted clones of the repository's single-phase fluids; RefreshFluid hands the selector a new
    /// FluidList built from this list each time single-phase mode is shown.
    /// </summary>
    private FluidList singlePhaseFluids;

    /// <summary>
    /// Sorted clones of the repository's two-phase fluids, used by RefreshFluid in two-phase mode;
    /// when it is empty, the selector is left cleared.
    /// </summary>
    private FluidList twoPhaseFluids;

    /// <summary>
    /// Lets AttachHandlers and DetachHandlers each run once in turn, so subscriptions are never
    /// doubled or removed twice.
    /// </summary>
    private bool handlersAttached;

    /// <summary>
    /// Drop-down calculator whose temperatureInput, vaporFractionInput and vaporFractionOutput
    /// fields are read and written directly throughout this class.
    /// </summary>
    internal ConversionPanel calculator;

    /// <summary>
    /// Holds the enum's default value until SetMode first assigns it; IsFirstMode, IsSecondMode and
    /// the vapor fraction getters all branch on it.
    /// </summary>
    private CalculationMode mode;

    private RadioButton VaporQualityRadio;

    private RadioButton OtherComputationsRadio;

    private FluidSelector selector;

    private CaptionLabel concentrationInput;

    private LinkLabel fluidConcLink;

    private Controls.FlowsUserControl flowsControl;

    private Controls.TemperatureUserControl inputTempControl;

    private Controls.TemperatureUserControl outputTempControl;

    private Controls.PressureUserControl pressureControl;

    /// <summary>
    /// Supplies ActiveSide, which decides which phase-change temperature end is used and whether
    /// this panel's side matches.
    /// </summary>
    private HeatExchangerPresenter presenter;

    private Base.HeatExchangerSide side;

    /// <summary>
    /// Subscribes right away to calculator selections, to both radios and to the concentration
    /// link. The repository fluids are cloned into the two lists and sorted by display order, so
    /// the selector shows them in that order.
    /// </summary>
    public FluidInputPanel(HeatExchangerPresenter presenter, Base.HeatExchangerSide side, RadioButton vapor, RadioButton other, FluidSelector fluidSelector, CaptionLabel concentrationLabel, LinkLabel fluidConcLinkLabel, Controls.FlowsUserControl flowControl, Controls.TemperatureUserControl inputTempControl, Controls.TemperatureUserControl outputTempControl, Controls.PressureUserControl pressureControl)
    {
        this.VaporQualityRadio = vapor;
        this.OtherComputationsRadio = other;
        this.selector = fluidSelector;
        this.concentrationInput = concentrationLabel;
        this.fluidConcLink = fluidConcLinkLabel;
        this.flowsControl = flowControl;
        this.inputTempControl = inputTempControl;
        this.outputTempControl = outputTempControl;
        this.pressureControl = pressureControl;
        this.presenter = presenter;
        this.side = side;
        this.calculator = new ConversionPanel();
        this.calculator.SelectionChanged += new EventHandler<ReadingEventArgs>(this.OnSelectionChanged);
        this.VaporQualityRadio.CheckedChanged += new EventHandler(this.OnModeRadioChanged);
        this.OtherComputationsRadio.CheckedChanged += new EventHandler(this.OnModeRadioChanged);
        this.fluidConcLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnConcentrationLinkClicked);

        this.twoPhaseFluids = new FluidList();

        foreach (Fluids.Fluid fluid in FluidRepository.GetTwoPhaseFluids())
            this.twoPhaseFluids.Add(fluid.Clone());

        this.singlePhaseFluids = new FluidList();

        foreach (Fluids.Fluid fluid in FluidRepository.FetchSinglePhaseFluids(true))
            this.singlePhaseFluids.Add(fluid.Clone());

        this.twoPhaseFluids.Sort(new Comparison<Fluids.Fluid>(FluidRepository.CompareByDisplay));
        this.singlePhaseFluids.Sort(new Comparison<Fluids.Fluid>(FluidRepository.CompareByDisplay));

        // fluidSelector is the same object as this.selector, so these flags configure the selector
        // the panel keeps.
        fluidSelector.ShowCustomFluids = true;
        fluidSelector.ShowMixtures = true;
        fluidSelector.ShowRecentFluids = true;
    }

    /// <summary>
    /// Flagged picks the target: a flagged reading goes to the inlet temperature, any other reading
    /// to the outlet. The reading is converted to the control's current unit and marked
    /// user-defined, so InletTemperatureValue or OutletTemperatureValue then report it as entered.
    /// </summary>
    private void OnSelectionChanged(object sender, ReadingEventArgs e)
    {
        if (e.Flagged)
        {
            this.inputTempControl.Value = e.Reading.Convert(this.inputTempControl.SelectedTemperatureType);
            this.inputTempControl.IsUserDefined = true;
        }
        else
        {
            this.outputTempControl.Value = e.Reading.Convert(this.outputTempControl.SelectedTemperatureType);
            this.outputTempControl.IsUserDefined = true;
        }
    }

    /// <summary>
    /// CheckedChanged fires on both radios for a check and an uncheck, so the Checked test picks
    /// the radio that is now on. The vapor-quality radio maps to SinglePhase and the other radio to
    /// TwoPhase. A switch happens only when the current mode differs, so when SetMode itself checks
    /// a radio, this handler re-enters, finds the mode already matching and does nothing.
    /// </summary>
    private void OnModeRadioChanged(object sender, EventArgs e)
    {
        if (this.VaporQualityRadio.Checked && this.IsSecondMode)
        {
            this.SetMode(CalculationMode.SinglePhase);
            // Returning here keeps the second test from running against the mode SetMode has just
            // assigned.
            return;
        }

        if (this.OtherComputationsRadio.Checked && this.IsFirstMode)
            this.SetMode(CalculationMode.TwoPhase);
    }

    public Base.HeatExchangerSide Side
    {
        get
        {
            return this.side;
        }
    }

    public bool IsFirstMode
    {
        get
        {
            return this.mode == CalculationMode.SinglePhase;
        }
    }

    public bool IsSecondMode
    {
        get
        {
            return this.mode == CalculationMode.TwoPhase;
        }
    }

    /// <summary>
    /// True when this panel's side is the presenter's active side; it is passed to the phase-change
    /// temperature lookups in UpdateVaporFractionMessages.
    /// </summary>
    public bool IsSideMatched
    {
        get
        {
            return this.Side == this.presenter.ActiveSide;
        }
    }

    public Fluids.Fluid SelectedFluid
    {
        get
        {
            return this.selector.SelectedFluid;
        }
    }

    /// <summary>
    /// The value is paired with an entered flag: the control must be user-defined and either have
    /// text or hold a value other than its OpenValue. For example, a cleared box that is still
    /// marked user-defined has empty text and its OpenValue, so it counts as not entered. The other
    /// ComputedValue properties use the same test.
    /// </summary>
    public ComputedValue<Measurements.IFlow> FlowValue
    {
        get
        {
            Measurements.IFlow selectedFlow = this.flowsControl.SelectedFlow;
            bool entered = this.flowsControl.IsUserDefined && (this.flowsControl.Text.Length > 0 || !(this.flowsControl.Value == this.flowsControl.OpenValue));

            return new ComputedValue<Measurements.IFlow>(selectedFlow, entered);
        }
    }

    public ComputedValue<Measurements.Temperature> InletTemperatureValue
    {
        get
        {
            Measurements.Temperature selectedTemperature = this.inputTempControl.SelectedTemperature;
            bool entered = this.inputTempControl.IsUserDefined && (this.inputTempControl.Text.Length > 0 || !(this.inputTempControl.Value == this.inputTempControl.OpenValue));

            return new ComputedValue<Measurements.Temperature>(selectedTemperature, entered);
        }
    }

    public ComputedValue<Measurements.Temperature> OutletTemperatureValue
    {
        get
        {
            Measurements.Temperature selectedTemperature = this.outputTempControl.SelectedTemperature;
            bool entered = this.outputTempControl.IsUserDefined && (this.outputTempControl.Text.Length > 0 || !(this.outputTempControl.Value == this.outputTempControl.OpenValue));

            return new ComputedValue<Measurements.Temperature>(selectedTemperature, entered);
        }
    }

    /// <summary>
    /// In single-phase mode the inlet vapor fraction is not read from the calculator. It is
    /// computed from the inlet temperature through the fluid's GetVaporQuality and is always
    /// flagged as not entered. Without a fluid, or with an open inlet temperature, an empty
    /// VaporFraction is returned. In two-phase mode the calculator's vaporFractionInput is read
    /// with the usual entered test.
    /// </summary>
    public ComputedValue<Measurements.VaporFraction> VaporFractionValue
    {
        get
        {
            if (this.mode == CalculationMode.SinglePhase)
            {
                Measurements.VaporFraction computed;

                if (this.SelectedFluid != null && !this.InletTemperatureValue.Value.IsValueOpen)
                    computed = this.SelectedFluid.GetVaporQuality((Measurements.Temperature)this.InletTemperatureValue);
                else
                    computed = new Measurements.VaporFraction();

                return new ComputedValue<Measurements.VaporFraction>(computed, false);
            }

            Measurements.VaporFraction selectedVaporFraction = this.calculator.vaporFractionInput.SelectedVaporFraction;
            bool entered = this.calculator.vaporFractionInput.IsUserDefined && (this.calculator.vaporFractionInput.Text.Length > 0 || !(this.calculator.vaporFractionInput.Value == this.calculator.vaporFractionInput.OpenValue));

            return new ComputedValue<Measurements.VaporFraction>(selectedVaporFraction, entered);
        }
    }

    /// <summary>
    /// The outlet counterpart of VaporFractionValue. In single-phase mode it is derived from the
    /// outlet temperature and flagged not entered; in two-phase mode it is read from the
    /// calculator's vaporFractionOutput.
    /// </summary>
    public ComputedValue<Measurements.VaporFraction> OutletVaporFractionValue
    {
        get
        {
            if (this.mode == CalculationMode.SinglePhase)
            {
                Measurements.VaporFraction computed;

                if (this.SelectedFluid != null && !this.OutletTemperatureValue.Value.IsValueOpen)
                    computed = this.SelectedFluid.GetVaporQuality((Measurements.Temperature)this.OutletTemperatureValue);
                else
                    computed = new Measurements.VaporFraction();

                return new ComputedValue<Measurements.VaporFraction>(computed, false);
            }

            Measurements.VaporFraction selectedVaporFraction = this.calculator.vaporFractionOutput.SelectedVaporFraction;
            bool entered = this.calculator.vaporFractionOutput.IsUserDefined && (this.calculator.vaporFractionOutput.Text.Length > 0 || !(this.calculator.vaporFractionOutput.Value == this.calculator.vaporFractionOutput.OpenValue));

            return new ComputedValue<Measurements.VaporFraction>(selectedVaporFraction, entered);
        }
    }

    public ComputedValue<Measurements.Pressure> PressureValue
    {
        get
        {
            Measurements.Pressure selectedPressure = this.pressureControl.SelectedPressure;
            bool entered = this.pressureControl.IsUserDefined && (this.pressureControl.Text.Length > 0 || !(this.pressureControl.Value == this.pressureControl.OpenValue));

            return new ComputedValue<Measurements.Pressure>(selectedPressure, entered);
        }
    }

    /// <summary>
    /// In single-phase mode there is no side temperature, so an empty Temperature flagged not
    /// entered is returned. In two-phase mode the value comes from the calculator's
    /// temperatureInput.
    /// </summary>
    public ComputedValue<Measurements.Temperature> TemperatureOfSide
    {
        get
        {
            if (this.mode == CalculationMode.SinglePhase)
                return new ComputedValue<Measurements.Temperature>(new Measurements.Temperature(), false);

            Measurements.Temperature selectedTemperature = this.calculator.temperatureInput.SelectedTemperature;
            bool entered = this.calculator.temperatureInput.IsUserDefined && (this.calculator.temperatureInput.Text.Length > 0 || !(this.calculator.temperatureInput.Value == this.calculator.temperatureInput.OpenValue));

            return new ComputedValue<Measurements.Temperature>(selectedTemperature, entered);
        }
    }

    /// <summary>
    /// SetMode calls this first, so the calculator drop-down is never left open across a mode
    /// change.
    /// </summary>
    public void CloseOwner()
    {
        this.calculator.DropDown.Close();
    }

    /// <summary>
    /// The mode is assigned before a radio is checked, so the CheckedChanged re-entry into
    /// OnModeRadioChanged finds the mode matching and stops. Pressure is required only in two-phase
    /// mode. The selector list is rebuilt and the concentration and selector errors are refreshed
    /// on every call, even when the mode is unchanged, but the two events fire only after a real
    /// change.
    /// </summary>
    public void SetMode(CalculationMode newMode)
    {
        this.CloseOwner();

        bool changed = false;

        if (this.mode != newMode)
        {
            this.mode = newMode;
            changed = true;

            if (newMode == CalculationMode.SinglePhase)
                this.VaporQualityRadio.Checked = true;
            else
                this.OtherComputationsRadio.Checked = true;
        }

        this.pressureControl.IsRequired = newMode == CalculationMode.TwoPhase;
        this.selector.SinglePhaseOnly = this.mode == CalculationMode.SinglePhase;

        this.RefreshFluid();
        this.ValidateInputs(new CancelEventArgs());

        if (changed)
        {
            EventHandler handler = this.ConfigurationChanged;

            if (handler != null)
                handler(this, EventArgs.Empty);

            this.RaiseStateChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Sets the default units for flow and for both temperature controls and passes the unit system
    /// on to the calculator; the pressure control's unit is not touched here.
    /// </summary>
    public void ApplyUnitSystem(Measurements.UnitSystems.UnitSystem unitSystem)
    {
        this.flowsControl.SelectedItem = unitSystem.DefaultFlow;
        this.inputTempControl.SelectedTemperatureType = unitSystem.DefaultTemperature;
        this.outputTempControl.SelectedTemperatureType = unitSystem.DefaultTemperature;

        this.calculator.ApplyUnitSystem(unitSystem);
    }

    /// <summary>
    /// The concentration link and the calculator's auto-calculation are enabled only in two-phase
    /// mode. In that mode the stored fluid name, looked up under a string-table text, is selected,
    /// and when nothing is stored the text itself is used as the name. In single-phase mode fluid
    /// number 1 in the Standard tier is selected.
    /// </summary>
    public void RefreshFluid()
    {
        this.fluidConcLink.Visible = this.IsSecondMode;
        this.calculator.AutoCalculate = this.IsSecondMode;

        if (this.IsSecondMode)
        {
            this.selector.ClearFluids();

            // With no two-phase fluids, the selector stays empty and no fluid is selected.
            if (this.twoPhaseFluids.Count <= 0)
                return;

            this.selector.AddFluids(new FluidList(this.twoPhaseFluids));

            string fluidName = FluidNameHandler.GetStoredName(StringTable.GetText2(48400));

            if (string.IsNullOrEmpty(fluidName))
                fluidName = StringTable.GetText2(48400);

            this.selector.CurrentEntry = this.selector.FindEntry(fluidName);
        }
        else
        {
            this.selector.ClearFluids();
            this.selector.AddFluids(new FluidList(this.singlePhaseFluids));
            this.selector.SelectFluid(1, Tier.Standard);
        }
    }

    /// <summary>
    /// Returns false when the handlers are already attached. Both validators run once right after
    /// subscribing, so the error marks match the current text. On each event the validators are
    /// subscribed before RaiseStateChanged, and multicast delegates run in subscription order, so
    /// StateChanged listeners see the updated errors. RequiredByDefault records each control's
    /// IsRequired as it stands at attach time.
    /// </summary>
    public bool AttachHandlers()
    {
        if (this.handlersAttached)
            return false;

        this.concentrationInput.ValueValidating += new CancelEventHandler(this.ValidateConcentration);
        this.ValidateConcentration(this.concentrationInput, new CancelEventArgs());
        this.selector.ValueValidating += new CancelEventHandler(FluidInputPanel.ValidateSelector);
        this.selector.SelectedFluidChanged += new EventHandler(this.OnFluidChanged);
        FluidInputPanel.ValidateSelector(this.selector, new CancelEventArgs());
        this.outputTempControl.ValueApplied += new EventHandler(this.OnValueApplied);
        this.inputTempControl.ValueApplied += new EventHandler(this.OnValueApplied);
        this.flowsControl.ValueApplied += new EventHandler(this.OnValueApplied);
        this.outputTempControl.RequiredByDefault = this.outputTempControl.IsRequired;
        this.inputTempControl.RequiredByDefault = this.inputTempControl.IsRequired;
        this.flowsControl.RequiredByDefault = this.flowsControl.IsRequired;
        this.selector.ValueValidating += new CancelEventHandler(this.RaiseStateChanged);
        this.concentrationInput.ValueValidating += new CancelEventHandler(this.RaiseStateChanged);
        this.outputTempControl.ValueValidating += new CancelEventHandler(this.RaiseStateChanged);
        this.inputTempControl.ValueValidating += new CancelEventHandler(this.RaiseStateChanged);
        this.flowsControl.ValueValidating += new CancelEventHandler(this.RaiseStateChanged);
        this.pressureControl.ValueValidating += new CancelEventHandler(this.RaiseStateChanged);
        this.calculator.Calculated += new EventHandler(this.RaiseStateChanged);
        this.calculator.AttachHandlers();
        this.handlersAttached = true;
        return true;
    }

    /// <summary>
    /// Mirrors AttachHandlers and returns false when nothing is attached. Removing a freshly
    /// created delegate works because delegates compare equal by target and method.
    /// </summary>
    public bool DetachHandlers()
    {
        if (!this.handlersAttached)
            return false;

        this.concentrationInput.ValueValidating -= new CancelEventHandler(this.ValidateConcentration);
        this.selector.ValueValidating -= new CancelEventHandler(FluidInputPanel.ValidateSelector);
        this.selector.SelectedFluidChanged -= new EventHandler(this.OnFluidChanged);
        this.outputTempControl.ValueApplied -= new EventHandler(this.OnValueApplied);
        this.inputTempControl.ValueApplied -= new EventHandler(this.OnValueApplied);
        this.flowsControl.ValueApplied -= new EventHandler(this.OnValueApplied);
        this.selector.ValueValidating -= new CancelEventHandler(this.RaiseStateChanged);
        this.concentrationInput.ValueValidating -= new CancelEventHandler(this.RaiseStateChanged);
        this.outputTempControl.ValueValidating -= new CancelEventHandler(this.RaiseStateChanged);
        this.inputTempControl.ValueValidating -= new CancelEventHandler(this.RaiseStateChanged);
        this.flowsControl.ValueValidating -= new CancelEventHandler(this.RaiseStateChanged);
        this.pressureControl.ValueValidating -= new CancelEventHandler(this.RaiseStateChanged);
        this.calculator.Calculated -= new EventHandler(this.RaiseStateChanged);
        this.calculator.TryDetachHandlers();
        this.handlersAttached = false;
        return true;
    }

    /// <summary>
    /// Empty text shows the required-concentration error and returns, leaving any range error as it
    /// was. Otherwise IsConcentrationValid shows or hides the range error, and the required error
    /// is hidden only when the value passes that range check. The CancelEventArgs is never touched,
    /// so focus can always leave the box.
    /// </summary>
    private void ValidateConcentration(object sender, CancelEventArgs e)
    {
        if (this.concentrationInput.Text.Length == 0)
        {
            this.concentrationInput.ShowError(Labels.ConcentrationRequired);
            return;
        }

        if (FluidInputPanel.IsConcentrationValid(this.concentrationInput, this.SelectedFluid))
            this.concentrationInput.HideError(Labels.ConcentrationRequired);
    }

    /// <summary>
    /// A failed parse leaves concentration at 0, because double.TryParse sets its out value to 0 on
    /// failure. With no fluid the check passes untested. The range is inclusive, and the message is
    /// formatted with the bounds, so a shown message is found again only while the same bounds
    /// apply. For example, with bounds 0 to 100, the text "abc" parses to 0 and counts as valid.
    /// </summary>
    private static bool IsConcentrationValid(CaptionLabel label, Fluids.Fluid fluid)
    {
        double concentration;
        double.TryParse(label.Text, out concentration);

        if (fluid == null)
            return true;

        double minimum = fluid.GetMinConc();
        double maximum = fluid.GetMaxConc();

        if (concentration >= minimum && concentration <= maximum)
        {
            if (label.HasError(string.Format(StringTable.GetText2(48449), minimum, maximum)))
                label.HideError(string.Format(StringTable.GetText2(48449), minimum, maximum));

            return true;
        }

        label.ShowError(string.Format(StringTable.GetText2(48449), minimum, maximum));
        return false;
    }

    /// <summary>
    /// Static so it can serve as a handler and also be called directly. It does nothing when the
    /// sender is not a FluidSelector, and it only shows or hides the missing-fluid error without
    /// setting Cancel.
    /// </summary>
    private static void ValidateSelector(object sender, CancelEventArgs e)
    {
        FluidSelector fluidSelector = sender as FluidSelector;

        if (fluidSelector == null)
            return;

        if (fluidSelector.SelectedFluid != null)
            fluidSelector.HideError(StringTable.GetText2(48515));
        else
            fluidSelector.ShowError(StringTable.GetText2(48515));
    }

    /// <summary>
    /// A null selection is ignored. The radio handlers are unhooked while the mode follows the
    /// fluid's phase kind, so the radio changes SetMode makes do not re-enter OnModeRadioChanged.
    /// SetMode rebuilds the selector list through RefreshFluid, so ReselectFluid puts the user's
    /// fluid back afterwards.
    /// </summary>
    private void OnFluidChanged(object sender, EventArgs e)
    {
        Fluids.Fluid fluid = this.SelectedFluid;

        if (fluid == null)
            return;

        this.calculator.Fluid = fluid;

        this.VaporQualityRadio.CheckedChanged -= new EventHandler(this.OnModeRadioChanged);
        this.OtherComputationsRadio.CheckedChanged -= new EventHandler(this.OnModeRadioChanged);

        if (this.mode == CalculationMode.SinglePhase && fluid.IsTwoPhase)
        {
            this.SetMode(CalculationMode.TwoPhase);
            this.selector.ReselectFluid(fluid);
        }
        else if (this.mode == CalculationMode.TwoPhase && fluid.IsSinglePhase)
        {
            this.SetMode(CalculationMode.SinglePhase);
            this.selector.ReselectFluid(fluid);
        }

        this.VaporQualityRadio.CheckedChanged += new EventHandler(this.OnModeRadioChanged);
        this.OtherComputationsRadio.CheckedChanged += new EventHandler(this.OnModeRadioChanged);

        double minimum = fluid.GetMinConc();
        double maximum = fluid.GetMaxConc();
        // TryParse overwrites this -1 with 0 when the text does not parse.
        double concentration = -1d;

        double.TryParse(this.concentrationInput.Text, out concentration);

        this.UpdateConcentrationInput(fluid);

        // A concentration outside the fluid's range, with a 0.0001 tolerance, is replaced by the
        // maximum. For example, with a range of 0 to 60 the text "75" becomes "60". Empty text
        // parses to 0 and is replaced only when the minimum is above 0.
        if (!FloatComparer.IsInRange(concentration, minimum, maximum, 0.0001, false))
            this.concentrationInput.Text = maximum.ToString();

        // Mixtures and custom fluids carry their own operating pressure, which is shown in the
        // pressure control in its selected unit.
        if (fluid.IsMultiCompFluid || fluid.IsCustomFluid)
            this.pressureControl.Value = fluid.OperatingPressure.Convert(this.pressureControl.SelectedPressureType);
    }

    /// <summary>
    /// When the minimum and maximum concentration are equal only one value is possible, so editing
    /// is turned off; with a null fluid nothing changes.
    /// </summary>
    private void UpdateConcentrationInput(Fluids.Fluid fluid)
    {
        if (fluid == null)
            return;

        double minimum = fluid.GetMinConc();
        double maximum = fluid.GetMaxConc();

        this.concentrationInput.AllowEdit = !(minimum == maximum);
    }

    /// <summary>
    /// Acts only when the sender is an ApplyEventArgs, copying its EnteredValue into AppliedValue;
    /// any other sender is ignored.
    /// </summary>
    private void OnValueApplied(object sender, EventArgs e)
    {
        ApplyEventArgs applied = sender as ApplyEventArgs;

        if (applied != null)
            applied.AppliedValue = applied.EnteredValue;
    }

    /// <summary>
    /// Its signature fits both EventHandler and CancelEventHandler, since CancelEventArgs derives
    /// from EventArgs, so it is subscribed to the validating events directly. The handler is copied
    /// to a local before the null check, so an unsubscription between the check and the call cannot
    /// cause a null call.
    /// </summary>
    public void RaiseStateChanged(object sender, EventArgs e)
    {
        EventHandler handler = this.StateChanged;

        if (handler != null)
            handler(sender, EventArgs.Empty);
    }

    /// <summary>
    /// Clears both calculator vapor fraction fields, both temperatures and the flow, leaving each
    /// one editable and marked user-defined with empty text. Pressure, concentration and the side
    /// temperature are left as they are.
    /// </summary>
    public void ResetInputs()
    {
        this.calculator.vaporFractionInput.AllowEdit = true;
        this.calculator.vaporFractionInput.IsUserDefined = true;
        this.calculator.vaporFractionInput.Text = string.Empty;

        this.calculator.vaporFractionOutput.AllowEdit = true;
        this.calculator.vaporFractionOutput.IsUserDefined = true;
        this.calculator.vaporFractionOutput.Text = string.Empty;

        this.outputTempControl.AllowEdit = true;
        this.outputTempControl.IsUserDefined = true;
        this.outputTempControl.Text = string.Empty;

        this.inputTempControl.AllowEdit = true;
        this.inputTempControl.IsUserDefined = true;
        this.inputTempControl.Text = string.Empty;

        this.flowsControl.AllowEdit = true;
        this.flowsControl.IsUserDefined = true;
        this.flowsControl.Text = string.Empty;
    }

    /// <summary>
    /// Returns true when the inputs are valid. Because of the |=, a Cancel already set on e by the
    /// caller stays set. SetMode passes fresh arguments and ignores the result, using the call only
    /// for its error marks.
    /// </summary>
    public bool ValidateInputs(CancelEventArgs e)
    {
        this.ValidateConcentration(this.concentrationInput, e);
        FluidInputPanel.ValidateSelector(this.selector, e);
        // The validators only show their errors (as the boxes' own handlers they must let the
        // focus leave), so what they found is set on e here.
        e.Cancel |= this.concentrationInput.HasError() || this.selector.SelectedFluid == null;

        return !e.Cancel;
    }

    /// <summary>
    /// The four calculator fields are locked against state changes before the drop-down opens,
    /// anchored to the link.
    /// </summary>
    private void OnConcentrationLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        this.calculator.temperatureOutput.AllowStateToChange = false;
        this.calculator.temperatureInput.AllowStateToChange = false;
        this.calculator.vaporFractionInput.AllowStateToChange = false;
        this.calculator.vaporFractionOutput.AllowStateToChange = false;

        this.calculator.ShowDropDown(this.fluidConcLink);
    }

    /// <summary>
    /// Flipping a radio here runs OnModeRadioChanged and so SetMode, which rebuilds the selector
    /// list before the fluid is chosen from it. The fluid is chosen by kind: mixtures, then fluids
    /// with Run access as custom fluids, then by number and package, where a single-phase fluid
    /// checks the vapor-quality radio again. The calculator is loaded only when the panel has ended
    /// up in two-phase mode.
    /// </summary>
    public void LoadState(ChannelSpec spec, Measurements.UnitSystems.UnitSystem unitSystem)
    {
        if (spec.IsTwoPhase && this.VaporQualityRadio.Checked)
            this.OtherComputationsRadio.Checked = true;
        else if (!spec.IsTwoPhase && this.OtherComputationsRadio.Checked)
            this.VaporQualityRadio.Checked = true;

        if (spec.Fluid.IsMultiCompFluid)
            this.selector.SelectMixFluid(spec.Fluid as Fluids.IMultiCompFluid);
        else if (spec.Fluid.FluidAccessLevel == Fluids.FluidAccessLevel.Run)
            this.selector.SelectCustomFluid(spec.Fluid);
        else
        {
            if (spec.Fluid.IsSinglePhase)
                this.VaporQualityRadio.Checked = true;

            this.selector.SelectFluid(spec.Fluid.FluidNumber, spec.Fluid.Package);
        }

        this.concentrationInput.Text = spec.Fluid.Concentration.ToString();

        this.UpdateConcentrationInput(spec.Fluid);

        // When both flows are set, volume flow wins over mass flow.
        if (spec.HasVolumeFlow || spec.HasMassFlow)
        {
            if (spec.HasVolumeFlow)
            {
                this.flowsControl.SelectedItem = spec.VolumeFlow;
                this.flowsControl.IsUserDefined = true;
            }
            else
            {
                this.flowsControl.SelectedItem = spec.MassFlow;
                this.flowsControl.IsUserDefined = true;
            }
        }
        else
        {
            this.flowsControl.Text = string.Empty;
            this.flowsControl.SelectedItem = unitSystem.DefaultFlow;

            // When no flow is stored and the selected fluid is flagged IsFluidHackSteam, a default
            // volume flow unit is swapped for the default mass flow unit.
            if (this.selector.SelectedFluid != null && this.selector.SelectedFluid.IsFluidHackSteam && this.flowsControl.SelectedItem is Measurements.VolumeFlow)
                this.flowsControl.SelectedItem = unitSystem.DefaultMassFlow;

            this.flowsControl.IsUserDefined = false;
        }

        this.inputTempControl.SelectedItem = spec.InletTemperature;
        this.inputTempControl.IsUserDefined = spec.InletTemperatureUserDefined;
        this.outputTempControl.SelectedItem = spec.OutletTemperature;
        this.outputTempControl.IsUserDefined = spec.OutletTemperatureUserDefined;

        if (this.IsSecondMode)
        {
            this.calculator.Fluid = spec.Fluid;
            this.calculator.SetInputValues(spec);
        }
    }

    /// <summary>
    /// Copies the entered values into the out parameters and returns true when it stopped on an
    /// error, otherwise false. Every out value is set to null or false first, so an early return
    /// leaves them that way. SelectedFluid must not be null, since it is dereferenced at once. The
    /// method also writes the concentration and operating pressure onto the selected fluid object
    /// and may update the pressure control.
    /// </summary>
    public bool ReadInputs(out Measurements.Temperature inletTemperature, out Measurements.Temperature outletTemperature, out Measurements.IFlow flow, out Measurements.VaporFraction inletVaporFraction, out Measurements.VaporFraction outletVaporFraction, out ComputedValue<Measurements.Pressure> pressure, out ComputedValue<Measurements.Temperature> sideTemperature, out bool inletLocked, out bool outletLocked)
    {
        if (this.SelectedFluid.IsMultiCompFluid || this.SelectedFluid.IsCustomFluid)
        {
            // The fluid's own pressure is pushed into the control only when the user is not typing
            // in it.
            if (!this.pressureControl.ContainsFocus)
            {
                this.pressureControl.Value = this.SelectedFluid.OperatingPressure.Convert(this.pressureControl.SelectedPressureType);
                this.pressureControl.IsUserDefined = true;
            }
        }

        pressure = this.PressureValue;
        sideTemperature = this.TemperatureOfSide;
        inletTemperature = null;
        outletTemperature = null;
        flow = null;
        inletVaporFraction = null;
        outletVaporFraction = null;
        inletLocked = false;
        outletLocked = false;

        ComputedValue<Measurements.Temperature> inlet = this.InletTemperatureValue;
        ComputedValue<Measurements.Temperature> outlet = this.OutletTemperatureValue;
        ComputedValue<Measurements.VaporFraction> inletVapor = this.VaporFractionValue;
        ComputedValue<Measurements.VaporFraction> outletVapor = this.OutletVaporFractionValue;
        ComputedValue<Measurements.IFlow> flowValue = this.FlowValue;
        Fluids.Fluid fluid = this.SelectedFluid;

        double concentration;

        // Text that does not parse leaves the fluid's concentration unchanged.
        if (double.TryParse(this.concentrationInput.Text, out concentration))
            fluid.Concentration = concentration;

        // In two-phase mode pressure and side temperature depend on each other, and these branches
        // decide which one drives the other.
        if (this.IsSecondMode)
        {
            // When both are present and the user is editing pressure, pressure wins and the side
            // temperature is recomputed as the ending phase-change temperature, flagged not
            // entered.
            if (sideTemperature.HasValue && pressure.HasValue && this.pressureControl.ContainsFocus)
            {
                fluid.OperatingPressure = pressure.Value;
                sideTemperature = new ComputedValue<Measurements.Temperature>(fluid.GetEndingPhaseChangeTemperature(this.presenter.ActiveSide == this.Side), false);
            }
            else if (sideTemperature.HasValue)
            {
                fluid.OperatingPressure = fluid.GetDewPressure((Measurements.Temperature)sideTemperature);

                if (!this.pressureControl.ContainsFocus)
                {
                    this.pressureControl.Value = fluid.OperatingPressure.Convert(this.pressureControl.SelectedPressureType);
                    this.pressureControl.IsUserDefined = false;
                }

                pressure = this.PressureValue;
            }
            else if (pressure.HasValue)
            {
                fluid.OperatingPressure = pressure.Value;

                Measurements.Temperature initial = fluid.GetInitialPhaseChangeTemperature(this.presenter.ActiveSide == this.Side);
                Measurements.Temperature ending = fluid.GetEndingPhaseChangeTemperature(this.presenter.ActiveSide == this.Side);
                Measurements.Temperature temperature;

                if (outlet.HasValue && outlet.Value.Between(initial, ending, false))
                    temperature = outlet.Value;
                else if (outletVapor.HasValue && FloatComparer.IsInRange(outletVapor.Value.Value, 0d, 1d, 0.0001, true))
                    temperature = this.SelectedFluid.GetTemperature(outletVapor.Value);
                else
                    temperature = ending;

                sideTemperature = new ComputedValue<Measurements.Temperature>(temperature, false);
            }
            else
            {
                // With neither pressure nor side temperature, both controls are marked and the
                // method reports an error.
                this.pressureControl.ShowError(StringTable.GetText2(48538));
                this.calculator.temperatureInput.ShowError(StringTable.GetText2(48570));
                return true;
            }
        }
        else
        {
            // In single-phase mode the pressure value goes straight onto the fluid.
            fluid.OperatingPressure = pressure.Value;
        }

        if (!sideTemperature.HasValue)
        {
            this.calculator.temperatureInput.Value = sideTemperature.Value.Convert(this.calculator.temperatureInput.SelectedTemperatureType);
            this.calculator.temperatureInput.IsUserDefined = false;
        }

        // Reaching this point means the pressure and side temperature were resolved, so errors
        // left by an earlier call that had neither are cleared.
        this.pressureControl.ClearError();
        this.calculator.temperatureInput.ClearError();

        // Only values flagged as entered are copied out; the rest stay null for the caller. The
        // single-phase vapor fractions are always flagged not entered.
        if (inlet.HasValue)
            inletTemperature = inlet.Value;

        if (outlet.HasValue)
            outletTemperature = outlet.Value;

        if (flowValue.HasValue)
            flow = flowValue.Value;

        if (inletVapor.HasValue)
            inletVaporFraction = inletVapor.Value;

        if (outletVapor.HasValue)
            outletVaporFraction = outletVapor.Value;

        // The temperature range check here applies to custom fluids only; ValidateAll clears their
        // temperature errors instead of checking them. The inlet is checked before the outlet, and
        // the first failure marks its control and returns true with the out values already filled.
        if (!this.SelectedFluid.IsCustomFluid)
            return false;

        if (!this.InletTemperatureValue.Value.IsValueOpen)
        {
            if ((Measurements.Temperature)this.InletTemperatureValue > this.SelectedFluid.GetMaxTemp() || (Measurements.Temperature)this.InletTemperatureValue < this.SelectedFluid.GetMinTemp())
            {
                this.inputTempControl.ShowError(StringTable.GetText2(48608));
                return true;
            }
        }

        if (this.OutletTemperatureValue.Value.IsValueOpen)
            return false;

        if ((Measurements.Temperature)this.OutletTemperatureValue > this.SelectedFluid.GetMaxTemp() || (Measurements.Temperature)this.OutletTemperatureValue < this.SelectedFluid.GetMinTemp())
        {
            this.outputTempControl.ShowError(StringTable.GetText2(48608));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes calculated results back into the controls. A field is skipped when its keep flag is
    /// set or the user has focus in it. A null value clears the text; any other value is converted
    /// to the control's unit and marked not user-defined, so later reads report it as not entered.
    /// </summary>
    public void SetState(Measurements.Temperature inletTemperature, Measurements.Temperature outletTemperature, Measurements.Temperature sideTemperature, Measurements.IFlow flow, Measurements.VaporFraction inletVaporFraction, Measurements.VaporFraction outletVaporFraction, bool keepInletTemperature, bool keepOutletTemperature, bool keepSideTemperature, bool keepFlow, bool keepInletVaporFraction, bool keepOutletVaporFraction)
    {
        if (!keepSideTemperature && !this.calculator.temperatureInput.ContainsFocus)
        {
            if (sideTemperature != null)
            {
                this.calculator.temperatureInput.Value = sideTemperature.Convert(this.calculator.temperatureInput.SelectedTemperatureType);
                this.calculator.temperatureInput.IsUserDefined = false;
            }
            else
            {
                this.calculator.temperatureInput.Text = string.Empty;
            }
        }

        if (!keepFlow && !this.flowsControl.ContainsFocus)
        {
            if (flow != null)
            {
                // Converting between mass and volume flow units needs a density, which is taken
                // from the fluid at the inlet temperature, inlet vapor fraction and outlet
                // temperature.
                this.flowsControl.Value = flow.Convert(this.flowsControl.SelectedFlow.MeasurementUOM, DensityCalculator.GetDensity(this.SelectedFluid, inletTemperature, inletVaporFraction, outletTemperature), default(double?));
                this.flowsControl.IsUserDefined = false;
            }
            else
            {
                this.flowsControl.Text = string.Empty;
            }
        }

        if (!keepInletTemperature && !this.inputTempControl.ContainsFocus)
        {
            if (inletTemperature != null)
            {
                this.inputTempControl.IsUserDefined = false;
                this.inputTempControl.Value = inletTemperature.Convert(this.inputTempControl.SelectedTemperatureType);
            }
            else
            {
                this.inputTempControl.Text = string.Empty;
            }
        }

        if (!keepOutletTemperature && !this.outputTempControl.ContainsFocus)
        {
            if (outletTemperature != null)
            {
                this.outputTempControl.IsUserDefined = false;
                this.outputTempControl.Value = outletTemperature.Convert(this.outputTempControl.SelectedTemperatureType);
            }
            else
            {
                this.outputTempControl.Text = string.Empty;
            }
        }

        if (!keepInletVaporFraction && !this.calculator.vaporFractionInput.ContainsFocus)
        {
            if (inletVaporFraction != null)
            {
                this.calculator.vaporFractionInput.IsUserDefined = false;
                this.calculator.vaporFractionInput.Value = inletVaporFraction.Convert(this.calculator.vaporFractionInput.SelectedVaporFractionType, this.SelectedFluid);
            }
            else
            {
                this.calculator.vaporFractionInput.Text = string.Empty;
            }
        }

        if (!keepOutletVaporFraction && !this.calculator.vaporFractionOutput.ContainsFocus)
        {
            if (outletVaporFraction != null)
            {
                this.calculator.vaporFractionOutput.IsUserDefined = false;
                this.calculator.vaporFractionOutput.Value = outletVaporFraction.Convert(this.calculator.vaporFractionOutput.SelectedVaporFractionType, this.SelectedFluid);
            }
            else
            {
                this.calculator.vaporFractionOutput.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Compares each entered vapor fraction with the quality the matching temperature implies, both
    /// on a mass basis. A difference above 0.001 puts the message on both controls; for example,
    /// 0.400 computed against 0.402 entered is flagged. The check is skipped and the message hidden
    /// when either value is missing, or when an isothermal fluid sits at its phase-change
    /// temperature, where temperature alone does not fix the quality. A vapor fraction control that
    /// already shows another error is left alone. A fluid must be selected whenever both values are
    /// present.
    /// </summary>
    internal void UpdateVaporFractionMessages()
    {
        string inletMessage = StringTable.GetText2(48656);

        if (this.VaporFractionValue.HasValue && this.InletTemperatureValue.HasValue
            && (!this.SelectedFluid.IsIsoThermal || !this.InletTemperatureValue.Value.EqualsWithTolerance(this.SelectedFluid.GetInitialPhaseChangeTemperature(this.IsSideMatched))))
        {
            if (this.calculator.vaporFractionInput.ErrorText.Length == 0)
            {
                Measurements.VaporFraction expected = this.SelectedFluid.GetVaporQuality(this.InletTemperatureValue.Value);
                double entered = this.VaporFractionValue.Value.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);
                double computed = expected.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);

                if (Math.Abs(entered - computed) > 0.001)
                {
                    this.calculator.vaporFractionInput.ShowError(inletMessage);
                    this.inputTempControl.ShowError(inletMessage);
                }
                else
                {
                    this.calculator.vaporFractionInput.HideError(inletMessage);
                    this.inputTempControl.HideError(inletMessage);
                }
            }
        }
        else
        {
            this.calculator.vaporFractionInput.HideError(inletMessage);
            this.inputTempControl.HideError(inletMessage);
        }

        // The outlet check compares against the ending phase-change temperature, while the inlet
        // check uses the initial one.
        string outletMessage = StringTable.GetText2(48731);

        if (!this.OutletVaporFractionValue.HasValue || !this.OutletTemperatureValue.HasValue
            || (this.SelectedFluid.IsIsoThermal && this.OutletTemperatureValue.Value.EqualsWithTolerance(this.SelectedFluid.GetEndingPhaseChangeTemperature(this.IsSideMatched))))
        {
            this.calculator.vaporFractionOutput.HideError(outletMessage);
            this.outputTempControl.HideError(outletMessage);
            return;
        }

        if (this.calculator.vaporFractionOutput.ErrorText.Length != 0)
            return;

        Measurements.VaporFraction expectedOutlet = this.SelectedFluid.GetVaporQuality(this.OutletTemperatureValue.Value);
        double enteredOutlet = this.OutletVaporFractionValue.Value.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);
        double computedOutlet = expectedOutlet.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);

        if (Math.Abs(enteredOutlet - computedOutlet) > 0.001)
        {
            this.calculator.vaporFractionOutput.ShowError(outletMessage);
            this.outputTempControl.ShowError(outletMessage);
        }
        else
        {
            this.calculator.vaporFractionOutput.HideError(outletMessage);
            this.outputTempControl.HideError(outletMessage);
        }
    }

    /// <summary>
    /// Returns true when any value is outside its fluid's range; with no fluid it returns false and
    /// checks nothing. The checks are combined with |= rather than a short-circuit, so every
    /// control gets its own error shown or cleared. Temperatures of custom fluids are only cleared
    /// here, because ReadInputs checks them. Pressure is checked only while it is required, that is
    /// in two-phase mode.
    /// </summary>
    public bool ValidateAll()
    {
        bool hasErrors = false;

        if (this.SelectedFluid == null)
            return hasErrors;

        if (this.SelectedFluid.IsCustomFluid)
        {
            this.inputTempControl.ClearError();
            this.outputTempControl.ClearError();
        }
        else
        {
            ComputedValue<Measurements.Temperature> inlet = this.InletTemperatureValue;
            ComputedValue<Measurements.Temperature> outlet = this.OutletTemperatureValue;

            if (inlet.HasValue)
                hasErrors |= this.CheckTemperature(inlet.Value, this.inputTempControl);

            if (outlet.HasValue)
                hasErrors |= this.CheckTemperature(outlet.Value, this.outputTempControl);
        }

        ComputedValue<Measurements.VaporFraction> inletVapor = this.VaporFractionValue;
        ComputedValue<Measurements.VaporFraction> outletVapor = this.OutletVaporFractionValue;

        if (inletVapor.HasValue)
            hasErrors |= this.CheckVaporFraction(inletVapor.Value, this.calculator.vaporFractionInput);

        if (outletVapor.HasValue)
            hasErrors |= this.CheckVaporFraction(outletVapor.Value, this.calculator.vaporFractionOutput);

        ComputedValue<Measurements.Pressure> pressure = this.PressureValue;

        if (pressure.HasValue && this.pressureControl.IsRequired)
            hasErrors |= this.CheckPressure(pressure.Value, this.pressureControl);

        return hasErrors;
    }

    /// <summary>
    /// Shows which limit was passed, with the bound rounded to 2 decimals in the control's
    /// temperature unit. When the value is in range, open or null, the control's error is cleared.
    /// </summary>
    private bool CheckTemperature(Measurements.Temperature temperature, Controls.TemperatureUserControl control)
    {
        bool outOfRange = false;
        Measurements.Temperature maximum = this.SelectedFluid.GetMaxTemp();
        Measurements.Temperature minimum = this.SelectedFluid.GetMinTemp();

        if (temperature != null && !temperature.IsValueOpen && !temperature.Between(maximum, minimum, false))
        {
            if (temperature > maximum)
            {
                control.ShowError(Labels.TemperatureAboveMaximum(Math.Round(maximum.Convert(control.SelectedTemperatureType), 2), Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(control.SelectedTemperatureType)));
                outOfRange = true;
            }
            else if (temperature < minimum)
            {
                control.ShowError(Labels.TemperatureBelowMinimum(Math.Round(minimum.Convert(control.SelectedTemperatureType), 2), Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(control.SelectedTemperatureType)));
                outOfRange = true;
            }
        }

        if (!outOfRange)
            control.ClearError();

        return outOfRange;
    }

    /// <summary>
    /// The comparison is done on a mass-fraction basis with a 0.0001 tolerance, so the control's
    /// selected fraction type does not affect the result. The message gives the bound in the
    /// control's own type, rounded to 6 decimals. When the value is in range, open or null, the
    /// control's error is cleared.
    /// </summary>
    private bool CheckVaporFraction(Measurements.VaporFraction vaporFraction, Controls.VaporFractionUserControl control)
    {
        bool outOfRange = false;
        double maximum = this.SelectedFluid.MaxVaporQuality.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);
        double minimum = this.SelectedFluid.MinVaporQuality.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);

        if (vaporFraction != null && !vaporFraction.IsValueOpen)
        {
            double fraction = vaporFraction.Convert(Measurements.VaporFractionType.Mass, this.SelectedFluid);

            if (!FloatComparer.IsInRange(fraction, maximum, minimum, 0.0001, false))
            {
                if (fraction > maximum)
                {
                    control.ShowError(string.Format(StringTable.GetText2(48808), Math.Round(this.SelectedFluid.MaxVaporQuality.Convert(control.SelectedVaporFractionType, this.SelectedFluid), 6), Measurements.VaporFraction.ToString(control.SelectedVaporFractionType)));
                    outOfRange = true;
                }
                else if (fraction < minimum)
                {
                    control.ShowError(string.Format(StringTable.GetText2(48837), Math.Round(this.SelectedFluid.MinVaporQuality.Convert(control.SelectedVaporFractionType, this.SelectedFluid), 6), Measurements.VaporFraction.ToString(control.SelectedVaporFractionType)));
                    outOfRange = true;
                }
            }
        }

        if (!outOfRange)
            control.ClearError();

        return outOfRange;
    }

    /// <summary>
    /// Checks against the fluid's operating pressure limits, giving the bound in the control's unit
    /// rounded to 6 decimals, and clears the control's error when the value is in range.
    /// </summary>
    private bool CheckPressure(Measurements.Pressure pressure, Controls.PressureUserControl control)
    {
        bool outOfRange = false;
        Measurements.Pressure maximum = this.SelectedFluid.MaxOperatingPressure;
        Measurements.Pressure minimum = this.SelectedFluid.MinOperatingPressure;

        if (pressure != null && !pressure.IsValueOpen && !pressure.Between(maximum, minimum, false))
        {
            if (pressure > maximum)
            {
                control.ShowError(string.Format(StringTable.GetText2(48866), Math.Round(this.SelectedFluid.MaxOperatingPressure.Convert(control.SelectedPressureType), 6), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(control.SelectedPressureType)));
                outOfRange = true;
            }
            else if (pressure < minimum)
            {
                control.ShowError(string.Format(StringTable.GetText2(48900), Math.Round(this.SelectedFluid.MinOperatingPressure.Convert(control.SelectedPressureType), 6), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(control.SelectedPressureType)));
                outOfRange = true;
            }
        }

        if (!outOfRange)
            control.ClearError();

        return outOfRange;
    }

    /// <summary>
    /// The outlet temperature can be edited and is required only on the active side; on the other
    /// side it is read-only, not required and cleared. For example, a Side1 panel with Side2 active
    /// gets a read-only, empty outlet field. Any side other than Side1 takes the else branch.
    /// </summary>
    internal void SetSide(Base.HeatExchangerSide activeSide)
    {
        if (this.Side == Base.HeatExchangerSide.Side1)
        {
            this.outputTempControl.ReadOnly = activeSide == Base.HeatExchangerSide.Side2;
            this.outputTempControl.IsRequired = activeSide == Base.HeatExchangerSide.Side1;

            if (activeSide == Base.HeatExchangerSide.Side2)
                this.outputTempControl.Text = string.Empty;
        }
        else
        {
            this.outputTempControl.ReadOnly = activeSide == Base.HeatExchangerSide.Side1;
            this.outputTempControl.IsRequired = activeSide == Base.HeatExchangerSide.Side2;

            if (activeSide == Base.HeatExchangerSide.Side1)
                this.outputTempControl.Text = string.Empty;
        }
    }
}
