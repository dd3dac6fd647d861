/*
 * Drives a two-sided heat-exchanger input form: it connects two HeatExchangerPanel2 side panels, a
 * FluidInputDialog for batch runs and the heat-duty field of a ModelSelectionForm, and
 * recalculates whenever one of them changes. Side-panel value changes, heat-duty validation and
 * batch confirmation all go through RaiseResultChanged into Calculate. Calculate detaches its
 * control handlers, gathers each side's temperatures, flows and vapor fractions, balances them
 * with HeatExchangerBalance, writes derived values back, maps balance failures to field errors,
 * builds a CalculationResult with temperature profiles, and then reattaches the handlers. The hot
 * side found by the balance is kept in ActiveSide and decides which fields get errors, how the
 * side colors are set and which panel holds each side radio button. Static polynomial correlations
 * convert between a saturation temperature and a gauge pressure for steam sides.
 */
using Fluids;
using HeatBalance.Exceptions;
using Measurements;
using Measurements.UnitSystems;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class HeatExchangerPanel
{
    #region Private Fields
    /// <summary>
    /// True while the heat-duty converter's ValueApplied and ValueValidating handlers are
    /// subscribed; AttachHandlers and DetachHandlers use it so the two handlers are never added
    /// twice or removed when absent.
    /// </summary>
    private bool handlersAttached;
    internal FluidInputDialog Batch;
    /// <summary>
    /// Side found to be hot by the last balance in Calculate, written through the out parameter of
    /// ValidateExchangerState or, in batch mode, from the dialog's side; it stays at its default
    /// until Calculate first sets it.
    /// </summary>
    internal Common.HeatExchangerSide ActiveSide;
    private Common.RunType runType;
    internal HeatExchangerPanel2 SideOnePanel;
    internal HeatExchangerPanel2 SideTwoPanel;
    /// <summary>
    /// Host form whose controls this class reads and writes; it is null only when the protected
    /// constructor is used.
    /// </summary>
    private ModelSelectionForm formHxSizing;
    /// <summary>
    /// Holds at most one subscriber, because the ResultChanged add accessor assigns instead of
    /// combining delegates.
    /// </summary>
    private EventHandler<CalculationResult> resultChanged;

    /// <summary>
    /// Twelve coefficients of a polynomial in degrees Fahrenheit, index i multiplying the
    /// temperature to the power i; TemperatureToPressure uses this table for temperatures below 340
    /// °F.
    /// </summary>
    private static double[] lowRangeCoefficients = new double[] { -0.00749164733, 0.0038985087, -8.81870095e-05, 2.48219198e-06, -2.41370829e-08, 2.01536368e-10, -8.34028092e-13, 2.29605568e-15, -2.92036308e-18, -1.30291244e-21, 7.9638717e-24, -6.44719168e-27 };
    /// <summary>
    /// Same layout as lowRangeCoefficients; used by TemperatureToPressure at 340 °F and above.
    /// </summary>
    private static double[] highRangeCoefficients = new double[] { -93.5741941, 3.99761696, -0.0738719658, 0.000782114145, -5.26802337e-06, 2.38295847e-08, -7.38301804e-11, 1.57610725e-13, -2.27686544e-16, 2.12471163e-19, -1.15559708e-22, 2.78270784e-26 };
    #endregion

    #region Constructors
    /// <summary>
    /// Leaves every field at its default, so formHxSizing is null and the ResultChanged add
    /// accessor skips its immediate recalculation.
    /// </summary>
    protected HeatExchangerPanel()
    {
    }

    /// <summary>
    /// Wires the form's controls into two side panels and a batch dialog. The order matters:
    /// formHxSizing must be set before ApplyColors reads the form's panels, and runType is set to
    /// Optimization before SetBatchVisibility(false), which hides the batch link and shows the
    /// heat-duty label and converter. The side panels' ValueChanged handlers are added last, so no
    /// recalculation runs while construction is still in progress.
    /// </summary>
    public HeatExchangerPanel(ModelSelectionForm form)
    {
        this.formHxSizing = form;

        // Side one gets the side-one radio button, the SI units radio and the operating-pressure
        // converter; side two is given the multi-mode and single-mode radios and the
        // discharge-pressure converter in the same argument positions.
        this.SideOnePanel = new HeatExchangerPanel2(this, Common.HeatExchangerSide.Side1,
                form.SideOneRadioButton, form.siUnitsRadio, form.sideOneFluidSelector, form.sideOneFlowSelector,
                form.fluidHelpLink, form.SideOneFlowsControl, form.sideOneOutletTemp, form.sideOneInletTemp,
                form.operatingPressureConverter);
        this.SideTwoPanel = new HeatExchangerPanel2(this, Common.HeatExchangerSide.Side2,
                form.multiModeRadio, form.singleModeRadio, form.sideTwoFluidSelector, form.sideTwoFlowSelector,
                form.materialHelpLink, form.SideTwoFlowsControl, form.sideTwoOutletTemp, form.sideTwoInletTemp,
                form.dischargePressure);

        form.primaryLinkLabel.LinkClicked +=
                new LinkLabelLinkClickedEventHandler(this.OnPrimaryLinkClicked);
        // Both radios share a single handler that keeps exactly one of them checked.
        form.sideOneRadio.CheckedChanged += new EventHandler(this.OnSideRadioCheckedChanged);
        form.sideTwoRadio.CheckedChanged += new EventHandler(this.OnSideRadioCheckedChanged);

        // Starts with side one in the accent color and side two highlighted, which matches what
        // ApplySideColorScheme does for Side1 or Indeterminate.
        this.ApplyColors(CredentialHelpers.AccentColor, CredentialHelpers.HighlightColor);

        this.Batch = new FluidInputDialog();
        this.Batch.Calculated += new EventHandler(this.OnBatchCalculated);
        // A change in the batch dialog's dirty state is forwarded straight to the form's
        // selection-changed handler, not to this class.
        this.Batch.DirtyChanged += new EventHandler(form.HandleSelectionChanged);

        this.runType = Common.RunType.Optimization;
        this.SetBatchVisibility(false);

        this.SideOnePanel.ValueChanged += new EventHandler(this.OnSideOneValueChanged);
        this.SideTwoPanel.ValueChanged += new EventHandler(this.OnSideTwoValueChanged);
    }
    #endregion

    #region Events
    /// <summary>
    /// The add accessor replaces any stored handler with the new one and, when a form is present,
    /// recalculates at once, so the new subscriber receives a current result straight away. The
    /// remove accessor clears the handler whatever delegate is passed in.
    /// </summary>
    public event EventHandler<CalculationResult> ResultChanged
    {
        add
        {
            this.resultChanged = value;
            if (this.formHxSizing != null)
            {
                this.RaiseResultChanged();
            }
        }
        remove
        {
            this.resultChanged = null;
        }
    }
    #endregion

    #region Getter and Setter Methods
    /// <summary>
    /// Wraps the heat duty shown on the form together with a flag telling whether it counts as user
    /// input. The flag is set only when the converter is user-defined, is not read-only, and either
    /// has text or holds a value different from its OpenValue, so a blank field that still holds
    /// the open value is not treated as input.
    /// </summary>
    public PhaseInput<HeatUnit> UserHeatUnit
    {
        get
        {
            HeatUnit heatUnit = this.formHxSizing.heatDutyConverter.SelectedHeatUnit;
            bool isEnabled = this.formHxSizing.heatDutyConverter.IsUserDefined
                && !this.formHxSizing.heatDutyConverter.ReadOnly
                && (this.formHxSizing.heatDutyConverter.Text.Length > 0
                    || this.formHxSizing.heatDutyConverter.Value != this.formHxSizing.heatDutyConverter.OpenValue);
            return new PhaseInput<HeatUnit>(heatUnit, isEnabled);
        }
    }

    /// <summary>
    /// Reads ActiveSide, so it reflects the hot side from the latest Calculate run or the batch
    /// side that run set.
    /// </summary>
    public Common.HeatExchangerSide CurrentSide
    {
        get { return this.ActiveSide; }
    }

    /// <summary>
    /// Assigning the current mode again does nothing; a real change toggles the batch link and
    /// hides or shows the heat-duty field through SetBatchVisibility.
    /// </summary>
    public Common.RunType RunMode
    {
        get { return this.runType; }
        set
        {
            if (this.runType != value)
            {
                this.runType = value;
                this.SetBatchVisibility(this.runType == Common.RunType.Batch);
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Closes the batch dialog's drop-down through its CloseIconControl view, then asks each side
    /// panel to close its host.
    /// </summary>
    public void CloseBatchAndReset()
    {
        ((CloseIconControl)this.Batch).DropDown.Close();
        this.SideOnePanel.CloseHost();
        this.SideTwoPanel.CloseHost();
    }

    /// <summary>
    /// Restores the form from a saved model: it selects the side radio for the intended use, loads
    /// the heat duty, loads both side panels and copies the batch settings into the dialog.
    /// SideInputs must hold at least two entries, index 0 for side one and index 1 for side two.
    /// </summary>
    public void LoadProcessData(ExchangerModel model)
    {
        // Heating selects the side-one radio; every other intended use selects side two, and the
        // radio handler unchecks the other button.
        if (model.IntendedUse == Common.IntendedUse.Heating)
        {
            this.formHxSizing.sideOneRadio.Checked = true;
        }
        else
        {
            this.formHxSizing.sideTwoRadio.Checked = true;
        }

        // With a stored duty the converter gets both value and unit and is marked user-defined;
        // without one it is blanked and keeps only the unit, marked as computed, so Calculate may
        // fill it later.
        if (model.HasHeatDuty)
        {
            this.formHxSizing.heatDutyConverter.SelectedItem = model.HeatDuty;
            this.formHxSizing.heatDutyConverter.IsUserDefined = true;
        }
        else
        {
            this.formHxSizing.heatDutyConverter.Text = string.Empty;
            this.formHxSizing.heatDutyConverter.SelectedHeatUnitType = model.HeatDuty.MeasurementUOM;
            this.formHxSizing.heatDutyConverter.IsUserDefined = false;
        }

        this.SideOnePanel.LoadState(model.SideInputs[0], this.formHxSizing.UnitSystemSetting);
        this.SideTwoPanel.LoadState(model.SideInputs[1], this.formHxSizing.UnitSystemSetting);

        // Only side, capacity and duration are carried from the model into the batch dialog.
        ExchangerParameters conditions = new ExchangerParameters();
        conditions.Side = model.BatchSide;
        conditions.Volume = model.BatchCapacity;
        conditions.Time = model.BatchDuration;
        this.Batch.LoadInput(conditions);
    }

    /// <summary>
    /// Switches both side panels, the heat-duty unit and the batch dialog's defaults to the given
    /// unit system.
    /// </summary>
    public void ApplyUnitSystem(UnitSystem unitSystem)
    {
        this.SideOnePanel.ApplyUnitSystem(unitSystem);
        this.SideTwoPanel.ApplyUnitSystem(unitSystem);
        this.formHxSizing.heatDutyConverter.SelectedHeatUnitType = unitSystem.DefaultHeatUnit;
        this.Batch.ApplyUnitDefaults(unitSystem);
    }

    /// <summary>
    /// Checks whether the hot stream stays hotter than the cold stream at both ends of the
    /// exchanger for the current flow direction, then shows or hides the shared message through
    /// ShowFieldMessages. A pair is compared only when both of its temperatures are present, and
    /// equal values count as a conflict. For example, co-current with Side1 hot and starts of 100
    /// and 120 sets the error, since 100 &lt;= 120. Flow directions other than CoCurrent and
    /// CounterCurrent leave hasError false, which clears the messages.
    /// </summary>
    public void ValidateTemperatures(Temperature sideOneStart, Temperature sideTwoStart, Temperature sideOneEnd, Temperature sideTwoEnd, Common.HeatExchangerSide hotSide)
    {
        bool hasError = false;

        // In co-current flow both streams enter at the same end, so starts are compared with
        // starts and ends with ends.
        if (this.formHxSizing.FlowDirection == Common.FlowDirectionFluid.CoCurrent)
        {
            if (hotSide == Common.HeatExchangerSide.Side1)
            {
                if (sideOneEnd != null && sideTwoEnd != null)
                {
                    hasError |= sideOneEnd <= sideTwoEnd;
                }
                if (sideOneStart != null && sideTwoStart != null)
                {
                    hasError |= sideOneStart <= sideTwoStart;
                }
            }
            else
            {
                if (sideOneEnd != null && sideTwoEnd != null)
                {
                    hasError |= sideTwoEnd <= sideOneEnd;
                }
                if (sideOneStart != null && sideTwoStart != null)
                {
                    hasError |= sideTwoStart <= sideOneStart;
                }
            }
        }
        else if (this.formHxSizing.FlowDirection == Common.FlowDirectionFluid.CounterCurrent)
        {
            if (hotSide == Common.HeatExchangerSide.Side1)
            {
                if (sideOneStart != null && sideTwoEnd != null)
                {
                    hasError |= sideOneStart <= sideTwoEnd;
                }
                if (sideOneEnd != null && sideTwoStart != null)
                {
                    hasError |= sideOneEnd <= sideTwoStart;
                }
            }
            else
            {
                if (sideTwoStart != null && sideOneEnd != null)
                {
                    hasError |= sideTwoStart <= sideOneEnd;
                }
                if (sideTwoEnd != null && sideOneStart != null)
                {
                    hasError |= sideTwoEnd <= sideOneStart;
                }
            }
        }

        this.ShowFieldMessages(hasError);
    }

    /// <summary>
    /// With an error, the message is put only on fields the user typed into, that is fields with
    /// text that are user-defined, so computed values are never flagged. Without an error, the same
    /// message is removed from all seven fields whatever their state.
    /// </summary>
    public void ShowFieldMessages(bool hasError)
    {
        string message = Localizer.LocalizedText317;

        if (hasError)
        {
            if (this.formHxSizing.SideOneFlowsControl.Text.Length > 0 && this.formHxSizing.SideOneFlowsControl.IsUserDefined)
            {
                this.formHxSizing.SideOneFlowsControl.ShowError(message);
            }
            if (this.formHxSizing.SideTwoFlowsControl.Text.Length > 0 && this.formHxSizing.SideTwoFlowsControl.IsUserDefined)
            {
                this.formHxSizing.SideTwoFlowsControl.ShowError(message);
            }
            if (this.formHxSizing.sideOneOutletTemp.Text.Length > 0 && this.formHxSizing.sideOneOutletTemp.IsUserDefined)
            {
                this.formHxSizing.sideOneOutletTemp.ShowError(message);
            }
            if (this.formHxSizing.sideOneInletTemp.Text.Length > 0 && this.formHxSizing.sideOneInletTemp.IsUserDefined)
            {
                this.formHxSizing.sideOneInletTemp.ShowError(message);
            }
            if (this.formHxSizing.sideTwoOutletTemp.Text.Length > 0 && this.formHxSizing.sideTwoOutletTemp.IsUserDefined)
            {
                this.formHxSizing.sideTwoOutletTemp.ShowError(message);
            }
            if (this.formHxSizing.sideTwoInletTemp.Text.Length > 0 && this.formHxSizing.sideTwoInletTemp.IsUserDefined)
            {
                this.formHxSizing.sideTwoInletTemp.ShowError(message);
            }
            if (this.formHxSizing.heatDutyConverter.Text.Length > 0 && this.formHxSizing.heatDutyConverter.IsUserDefined)
            {
                this.formHxSizing.heatDutyConverter.ShowError(message);
            }
        }
        else
        {
            this.formHxSizing.SideOneFlowsControl.HideError(message);
            this.formHxSizing.SideTwoFlowsControl.HideError(message);
            this.formHxSizing.sideOneOutletTemp.HideError(message);
            this.formHxSizing.sideOneInletTemp.HideError(message);
            this.formHxSizing.sideTwoOutletTemp.HideError(message);
            this.formHxSizing.sideTwoInletTemp.HideError(message);
            this.formHxSizing.heatDutyConverter.HideError(message);
        }
    }

    /// <summary>
    /// Highlights the side that is not current: Side1 and Indeterminate keep side one in the accent
    /// color, while Side2 swaps the two colors.
    /// </summary>
    public void ApplySideColorScheme()
    {
        if (this.CurrentSide == Common.HeatExchangerSide.Side1 || this.CurrentSide == Common.HeatExchangerSide.Indeterminate)
        {
            this.ApplyColors(CredentialHelpers.AccentColor, CredentialHelpers.HighlightColor);
        }
        else
        {
            this.ApplyColors(CredentialHelpers.HighlightColor, CredentialHelpers.AccentColor);
        }
    }

    /// <summary>
    /// Paints both side panels, turns the labels of the highlighted panel white and passes the
    /// colors on to the form. Only one panel's labels are touched, side one taking priority through
    /// the else-if, and no label is set back to another color here, so labels turned white keep
    /// that color after the colors are swapped.
    /// </summary>
    public void ApplyColors(Color sideOneColor, Color sideTwoColor)
    {
        this.formHxSizing.sideOnePanel.BackColor = sideOneColor;
        this.formHxSizing.sideTwoPanel.BackColor = sideTwoColor;

        if (sideOneColor == CredentialHelpers.HighlightColor)
        {
            foreach (Control childControl in this.formHxSizing.sideOnePanel.Controls)
            {
                if (childControl is Label)
                {
                    childControl.ForeColor = Color.White;
                }
            }
        }
        else if (sideTwoColor == CredentialHelpers.HighlightColor)
        {
            foreach (Control childControl in this.formHxSizing.sideTwoPanel.Controls)
            {
                if (childControl is Label)
                {
                    childControl.ForeColor = Color.White;
                }
            }
        }

        this.formHxSizing.ApplyColorScheme(sideOneColor, sideTwoColor);
    }

    /// <summary>
    /// Writes each side's fluid number only when that side's selected fluid is a CustomFluid or an
    /// IMultiCompFluid; other fluids, and a null selection, for which both type tests are false,
    /// are left unchanged.
    /// </summary>
    public void SetFluidNumbers(int fluidNumberSide1, int fluidNumberSide2)
    {
        if (this.formHxSizing.sideOneFluidSelector.SelectedFluid is CustomFluid)
        {
            this.formHxSizing.sideOneFluidSelector.SelectedFluid.FluidNumber = fluidNumberSide1;
        }
        else if (this.formHxSizing.sideOneFluidSelector.SelectedFluid is IMultiCompFluid)
        {
            this.formHxSizing.sideOneFluidSelector.SelectedFluid.FluidNumber = fluidNumberSide1;
        }

        if (this.formHxSizing.sideTwoFluidSelector.SelectedFluid is CustomFluid)
        {
            this.formHxSizing.sideTwoFluidSelector.SelectedFluid.FluidNumber = fluidNumberSide2;
        }
        else if (this.formHxSizing.sideTwoFluidSelector.SelectedFluid is IMultiCompFluid)
        {
            this.formHxSizing.sideTwoFluidSelector.SelectedFluid.FluidNumber = fluidNumberSide2;
        }
    }

    /// <summary>
    /// Clears both side panels and the heat-duty text; the default color and font are restored only
    /// while the converter is editable, so a read-only converter keeps its styling.
    /// </summary>
    public void ResetBatchDisplay()
    {
        this.SideOnePanel.ResetInputs();
        this.SideTwoPanel.ResetInputs();

        if (((ControlBase)this.formHxSizing.heatDutyConverter).IsEditable)
        {
            this.formHxSizing.heatDutyConverter.ForeColor = Control.DefaultForeColor;
            this.formHxSizing.heatDutyConverter.Font = Control.DefaultFont;
        }
        this.formHxSizing.heatDutyConverter.Text = string.Empty;
    }

    /// <summary>
    /// Moves the two side radio buttons between the side panels so that sideOneRadio sits in the
    /// panel of the given side: Side1 puts each radio in its own panel, Side2 swaps them. The
    /// Contains test skips the move when the layout is already correct, and Indeterminate changes
    /// nothing.
    /// </summary>
    public void ShowSideControls(Common.HeatExchangerSide side)
    {
        if (side == Common.HeatExchangerSide.Side1)
        {
            if (!this.formHxSizing.sideOnePanel.Controls.Contains(this.formHxSizing.sideOneRadio))
            {
                // Each radio is removed from its current panel before being added to the other
                // one.
                this.formHxSizing.sideTwoPanel.Controls.Remove(this.formHxSizing.sideOneRadio);
                this.formHxSizing.sideOnePanel.Controls.Remove(this.formHxSizing.sideTwoRadio);
                this.formHxSizing.sideTwoPanel.Controls.Add(this.formHxSizing.sideTwoRadio);
                this.formHxSizing.sideOnePanel.Controls.Add(this.formHxSizing.sideOneRadio);
            }
        }
        else if (side == Common.HeatExchangerSide.Side2 && !this.formHxSizing.sideTwoPanel.Controls.Contains(this.formHxSizing.sideOneRadio))
        {
            this.formHxSizing.sideOnePanel.Controls.Remove(this.formHxSizing.sideOneRadio);
            this.formHxSizing.sideTwoPanel.Controls.Remove(this.formHxSizing.sideTwoRadio);
            this.formHxSizing.sideOnePanel.Controls.Add(this.formHxSizing.sideTwoRadio);
            this.formHxSizing.sideTwoPanel.Controls.Add(this.formHxSizing.sideOneRadio);
        }
    }

    /// <summary>
    /// Unlike SetBatchVisibility, this only ever shows the link in batch mode and does not touch
    /// the heat-duty field or open the dialog.
    /// </summary>
    public void SetLinkVisibility(bool visible)
    {
        this.formHxSizing.primaryLinkLabel.Visible = visible && this.runType == Common.RunType.Batch;
    }

    /// <summary>
    /// Shows or hides the batch link and shows the heat-duty label and converter when the link is
    /// hidden, and hides them when it is shown. The batch drop-down is opened only when the link is
    /// made visible in batch mode while the selected tab is the page looked up by a string-table
    /// key; before it opens, the dialog is given both sides' current fluids.
    /// </summary>
    public void SetBatchVisibility(bool visible)
    {
        this.formHxSizing.primaryLinkLabel.Visible = visible;

        if (visible && this.runType == Common.RunType.Batch)
        {
            if (this.formHxSizing.conversionTabs.SelectedTab.Equals(this.formHxSizing.conversionTabs.TabPages[StringTable.GetString(26565)]))
            {
                this.Batch.FirstFluid = this.formHxSizing.sideOneFluidSelector.SelectedFluid;
                this.Batch.SecondFluid = this.formHxSizing.sideTwoFluidSelector.SelectedFluid;
                this.Batch.ShowDropDown(this.formHxSizing.primaryLinkLabel);
            }
        }

        this.formHxSizing.TwentyThirdLabel.Visible = !visible;
        this.formHxSizing.heatDutyConverter.Visible = !visible;
    }

    /// <summary>
    /// Sets the same dirty flag on the batch dialog, when one exists, and on both sides' flash
    /// panels.
    /// </summary>
    public void SetSideFlag(bool flag)
    {
        if (this.Batch != null)
        {
            this.Batch.IsDirty = flag;
        }
        this.SideOnePanel.flashPanel.IsDirty = flag;
        this.SideTwoPanel.flashPanel.IsDirty = flag;
    }

    /// <summary>
    /// Handler for the heat-duty converter's ValueValidating event; it recalculates and never sets
    /// Cancel, so validation cannot be blocked from here.
    /// </summary>
    public void OnValidating(object sender, CancelEventArgs e)
    {
        this.RaiseResultChanged();
    }

    /// <summary>
    /// Unsubscribes both side panels every time, but removes the heat-duty handlers only when
    /// handlersAttached says they are present. The return value is true only if those handlers were
    /// removed by this call.
    /// </summary>
    public bool DetachHandlers()
    {
        bool detached = false;
        this.SideOnePanel.UnsubscribeHandlers();
        this.SideTwoPanel.UnsubscribeHandlers();

        if (this.handlersAttached)
        {
            this.formHxSizing.heatDutyConverter.ValueApplied -= new EventHandler(this.OnHeatDutySelectionChanged);
            this.formHxSizing.heatDutyConverter.ValueValidating -= new CancelEventHandler(this.OnValidating);
            this.handlersAttached = false;
            detached = true;
        }
        return detached;
    }

    /// <summary>
    /// Resubscribes both side panels every time and adds the heat-duty handlers only when they are
    /// not yet attached, returning true only in that case. The applied value is set to the entered
    /// value after ValueApplied is hooked and before ValueValidating is hooked.
    /// </summary>
    public bool AttachHandlers(bool initial = true)
    {
        bool attached = false;
        this.SideOnePanel.SubscribeHandlers();
        this.SideTwoPanel.SubscribeHandlers();

        if (!this.handlersAttached)
        {
            this.formHxSizing.heatDutyConverter.ValueApplied += new EventHandler(this.OnHeatDutySelectionChanged);
            this.formHxSizing.heatDutyConverter.AppliedValue = this.formHxSizing.heatDutyConverter.EnteredValue;
            this.formHxSizing.heatDutyConverter.ValueValidating += new CancelEventHandler(this.OnValidating);
            this.handlersAttached = true;
            attached = true;
        }
        return attached;
    }

    /// <summary>
    /// Converts a temperature to a gauge pressure with a polynomial in degrees Fahrenheit, choosing
    /// the table by range and then subtracting 14.695 before tagging the result as psig.
    /// Application.DoEvents first processes pending window messages, so other UI handlers may run
    /// before the conversion.
    /// </summary>
    public static Pressure TemperatureToPressure(Temperature temperature)
    {
        Application.DoEvents();
        double fahrenheit = temperature.Convert(TemperatureType.Fahrenheit);
        double pressure;
        // Exactly 340 °F and above goes to the high-range table.
        if (fahrenheit < 340d)
        {
            pressure = EvaluatePolynomial(lowRangeCoefficients, fahrenheit);
        }
        else
        {
            pressure = EvaluatePolynomial(highRangeCoefficients, fahrenheit);
        }
        pressure -= 14.695;
        return new Pressure(PressureType.PoundPerSquareInchGauge, pressure);
    }

    /// <summary>
    /// Reverse of TemperatureToPressure: the gauge pressure is shifted back by 14.695 and its
    /// natural logarithm is fed into a fifth-degree polynomial that gives degrees Fahrenheit.
    /// Math.Log returns negative infinity for zero and NaN for a negative argument, so a gauge
    /// pressure at or below -14.695 produces no finite temperature.
    /// </summary>
    public static Temperature PressureToTemperature(Pressure pressure)
    {
        Application.DoEvents();
        double absolutePressure = pressure.Convert(PressureType.PoundPerSquareInchGauge) + 14.695;
        double logPressure = Math.Log(absolutePressure);
        double fahrenheit = 101.7092739
            + 33.46109406 * logPressure
            + 2.250457307 * Math.Pow(logPressure, 2d)
            + 0.1891662041 * Math.Pow(logPressure, 3d)
            + 0.002115951741 * Math.Pow(logPressure, 4d)
            + 0.002371675301 * Math.Pow(logPressure, 5d);
        return new Temperature(TemperatureType.Fahrenheit, fahrenheit);
    }

    /// <summary>
    /// Recalculates and hands the result, which may be null, to the single subscriber with the form
    /// as sender; the form's super-option visibility is refreshed whether or not anyone is
    /// subscribed.
    /// </summary>
    public void RaiseResultChanged()
    {
        CalculationResult result = this.Calculate();
        if (this.resultChanged != null)
        {
            this.resultChanged(this.formHxSizing, result);
        }
        this.formHxSizing.UpdateSuperOptionVisibility();
    }

    /// <summary>
    /// Gathers both sides' values, solves the heat balance, writes derived values and error marks
    /// back to the form, and returns a CalculationResult. It returns null when a fluid is missing,
    /// when a side fails to calculate or validate, or when an unexpected exception is caught. A
    /// result is built only when all four temperatures are known after balancing. The early returns
    /// leave through the finally block, so handlers are reattached, but they skip
    /// ApplySideColorScheme.
    /// </summary>
    public CalculationResult Calculate()
    {
        Temperature sideOneStart = null;
        Temperature sideOneEnd = null;
        Temperature sideTwoStart = null;
        Temperature sideTwoEnd = null;
        IFlow sideOneFlow = null;
        IFlow sideTwoFlow = null;
        VaporFraction sideOneVaporIn = null;
        VaporFraction sideOneVaporOut = null;
        VaporFraction sideTwoVaporIn = null;
        VaporFraction sideTwoVaporOut = null;
        HeatUnit heatDuty = null;
        PhaseInput<Pressure> sideOnePressure;
        PhaseInput<Pressure> sideTwoPressure;
        PhaseInput<Temperature> sideOnePhaseTemperature;
        PhaseInput<Temperature> sideTwoPhaseTemperature;
        bool sideOneStartFixed = false;
        bool sideOneEndFixed = false;
        bool sideTwoStartFixed = false;
        bool sideTwoEndFixed = false;
        bool sideOneVaporInKnown = false;
        bool sideOneVaporOutKnown = false;
        bool sideOneFlowKnown = false;
        bool sideOneStartKnown = false;
        bool sideOneEndKnown = false;
        bool sideTwoVaporInKnown = false;
        bool sideTwoVaporOutKnown = false;
        bool sideTwoFlowKnown = false;
        bool sideTwoStartKnown = false;
        bool sideTwoEndKnown = false;
        bool heatDutyKnown = false;
        bool isSideOneSteam = false;
        bool isSideTwoSteam = false;
        CalculationResult result = null;

        // Detaching first means the heat-duty values written below cannot raise ValueValidating
        // into OnValidating and start Calculate again.
        this.DetachHandlers();
        try
        {
            try
            {
                Fluid sideOneFluid = this.SideOnePanel.SelectedFluid;
                Fluid sideTwoFluid = this.SideTwoPanel.SelectedFluid;
                if (sideOneFluid == null || sideTwoFluid == null)
                {
                    return null;
                }

                isSideOneSteam = sideOneFluid.IsFluidHackSteam;
                isSideTwoSteam = sideTwoFluid.IsFluidHackSteam;

                // In batch mode the dialog is given the current fluids; otherwise the flow fields
                // are locked for steam sides and unlocked again for other sides.
                if (this.RunMode == Common.RunType.Batch)
                {
                    this.Batch.FirstFluid = this.formHxSizing.sideOneFluidSelector.SelectedFluid;
                    this.Batch.SecondFluid = this.formHxSizing.sideTwoFluidSelector.SelectedFluid;
                }
                else
                {
                    if (isSideOneSteam)
                    {
                        this.formHxSizing.SideOneFlowsControl.IsEditable = false;
                    }
                    else if (!((ControlBase)this.formHxSizing.SideOneFlowsControl).IsEditable)
                    {
                        this.formHxSizing.SideOneFlowsControl.IsEditable = true;
                        this.formHxSizing.SideOneFlowsControl.Text = string.Empty;
                    }

                    if (isSideTwoSteam)
                    {
                        this.formHxSizing.SideTwoFlowsControl.IsEditable = false;
                    }
                    else if (!((ControlBase)this.formHxSizing.SideTwoFlowsControl).IsEditable)
                    {
                        this.formHxSizing.SideTwoFlowsControl.IsEditable = true;
                        this.formHxSizing.SideTwoFlowsControl.Text = string.Empty;
                    }
                }

                // CalculateOutputs returns true on failure and fills all the out values; the fixed
                // flags mark temperatures that the panel treats as fixed.
                bool sideOneFailed = this.SideOnePanel.CalculateOutputs(out sideOneStart, out sideOneEnd, out sideOneFlow, out sideOneVaporIn, out sideOneVaporOut, out sideOnePressure, out sideOnePhaseTemperature, out sideOneStartFixed, out sideOneEndFixed);
                bool sideTwoFailed = this.SideTwoPanel.CalculateOutputs(out sideTwoStart, out sideTwoEnd, out sideTwoFlow, out sideTwoVaporIn, out sideTwoVaporOut, out sideTwoPressure, out sideTwoPhaseTemperature, out sideTwoStartFixed, out sideTwoEndFixed);
                if (sideOneFailed || sideTwoFailed)
                {
                    return null;
                }

                sideOneFailed = this.SideOnePanel.ValidateControls();
                sideTwoFailed = this.SideTwoPanel.ValidateControls();
                if (sideOneFailed || sideTwoFailed)
                {
                    return null;
                }

                // For a steam side the end temperature is copied from the start, since the stream
                // is treated as isothermal; the inlet field is marked user-defined and takes the
                // outlet text, and the pressure field is set from the saturation correlation. With
                // no start temperature the end is cleared and the inlet field gets the value
                // -9999.
                if (isSideOneSteam)
                {
                    this.formHxSizing.SideOneFlowsControl.SelectedItem = this.formHxSizing.UnitSystemSetting.DefaultMassFlow;
                    this.formHxSizing.sideOneInletTemp.IsUserDefined = true;
                    if (sideOneStart != null)
                    {
                        sideOneEnd = sideOneStart.Clone();
                        this.formHxSizing.sideOneInletTemp.SelectedTemperatureType = sideOneEnd.MeasurementUOM;
                        this.formHxSizing.sideOneInletTemp.Text = this.formHxSizing.sideOneOutletTemp.Text;
                        this.formHxSizing.operatingPressureConverter.Value = TemperatureToPressure(sideOneStart).Convert(this.formHxSizing.operatingPressureConverter.SelectedPressureType);
                    }
                    else
                    {
                        sideOneEnd = null;
                        this.formHxSizing.sideOneInletTemp.Value = -9999d;
                    }
                }

                if (isSideTwoSteam)
                {
                    this.formHxSizing.SideTwoFlowsControl.SelectedItem = this.formHxSizing.UnitSystemSetting.DefaultMassFlow;
                    this.formHxSizing.sideTwoInletTemp.IsUserDefined = true;
                    if (sideTwoStart != null)
                    {
                        sideTwoEnd = sideTwoStart.Clone();
                        this.formHxSizing.sideTwoInletTemp.SelectedTemperatureType = sideTwoEnd.MeasurementUOM;
                        this.formHxSizing.sideTwoInletTemp.Text = this.formHxSizing.sideTwoOutletTemp.Text;
                        this.formHxSizing.dischargePressure.Value = TemperatureToPressure(sideTwoStart).Convert(this.formHxSizing.dischargePressure.SelectedPressureType);
                    }
                    else
                    {
                        sideTwoEnd = null;
                        this.formHxSizing.sideTwoInletTemp.Value = -9999d;
                    }
                }

                // Heat duty takes part in the balance only when UserHeatUnit says it is user
                // input; otherwise it stays null for the balance to derive.
                if (this.UserHeatUnit.IsEnabled)
                {
                    heatDuty = this.UserHeatUnit.Value;
                }

                try
                {
                    // An unconfirmed batch dialog throws Underdefined, which the catch below turns
                    // into the missing-data message on every field; a confirmed one sets the batch
                    // side on both panels and as ActiveSide.
                    if (this.RunMode == Common.RunType.Batch)
                    {
                        if (!this.Batch.IsConfirmEnabled)
                        {
                            throw new HeatBalanceException(StringTable.GetString(8615), HeatBalanceExceptionReason.Underdefined);
                        }
                        ExchangerParameters conditions = this.Batch.CurrentInput;
                        this.SideOnePanel.SetSide(conditions.Side);
                        this.SideTwoPanel.SetSide(conditions.Side);
                        this.ActiveSide = conditions.Side;
                    }

                    // Fills in missing values by reference, writes the hot side into ActiveSide,
                    // and reports for each quantity whether it counts as known.
                    HeatExchangerBalance.ValidateExchangerState((IFluid)sideOneFluid, (IFluid)sideTwoFluid,
                            ref sideOneVaporIn, ref sideOneVaporOut, ref sideOneFlow, ref sideOneStart, ref sideOneEnd,
                            ref sideTwoVaporIn, ref sideTwoVaporOut, ref sideTwoFlow, ref sideTwoStart, ref sideTwoEnd,
                            ref heatDuty, out this.ActiveSide, this.formHxSizing.FlowDirection, this.RunMode,
                            out sideOneVaporInKnown, out sideOneVaporOutKnown, out sideOneFlowKnown, out sideOneStartKnown, out sideOneEndKnown,
                            out sideTwoVaporInKnown, out sideTwoVaporOutKnown, out sideTwoFlowKnown, out sideTwoStartKnown, out sideTwoEndKnown,
                            out heatDutyKnown);

                    // A temperature that its panel marked as fixed is passed on as not known. As a
                    // result it is blanked in back-calculation mode and may be overwritten from
                    // the profile further down.
                    if (sideOneStartFixed)
                    {
                        sideOneStartKnown = false;
                    }
                    if (sideOneEndFixed)
                    {
                        sideOneEndKnown = false;
                    }
                    if (sideTwoStartFixed)
                    {
                        sideTwoStartKnown = false;
                    }
                    if (sideTwoEndFixed)
                    {
                        sideTwoEndKnown = false;
                    }

                    this.SideOnePanel.DisplayValues(sideOneStart, sideOneEnd, sideOnePhaseTemperature.Value, sideOneFlow, sideOneVaporIn, sideOneVaporOut, sideOneStartKnown, sideOneEndKnown, sideOnePhaseTemperature.IsEnabled, sideOneFlowKnown, sideOneVaporInKnown, sideOneVaporOutKnown);
                    this.SideTwoPanel.DisplayValues(sideTwoStart, sideTwoEnd, sideTwoPhaseTemperature.Value, sideTwoFlow, sideTwoVaporIn, sideTwoVaporOut, sideTwoStartKnown, sideTwoEndKnown, sideTwoPhaseTemperature.IsEnabled, sideTwoFlowKnown, sideTwoVaporInKnown, sideTwoVaporOutKnown);

                    // In back-calculation every field whose value is not known after balancing is
                    // blanked, including vapor outputs and the phase temperature inputs that are
                    // not enabled.
                    if (this.RunMode == Common.RunType.BackCalculation)
                    {
                        if (!heatDutyKnown)
                        {
                            this.formHxSizing.heatDutyConverter.Text = string.Empty;
                        }
                        if (!sideOneStartKnown)
                        {
                            this.formHxSizing.sideOneOutletTemp.Text = string.Empty;
                        }
                        if (!sideOneEndKnown)
                        {
                            this.formHxSizing.sideOneInletTemp.Text = string.Empty;
                        }
                        if (!sideOneFlowKnown)
                        {
                            this.formHxSizing.SideOneFlowsControl.Text = string.Empty;
                        }
                        if (!sideTwoStartKnown)
                        {
                            this.formHxSizing.sideTwoOutletTemp.Text = string.Empty;
                        }
                        if (!sideTwoEndKnown)
                        {
                            this.formHxSizing.sideTwoInletTemp.Text = string.Empty;
                        }
                        if (!sideTwoFlowKnown)
                        {
                            this.formHxSizing.SideTwoFlowsControl.Text = string.Empty;
                        }
                        if (!sideOneVaporOutKnown)
                        {
                            this.SideOnePanel.flashPanel.vaporFractionOutput.Text = string.Empty;
                        }
                        if (!sideTwoVaporOutKnown)
                        {
                            this.SideTwoPanel.flashPanel.vaporFractionOutput.Text = string.Empty;
                        }
                        if (!sideOnePhaseTemperature.IsEnabled)
                        {
                            this.SideOnePanel.flashPanel.temperatureInput.Text = string.Empty;
                        }
                        if (!sideTwoPhaseTemperature.IsEnabled)
                        {
                            this.SideTwoPanel.flashPanel.temperatureInput.Text = string.Empty;
                        }
                    }
                    else if (!heatDutyKnown && !this.formHxSizing.heatDutyConverter.ContainsFocus && ((ControlBase)this.formHxSizing.heatDutyConverter).IsEditable)
                    {
                        if (heatDuty != null)
                        {
                            this.formHxSizing.heatDutyConverter.IsUserDefined = false;
                            this.formHxSizing.heatDutyConverter.Value = heatDuty.Convert(this.formHxSizing.heatDutyConverter.SelectedHeatUnitType);
                        }
                        else
                        {
                            this.formHxSizing.heatDutyConverter.Text = string.Empty;
                        }
                    }

                    // Old errors are cleared before the panels validate again, so only the current
                    // problems remain.
                    this.formHxSizing.SideOneFlowsControl.ClearErrors();
                    this.formHxSizing.SideTwoFlowsControl.ClearErrors();
                    this.formHxSizing.sideOneOutletTemp.ClearErrors();
                    this.formHxSizing.sideOneInletTemp.ClearErrors();
                    this.formHxSizing.sideTwoOutletTemp.ClearErrors();
                    this.formHxSizing.sideTwoInletTemp.ClearErrors();
                    this.formHxSizing.heatDutyConverter.ClearErrors();

                    sideOneFailed = this.SideOnePanel.ValidateControls();
                    sideTwoFailed = this.SideTwoPanel.ValidateControls();
                    if (sideOneFailed || sideTwoFailed)
                    {
                        return null;
                    }

                    // Places the radio buttons to match the hot side just found.
                    this.ShowSideControls(this.CurrentSide);
                }
                catch (HeatBalanceException ex)
                {
                    string equalMessage = StringTable.GetString(48574);
                    string coldMessage = StringTable.GetString(48653);
                    string hotMessage = StringTable.GetString(48693);

                    switch (ex.Reason)
                    {
                        // Cold-side errors go on side one when side one is not the current side,
                        // that is when side one is the cold side.
                        case HeatBalanceExceptionReason.ColdInletGreaterColdOutlet:
                            this.ShowTemperatureError(this.CurrentSide != Common.HeatExchangerSide.Side1, coldMessage);
                            break;
                        case HeatBalanceExceptionReason.ColdInletEqualColdOutlet:
                            this.ShowTemperatureError(this.CurrentSide != Common.HeatExchangerSide.Side1, equalMessage);
                            break;
                        // Hot-side errors go on side one when side one is the current side.
                        case HeatBalanceExceptionReason.HotInletLessHotOutlet:
                            this.ShowTemperatureError(this.CurrentSide == Common.HeatExchangerSide.Side1, hotMessage);
                            break;
                        case HeatBalanceExceptionReason.HotInletEqualHotOutlet:
                            this.ShowTemperatureError(this.CurrentSide == Common.HeatExchangerSide.Side1, equalMessage);
                            break;
                        // An imbalance is reported on the heat-duty field only, and the
                        // temperature and flow fields are cleared.
                        case HeatBalanceExceptionReason.HeatImbalance:
                            this.formHxSizing.heatDutyConverter.ShowError(ex.Message);
                            this.formHxSizing.SideOneFlowsControl.ClearErrors();
                            this.formHxSizing.SideTwoFlowsControl.ClearErrors();
                            this.formHxSizing.sideOneOutletTemp.ClearErrors();
                            this.formHxSizing.sideOneInletTemp.ClearErrors();
                            this.formHxSizing.sideTwoOutletTemp.ClearErrors();
                            this.formHxSizing.sideTwoInletTemp.ClearErrors();
                            break;
                        case HeatBalanceExceptionReason.HotSideIndeterminate:
                        case HeatBalanceExceptionReason.Underdefined:
                            this.ShowErrorOnAll(Localizer.LocalizedText336);
                            break;
                        case HeatBalanceExceptionReason.Overdefined:
                            this.ShowErrorOnAll(Localizer.LocalizedText204);
                            break;
                        // Steam sides get no flow error, since their flow fields are locked.
                        case HeatBalanceExceptionReason.FlowRateRequired:
                            if (isSideOneSteam)
                            {
                                this.formHxSizing.SideOneFlowsControl.ClearErrors();
                            }
                            else
                            {
                                this.formHxSizing.SideOneFlowsControl.ShowError(ex.Message);
                            }
                            if (isSideTwoSteam)
                            {
                                this.formHxSizing.SideTwoFlowsControl.ClearErrors();
                            }
                            else
                            {
                                this.formHxSizing.SideTwoFlowsControl.ShowError(ex.Message);
                            }
                            this.formHxSizing.sideOneOutletTemp.ClearErrors();
                            this.formHxSizing.sideOneInletTemp.ClearErrors();
                            this.formHxSizing.sideTwoOutletTemp.ClearErrors();
                            this.formHxSizing.sideTwoInletTemp.ClearErrors();
                            this.formHxSizing.heatDutyConverter.ClearErrors();
                            break;
                        // Any other reason is shown in a message box whose caption is the reason's
                        // name.
                        default:
                            MessageBox.Show(ex.Message, ex.Reason.ToString());
                            break;
                    }
                }

                // Runs whatever the outcome above, with the temperatures as they stand; this
                // class's own crossing check is skipped in back-calculation and batch modes.
                this.formHxSizing.ValidateTemperatures(this.CurrentSide, sideOneStart, sideOneEnd, sideTwoStart, sideTwoEnd);
                if (this.RunMode != Common.RunType.BackCalculation && this.RunMode != Common.RunType.Batch)
                {
                    this.ValidateTemperatures(sideOneStart, sideTwoStart, sideOneEnd, sideTwoEnd, this.CurrentSide);
                }
                this.formHxSizing.ValidateFlowLimits();

                // An Indeterminate hot side leaves both flash panels marked as not hot.
                this.SideOnePanel.flashPanel.IsHotSide = this.ActiveSide == Common.HeatExchangerSide.Side1;
                this.SideTwoPanel.flashPanel.IsHotSide = this.ActiveSide == Common.HeatExchangerSide.Side2;

                // For a second-mode side with pressure enabled, a start temperature and a
                // non-isothermal fluid, the temperature output shows where the phase change begins
                // when that point falls between the start and the phase temperature, and the start
                // temperature otherwise.
                if (this.SideOnePanel.IsSecondMode && sideOnePressure.IsEnabled && sideOneStart != null && !sideOneFluid.IsIsoThermal)
                {
                    Temperature phaseChange = sideOneFluid.GetInitialPhaseChangeTemperature(this.SideOnePanel.flashPanel.IsHotSide);
                    if (phaseChange.Between(sideOneStart, sideOnePhaseTemperature.Value, false))
                    {
                        this.SideOnePanel.flashPanel.temperatureOutput.Value = phaseChange.Convert(this.SideOnePanel.flashPanel.temperatureOutput.SelectedTemperatureType);
                    }
                    else
                    {
                        this.SideOnePanel.flashPanel.temperatureOutput.Value = sideOneStart.Convert(this.SideOnePanel.flashPanel.temperatureOutput.SelectedTemperatureType);
                    }
                }

                if (this.SideTwoPanel.IsSecondMode && sideTwoPressure.IsEnabled && sideTwoStart != null && !sideTwoFluid.IsIsoThermal)
                {
                    Temperature phaseChange = sideTwoFluid.GetInitialPhaseChangeTemperature(this.SideTwoPanel.flashPanel.IsHotSide);
                    if (phaseChange.Between(sideTwoStart, sideTwoPhaseTemperature.Value, false))
                    {
                        this.SideTwoPanel.flashPanel.temperatureOutput.Value = phaseChange.Convert(this.SideTwoPanel.flashPanel.temperatureOutput.SelectedTemperatureType);
                    }
                    else
                    {
                        this.SideTwoPanel.flashPanel.temperatureOutput.Value = sideTwoStart.Convert(this.SideTwoPanel.flashPanel.temperatureOutput.SelectedTemperatureType);
                    }
                }

                this.SideOnePanel.RefreshErrorStates();
                this.SideTwoPanel.RefreshErrorStates();

                // In batch mode an empty inlet field on the batch side is flagged, since the batch
                // calculation needs it.
                if (this.RunMode == Common.RunType.Batch)
                {
                    ExchangerParameters conditions = this.Batch.CurrentInput;
                    if (conditions.Side == Common.HeatExchangerSide.Side1 && this.formHxSizing.sideOneInletTemp.Text.Length == 0)
                    {
                        this.formHxSizing.sideOneInletTemp.ShowError(StringTable.GetString(48728));
                    }
                    else if (conditions.Side == Common.HeatExchangerSide.Side2 && this.formHxSizing.sideTwoInletTemp.Text.Length == 0)
                    {
                        this.formHxSizing.sideTwoInletTemp.ShowError(StringTable.GetString(48728));
                    }
                }

                // The result and its profiles are produced only when all four temperatures exist.
                if (sideOneStart != null && sideOneEnd != null && sideTwoStart != null && sideTwoEnd != null)
                {
                    string fluidMessage = Localizer.LocalizedText125;
                    // A steam fluid on the side that is not current is flagged on its selector;
                    // otherwise the message is removed from both selectors.
                    if (this.CurrentSide == Common.HeatExchangerSide.Side2 && isSideOneSteam)
                    {
                        this.formHxSizing.sideOneFluidSelector.ShowError(fluidMessage);
                    }
                    else if (this.CurrentSide == Common.HeatExchangerSide.Side1 && isSideTwoSteam)
                    {
                        this.formHxSizing.sideTwoFluidSelector.ShowError(fluidMessage);
                    }
                    else
                    {
                        this.formHxSizing.sideOneFluidSelector.HideError(fluidMessage);
                        this.formHxSizing.sideTwoFluidSelector.HideError(fluidMessage);
                    }

                    result = new CalculationResult(this, this.formHxSizing.FlowDirection, this.formHxSizing.UnitSystemSetting.DefaultTemperature);
                    double lowerBound = 0d;
                    double upperBound = 0d;
                    try
                    {
                        // Profiles come back as two lists, index 0 for side one and index 1 for
                        // side two; a null return skips the comparison below.
                        List<HeatSetting>[] profiles = HostPanel.CalculateProfiles(result, out lowerBound, out upperBound);
                        if (profiles != null)
                        {
                            HeatSetting[] sideOneProfile = profiles[0].ToArray();
                            HeatSetting[] sideTwoProfile = profiles[1].ToArray();
                            int sideOneLast = sideOneProfile.Length - 1;
                            int sideTwoLast = sideTwoProfile.Length - 1;

                            // In counter-current flow the profile of the side that is not hot has
                            // its first inlet and last outlet swapped, so its endpoints line up
                            // with the temperatures used here. For example, a first inlet of 20
                            // and a last outlet of 80 become 80 and 20.
                            if (this.ActiveSide != Common.HeatExchangerSide.Side1 && this.formHxSizing.FlowDirection == Common.FlowDirectionFluid.CounterCurrent)
                            {
                                double swap = sideOneProfile[0].HeatInput.Inlet;
                                sideOneProfile[0].HeatInput.Inlet = sideOneProfile[sideOneLast].HeatInput.Outlet;
                                sideOneProfile[sideOneLast].HeatInput.Outlet = swap;
                            }
                            if (this.ActiveSide == Common.HeatExchangerSide.Side1 && this.formHxSizing.FlowDirection == Common.FlowDirectionFluid.CounterCurrent)
                            {
                                double swap = sideTwoProfile[0].HeatInput.Inlet;
                                sideTwoProfile[0].HeatInput.Inlet = sideTwoProfile[sideTwoLast].HeatInput.Outlet;
                                sideTwoProfile[sideTwoLast].HeatInput.Outlet = swap;
                            }

                            // If any profile endpoint differs from the balanced temperatures, only
                            // the temperatures not marked known are replaced with profile values,
                            // in the result's unit, and both panels are redrawn; known
                            // temperatures keep their values.
                            TemperatureType unit = result.TemperatureUnit;
                            if (sideOneStart != new Temperature(unit, sideOneProfile[0].HeatInput.Inlet)
                                || sideOneEnd != new Temperature(unit, sideOneProfile[sideOneLast].HeatInput.Outlet)
                                || sideTwoStart != new Temperature(unit, sideTwoProfile[0].HeatInput.Inlet)
                                || sideTwoEnd != new Temperature(unit, sideTwoProfile[sideTwoLast].HeatInput.Outlet))
                            {
                                if (!sideOneStartKnown)
                                {
                                    sideOneStart.MeasurementUOM = unit;
                                    sideOneStart.Value = sideOneProfile[0].HeatInput.Inlet;
                                }
                                if (!sideOneEndKnown)
                                {
                                    sideOneEnd.MeasurementUOM = unit;
                                    sideOneEnd.Value = sideOneProfile[sideOneLast].HeatInput.Outlet;
                                }
                                if (!sideTwoStartKnown)
                                {
                                    sideTwoStart.MeasurementUOM = unit;
                                    sideTwoStart.Value = sideTwoProfile[0].HeatInput.Inlet;
                                }
                                if (!sideTwoEndKnown)
                                {
                                    sideTwoEnd.MeasurementUOM = unit;
                                    sideTwoEnd.Value = sideTwoProfile[sideTwoLast].HeatInput.Outlet;
                                }
                                this.SideOnePanel.DisplayValues(sideOneStart, sideOneEnd, sideOnePhaseTemperature.Value, sideOneFlow, sideOneVaporIn, sideOneVaporOut, sideOneStartKnown, sideOneEndKnown, sideOnePhaseTemperature.IsEnabled, sideOneFlowKnown, sideOneVaporInKnown, sideOneVaporOutKnown);
                                this.SideTwoPanel.DisplayValues(sideTwoStart, sideTwoEnd, sideTwoPhaseTemperature.Value, sideTwoFlow, sideTwoVaporIn, sideTwoVaporOut, sideTwoStartKnown, sideTwoEndKnown, sideTwoPhaseTemperature.IsEnabled, sideTwoFlowKnown, sideTwoVaporInKnown, sideTwoVaporOutKnown);
                            }
                        }
                    }
                    catch (SeverityException)
                    {
                        this.ShowFieldMessages(true);
                    }
                    catch (HeatImbalanceSecondaryException)
                    {
                        this.MarkComputedTemperatures(this.ActiveSide == Common.HeatExchangerSide.Side1, this.ActiveSide == Common.HeatExchangerSide.Side2);
                    }
                    catch (HeatImbalanceException)
                    {
                        this.MarkComputedTemperatures(this.ActiveSide != Common.HeatExchangerSide.Side1, this.ActiveSide != Common.HeatExchangerSide.Side2);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.ReportExceptionWithSubject(ex, string.Format(StringTable.GetString(48782), this.formHxSizing.SequenceValue));
                result = null;
            }
        }
        finally
        {
            // Runs on every exit from the try, including the early returns, so the handlers
            // detached at the start are always put back.
            this.AttachHandlers(false);
        }

        this.ApplySideColorScheme();
        return result;
    }

    /// <summary>
    /// Both panels validate into one shared CancelEventArgs, and either may set Cancel; the second
    /// panel still runs when the first has cancelled. Closing is allowed only when neither cancels.
    /// </summary>
    public bool CanClose()
    {
        CancelEventArgs cancelArgs = new CancelEventArgs(false);
        this.SideOnePanel.ValidateInputs(cancelArgs);
        this.SideTwoPanel.ValidateInputs(cancelArgs);
        return !cancelArgs.Cancel;
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Walks the control tree depth first, setting IsSelected to the given flag on every
    /// ISelectable control; a container's children are handled before the container itself.
    /// </summary>
    protected void SetReadOnlyRecursive(Control parent, bool readOnly)
    {
        foreach (Control childControl in parent.Controls)
        {
            if (childControl.Controls.Count > 0)
            {
                this.SetReadOnlyRecursive(childControl, readOnly);
            }
            if (childControl is ISelectable)
            {
                (childControl as ISelectable).IsSelected = readOnly;
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Sums coefficients[i] times x to the power i; the loop starts at power 2 because the first
    /// two terms are written out, so at least two coefficients are required. For example, {1, 2, 3}
    /// at x = 2 gives 1 + 4 + 12 = 17.
    /// </summary>
    private static double EvaluatePolynomial(double[] coefficients, double x)
    {
        double value = coefficients[0] + coefficients[1] * x;
        for (int power = 2; power < coefficients.Length; power++)
        {
            value += coefficients[power] * Math.Pow(x, power);
        }
        return value;
    }

    /// <summary>
    /// Puts the message on both temperature fields of one side, clears the other side's
    /// temperatures, and clears both flow fields and the heat-duty field, so only the offending
    /// side is flagged.
    /// </summary>
    private void ShowTemperatureError(bool onSideOne, string message)
    {
        if (onSideOne)
        {
            this.formHxSizing.sideOneOutletTemp.ShowError(message);
            this.formHxSizing.sideOneInletTemp.ShowError(message);
            this.formHxSizing.sideTwoOutletTemp.ClearErrors();
            this.formHxSizing.sideTwoInletTemp.ClearErrors();
        }
        else
        {
            this.formHxSizing.sideTwoOutletTemp.ShowError(message);
            this.formHxSizing.sideTwoInletTemp.ShowError(message);
            this.formHxSizing.sideOneOutletTemp.ClearErrors();
            this.formHxSizing.sideOneInletTemp.ClearErrors();
        }
        this.formHxSizing.SideOneFlowsControl.ClearErrors();
        this.formHxSizing.SideTwoFlowsControl.ClearErrors();
        this.formHxSizing.heatDutyConverter.ClearErrors();
    }

    /// <summary>
    /// Used when the balance has too little or too much data and no single field can be blamed.
    /// </summary>
    private void ShowErrorOnAll(string message)
    {
        this.formHxSizing.SideOneFlowsControl.ShowError(message);
        this.formHxSizing.SideTwoFlowsControl.ShowError(message);
        this.formHxSizing.sideOneOutletTemp.ShowError(message);
        this.formHxSizing.sideOneInletTemp.ShowError(message);
        this.formHxSizing.sideTwoOutletTemp.ShowError(message);
        this.formHxSizing.sideTwoInletTemp.ShowError(message);
        this.formHxSizing.heatDutyConverter.ShowError(message);
    }

    /// <summary>
    /// Flags only temperature fields that hold a computed value, meaning they have text and are not
    /// user-defined, on each side selected by the flags.
    /// </summary>
    private void MarkComputedTemperatures(bool sideOne, bool sideTwo)
    {
        string message = StringTable.GetString(48757);
        if (sideOne)
        {
            if (this.formHxSizing.sideOneOutletTemp.Text.Length > 0 && !this.formHxSizing.sideOneOutletTemp.IsUserDefined)
            {
                this.formHxSizing.sideOneOutletTemp.ShowError(message);
            }
            if (this.formHxSizing.sideOneInletTemp.Text.Length > 0 && !this.formHxSizing.sideOneInletTemp.IsUserDefined)
            {
                this.formHxSizing.sideOneInletTemp.ShowError(message);
            }
        }
        if (sideTwo)
        {
            if (this.formHxSizing.sideTwoOutletTemp.Text.Length > 0 && !this.formHxSizing.sideTwoOutletTemp.IsUserDefined)
            {
                this.formHxSizing.sideTwoOutletTemp.ShowError(message);
            }
            if (this.formHxSizing.sideTwoInletTemp.Text.Length > 0 && !this.formHxSizing.sideTwoInletTemp.IsUserDefined)
            {
                this.formHxSizing.sideTwoInletTemp.ShowError(message);
            }
        }
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Raised when the batch dialog finishes a calculation; it triggers a full recalculation.
    /// </summary>
    private void OnBatchCalculated(object sender, EventArgs e)
    {
        this.RaiseResultChanged();
    }

    /// <summary>
    /// Gives the batch dialog the current fluids before opening it under the clicked link.
    /// </summary>
    private void OnPrimaryLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        this.Batch.FirstFluid = this.formHxSizing.sideOneFluidSelector.SelectedFluid;
        this.Batch.SecondFluid = this.formHxSizing.sideTwoFluidSelector.SelectedFluid;
        this.Batch.ShowDropDown(sender as Control);
    }

    /// <summary>
    /// Keeps exactly one of the two side radios checked: checking one unchecks the other, and
    /// unchecking one checks the other. The nested CheckedChanged this causes finds the value it
    /// would set already in place, so the two handlers settle after one round.
    /// </summary>
    private void OnSideRadioCheckedChanged(object sender, EventArgs e)
    {
        RadioButton radioButton = (RadioButton)sender;
        if (radioButton.Checked)
        {
            if (radioButton.Equals(this.formHxSizing.sideTwoRadio))
            {
                this.formHxSizing.sideOneRadio.Checked = false;
            }
            else
            {
                this.formHxSizing.sideTwoRadio.Checked = false;
            }
        }
        else
        {
            if (radioButton.Equals(this.formHxSizing.sideTwoRadio))
            {
                this.formHxSizing.sideOneRadio.Checked = true;
            }
            else
            {
                this.formHxSizing.sideTwoRadio.Checked = true;
            }
        }
    }

    /// <summary>
    /// Makes a selectable sender visible only while it is selected; any other sender is ignored.
    /// </summary>
    private void OnHeatDutySelectionChanged(object sender, EventArgs e)
    {
        ISelectable selectable = sender as ISelectable;
        if (selectable != null)
        {
            selectable.IsVisible = selectable.IsSelected;
        }
    }

    /// <summary>
    /// Each side panel's value change leads to a full recalculation and notification.
    /// </summary>
    private void OnSideOneValueChanged(object sender, EventArgs e)
    {
        this.RaiseResultChanged();
    }

    private void OnSideTwoValueChanged(object sender, EventArgs e)
    {
        this.RaiseResultChanged();
    }
    #endregion
}
