/*
 * Shows the rows of a bound list as a tree with three-state check boxes, nesting them under one
 * level of group nodes for each entry in the group list. Setting DataSource takes a
 * CurrencyManager from the BindingContext. RebuildTree then walks the list once, and Tekrarla
 * recurses one group level per call, consuming rows through a shared index until an enclosing
 * group's key changes. Rows must arrive sorted by the group keys, because a new group node opens
 * whenever a key differs from the previous row's. Selecting a node moves the manager's Position to
 * that node's row, and a click on the state image or the Space key toggles check state through
 * OnCustomCheck.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;

/// <summary>
/// Exposes DataSource, DisplayMember and ValueMember to the designer's lookup binding, with
/// ValueMember serving as both the value member and the lookup member.
/// </summary>
[System.ComponentModel.LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "ValueMember")]
public class GroupTreeView : System.Windows.Forms.TreeView
{
#region Initialize Class
    public GroupTreeView()
    {
        this.InitializeComponent();
    }
#endregion

    /// <summary>
    /// Comes from the BindingContext for dataSource, and every tree-building and lookup method
    /// reads rows and property descriptors through it; it stays null until a non-null DataSource is
    /// set.
    /// </summary>
    private System.Windows.Forms.CurrencyManager currencyManager;
    private string valueMember;
    private string displayMember;
    private object dataSource;
    /// <summary>
    /// Ordered grouping levels: index 0 gives the top-level nodes, each later entry gives one level
    /// deeper, and leaves hang below the last.
    /// </summary>
    private System.Collections.ArrayList groups = new System.Collections.ArrayList();

#region Karaliste Kontrolü
    /// <summary>
    /// Static, so a single value is shared by every GroupTreeView in the process.
    /// </summary>
    public static  bool GlobalFlag { get { return globalFlag; } set { globalFlag = value; } }
    private static  bool globalFlag;
#endregion
#region CheckBoxa basılınca Seçili Grupları Datasource a Ekleme ve Ekleme Çıkarma
    /// <summary>
    /// Eğer True ise Checkboxların Listeleri İşlemesine izin verir.
    /// </summary>
    public bool AutoRebuild
    {
        get { return this.autoRebuild; }
        set { this.autoRebuild = value; }
    }
    /// <summary>
    /// When false, AddGroup, RemoveGroup, ClearGroups and DataSource change state without
    /// rebuilding, so a caller can make several changes and then call RebuildTree once.
    /// </summary>
    private bool autoRebuild = true;
    /// <summary>
    /// Seçili Grupları Siler
    /// </summary>
    /// <param name="group"></param>
    public void RemoveGroup(CustomCommon.Group group)
    {

        // A group not in the list changes nothing and triggers no rebuild.
        if (groups.Contains(group))
        {
            groups.Remove(group);
            if (AutoRebuild)
            {
                RebuildTree();
            }
        }
    }
    /// <summary>
    /// Seçili Grupları Siler
    /// </summary>
    /// <param name="name"></param>
    public void RemoveGroupByName(string name)
    {
        // Only the first group with a matching Name is removed.
        foreach (CustomCommon.Group group in groups)
        {
            if (group.Name == name)
            {
                RemoveGroup(group);
                // Returning right after the removal matters: RemoveGroup changes groups, and
                // continuing the foreach would make the ArrayList enumerator throw.
                return;
            }
        }
    }
    /// <summary>
    /// Tüm Listeyi Temizler
    /// </summary>
    public void ClearGroups()
    {
        groups.Clear();
        // Rebuilding with no groups left gives a flat list of leaf nodes, one per row.
        if (true && AutoRebuild)
        {
            RebuildTree();
        }
    }
    /// <summary>
    /// Seçili Grupları Ekler
    /// </summary>
    /// <param name="group"></param>
    public void AddGroup(CustomCommon.Group group)
    {
        try
        {
            // Each added group becomes the next deeper level below those already present.
            groups.Add(group);
            if (AutoRebuild && true)
            {
                RebuildTree();
            }

        }
        catch (System.NotSupportedException exc)
        {
            // A NotSupportedException, whether from the add or from the rebuild, is shown in a
            // message box and not rethrown; any other exception propagates to the caller.
            System.Windows.Forms.MessageBox.Show(exc.Message);
        }

        catch (System.Exception exc)
        {
            throw exc;
        }
    }
    /// <summary>
    /// Builds a Group from the four values and adds it as the deepest level, rebuilding when
    /// AutoRebuild is on.
    /// </summary>
    public void AddNewGroup(string name, string groupBy, string valueMember, string displayMember)
    {
        CustomCommon.Group group = new CustomCommon.Group(name, groupBy, valueMember, displayMember);
        AddGroup(group);
    }
    /// <summary>
    /// Seçilen Grupları Diziye aktarır.
    /// </summary>
    /// <returns></returns>
    public CustomCommon.Group[] GetGroups()
    {
        // Returns a new array in level order, so changing the array does not change the grouping.
        return (CustomCommon.Group[])groups.ToArray(Type.GetType("CustomCommon.Group"));
    }
#endregion








#region Grupların Tanımlanması ve Ağaç Olarak Listelenmesi
    [System.ComponentModel.Category("Data")]
    public object DataSource
    {
        get { return this.dataSource; }
        set
        {
            // Null clears the tree and drops the manager, so later rebuilds return without adding
            // nodes.
            if (value == null)
            {
                this.currencyManager = null;
                this.Nodes.Clear();
            }
            else
            {
                // Accepted sources are an IList, or an IListSource whose ContainsListCollection is
                // false; anything else throws with a text from StringTable.
                if (!(value is System.Collections.IList))
                {
                    if (!(value is IListSource))
                    {
                        throw new Exception(StringTable.GetText2(4456));
                    }
                }

                if ((value is IListSource))
                {
                    if (((IListSource)value).ContainsListCollection)
                    {
                        throw new Exception(StringTable.GetText2(4456));
                    }
                }
                this.dataSource = value;
                // The manager comes from this control's BindingContext, so controls that share
                // that context and source share the current position.
                this.currencyManager = (System.Windows.Forms.CurrencyManager)this.BindingContext[value];
                // The DisplayMember and ValueMember setters do not rebuild, so set them before
                // DataSource or call RebuildTree after changing them.
                if (AutoRebuild)
                {
                    RebuildTree();
                }
            }
        }
    }

    [System.ComponentModel.Category("Data")]
    public string ValueMember
    {
        get { return valueMember; }
        set { valueMember = value; }
    }
    [System.ComponentModel.Category("Data")]
    public string DisplayMember
    {
        get { return displayMember; }
        set { displayMember = value; }
    }


#region Düzenlemek İçin Kullanılmayan Prosedür
    public object GetItemValue(int index)
    {
        // Reads ValueMember from the row at index through the manager's property descriptors, and
        // returns null when the member is unset or index lies outside 0..Count-1.
        System.Collections.IList lst2 = (System.Collections.IList)this.currencyManager.List;
        if ((lst2 != null) && !string.IsNullOrEmpty(this.ValueMember) && (index >= 0) && (index < lst2.Count))
        {
            System.ComponentModel.PropertyDescriptor prop = this.currencyManager.GetItemProperties()[this.ValueMember];
            return prop.GetValue(lst2[index]);
        }
        return null;
    }
#endregion


    /// <summary>
    /// Bu Bölüm TreeView a Data Source ayarlandığı Zaman Anlamlandırılıyor
    /// </summary>
    /// <returns></returns>
    public object GetItemText(int index)
    {
        // Same lookup as GetItemValue, but for DisplayMember.
        System.Collections.IList lst2 = (System.Collections.IList)this.currencyManager.List;
        if ((lst2 != null) && !string.IsNullOrEmpty(this.DisplayMember) && (index >= 0) && (index < lst2.Count))
        {
            System.ComponentModel.PropertyDescriptor prop = this.currencyManager.GetItemProperties()[this.DisplayMember];
            return prop.GetValue(lst2[index]);
        }
        return null;
    }


    public void RebuildTree()
    {
        // Cleared first, so a missing manager or list leaves an empty tree.
        this.Nodes.Clear();
        if (currencyManager == null)
        {
            return;
        }
        if (currencyManager.List == null)
        {
            return;
        }
        System.Collections.IList lst2 = currencyManager.List;

        int ret = 0;
        int GroupCount = 0;

        System.Windows.Forms.TreeNodeCollection RootNodes = Nodes;
        // With no groups, each Tekrarla call adds one leaf for row ret and advances it, giving a
        // flat list.
        if (groups.Count <= GroupCount)
        {
            while (ret < lst2.Count)
            {
                Tekrarla(GroupCount, ref ret, Nodes, "");
            }
        }
        else
        {
            // The top level is built here rather than in Tekrarla. A new group node opens whenever
            // the trimmed key of groups[0] differs from the previous row's. For keys N, N, S, one
            // N node takes rows 0 and 1 and an S node takes row 2, while keys N, S, N would give
            // two separate N nodes.
            CustomCommon.Group g1 = (CustomCommon.Group)groups[GroupCount];
            ThreeStateTreeNode groupNode = null;
            System.ComponentModel.PropertyDescriptor groupBy = currencyManager.GetItemProperties()[g1.GroupBy];
            System.ComponentModel.PropertyDescriptor display = currencyManager.GetItemProperties()[g1.DisplayMember];
            string lastKey = null;

            while (ret < lst2.Count)
            {
                object dataRow = lst2[ret];
                // Node dan Yeni node oluştur
                if (groupBy.GetValue(dataRow).ToString().Trim() != lastKey)
                {
                    lastKey = groupBy.GetValue(dataRow).ToString().Trim();
                    // The group node stores ret, the first row of its group, as its row number,
                    // and takes its text from the group's own DisplayMember column; both object
                    // arguments are null.
                    groupNode = new ThreeStateTreeNode(g1, display.GetValue(dataRow).ToString().Trim().Trim(), null, null, ret);
                    groupNode.CheckState = CustomCommon.CheckBoxState.Unchecked;
                    RootNodes.Add(groupNode);
                }

                // Tekrarla advances ret past the rows it places under groupNode, so the loop
                // continues with the next unplaced row.
                Tekrarla(GroupCount, ref ret, groupNode.Nodes, g1.GroupBy);
            }
        }
        // Setting SelectedNode raises AfterSelect, which moves the manager to the first root's
        // row.
        if (Nodes.Count > 0)
        {
            SelectedNode = Nodes[0];
        }
    }

    /// <summary>
    /// True when row has the same trimmed key as first for every group above level. For level 2,
    /// the keys of groups[0] and groups[1] are compared, and for level 0 the result is always true.
    /// </summary>
    private bool SameAncestors(int level, object first, object row)
    {
        for (int i = 0; i < level; i++)
        {
            System.ComponentModel.PropertyDescriptor p = currencyManager.GetItemProperties()[((CustomCommon.Group)groups[i]).GroupBy];
            if (p.GetValue(row).ToString().Trim() != p.GetValue(first).ToString().Trim())
                return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the nodes under one parent, starting at row index and moving index past every row it
    /// places. level enters as the parent's level and is raised by one. If a group exists at that
    /// level, child group nodes are opened while rows keep all ancestor keys; otherwise one leaf is
    /// added. With groups by region then city and rows (N,X),(N,X),(N,Y),(S,Z), under N it opens X
    /// for rows 0 and 1, then Y for row 2, and returns at row 3.
    /// </summary>
    private void Tekrarla(int level, ref int index, System.Windows.Forms.TreeNodeCollection nodes, string parentGroupBy)
    {
        System.Collections.IList lst = currencyManager.List;
        System.ComponentModel.PropertyDescriptor parentGroup = null;
        string parentKey = null;
        if (!(string.IsNullOrEmpty(parentGroupBy)))
            parentGroup = currencyManager.GetItemProperties()[parentGroupBy];
        level = level + 1;

        if (groups.Count > level)
        {
            CustomCommon.Group g1 = (CustomCommon.Group)groups[level];
            System.ComponentModel.PropertyDescriptor groupBy = currencyManager.GetItemProperties()[g1.GroupBy];
            System.ComponentModel.PropertyDescriptor display = currencyManager.GetItemProperties()[g1.DisplayMember];
            string lastKey = null;
            // Reaching the end of the list returns without adding nodes.
            if (lst.Count <= index)
                return;
            if (parentGroup != null)
                parentKey = parentGroup.GetValue(lst[index]).ToString().Trim();
            object firstRow = lst[index];

            ThreeStateTreeNode groupNode = null;
            // Stays under the current parent while the parent's key column matches the first row's
            // key. At the first differing row it returns, so the caller can open the next parent
            // node. Every parent column is checked, not only the nearest.
            while (index < lst.Count && parentGroup != null && parentGroup.GetValue(lst[index]).ToString().Trim() == parentKey && SameAncestors(level, firstRow, lst[index]))
            {
                object dataRow = lst[index];
                // Node dan Yeni node oluştur
                if (groupBy.GetValue(dataRow).ToString().Trim() != lastKey)
                {
                    lastKey = groupBy.GetValue(dataRow).ToString().Trim().Trim();
                    groupNode = new ThreeStateTreeNode(g1, display.GetValue(dataRow).ToString().Trim().Trim(), null, null, index);
                    groupNode.CheckState = CustomCommon.CheckBoxState.Unchecked;
                    nodes.Add(groupNode);
                }
                // Passing g1.GroupBy makes this group's column the parent key one level down.
                Tekrarla(level, ref index, groupNode.Nodes, g1.GroupBy);
            }
            return;
        }

        // Leaf case: with no deeper group, row index becomes a single leaf.
        object edc = currencyManager.List[index];
        ThreeStateTreeNode edc2;
        // Eğer gösterilecek Grup yoksa Id numaraları gösterilir
        if (string.IsNullOrEmpty(DisplayMember) || string.IsNullOrEmpty(this.ValueMember))
        {
            // The leaf text is the row number, and both object arguments are the row itself.
            edc2 = new ThreeStateTreeNode(new CustomCommon.Group(), index.ToString().Trim(), edc, edc, index);
        }
        else
        {
            System.ComponentModel.PropertyDescriptor gr = currencyManager.GetItemProperties()[DisplayMember];
            System.ComponentModel.PropertyDescriptor gr1 = currencyManager.GetItemProperties()[this.ValueMember];
            CustomCommon.Group owner;
            // The owner group comes from Tag as set by ConfigureMembers; a Tag of another type
            // gives a null owner.
            if (this.Tag == null)
                owner = new CustomCommon.Group();
            else
                owner = this.Tag as CustomCommon.Group;
            edc2 = new ThreeStateTreeNode(owner, gr.GetValue(edc).ToString().Trim(), edc, gr1.GetValue(edc), index);
        }
        edc2.CheckState = CustomCommon.CheckBoxState.Unchecked;
        nodes.Add(edc2);

        // Because index is passed by ref, advancing it here moves every caller's position past
        // this row.
        index = index + 1;
    }



#endregion

#region Karaliste Kontrolü
    /// <summary>
    /// Stores a group named groupName in Tag for leaves to use as their owner, and sets the members
    /// that leaves read. No rebuild happens, so call it before DataSource or follow it with
    /// RebuildTree.
    /// </summary>
    public void ConfigureMembers(string groupName, string displayMember, string valueMember)
    {
        this.Tag = new CustomCommon.Group(groupName, "");
        DisplayMember = displayMember;
        this.ValueMember = valueMember;
    }

    /// <summary>
    /// Karaliste İşlemesinden Sonra TRUE döner
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public bool IsLeaf(System.Windows.Forms.TreeNode node)
    {
        return node.Nodes.Count == 0;
    }
#endregion


#region Seçili Node dan Anahtar Kelimeyi Otomatik olarak Bulma İşlemi
    public ThreeStateTreeNode FindNode(object value)
    {
        return FindNodeIn(value, this.Nodes);
    }

    /// <summary>
    /// Depth-first, preorder search that returns the first ThreeStateTreeNode whose Context,
    /// trimmed as a string, equals the trimmed string of value, so 42 matches a Context of "42 ". A
    /// node with a null Context does not match, but its children are still searched.
    /// </summary>
    public ThreeStateTreeNode FindNodeIn(object value, System.Windows.Forms.TreeNodeCollection cl)
    {
        for (int i = 0; (i < cl.Count); i++)
        {
            ThreeStateTreeNode kit = cl[i] as ThreeStateTreeNode;
            if (kit != null)
            {
                if (kit.Context != null && kit.Context.ToString().Trim() == value.ToString().Trim())
                {
                    return kit;
                }
                if (kit.Nodes.Count > 0)
                {
                    kit = FindNodeIn(value, kit.Nodes);
                    if (kit != null)
                    {
                        return kit;
                    }
                }

            }
        }
        return null;
    }
#endregion

    protected override void OnAfterSelect(System.Windows.Forms.TreeViewEventArgs e)
    {
        System.Windows.Forms.TreeNode nd1 = e.Node;
        ThreeStateTreeNode nd = (ThreeStateTreeNode)nd1;
        // The loop body runs once and breaks, serving only as a block for the position update.
        while (nd is ThreeStateTreeNode)
        {

            if (currencyManager != null)
            {
                if (currencyManager.Position != nd.RowNumber)
                {
                    // Moves the bound list to the node's row (a group node's first row).
                    currencyManager.Position = nd.RowNumber;
                }
            }
            break;

        }

        base.OnAfterSelect(e);
    }


#region Three State
    [System.ComponentModel.Category("Three State TreeView"), System.ComponentModel.DefaultValue(true), System.ComponentModel.EditorAttribute("System.Boolean", typeof(System.Boolean)), System.ComponentModel.Description("Flag. If true, use three state checkboxes, otherwise, use the default behavior of the TreeView and associated TreeNodes."), System.ComponentModel.TypeConverterAttribute(typeof(bool))]
    public bool ThreeState
    {
        get { return this.threeState; }
        set { this.threeState = value; }
    }
    /// <summary>
    /// Defaults to true, matching the DefaultValue attribute.
    /// </summary>
    private bool threeState = true;
    protected virtual void CreateStateImages()
    {
        //Create Bitmap
        System.Drawing.Bitmap FBitmap = null;
        // Create VisualStyleRenderer if supported
        System.Windows.Forms.VisualStyles.VisualStyleRenderer FIsSupported = null;

        // Visual style rendering is used when supported; otherwise DrawStateImage falls back to
        // ControlPaint.
        if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
        {
            FIsSupported = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal);
        }

        //Bitmap Zeichenfläche vorbereiten
        System.Drawing.Rectangle aRect = new System.Drawing.Rectangle(0, 0, StateImageList.ImageSize.Width, StateImageList.ImageSize.Height);
        // The bitmap has the image list's size, so each drawing fills one slot. The order of the
        // Add calls sets the state image index, 0 to 5 as labelled.
        FBitmap = new System.Drawing.Bitmap(StateImageList.ImageSize.Width, StateImageList.ImageSize.Height);

        //--- 0 - not checked
        StateImageList.Images.Add(DrawStateImage(FBitmap, FIsSupported, aRect, System.Windows.Forms.ButtonState.Normal, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedNormal), System.Drawing.Color.Transparent);

        //--- 1 - checked
        StateImageList.Images.Add(DrawStateImage(FBitmap, FIsSupported, aRect, System.Windows.Forms.ButtonState.Checked, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedNormal), System.Drawing.Color.Transparent);

        //--- 2 - maybe
        StateImageList.Images.Add(DrawStateImage(FBitmap, FIsSupported, aRect, System.Windows.Forms.ButtonState.Pushed, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedNormal), System.Drawing.Color.Transparent);

        //--- 3 - not checked and inactive (disabled)
        StateImageList.Images.Add(DrawStateImage(FBitmap, FIsSupported, aRect, System.Windows.Forms.ButtonState.Inactive, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.UncheckedDisabled), System.Drawing.Color.Transparent);

        //--- 4 - checked but inactive (disabled)
        StateImageList.Images.Add(DrawStateImage(FBitmap, FIsSupported, aRect, System.Windows.Forms.ButtonState.Checked | System.Windows.Forms.ButtonState.Inactive, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.CheckedDisabled), System.Drawing.Color.Transparent);

        //--- 5 - maybe (inactive)
        StateImageList.Images.Add(DrawStateImage(FBitmap, FIsSupported, aRect, System.Windows.Forms.ButtonState.Inactive | System.Windows.Forms.ButtonState.Pushed, System.Windows.Forms.VisualStyles.VisualStyleElement.Button.CheckBox.MixedDisabled), System.Drawing.Color.Transparent);
    }
    private System.Drawing.Bitmap DrawStateImage(System.Drawing.Bitmap aBitmap, System.Windows.Forms.VisualStyles.VisualStyleRenderer aIsSupported, System.Drawing.Rectangle aRect, System.Windows.Forms.ButtonState aState, System.Windows.Forms.VisualStyles.VisualStyleElement aElement)
    {
        // The Graphics is disposed in the finally block, and the bitmap passed in is drawn on and
        // returned as is.
        System.Drawing.Graphics MyGraphics = System.Drawing.Graphics.FromImage(aBitmap);
        try
        {
            if (aIsSupported == null)
            {
                //Fallback - legacy
                System.Windows.Forms.ControlPaint.DrawMixedCheckBox(MyGraphics, aRect, aState);
            }
            else
            {
                aIsSupported.SetParameters(aElement);
                aIsSupported.DrawBackground(MyGraphics, aRect);
            }
        }
        finally
        {
            if (MyGraphics != null)
                MyGraphics.Dispose();
        }
        return aBitmap;
    }
    protected virtual void OnCustomCheck(System.Windows.Forms.TreeNode node, System.Windows.Forms.TreeViewAction action)
    {
        // BeforeCheck is raised first, and a handler that sets Cancel stops both the toggle and
        // AfterCheck.
        System.Windows.Forms.TreeViewCancelEventArgs e = new System.Windows.Forms.TreeViewCancelEventArgs(node, false, action);
        this.OnBeforeCheck(e);
        if (e.Cancel)
        {
            return;
        }
        //Code where to draw the checkbox - we only want to draw a checkbox, if the event wasn't canceled before....
        if ((node is ThreeStateTreeNode))
        {
            ((ThreeStateTreeNode)node).ToggleCheckState(e);
        }
        // AfterCheck is raised for any node that was not cancelled, including nodes that are not a
        // ThreeStateTreeNode, whose state is left unchanged.
        this.OnAfterCheck(new System.Windows.Forms.TreeViewEventArgs(node, action));
    }
    protected override void OnHandleCreated(System.EventArgs e)
    {
        base.OnHandleCreated(e);
        // A new ImageList is made each time a handle is created, then filled with the six state
        // images; this runs after base.OnHandleCreated.
        this.StateImageList = new System.Windows.Forms.ImageList();
        this.CreateStateImages();
    }
    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        System.Windows.Forms.TreeViewHitTestInfo info = this.HitTest(e.X, e.Y);

        // The loop runs at most once, and break is used to skip ahead to base.OnMouseDown.
        while (info != null)
        {
            if (info.Node == null)
            {
                break;
            }
            // Only a click on the state image toggles; a click elsewhere passes straight to the
            // base handling.
            if (info.Location == System.Windows.Forms.TreeViewHitTestLocations.StateImage)
            {
                ThreeStateTreeNode item = info.Node as ThreeStateTreeNode;
                // A ThreeStateTreeNode is toggled by mouse only while its check box can be used; a
                // node of another type always is.
                if (item != null && !(item.IsUnchecked))
                {
                    break;
                }
                this.OnCustomCheck(info.Node, System.Windows.Forms.TreeViewAction.ByMouse);
            }

            break;
        }
        base.OnMouseDown(e);
    }
    protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
    {
        if (e.KeyValue == (int)System.Windows.Forms.Keys.Space)
        {
            ThreeStateTreeNode item;
            // Space toggles the selected node only when state images exist, and only when that
            // node is a ThreeStateTreeNode that IsUnchecked or a node of another type.
            if (StateImageList != null && SelectedNode != null)
            {
                item = SelectedNode as ThreeStateTreeNode;
                if (item == null || item.IsUnchecked)
                {
                    this.OnCustomCheck(SelectedNode, System.Windows.Forms.TreeViewAction.ByKeyboard);
                }
            }
            // Space is marked handled whether or not a toggle happened.
            e.Handled = true;
        }
        base.OnKeyDown(e);
    }
    private System.ComponentModel.IContainer components;
    protected override void Dispose(bool disposing)
    {
        // components stays null unless something assigns it, so the check keeps Dispose from using
        // a null container.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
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
