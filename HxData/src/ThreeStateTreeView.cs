using CustomCommon;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

[LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "ValueMember")]
public class ThreeStateTreeView : TreeView
{
    /// <summary>
    /// Static, so the value is shared by every instance of the control.
    /// </summary>
    private static bool globalRefreshEnabled;

    private CurrencyManager currencyManager;

    private string displayMember;

    private string valueMember;

    private object dataSource;
    private IContainer components;

    private bool autoRefreshEnabled = true;
    /// <summary>
    /// Order is nesting order: groups[0] is the top level, and each later entry is one level
    /// deeper.
    /// </summary>
    private ArrayList groups = new ArrayList();
    private bool threeStateCheckBoxes = true;

    #region Constructor / Public Property Declarations

    /// <summary>
    /// Constructor
    /// </summary>
    public ThreeStateTreeView()
    {
        //
        // This has to be called for the designer to be able to update correctly
        //
        InitializeComponent();
    }
    public static bool GlobalRefreshEnabled
    {
        get
        {
            return globalRefreshEnabled;
        }
        set
        {
            globalRefreshEnabled = value;
        }
    }

    /// <summary>
    /// Enable/Disable the TreeView from updating on every add/remove of a grouping or DataSource.
    /// Set to False if you plan on adding/removing a number of items at once and set to 
    /// True only after all you action have been preformed. This will improve performance.
    /// </summary>
    public bool AutoRefreshEnabled
    {
        get
        {
            return autoRefreshEnabled;
        }
        set
        {
            autoRefreshEnabled = value;
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Removes a grouping by object
    /// May want to check the DataSource.ListChanged to refresh
    /// the treeview so to show the changes
    /// </summary>
    public void RemoveGroup(Group theGroup)
    {
        if (groups.Contains(theGroup))
        {
            groups.Remove(theGroup);
            if (AutoRefreshEnabled)
                RebuildNodes();
        }
    }


    /// <summary>
    /// Removes a grouping by member name
    /// May want to check the DataSource.ListChanged to refresh
    /// the treeview so to show the changes
    /// </summary>
    public void RemoveGroupByName(string str)
    {
        // The loop stops at the first match, so only one group with that name is removed. It must
        // stop anyway, because the removal changes the list being enumerated.
        foreach (Group group in groups)
        {
            if (group.Name == str)
            {
                RemoveGroup(group);
                break;
            }
        }
    }


    /// <summary>
    /// Clears the entire grouping
    /// May want to check the DataSource.ListChanged to refresh
    /// the treeview so to show the changes
    /// </summary>
    public void ClearGroups()
    {
        groups.Clear();
        if (AutoRefreshEnabled)
            RebuildNodes();

    }

    /// <summary>
    /// Add a new Grouping
    /// May want to check the DataSource.ListChanged to refresh
    /// the treeview so to show the changes
    /// </summary>
    public void AddGroup(Group theGroup)
    {
        try
        {
            // The group stays in the list even when the rebuild fails with NotSupportedException;
            // then only a message is shown.
            groups.Add(theGroup);
            if (AutoRefreshEnabled)
                RebuildNodes();
        }
        catch (NotSupportedException ex1)
        {
            MessageBox.Show(ex1.Message);
            return;
        }
        catch (Exception ex2)
        {
            throw ex2;
        }
    }


    /// <summary>
    /// Add a new Grouping
    /// May want to check the DataSource.ListChanged to refresh
    /// the treeview so to show the changes
    /// </summary>
    public void CreateGroup(string groupName, string displayMember, string valueMember, string groupBy)
    {
        Group group;
        group = new Group(groupName, displayMember, valueMember, groupBy);
        AddGroup(group);
    }


    /// <summary>
    /// Returns an array of all the groupings/grouping levels
    /// </summary>
    public Group[] GetGroups()
    {

        // Returns a copy in nesting order; changing the array does not change the groupings.
        return (Group[])groups.ToArray(typeof(Group));

    }

    #endregion
    #region Public Properties Members

    /// <summary>
    /// Gets / Sets the DataSource binding. It can be set to an IList
    /// or to an IListSource that does not contain a list collection.
    /// </summary>
    [Category("Data")]
    public object DataSource
    {
        get { return dataSource; }
        set
        {
            if (value == null)
            {
                currencyManager = null;
                Nodes.Clear();
                return;
            }
            // Accepts an IList, or an IListSource that holds a single list rather than a
            // collection of lists.
            IList lis = value as IList;
            if (lis == null)
                if (!(value is IListSource))
                    throw (new Exception("Invalid DataSource. It can only be a IList"));

            IListSource iLSource;
            if (value is IListSource)
            {
                //IListSource implements its own list container
                iLSource = (IListSource)value;
                if (iLSource.ContainsListCollection)
                    throw (new Exception("Invalid DataSource. It can only be a IList"));
            }

            this.dataSource = value;

            // The CurrencyManager comes from the control's BindingContext. Other controls bound to
            // the same source through that context share its position.
            currencyManager = (CurrencyManager)this.BindingContext[value];

            if (AutoRefreshEnabled)
                RebuildNodes();
        }
    }

    /// <summary>
    /// Gets / Sets the Value Member (data field).
    /// </summary>
    [Category("Data")]
    public string ValueMember
    {
        get { return valueMember; }
        set
        {
            valueMember = value;
        }
    }

    /// <summary>
    /// Gets / Sets the Display Member (data field)
    /// </summary>
    [Category("Data")]
    public string DisplayMember
    {
        get { return displayMember; }
        set
        {
            displayMember = value;
        }
    }

    #endregion

    #region Public function that fetch the value and identity of a node
    /// <summary>
    /// Returns the DisplayMember value of the list item at the given index,
    /// or null if there is no list, no DisplayMember or the index is out of range.
    /// </summary>
    public object GetDisplayValue(int Index)
    {
        // currencyManager is set only by assigning a non-null DataSource, and must exist before
        // this call.
        if (currencyManager.List != null)
        {
            if ((!string.IsNullOrEmpty(DisplayMember)) && (Index >= 0))
            {
                if (Index < currencyManager.List.Count)
                {
                    PropertyDescriptor p;
                    p = currencyManager.GetItemProperties()[DisplayMember];
                    return p.GetValue(currencyManager.List[Index]);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the ValueMember value of the list item at the given index,
    /// or null if there is no list, no ValueMember or the index is out of range.
    /// </summary>
    public object GetValueAt(int Index)
    {
        //Check if the list is correct
        if (currencyManager.List != null)
        {
            if (!string.IsNullOrEmpty(ValueMember))
            {
                //Check if index is in bounds
                if (Index >= 0)
                {
                    if (Index < currencyManager.List.Count)
                    {
                        PropertyDescriptor p;
                        p = currencyManager.GetItemProperties()[ValueMember];
                        return p.GetValue(currencyManager.List[Index]);
                    }
                }
            }
        }
        return null;
    }

    #endregion

    #region Public functions that databind to a TreeView

    /// <summary>
    /// Populate the Treeview with the new data. If you manually make changes to the 
    /// DataSource, call this function to reflect the changes in the treeview
    /// </summary>
    public void RebuildNodes()
    {
        TreeNodeCollection parentNodes = Nodes;

        int I = 0, I2 = 0;
        Group theGroup;

        Nodes.Clear();

        CurrencyManager pCM = currencyManager;

        if (pCM != null)
        {
            IList lstData = currencyManager.List;
            if (lstData != null)
            {
                IList lstDataForGroup = currencyManager.List;
                if (lstDataForGroup != null)
                {
                    if (groups.Count > 0)
                    {
                        while ((I < groups.Count))
                        {
                            theGroup = (Group)groups[I];
                            parentNodes = Nodes;
                            I2 = 0;

                            PropertyDescriptor pValueMember;
                            pValueMember = currencyManager.GetItemProperties()[theGroup.ValueMember];
                            PropertyDescriptor pDisplayMember;
                            pDisplayMember = currencyManager.GetItemProperties()[theGroup.DisplayMember];

                            PropertyDescriptor pGroupByMember;
                            pGroupByMember = currencyManager.GetItemProperties()[theGroup.GroupBy];

                            string groupByCurrentValue;
                            groupByCurrentValue = null;
                            CheckNode addedNode;
                            addedNode = null;

                            object drv;

                            drv = null;

                            while (I2 < lstData.Count)
                            {
                                drv = lstData[I2];

                                // Rows are grouped by runs, so the list must be sorted by GroupBy
                                // for each value to appear once. Values are compared after Trim,
                                // so "A" and "A " join. For GroupBy values A, A, B, A this makes
                                // three top nodes: A, B, A.
                                if (pGroupByMember.GetValue(drv).ToString().Trim() != groupByCurrentValue)
                                {
                                    groupByCurrentValue = pGroupByMember.GetValue(drv).ToString().Trim();
                                    // The node keeps I2, the index of the first row of its run,
                                    // which OnAfterSelect later uses as the currency position.
                                    addedNode = new CheckNode(theGroup, pDisplayMember.GetValue(drv).ToString().Trim().Trim(), null, null, I2);
                                    addedNode.State = CheckBoxState.Unchecked;

                                    parentNodes.Add(addedNode);
                                }

                                // PopulateLevel advances I2 through the ref argument. This inner
                                // loop only ends because every call consumes at least one row.
                                // With a single group, each call takes exactly one row as a leaf
                                // under addedNode.
                                PopulateLevel(I, ref I2, addedNode.Nodes, theGroup.GroupBy);
                                //'Downward recursive call

                            }
                            // Only groups[0] is handled in this loop, which always exits after one
                            // pass. Deeper levels come from the recursion in PopulateLevel, which
                            // reads groups[1] onward by level index.
                            break;

                        }


                    }
                    else
                    {
                        while (I2 < lstData.Count)
                        {
                            PopulateLevel(I, ref I2, Nodes, "");
                        }
                    }


                }

                if (Nodes.Count > 0)
                {
                    // Selecting the first node raises OnAfterSelect, which moves the currency
                    // position to that node's row.
                    SelectedNode = Nodes[0];
                }
            }
        }
    }

    /// <summary>
    /// Function to fill the treeview recursively in a tree fashion.
    /// </summary>
    private void PopulateLevel(int intLevel, ref int intRecord, TreeNodeCollection parentNodes, string groupByValueMember)
    {
        PropertyDescriptor pParentGroupByMember;
        string parentGroupValue;

        IList arList;

        arList = currencyManager.List;

        pParentGroupByMember = null;
        parentGroupValue = null;


        //if the parent level groups by a member
        if ((!string.IsNullOrEmpty(groupByValueMember)))
        {
            pParentGroupByMember = currencyManager.GetItemProperties()[groupByValueMember];
        }

        // intLevel becomes the index in groups of the level built here. Once it passes the last
        // group, rows become leaves.
        intLevel = intLevel + 1;
        if (groups.Count > intLevel)
        {
            Group theGroup;
            theGroup = (Group)groups[intLevel];
            PropertyDescriptor pDisplayMember;
            PropertyDescriptor pValueMember;
            PropertyDescriptor pGroupByMember;
            pDisplayMember = currencyManager.GetItemProperties()[theGroup.DisplayMember];
            pValueMember = currencyManager.GetItemProperties()[theGroup.ValueMember];
            pGroupByMember = currencyManager.GetItemProperties()[theGroup.GroupBy];

            // Returns without consuming a row when the list is exhausted.
            if (!(intRecord < arList.Count))
                return;

            if (pParentGroupByMember != null)
            {
                // The parent's GroupBy value is read from the current row. The loop below keeps
                // taking rows while they share it, so each call covers one contiguous run of the
                // parent group.
                parentGroupValue = pParentGroupByMember.GetValue(arList[intRecord]).ToString().Trim();
            }

            // Precondition: the parent GroupBy must be non-empty here. Otherwise the loop below
            // takes no rows and the caller's loop does not advance.
            string groupByCurrentValue = null;
            CheckNode groupNode = null;
            object drv = null;

            //stay on this level while the records belong to the parent group
            while ((intRecord < arList.Count)
                && (pParentGroupByMember != null)
                && (pParentGroupByMember.GetValue(arList[intRecord]).ToString().Trim() == parentGroupValue))
            {
                drv = arList[intRecord];
                if (pGroupByMember.GetValue(drv).ToString().Trim() != groupByCurrentValue)
                {
                    groupByCurrentValue = pGroupByMember.GetValue(drv).ToString().Trim().Trim();

                    // As at the top level, a group node stores the index of the first row in its
                    // run.
                    groupNode = new CheckNode(theGroup, pDisplayMember.GetValue(drv).ToString().Trim().Trim(), null, null, intRecord);
                    groupNode.State = CheckBoxState.Unchecked;

                    parentNodes.Add(groupNode);

                }

                PopulateLevel(intLevel, ref intRecord, groupNode.Nodes, theGroup.GroupBy);
                //'Downward recursive call

            }
        }
        else
        {
            Group theGroup;
            object drv;
            drv = currencyManager.List[intRecord];

            if
                (
                (
                    (!string.IsNullOrEmpty(DisplayMember))
                        && (!string.IsNullOrEmpty(ValueMember)))
                )
            {
                PropertyDescriptor pValueMember;
                pValueMember = currencyManager.GetItemProperties()[ValueMember];
                PropertyDescriptor pDisplayMember;
                pDisplayMember = currencyManager.GetItemProperties()[DisplayMember];
                // Tag holds the Group set by SetMembers, and all leaves share it. When Tag is
                // null, each leaf gets its own new Group.
                if (Tag != null)
                {
                    theGroup = Tag as Group;
                }
                else
                {
                    theGroup = new Group();
                }
                {
                    var withBlock = new CheckNode(theGroup, pValueMember.GetValue(drv).ToString().Trim(), drv, pDisplayMember.GetValue(drv), intRecord);
                    withBlock.State = CheckBoxState.Unchecked;

                    parentNodes.Add(withBlock);
                }

            }
            else
            {
                {
                    // Without both members, the row index and the row object take the place of the
                    // member values.
                    var withBlock1 = new CheckNode(new Group(), intRecord.ToString().Trim(), drv, drv, intRecord);
                    withBlock1.State = CheckBoxState.Unchecked;

                    parentNodes.Add(withBlock1);
                }
            }

            // Only the leaf branch advances the record index, always by exactly one row.
            intRecord = intRecord + 1;
        }

    }


    /// <summary>
    /// Sets the grouping and the ValueMember/DisplayMember used for the leaf nodes
    /// May want to check the DataSource.ListChanged to refresh the treeview and show the changes
    /// </summary>
    public void SetMembers(string groupByName, string valueMember, string displayMember)
    {
        // The Group is stored in Tag rather than in groups, so it adds no grouping level and
        // triggers no rebuild. Call RebuildNodes to apply it.
        Tag = new Group(groupByName, "");
        ValueMember = valueMember;
        DisplayMember = displayMember;
    }


    #endregion

    #region Public Custom functions specific to these Treeviews

    /// <summary>
    /// Checks if a node is really a node or sort of a tip
    /// If it is a node, it returns False, otherwise it returns TRUE
    /// </summary>
    public bool IsLeafNode(TreeNode node)
    {
        return !((node.Nodes.Count > 0));
    }


    /// <summary>
    /// Recursively tries to find the node in the TreeView corresponding to the provided
    /// DataRowView (could be a DataRowView of an item in a DataView or of an item in a DataViewManager)
    /// </summary>
    public CheckNode FindNode(object drv)
    {
        return FindNodeIn(drv, Nodes);
    }


    /// <summary>
    /// Recursively tries to find the node in the TreeView corresponding to the provided
    /// DataRowView (could be a DataRowView of an item in a DataView or of an item in a DataViewManager)
    /// </summary>
    public CheckNode FindNodeIn(object drv, TreeNodeCollection parentNodesCollections)
    {
        CheckNode currentNode;
        for (int i = 0; i < parentNodesCollections.Count; i++)
        {
            // Every node must be a CheckNode; otherwise currentNode is null and the next line
            // throws.
            currentNode = parentNodesCollections[i] as CheckNode;

            // Matching compares string forms after Trim and returns the first hit in depth-first
            // order, checking a node before its children. Rows with equal string forms therefore
            // resolve to the earliest node.
            if ((currentNode.DataRow != null))
                if (currentNode.DataRow.ToString().Trim() == drv.ToString().Trim())
                    return currentNode;

            if (currentNode.Nodes.Count > 0)
            {
                currentNode = FindNodeIn(drv, currentNode.Nodes);
                if ((currentNode != null))
                    return currentNode;
            }

        }

        return null;

    }

    #endregion

    #region Base TreeView functions

    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
        CheckNode gNode;

        // Every node must be a CheckNode; the cast throws for any other TreeNode type.
        gNode = (CheckNode)(e.Node);

        if (gNode != null && currencyManager != null)
        {
            // Assigning only on change avoids a redundant position update. A group node carries
            // the index of its first row, so a group over rows 3 to 7 sets Position to 3.
            if (currencyManager.Position != gNode.RowNumber)
            {
                currencyManager.Position = gNode.RowNumber;
            }
        }

        base.OnAfterSelect(e);
    }




    /// <summary>
    /// Flag that tells whether three state checkboxes are to be used,
    /// or the default behavior of the TreeView and associated TreeNodes.
    /// </summary>
    [Editor("System.Boolean", typeof(bool))]
    [Category("Three State TreeView")]
    [Description("Flag. If true, use three state checkboxes, otherwise, use the default behavior of the TreeView and associated TreeNodes."), DefaultValue(true), TypeConverter(typeof(bool))]
    public bool ThreeStateCheckBoxes
    {
        get
        {
            return threeStateCheckBoxes;
        }
        set
        {
            threeStateCheckBoxes = value;
        }
    }
    /// <summary>
    /// Creates the StateImageList to use to display the state images.
    /// </summary>
    protected virtual void CreateStateImages()
    {
        System.Drawing.Bitmap bmp = default(System.Drawing.Bitmap);
        System.Drawing.Size szSize = default(System.Drawing.Size);
        System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = null;
        // Without visual styles the renderer stays null, and DrawStateImage falls back to
        // ControlPaint.
        if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
        {
            renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal);
        }
        // StateImageList still has the ImageList default size of 16 by 16 here, because
        // OnHandleCreated creates it just before this call.
        System.Drawing.Rectangle stateImageRect = new System.Drawing.Rectangle(0, 0, StateImageList.ImageSize.Width, StateImageList.ImageSize.Height);

        szSize = StateImageList.ImageSize;
        bmp = new System.Drawing.Bitmap(szSize.Width, StateImageList.ImageSize.Height);
        // Images are added in a fixed order: 0 unchecked, 1 checked, 2 mixed, then 3 to 5 the
        // disabled forms of the same three. State image indexes on the nodes depend on this order.
        StateImageList.Images.Add(DrawStateImage(bmp, renderer, stateImageRect, ButtonState.Normal, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal), Color.Transparent);
        StateImageList.Images.Add(DrawStateImage(bmp, renderer, stateImageRect, ButtonState.Checked, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedNormal), Color.Transparent);
        StateImageList.Images.Add(DrawStateImage(bmp, renderer, stateImageRect, ButtonState.Pushed, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedNormal), Color.Transparent);
        StateImageList.Images.Add(DrawStateImage(bmp, renderer, stateImageRect, ButtonState.Inactive, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedDisabled), Color.Transparent);
        StateImageList.Images.Add(DrawStateImage(bmp, renderer, stateImageRect, ButtonState.Checked | ButtonState.Inactive, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedDisabled), Color.Transparent);
        StateImageList.Images.Add(DrawStateImage(bmp, renderer, stateImageRect, ButtonState.Inactive | ButtonState.Pushed, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedDisabled), Color.Transparent);
    }


    /// <summary>
    /// Helper function to draw a checkbox state image for the StateImageList
    /// </summary>
    private Bitmap DrawStateImage(Bitmap bmp, System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer, System.Drawing.Rectangle stateImageRect, ButtonState ButtonState, System.Windows.Forms.VisualStyles.VisualStyleElement visualstyle)
    {
        System.Drawing.Graphics g;
        g = Graphics.FromImage(bmp);
        try
        {
            if ((renderer == null))
            {
                ControlPaint.DrawMixedCheckBox(g, stateImageRect, ButtonState);
            }
            else
            {
                renderer.SetParameters(visualstyle);
                renderer.DrawBackground(g, stateImageRect);
            }
        }
        finally
        {
            if ((g != null))
            {
                g.Dispose();
            }
        }

        return bmp;
    }
    /// <summary>
    /// Fires the CustomCheck event
    /// </summary>
    protected virtual void OnCustomCheck(TreeNode node, TreeViewAction action)
    {
        // BeforeCheck is raised here directly. A handler that sets Cancel stops both the state
        // change and AfterCheck.
        TreeViewCancelEventArgs args = new TreeViewCancelEventArgs(node, false, action);
        OnBeforeCheck(args);
        if (args.Cancel)
            return;
        // Only a CheckNode changes state, but AfterCheck is raised for any node that was not
        // cancelled.
        if ((node is CheckNode))
            ((CheckNode)node).ProcessCheck(args);

        OnAfterCheck(new TreeViewEventArgs(node, action));
    }




    /// <summary>
    /// Override OnHandleCreated to create the state images.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        // The handle can be created more than once. Each time, a new image list is built so the
        // state images exist for the new handle.
        StateImageList = new ImageList();
        CreateStateImages();
    }


    /// <summary>
    /// Override OnMouseDown to process the node click
    /// and raise the CustomCheck event if needed.
    /// </summary>
    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        System.Windows.Forms.TreeViewHitTestInfo info;
        info = HitTest(e.X, e.Y);
        if (info.Node != null)
        {
            if ((info.Location == TreeViewHitTestLocations.StateImage))
            {
                CheckNode node;
                node = info.Node as CheckNode;
                // A plain TreeNode always goes through OnCustomCheck; a CheckNode only when its
                // CheckBoxState flag is set.
                if ((node == null) || (node.CheckBoxState))
                    OnCustomCheck(info.Node, TreeViewAction.ByMouse);
            }
        }
        base.OnMouseDown(e);
    }


    /// <summary>
    /// Override OnKeyDown to process the node click
    /// and raise the CustomCheck event if needed.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Space:
                // Toggling by keyboard requires the state images, which exist only after the
                // handle has been created.
                if (StateImageList != null)
                {
                    if (SelectedNode != null)
                    {
                        CheckNode node;
                        node = SelectedNode as CheckNode;
                        if ((node == null) || (node.CheckBoxState))
                            OnCustomCheck(SelectedNode, TreeViewAction.ByKeyboard);
                    }
                }
                // Space is marked handled even when nothing is toggled, so the native control does
                // not act on it as well.
                e.Handled = true;
                break;
        }
        base.OnKeyDown(e);
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
