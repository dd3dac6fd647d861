/*
 * Validates and links the pressure and temperature inputs of the model selection form, and handles
 * closing, colouring and detaching the form. ValidatePressureLimits is the central cross-field
 * check. The text box validating handlers and ValidateChildren both call it, and it reads the
 * presenter's current side and the semi-welded selection to decide which pressure controls are
 * checked and which are cleared. ValidateTemperatures follows the same pattern for temperatures.
 * The TextChanged handlers copy a scaled, unit-converted first pressure into its paired second
 * field, and the later checks in ValidatePressureLimits compare those pairs. DetachEventHandlers
 * is guarded by the isResized flag, so only the first call after it is set does any work.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Common;
using Measurements;

public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView
{
    /// <summary>
    /// Unsubscribes the form's handlers from its input controls, then has the presenter detach its
    /// own handlers.
    /// </summary>
    private void DetachEventHandlers()
    {
        // isResized serves as the guard here: it is set false at the end, so a repeated call
        // returns at once.
        if (!isResized)
        {
            return;
        }

        flowRateBox.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        senaryChoice.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        heatPumpChoice.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        furnaceChoice.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        inletTemperatureBox.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        outletTemperatureBox.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        inletPressureBox.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        outletPressureBox.ValueValidating -= new CancelEventHandler(SaveSettingsBeforeClose);
        ItemSelectorNine.ValueValidating -= new CancelEventHandler(ValidateLimitSelection);
        ItemSelectorFive.ValueValidating -= new CancelEventHandler(ValidateLimitSelection);
        ItemSelectorTen.ValueValidating -= new CancelEventHandler(ValidateRangeSelection);
        ItemSelectorSeven.ValueValidating -= new CancelEventHandler(ValidateRangeSelection);
        ItemSelectorEleven.ValueValidating -= new CancelEventHandler(HandleEngineeringStandardChanged);
        ItemSelectorSix.ValueValidating -= new CancelEventHandler(HandleEngineeringStandardChanged);
        ItemSelectorTwelve.ValueValidating -= new CancelEventHandler(HandlePerformanceFactorChanged);
        ItemSelectorEight.ValueValidating -= new CancelEventHandler(HandlePerformanceFactorChanged);
        SideOneSelector.ValueValidating -= new CancelEventHandler(HandleFormLoad);
        SideOneSelector.SelectedValueChanged -= new System.EventHandler(HandleSelectionChanged);
        ItemSelectorTwo.ValueValidating -= new CancelEventHandler(ValidateSecondSelection);
        ItemSelectorThree.ValueValidating -= new CancelEventHandler(ValidateThirdSelection);
        ItemSelectorFour.ValueValidating -= new CancelEventHandler(HandleSelectionChanged);
        flowRateTextBox.ValueValidating -= new CancelEventHandler(ValidateFlowTextInput);
        SideOnePressureControl.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        SideOnePressureControlTwo.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        SideTwoPressureControl.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        SideTwoPressureControlTwo.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        ProcessPressureControl.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        pressureInputSix.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        pressureInputSeven.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        pressureInputEight.ValueValidating -= new CancelEventHandler(OnTextBoxValidating);
        operatingPressureConverter.ValueValidating -= new CancelEventHandler(OnAltTextBoxValidating);
        dischargePressure.ValueValidating -= new CancelEventHandler(OnAltTextBoxValidating);
        // Delegate removal matches on target and method, so this only removes a subscription made
        // against the same object PresenterInstance returns now.
        shellTempConverter.ValueValidating -= new CancelEventHandler(PresenterInstance.OnValidating);
        SideOneTemperatureControl.ValueValidating -= new CancelEventHandler(PresenterInstance.OnValidating);
        SideTwoTemperatureControl.ValueValidating -= new CancelEventHandler(PresenterInstance.OnValidating);
        ProcessPressureControl.TextChanged -= new System.EventHandler(OnPrimaryPressureChanged);
        SideOnePressureControl.TextChanged -= new System.EventHandler(OnTertiaryPressureChanged);
        SideTwoPressureControl.TextChanged -= new System.EventHandler(OnQuaternaryPressureChanged);
        shellTempConverter.ValueValidating -= new CancelEventHandler(HandleInputChanged);
        SideOneTemperatureControl.ValueValidating -= new CancelEventHandler(HandleInputChanged);
        SideTwoTemperatureControl.ValueValidating -= new CancelEventHandler(HandleInputChanged);
        ProcessPressureControl.ValueValidating -= new CancelEventHandler(HandleInputChanged);
        SideOnePressureControl.ValueValidating -= new CancelEventHandler(HandleInputChanged);
        SideTwoPressureControl.ValueValidating -= new CancelEventHandler(HandleInputChanged);
        FirstCheckBox.CheckedChanged -= new System.EventHandler(HandleInputChanged);
        SecondCheckBox.CheckedChanged -= new System.EventHandler(HandleInputChanged);
        ItemSelectorOne.SelectedValueChanged -= new System.EventHandler(HandleEngineeringStandardChanged);
        diagonalFlowRadio.CheckedChanged -= new System.EventHandler(HandleRadioChanged);
        noRangeRadio.CheckedChanged -= new System.EventHandler(HandleRadioChanged);
        fullRangeRadio.CheckedChanged -= new System.EventHandler(HandleRadioChanged);
        PresenterInstance.DetachHandlers();

        // Reset last, so a call that stops partway through can still be repeated.
        isResized = false;
    }

    /// <summary>
    /// The presenter's batch is reset before the drop-down closes. The cast throws
    /// InvalidCastException if ResultsProvider is not a TitleBarDropDown.
    /// </summary>
    public void CloseParentWindow()
    {
        PresenterInstance.CloseBatchAndReset();
        ((TitleBarDropDown)ResultsProvider).DropDown.Close();
    }

    /// <summary>
    /// Falls back to CounterCurrent when the view model's Tag is null or holds some other type.
    /// </summary>
    public FlowDirectionFluid FlowDirection
    {
        get
        {
            if (viewModel.Tag is FlowDirectionFluid)
            {
                return (FlowDirectionFluid)viewModel.Tag;
            }
            return FlowDirectionFluid.CounterCurrent;
        }
    }

    /// <summary>
    /// Guest users keep the default background on the right and center panels. Every other panel
    /// uses the given colours, and the flow panel is always dark gray.
    /// </summary>
    public void ApplyColorScheme(Color primaryColor, Color secondaryColor)
    {
        if (MainForm2.IsGuestUser)
        {
            rightPanel.BackColor = Control.DefaultBackColor;
            centerPanel.BackColor = Control.DefaultBackColor;
        }
        else
        {
            rightPanel.BackColor = primaryColor;
            centerPanel.BackColor = secondaryColor;
        }

        leftPanel.BackColor = primaryColor;
        footerPanel.BackColor = secondaryColor;
        velocityPanel.BackColor = primaryColor;
        pressurePanel.BackColor = primaryColor;
        lengthPanel.BackColor = secondaryColor;
        alternatePanel.BackColor = secondaryColor;
        flowPanel.BackColor = Color.DarkGray;

        // Only labels that are direct children of the panels are changed, because Controls is not
        // searched recursively. If both colours equal the highlight colour, only the primary
        // branch runs, so labels on the length and alternate panels keep their colour.
        if (primaryColor == CredentialHelpers.HighlightColor)
        {
            foreach (Control control in velocityPanel.Controls)
            {
                if (control is Label)
                {
                    control.ForeColor = Color.White;
                }
            }
            foreach (Control control in pressurePanel.Controls)
            {
                if (control is Label)
                {
                    control.ForeColor = Color.White;
                }
            }
        }
        else if (secondaryColor == CredentialHelpers.HighlightColor)
        {
            foreach (Control control in lengthPanel.Controls)
            {
                if (control is Label)
                {
                    control.ForeColor = Color.White;
                }
            }
            foreach (Control control in alternatePanel.Controls)
            {
                if (control is Label)
                {
                    control.ForeColor = Color.White;
                }
            }
        }
    }

    /// <summary>
    /// All handlers share one CancelEventArgs. If any of them sets Cancel, the result is false.
    /// Otherwise the result is false if either the presenter or the material list fails validation.
    /// </summary>
    public override bool ValidateChildren()
    {
        CancelEventArgs e = new CancelEventArgs(false);
        // CanClose runs before any control check, and its result is combined with the material
        // list result below.
        bool isValid = PresenterInstance.CanClose();
        // Returns nothing. It only marks errors on the pressure controls, so its outcome reaches
        // the result only through what the handlers below report.
        ValidatePressureLimits();
        // The handlers are called directly with their own controls as senders, so they run even
        // after DetachEventHandlers has removed their subscriptions.
        HandleSelectionChanged(ItemSelectorFour, e);
        ValidateThirdSelection(ItemSelectorThree, e);
        ValidateSecondSelection(ItemSelectorTwo, e);
        ValidateFlowRate(MainGridSelectorTwo, e);
        HandlePerformanceFactorChanged(ItemSelectorTwelve, e);
        HandlePerformanceFactorChanged(ItemSelectorEight, e);
        HandleEngineeringStandardChanged(ItemSelectorEleven, e);
        HandleEngineeringStandardChanged(ItemSelectorSix, e);
        ValidateRangeSelection(ItemSelectorTen, e);
        ValidateRangeSelection(ItemSelectorSeven, e);
        ValidateLimitSelection(ItemSelectorNine, e);
        ValidateLimitSelection(ItemSelectorFive, e);
        HandleFormLoad(SideOneSelector, e);
        // The material list call comes first in the && so it always runs, even when isValid is
        // already false.
        isValid = materialListSelector.ValidateChildren() && isValid;

        if (e.Cancel)
        {
            return false;
        }
        return isValid;
    }

    /// <summary>
    /// The drop-down is always anchored at helpLinkLabel, whichever link was clicked.
    /// </summary>
    private void OpenLinkTarget(object sender, LinkLabelLinkClickedEventArgs e)
    {
        ResultsProvider.ShowDropDown(helpLinkLabel);
    }

    /// <summary>
    /// The event args and the form travel inside the updater, so the callback state is null. Send
    /// runs ShowRecordText on the UI context and blocks the caller until it finishes.
    /// </summary>
    private void SendToUiContext(object sender, LengthValueEventArgs e)
    {
        ModelSelectionForm.RecordTextUpdater updater = new ModelSelectionForm.RecordTextUpdater();
        updater.eventArgs = e;
        updater.formHost = this;
        UIContext.Send(new SendOrPostCallback(updater.ShowRecordText), null);
    }

    /// <summary>
    /// sender must be a ControlBase. An empty control gets an error and a filled one has it
    /// removed, and e.Cancel is never set.
    /// </summary>
    private void OnTextBoxValidating(object sender, CancelEventArgs e)
    {
        if ((sender as ControlBase).Text.Length == 0)
        {
            (sender as ControlBase).AddError(StringTable.GetString(65824));
        }
        else
        {
            (sender as ControlBase).RemoveError(StringTable.GetString(65824));
        }
        // Rerun so the cross-field pressure errors follow each edit, not just the empty-field
        // error.
        ValidatePressureLimits();
    }

    /// <summary>
    /// Same empty-field rule as OnTextBoxValidating but with its own message. It is wired to the
    /// operating and discharge pressure controls.
    /// </summary>
    private void OnAltTextBoxValidating(object sender, CancelEventArgs e)
    {
        if ((sender as ControlBase).Text.Length == 0)
        {
            (sender as ControlBase).AddError(StringTable.GetString(65856));
        }
        else
        {
            (sender as ControlBase).RemoveError(StringTable.GetString(65856));
        }
        ValidatePressureLimits();
    }

    /// <summary>
    /// Empty text leaves the target's previous value untouched. Otherwise the target receives the
    /// value times DefaultRatio, converted from the source control's unit into the target's unit.
    /// </summary>
    private void OnPrimaryPressureChanged(object sender, System.EventArgs e)
    {
        if (ProcessPressureControl.Text.Length > 0)
        {
            double value = ProcessPressureControl.Value;
            pressureInputSix.Value = Measurement<PressureType, Pressure>.Convert(ProcessPressureControl.SelectedPressureType, pressureInputSix.SelectedPressureType, value * DefaultRatio);
        }
    }

    /// <summary>
    /// Uses the same scale-and-convert rule as OnPrimaryPressureChanged, copying the burst pressure
    /// field into the hydro pressure field.
    /// </summary>
    private void OnSecondaryPressureChanged(object sender, System.EventArgs e)
    {
        if (burstPressureConverter.Text.Length > 0)
        {
            double value = burstPressureConverter.Value;
            hydroPressureConverter.Value = Measurement<PressureType, Pressure>.Convert(burstPressureConverter.SelectedPressureType, hydroPressureConverter.SelectedPressureType, value * DefaultRatio);
        }
    }

    /// <summary>
    /// Uses the same scale-and-convert rule for side one. ValidatePressureLimits later requires the
    /// second field to be at least the first, and at most 1.501 times it when a super changer is
    /// selected.
    /// </summary>
    private void OnTertiaryPressureChanged(object sender, System.EventArgs e)
    {
        if (SideOnePressureControl.Text.Length > 0)
        {
            double value = SideOnePressureControl.Value;
            SideOnePressureControlTwo.Value = Measurement<PressureType, Pressure>.Convert(SideOnePressureControl.SelectedPressureType, SideOnePressureControlTwo.SelectedPressureType, value * DefaultRatio);
        }
    }

    /// <summary>
    /// Uses the same scale-and-convert rule for side two, feeding the side-two pair checks in
    /// ValidatePressureLimits.
    /// </summary>
    private void OnQuaternaryPressureChanged(object sender, System.EventArgs e)
    {
        if (SideTwoPressureControl.Text.Length > 0)
        {
            double value = SideTwoPressureControl.Value;
            SideTwoPressureControlTwo.Value = Measurement<PressureType, Pressure>.Convert(SideTwoPressureControl.SelectedPressureType, SideTwoPressureControlTwo.SelectedPressureType, value * DefaultRatio);
        }
    }

    public void ValidateTemperatures(HeatExchangerSide side, Temperature sideOneInlet, Temperature sideOneOutlet, Temperature sideTwoInlet, Temperature sideTwoOutlet)
    {
        // One message is added and removed by value on several controls, so RemoveError only drops
        // this check's error.
        string message = StringTable.GetString(65889);

        // Semi-welded models check both side controls. Each remaining model checks only the shell
        // control, and the controls of the other mode are cleared so stale errors do not persist.
        if (IsOneNodeSemiWeldedSelected())
        {
            if (side == HeatExchangerSide.Side1)
            {
                // The comparison is done in Fahrenheit so the units match. For example, 80 °C is
                // 176 °F, and against a 200 °F inlet it is flagged. A null reference temperature
                // clears the error.
                if (sideOneInlet != null && SideOneTemperatureControl.Convert(TemperatureType.Fahrenheit) < sideOneInlet.Convert(TemperatureType.Fahrenheit))
                {
                    SideOneTemperatureControl.AddError(message);
                }
                else
                {
                    SideOneTemperatureControl.RemoveError(message);
                }
                // On side one, side two's control is compared with side two's outlet, not its
                // inlet. The else branch mirrors this, comparing the opposite side with its
                // outlet.
                if (sideTwoOutlet != null && SideTwoTemperatureControl.Convert(TemperatureType.Fahrenheit) < sideTwoOutlet.Convert(TemperatureType.Fahrenheit))
                {
                    SideTwoTemperatureControl.AddError(message);
                }
                else
                {
                    SideTwoTemperatureControl.RemoveError(message);
                }
            }
            else
            {
                if (sideTwoInlet != null && SideTwoTemperatureControl.Convert(TemperatureType.Fahrenheit) < sideTwoInlet.Convert(TemperatureType.Fahrenheit))
                {
                    SideTwoTemperatureControl.AddError(message);
                }
                else
                {
                    SideTwoTemperatureControl.RemoveError(message);
                }
                if (sideOneOutlet != null && SideOneTemperatureControl.Convert(TemperatureType.Fahrenheit) < sideOneOutlet.Convert(TemperatureType.Fahrenheit))
                {
                    SideOneTemperatureControl.AddError(message);
                }
                else
                {
                    SideOneTemperatureControl.RemoveError(message);
                }
            }
            shellTempConverter.RemoveError(message);
        }
        else
        {
            if (side == HeatExchangerSide.Side1)
            {
                if (sideOneInlet != null && shellTempConverter.Convert(TemperatureType.Fahrenheit) < sideOneInlet.Convert(TemperatureType.Fahrenheit))
                {
                    shellTempConverter.AddError(message);
                }
                else
                {
                    shellTempConverter.RemoveError(message);
                }
            }
            else if (sideTwoInlet != null && shellTempConverter.Convert(TemperatureType.Fahrenheit) < sideTwoInlet.Convert(TemperatureType.Fahrenheit))
            {
                shellTempConverter.AddError(message);
            }
            else
            {
                shellTempConverter.RemoveError(message);
            }
            SideOneTemperatureControl.RemoveError(message);
            SideTwoTemperatureControl.RemoveError(message);
        }

        // Flow labels are refreshed only in batch mode, after every temperature error is settled.
        if (IsBatchMode)
        {
            UpdateFlowLabels();
        }
    }

    public void ValidatePressureLimits()
    {
        // Both flags are evaluated before the early return, so these lookups run even when no
        // check is made.
        bool isSemiWelded = IsOneNodeSemiWeldedSelected();
        bool hasSuperChanger = HasSuperChangerSelected();

        // Once defaults are applied, nothing is checked and any errors already on the controls
        // stay as they are.
        if (hasAppliedDefaults)
        {
            return;
        }

        double operatingPressure;
        // Takes the larger of the two allowed pressure drops, in psia: drops are kept in absolute
        // units, so their psia reading is the drop itself.
        if (pressureInputSeven.Convert(PressureType.PoundPerSquareInchAbsolute) > pressureInputEight.Convert(PressureType.PoundPerSquareInchAbsolute))
        {
            operatingPressure = pressureInputSeven.Convert(PressureType.PoundPerSquareInchAbsolute);
        }
        else
        {
            operatingPressure = pressureInputEight.Convert(PressureType.PoundPerSquareInchAbsolute);
        }

        // The comparison is made in psia, but the larger pressure is kept as psig. For example,
        // 114.7 psia is stored as about 100 psig.
        double dischargeLimit;
        if (operatingPressureConverter.Convert(PressureType.PoundPerSquareInchAbsolute) > dischargePressure.Convert(PressureType.PoundPerSquareInchAbsolute))
        {
            dischargeLimit = operatingPressureConverter.Convert(PressureType.PoundPerSquareInchGauge);
        }
        else
        {
            dischargeLimit = dischargePressure.Convert(PressureType.PoundPerSquareInchGauge);
        }

        // The design pressure of the active control must not be below the discharge limit or the
        // larger drop. For example, with a 120 psig limit, 110 psig is flagged.
        string message = StringTable.GetString(65920);
        if (isSemiWelded)
        {
            if (PresenterInstance.CurrentSide == HeatExchangerSide.Side1)
            {
                if (SideOnePressureControl.Convert(PressureType.PoundPerSquareInchGauge) < dischargeLimit || SideOnePressureControl.Convert(PressureType.PoundPerSquareInchGauge) < operatingPressure)
                {
                    SideOnePressureControl.AddError(message);
                }
                else
                {
                    // ClearErrors wipes every error on the control, so this check must stay first.
                    // Moving it after the checks below would erase their errors.
                    SideOnePressureControl.ClearErrors();
                }
                SideTwoPressureControl.ClearErrors();
            }
            else
            {
                if (SideTwoPressureControl.Convert(PressureType.PoundPerSquareInchGauge) < dischargeLimit || SideTwoPressureControl.Convert(PressureType.PoundPerSquareInchGauge) < operatingPressure)
                {
                    SideTwoPressureControl.AddError(message);
                }
                else
                {
                    SideTwoPressureControl.ClearErrors();
                }
                SideOnePressureControl.ClearErrors();
            }
            ProcessPressureControl.ClearErrors();
        }
        else
        {
            if (ProcessPressureControl.Convert(PressureType.PoundPerSquareInchGauge) < dischargeLimit || ProcessPressureControl.Convert(PressureType.PoundPerSquareInchGauge) < operatingPressure)
            {
                ProcessPressureControl.AddError(message);
            }
            else
            {
                ProcessPressureControl.ClearErrors();
            }
            SideOnePressureControl.ClearErrors();
            SideTwoPressureControl.ClearErrors();
        }

        // This upper bound only adds errors, relying on the ClearErrors calls above. In
        // semi-welded mode both sides are checked, whichever side is current.
        message = StringTable.GetString(65945);
        if (isSemiWelded)
        {
            if (SideOnePressureControl.Convert(PressureType.PoundPerSquareInchGauge) > MaxDoubleValue)
            {
                SideOnePressureControl.AddError(message);
            }
            if (SideTwoPressureControl.Convert(PressureType.PoundPerSquareInchGauge) > MaxDoubleValue)
            {
                SideTwoPressureControl.AddError(message);
            }
        }
        else if (ProcessPressureControl.Convert(PressureType.PoundPerSquareInchGauge) > MaxDoubleValue)
        {
            ProcessPressureControl.AddError(message);
        }

        // Each second field must be at least its first field. For example, 90 psig against 100
        // psig is flagged, while 150 psig passes.
        message = StringTable.GetString(65970);
        if (isSemiWelded)
        {
            if (SideOnePressureControlTwo.Convert(PressureType.PoundPerSquareInchGauge) < SideOnePressureControl.Convert(PressureType.PoundPerSquareInchGauge))
            {
                SideOnePressureControlTwo.AddError(message);
            }
            else
            {
                SideOnePressureControlTwo.ClearErrors();
            }
            if (SideTwoPressureControlTwo.Convert(PressureType.PoundPerSquareInchGauge) < SideTwoPressureControl.Convert(PressureType.PoundPerSquareInchGauge))
            {
                SideTwoPressureControlTwo.AddError(message);
            }
            else
            {
                SideTwoPressureControlTwo.ClearErrors();
            }
            pressureInputSix.ClearErrors();
        }
        else
        {
            if (pressureInputSix.Convert(PressureType.PoundPerSquareInchGauge) < ProcessPressureControl.Convert(PressureType.PoundPerSquareInchGauge))
            {
                pressureInputSix.AddError(message);
            }
            else
            {
                pressureInputSix.ClearErrors();
            }
            SideOnePressureControlTwo.ClearErrors();
            SideTwoPressureControlTwo.ClearErrors();
        }

        // The upper ratio check applies only when a super changer is selected.
        if (!hasSuperChanger)
        {
            return;
        }

        // Each second field may be at most 1.501 times its first. For example, with 100 psig the
        // limit is 150.1, so 150 passes and 151 is flagged. A first value of 0 flags any positive
        // second value.
        message = StringTable.GetString(66014);
        if (isSemiWelded)
        {
            if (SideOnePressureControlTwo.Convert(PressureType.PoundPerSquareInchGauge) > SideOnePressureControl.Convert(PressureType.PoundPerSquareInchGauge) * 1.501)
            {
                SideOnePressureControlTwo.AddError(message);
            }
            if (SideTwoPressureControlTwo.Convert(PressureType.PoundPerSquareInchGauge) > SideTwoPressureControl.Convert(PressureType.PoundPerSquareInchGauge) * 1.501)
            {
                SideTwoPressureControlTwo.AddError(message);
            }
        }
        else if (pressureInputSix.Convert(PressureType.PoundPerSquareInchGauge) > ProcessPressureControl.Convert(PressureType.PoundPerSquareInchGauge) * 1.501)
        {
            pressureInputSix.AddError(message);
        }
    }
}
