using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows an error text and an info text beside controls, each with its own icon: the error text
/// through SetError and GetError, the info text through SetInfo and GetInfo.
/// </summary>
public class ErrorTextProvider : Component
{
    private readonly ErrorProvider errors = new ErrorProvider();
    private readonly ErrorProvider infos = new ErrorProvider();
    private readonly Dictionary<Control, string> infoTexts = new Dictionary<Control, string>();

    public ErrorTextProvider()
    {
        errors.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        infos.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        infos.Icon = SystemIcons.Information;
    }

    public ErrorTextProvider(IContainer container) : this()
    {
        container.Add(this);
    }

    /// <summary>Sets the error text of the control; an empty text hides the error icon.</summary>
    public void SetError(Control control, string text)
    {
        errors.SetError(control, text ?? string.Empty);
    }

    /// <summary>The error text of the control, empty when there is none.</summary>
    public string GetError(Control control)
    {
        return errors.GetError(control);
    }

    /// <summary>Sets the info text of the control; an empty text hides the info icon.</summary>
    public void SetInfo(Control control, string text)
    {
        infoTexts[control] = text ?? string.Empty;
        infos.SetError(control, text ?? string.Empty);
    }

    /// <summary>The info text of the control, empty when there is none.</summary>
    public string GetInfo(Control control)
    {
        string text;
        return infoTexts.TryGetValue(control, out text) ? text : string.Empty;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            errors.Dispose();
            infos.Dispose();
        }
        base.Dispose(disposing);
    }
}
