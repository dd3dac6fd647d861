/*
 * Resets the model-selection form to its default inputs, and provides static helpers that walk the
 * model tree and test selected models. ResetFormState detaches event handlers and sets every
 * control to a default value. It then re-runs the dependent change handlers, pushes the unit
 * system and cleared inputs to the presenter, and reattaches handlers before marking the title.
 * GetCheckedModels and CheckLeafNodes recurse through nested CheckNode collections. The
 * Is*Selected predicates scan the models or model combinations behind DuplicateItems for family or
 * option traits.
 */
using Common;
using CustomCommon;
using HxData.Model;
using Measurements;
using Measurements.UnitSystems;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView
{
    public void ResetFormState()
    {
        Velocity velocity;
        Velocity velocity2;
        ModelFlowType type;
        // The finally block turns off the wait cursor even if a reset step throws. DoEvents lets
        // the cursor change repaint before and after the long run of control updates.
        try
        {
            Application.UseWaitCursor = true;
            Application.DoEvents();
            // Handlers stay detached until AttachHandlers near the end, so the many programmatic
            // value changes below do not each fire change logic.
            this.DetachEventHandlers();
            this.IsReadOnly2 = true;
            this.ProductionLocationCombo.SelectedValue = AppSetting.ConfiguredIntValue;
            this.ItemSelectorOne.SelectedValue = (EngineeringStandards)AppSetting.Settings[StringTable.GetString(64331)].AsInt();
            this.SequenceSuffix = string.Empty;
            this.landscapeRadio.Checked = true;
            this.helpLinkLabel.Text = StringTable.GetString(21901);
            this.ResultsProvider.ResetFields();
            // NamedControls is rebuilt from empty, so each selector below gets exactly one entry.
            // ApplyNamedRuns uses the list later when the run type is Optimization.
            this.DuplicateItems.Clear();
            this.NamedControls.Clear();
            this.RegisterNamedRun(this.ItemSelectorFour.Name);
            this.RegisterNamedRun(this.ItemSelectorThree.Name);
            this.RegisterNamedRun(this.ItemSelectorTwo.Name);
            this.RegisterNamedRun(this.ItemSelectorTwelve.Name);
            this.RegisterNamedRun(this.ItemSelectorEight.Name);
            this.RegisterNamedRun(this.ItemSelectorEleven.Name);
            this.RegisterNamedRun(this.ItemSelectorSix.Name);
            this.RegisterNamedRun(this.ItemSelectorTen.Name);
            this.RegisterNamedRun(this.ItemSelectorSeven.Name);
            this.RegisterNamedRun(this.ItemSelectorNine.Name);
            this.RegisterNamedRun(this.ItemSelectorFive.Name);
            // Each selector gets a placeholder "unknown" object, except the two gasket selectors,
            // which default to NBR.
            this.ItemSelectorFour.SelectedItem = new UnknownFrameType();
            this.ItemSelectorThree.SelectedItem = new UnknownMetalMaterial();
            this.ItemSelectorTwo.SelectedItem = new UnknownPlateThickness();
            this.ItemSelectorTwelve.SelectedItem = GasketMatlCodes.NBR;
            this.ItemSelectorEight.SelectedItem = GasketMatlCodes.NBR;
            this.ItemSelectorEleven.SelectedItem = new UnknownMetalMaterial();
            this.ItemSelectorSix.SelectedItem = new UnknownMetalMaterial();
            this.ItemSelectorTen.SelectedItem = new UnknownNominalSize();
            this.ItemSelectorSeven.SelectedItem = new UnknownNominalSize();
            this.ItemSelectorNine.SelectedItem = new UnknownConnectionCode();
            this.ItemSelectorFive.SelectedItem = new UnknownConnectionCode();
            this.SequenceValue = 0;
            this.MainGridSelectorTwo.Value = (decimal)AppSettings2.DefaultMinimum;
            this.fahrenheitOptionCheckBox.Checked = false;
            this.includeFlangeCheck.Checked = false;
            this.celsiusOptionCheckBox.Checked = false;
            this.includeBoltCheck.Checked = false;
            this.SideOneRadioButton.Checked = true;
            this.multiModeRadio.Checked = true;
            this.sideOneFluidSelector.ResetSelectionState();
            this.sideTwoFluidSelector.ResetSelectionState();
            this.furnaceChoice.Value = new decimal(0);
            this.heatPumpChoice.Value = new decimal(0);
            this.outletPressureBox.Value = new decimal(0);
            this.inletPressureBox.Value = new decimal(0);
            this.flowRateBox.Value = new decimal(0);
            this.senaryChoice.Value = new decimal(0);
            this.inletTemperatureBox.Value = new decimal(0);
            this.outletTemperatureBox.Value = new decimal(0);
            this.ThirdCheckBox.Checked = false;
            this.SecondCheckBox.Checked = false;
            this.FirstCheckBox.Checked = false;
            this.AllFramesCheckBox.Checked = false;
            type = AppSettings2.DefaultFlowType;
            // A flow type other than these three leaves all flow radios as they were.
            switch (type)
            {
                case ModelFlowType.Parallel:
                    this.fullRangeRadio.Checked = true;
                    break;

                case ModelFlowType.Diagonal:
                    this.diagonalFlowRadio.Checked = true;
                    break;

                case ModelFlowType.Optimum:
                    this.noRangeRadio.Checked = true;
                    break;
            }
            this.ApplyFlowDirection(FlowDirectionFluid.CounterCurrent);
            this.SideOneFlowsControl.Text = string.Empty;
            this.SideTwoFlowsControl.Text = string.Empty;
            this.sideOneOutletTemp.Text = string.Empty;
            this.sideOneInletTemp.Text = string.Empty;
            this.sideTwoOutletTemp.Text = string.Empty;
            this.sideTwoInletTemp.Text = string.Empty;
            this.heatDutyConverter.Text = string.Empty;
            this.SideTwoSelector.SelectedValue = RunType.Optimization;
            // If Optimization is not among the selector's items, the assignment leaves no value,
            // so the first item is chosen instead.
            if (this.SideTwoSelector.SelectedValue == null)
            {
                this.SideTwoSelector.SelectedIndex = 0;
            }
            if (this.SelectedRunType == RunType.Optimization)
            {
                this.ApplyNamedRuns(this.NamedControls);
            }
            this.OnFlowLabelsChanged(null, EventArgs.Empty);
            this.ApplyFeatureVisibility(false);
            this.ApplyUnitSystem(this.unitSystem);
            // A velocity of 328 taken as feet per second is converted into the current unit
            // system's default velocity unit, so the shown value matches the active units.
            velocity = new Velocity(this.UnitSystemSetting.DefaultVelocity, Measurement<VelocityType, Velocity>.Convert(VelocityType.FeetPerSec, this.UnitSystemSetting.DefaultVelocity, 328d));
            this.nozzleVelocityConverter.SelectedItem = velocity;
            this.baffleVelocityConverter.SelectedItem = velocity;
            this.shellVelocityConverter.SelectedItem = velocity;
            // The same conversion is applied to 28 feet per second for the tube, outlet and inlet
            // converters.
            velocity2 = new Velocity(this.UnitSystemSetting.DefaultVelocity, Measurement<VelocityType, Velocity>.Convert(VelocityType.FeetPerSec, this.UnitSystemSetting.DefaultVelocity, 28d));
            this.tubeVelocityConverter.SelectedItem = velocity2;
            this.outletVelocityConverter.SelectedItem = velocity2;
            this.inletVelocityConverter.SelectedItem = velocity2;
            // The selected standard's test pressure factor is rounded to two decimals, so 1.4285
            // becomes 1.43. The cast with as means the selected item must be an
            // EngineeringStandard, or the member access throws.
            DefaultRatio = Math.Round((this.ItemSelectorOne.SelectedItem as EngineeringStandard).testPressureFactor, 2);
            // Handlers are still detached, so the pressure handlers are called directly to
            // recompute values that depend on the reset pressures and ratio.
            this.OnPrimaryPressureChanged(null, EventArgs.Empty);
            this.OnTertiaryPressureChanged(null, EventArgs.Empty);
            this.OnQuaternaryPressureChanged(null, EventArgs.Empty);
            this.sideOneFluidSelector.SelectFluidByNumber(1, Tier.Primary);
            this.sideTwoFluidSelector.SelectFluidByNumber(1, Tier.Primary);
            this.PresenterInstance.ApplyUnitSystem(this.UnitSystemSetting);
            this.PresenterInstance.Batch.ClearInputs();
            this.PresenterInstance.SideOnePanel.Inputs.Clear();
            this.PresenterInstance.SideTwoPanel.Inputs.Clear();
            this.ChangeTracker.Remarks = new PlatecoilRemark();
            // SaveSelectedValue is unhooked while the combo is set in code, so the default pick is
            // not saved as a user choice. It is rehooked right after the read-only block.
            this.performanceFactorCombo.SelectedIndexChanged -= new EventHandler(this.SaveSelectedValue);
            if (this.isReadOnly)
            {
                try
                {
                    // When the assigned value does not resolve to an item, or the assignment
                    // throws, the first item is used whenever the combo has any.
                    this.performanceFactorCombo.SelectedValue = this.PerformanceSelector.SelectedValue;
                    if ((this.performanceFactorCombo.SelectedValue == null) && (this.performanceFactorCombo.Items.Count > 0))
                    {
                        this.performanceFactorCombo.SelectedIndex = 0;
                    }
                }
                catch
                {
                    if (this.performanceFactorCombo.Items.Count > 0)
                    {
                        this.performanceFactorCombo.SelectedIndex = 0;
                    }
                }
            }
            this.performanceFactorCombo.SelectedIndexChanged += new EventHandler(this.SaveSelectedValue);
            this.ApplicationSelector.SelectedIndex = this.ApplicationSelector.FindExactItemIndex(StringTable.GetString(12361));
            this.Placeholder();
            // Edit mode is restored and control states refreshed before handlers are reattached,
            // so the refresh does not trigger change handlers.
            this.IsReadOnly2 = false;
            this.RefreshControlStates();
            this.AttachHandlers();
            this.UpdateDirtyTitle(true);
        }
        finally
        {
            Application.UseWaitCursor = false;
            Application.DoEvents();
        }
    }

    /// <summary>
    /// Adds a run entry for the named control with run type Optimization and no second value.
    /// Duplicate names are not checked, so calling this twice adds two pairs.
    /// </summary>
    private void RegisterNamedRun(string str)
    {
        RunInfo info = new RunInfo(RunType.Optimization, null);
        KeyValuePair<string, RunInfo> pair = new KeyValuePair<string, RunInfo>(str, info);
        this.NamedControls.Add(pair);
    }

    /// <summary>
    /// The sender must implement IDirtyTrackable, or the cast yields null and reading IsDirty
    /// throws. The title is updated only when the sender is dirty, so this path never clears the
    /// dirty mark.
    /// </summary>
    public void HandleSelectionChanged(object sender, EventArgs e)
    {
        if ((sender as IDirtyTrackable).IsDirty)
        {
            this.UpdateDirtyTitle((sender as IDirtyTrackable).IsDirty);
        }
    }

    /// <summary>
    /// A null DuplicateItems counts as no selection and returns false. Otherwise the result is true
    /// when any selected model passes IsFamilyGw.
    /// </summary>
    internal bool IsOneNodeSemiWeldedSelected()
    {
        if (this.DuplicateItems == null)
        {
            return false;
        }
        return isOneNodeSemiWelded(this.DuplicateItems.Select<InputModelMapper, HxData.Model.Model>(GetModel));
    }

    internal static bool isOneNodeSemiWelded(IEnumerable<HxData.Model.Model> selectedModels)
    {
        return selectedModels.Any<HxData.Model.Model>(IsFamilyGw);
    }

    /// <summary>
    /// Recurses to the leaves and checks each one when isChecked is true. With false it still walks
    /// the tree but changes nothing. Every node must be a CheckNode, or the null cast throws on
    /// reading Nodes.
    /// </summary>
    private static void CheckLeafNodes(TreeNodeCollection nodes, bool isChecked)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            CheckNode node = nodes[i] as CheckNode;
            if (node.Nodes.Count == 0)
            {
                if (isChecked)
                {
                    node.Check();
                }
            }
            else
            {
                CheckLeafNodes(node.Nodes, isChecked);
            }
        }
    }

    private static void CheckLeafNodes(TreeNodeCollection nodes, bool isChecked, List<string> tubeMaterials)
    {
    }

    /// <summary>
    /// Passing false for checkForFlag makes any value match. Otherwise every bit of ButtonSpacing
    /// must be set in value.
    /// </summary>
    private static bool MatchesFlag(int value, bool checkForFlag)
    {
        return !checkForFlag || ((value & ButtonSpacing) == ButtonSpacing);
    }

    /// <summary>
    /// Returns the data items of checked leaves, filtered by flow type. A checked parent is
    /// recursed into, and its children are then tested on their own check state. Leaves that are
    /// unavailable, invalid, or not InputModelMapper are skipped. Optimum, or a gasket code of
    /// NotSet, keeps the item. Diagonal drops Parallel gaskets, and Parallel drops Diagonal
    /// gaskets. Any other flow type keeps every gasket code.
    /// </summary>
    private static IList<InputModelMapper> GetCheckedModels(TreeNodeCollection nodes, ModelFlowType modelFlowType)
    {
        GasketFlowCode gasketFlowCode;
        List<InputModelMapper> list = new List<InputModelMapper>();
        for (int i = 0; i < nodes.Count; i++)
        {
            CheckNode node = nodes[i] as CheckNode;
            // The test is on the Checked bit, so a state that also carries other bits still counts
            // as checked.
            if ((node.CheckState & CheckBoxState.Checked) != CheckBoxState.Checked)
            {
                continue;
            }
            if (node.Nodes.Count > 0)
            {
                list.AddRange(GetCheckedModels(node.Nodes, modelFlowType));
                continue;
            }
            if (!(node.DataItem is InputModelMapper) || !node.IsAvailable || !node.IsValid)
            {
                continue;
            }
            InputModelMapper item = node.DataItem as InputModelMapper;
            gasketFlowCode = item.ModelComb.GasketFlowCode;
            if ((modelFlowType == ModelFlowType.Optimum) || (gasketFlowCode.Code == GasketFlowDirection.NotSet))
            {
                list.Add(item);
            }
            else if (modelFlowType == ModelFlowType.Diagonal)
            {
                if (gasketFlowCode.Code != GasketFlowDirection.Parallel)
                {
                    list.Add(item);
                }
            }
            else if (!((modelFlowType == ModelFlowType.Parallel) && (gasketFlowCode.Code == GasketFlowDirection.Diagonal)))
            {
                list.Add(item);
            }
        }
        return list;
    }

    private static void CheckWarning(ControlBase customUserControl, ref IList<ModelComb> collection)
    {
    }

    /// <summary>
    /// True only when a slash appears after the first character. "1/2" gives index 1 and returns
    /// true. "/2" gives 0, and a string with no slash gives -1, both false.
    /// </summary>
    private static bool HasFractionSeparator(string str)
    {
        return (str.IndexOf('/') > 0);
    }

    /// <summary>
    /// DuplicateItems must be non-null here, since it is projected without a guard.
    /// </summary>
    internal bool HasSuperChangerSelected()
    {
        return this.IsSuperChangerSelected(this.DuplicateItems.Select<InputModelMapper, ModelComb>(GetModelCombFromItem));
    }

    /// <summary>
    /// Returns true as soon as a non-null combination lacks the WeldedPHE flag. Nulls are skipped,
    /// and an empty or all-null sequence gives false.
    /// </summary>
    internal bool IsSuperChangerSelected(IEnumerable<ModelComb> selectedModels)
    {
        foreach (ModelComb comb in selectedModels)
        {
            if ((comb != null) && ((comb.ModelOption & ModelOptionType.WeldedPHE) != ModelOptionType.WeldedPHE))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any non-null model reports IsPWOrSM. Nulls are ignored.
    /// </summary>
    internal static bool IsSuperMaxSelected(IEnumerable<HxData.Model.Model> selectedModels)
    {
        foreach (HxData.Model.Model current in selectedModels)
        {
            if ((current != null) && current.IsPWOrSM)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fails on the first non-null model that is not PW or SM. An empty or all-null sequence
    /// returns true.
    /// </summary>
    internal static bool IsOnlySuperMaxOrPwSelected(IEnumerable<HxData.Model.Model> selectedModels)
    {
        foreach (HxData.Model.Model current in selectedModels)
        {
            if ((current != null) && !current.IsPWOrSM)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same pattern keyed on family code SuperMax, so an empty or all-null sequence also returns
    /// true.
    /// </summary>
    internal static bool IsOnlySuperMaxSelected(IEnumerable<HxData.Model.Model> selectedModels)
    {
        foreach (HxData.Model.Model current in selectedModels)
        {
            if ((current != null) && (current.FamilyCode.Code != FamilyCodes.SuperMax))
            {
                return false;
            }
        }
        return true;
    }
}
