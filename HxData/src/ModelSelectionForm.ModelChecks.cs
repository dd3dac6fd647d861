/*
 * Classifies a set of selected models and wires the form's input controls to their handlers. The
 * static checks scan the models by family code or option and answer yes/no questions, and one
 * instance check also sets IsExported. ModelChanged keeps a single handler in lastState and asks
 * the presenter to raise a result at once. Changed adds and removes handlers on changedHandler
 * with a lock-free compare-and-swap loop. AttachHandlers loads initial values, subscribes the
 * handlers and calls several validators directly, then sets isResized so that later calls return
 * early.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;

#endregion

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
    #region Declarations

    /// <summary>
    /// Helper function to check the Sprial selected modles
    /// </summary>
    internal static bool IsSpiralSelected(IEnumerable<ModelComb> selectedModels)
    {
        // Any stops at the first model whose family code is SpiralTypeA, and an empty sequence
        // gives false.
        return (from model in selectedModels
                where model.Model.FamilyCode.Code == FamilyCodes.SpiralTypeA
                select model).Any();
    }

    /// <summary>
    /// Helper function to check the Sprial selected models
    /// </summary>
    internal static bool IsOnlySPWSelected(IEnumerable<ModelComb> selectedModels)
    {
        // Returns true only when every model is DPW or SPW, so an empty sequence gives true. For
        // example, {SPW, DPW} gives true, while {SPW, X} returns false as soon as it reaches X.
        foreach (ModelComb selectedModel in selectedModels)
        {
            if (selectedModel.Model.FamilyCode.Code == FamilyCodes.DPW)
            {
                continue;
            }
            if (selectedModel.Model.FamilyCode.Code == FamilyCodes.SPW)
            {
                continue;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Helper function to check the Sprial selected models
    /// </summary>
    internal static bool IsAnySPWSelected(IEnumerable<ModelComb> selectedModels)
    {
        // Returns true at the first DPW or SPW model, and an empty sequence gives false.
        foreach (ModelComb selectedModel in selectedModels)
        {
            if (selectedModel.Model.FamilyCode.Code == FamilyCodes.DPW)
            {
                return true;
            }
            if (selectedModel.Model.FamilyCode.Code == FamilyCodes.SPW)
            {
                return true;
            }
        }
        return false;
    }

    internal bool IsAnySuperchangerSelected(IEnumerable<ModelComb> selectedModels)
    {
        foreach (ModelComb selectedModel in selectedModels)
        {
            // Null entries are skipped rather than dereferenced.
            if (selectedModel != null)
            {
                // The switch compares the whole option value, not single bits. Electronic,
                // MechanicallyAffixed and exactly Glued|MechanicallyAffixed match, but Glued alone
                // or other combinations fall through.
                switch (selectedModel.ModelOption)
                {
                    case ModelOptionType.Electronic:
                    case ModelOptionType.MechanicallyAffixed:
                    case ModelOptionType.Glued | ModelOptionType.MechanicallyAffixed:
                        return true;
                }
            }
        }
        return false;
    }

    internal bool IsAnyDRARETRAModelSelected(IEnumerable<ModelComb> selectedModels)
    {
        foreach (ModelComb selectedModel in selectedModels)
        {
            // Null entries are skipped. When no DRARETRA model is found, the method returns false
            // and leaves IsExported unchanged.
            if (selectedModel != null)
            {
                if (selectedModel.IsDRARETRA)
                {
                    // Side effect: the first DRARETRA model found sets IsExported, and the scan stops
                    // there. IsExported is never reset to false here.
                    IsExported = true;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Splits the models into welded and non-welded by family code.
    /// </summary>
    internal static void CheckSelectedModels(IEnumerable<HxData.Model.Model> selectedModels, out bool weldedPheSelected, out bool nonWeldedPheSelected)
    {
        // Both flags start false, so an empty sequence leaves them both false.
        weldedPheSelected = false;
        nonWeldedPheSelected = false;
        foreach (var model in selectedModels)
        {
            // A family code of 30 or more counts as welded. A null model goes to the else branch
            // and counts as non-welded.
            if (model != null && model.FamilyCode.code >= 30)
            {
                weldedPheSelected = true;
            }
            else
            {
                nonWeldedPheSelected = true;
            }
            // Once both kinds are seen, the loop stops early. For example, codes 12 then 35 set
            // non-welded, then welded, then break.
            if (weldedPheSelected && nonWeldedPheSelected)
            {
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Add stores only the newest handler and replaces any earlier one. It then calls
    /// RaiseResultChanged right away so the new subscriber gets a current result.
    /// </summary>
    public event EventHandler<CalculationResult> ModelChanged
    {
        add
        {
            lastState = value;
            PresenterInstance.RaiseResultChanged();
        }
        remove
        {
            // Remove clears lastState whichever handler is passed.
            lastState = null;
        }
    }

    public event EventHandler Changed
    {
        add
        {
            // Reads the current list, builds a combined delegate and swaps it in only if
            // changedHandler still equals what was read.
            EventHandler current = changedHandler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = Interlocked.CompareExchange(ref changedHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            EventHandler current = changedHandler;
            EventHandler previous;
            do
            {
                previous = current;
                // Same retry loop as add, but with Delegate.Remove to drop the handler.
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref changedHandler, reduced, previous);
            }
            while (current != previous);
        }
    }

    /// <summary>
    /// Recursively add the selectable controls to the group
    /// </summary>
    private void WireControls(Control control, ComponentGroup group)
    {
        // Depth-first walk: a control's descendants are added to the group before the control
        // itself.
        for (int index = 0; index < control.Controls.Count; index++)
        {
            Control childControl = control.Controls[index];
            if (childControl.Controls.Count > 0)
            {
                WireControls(childControl, group);
            }
            if (childControl is ISelectable)
            {
                group.Add(childControl as ISelectable);
            }
        }
    }

    void IModelSelectionView.AttachSelectables(ComponentGroup group)
    {
        WireControls(this, group);
        // Both flash panels are added after the tree walk. The cast throws if a panel does not
        // implement ISelectable.
        group.Add((ISelectable)Presenter.SideOnePanel.flashPanel);
        group.Add((ISelectable)Presenter.SideTwoPanel.flashPanel);
    }

    void IModelSelectionView.DetachSelectables(ComponentGroup group)
    {
        group.DetachAll();
    }

    private void AttachHandlers()
    {
        // Either flag makes the whole wiring step return early.
        if (hasAppliedDefaults)
        {
            return;
        }
        if (isResized)
        {
            return;
        }
        LoadInitialValues();
        // The placeholder handlers are attached only if defaultOptionCheck is already checked at
        // this point.
        if (defaultOptionCheck.Checked)
        {
            furnaceChoice.ValueValidating += HandlePlaceholderEvent;
            outletPressureBox.ValueValidating += HandlePlaceholderEvent;
        }
        ValidatePressureLimits();
        UpdateInputState(false);

        flowRateBox.ValueValidating += SaveSettingsBeforeClose;
        senaryChoice.ValueValidating += SaveSettingsBeforeClose;
        heatPumpChoice.ValueValidating += SaveSettingsBeforeClose;
        furnaceChoice.ValueValidating += SaveSettingsBeforeClose;
        inletTemperatureBox.ValueValidating += SaveSettingsBeforeClose;
        outletTemperatureBox.ValueValidating += SaveSettingsBeforeClose;
        inletPressureBox.ValueValidating += SaveSettingsBeforeClose;
        outletPressureBox.ValueValidating += SaveSettingsBeforeClose;

        SideOneSelector.ValueValidating += HandleFormLoad;
        if (SideOneSelector.Text.Length != 0)
        {
            SideOneSelector.UpdateWatermark(Localizer.LocalizedText037);
        }
        else
        {
            SideOneSelector.SetWatermark(Localizer.LocalizedText037);
        }
        SideOneSelector.SelectedIndexChanged += OnSelectorFourChanged;

        ItemSelectorNine.ValueValidating += ValidateLimitSelection;
        ItemSelectorFive.ValueValidating += ValidateLimitSelection;
        // Each validator is called once with a fresh CancelEventArgs so the current values are
        // checked now, without waiting for a user edit.
        ValidateLimitSelection(ItemSelectorNine, new CancelEventArgs());
        ValidateLimitSelection(ItemSelectorFive, new CancelEventArgs());

        ItemSelectorTen.ValueValidating += ValidateRangeSelection;
        ItemSelectorSeven.ValueValidating += ValidateRangeSelection;
        ValidateRangeSelection(ItemSelectorTen, new CancelEventArgs());
        ValidateRangeSelection(ItemSelectorSeven, new CancelEventArgs());

        ItemSelectorEleven.ValueValidating += HandleEngineeringStandardChanged;
        ItemSelectorSix.ValueValidating += HandleEngineeringStandardChanged;
        HandleEngineeringStandardChanged(ItemSelectorEleven, new CancelEventArgs());
        HandleEngineeringStandardChanged(ItemSelectorSix, new CancelEventArgs());

        ItemSelectorTwelve.ValueValidating += HandlePerformanceFactorChanged;
        ItemSelectorEight.ValueValidating += HandlePerformanceFactorChanged;
        HandlePerformanceFactorChanged(ItemSelectorTwelve, new CancelEventArgs());
        HandlePerformanceFactorChanged(ItemSelectorEight, new CancelEventArgs());

        ItemSelectorTwo.ValueValidating += ValidateSecondSelection;
        ValidateSecondSelection(ItemSelectorTwo, new CancelEventArgs());
        ItemSelectorThree.ValueValidating += ValidateThirdSelection;
        ValidateThirdSelection(ItemSelectorThree, new CancelEventArgs());
        ItemSelectorFour.ValueValidating += OnSelectorFourChanged;
        // OnSelectorFourChanged is also subscribed to SideOneSelector.SelectedIndexChanged above,
        // so either control triggers it.
        OnSelectorFourChanged(ItemSelectorFour, new CancelEventArgs());

        flowRateTextBox.ValueValidating += ValidateFlowTextInput;
        ValidateFlowTextInput(flowRateTextBox, new CancelEventArgs());

        SideOnePressureControl.ValueValidating += OnTextBoxValidating;
        SideOnePressureControlTwo.ValueValidating += OnTextBoxValidating;
        SideTwoPressureControl.ValueValidating += OnTextBoxValidating;
        SideTwoPressureControlTwo.ValueValidating += OnTextBoxValidating;
        ProcessPressureControl.ValueValidating += OnTextBoxValidating;
        pressureInputSix.ValueValidating += OnTextBoxValidating;
        pressureInputSeven.ValueValidating += OnTextBoxValidating;
        pressureInputEight.ValueValidating += OnTextBoxValidating;
        // These two converters use OnAltTextBoxValidating instead of OnTextBoxValidating.
        operatingPressureConverter.ValueValidating += OnAltTextBoxValidating;
        dischargePressure.ValueValidating += OnAltTextBoxValidating;

        // The temperature controls get the presenter's validator here and are subscribed to
        // HandleInputChanged again further down.
        shellTempConverter.ValueValidating += PresenterInstance.OnValidating;
        SideOneTemperatureControl.ValueValidating += PresenterInstance.OnValidating;
        SideTwoTemperatureControl.ValueValidating += PresenterInstance.OnValidating;

        ProcessPressureControl.TextChanged += OnPrimaryPressureChanged;
        SideOnePressureControl.TextChanged += OnTertiaryPressureChanged;
        SideTwoPressureControl.TextChanged += OnQuaternaryPressureChanged;

        // Pressure and temperature edits and both checkboxes feed UpdateCalculationInputs through
        // HandleInputChanged.
        shellTempConverter.ValueValidating += HandleInputChanged;
        SideOneTemperatureControl.ValueValidating += HandleInputChanged;
        SideTwoTemperatureControl.ValueValidating += HandleInputChanged;
        ProcessPressureControl.ValueValidating += HandleInputChanged;
        SideOnePressureControl.ValueValidating += HandleInputChanged;
        SideTwoPressureControl.ValueValidating += HandleInputChanged;
        FirstCheckBox.CheckedChanged += HandleInputChanged;
        SecondCheckBox.CheckedChanged += HandleInputChanged;

        // The same HandleEngineeringStandardChanged handler also responds to ItemSelectorOne
        // selection changes.
        ItemSelectorOne.SelectedIndexChanged += HandleEngineeringStandardChanged;
        diagonalFlowRadio.CheckedChanged += HandleRadioChanged;
        noRangeRadio.CheckedChanged += HandleRadioChanged;
        fullRangeRadio.CheckedChanged += HandleRadioChanged;

        // The presenter attaches its own handlers after all of the form's handlers are in place.
        PresenterInstance.AttachHandlers(true);
        // With the default option on, the first option and gasket checkboxes are forced off and
        // locked.
        if (defaultOptionCheck.Checked)
        {
            firstOptionCheck.Checked = false;
            includeGasketCheck.Checked = false;
            firstOptionCheck.Enabled = false;
            includeGasketCheck.Enabled = false;
        }
        // Set last, so the guard at the top returns early on any later call.
        isResized = true;
    }

    private void HandleInputChanged(object sender, EventArgs e)
    {
        UpdateCalculationInputs();
    }

    private void HandleRadioChanged(object sender, EventArgs e)
    {
        // Refreshes first, then marks the title as dirty.
        RefreshOnUiThread();
        UpdateDirtyTitle(true);
    }

    private void HandleWeldedChanged(object sender, EventArgs e)
    {
        // A checked FirstCheckBox forces SecondCheckBox to checked and locks it. Unchecking
        // FirstCheckBox only re-enables SecondCheckBox and leaves it checked.
        if (FirstCheckBox.Checked)
        {
            SecondCheckBox.Enabled = false;
            SecondCheckBox.Checked = true;
        }
        else
        {
            SecondCheckBox.Enabled = true;
        }
    }
}
