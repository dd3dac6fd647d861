using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Base of the input controls (text box, combo box and number hosts, unit controls): a list of
/// error messages shown with an icon beside the control, whether the user may edit it, and the
/// value it last applied.
/// </summary>
public class ControlBase : UserControl, ApplyEventArgs
{
    private readonly ErrorProvider errorProvider = new ErrorProvider();
    private readonly List<string> errors = new List<string>();
    private bool isEditable = true;
    private bool validationEnabled = true;
    private object appliedValue;

    public ControlBase()
    {
        errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
    }

    /// <summary>Raised when IsEditable changes.</summary>
    public event EventHandler EditStateChanged;

    [DefaultValue(true)]
    public virtual bool IsEditable
    {
        get { return isEditable; }
        set
        {
            if (isEditable == value)
                return;
            isEditable = value;
            OnEditStateChanged(EventArgs.Empty);
        }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowEdit { get { return IsEditable; } set { IsEditable = value; } }

    /// <summary>Raised when the control is validated (its Validating).</summary>
    public event CancelEventHandler TextValidating
    {
        add { Validating += value; }
        remove { Validating -= value; }
    }

    public event CancelEventHandler ValueValidating
    {
        add { Validating += value; }
        remove { Validating -= value; }
    }

    public event CancelEventHandler ValidatingInput
    {
        add { Validating += value; }
        remove { Validating -= value; }
    }

    /// <summary>True while the control holds no error.</summary>
    [Browsable(false)]
    public bool IsValid
    {
        get { return !HasError(); }
    }

    /// <summary>
    /// Whether the control's value is checked at all: the sizing form turns it off for inputs that
    /// a run type or a layout leaves out.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ValidationState
    {
        get { return validationEnabled; }
        set { validationEnabled = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ValidState
    {
        get { return ValidationState; }
        set { ValidationState = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object AppliedValue
    {
        get { return appliedValue; }
        set { appliedValue = value; }
    }

    [Browsable(false)]
    public virtual object EnteredValue
    {
        get { return Text; }
    }

    public bool HasError()
    {
        return errors.Count > 0;
    }

    public bool HasError(string message)
    {
        return errors.Contains(message);
    }

    /// <summary>The errors shown beside the control, one a line; empty when it holds none.</summary>
    [Browsable(false)]
    public string ErrorText
    {
        get { return errorProvider.GetError(ErrorTarget); }
    }

    public void AddError(string message)
    {
        if (!errors.Contains(message))
            errors.Add(message);
        ShowErrors();
    }

    public void RemoveError(string message)
    {
        errors.Remove(message);
        ShowErrors();
    }

    /// <summary>Replaces every error with this one.</summary>
    public void SetError(string message)
    {
        errors.Clear();
        AddError(message);
    }

    public void ClearError()
    {
        errors.Clear();
        ShowErrors();
    }

    /// <summary>
    /// The control's own check, which the form's validation handlers run before they add their own
    /// errors: the errors shown are taken off, so a value put right shows none. It raises no event,
    /// since the handlers on the control's Validating are the ones that call it.
    /// </summary>
    public void ValidateInput()
    {
        ClearError();
    }

    public void ClearErrors() { ClearError(); }
    public void ShowError(string message) { SetError(message); }
    public void HideError() { ClearError(); }
    public void HideError(string message) { RemoveError(message); }
    public void SetErrorMessage(string message) { SetError(message); }
    public void ClearErrorMessage() { ClearError(); }
    public void FailValidation(string message) { SetError(message); }
    public void ResetValidation() { ClearError(); }

    /// <summary>The control the error icon stands beside.</summary>
    protected virtual Control ErrorTarget
    {
        get { return this; }
    }

    private void ShowErrors()
    {
        errorProvider.SetError(ErrorTarget, string.Join(Environment.NewLine, errors.ToArray()));
    }

    protected virtual void OnEditStateChanged(EventArgs e)
    {
        EventHandler handler = EditStateChanged;
        if (handler != null)
            handler(this, e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            errorProvider.Dispose();
        base.Dispose(disposing);
    }
}

/// <summary>The same base under the name the combo-box host and some screens use.</summary>
public class ValidatedTextBox : ControlBase
{
}
