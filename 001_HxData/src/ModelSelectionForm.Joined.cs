using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Common;
using HxData.Model;

/// <summary>
/// Steps the model selection screen calls and none of its pieces holds, as the sizing form
/// (HeatExchangerForm) has them: the required-field checks of its choice lists, the flow-direction
/// button, the model tree's groups and the refresh of the option lists after the selection
/// changes.
/// </summary>
public partial class ModelSelectionForm
{
    private static void RequireSelection(object sender, string message)
    {
        BindableComboBox box = sender as BindableComboBox;

        if (box.Text.Length == 0)
        {
            box.SetError(message);
            return;
        }

        box.RemoveError(message);
    }

    private void ValidateLimitSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredA);
    }

    private void ValidateRangeSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredB);
    }

    private void ValidateSecondSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredE);
    }

    private void ValidateThirdSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredF);
    }

    private void OnSelectorFourChanged(object sender, EventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredG);
    }

    internal void SetFlowDirection(FlowDirectionFluid direction)
    {
        // Tag records the direction the button currently shows.
        switch (direction)
        {
            case FlowDirectionFluid.CoCurrent:
                viewModel.Tag = FlowDirectionFluid.CoCurrent;
                viewModel.BackgroundImage = IxdeTec.Properties.Resources.BitmapResource11;
                helpToolTip.SetToolTip(viewModel, Labels.FlowDirection_Tooltip);
                break;
            case FlowDirectionFluid.CounterCurrent:
                viewModel.Tag = FlowDirectionFluid.CounterCurrent;
                viewModel.BackgroundImage = IxdeTec.Properties.Resources.BitmapResource13;
                helpToolTip.SetToolTip(viewModel, Labels.FlowDirection_Tooltip2);
                break;
            case FlowDirectionFluid.CrossFlow:
                throw new NotImplementedException("Cross Flow Orientation has not been implemented yet.");
            case FlowDirectionFluid.NotSet:
                throw new NotImplementedException("reaFlowDirection can't be 'NotSet'.");
        }
    }

    /// <summary>
    /// Builds one group of the model tree: a node titled with the group's name holding a checked
    /// node per combination, each carrying its mapper (the combination with the group's option,
    /// or the combination's own when the group has none). False when the group is empty.
    /// </summary>
    private bool GetNodes(string title, IEnumerable<ModelComb> combs, out TreeNode node, ModelOptionType? option = null)
    {
        CheckNode group = new CheckNode(null, title, null, title, 0);
        int index = 0;
        foreach (ModelComb comb in combs)
        {
            InputModelMapper mapper = new InputModelMapper(comb, option ?? comb.ModelOption);
            CheckNode child = new CheckNode(null, GetNominalModelName(comb), mapper, comb.modelCombId, index++);
            child.CheckState = CustomCommon.CheckBoxState.Checked;
            group.Nodes.Add(child);
        }
        group.RefreshCheckState();
        node = group;
        return group.Nodes.Count > 0;
    }

    /// <summary>
    /// Checks again, in the rebuilt tree, the models that were checked before it was rebuilt.
    /// </summary>
    private void ApplyControlValues(List<InputModelMapper> models)
    {
        UncheckAll(modelTree.RootNodes);
        foreach (InputModelMapper model in models)
        {
            foreach (TreeNode parentNode in modelTree.RootNodes)
            {
                ThreeStateTreeNode modelNode = modelTree.FindNodeIn(model.ModelComb.modelCombId, parentNode.Nodes);
                InputModelMapper found = modelNode == null ? null : modelNode.DataItem as InputModelMapper;
                if (found != null && found.ModelOption == model.ModelOption)
                {
                    modelNode.CheckState = CustomCommon.CheckBoxState.Checked;
                    modelNode.RefreshCheckState();
                    break;
                }
            }
        }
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
    /// (SelectionRefresher); with suppressSelectionEvent the selection is not announced afterwards.
    /// </summary>
    private void RefreshModelList(bool suppressSelectionEvent)
    {
        SelectionRefresher refresher = new SelectionRefresher();
        refresher.owner = this;
        refresher.suppressSelectionEvent = suppressSelectionEvent;
        UIContext.Post(new SendOrPostCallback(refresher.RefreshSelection), null);
    }

    private void HideMeasurementDefaults(CustomCommon.Conversion.MeasurementUserControl control)
    {
        control.ForeColor = Color.DimGray;
    }
}
