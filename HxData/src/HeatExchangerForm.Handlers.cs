using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;

/// <summary>
/// Members of the sizing form: the model tree's
/// groups, the refresh of the option lists after the model selection changes, and the spiral
/// layout. The MainWindow version of the form (ModelSelectionForm) calls the same steps.
/// </summary>
public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    private Func<CalculationCase, Model> modelOfItem;
    private static Func<ChnlConstant, bool> constantIsUsed;

    /// <summary>
    /// Builds one group of the model tree: a node titled with the group's name holding a checked
    /// node per combination, each carrying its case (the combination with the group's option, or
    /// the combination's own when the group has none). False when the group is empty.
    /// </summary>
    private bool GetNodes(string title, IEnumerable<ModelComb> combs, out TreeNode node, ModelOptionType? option)
    {
        ThreeStateTreeNode group = new ThreeStateTreeNode(null, title, null, title, 0);
        int index = 0;
        foreach (ModelComb comb in combs)
        {
            CalculationCase calculationCase = new CalculationCase();
            calculationCase.ModelComb = comb;
            calculationCase.ModelOption = option ?? comb.ModelOption;
            ThreeStateTreeNode child = new ThreeStateTreeNode(null, GetNominalModelName(comb), calculationCase, comb.modelCombId, index++);
            child.CheckState = CustomCommon.CheckBoxState.Checked;
            group.Nodes.Add(child);
        }
        group.RefreshCheckState();
        node = group;
        return group.Nodes.Count > 0;
    }

    /// <summary>
    /// Checks again, in the rebuilt tree, the cases that were checked before it was rebuilt, the
    /// same match LoadRunInput makes for a loaded run.
    /// </summary>
    private void ApplyControlValues(List<CalculationCase> models)
    {
        ClearModelSelection();
        foreach (CalculationCase model in models)
        {
            foreach (TreeNode parentNode in modelTree.RootNodes)
            {
                ThreeStateTreeNode modelNode = modelTree.FindNodeIn(model.ModelComb.modelCombId, parentNode.Nodes);
                CalculationCase found = modelNode == null ? null : modelNode.Payload as CalculationCase;
                if (found != null && found.ModelOption == model.ModelOption)
                {
                    modelNode.CheckState = CustomCommon.CheckBoxState.Checked;
                    modelNode.RefreshCheckState();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Unchecks every model of the tree.
    /// </summary>
    private void ClearModelSelection()
    {
        UncheckAll(modelTree.RootNodes);
    }

    private static void UncheckAll(TreeNodeCollection nodes)
    {
        foreach (TreeNode item in nodes)
        {
            ThreeStateTreeNode node = item as ThreeStateTreeNode;
            if (node.Nodes.Count > 0)
            {
                UncheckAll(node.Nodes);
                continue;
            }
            node.CheckState = CustomCommon.CheckBoxState.Unchecked;
            node.RefreshCheckState();
        }
    }

    /// <summary>
    /// Collects the checked models again and refreshes the option lists for them on the UI thread
    /// (ModelSelectionRefresher). With skipRefresh the selection is not announced afterwards.
    /// </summary>
    private void RefreshModelList(bool skipRefresh)
    {
        ModelSelectionRefresher refresher = new ModelSelectionRefresher();
        refresher.Owner = this;
        refresher.SkipRefresh = skipRefresh;
        UIContext.Post(new SendOrPostCallback(refresher.RefreshModelSelection), null);
    }

    private void UpdateModelBinding(object sender, EventArgs e)
    {
        RefreshModelList(false);
    }

    /// <summary>
    /// Announces a new model selection: the main window refreshes its commands (DataChanged).
    /// </summary>
    private void PerformUpdateModelBindingActions(object sender, EventArgs e)
    {
        RaiseInputChanged();
    }

    /// <summary>
    /// Checks the inputs again and lets the main window refresh its commands; with revalidate
    /// every input box is checked first.
    /// </summary>
    private void RefreshDisplay(bool revalidate)
    {
        if (revalidate)
            RevalidateInputs();
        RefreshOutputs();
        RaiseInputChanged();
    }

    /// <summary>
    /// The automatic sizing fixes the counts of each side (ApplyAutoSizeState); the super-changer
    /// options can be changed for rating and back-calculation, or when the sizing is not automatic.
    /// </summary>
    private void UpdateInputStates()
    {
        ApplyAutoSizeState();
        if (ThreadSafeRunType == Common.RunType.Rating || ThreadSafeRunType == Common.RunType.BackCalculation || !AutoSizeCheck.Checked)
        {
            PrintCheck.Enabled = true;
            UseDefaultsCheck.Enabled = true;
            ExportHeaderCheck.Enabled = true;
            LockRatioCheck.Enabled = true;
        }
    }

    /// <summary>
    /// The spiral layout, the reverse of the plate layout ApplySizingLayout sets: the corrosion
    /// allowances, the project panel and the shell and tube groups are shown, the pressure filter
    /// is not offered.
    /// </summary>
    private void InitializeNozzleBindingList()
    {
        PressureFilterCheck.Visible = false;
        clearLink.Visible = true;
        ProjectPanel.Visible = true;
        ShellEnabledCheck.Visible = true;
        shellGroup.Visible = true;
        tubeGroup.Visible = true;
        plateGroup.Visible = true;
        nozzleGroup.Visible = true;
        NozzleRatingBox.Visible = true;
        TubeRatingBox.Visible = true;
    }

    /// <summary>
    /// A spiral is sized for diagonal flow.
    /// </summary>
    private void SelectDiagonalFlow()
    {
        dualModeRadio.Checked = true;
    }

    /// <summary>
    /// The default (none chosen) entry of the frame types.
    /// </summary>
    private void PopulateGeometrySelection()
    {
        applicationTypeInput.SelectedItemIndex = applicationTypeInput.FindExactItem(StringTable.GetText2(12355));
    }
}
