/*
 * Colours a control's background by its selection state, and defines mouse event arguments with a
 * settable handled flag; each type's static constructor calls
 * CachedAssemblyResolver.RegisterResolver before that type is first used.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public partial class HighlightBehavior
{
    private Control target;

    static HighlightBehavior()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public static void Attach(Control control)
    {
        HighlightBehavior behavior = new HighlightBehavior(control);
        return;
    }
    
    /// <summary>
    /// Forwards component events to the EventArgs overload so both event kinds share one colour
    /// rule.
    /// </summary>
    private void UpdateHighlight(object sender, ComponentEventArgs e)
    {
        this.UpdateHighlight(sender, (EventArgs)e);
        return;
    }
    
    private void UpdateHighlight(object sender, EventArgs e)
    {
        // Leaves the colour unchanged when there is no target or it is not ISelectable.
        if (this.target == null)
        {
            return;
        }
        ISelectable selectable = this.target as ISelectable;
        if (selectable == null)
        {
            return;
        }
        // A selected but locked control falls through to Transparent.
        if (selectable.IsSelected && !selectable.IsLocked)
        {
            this.target.BackColor = Color.Yellow;
            return;
        }
        this.target.BackColor = Color.Transparent;
    }
}
public class ExtendedMouseEventArgs : MouseEventArgs
{
    /// <summary>
    /// Defaults to false until a handler sets Handled.
    /// </summary>
    private bool handled;
    public ExtendedMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
    {
    }
    static ExtendedMouseEventArgs()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public bool Handled
    {
        get
        {
            return this.handled;
        }
        set
        {
            this.handled = value;
        }
    }
}
