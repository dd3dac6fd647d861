using System;
using System.Collections.Generic;

/// <summary>
/// The input controls a menu item or button follows (GroupedMenuItem): a sizing window hands its
/// controls in while it is active (Visit, Include) and empties the group again (Visit(), Reset).
/// Changed is raised whenever the members change.
/// </summary>
public class ControlGroup
{
    private readonly ElementList controls = new ElementList();

    public event EventHandler<NotificationArgs> Changed;

    public IEnumerable<ApplyEventArgs> Controls
    {
        get { return controls; }
    }

    public void Add(ApplyEventArgs control)
    {
        if (control == null || controls.Contains(control))
        {
            return;
        }
        controls.Add(control);
        OnChanged();
    }

    public void Remove(ApplyEventArgs control)
    {
        if (controls.Remove(control))
        {
            OnChanged();
        }
    }

    /// <summary>
    /// Takes one control of the visiting window into the group.
    /// </summary>
    public void Visit(ApplyEventArgs control)
    {
        Add(control);
    }

    /// <summary>
    /// Ends a window's visit: the group is emptied.
    /// </summary>
    public void Visit()
    {
        Reset();
    }

    public void Include(params ApplyEventArgs[] group)
    {
        foreach (ApplyEventArgs control in group)
        {
            Add(control);
        }
    }

    public void Reset()
    {
        if (controls.Count == 0)
        {
            return;
        }
        controls.Clear();
        OnChanged();
    }

    /// <summary>
    /// Whether the command that follows these controls is enabled. An empty list enables it. When
    /// the command changes with all controls, it stays enabled while any control is free of
    /// errors; otherwise one control with an error disables it.
    /// </summary>
    internal static bool ComputeEnabled(ElementList list, bool changeAllControls)
    {
        if (list.Count == 0)
        {
            return true;
        }
        return changeAllControls ? list.Exists(c => !c.HasError()) : !list.Exists(c => c.HasError());
    }

    private void OnChanged()
    {
        EventHandler<NotificationArgs> handler = Changed;
        if (handler != null)
        {
            handler(this, new NotificationArgs());
        }
    }
}
