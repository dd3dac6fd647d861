using System.Windows.Forms;
using CustomCommon;

/// <summary>
/// A tree node with a three-state check box (checked, unchecked, indeterminate) shown through the
/// tree's state images. Checking a node checks or clears all its children; a parent is checked
/// when all its children are, unchecked when none is, indeterminate otherwise.
/// </summary>
public class ThreeStateTreeNode : TreeNode
{
    private CustomCommon.CheckBoxState checkState = CustomCommon.CheckBoxState.Unchecked;

    public ThreeStateTreeNode(Group group, string text, object dataRow, object value, int index)
        : base(text)
    {
        Group = group;
        DataRow = dataRow;
        Value = value;
        RowNumber = index;
        CheckBoxState = true;
        StateImageIndex = ImageIndexOf(checkState);
    }

    /// <summary>The grouping the node was made for.</summary>
    public Group Group { get; private set; }

    /// <summary>The row the node stands for; null for a group node.</summary>
    public object DataRow { get; private set; }

    public object Context
    {
        get { return DataRow; }
    }

    public object Data
    {
        get { return DataRow; }
    }

    public object Payload
    {
        get { return DataRow; }
    }

    /// <summary>The value of the row the node shows.</summary>
    public object Value { get; private set; }

    /// <summary>The position of the (first) row in the bound list.</summary>
    public int RowNumber { get; private set; }

    /// <summary>Whether the node shows a check box the user may toggle.</summary>
    public bool CheckBoxState { get; set; }

    public CustomCommon.CheckBoxState CheckState
    {
        get { return checkState; }
        set
        {
            checkState = value;
            StateImageIndex = ImageIndexOf(value);
        }
    }

    public CustomCommon.CheckBoxState State
    {
        get { return CheckState; }
        set { CheckState = value; }
    }

    /// <summary>CheckBoxState under the name GroupTreeView and the sizing form's model tree use.</summary>
    public bool IsUnchecked
    {
        get { return CheckBoxState; }
        set { CheckBoxState = value; }
    }

    /// <summary>Whether the node's check box is enabled (its state is not one of the disabled ones).</summary>
    public bool IsValid
    {
        get { return checkState < CustomCommon.CheckBoxState.UncheckedDisabled; }
    }

    public bool IsChecked
    {
        get { return checkState == CustomCommon.CheckBoxState.Checked || checkState == CustomCommon.CheckBoxState.CheckedDisabled; }
    }

    /// <summary>Checks an unchecked or indeterminate node, clears a checked one.</summary>
    public void ToggleCheckState(TreeViewCancelEventArgs e)
    {
        CustomCommon.CheckBoxState next = IsChecked ? CustomCommon.CheckBoxState.Unchecked : CustomCommon.CheckBoxState.Checked;
        SetSubtree(this, next);
        ThreeStateTreeNode parent = Parent as ThreeStateTreeNode;
        if (parent != null)
            parent.RefreshCheckState();
    }

    /// <summary>Checks the node and its children.</summary>
    public void Check()
    {
        SetSubtree(this, CustomCommon.CheckBoxState.Checked);
        ThreeStateTreeNode parent = Parent as ThreeStateTreeNode;
        if (parent != null)
            parent.RefreshCheckState();
    }

    public void ProcessCheck(TreeViewCancelEventArgs e)
    {
        ToggleCheckState(e);
    }

    /// <summary>Sets the state from the children, then does the same for the parent.</summary>
    public void RefreshCheckState()
    {
        if (Nodes.Count > 0)
        {
            int checkedCount = 0;
            int uncheckedCount = 0;
            foreach (TreeNode node in Nodes)
            {
                ThreeStateTreeNode child = node as ThreeStateTreeNode;
                if (child == null)
                    continue;
                if (child.IsChecked)
                    checkedCount++;
                else if (child.CheckState == CustomCommon.CheckBoxState.Unchecked || child.CheckState == CustomCommon.CheckBoxState.UncheckedDisabled)
                    uncheckedCount++;
            }
            if (checkedCount == Nodes.Count)
                CheckState = CustomCommon.CheckBoxState.Checked;
            else if (uncheckedCount == Nodes.Count)
                CheckState = CustomCommon.CheckBoxState.Unchecked;
            else
                CheckState = CustomCommon.CheckBoxState.Indeterminate;
        }
        ThreeStateTreeNode parent = Parent as ThreeStateTreeNode;
        if (parent != null)
            parent.RefreshCheckState();
    }

    private static void SetSubtree(ThreeStateTreeNode node, CustomCommon.CheckBoxState state)
    {
        node.CheckState = state;
        foreach (TreeNode child in node.Nodes)
        {
            ThreeStateTreeNode item = child as ThreeStateTreeNode;
            if (item != null)
                SetSubtree(item, state);
        }
    }

    /// <summary>The state image of the tree views: unchecked, checked, mixed, then the disabled three.</summary>
    private static int ImageIndexOf(CustomCommon.CheckBoxState state)
    {
        switch (state)
        {
            case CustomCommon.CheckBoxState.Checked: return 1;
            case CustomCommon.CheckBoxState.Indeterminate: return 2;
            case CustomCommon.CheckBoxState.UncheckedDisabled: return 3;
            case CustomCommon.CheckBoxState.CheckedDisabled: return 4;
            case CustomCommon.CheckBoxState.IndeterminateDisabled: return 5;
            default: return 0;
        }
    }
}

/// <summary>The same node under the name ThreeStateTreeView and the model tree use.</summary>
public class CheckNode : ThreeStateTreeNode
{
    public CheckNode(Group group, string text, object dataRow, object value, int index)
        : base(group, text, dataRow, value, index)
    {
    }
}
