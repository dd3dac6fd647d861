/*
 * Event data that carries an optional Windows Forms control, read through TargetControl; it is
 * null when built without one.
 */
using System;
using System.Windows.Forms;

public class ControlEventArgs : EventArgs
{    
    /// <summary>
    /// Runs once, before this type is first used.
    /// </summary>
    static ControlEventArgs ()
    {
        CachedAssemblyResolver.RegisterResolver ();
    }    
    
    public ControlEventArgs () { _control = null; }
    public ControlEventArgs (Control control) { _control = control; }
    
    public Control TargetControl { get { return _control; } }    

    private Control _control;
}
