/// <summary>
/// A menu item whose Enabled state follows selectable components from two sources: items added
/// through AddItem, and one ComponentGroup per attached form that implements IModelSelectionView. A
/// form's group is created and given to the view when the form is activated. It is detached and
/// dropped when the form is deactivated. Each group update, form switch or Refresh builds a
/// combined list and sets Enabled from ComponentGroup.Evaluate with ApplyToAllControls.
/// </summary>
public class StatusSyncMenuItem : System.Windows.Forms.ToolStripMenuItem
{
    private bool applyToAll;
    private ComponentGroup ownGroup;
    private System.Collections.Generic.Dictionary<IModelSelectionView, ComponentGroup> viewGroups;
    public StatusSyncMenuItem()
    {
        this.ownGroup = new ComponentGroup();
        // Changes to the directly added items re-evaluate Enabled through the same handler that
        // the per-form groups use.
        this.ownGroup.Updated += new System.EventHandler<ComponentEventArgs>(this.OnGroupUpdated);
        this.viewGroups = new System.Collections.Generic.Dictionary<IModelSelectionView, ComponentGroup>();
        this.applyToAll = false;
        return;
    }
    protected override void OnClick(System.EventArgs e)
    {
        // Skipping base.OnClick suppresses the Click event while the item is disabled, so its
        // handlers do not run.
        if (this.Enabled)
        {
            base.OnClick(e);
        }
        return;
    }
    [System.ComponentModel.Description("Tells the button wether to change status with one control or all controls")]
    [System.ComponentModel.Browsable(true)]
    public bool ApplyToAllControls
    {
        get
        {
            return this.applyToAll;
        }
        set
        {
            // Setting this does not recompute Enabled; call Refresh to apply the new value at
            // once.
            this.applyToAll = value;
            return;
        }
    }
    public void AttachToForm(System.Windows.Forms.Form form)
    {
        IModelSelectionView view = form as IModelSelectionView;
        if (view == null)
        {
            return;
        }
        form.Activated += new System.EventHandler(this.OnFormActivated);
        form.Deactivate += new System.EventHandler(this.OnFormDeactivate);
        // Registers the form's group immediately instead of waiting for its next Activated event.
        this.OnFormActivated(form, System.EventArgs.Empty);
        return;
    }
    public void DetachFromForm(System.Windows.Forms.Form form)
    {
        IModelSelectionView view = form as IModelSelectionView;
        if (view == null)
        {
            return;
        }
        // Removal works with new delegate instances because delegates to the same method on the
        // same target compare equal.
        form.Activated -= new System.EventHandler(this.OnFormActivated);
        form.Deactivate -= new System.EventHandler(this.OnFormDeactivate);
        // Drops any group still registered for the form and re-evaluates Enabled without it.
        this.OnFormDeactivate(form, System.EventArgs.Empty);
        return;
    }
    private void OnFormDeactivate(object sender, System.EventArgs e)
    {
        IModelSelectionView view = sender as IModelSelectionView;
        if (view == null)
        {
            return;
        }
        // A form that was never activated, or was already deactivated, has no group and is left
        // unchanged.
        if (!this.viewGroups.ContainsKey(view))
        {
            return;
        }
        ComponentGroup group = this.viewGroups[view];
        view.DetachSelectables(group);
        this.viewGroups.Remove(view);
        this.OnGroupUpdated(null, new ComponentEventArgs());
        return;
    }
    private void OnFormActivated(object sender, System.EventArgs e)
    {
        IModelSelectionView view = sender as IModelSelectionView;
        if (view == null)
        {
            return;
        }
        ComponentGroup group;
        // Reactivating a form whose group is still registered reuses that group rather than
        // subscribing a second one.
        if (this.viewGroups.ContainsKey(view))
        {
            group = this.viewGroups[view];
        }
        else
        {
            group = new ComponentGroup();
            group.Updated += new System.EventHandler<ComponentEventArgs>(this.OnGroupUpdated);
            this.viewGroups.Add(view, group);
        }
        view.AttachSelectables(group);
        this.OnGroupUpdated(null, new ComponentEventArgs());
        return;
    }
    public void AddItem(ISelectable item)
    {
        this.ownGroup.Add(item);
        return;
    }
    public void RemoveItem(ISelectable item)
    {
        this.ownGroup.Remove(item);
        return;
    }
    private void OnGroupUpdated(object sender, ComponentEventArgs e)
    {
        // A fresh list is built on each call: the directly added items first, then the items of
        // every registered view group.
        ComponentList list = new ComponentList(this.ownGroup.items);
        foreach (ComponentGroup group in this.viewGroups.Values)
        {
            list.AddRange(group.items);
        }
        this.Enabled = ComponentGroup.Evaluate(list, this.ApplyToAllControls);
        return;
    }
    public void Refresh()
    {
        this.OnGroupUpdated(null, new ComponentEventArgs());
        return;
    }
}
