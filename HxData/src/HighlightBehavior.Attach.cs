using System;
using System.Windows.Forms;

public partial class HighlightBehavior
{
    /// <summary>
    /// Follows the selection of the control (when it is ISelectable) and shows it in yellow.
    /// </summary>
    private HighlightBehavior(Control control)
    {
        target = control;
        ISelectable selectable = control as ISelectable;
        if (selectable != null)
            selectable.SelectionChanged += UpdateHighlight;
        UpdateHighlight(control, EventArgs.Empty);
    }
}
