/*
 * Presents and recalculates a two-sided heat-exchanger thermal balance on a Windows Forms form.
 * The constructor wraps each side's controls in a FluidInputPanel, wires the form's radios and
 * links, and creates the batch dialog. Changes on either side panel, commits in the batch dialog
 * and validation of the heat unit field all lead to Calculate. Calculate runs ComputeResults and
 * passes the result to the single ResultsChanged subscriber. ComputeResults unhooks the
 * presenter's handlers while it reads both sides and solves the balance through
 * HeatExchangerBalance. It then writes solved values and error messages back to the controls,
 * builds the temperature profiles through HostPanel, and reattaches the handlers at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Common;
using Fluids;
using Measurements;
using Measurements.UnitSystems;
using HeatBalance.Exceptions;

/// <summary>
/// Holds no calculation state of its own between runs. Each ComputeResults call rebuilds everything
/// from the controls, except activeSide, runType and the handler flag.
/// </summary>
public class HeatExchangerPresenter
{
    /// <summary>
    /// Coefficients of the saturation-pressure polynomial, ordered by power of the Fahrenheit
    /// temperature from power 0 up to 11. SaturationPressure uses this table below 340 °F.
    /// </summary>
    private static readonly double[] lowTemperatureCoefficients = new double[]
    {
        -0.00749164733, 0.0038985087, -8.81870095e-05, 2.48219198e-06, -2.41370829e-08, 2.01536368e-10,
        -8.34028092e-13, 2.29605568e-15, -2.92036308e-18, -1.30291244e-21, 7.9638717e-24, -6.44719168e-27
    };

    /// <summary>
    /// The same twelve-term polynomial layout as lowTemperatureCoefficients. It is used at 340 °F
    /// and above.
    /// </summary>
    private static readonly double[] highTemperatureCoefficients = new double[]
    {
        -93.5741941, 3.99761696, -0.0738719658, 0.000782114145, -5.26802337e-06, 2.38295847e-08,
        -7.38301804e-11, 1.57610725e-13, -2.27686544e-16, 2.12471163e-19, -1.15559708e-22, 2.78270784e-26
    };

    /// <summary>
    /// Records whether the heat unit control's ValueApplied and ValueValidating handlers are
    /// subscribed, so that AttachHandlers and DetachHandlers never add or remove them twice.
    /// </summary>
    private bool handlersAttached;
    /// <summary>
    /// The batch input dialog. It receives both working fluids before it is shown or used, and
    /// supplies the batch side, size and time to ComputeResults.
    /// </summary>
    internal FluidInputDialog batchState;
    /// <summary>
    /// Hot side as last reported by HeatExchangerBalance.ValidateExchangerState or taken from the
    /// batch parameters. It drives error placement, panel colors and radio arrangement.
    /// </summary>
    internal HeatExchangerSide activeSide;
    /// <summary>
    /// Starts as Optimization in the constructor. Changing it through the RunType property toggles
    /// batch mode.
    /// </summary>
    private RunType runType;
    /// <summary>
    /// Panels for side 1 and side 2. Each owns one side's fluid dropdown, flow, temperature and
    /// pressure controls, plus a calculator.
    /// </summary>
    internal FluidInputPanel side1Panel;
    internal FluidInputPanel side2Panel;
    private HeatExchangerForm form;
    /// <summary>
    /// The single handler that Calculate invokes with the form as sender.
    /// </summary>
    private EventHandler<CalculationResult> resultsChanged;

    /// <summary>
    /// Leaves every field null, so only members that do not touch form or the panels are usable on
    /// such an instance.
    /// </summary>
    protected HeatExchangerPresenter() { }

    /// <summary>
    /// Wires the presenter to a form. The order matters: the batch dialog must exist before
    /// SetBatchMode touches it, and the side panels' StateChanged handlers are attached last, so
    /// construction itself does not trigger Calculate through them.
    /// </summary>
    public HeatExchangerPresenter(HeatExchangerForm form)
    {
        this.form = form;

        // The control mapping fixed here carries through the file. Side 1 flow is
        // InletFlowControl, its inlet temperature is OutletTempControl, its outlet temperature is
        // InletTempControl, and its pressure is PrimaryPressure. Side 2 uses OutletFlowControl,
        // FoulingTempControl (inlet), WallTempControl (outlet) and DischargePressureControl.
        side1Panel = new FluidInputPanel(this, HeatExchangerSide.Side1, form.ImperialRadio, form.CalculationRadioButton, form.PrimaryResultView, form.InletDropdown, form.ResetLink, form.InletFlowControl, form.OutletTempControl, form.InletTempControl, form.PrimaryPressure);
        side2Panel = new FluidInputPanel(this, HeatExchangerSide.Side2, form.XmlRadio, form.BatchRadioButton, form.OutletResultView, form.OutletDropdown, form.DefaultsLink, form.OutletFlowControl, form.FoulingTempControl, form.WallTempControl, form.DischargePressureControl);

        // Both mode radios share one handler, which keeps exactly one of them checked even though
        // they can sit in different panels.
        form.ExportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnExportLinkClicked);
        form.ExportRadio.CheckedChanged += new EventHandler(OnModeRadioCheckedChanged);
        form.InletRadio.CheckedChanged += new EventHandler(OnModeRadioCheckedChanged);

        // Starts with side 1 colored as the export side, which matches UpdatePanelColors for Side1
        // or Indeterminate.
        ApplyPanelColors(CredentialHelpers.AccentColor, CredentialHelpers.HighlightColor);

        // The dialog's dirty flag is reported straight to the form. A commit in the dialog
        // triggers a full recalculation.
        batchState = new FluidInputDialog();
        batchState.Calculated += new EventHandler(OnBatchCalculated);
        batchState.DirtyChanged += new EventHandler(form.OnFlagChanged);

        // runType is set directly rather than through the property, so SetBatchMode(false) is
        // called explicitly to put the batch-only controls into their non-batch state.
        runType = RunType.Optimization;
        SetBatchMode(false);

        side1Panel.StateChanged += new EventHandler(OnSide1StateChanged);
        side2Panel.StateChanged += new EventHandler(OnSide2StateChanged);
    }

    /// <summary>
    /// Adding stores the given handler as the one target and, once a form exists, asks the form to
    /// recalculate so the subscriber gets current results.
    /// </summary>
    public event EventHandler<CalculationResult> ResultsChanged
    {
        add
        {
            resultsChanged = value;

            if (form != null)
                form.Recalculate();
        }
        remove
        {
            // Removing clears the stored handler whatever handler is passed.
            resultsChanged = null;
        }
    }

    /// <summary>
    /// Pairs the heat unit control's selected value with a flag saying whether the user actually
    /// supplied it.
    /// </summary>
    public ComputedValue<HeatUnit> HeatUnitInput
    {
        get
        {
            HeatUnit heat = form.HeatUnitControl.SelectedHeatUnit;
            bool specified;

            // The value counts as user-specified only when the control is user-defined and not
            // read-only, and it either has text or a value other than OpenValue. For example, a
            // user-defined control with empty text whose Value equals OpenValue yields false.
            if (!form.HeatUnitControl.IsUserDefined || form.HeatUnitControl.ReadOnly)
                specified = false;
            else if (form.HeatUnitControl.Text.Length > 0)
                specified = true;
            else
                specified = !(form.HeatUnitControl.Value == form.HeatUnitControl.OpenValue);

            return new ComputedValue<HeatUnit>(heat, specified);
        }
    }

    public HeatExchangerSide ActiveSide
    {
        get
        {
            return activeSide;
        }
    }

    /// <summary>
    /// Setting the same value does nothing. Any real change re-evaluates batch mode, so switching
    /// into or out of Batch shows or hides the batch-only controls.
    /// </summary>
    public RunType RunType
    {
        get
        {
            return runType;
        }
        set
        {
            if (runType == value)
                return;

            runType = value;
            SetBatchMode(runType == RunType.Batch);
        }
    }

    /// <summary>
    /// Closes the batch dialog's dropdown and any dropdowns owned by the two side panels.
    /// </summary>
    public void CloseDropDowns()
    {
        batchState.DropDown.Close();
        side1Panel.CloseOwner();
        side2Panel.CloseOwner();
    }

    /// <summary>
    /// Applies a saved specification to the form in three steps: the heating/other mode radio, the
    /// heat load, then each side and the batch parameters. Side 0 of the specification goes to side
    /// 1 and side 1 to side 2.
    /// </summary>
    public void LoadSpecification(ExchangerSpecification specification)
    {
        // Checking one radio unchecks the other through OnModeRadioCheckedChanged.
        if (specification.IntendedUse.Equals(IntendedUse.Heating))
            form.ExportRadio.Checked = true;
        else
            form.InletRadio.Checked = true;

        // A user-specified heat load is shown with its value. Otherwise the field is cleared but
        // keeps the load's unit, so a computed value later appears in that unit.
        if (specification.HeatloadUserSpecified)
        {
            form.HeatUnitControl.SelectedItem = specification.Heatload;
            form.HeatUnitControl.IsUserDefined = true;
        }
        else
        {
            form.HeatUnitControl.Text = string.Empty;
            form.HeatUnitControl.SelectedHeatUnitType = specification.Heatload.MeasurementUOM;
            form.HeatUnitControl.IsUserDefined = false;
        }

        // Both sides are loaded in the form's current unit system.
        side1Panel.LoadState(specification.Sides[0], form.SelectedUnitSystem);
        side2Panel.LoadState(specification.Sides[1], form.SelectedUnitSystem);

        // The batch dialog takes its side, volume and time as one ExchangerParameters object.
        ExchangerParameters parameters = new ExchangerParameters();
        parameters.Side = specification.BatchSide;
        parameters.Volume = specification.BatchSize;
        parameters.Time = specification.BatchTime;
        batchState.LoadInput(parameters);
    }

    /// <summary>
    /// Switches both sides, the heat unit and the batch dialog defaults to the given unit system.
    /// </summary>
    public void ApplyUnitSystem(UnitSystem unitSystem)
    {
        side1Panel.ApplyUnitSystem(unitSystem);
        side2Panel.ApplyUnitSystem(unitSystem);
        form.HeatUnitControl.SelectedHeatUnitType = unitSystem.DefaultHeatUnit;
        batchState.ApplyUnitDefaults(unitSystem);
    }

    /// <summary>
    /// Sets crossed when the hot stream is not strictly hotter than the cold stream at either end
    /// of the exchanger, then shows or clears the warnings. Any pair with a null temperature is
    /// skipped. For example, co-current with side 1 hot, outlet1 80 and outlet2 90 gives crossed,
    /// because 80 &lt;= 90.
    /// </summary>
    public void CheckTemperatureCross(Temperature inlet1, Temperature inlet2, Temperature outlet1, Temperature outlet2, HeatExchangerSide hotSide)
    {
        bool crossed = false;

        // In co-current flow both streams enter at the same end, so inlets are compared with
        // inlets and outlets with outlets.
        if (form.FlowDirection == FlowDirectionFluid.CoCurrent)
        {
            if (hotSide == HeatExchangerSide.Side1)
            {
                if (outlet1 != null && outlet2 != null)
                    crossed |= outlet1 <= outlet2;

                if (inlet1 != null && inlet2 != null)
                    crossed |= inlet1 <= inlet2;
            }
            else
            {
                if (outlet1 != null && outlet2 != null)
                    crossed |= outlet2 <= outlet1;

                if (inlet1 != null && inlet2 != null)
                    crossed |= inlet2 <= inlet1;
            }
        }
        else if (form.FlowDirection == FlowDirectionFluid.CounterCurrent)
        {
            // In counter-current flow the hot inlet meets the cold outlet, and the hot outlet
            // meets the cold inlet. Equal temperatures also count as crossed.
            if (hotSide == HeatExchangerSide.Side1)
            {
                if (inlet1 != null && outlet2 != null)
                    crossed |= inlet1 <= outlet2;

                if (outlet1 != null && inlet2 != null)
                    crossed |= outlet1 <= inlet2;
            }
            else
            {
                if (inlet2 != null && outlet1 != null)
                    crossed |= inlet2 <= outlet1;

                if (outlet2 != null && inlet1 != null)
                    crossed |= outlet2 <= inlet1;
            }
        }

        // Any other flow direction leaves crossed false, so existing cross warnings are cleared.
        ShowTemperatureWarnings(crossed);
    }

    /// <summary>
    /// Marks only fields holding text the user typed. Computed or empty fields are left unmarked.
    /// </summary>
    public void ShowTemperatureWarnings(bool crossed)
    {
        string message = Labels.TemperatureCrossWarning;

        // Each control is tested separately, so a partly filled form flags only the fields that
        // are filled in.
        if (crossed)
        {
            if (form.InletFlowControl.Text.Length > 0 && form.InletFlowControl.IsUserDefined)
                form.InletFlowControl.ShowError(message);

            if (form.OutletFlowControl.Text.Length > 0 && form.OutletFlowControl.IsUserDefined)
                form.OutletFlowControl.ShowError(message);

            if (form.OutletTempControl.Text.Length > 0 && form.OutletTempControl.IsUserDefined)
                form.OutletTempControl.ShowError(message);

            if (form.InletTempControl.Text.Length > 0 && form.InletTempControl.IsUserDefined)
                form.InletTempControl.ShowError(message);

            if (form.FoulingTempControl.Text.Length > 0 && form.FoulingTempControl.IsUserDefined)
                form.FoulingTempControl.ShowError(message);

            if (form.WallTempControl.Text.Length > 0 && form.WallTempControl.IsUserDefined)
                form.WallTempControl.ShowError(message);

            if (form.HeatUnitControl.Text.Length > 0 && form.HeatUnitControl.IsUserDefined)
                form.HeatUnitControl.ShowError(message);
        }
        else
        {
            // Clearing hides this one message on all seven controls, whether or not they had shown
            // it.
            form.InletFlowControl.HideError(message);
            form.OutletFlowControl.HideError(message);
            form.OutletTempControl.HideError(message);
            form.InletTempControl.HideError(message);
            form.FoulingTempControl.HideError(message);
            form.WallTempControl.HideError(message);
            form.HeatUnitControl.HideError(message);
        }
    }

    /// <summary>
    /// The hot side's panel gets HighlightColor and the other panel gets AccentColor. With no known
    /// hot side, side 1 is drawn as if it were hot.
    /// </summary>
    public void UpdatePanelColors()
    {
        if (ActiveSide == HeatExchangerSide.Side1 || ActiveSide == HeatExchangerSide.Indeterminate)
            ApplyPanelColors(CredentialHelpers.AccentColor, CredentialHelpers.HighlightColor);
        else
            ApplyPanelColors(CredentialHelpers.HighlightColor, CredentialHelpers.AccentColor);
    }

    /// <summary>
    /// Labels inside whichever panel receives HighlightColor are turned white. The export panel is
    /// checked first, so if both colors equal HighlightColor only its labels change.
    /// </summary>
    public void ApplyPanelColors(Color exportColor, Color inletColor)
    {
        form.ExportPanel.BackColor = exportColor;
        form.InletPanel.BackColor = inletColor;

        if (exportColor == CredentialHelpers.HighlightColor)
        {
            foreach (Control control in form.ExportPanel.Controls)
            {
                if (control is Label)
                    control.ForeColor = Color.White;
            }
        }
        else if (inletColor == CredentialHelpers.HighlightColor)
        {
            foreach (Control control in form.InletPanel.Controls)
            {
                if (control is Label)
                    control.ForeColor = Color.White;
            }
        }

        // The form then applies the same two colors to its own controls.
        form.ApplyPanelColors(exportColor, inletColor);
    }

    /// <summary>
    /// Sets FluidNumber only on working fluids that are CustomFluid or IMultiCompFluid. Any other
    /// fluid type on either side is left unchanged.
    /// </summary>
    public void SetFluidNumbers(int firstNumber, int secondNumber)
    {
        CustomFluid customFluid = form.PrimaryResultView.WorkingFluid as CustomFluid;

        if (customFluid != null)
        {
            form.PrimaryResultView.WorkingFluid.FluidNumber = firstNumber;
        }
        else
        {
            IMultiCompFluid multiCompFluid = form.PrimaryResultView.WorkingFluid as IMultiCompFluid;

            if (multiCompFluid != null)
                form.PrimaryResultView.WorkingFluid.FluidNumber = firstNumber;
        }

        // Side 2 follows the same type rule as side 1, using secondNumber.
        if (form.OutletResultView.WorkingFluid is CustomFluid)
        {
            form.OutletResultView.WorkingFluid.FluidNumber = secondNumber;
        }
        else if (form.OutletResultView.WorkingFluid is IMultiCompFluid)
        {
            form.OutletResultView.WorkingFluid.FluidNumber = secondNumber;
        }
    }

    /// <summary>
    /// Clears both sides and the heat unit field. The default color and font are restored only
    /// while the field is editable.
    /// </summary>
    public void ResetInputs()
    {
        side1Panel.ResetInputs();
        side2Panel.ResetInputs();

        // The cast selects ValidatedTextBox's IsEditable, so that implementation decides here.
        if (((ValidatedTextBox)form.HeatUnitControl).IsEditable)
        {
            form.HeatUnitControl.ForeColor = Control.DefaultForeColor;
            form.HeatUnitControl.Font = Control.DefaultFont;
        }

        form.HeatUnitControl.Text = string.Empty;
    }

    /// <summary>
    /// Places the mode radios by hot side. For Side1, ExportRadio goes into ExportPanel and
    /// InletRadio into InletPanel. For Side2 they swap. Any other side leaves them as they are.
    /// </summary>
    public void ArrangeModeRadios(HeatExchangerSide side)
    {
        if (side == HeatExchangerSide.Side1)
        {
            // The Contains test skips the move when the radios are already in place, so repeated
            // calls do not reorder the controls.
            if (!form.ExportPanel.Controls.Contains(form.ExportRadio))
            {
                form.InletPanel.Controls.Remove(form.ExportRadio);
                form.ExportPanel.Controls.Remove(form.InletRadio);
                form.InletPanel.Controls.Add(form.InletRadio);
                form.ExportPanel.Controls.Add(form.ExportRadio);
            }
        }
        else if (side == HeatExchangerSide.Side2 && !form.InletPanel.Controls.Contains(form.ExportRadio))
        {
            // The mirror of the Side1 move, guarded by whether ExportRadio is already in
            // InletPanel.
            form.ExportPanel.Controls.Remove(form.ExportRadio);
            form.InletPanel.Controls.Remove(form.InletRadio);
            form.ExportPanel.Controls.Add(form.InletRadio);
            form.InletPanel.Controls.Add(form.ExportRadio);
        }
    }

    /// <summary>
    /// Walks the control tree depth-first and sets ValidationState on every ControlBase found below
    /// parent. Children are handled before the control itself. The parent's own state is not
    /// changed.
    /// </summary>
    protected void SetApplyRecursive(Control parent, bool apply)
    {
        foreach (Control control in parent.Controls)
        {
            if (control.Controls.Count > 0)
                SetApplyRecursive(control, apply);

            if (control is ControlBase)
                (control as ControlBase).ValidationState = apply;
        }
    }

    /// <summary>
    /// Shows the export link only when asked and the run type is Batch.
    /// </summary>
    public void SetExportLinkVisible(bool visible)
    {
        form.ExportLink.Visible = visible && runType == RunType.Batch;
    }

    /// <summary>
    /// The export link follows the batch flag, and the heat unit field with its label is hidden in
    /// batch mode. The dialog opens automatically only when runType is already Batch and the main
    /// tab shown is the page keyed by that string-table text.
    /// </summary>
    public void SetBatchMode(bool batch)
    {
        form.ExportLink.Visible = batch;

        // The dialog needs both working fluids before it is shown, the same as in
        // OnExportLinkClicked.
        if (batch && runType == RunType.Batch &&
            form.mainTabs.SelectedTab.Equals(form.mainTabs.TabPages[StringTable.GetText2(26192)]))
        {
            batchState.FirstFluid = form.PrimaryResultView.WorkingFluid;
            batchState.SecondFluid = form.OutletResultView.WorkingFluid;
            batchState.ShowDropDown(form.ExportLink);
        }

        form.LabelToken.Visible = !batch;
        form.HeatUnitControl.Visible = !batch;
    }

    /// <summary>
    /// The batch dialog may be absent, but both side calculators are assumed to exist.
    /// </summary>
    public void SetDirty(bool dirty)
    {
        if (batchState != null)
            batchState.IsDirty = dirty;

        side1Panel.calculator.IsDirty = dirty;
        side2Panel.calculator.IsDirty = dirty;
    }

    /// <summary>
    /// Each commit in the batch dialog reruns the full calculation.
    /// </summary>
    private void OnBatchCalculated(object sender, EventArgs e)
    {
        Calculate();
    }

    /// <summary>
    /// Refreshes the dialog's fluids from the result views, then drops the dialog down under the
    /// clicked link.
    /// </summary>
    private void OnExportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        batchState.FirstFluid = form.PrimaryResultView.WorkingFluid;
        batchState.SecondFluid = form.OutletResultView.WorkingFluid;
        batchState.ShowDropDown(sender as Control);
    }

    /// <summary>
    /// Recalculates whenever the heat unit field validates. The validation is never cancelled here.
    /// </summary>
    public void OnHeatUnitValidating(object sender, CancelEventArgs e)
    {
        Calculate();
    }

    /// <summary>
    /// Keeps the two mode radios complementary. Checking one unchecks the other, and unchecking one
    /// checks the other. Because CheckedChanged fires only on a real change, the handler's own
    /// writes end after one extra round.
    /// </summary>
    private void OnModeRadioCheckedChanged(object sender, EventArgs e)
    {
        RadioButton radio = (RadioButton)sender;

        if (radio.Checked)
        {
            if (radio.Equals(form.InletRadio))
                form.ExportRadio.Checked = false;
            else
                form.InletRadio.Checked = false;
        }
        else
        {
            if (radio.Equals(form.InletRadio))
                form.ExportRadio.Checked = true;
            else
                form.InletRadio.Checked = true;
        }
    }

    /// <summary>
    /// Copies the entered value into the applied value when the sender is an ApplyEventArgs.
    /// Otherwise it does nothing.
    /// </summary>
    private void OnHeatUnitCommitted(object sender, EventArgs e)
    {
        ApplyEventArgs args = sender as ApplyEventArgs;

        if (args != null)
            args.AppliedValue = args.EnteredValue;
    }

    /// <summary>
    /// Both panels are always asked to detach. The return value reports only whether this
    /// presenter's own heat unit handlers were removed during this call.
    /// </summary>
    public bool DetachHandlers()
    {
        bool detached = false;

        side1Panel.DetachHandlers();
        side2Panel.DetachHandlers();

        // The flag keeps removal to once. It is cleared so the next AttachHandlers subscribes
        // again.
        if (handlersAttached)
        {
            form.HeatUnitControl.ValueApplied -= new EventHandler(OnHeatUnitCommitted);
            form.HeatUnitControl.ValueValidating -= new CancelEventHandler(OnHeatUnitValidating);
            handlersAttached = false;
            detached = true;
        }

        return detached;
    }

    /// <summary>
    /// Mirrors DetachHandlers. It returns true only when the heat unit handlers were newly
    /// subscribed.
    /// </summary>
    public bool AttachHandlers(bool refresh = true)
    {
        bool attached = false;

        side1Panel.AttachHandlers();
        side2Panel.AttachHandlers();

        if (!handlersAttached)
        {
            form.HeatUnitControl.ValueApplied += new EventHandler(OnHeatUnitCommitted);
            // The entered value is committed before the validating handler is attached, so this
            // assignment cannot start a Calculate through OnHeatUnitValidating.
            form.HeatUnitControl.AppliedValue = form.HeatUnitControl.EnteredValue;
            form.HeatUnitControl.ValueValidating += new CancelEventHandler(OnHeatUnitValidating);
            handlersAttached = true;
            attached = true;
        }

        return attached;
    }

    /// <summary>
    /// Evaluates an eleventh-degree polynomial in the temperature in Fahrenheit and returns gauge
    /// pressure in psi.
    /// </summary>
    public static Pressure SaturationPressure(Temperature temperature)
    {
        // Pending window messages are processed before the computation, so UI handlers may run
        // during this call.
        Application.DoEvents();

        double pressure = 0d;
        double fahrenheit = temperature.Convert(TemperatureType.Fahrenheit);
        // The table switches at 340 °F. For example, 339.9 uses the low table and 340 uses the
        // high one.
        double[] coefficients = fahrenheit < 340d ? lowTemperatureCoefficients : highTemperatureCoefficients;

        // Term 0 is the constant. Each later term multiplies coefficient k by fahrenheit to the
        // power k.
        pressure = coefficients[0];
        for (int power = 1; power < coefficients.Length; power++)
            pressure += coefficients[power] * Math.Pow(fahrenheit, power);

        // Subtracts the same 14.695 that SaturationTemperature calls atmosphere, so the value
        // matches the gauge unit the result is tagged with.
        pressure -= 14.695;

        return new Pressure(PressureType.PoundPerSquareInchGauge, pressure);
    }

    /// <summary>
    /// Inverse direction of SaturationPressure: a fifth-degree polynomial in the natural log of
    /// absolute pressure gives the temperature in Fahrenheit.
    /// </summary>
    public static Temperature SaturationTemperature(Pressure pressure)
    {
        Application.DoEvents();

        double atmosphere = 14.695;
        const double c0 = 101.7092739;
        const double c1 = 33.46109406;
        const double c2 = 2.250457307;
        const double c3 = 0.1891662041;
        const double c4 = 0.002115951741;
        const double c5 = 0.002371675301;

        // The gauge reading plus atmosphere gives an absolute pressure. Math.Log returns NaN for a
        // negative sum and negative infinity at zero.
        double logPressure = Math.Log(pressure.Convert(PressureType.PoundPerSquareInchGauge) + atmosphere);
        double fahrenheit = c0 + c1 * logPressure + c2 * Math.Pow(logPressure, 2d) + c3 * Math.Pow(logPressure, 3d) + c4 * Math.Pow(logPressure, 4d) + c5 * Math.Pow(logPressure, 5d);

        return new Temperature(TemperatureType.Fahrenheit, fahrenheit);
    }

    /// <summary>
    /// Computes results, hands them to the single subscriber, then lets the form update its solve
    /// button. A null result is still passed on.
    /// </summary>
    public void Calculate()
    {
        CalculationResult results = ComputeResults();

        if (resultsChanged != null)
            resultsChanged.Invoke(form, results);

        form.Enable_SolveButton_for_superchanger();
    }

    /// <summary>
    /// Runs one full balance. It reads and validates both sides, solves the unknowns, writes them
    /// back to the controls, and builds the temperature profiles. It returns null whenever input is
    /// missing or invalid, when fewer than four temperatures are known, or when an unexpected
    /// exception occurs. Early returns skip UpdatePanelColors at the end, but the finally block
    /// still reattaches handlers.
    /// </summary>
    public CalculationResult ComputeResults()
    {
        HeatUnit heat = null;
        bool vaporIn1Known = false, vaporOut1Known = false, vaporIn2Known = false, vaporOut2Known = false;
        bool flow1Known = false, flow2Known = false;
        bool inlet1Known = false, outlet1Known = false, inlet2Known = false, outlet2Known = false;
        bool heatKnown = false;
        // The Reset flags come from the panels and force the matching temperature to be treated as
        // unknown after solving.
        bool side1InletReset = false, side1OutletReset = false, side2InletReset = false, side2OutletReset = false;
        bool isSteam1 = false, isSteam2 = false;
        Temperature inlet1 = null, outlet1 = null, inlet2 = null, outlet2 = null;
        IFlow flow1 = null, flow2 = null;
        VaporFraction vaporIn1 = null, vaporOut1 = null, vaporIn2 = null, vaporOut2 = null;
        ComputedValue<Pressure> pressure1, pressure2;
        ComputedValue<Temperature> phase1, phase2;
        CalculationResult results = null;

        // Handlers are unhooked so that the many control writes below cannot reach
        // OnHeatUnitValidating and start a nested Calculate. The finally block restores them.
        DetachHandlers();

        try
        {
            try
            {
                Fluid firstFluid = side1Panel.SelectedFluid;
                Fluid secondFluid = side2Panel.SelectedFluid;

                // Without a fluid on both sides there is nothing to solve, and the result is null.
                if (firstFluid == null || secondFluid == null)
                    return null;

                isSteam1 = firstFluid.IsFluidHackSteam;
                isSteam2 = secondFluid.IsFluidHackSteam;

                // In batch mode the dialog is refreshed with the current fluids. Otherwise the
                // flow fields are made read-only for steam sides and re-enabled and emptied when a
                // side stops being steam.
                if (RunType == RunType.Batch)
                {
                    batchState.FirstFluid = form.PrimaryResultView.WorkingFluid;
                    batchState.SecondFluid = form.OutletResultView.WorkingFluid;
                }
                else
                {
                    // A steam side's flow field is not typed in. It is set to the default mass
                    // flow unit further down.
                    if (isSteam1)
                    {
                        form.InletFlowControl.IsEditable = false;
                    }
                    else if (!((ValidatedTextBox)form.InletFlowControl).IsEditable)
                    {
                        form.InletFlowControl.IsEditable = true;
                        form.InletFlowControl.Text = string.Empty;
                    }

                    if (isSteam2)
                    {
                        form.OutletFlowControl.IsEditable = false;
                    }
                    else if (!((ValidatedTextBox)form.OutletFlowControl).IsEditable)
                    {
                        form.OutletFlowControl.IsEditable = true;
                        form.OutletFlowControl.Text = string.Empty;
                    }
                }

                // Each ReadInputs returns true on failure and supplies temperatures, flow, vapor
                // fractions, pressure and phase values through its out parameters.
                bool side1Failed = side1Panel.ReadInputs(out inlet1, out outlet1, out flow1, out vaporIn1, out vaporOut1, out pressure1, out phase1, out side1InletReset, out side1OutletReset);
                bool side2Failed = side2Panel.ReadInputs(out inlet2, out outlet2, out flow2, out vaporIn2, out vaporOut2, out pressure2, out phase2, out side2InletReset, out side2OutletReset);

                // A failed read on either side stops the run with null.
                if (side1Failed || side2Failed)
                    return null;

                // ValidateAll also returns true on failure.
                side1Failed = side1Panel.ValidateAll();
                side2Failed = side2Panel.ValidateAll();

                if (side1Failed || side2Failed)
                    return null;

                // A steam side is treated as isothermal. The outlet is a copy of the inlet, the
                // outlet field mirrors the inlet field, and the side's pressure becomes the
                // saturation pressure at that inlet temperature.
                if (isSteam1)
                {
                    form.InletFlowControl.SelectedItem = form.SelectedUnitSystem.DefaultMassFlow;
                    form.InletTempControl.IsUserDefined = true;

                    if (inlet1 != null)
                    {
                        // Cloning keeps outlet1 independent of inlet1, because later code may
                        // change unknown temperatures in place.
                        outlet1 = inlet1.Clone();
                        form.InletTempControl.SelectedTemperatureType = outlet1.MeasurementUOM;
                        // By the mapping set in the constructor, OutletTempControl holds side 1's
                        // inlet, so this copies inlet text into the outlet field.
                        form.InletTempControl.Text = form.OutletTempControl.Text;
                        form.PrimaryPressure.Value = SaturationPressure(inlet1).Convert(form.PrimaryPressure.SelectedPressureType);
                    }
                    else
                    {
                        outlet1 = null;
                        // With no inlet temperature the outlet field gets this fixed value, and
                        // outlet1 stays null.
                        form.InletTempControl.Value = -9999d;
                    }
                }

                if (isSteam2)
                {
                    form.OutletFlowControl.SelectedItem = form.SelectedUnitSystem.DefaultMassFlow;
                    form.WallTempControl.IsUserDefined = true;

                    if (inlet2 != null)
                    {
                        outlet2 = inlet2.Clone();
                        form.WallTempControl.SelectedTemperatureType = outlet2.MeasurementUOM;
                        form.WallTempControl.Text = form.FoulingTempControl.Text;
                        form.DischargePressureControl.Value = SaturationPressure(inlet2).Convert(form.DischargePressureControl.SelectedPressureType);
                    }
                    else
                    {
                        outlet2 = null;
                        form.WallTempControl.Value = -9999d;
                    }
                }

                // The heat load is taken only when the user supplied it. Otherwise heat stays null
                // for the solver to fill.
                if (HeatUnitInput.HasValue)
                    heat = HeatUnitInput.Value;

                try
                {
                    // Batch runs need the dialog to allow confirmation. Otherwise they fail as
                    // Underdefined and take the same error display as an underdefined input. The
                    // chosen batch side then becomes the hot side on both panels.
                    if (RunType == RunType.Batch)
                    {
                        if (!batchState.IsConfirmEnabled)
                            throw new HeatBalanceException(StringTable.GetText2(8615), HeatBalanceExceptionReason.Underdefined);

                        ExchangerParameters parameters = batchState.CurrentInput;
                        side1Panel.SetSide(parameters.Side);
                        side2Panel.SetSide(parameters.Side);
                        activeSide = parameters.Side;
                    }

                    // The solver takes every temperature, flow, vapor fraction and the heat load
                    // by ref. It fills the values it can derive, sets activeSide, and reports
                    // through each Known flag whether that value was given rather than derived.
                    HeatExchangerBalance.ValidateExchangerState((IFluid)firstFluid, (IFluid)secondFluid,
                        ref vaporIn1, ref vaporOut1, ref flow1, ref inlet1, ref outlet1,
                        ref vaporIn2, ref vaporOut2, ref flow2, ref inlet2, ref outlet2,
                        ref heat, out activeSide, form.FlowDirection, RunType,
                        out vaporIn1Known, out vaporOut1Known, out flow1Known, out inlet1Known, out outlet1Known,
                        out vaporIn2Known, out vaporOut2Known, out flow2Known, out inlet2Known, out outlet2Known, out heatKnown);

                    // A reset on a panel overrides the solver and marks that temperature as
                    // derived, so the later profile step may overwrite it.
                    if (side1InletReset)
                        inlet1Known = false;

                    if (side1OutletReset)
                        outlet1Known = false;

                    if (side2InletReset)
                        inlet2Known = false;

                    if (side2OutletReset)
                        outlet2Known = false;

                    // Pushes the solved values back to each panel. The Known flags let the panel
                    // tell given values from derived ones.
                    side1Panel.SetState(inlet1, outlet1, phase1.Value, flow1, vaporIn1, vaporOut1, inlet1Known, outlet1Known, phase1.HasValue, flow1Known, vaporIn1Known, vaporOut1Known);
                    side2Panel.SetState(inlet2, outlet2, phase2.Value, flow2, vaporIn2, vaporOut2, inlet2Known, outlet2Known, phase2.HasValue, flow2Known, vaporIn2Known, vaporOut2Known);

                    // In back-calculation every field whose value was not given is emptied instead
                    // of showing a derived value.
                    if (RunType == RunType.BackCalculation)
                    {
                        if (!heatKnown)
                            form.HeatUnitControl.Text = string.Empty;

                        // Following the constructor's mapping, these clear side 1's inlet, outlet
                        // and flow, then side 2's inlet, outlet and flow.
                        if (!inlet1Known)
                            form.OutletTempControl.Text = string.Empty;

                        if (!outlet1Known)
                            form.InletTempControl.Text = string.Empty;

                        if (!flow1Known)
                            form.InletFlowControl.Text = string.Empty;

                        if (!inlet2Known)
                            form.FoulingTempControl.Text = string.Empty;

                        if (!outlet2Known)
                            form.WallTempControl.Text = string.Empty;

                        if (!flow2Known)
                            form.OutletFlowControl.Text = string.Empty;

                        if (!vaporOut1Known)
                            side1Panel.calculator.vaporFractionOutput.Text = string.Empty;

                        if (!vaporOut2Known)
                            side2Panel.calculator.vaporFractionOutput.Text = string.Empty;

                        if (!phase1.HasValue)
                            side1Panel.calculator.temperatureInput.Text = string.Empty;

                        if (!phase2.HasValue)
                            side2Panel.calculator.temperatureInput.Text = string.Empty;
                    }
                    else if (!heatKnown && !form.HeatUnitControl.ContainsFocus && ((ValidatedTextBox)form.HeatUnitControl).IsEditable)
                    {
                        // Outside back-calculation a derived heat load is shown as a non-user
                        // value. The field is left alone while it has focus or is not editable, so
                        // it does not change under the user.
                        if (heat != null)
                        {
                            form.HeatUnitControl.IsUserDefined = false;
                            form.HeatUnitControl.Value = heat.Convert(form.HeatUnitControl.SelectedHeatUnitType);
                        }
                        else
                        {
                            form.HeatUnitControl.Text = string.Empty;
                        }
                    }

                    // Errors from earlier runs are cleared before the second validation, which now
                    // sees the solved values.
                    form.InletFlowControl.ClearError();
                    form.OutletFlowControl.ClearError();
                    form.OutletTempControl.ClearError();
                    form.InletTempControl.ClearError();
                    form.FoulingTempControl.ClearError();
                    form.WallTempControl.ClearError();
                    form.HeatUnitControl.ClearError();

                    // A failure here returns null from inside the try block. The finally block
                    // still reattaches handlers.
                    side1Failed = side1Panel.ValidateAll();
                    side2Failed = side2Panel.ValidateAll();

                    if (side1Failed || side2Failed)
                        return null;

                    // The mode radios follow the hot side found by the solver.
                    ArrangeModeRadios(ActiveSide);
                }
                catch (HeatBalanceException exception)
                {
                    string equalMessage = StringTable.GetText2(48123);
                    string coldMessage = StringTable.GetText2(48202);
                    string hotMessage = StringTable.GetText2(48242);

                    // Maps each solver failure to messages on the fields involved and clears the
                    // rest. After handling, the run continues with the temperature checks below
                    // rather than returning.
                    switch (exception.Reason)
                    {
                        // The cold side is the side other than ActiveSide. With Side1 hot, side
                        // 2's temperature fields get the message. Otherwise side 1's fields do.
                        case HeatBalanceExceptionReason.ColdInletGreaterColdOutlet:
                            if (ActiveSide == HeatExchangerSide.Side1)
                            {
                                form.FoulingTempControl.ShowError(coldMessage);
                                form.WallTempControl.ShowError(coldMessage);
                                form.OutletTempControl.ClearError();
                                form.InletTempControl.ClearError();
                            }
                            else
                            {
                                form.OutletTempControl.ShowError(coldMessage);
                                form.InletTempControl.ShowError(coldMessage);
                                form.FoulingTempControl.ClearError();
                                form.WallTempControl.ClearError();
                            }
                            form.InletFlowControl.ClearError();
                            form.OutletFlowControl.ClearError();
                            form.HeatUnitControl.ClearError();
                            break;
                        case HeatBalanceExceptionReason.ColdInletEqualColdOutlet:
                            if (ActiveSide == HeatExchangerSide.Side1)
                            {
                                form.FoulingTempControl.ShowError(equalMessage);
                                form.WallTempControl.ShowError(equalMessage);
                                form.OutletTempControl.ClearError();
                                form.InletTempControl.ClearError();
                            }
                            else
                            {
                                form.OutletTempControl.ShowError(equalMessage);
                                form.InletTempControl.ShowError(equalMessage);
                                form.FoulingTempControl.ClearError();
                                form.WallTempControl.ClearError();
                            }
                            form.InletFlowControl.ClearError();
                            form.OutletFlowControl.ClearError();
                            form.HeatUnitControl.ClearError();
                            break;
                        case HeatBalanceExceptionReason.HotInletLessHotOutlet:
                            if (ActiveSide == HeatExchangerSide.Side1)
                            {
                                form.OutletTempControl.ShowError(hotMessage);
                                form.InletTempControl.ShowError(hotMessage);
                                form.FoulingTempControl.ClearError();
                                form.WallTempControl.ClearError();
                            }
                            else
                            {
                                form.FoulingTempControl.ShowError(hotMessage);
                                form.WallTempControl.ShowError(hotMessage);
                                form.OutletTempControl.ClearError();
                                form.InletTempControl.ClearError();
                            }
                            form.InletFlowControl.ClearError();
                            form.OutletFlowControl.ClearError();
                            form.HeatUnitControl.ClearError();
                            break;
                        case HeatBalanceExceptionReason.HotInletEqualHotOutlet:
                            if (ActiveSide == HeatExchangerSide.Side1)
                            {
                                form.OutletTempControl.ShowError(equalMessage);
                                form.InletTempControl.ShowError(equalMessage);
                                form.FoulingTempControl.ClearError();
                                form.WallTempControl.ClearError();
                            }
                            else
                            {
                                form.FoulingTempControl.ShowError(equalMessage);
                                form.WallTempControl.ShowError(equalMessage);
                                form.OutletTempControl.ClearError();
                                form.InletTempControl.ClearError();
                            }
                            form.InletFlowControl.ClearError();
                            form.OutletFlowControl.ClearError();
                            form.HeatUnitControl.ClearError();
                            break;
                        // An imbalance is shown only on the heat field, using the exception's own
                        // message.
                        case HeatBalanceExceptionReason.HeatImbalance:
                            form.HeatUnitControl.ShowError(exception.Message);
                            form.InletFlowControl.ClearError();
                            form.OutletFlowControl.ClearError();
                            form.OutletTempControl.ClearError();
                            form.InletTempControl.ClearError();
                            form.FoulingTempControl.ClearError();
                            form.WallTempControl.ClearError();
                            break;
                        // When the hot side cannot be decided, the same all-field message is used
                        // as for too few inputs.
                        case HeatBalanceExceptionReason.HotSideIndeterminate:
                        case HeatBalanceExceptionReason.Underdefined:
                            form.InletFlowControl.ShowError(Labels.UnderdefinedMessage);
                            form.OutletFlowControl.ShowError(Labels.UnderdefinedMessage);
                            form.OutletTempControl.ShowError(Labels.UnderdefinedMessage);
                            form.InletTempControl.ShowError(Labels.UnderdefinedMessage);
                            form.FoulingTempControl.ShowError(Labels.UnderdefinedMessage);
                            form.WallTempControl.ShowError(Labels.UnderdefinedMessage);
                            form.HeatUnitControl.ShowError(Labels.UnderdefinedMessage);
                            break;
                        case HeatBalanceExceptionReason.Overdefined:
                            form.InletFlowControl.ShowError(Labels.OverdefinedMessage);
                            form.OutletFlowControl.ShowError(Labels.OverdefinedMessage);
                            form.OutletTempControl.ShowError(Labels.OverdefinedMessage);
                            form.InletTempControl.ShowError(Labels.OverdefinedMessage);
                            form.FoulingTempControl.ShowError(Labels.OverdefinedMessage);
                            form.WallTempControl.ShowError(Labels.OverdefinedMessage);
                            form.HeatUnitControl.ShowError(Labels.OverdefinedMessage);
                            break;
                        // Flow errors are suppressed on steam sides because their flow fields are
                        // not editable.
                        case HeatBalanceExceptionReason.FlowRateRequired:
                            if (isSteam1)
                                form.InletFlowControl.ClearError();
                            else
                                form.InletFlowControl.ShowError(exception.Message);

                            if (isSteam2)
                                form.OutletFlowControl.ClearError();
                            else
                                form.OutletFlowControl.ShowError(exception.Message);

                            form.OutletTempControl.ClearError();
                            form.InletTempControl.ClearError();
                            form.FoulingTempControl.ClearError();
                            form.WallTempControl.ClearError();
                            form.HeatUnitControl.ClearError();
                            break;
                        // Any other reason is shown in a message box titled with the reason name.
                        default:
                            MessageBox.Show(exception.Message, exception.Reason.ToString());
                            break;
                    }
                }

                // These checks run even after a handled solver failure, using whatever
                // temperatures are present.
                form.ValidateTemperatures(ActiveSide, inlet1, outlet1, inlet2, outlet2);

                // Cross warnings are skipped in back-calculation and batch runs.
                if (RunType != RunType.BackCalculation && RunType != RunType.Batch)
                    CheckTemperatureCross(inlet1, inlet2, outlet1, outlet2, ActiveSide);

                // Exactly one calculator is marked hot when activeSide is Side1 or Side2. Neither
                // is marked when the side is indeterminate.
                side1Panel.calculator.IsHotSide = activeSide == HeatExchangerSide.Side1;
                side2Panel.calculator.IsHotSide = activeSide == HeatExchangerSide.Side2;

                // When a side is in its second mode, has a pressure and an inlet, and its fluid is
                // not isothermal, the calculator output shows the fluid's first phase-change
                // temperature if it lies between the inlet and the phase value. Otherwise it shows
                // the inlet temperature.
                if (side1Panel.IsSecondMode && pressure1.HasValue && inlet1 != null && !firstFluid.IsIsoThermal)
                {
                    Temperature phaseChange = firstFluid.GetInitialPhaseChangeTemperature(side1Panel.calculator.IsHotSide);

                    // The third argument of Between is false, which selects that method's
                    // non-default handling of the end points.
                    if (phaseChange.Between(inlet1, phase1.Value, false))
                        side1Panel.calculator.temperatureOutput.Value = phaseChange.Convert(side1Panel.calculator.temperatureOutput.SelectedTemperatureType);
                    else
                        side1Panel.calculator.temperatureOutput.Value = inlet1.Convert(side1Panel.calculator.temperatureOutput.SelectedTemperatureType);
                }

                if (side2Panel.IsSecondMode && pressure2.HasValue && inlet2 != null && !secondFluid.IsIsoThermal)
                {
                    Temperature phaseChange = secondFluid.GetInitialPhaseChangeTemperature(side2Panel.calculator.IsHotSide);

                    if (phaseChange.Between(inlet2, phase2.Value, false))
                        side2Panel.calculator.temperatureOutput.Value = phaseChange.Convert(side2Panel.calculator.temperatureOutput.SelectedTemperatureType);
                    else
                        side2Panel.calculator.temperatureOutput.Value = inlet2.Convert(side2Panel.calculator.temperatureOutput.SelectedTemperatureType);
                }

                // Vapor fraction messages are refreshed after the hot side flags are set.
                side1Panel.UpdateVaporFractionMessages();
                side2Panel.UpdateVaporFractionMessages();

                // In batch mode an empty outlet field on the batch side gets a message.
                if (RunType == RunType.Batch)
                {
                    ExchangerParameters parameters = batchState.CurrentInput;

                    if (parameters.Side == HeatExchangerSide.Side1 && form.InletTempControl.Text.Length == 0)
                        form.InletTempControl.ShowError(StringTable.GetText2(48277));
                    else if (parameters.Side == HeatExchangerSide.Side2 && form.WallTempControl.Text.Length == 0)
                        form.WallTempControl.ShowError(StringTable.GetText2(48277));
                }

                // Profiles are built only when all four temperatures exist. Otherwise the result
                // is null.
                if (inlet1 != null && outlet1 != null && inlet2 != null && outlet2 != null)
                {
                    string steamMessage = Labels.SteamSideMessage;

                    // A steam side that is the cold side gets a message on its result view. In any
                    // other case the message is hidden on both views.
                    if (ActiveSide == HeatExchangerSide.Side2 && isSteam1)
                    {
                        form.PrimaryResultView.ShowError(steamMessage);
                    }
                    else if (ActiveSide == HeatExchangerSide.Side1 && isSteam2)
                    {
                        form.OutletResultView.ShowError(steamMessage);
                    }
                    else
                    {
                        form.PrimaryResultView.HideError(steamMessage);
                        form.OutletResultView.HideError(steamMessage);
                    }

                    // The result object carries this presenter, the flow direction and the unit
                    // system's default temperature unit.
                    results = new CalculationResult(this, form.FlowDirection, form.SelectedUnitSystem.DefaultTemperature);
                    double firstDuty = 0d;
                    double secondDuty = 0d;

                    try
                    {
                        // Returns one list of profile points per side, index 0 for side 1 and
                        // index 1 for side 2, along with each side's duty. A null return leaves
                        // the inputs untouched.
                        List<HeatSetting>[] profiles = HostPanel.CalculateProfiles(results, out firstDuty, out secondDuty);

                        if (profiles != null)
                        {
                            HeatSetting[] firstProfile = profiles[0].ToArray();
                            HeatSetting[] secondProfile = profiles[1].ToArray();
                            // The first point holds the side's inlet and the last point holds its
                            // outlet. An empty list makes the index -1, so indexing throws and the
                            // outer catch reports the error.
                            int firstLast = firstProfile.Length - 1;
                            int secondLast = secondProfile.Length - 1;

                            // In counter-current flow the cold side's profile runs opposite to the
                            // hot side's, so its first inlet and last outlet are exchanged to put
                            // them in flow order.
                            if (activeSide != HeatExchangerSide.Side1 && form.FlowDirection == FlowDirectionFluid.CounterCurrent)
                            {
                                double swap = firstProfile[0].HeatInput.Inlet;
                                firstProfile[0].HeatInput.Inlet = firstProfile[firstLast].HeatInput.Outlet;
                                firstProfile[firstLast].HeatInput.Outlet = swap;
                            }

                            if (activeSide == HeatExchangerSide.Side1 && form.FlowDirection == FlowDirectionFluid.CounterCurrent)
                            {
                                double swap = secondProfile[0].HeatInput.Inlet;
                                secondProfile[0].HeatInput.Inlet = secondProfile[secondLast].HeatInput.Outlet;
                                secondProfile[secondLast].HeatInput.Outlet = swap;
                            }

                            // Only when a profile end differs from the current temperature are
                            // derived values replaced, and only those not given by the user. The
                            // temperature objects are changed in place, and both panels are then
                            // refreshed.
                            if (inlet1 != new Temperature(results.TemperatureUnit, firstProfile[0].HeatInput.Inlet) ||
                                outlet1 != new Temperature(results.TemperatureUnit, firstProfile[firstLast].HeatInput.Outlet) ||
                                inlet2 != new Temperature(results.TemperatureUnit, secondProfile[0].HeatInput.Inlet) ||
                                outlet2 != new Temperature(results.TemperatureUnit, secondProfile[secondLast].HeatInput.Outlet))
                            {
                                if (!inlet1Known)
                                {
                                    inlet1.MeasurementUOM = results.TemperatureUnit;
                                    inlet1.Value = firstProfile[0].HeatInput.Inlet;
                                }

                                if (!outlet1Known)
                                {
                                    outlet1.MeasurementUOM = results.TemperatureUnit;
                                    outlet1.Value = firstProfile[firstLast].HeatInput.Outlet;
                                }

                                if (!inlet2Known)
                                {
                                    inlet2.MeasurementUOM = results.TemperatureUnit;
                                    inlet2.Value = secondProfile[0].HeatInput.Inlet;
                                }

                                if (!outlet2Known)
                                {
                                    outlet2.MeasurementUOM = results.TemperatureUnit;
                                    outlet2.Value = secondProfile[secondLast].HeatInput.Outlet;
                                }

                                // The Known flags are unchanged, so the panels still treat these
                                // profile values as derived.
                                side1Panel.SetState(inlet1, outlet1, phase1.Value, flow1, vaporIn1, vaporOut1, inlet1Known, outlet1Known, phase1.HasValue, flow1Known, vaporIn1Known, vaporOut1Known);
                                side2Panel.SetState(inlet2, outlet2, phase2.Value, flow2, vaporIn2, vaporOut2, inlet2Known, outlet2Known, phase2.HasValue, flow2Known, vaporIn2Known, vaporOut2Known);
                            }
                        }
                    }
                    catch (ConvergenceException)
                    {
                        // Failure to converge is shown as a temperature cross on the user-entered
                        // fields.
                        ShowTemperatureWarnings(true);
                    }
                    catch (HeatImbalanceDetectedException)
                    {
                        // A detected imbalance marks the derived (non-user) temperature fields of
                        // the hot side that hold text.
                        if (activeSide == HeatExchangerSide.Side1)
                        {
                            if (form.OutletTempControl.Text.Length > 0 && !form.OutletTempControl.IsUserDefined)
                                form.OutletTempControl.ShowError(StringTable.GetText2(48306));

                            if (form.InletTempControl.Text.Length > 0 && !form.InletTempControl.IsUserDefined)
                                form.InletTempControl.ShowError(StringTable.GetText2(48306));
                        }

                        if (activeSide == HeatExchangerSide.Side2)
                        {
                            if (form.FoulingTempControl.Text.Length > 0 && !form.FoulingTempControl.IsUserDefined)
                                form.FoulingTempControl.ShowError(StringTable.GetText2(48306));

                            if (form.WallTempControl.Text.Length > 0 && !form.WallTempControl.IsUserDefined)
                                form.WallTempControl.ShowError(StringTable.GetText2(48306));
                        }
                    }
                    catch (HeatImbalanceException)
                    {
                        // A plain imbalance marks the derived temperature fields of every side
                        // that is not the hot one. Both sides are marked when the side is
                        // indeterminate.
                        if (activeSide != HeatExchangerSide.Side1)
                        {
                            if (form.OutletTempControl.Text.Length > 0 && !form.OutletTempControl.IsUserDefined)
                                form.OutletTempControl.ShowError(StringTable.GetText2(48306));

                            if (form.InletTempControl.Text.Length > 0 && !form.InletTempControl.IsUserDefined)
                                form.InletTempControl.ShowError(StringTable.GetText2(48306));
                        }

                        if (activeSide != HeatExchangerSide.Side2)
                        {
                            if (form.FoulingTempControl.Text.Length > 0 && !form.FoulingTempControl.IsUserDefined)
                                form.FoulingTempControl.ShowError(StringTable.GetText2(48306));

                            if (form.WallTempControl.Text.Length > 0 && !form.WallTempControl.IsUserDefined)
                                form.WallTempControl.ShowError(StringTable.GetText2(48306));
                        }
                    }
                }
                else
                {
                    results = null;
                }
            }
            catch (Exception exception)
            {
                // Any other failure is reported with the form's displayed number in the message,
                // and the result is null.
                ErrorReporter.Report(exception, string.Format(StringTable.GetText2(48331), form.DisplayedNumber));
                results = null;
            }
        }
        finally
        {
            // Always runs, including after early returns. The panels' handlers are reattached, and
            // the heat unit handlers are too if they had been removed.
            AttachHandlers(false);
        }

        // Reached only when the run got past every early return.
        UpdatePanelColors();
        return results;
    }

    /// <summary>
    /// Both sides add to one shared CancelEventArgs, so a cancel from either side makes the method
    /// return false.
    /// </summary>
    public bool ValidateInputs()
    {
        CancelEventArgs args = new CancelEventArgs(false);

        side1Panel.ValidateInputs(args);
        side2Panel.ValidateInputs(args);

        return !args.Cancel;
    }

    /// <summary>
    /// Each side panel's state change reruns the full calculation.
    /// </summary>
    private void OnSide1StateChanged(object sender, EventArgs e)
    {
        Calculate();
    }

    private void OnSide2StateChanged(object sender, EventArgs e)
    {
        Calculate();
    }
}
