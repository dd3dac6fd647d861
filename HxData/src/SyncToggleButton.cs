/*
 * A toolbar button whose enabled state follows a set of selectable targets: its own targets plus
 * one ComponentGroup for each watched form while that form is active. Every change recomputes
 * base.Enabled by passing all these items, together with the ChangeAllControls flag, to
 * ComponentGroup.Evaluate. The Enabled setter only records a request, and a false request
 * overrides the evaluation. Watched forms must implement IModelSelectionView; activation attaches
 * a group to the form and deactivation detaches and drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography;


public class SyncToggleButton : ToolStripButton
{
    /// <summary>
    /// Starts true to match the DefaultValue attribute on Enabled.
    /// </summary>
    bool enabledRequested = true;

    bool changeAllControls;
    ComponentGroup ownTargets;
    Dictionary<IModelSelectionView, ComponentGroup> viewGroups;

    System.ComponentModel.IContainer components;


    public SyncToggleButton()
    {
        ownTargets = new ComponentGroup();
        viewGroups = new Dictionary<IModelSelectionView, ComponentGroup>();

        changeAllControls = false;

        InitializeComponent();

        ownTargets.Updated += new EventHandler<ComponentEventArgs>(OnGroupUpdated);

    }

    protected override void OnClick(EventArgs e)
    {
        // Clicks are swallowed while the button is disabled.
        if (Enabled) base.OnClick(e);
    }

    [Description("Tells the button wether to change status with one control or all controls")]
    [Browsable(true)]
    public bool ChangeAllControls
    {
        get
        {
            return changeAllControls;
        }

        set
        {

            changeAllControls = value;
        }
    }

    [DefaultValue(true)]
    public override bool Enabled
    {

        get
        {
            return base.Enabled;
        }
        set
        {
            // Setting true does not force the button on; it hands the decision back to the group
            // evaluation.
            enabledRequested = value;
            OnGroupUpdated(null, new ComponentEventArgs());
        }
    }


    public void WatchForm(Form a)
    {

        IModelSelectionView f = a as IModelSelectionView;
        // This throws for any form that does not implement IModelSelectionView, not only for null.
        if (f == null) throw new ArgumentException("null");

        a.Activated += new EventHandler(OnFormActivated);

        a.Deactivate += new EventHandler(OnFormDeactivate);

        // Treats the form as active right away, so its group is attached even if it is already
        // focused.
        OnFormActivated(a, EventArgs.Empty);

    }
    void OnFormDeactivate(object a, EventArgs b)
    {
        IModelSelectionView f = a as IModelSelectionView;
        if (f == null) return;

        if (viewGroups.ContainsKey(f))
        {
            ComponentGroup h = viewGroups[f];
            f.DetachSelectables(h);
            viewGroups.Remove(f);
            // Recomputes so the detached form's items stop counting.
            OnGroupUpdated(null, new ComponentEventArgs());
        }
    }

    void OnFormActivated(object a, EventArgs b)
    {
        IModelSelectionView f = a as IModelSelectionView;
        if (f == null) return;

        ComponentGroup h = null;
        // An existing group is reused so a repeated Activated does not call Dictionary.Add with a
        // duplicate key, which would throw.
        if (viewGroups.ContainsKey(f))
        {
            h = viewGroups[f];
        }
        else
        {
            h = new ComponentGroup();
            h.Updated += new EventHandler<ComponentEventArgs>(OnGroupUpdated);
            viewGroups.Add(f, h);
        }
        f.AttachSelectables(h);
        OnGroupUpdated(null, new ComponentEventArgs());
    }


    public void AddTarget(ISelectable ix)
    {
        ownTargets.Add(ix);
    }

    public void RemoveTarget(ISelectable ix)
    {
        ownTargets.Remove(ix);
    }

    void OnGroupUpdated(object a, ComponentEventArgs b)
    {
        if (enabledRequested) base.Enabled = ComponentGroup.Evaluate(new ComponentList(ownTargets.items.Concat(viewGroups.Values.SelectMany(c => c.items))), ChangeAllControls);
        else base.Enabled = enabledRequested;
    }

    public void RefreshEnabled()
    {
        OnGroupUpdated(null, new ComponentEventArgs());
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }

}
