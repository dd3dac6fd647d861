using System.Windows.Forms;

/// <summary>
/// Binds a control to the tooltip icon that presents it
/// </summary>
internal sealed class ControlBinding {

    /// <summary>
    /// Fields are public and writable, so the pairing can change after construction.
    /// </summary>
    public Control Control;
    public TooltipIcon Presenter;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="control">Control</param>
    /// <param name="presenter">TooltipIcon</param>
    public ControlBinding( Control control, TooltipIcon presenter ) {

        // Stores both references as given, with no null check on either.
        this.Control = control;
        this.Presenter = presenter;

    }

}
