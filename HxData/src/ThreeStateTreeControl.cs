using System.Windows.Forms;

/// <summary>
/// The model tree of the sizing form: a GroupTreeView of ThreeStateTreeNodes whose root nodes the
/// form fills itself while IsPopulated is off.
/// </summary>
public class ThreeStateTreeControl : GroupTreeView
{
    public TreeNodeCollection RootNodes
    {
        get { return Nodes; }
    }

    public TreeNodeCollection ModelNodes
    {
        get { return Nodes; }
    }

    /// <summary>Whether checking nodes works on the bound lists (GroupTreeView.AutoRebuild).</summary>
    public bool IsPopulated
    {
        get { return AutoRebuild; }
        set { AutoRebuild = value; }
    }
}
