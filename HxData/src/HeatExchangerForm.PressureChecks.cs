/*
 * Handles pressure and temperature checks, panel colours and paired input values for the heat
 * exchanger sizing form. Validating handlers on the pressure boxes first check for empty text,
 * then call ValidatePressures, which marks errors that depend on several fields directly on the
 * controls. ValidateChildren runs every field validator with one shared CancelEventArgs and
 * combines that with the conversion state's own result. TextChanged handlers copy a source
 * pressure, scaled by cachedTestPressureFactor, into its paired control. UnhookEvents removes all
 * of these subscriptions together and clears ValidateOnExit, so a later call does nothing.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CustomForms;
using Measurements;

using Common;

#endregion

/// <summary>
/// Heat exchanger sizing form.
/// </summary>
public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    #region Properties

    /// <summary>
    /// Gets the flow direction stored on the flow direction button.
    /// </summary>
    public FlowDirectionFluid FlowDirection
    {
        get
        {
            // A null Tag, or a Tag of any other type, falls back to CounterCurrent, so callers
            // always get a valid direction even before the button has been set up.
            return (flowDirectionButton.Tag is FlowDirectionFluid) ? (FlowDirectionFluid)flowDirectionButton.Tag : FlowDirectionFluid.CounterCurrent;
        }
    }

    #endregion Properties

    #region Private Methods

    /// <summary>
    /// Detaches the input handlers once.
    /// </summary>
    private void UnhookEvents()
    {
        // ValidateOnExit acts as the "still hooked" flag: it is cleared at the end, so a second
        // call returns here without touching any control.
        if (!ValidateOnExit)
        {
            return;
        }

        // In C#, removing a delegate that was never added does nothing, so each line is harmless
        // even if the matching subscription did not happen.
        FlangeUnitCombo.ValueValidating -= ValidateUnit;
        PlateUnitCombo.ValueValidating -= ValidateUnit;
        BaseValue.ValueValidating -= ValidateUnit;
        PlateAreaInput.ValueValidating -= ValidateUnit;
        ShellUnitCombo.ValueValidating -= ValidateUnit;
        HeadUnitCombo.ValueValidating -= ValidateUnit;
        TubeUnitCombo.ValueValidating -= ValidateUnit;
        NozzleUnitCombo.ValueValidating -= ValidateUnit;
        TubeDiameterBox.ValueValidating -= ValidateDiameter;
        HeadDiameterBox.ValueValidating -= ValidateDiameter;
        BaffleSpacingBox.ValueValidating -= ValidateCount;
        TubeCountBox.ValueValidating -= ValidateCount;
        BaffleCutBox.ValueValidating -= ValidateThickness;
        HeadThicknessBox.ValueValidating -= ValidateThickness;
        PassCountBox.ValueValidating -= ValidateTubeLength;
        TubeLengthBox.ValueValidating -= ValidateTubeLength;
        ChnlPanel.ValueValidating -= WhenValidatingChannel;
        ChnlPanel.ChildValidating -= ValidateShellThickness;
        ShellDiameterBox.ValueValidating -= ValidateShellDiameter;
        ShellLengthBox.ValueValidating -= ValidateShellLength;
        ShellThicknessBox.ValueValidating -= ValidateShellThickness;
        ThresholdInput.ValueValidating -= ValidateThreshold;
        inletPressure.ValueValidating -= ValidateLabelEntry;
        outletPressure.ValueValidating -= ValidateLabelEntry;
        designPressure.ValueValidating -= ValidateLabelEntry;
        designPressure2.ValueValidating -= ValidateLabelEntry;
        maxPressure.ValueValidating -= ValidateLabelEntry;
        minPressureControl.ValueValidating -= ValidateLabelEntry;
        burstPressure.ValueValidating -= ValidateLabelEntry;
        minPressure.ValueValidating -= ValidateLabelEntry;
        PrimaryPressure.ValueValidating -= ValidateNameEntry;
        DischargePressureControl.ValueValidating -= ValidateNameEntry;
        // The temperature boxes have two validating subscriptions, the conversion state's handler
        // and OnInputChanged further down, and each must be removed separately.
        maxTemperature.ValueValidating -= ConversionState.OnHeatUnitValidating;
        inletTemperature.ValueValidating -= ConversionState.OnHeatUnitValidating;
        designTemperature.ValueValidating -= ConversionState.OnHeatUnitValidating;
        // These TextChanged handlers are the pairing copies; removing them stops edits to
        // maxPressure, inletPressure and designPressure from overwriting their partner fields.
        maxPressure.TextChanged -= SyncPressureValueOne;
        inletPressure.TextChanged -= SyncPressureValueThree;
        designPressure.TextChanged -= SyncPressureValueFour;
        maxTemperature.ValueValidating -= OnInputChanged;
        inletTemperature.ValueValidating -= OnInputChanged;
        designTemperature.ValueValidating -= OnInputChanged;
        maxPressure.ValueValidating -= OnInputChanged;
        inletPressure.ValueValidating -= OnInputChanged;
        designPressure.ValueValidating -= OnInputChanged;
        CheckBoxEnabled.CheckedChanged -= OnInputChanged;
        CheckBoxVisible.CheckedChanged -= OnInputChanged;
        engineeringStandardInput.ChildValidating -= OnEngineeringStandardChanged;
        ModeSelector.ChildValidating -= WhenRunningModeChanged;
        dualModeRadio.CheckedChanged -= OnModeChanged;
        thirdModeRadio.CheckedChanged -= OnModeChanged;
        firstModeRadio.CheckedChanged -= OnModeChanged;
        // The conversion state detaches its own subscriptions here, after the form's, before the
        // flag is cleared.
        ConversionState.DetachHandlers();

        ValidateOnExit = false;
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Commits the pending conversion and closes the drop down.
    /// </summary>
    public void CloseOwnerWindow()
    {
        // The conversion state's drop downs are closed before the owner drop down, so any pending
        // conversion is finished while its host is still open.
        ConversionState.CloseDropDowns();
        ((CloseIconControl)formState).DropDown.Close();
    }

    /// <summary>
    /// Applies the background colors to the input panels.
    /// </summary>
    public void ApplyPanelColors(Color primaryColor, Color secondaryColor)
    {
        // Guest users get the default background on these two panels whatever colours are passed
        // in; every other panel below uses the given colours in both cases.
        if (MainForm2.IsGuestUser)
        {
            panelFlangeHost.BackColor = DefaultBackColor;
            bottomRightPanel.BackColor = DefaultBackColor;
        }
        else
        {
            panelFlangeHost.BackColor = primaryColor;
            bottomRightPanel.BackColor = secondaryColor;
        }
        panelNozzleRight.BackColor = primaryColor;
        panelNozzleLeft.BackColor = secondaryColor;
        NozzlePanel.BackColor = primaryColor;
        PanelTop.BackColor = primaryColor;
        FlangePanel.BackColor = secondaryColor;
        PanelMiddle.BackColor = secondaryColor;
        // HeadPanel ignores both arguments and is always dark gray.
        HeadPanel.BackColor = Color.DarkGray;

        // When the primary colour is the highlight colour, only labels on the primary-coloured
        // panels turn white. The early return skips the secondary check, so at most one pair of
        // panels is changed per call. Labels are never set back to another colour here.
        if (primaryColor == CredentialHelpers.HighlightColor)
        {
            // Only direct children are visited, and only Label controls are recoloured; labels
            // nested inside child containers keep their colour.
            for (int i = 0; i < NozzlePanel.Controls.Count; i++)
            {
                Control c = NozzlePanel.Controls[i];
                if (c is System.Windows.Forms.Label)
                {
                    c.ForeColor = Color.White;
                }
            }
            for (int i = 0; i < PanelTop.Controls.Count; i++)
            {
                Control c = PanelTop.Controls[i];
                if (c is System.Windows.Forms.Label)
                {
                    c.ForeColor = Color.White;
                }
            }
            return;
        }
        // This branch is reached only when the primary colour is not the highlight colour.
        if (secondaryColor == CredentialHelpers.HighlightColor)
        {
            for (int i = 0; i < FlangePanel.Controls.Count; i++)
            {
                Control c = FlangePanel.Controls[i];
                if (c is System.Windows.Forms.Label)
                {
                    c.ForeColor = Color.White;
                }
            }
            for (int i = 0; i < PanelMiddle.Controls.Count; i++)
            {
                Control c = PanelMiddle.Controls[i];
                if (c is System.Windows.Forms.Label)
                {
                    c.ForeColor = Color.White;
                }
            }
        }
    }

    /// <summary>
    /// Validates all input controls of the form.
    /// </summary>
    public override bool ValidateChildren()
    {
        // One CancelEventArgs is shared by every validator below, so if any of them sets Cancel,
        // the whole method returns false, even when the other checks pass.
        CancelEventArgs _args = new CancelEventArgs(false);
        bool _valid = ConversionState.ValidateInputs();
        // ValidatePressures returns nothing; it only shows or clears error marks, so it does not
        // affect the returned value.
        ValidatePressures();
        ValidateShellThickness(ShellThicknessBox, _args);
        ValidateShellLength(ShellLengthBox, _args);
        ValidateShellDiameter(ShellDiameterBox, _args);
        WhenValidatingRvalue(MinimumValueInput, _args);
        // PassCountBox and TubeLengthBox share ValidateTubeLength, matching how they are
        // subscribed; the same pairing applies to the thickness, count and diameter calls.
        ValidateTubeLength(PassCountBox, _args);
        ValidateTubeLength(TubeLengthBox, _args);
        ValidateThickness(BaffleCutBox, _args);
        ValidateThickness(HeadThicknessBox, _args);
        ValidateCount(BaffleSpacingBox, _args);
        ValidateCount(TubeCountBox, _args);
        ValidateDiameter(TubeDiameterBox, _args);
        ValidateDiameter(HeadDiameterBox, _args);
        WhenValidatingChannel(ChnlPanel, _args);
        // flowListBox.ValidateChildren() sits on the left of && so it always runs and shows its
        // own errors, even when _valid is already false.
        _valid = flowListBox.ValidateChildren() && _valid;
        if (_args.Cancel)
        {
            return false;
        }
        return _valid;
    }

    /// <summary>
    /// Checks the temperature entries against the given side temperatures.
    /// </summary>
    public void ValidateTemperatures(HeatExchangerSide side, Temperature temperature1, Temperature temperature2, Temperature temperature3, Temperature temperature4)
    {
        // In one-node semi-welded mode, the inlet and design temperature boxes are checked and
        // maxTemperature is cleared; otherwise only maxTemperature is checked and the other two
        // are cleared. A stale error from the other mode is therefore never left behind.
        if (IsOneNodeSemiWeldedSelected())
        {
            if (side == HeatExchangerSide.Side1)
            {
                // Both sides are converted to Fahrenheit before comparing, so entries in different
                // units compare correctly. For example, 40 °C (104 °F) against a side temperature
                // of 110 °F shows the error. A null side temperature always clears it.
                if (temperature1 != null && inletTemperature.SelectedTemperature.Convert(TemperatureType.Fahrenheit) < temperature1.Convert(TemperatureType.Fahrenheit))
                    inletTemperature.ShowError(StringTable.GetText2(71748));
                else
                    inletTemperature.RemoveError(StringTable.GetText2(71748));

                if (temperature4 != null && designTemperature.SelectedTemperature.Convert(TemperatureType.Fahrenheit) < temperature4.Convert(TemperatureType.Fahrenheit))
                    designTemperature.ShowError(StringTable.GetText2(71748));
                else
                    designTemperature.RemoveError(StringTable.GetText2(71748));
            }
            else
            {
                // On the other side, the design box is compared with temperature3 and the inlet
                // box with temperature2, the opposite of Side1's pairing of inlet with
                // temperature1 and design with temperature4.
                if (temperature3 != null && designTemperature.SelectedTemperature.Convert(TemperatureType.Fahrenheit) < temperature3.Convert(TemperatureType.Fahrenheit))
                    designTemperature.ShowError(StringTable.GetText2(71748));
                else
                    designTemperature.RemoveError(StringTable.GetText2(71748));

                if (temperature2 != null && inletTemperature.SelectedTemperature.Convert(TemperatureType.Fahrenheit) < temperature2.Convert(TemperatureType.Fahrenheit))
                    inletTemperature.ShowError(StringTable.GetText2(71748));
                else
                    inletTemperature.RemoveError(StringTable.GetText2(71748));
            }
            maxTemperature.RemoveError(StringTable.GetText2(71748));
        }
        else
        {
            if (side == HeatExchangerSide.Side1)
            {
                if (temperature1 != null && maxTemperature.SelectedTemperature.Convert(TemperatureType.Fahrenheit) < temperature1.Convert(TemperatureType.Fahrenheit))
                    maxTemperature.ShowError(StringTable.GetText2(71748));
                else
                    maxTemperature.RemoveError(StringTable.GetText2(71748));
            }
            else if (temperature3 != null && maxTemperature.SelectedTemperature.Convert(TemperatureType.Fahrenheit) < temperature3.Convert(TemperatureType.Fahrenheit))
                maxTemperature.ShowError(StringTable.GetText2(71748));
            else
                maxTemperature.RemoveError(StringTable.GetText2(71748));

            inletTemperature.RemoveError(StringTable.GetText2(71748));
            designTemperature.RemoveError(StringTable.GetText2(71748));
        }

        // In metric mode, Fluid_Side1 is called once the temperature errors have been set.
        if (IsMetricMode)
        {
            Fluid_Side1();
        }
    }

    /// <summary>
    /// Checks the pressure entries against the design limits.
    /// </summary>
    public void ValidatePressures()
    {
        bool _semiWelded = IsOneNodeSemiWeldedSelected();
        bool _superChanger = HasSuperChangerSelection();

        // While ModeChanged is true, no marks are set or cleared, so existing error marks stay as
        // they are.
        if (ModeChanged)
        {
            return;
        }

        double _minimum;
        // _minimum is the larger of the burst and minimum pressures, each converted to psia.
        if (burstPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchAbsolute) > minPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchAbsolute))
            _minimum = burstPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchAbsolute);
        else
            _minimum = minPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchAbsolute);

        double _primary;
        // The larger of the primary and discharge pressures is chosen by comparing in psia, but
        // the value kept is in psig. For example, primary 80 psig and discharge 60 psig give
        // _primary = 80.
        if (PrimaryPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchAbsolute) > DischargePressureControl.SelectedPressure.Convert(PressureType.PoundPerSquareInchAbsolute))
            _primary = PrimaryPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge);
        else
            _primary = DischargePressureControl.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge);

        string _message = StringTable.GetText2(71779);
        if (_semiWelded)
        {
            // In semi-welded mode, only the active side's box is checked against the lower bounds
            // and the other box is cleared.
            if (ConversionState.ActiveSide == HeatExchangerSide.Side1)
            {
                // The value fails if it is below either bound. For example, with _primary 80 and
                // _minimum 90, an entry of 85 psig shows the error because 85 < 90.
                if (inletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < _primary || inletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < _minimum)
                    inletPressure.ShowError(_message);
                else
                    inletPressure.ClearErrors();
                designPressure.ClearErrors();
            }
            else
            {
                if (designPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < _primary || designPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < _minimum)
                    designPressure.ShowError(_message);
                else
                    designPressure.ClearErrors();
                inletPressure.ClearErrors();
            }
            maxPressure.ClearErrors();
        }
        else
        {
            if (maxPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < _primary || maxPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < _minimum)
                maxPressure.ShowError(_message);
            else
                maxPressure.ClearErrors();
            inletPressure.ClearErrors();
            designPressure.ClearErrors();
        }

        _message = StringTable.GetText2(71804);
        if (_semiWelded)
        {
            // maxPressurePsig is the upper bound here, compared in psig.
            if (inletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) > maxPressurePsig)
                inletPressure.ShowError(_message);
            if (designPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) > maxPressurePsig)
                designPressure.ShowError(_message);
        }
        else if (maxPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) > maxPressurePsig)
        {
            maxPressure.ShowError(_message);
        }

        _message = StringTable.GetText2(71829);
        if (_semiWelded)
        {
            // The paired field must not be lower than its source: outlet against inlet, second
            // design against design, and in the other mode minPressureControl against maxPressure.
            if (outletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < inletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge))
                outletPressure.ShowError(_message);
            else
                outletPressure.ClearErrors();
            if (designPressure2.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < designPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge))
                designPressure2.ShowError(_message);
            else
                designPressure2.ClearErrors();
            minPressureControl.ClearErrors();
        }
        else
        {
            if (minPressureControl.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) < maxPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge))
                minPressureControl.ShowError(_message);
            else
                minPressureControl.ClearErrors();
            outletPressure.ClearErrors();
            designPressure2.ClearErrors();
        }

        // The ratio checks below apply only when a super changer is selected; otherwise the method
        // ends here.
        if (!_superChanger)
        {
            return;
        }

        _message = StringTable.GetText2(71873);
        if (_semiWelded)
        {
            // The paired value may be at most 1.501 times its source, compared in psig. For
            // example, inlet 100 psig allows an outlet of up to 150.1; 151 shows the error. Like
            // the upper-limit pass, this only adds errors.
            if (outletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) > inletPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) * 1.501)
                outletPressure.ShowError(_message);
            if (designPressure2.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) > designPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) * 1.501)
                designPressure2.ShowError(_message);
        }
        else if (minPressureControl.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) > maxPressure.SelectedPressure.Convert(PressureType.PoundPerSquareInchGauge) * 1.501)
        {
            minPressureControl.ShowError(_message);
        }
    }

    #endregion Public Methods

    #region Private event handlers

    /// <summary>
    /// Handles click event for the help LinkLabel.
    /// </summary>
    private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The help drop down is shown anchored on the help link through formState.
        formState.ShowDropDown(helpLink);
    }

    /// <summary>
    /// The event data travels on a StateTextUpdater, not in the state argument, which is null;
    /// UIContext.Send then invokes the updater's ShowStateText.
    /// </summary>
    private void MarshalToUiThread(object sender, CustomerDetailsEventArgs e)
    {
        StateTextUpdater _updater = new StateTextUpdater();
        _updater.State = e;
        _updater.Owner = this;
        UIContext.Send(new SendOrPostCallback(_updater.ShowStateText), null);
    }

    /// <summary>
    /// Used for the pressure boxes listed in UnhookEvents. Empty text gets an error mark, but
    /// e.Cancel is never set, so focus can still leave the box.
    /// </summary>
    private void ValidateLabelEntry(object sender, CancelEventArgs e)
    {
        if ((sender as ValidatedTextBox).Text.Length == 0)
        {
            (sender as ValidatedTextBox).ShowError(StringTable.GetText2(71683));
        }
        else
        {
            (sender as ValidatedTextBox).RemoveError(StringTable.GetText2(71683));
        }
        // Every edit re-runs the cross-field pressure checks, because changing one box can create
        // or clear errors on its partner boxes.
        ValidatePressures();
    }

    /// <summary>
    /// Same as ValidateLabelEntry but with a different message; it is used for the primary and
    /// discharge pressure boxes, which feed _primary in ValidatePressures.
    /// </summary>
    private void ValidateNameEntry(object sender, CancelEventArgs e)
    {
        if ((sender as ValidatedTextBox).Text.Length == 0)
        {
            (sender as ValidatedTextBox).ShowError(StringTable.GetText2(71715));
        }
        else
        {
            (sender as ValidatedTextBox).RemoveError(StringTable.GetText2(71715));
        }
        ValidatePressures();
    }

    /// <summary>
    /// Empty text leaves the paired value unchanged. Otherwise the target becomes source ×
    /// cachedTestPressureFactor, converted from the source unit to the target unit. For example, 100 with
    /// cachedTestPressureFactor 1.5 in the same unit gives 150.
    /// </summary>
    private void SyncPressureValueOne(object sender, EventArgs e)
    {
        if (maxPressure.Text.Length > 0)
        {
            double _value = maxPressure.Value;
            // The factor is applied in the source unit before conversion. For example, 100 psig
            // with factor 1.5 becomes 150 psig, which is then converted into whatever unit
            // minPressureControl shows.
            minPressureControl.Value = Measurement<PressureType, Pressure>.Convert(maxPressure.SelectedPressureType, minPressureControl.SelectedPressureType, _value * cachedTestPressureFactor);
        }
    }

    /// <summary>
    /// Same copy as SyncPressureValueOne, from designPressureInput into testPressureInput.
    /// </summary>
    private void SyncPressureValueTwo(object sender, EventArgs e)
    {
        if (designPressureInput.Text.Length > 0)
        {
            double _value = designPressureInput.Value;
            testPressureInput.Value = Measurement<PressureType, Pressure>.Convert(designPressureInput.SelectedPressureType, testPressureInput.SelectedPressureType, _value * cachedTestPressureFactor);
        }
    }

    /// <summary>
    /// Copies inletPressure into outletPressure; it is subscribed to inletPressure.TextChanged, so
    /// outlet follows every inlet keystroke.
    /// </summary>
    private void SyncPressureValueThree(object sender, EventArgs e)
    {
        if (inletPressure.Text.Length > 0)
        {
            double _value = inletPressure.Value;
            outletPressure.Value = Measurement<PressureType, Pressure>.Convert(inletPressure.SelectedPressureType, outletPressure.SelectedPressureType, _value * cachedTestPressureFactor);
        }
    }

    /// <summary>
    /// Copies designPressure into designPressure2, the pair that ValidatePressures checks in
    /// semi-welded mode.
    /// </summary>
    private void SyncPressureValueFour(object sender, EventArgs e)
    {
        if (designPressure.Text.Length > 0)
        {
            double _value = designPressure.Value;
            designPressure2.Value = Measurement<PressureType, Pressure>.Convert(designPressure.SelectedPressureType, designPressure2.SelectedPressureType, _value * cachedTestPressureFactor);
        }
    }

    /// <summary>
    /// Keeps RadioOptionFirst the opposite of BottomRadio. Assigning Checked raises CheckedChanged
    /// only when the value actually changes, so this and SyncCheckedSecond settle after one round
    /// instead of looping.
    /// </summary>
    private void SyncCheckedFirst(object sender, EventArgs e)
    {
        RadioOptionFirst.Checked = !BottomRadio.Checked;
    }

    /// <summary>
    /// The mirror of SyncCheckedFirst: BottomRadio follows the opposite of RadioOptionFirst.
    /// </summary>
    private void SyncCheckedSecond(object sender, EventArgs e)
    {
        BottomRadio.Checked = !RadioOptionFirst.Checked;
    }

    #endregion Private event handlers
}
