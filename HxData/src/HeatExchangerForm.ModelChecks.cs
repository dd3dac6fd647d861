/*
 * Selection checks over heat-exchanger models, event accessors, a control-tree walk for unit
 * conversion, and one-time wiring of input validation for the form. The static checks each scan a
 * model sequence once and return as soon as the answer is known. The instance check also reads the
 * form's ProductionLocation. Conversion runs in two steps: IConversionView.Accept hands every
 * matching control, plus both side calculators, to a ControlGroup, and IConversionView.Complete
 * then finishes the group. WireEvents depends on the ModeChanged and ValidateOnExit flags and sets
 * ValidateOnExit itself, so later calls do nothing while that flag stays true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using CustomCommon.Conversion;

using CustomForms;

using HxData.Model;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// Returns true at the first non-null model whose ModelControl for the current
    /// ProductionLocation lacks the WeldedPHE option. Models with no control for that location are
    /// skipped, and an empty sequence gives false.
    /// </summary>
    internal bool IsSuperChangerSelected(IEnumerable<Model> selectedModels)
    {
        foreach (Model bom in selectedModels)
        {
            if (bom != null)
            {
                ModelControl c = bom.GetModelControl(this.ProductionLocation);
                // The mask test passes only when not every bit of WeldedPHE is set in ModelOption.
                if (c != null && (c.ModelOption & ModelOptionType.WeldedPHE) != ModelOptionType.WeldedPHE)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true at the first non-null model with IsPWOrSM set. Null entries are ignored, and an
    /// empty sequence gives false.
    /// </summary>
    internal static bool IsSuperMaxSelected(IEnumerable<Model> selectedModels)
    {
        foreach (Model e in selectedModels)
        {
            bool flag = e != null;
            if (flag)
            {
                bool flag2 = e.IsPWOrSM;
                if (flag2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false at the first non-null model that is not PW or SM. An empty or all-null
    /// sequence therefore gives true.
    /// </summary>
    internal static bool IsOnlySuperMaxOrPwSelected(IEnumerable<Model> selectedModels)
    {
        foreach (Model e in selectedModels)
        {
            bool flag = e != null;
            if (flag)
            {
                bool flag2 = !e.IsPWOrSM;
                if (flag2)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false at the first non-null model whose family code is not SuperMax. As with the
    /// check above, an empty or all-null sequence gives true.
    /// </summary>
    internal static bool IsOnlySuperMaxSelected(IEnumerable<Model> selectedModels)
    {
        foreach (Model f in selectedModels)
        {
            bool flag = f != null;
            if (flag)
            {
                bool flag2 = f.FamilyCode.Code != FamilyCodes.SuperMax;
                if (flag2)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true at the first combination whose model belongs to the SpiralTypeA family, and
    /// false if none does or the sequence is empty.
    /// </summary>
    internal static bool IsSpiralSelected(IEnumerable<ModelComb> selectedModels)
    {
        foreach (ModelComb comb in selectedModels)
        {
            FamilyCodes code = comb.Model.FamilyCode.Code;
            if (code == FamilyCodes.SpiralTypeA)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sorts models into two groups by numeric family code: codes of 30 or more count as welded,
    /// and every other entry, including null, counts as non-welded. For example, codes 12 then 35
    /// set the non-welded flag and then the welded flag, and the loop stops. An empty sequence
    /// leaves both flags false.
    /// </summary>
    internal static void CheckSelectedModels(IEnumerable<Model> selectedModels, out bool weldedPheSelected, out bool nonWeldedPheSelected)
    {
        int weldedPHE = 30;
        weldedPheSelected = false;
        nonWeldedPheSelected = false;
        foreach (Model bom in selectedModels)
        {
            if ((bom != null) && (bom.FamilyCode.code >= weldedPHE))
            {
                weldedPheSelected = true;
            }
            else
            {
                nonWeldedPheSelected = true;
            }
            // Once both flags are set, no later model can change either of them, so the scan
            // stops.
            if (weldedPheSelected && nonWeldedPheSelected)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Holds a single handler rather than a multicast list. Adding stores the new handler in
    /// lastSelectedItem, replacing any earlier one, and runs Recalculate straight away. Removing
    /// clears the slot whichever handler is passed.
    /// </summary>
    public event EventHandler<CalculationResult> SelectionChanged
    {
        add
        {
            lastSelectedItem = value;
            Recalculate();
        }
        remove
        {
            lastSelectedItem = null;
        }
    }

    /// <summary>
    /// Adds and removes handlers without a lock by using a compare-and-swap retry loop on
    /// changedHandler.
    /// </summary>
    public event EventHandler DataChanged
    {
        add
        {
            var expected = changedHandler;
            while (true)
            {
                EventHandler original = expected;
                EventHandler combination = (EventHandler)Delegate.Combine(original, value);
                // The swap succeeds only if changedHandler still holds the value the combination
                // was built from. Otherwise the observed value is returned, and the loop rebuilds
                // the combination from it so another thread's change is not lost.
                EventHandler result = Interlocked.CompareExchange(ref changedHandler, combination, original);
                if (result == original)
                {
                    break;
                }
                expected = result;
            }
        }
        remove
        {
            var original = changedHandler;
            while (true)
            {
                EventHandler expected = original;
                EventHandler removal = (EventHandler)Delegate.Remove(expected, value);
                // Uses the same retry pattern as add: if another thread replaced the delegate in
                // between, the removal is recomputed from the newer value.
                EventHandler result = Interlocked.CompareExchange(ref changedHandler, removal, expected);
                if (result == expected)
                {
                    break;
                }
                original = result;
            }
        }
    }

    /// <summary>
    /// Walks the tree depth-first, handling a child's descendants before the child itself. The
    /// container passed in is never visited by this method.
    /// </summary>
    private void ApplyVisitorToControls(Control con, ControlGroup group)
    {
        for (int i = 0; i < con.Controls.Count; i++)
        {
            Control c = con.Controls[i];
            bool flag = c.Controls.Count > 0;
            if (flag)
            {
                this.ApplyVisitorToControls(c, group);
            }
            bool flag2 = c is ApplyEventArgs;
            if (flag2)
            {
                group.Visit(c as ApplyEventArgs);
            }
        }
    }

    /// <summary>
    /// The two side calculators are visited after the tree walk through direct casts. A calculator
    /// that is not an ApplyEventArgs throws InvalidCastException.
    /// </summary>
    void IConversionView.Accept(ControlGroup group)
    {
        this.ApplyVisitorToControls(this, group);
        group.Visit((ApplyEventArgs)this.Inputs.side1Panel.calculator);
        group.Visit((ApplyEventArgs)this.Inputs.side2Panel.calculator);
    }

    void IConversionView.Complete(ControlGroup group)
    {
        // The parameterless Visit is called only after Accept has gathered the controls.
        group.Visit();
    }

    private void WireEvents()
    {
        // The body runs only when neither ModeChanged nor ValidateOnExit is set.
        bool modeChanged = ModeChanged;
        if (!modeChanged)
        {
            bool validateOnExit = ValidateOnExit;
            if (!validateOnExit)
            {
                // Outputs, pressures and the display are refreshed before any handlers are
                // attached, so these first updates raise no validation events.
                RefreshOutputs();
                ValidatePressures();
                ResetDisplay(false);
                FlangeUnitCombo.ValueValidating += ValidateUnit;
                PlateUnitCombo.ValueValidating += ValidateUnit;
                BaseValue.ValueValidating += ValidateUnit;
                PlateAreaInput.ValueValidating += ValidateUnit;
                ShellUnitCombo.ValueValidating += ValidateUnit;
                HeadUnitCombo.ValueValidating += ValidateUnit;
                TubeUnitCombo.ValueValidating += ValidateUnit;
                NozzleUnitCombo.ValueValidating += ValidateUnit;
                ChnlPanel.ValueValidating += WhenValidatingChannel;
                // An empty channel panel shows its prompt straight away. A filled one only records
                // the prompt text.
                if (ChnlPanel.Text.Length == 0)
                {
                    ChnlPanel.ShowPrompt(Labels.ChannelPrompt);
                }
                else
                {
                    ChnlPanel.SetPrompt(Labels.ChannelPrompt);
                }
                ChnlPanel.ChildValidating += ValidateShellThickness;

                TubeDiameterBox.ValueValidating += ValidateDiameter;
                HeadDiameterBox.ValueValidating += ValidateDiameter;
                // Each validator is run once by hand with a fresh CancelEventArgs, so the values
                // already in the boxes are checked without waiting for the user to leave a box.
                ValidateDiameter(TubeDiameterBox, new CancelEventArgs());
                ValidateDiameter(HeadDiameterBox, new CancelEventArgs());
                BaffleSpacingBox.ValueValidating += ValidateCount;
                TubeCountBox.ValueValidating += ValidateCount;
                ValidateCount(BaffleSpacingBox, new CancelEventArgs());
                ValidateCount(TubeCountBox, new CancelEventArgs());
                BaffleCutBox.ValueValidating += ValidateThickness;
                HeadThicknessBox.ValueValidating += ValidateThickness;
                ValidateThickness(BaffleCutBox, new CancelEventArgs());
                ValidateThickness(HeadThicknessBox, new CancelEventArgs());
                PassCountBox.ValueValidating += ValidateTubeLength;
                TubeLengthBox.ValueValidating += ValidateTubeLength;
                ValidateTubeLength(PassCountBox, new CancelEventArgs());
                ValidateTubeLength(TubeLengthBox, new CancelEventArgs());
                ShellDiameterBox.ValueValidating += ValidateShellDiameter;
                ValidateShellDiameter(ShellDiameterBox, new CancelEventArgs());
                ShellLengthBox.ValueValidating += ValidateShellLength;
                ValidateShellLength(ShellLengthBox, new CancelEventArgs());
                ShellThicknessBox.ValueValidating += ValidateShellThickness;
                ValidateShellThickness(ShellThicknessBox, new CancelEventArgs());
                ThresholdInput.ValueValidating += ValidateThreshold;
                ValidateThreshold(ThresholdInput, new CancelEventArgs());

                inletPressure.ValueValidating += ValidateLabelEntry;
                outletPressure.ValueValidating += ValidateLabelEntry;
                designPressure.ValueValidating += ValidateLabelEntry;
                designPressure2.ValueValidating += ValidateLabelEntry;
                maxPressure.ValueValidating += ValidateLabelEntry;
                minPressureControl.ValueValidating += ValidateLabelEntry;
                burstPressure.ValueValidating += ValidateLabelEntry;
                minPressure.ValueValidating += ValidateLabelEntry;
                PrimaryPressure.ValueValidating += ValidateNameEntry;
                DischargePressureControl.ValueValidating += ValidateNameEntry;
                // The temperature and pressure inputs get a second ValueValidating handler below,
                // so editing them also signals that values were applied.
                maxTemperature.ValueValidating += ConversionState.OnHeatUnitValidating;
                inletTemperature.ValueValidating += ConversionState.OnHeatUnitValidating;
                designTemperature.ValueValidating += ConversionState.OnHeatUnitValidating;
                maxPressure.TextChanged += SyncPressureValueOne;
                inletPressure.TextChanged += SyncPressureValueThree;
                designPressure.TextChanged += SyncPressureValueFour;

                maxTemperature.ValueValidating += OnInputChanged;
                inletTemperature.ValueValidating += OnInputChanged;
                designTemperature.ValueValidating += OnInputChanged;
                maxPressure.ValueValidating += OnInputChanged;
                inletPressure.ValueValidating += OnInputChanged;
                designPressure.ValueValidating += OnInputChanged;
                CheckBoxEnabled.CheckedChanged += OnInputChanged;
                CheckBoxVisible.CheckedChanged += OnInputChanged;
                engineeringStandardInput.ChildValidating += OnEngineeringStandardChanged;
                ModeSelector.ChildValidating += WhenRunningModeChanged;
                dualModeRadio.CheckedChanged += OnModeChanged;
                thirdModeRadio.CheckedChanged += OnModeChanged;
                firstModeRadio.CheckedChanged += OnModeChanged;
                ConversionState.AttachHandlers(true);
                // Setting this flag makes later calls to WireEvents skip the body, so handlers are
                // not attached twice while it stays true.
                ValidateOnExit = true;
            }
        }
    }

    /// <summary>
    /// Ignores both arguments, which lets the same method serve validation events and checkbox
    /// CheckedChanged events.
    /// </summary>
    private void OnInputChanged(object sender, EventArgs e)
    {
        OnValuesApplied();
    }

    /// <summary>
    /// Runs on every CheckedChanged from any of the three mode radios. It rebuilds the model list
    /// and marks the title as changed.
    /// </summary>
    private void OnModeChanged(object sender, EventArgs e)
    {
        RefreshModelList(false);
        UpdateDirtyTitle(true);
    }

    /// <summary>
    /// While CheckBoxEnabled is checked, CheckBoxVisible is forced on and locked. Unchecking
    /// re-enables it but leaves it checked until the user changes it.
    /// </summary>
    private void OnWeldedPheCheckChanged(object sender, EventArgs e)
    {
        bool checkBoxEnabledChecked = CheckBoxEnabled.Checked;
        if (checkBoxEnabledChecked)
        {
            CheckBoxVisible.Enabled = false;
            CheckBoxVisible.Checked = true;
        }
        else
        {
            CheckBoxVisible.Enabled = true;
        }
    }
}
