/*
 * Watches one WinForms control and turns its focus-loss and content-change events into this
 * component's own Validating event. Results come back through ErrorText and InfoText, which are
 * passed to an ErrorTextProvider for that control, with an error hiding any info text until the
 * error is cleared. Every applied error text raises ValidationStateChanged through Refresh. The
 * same event is exposed as ISelectable.SelectionChanged, with Active, IsValid and Visible mapped
 * onto the ISelectable properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public class ControlValidator : Component, ISelectable
{
	/// <summary>
	/// The watched control. OnControlChanged hooks events onto it, and DetachControl removes them
	/// before it is replaced or set to null.
	/// </summary>
	private Control _control;
	/// <summary>
	/// Becomes true the first time ApplyErrorText runs and is never reset here, so IsValid stays
	/// false until some error text, even an empty one, has been applied.
	/// </summary>
	private bool _validated;
	/// <summary>
	/// Set when a content change or RequestValidation has already raised Validating, so the
	/// control's next focus-loss Validating does not raise it a second time.
	/// </summary>
	private bool _alreadyValidated;
	private IContainer components;
	private ErrorTextProvider _errorTextProvider;
	private bool _showErrorIcon = true;
	private bool _showInfoIcon = true;
	private string _errorText = string.Empty;
	private string _infoText = string.Empty;
	private bool _visible = true;
	private bool _validateOnChange = true;
	private bool _active = true;

	public ControlValidator()
	{
		this.InitializeComponent();
	}

	public ControlValidator(IContainer container) : this()
	{
		container.Add(this);
	}

	public event CancelEventHandler Validating;

	public event EventHandler Validated;

	public event EventHandler<ComponentEventArgs> ValidationStateChanged;

	[DefaultValue(null)]
	public virtual Control TargetControl
	{
		get
		{
			return this._control;
		}
		set
		{
			// Assigning the same control again does nothing. Assigning null only detaches, because
			// OnControlChanged returns early.
			if (this._control != value)
			{
				if (this._control != null)
				{
					this.DetachControl();
				}
				this._control = value;
				this.OnControlChanged();
			}
		}
	}

	[DefaultValue(true)]
	public bool ValidateOnChange
	{
		get
		{
			return this._validateOnChange;
		}
		set
		{
			if (this._validateOnChange != value)
			{
				this._validateOnChange = value;
				this.OnValidateOnChangeChanged();
			}
		}
	}

	[DefaultValue(true)]
	public bool Visible
	{
		get
		{
			return this._visible;
		}
		set
		{
			if (this._visible != value)
			{
				this._visible = value;
				// Toggling both icon flags re-applies the stored error and info texts under the
				// new visibility.
				this.ShowErrorIcon = this._visible;
				this.ShowInfoIcon = this._visible;
				this.OnVisibleChanged(EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Removes the handlers OnControlChanged added. Removing a content handler that was never
	/// added, as when ValidateOnChange is false, has no effect.
	/// </summary>
	private void DetachControl()
	{
		this._control.Validating -= new CancelEventHandler(this.TargetValidating);
		this._control.Validated -= new EventHandler(this.TargetValidated);
		if (this._control is ComboBox)
		{
			(this._control as ComboBox).SelectedIndexChanged -= new EventHandler(this.ContentsChanged);
		}
		else if (this._control is TextBox)
		{
			(this._control as TextBox).TextChanged -= new EventHandler(this.ContentsChanged);
		}
		else if (this._control is DateTimePicker)
		{
			(this._control as DateTimePicker).ValueChanged -= new EventHandler(this.ContentsChanged);
		}
		else if (this._control is NumericUpDown)
		{
			(this._control as NumericUpDown).ValueChanged -= new EventHandler(this.ContentsChanged);
		}
	}

	protected virtual void OnControlChanged()
	{
		if (this._control == null)
		{
			return;
		}
		// Forces the right margin to 20 and keeps the other three sides of the control's margin.
		this._control.Margin = new Padding(this._control.Margin.Left, this._control.Margin.Top, 20, this._control.Margin.Bottom);
		this._control.Validating += new CancelEventHandler(this.TargetValidating);
		this._control.Validated += new EventHandler(this.TargetValidated);
		// The focus events are always hooked, but the content-change hook depends on
		// ValidateOnChange.
		if (!this._validateOnChange)
		{
			return;
		}
		// Only these four control types get a content hook. Any other control validates only
		// through its own Validating event or RequestValidation.
		if (this._control is ComboBox)
		{
			(this._control as ComboBox).SelectedIndexChanged += new EventHandler(this.ContentsChanged);
		}
		else if (this._control is TextBox)
		{
			(this._control as TextBox).TextChanged += new EventHandler(this.ContentsChanged);
		}
		else if (this._control is DateTimePicker)
		{
			(this._control as DateTimePicker).ValueChanged += new EventHandler(this.ContentsChanged);
		}
		else if (this._control is NumericUpDown)
		{
			(this._control as NumericUpDown).ValueChanged += new EventHandler(this.ContentsChanged);
		}
	}

	protected virtual void OnValidateOnChangeChanged()
	{
		if (this._control != null)
		{
			// Unhooks first and re-hooks only when enabled, so toggling the flag never leaves two
			// subscriptions.
			if (this._control is ComboBox)
			{
				((this._control as ComboBox)).SelectedIndexChanged -= new EventHandler(this.ContentsChanged);
			}
			else if (this._control is TextBox)
			{
				((this._control as TextBox)).TextChanged -= new EventHandler(this.ContentsChanged);
			}
			else if (this._control is DateTimePicker)
			{
				((this._control as DateTimePicker)).ValueChanged -= new EventHandler(this.ContentsChanged);
			}
			else if (this._control is NumericUpDown)
			{
				(this._control as NumericUpDown).ValueChanged -= new EventHandler(this.ContentsChanged);
			}
			if (this._validateOnChange)
			{
				if (this._control is ComboBox)
				{
					(_control as ComboBox).SelectedIndexChanged += ContentsChanged;
				}
				else if (this._control is TextBox)
				{
					(_control as TextBox).TextChanged += ContentsChanged;
				}
				else if (this._control is DateTimePicker)
				{
					(_control as DateTimePicker).ValueChanged += ContentsChanged;
				}
				else if (this._control is NumericUpDown)
				{
					(_control as NumericUpDown).ValueChanged += ContentsChanged;
				}
			}
		}
	}

	private void TargetValidated(object obj, EventArgs eventArgs)
	{
		Refresh();
	}

	private void ContentsChanged(object obj, EventArgs eventArgs)
	{
		// Example: typing in a TextBox raises TextChanged, which raises Validating and sets the
		// flag. When the user then tabs away, TargetValidating sees the flag, skips the second
		// raise and clears it.
		_alreadyValidated = true;
		OnValidating();
	}

	private void TargetValidating(object obj, CancelEventArgs cancelEventArgs)
	{
		if (!_alreadyValidated)
		{
			OnValidating();
		}
		// Cleared every time, so a later focus loss with no edit in between validates again.
		_alreadyValidated = false;
	}

	public void RequestValidation()
	{
		_alreadyValidated = true;
		OnValidating();
	}

	protected virtual void OnVisibleChanged(EventArgs eventArgs)
	{
		Refresh();
	}

	protected virtual void OnValidating()
	{
		// Handlers get a fresh CancelEventArgs whose Cancel value is not read, and the control's
		// own cancel arguments are left untouched.
		CancelEventHandler handler = this.Validating;
		if (handler != null)
		{
			handler(this, new CancelEventArgs());
		}
	}

	[DefaultValue(true)]
	public bool Active
	{
		get
		{
			return this._active;
		}
		set
		{
			if (this._active != value)
			{
				this._active = value;
				// Changing Active raises Validated, not ValidationStateChanged.
				EventHandler handler = this.Validated;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}
	}

	[Browsable(false)]
	public string TargetControlName
	{
		get
		{
			if (this._control == null)
			{
				return string.Empty;
			}
			return this._control.Name;
		}
	}

	public void Refresh()
	{
		EventHandler<ComponentEventArgs> handler = this.ValidationStateChanged;
		if (handler != null)
		{
			handler(this, new ComponentEventArgs());
		}
	}

	[Browsable(false)]
	public bool IsValid
	{
		get
		{
			// Requires both a prior ApplyErrorText call and an empty error text.
			return this._validated && this.ErrorText.Length == 0;
		}
	}

	[DefaultValue("")]
	[Browsable(false)]
	public string ErrorText
	{
		get
		{
			return this._errorText;
		}
		set
		{
			if (this._errorText != value)
			{
				this._errorText = value;
				SetErrorText(this._errorText);
			}
		}
	}

	[Browsable(false)]
	[DefaultValue("")]
	public string InfoText
	{
		get
		{
			return this._infoText;
		}
		set
		{
			if (this._infoText != value)
			{
				this._infoText = value;
				SetInfoText(this._infoText);
			}
		}
	}

	[DefaultValue(false)]
	[Browsable(false)]
	public bool HasErrorText
	{
		get
		{
			return this.ErrorText.Length > 0;
		}
	}

	[Browsable(false)]
	[DefaultValue(false)]
	public bool HasInfoText
	{
		get
		{
			return this.InfoText.Length > 0;
		}
	}

	[DefaultValue(true)]
	public bool ShowErrorIcon
	{
		get
		{
			return this._showErrorIcon;
		}
		set
		{
			// Clears the shown error, switches the flag, then re-applies the saved text. As a side
			// effect, this marks the validator as validated and raises ValidationStateChanged.
			string errorText = this.ErrorText;
			SetErrorText("");
			this._showErrorIcon = value;
			SetErrorText(errorText);
		}
	}

	[DefaultValue(true)]
	public bool ShowInfoIcon
	{
		get
		{
			return this._showInfoIcon;
		}
		set
		{
			// Clears the shown info, switches the flag, then re-applies the saved text. With the
			// flag off, ApplyInfoText only stores the text.
			string infoText = this._infoText;
			SetInfoText("");
			this._showInfoIcon = value;
			SetInfoText(infoText);
		}
	}

	public void ClearErrorText()
	{
		this.ErrorText = string.Empty;
	}

	public void ClearInfoText()
	{
		this.InfoText = string.Empty;
	}

	public void SetErrorText(string text)
	{
		ApplyErrorText(this._control, text);
	}

	internal void ApplyErrorText(Control control, string text)
	{
		// Turning the info icon off first clears any shown info, so an error never appears
		// together with info.
		this.ShowInfoIcon = false;
		this._errorText = text ?? string.Empty;
		if (this.ShowErrorIcon && !AppFlags.ufs)
		{
			// When hidden, the error is pushed to the provider only if it differs from the one
			// already set there.
			if (this.Visible || !this._errorTextProvider.GetError(control).Equals(text))
			{
				this._errorTextProvider.SetError(control, text);
			}
		}
		// Only an empty error brings the info icon back and re-shows the stored info. A null text
		// is stored as empty but does not pass this check.
		if (text == string.Empty)
		{
			this.ShowInfoIcon = true;
			SetInfoText(this.InfoText);
		}
		this._validated = true;
		Refresh();
	}

	public void SetInfoText(string text)
	{
		ApplyInfoText(this._control, text);
	}

	internal void ApplyInfoText(Control control, string text)
	{
		this._infoText = text ?? string.Empty;
		// Returns after storing the text, so it is kept for when the icon is re-enabled.
		if (AppFlags.ufs || !this._showInfoIcon)
		{
			return;
		}
		// Info text is passed on only when GetError returns an empty string for the control.
		if (this._errorTextProvider.GetError(control).Length == 0 && this.Visible && !this._errorTextProvider.GetInfo(control).Equals(this._infoText))
		{
			this._errorTextProvider.SetInfo(control, this._infoText);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// components is created in InitializeComponent and passed to the provider's constructor.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this._errorTextProvider = new ErrorTextProvider(this.components);
	}
	/// <summary>
	/// Selection listeners receive every ValidationStateChanged raise.
	/// </summary>
	event EventHandler<ComponentEventArgs> ISelectable.SelectionChanged
	{
		add { ValidationStateChanged += value; }
		remove { ValidationStateChanged -= value; }
	}

	bool ISelectable.IsSelected
	{
		get { return Active; }
		set { Active = value; }
	}

	bool ISelectable.IsLocked
	{
		get { return IsValid; }
	}

	bool ISelectable.IsVisible
	{
		get { return Visible; }
		set { Visible = value; }
	}
}
