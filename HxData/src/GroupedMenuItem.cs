/*
 * Keeps a menu item's Enabled state in step with a set of controls. Those are the controls added
 * directly plus those that each hooked IConversionView form supplies while it is active. Hooking a
 * form subscribes to its activation events and treats it as activated at once. Activation hands
 * the form a ControlGroup to fill through Accept, and deactivation returns it through Complete and
 * drops it. Each change recomputes Enabled over the combined list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

public class GroupedMenuItem : ToolStripMenuItem
{
    bool changeAllControls;
    ControlGroup controls = new ControlGroup();
    Dictionary<IConversionView, ControlGroup> viewGroups = new Dictionary<IConversionView, ControlGroup>();

    public GroupedMenuItem()
    {
        controls.Changed += OnGroupChanged;
    }

    protected override void OnClick(EventArgs e)
    {
        // Clicks are swallowed while the item is disabled, so Click handlers do not run.
        if (this.Enabled)
            base.OnClick(e);
    }
    [Description("Tells the button wether to change status with one control or all controls"),Browsable(true)]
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

    public void HookForm(System.Windows.Forms.Form a)
    {
        if (a is IConversionView)
        {
            a.Activated += OnFormActivated;
            a.Deactivate += OnFormDeactivate;
            // Called directly so a form that is already active gets its group without waiting for
            // the next Activated event.
            OnFormActivated(a, EventArgs.Empty);
        }
    }
    public void UnhookForm(System.Windows.Forms.Form a)
    {
        if (a is IConversionView)
        {
            a.Activated -= OnFormActivated;
            a.Deactivate -= OnFormDeactivate;
            OnFormDeactivate(a, EventArgs.Empty);
        }
    }
    void OnFormDeactivate(object a, System.EventArgs b)
    {
        if (a is IConversionView)
        {
            IConversionView f = (IConversionView)a;
            if (viewGroups.ContainsKey(f))
            {
                var g = viewGroups[f];
                f.Complete(g);
                viewGroups.Remove(f);
                OnGroupChanged(null, new NotificationArgs());
            }
        }
    }
    void OnFormActivated(object a, System.EventArgs b)
    {
        if (a is IConversionView)
        {
            IConversionView f = (IConversionView)a;
            // A form activated again before deactivating reuses its existing group instead of
            // getting and subscribing a second one.
            ControlGroup g; if (viewGroups.ContainsKey(f))
                g = viewGroups[f]; 
            else
            {
                g = new ControlGroup();
                g.Changed += OnGroupChanged;
                viewGroups.Add(f, g);
            }
            f.Accept(g);
            OnGroupChanged(null, new NotificationArgs());
        }
    }
    public void AddControl(ApplyEventArgs a)
    {
        controls.Add(a);
    }
    public void RemoveControl(ApplyEventArgs a)
    {
        controls.Remove(a);
    }
    void OnGroupChanged(object a, NotificationArgs b)
    {
        // Starts from the directly added controls, then appends the controls of every active
        // form's group; ChangeAllControls goes through to ComputeEnabled unchanged.
        ElementList d = new ElementList(controls.Controls);
        foreach (var c in viewGroups.Values)
            d.AddRange(c.Controls);
        Enabled = ControlGroup.ComputeEnabled(d, ChangeAllControls);
    }
    public void UpdateState()
    {
        // Lets callers force a recomputation when no group has raised Changed.
        OnGroupChanged(null, new NotificationArgs());
    }
}
