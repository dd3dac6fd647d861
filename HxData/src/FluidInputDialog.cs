/*
 * A drop-down panel that collects a heat exchanger side, a volume and a time, checks them, and
 * raises Calculated when the user confirms or closes it. The constructor binds the two side
 * options and wires the input events. Edits set IsDirty, which raises DirtyChanged. Setting either
 * fluid re-runs the side check, which applies the steam rules to the current choice. CurrentInput
 * reads the controls into a new ExchangerParameters, and LoadInput writes one back. The Done
 * button and OnClosed both call OnCalulate, and calculatedByOk stops OnClosed from raising again
 * during the button's own close.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Windows.Forms;

using Common;

using CustomCommon.Conversion;

/// <summary>
/// Within this class only OnTextChanged sets IsDirty, always to true; clearing it is left to
/// callers through the public setter.
/// </summary>
public class FluidInputDialog : CloseIconControl, FlagChangedEventArgs
{
    #region Events

    /// <summary>
    /// Key for this control's Events list, which stores the Calculated handlers.
    /// </summary>
    private static readonly object EventCalulateKey = new object();

    /// <summary>
    /// Handlers are kept in the base Events list under EventCalulateKey, unlike DirtyChanged, which
    /// has its own delegate field.
    /// </summary>
    public event EventHandler Calculated
    {
        add { Events.AddHandler(EventCalulateKey, value); }
        remove { Events.RemoveHandler(EventCalulateKey, value); }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Backs FirstFluid; the side check reads it, and null means the first-fluid steam rule is
    /// skipped.
    /// </summary>
    private Fluids.Fluid _insideFluid = null;
    /// <summary>
    /// Backs SecondFluid; null likewise skips the second-fluid steam rule.
    /// </summary>
    private Fluids.Fluid _outerFluid = null;
    private bool isDirty;
    /// <summary>
    /// True only while DropDown.Close runs inside buttonDone_Click, so OnClosed can tell a button
    /// close from any other close.
    /// </summary>
    private bool calculatedByOk;

    #endregion

    public FluidInputDialog()
    {
        // Must run first because it creates the combo, binding source and unit controls that the
        // following lines use.
        InitializeComponent();

        var sideOptions = new SideOptionList();
        sideOptions.Add(new KeyValuePair<HeatExchangerSide, string>(HeatExchangerSide.Side1, "Shell Side"));
        sideOptions.Add(new KeyValuePair<HeatExchangerSide, string>(HeatExchangerSide.Side2, "Tube Side"));

        // Replaces the type-only DataSource set in InitializeComponent with the real two-item
        // list.
        bindingSource1.DataSource = sideOptions;

        comboBoxNetHeatLoad.SelectedItemValue = HeatExchangerSide.Side1;
        // Any side change flagged by the combo's child validation marks the panel dirty.
        comboBoxNetHeatLoad.ChildValidating += new EventHandler(OnTextChanged);

        WireDropDownEvents();
    }

    /// <summary>
    /// Only the unit types change; any entered numbers stay as they are.
    /// </summary>
    public void ApplyUnitDefaults(Measurements.UnitSystems.UnitSystem unitSystem)
    {
        timeUserControl.SelectedTimeType = unitSystem.DefaultTime;
        volumeUserControl.SelectedVolumeType = unitSystem.DefaultVolume;
    }

    #region Properties

    /// <summary>
    /// A new object is built on each read, so it reflects the controls at that moment and later
    /// edits do not change it.
    /// </summary>
    public ExchangerParameters CurrentInput
    {
        get
        {
            var _info = new ExchangerParameters();

            // No selection maps to Indeterminate rather than a default side.
            if (comboBoxNetHeatLoad.SelectedItemValue != null)
                _info.Side = (HeatExchangerSide)comboBoxNetHeatLoad.SelectedItemValue;
            else
                _info.Side = HeatExchangerSide.Indeterminate;

            // Direct casts: an item of another type throws InvalidCastException, while null passes
            // through.
            _info.Volume = (Measurements.Volume)volumeUserControl.SelectedItem;

            _info.Time = (Measurements.Time)timeUserControl.SelectedItem;

            return _info;
        }
    }

    public Fluids.Fluid FirstFluid
    {
        get { return _insideFluid; }
        set 
        {
            _insideFluid = value;
            // Re-validate the side whenever a fluid changes, so a choice that now conflicts with
            // steam is flagged at once.
            OnTextChangedInside();
        }
    }

    public Fluids.Fluid SecondFluid
    {
        get { return _outerFluid; }
        set 
        {
            _outerFluid = value;
            OnTextChangedInside();
        }
    }

    /// <summary>
    /// Runs the side check directly with a null sender, outside the normal focus-driven Validating
    /// event.
    /// </summary>
    private void OnTextChangedInside()
    {
        comboBoxNetHeatLoad_Validating(null, new CancelEventArgs());
    }

    /// <summary>
    /// Also gates OnCalulate, so while the button is inactive neither the button nor closing raises
    /// Calculated.
    /// </summary>
    public bool IsConfirmEnabled
    {
        get { return doneButton.IsActive; }
    }

    /// <summary>
    /// Units are kept. The side returns to the constructor's default, Side1, and both numbers are
    /// emptied.
    /// </summary>
    public void ClearInputs()
    {
        comboBoxNetHeatLoad.SelectedItemValue = HeatExchangerSide.Side1;
        volumeUserControl.Text = string.Empty; 
        timeUserControl.Text = string.Empty; 
    }

    public void LoadInput(ExchangerParameters input)
    {
        // A null input leaves every current entry as it is.
        if (input == null)
            return;

        // Assigned without checks, so an Indeterminate side is passed to the combo as it is.
        comboBoxNetHeatLoad.SelectedItemValue = input.Side;

        // A missing Volume or Time keeps that control's current unit and value.
        if (input.Volume != null)
        {
            volumeUserControl.SelectedVolumeType = input.Volume.MeasurementUOM;
            volumeUserControl.Value = input.Volume.Value;
        }

        if (input.Time != null)
        {
            timeUserControl.SelectedTimeType = input.Time.MeasurementUOM;
            timeUserControl.Value = input.Time.Value;
        }
    }

    #endregion

    /// <summary>
    /// Calculated is raised before the flag is set. The flag is cleared after Close, so a later
    /// close that does not come from the button raises it again.
    /// </summary>
    private void buttonDone_Click(object sender, EventArgs e)
    {
        OnCalulate(EventArgs.Empty);
        calculatedByOk = true;

        DropDown.Close();
        calculatedByOk = false;
    }

    /// <summary>
    /// Calculated is raised only while the confirm button is active, whether triggered by the
    /// button or by closing.
    /// </summary>
    protected virtual void OnCalulate(EventArgs e)
    {
        if (!IsConfirmEnabled)
            return;

        // Events returns the combined delegate for the key, or null when nobody has subscribed.
        EventHandler _calulate = (EventHandler)Events[EventCalulateKey];

        if (_calulate != null)
            _calulate(this, e);
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);

        // Closing the drop-down also attempts the calculation, unless the OK button already did.
        if (!calculatedByOk)
            OnCalulate(e);
    }

    /// <summary>
    /// The CancelEventArgs is never cancelled, so focus can still leave the combo. Errors only show
    /// through FailValidation. OnTextChangedInside also calls this with a null sender.
    /// </summary>
    private void comboBoxNetHeatLoad_Validating(object sender, CancelEventArgs e)
    {
        // Clear earlier errors first so a fixed choice is not left flagged. An empty selection
        // fails but still falls through to the steam checks.
        comboBoxNetHeatLoad.ResetValidation();

        if (comboBoxNetHeatLoad.Text.Length == 0)
        {
            comboBoxNetHeatLoad.FailValidation(StringTable.GetText2(57035));
        }

        // Stays Indeterminate when nothing is selected, and that value fails whichever steam rule
        // applies. For example, with a steam first fluid and Side1 chosen, the first steam message
        // is shown.
        HeatExchangerSide side = HeatExchangerSide.Indeterminate;

        if (comboBoxNetHeatLoad.SelectedItemValue != null)
            side = (HeatExchangerSide)comboBoxNetHeatLoad.SelectedItemValue;

        // A steam first fluid requires the tube side (Side2). The return skips the second-fluid
        // rule, so when both fluids are steam only this rule is applied.
        if (FirstFluid != null && FirstFluid.IsFluidHackSteam)
        {
            if (side != HeatExchangerSide.Side2)
            {
                comboBoxNetHeatLoad.FailValidation(StringTable.GetText2(57072));
            }
            return;
        }

        // A steam second fluid requires the shell side (Side1). Indeterminate fails either steam
        // rule.
        if (SecondFluid != null && SecondFluid.IsFluidHackSteam
            && side != HeatExchangerSide.Side1)
        {
            comboBoxNetHeatLoad.FailValidation(StringTable.GetText2(57098));
        }
    }

    /// <summary>
    /// For example, 0 or -1 shows the error, and 2.5 removes it. As with the combo, focus is never
    /// held.
    /// </summary>
    private void timeUserControl_Validating(object sender, CancelEventArgs e)
    {
        // Zero and negative both fail. The same message text is used to clear the error once the
        // value is positive.
        if (timeUserControl.Value <= 0d)
        {
            timeUserControl.FailValidation("Should be greater than zero!");
        }
        else
        {
            timeUserControl.RemoveError("Should be greater than zero!");
        }
    }

    /// <summary>
    /// Uses the same positive-only rule and message as the time control.
    /// </summary>
    private void volumeUserControl_Validating(object sender, CancelEventArgs e)
    {
        if (volumeUserControl.Value <= 0d)
        {
            volumeUserControl.FailValidation("Should be greater than zero!");
        }
        else
        {
            volumeUserControl.RemoveError("Should be greater than zero!");
        }
    }

    #region FlagChangedEventArgs Members

    public bool IsDirty
    {
        get { return isDirty; }
        set 
        {
            bool oldValue = isDirty;
            bool newValue = value;
            
            // Fires DirtyChanged only on a real change, so repeated edits while already dirty
            // raise it once.
            if (oldValue == newValue)
                return;

            isDirty = value; 

            OnIsDirtyChanged();
        }
    }

    /// <summary>
    /// Explicit interface member; callers that use the interface see the dirty flag as IsSet.
    /// </summary>
    bool FlagChangedEventArgs.IsSet
    {
        get { return IsDirty; }
    }

    /// <summary>
    /// A separate delegate field, updated with Interlocked in the accessors below rather than
    /// stored in the Events list.
    /// </summary>
    private EventHandler isDirtyChanged;
    /// <summary>
    /// Fires when IsDirty has changed.
    /// </summary>
    public event EventHandler DirtyChanged
    {
        add
        {
            EventHandler _previousHandler;
            EventHandler _handler = isDirtyChanged;

            // Lock-free subscribe: retry until no other thread replaced the delegate between the
            // read and the CompareExchange.
            do
            {
                _previousHandler = _handler;
                EventHandler _value = (EventHandler)Delegate.Combine(_previousHandler, value);
                _handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.isDirtyChanged, _value, _previousHandler);
            }
            while ((object)_handler != (object)_previousHandler);
        }
        // Mirrors add using Delegate.Remove. Removing a handler that was never added leaves the
        // list unchanged.
        remove
        {
            EventHandler _previousHandler;
            EventHandler _handler = this.isDirtyChanged;

            do
            {
                _previousHandler = _handler;
                EventHandler _value = (EventHandler)Delegate.Remove(_previousHandler, value);
                _handler = System.Threading.Interlocked.CompareExchange(ref this.isDirtyChanged, _value, _previousHandler);
            }
            while ((object)_handler != (object)_previousHandler);
        }
    }

    protected virtual void OnIsDirtyChanged()
    {
        // Copy to a local so an unsubscribe between the null check and the call cannot leave a
        // null delegate to invoke.
        EventHandler _isDirtyChanged = isDirtyChanged;

        if (_isDirtyChanged != null)
            _isDirtyChanged(this, EventArgs.Empty);
    }

    #endregion

    /// <summary>
    /// One handler for text changes, unit selection changes and combo child validation; each of
    /// them only marks the panel dirty.
    /// </summary>
    private void OnTextChanged(object sender, EventArgs e)
    {
        IsDirty = true;
    }

    /// <summary>
    /// Releases any resources associated with this control.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // components owns bindingSource1. When disposing is false, only the base class cleanup
        // runs.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Designer layout. Besides positions, it wires the Validating, TextChanged and
    /// SelectedIndexChanged handlers and takes the combo's ValueMemberName and the button text from
    /// StringTable.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
        this.comboBoxNetHeatLoad = new ComboBoxHost();
        this.timeUserControl = new TimeUserControl();
        this.volumeUserControl = new VolumeUserControl();
        this.labelHeadHint = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.labelTime = new System.Windows.Forms.Label();
        this.doneButton = new ActionButton();
        ((System.ComponentModel.ISupportInitialize)this.bindingSource1).BeginInit();
        this.SuspendLayout();
        // 
        // bindingSource1
        // 
        this.bindingSource1.DataSource = typeof(SideOptionList);
        // 
        // comboBoxNetHeatLoad
        // 
        this.comboBoxNetHeatLoad.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.comboBoxNetHeatLoad.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.comboBoxNetHeatLoad.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxNetHeatLoad.BoundDataSource = this.bindingSource1;
        this.comboBoxNetHeatLoad.DisplayMemberName = "Value";
        this.comboBoxNetHeatLoad.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxNetHeatLoad.DropDownWidth = 131;
        this.comboBoxNetHeatLoad.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxNetHeatLoad.FormatProvider = null;
        this.comboBoxNetHeatLoad.IsFormattingEnabled = true;
        this.comboBoxNetHeatLoad.ItemHeight = 13;
        this.comboBoxNetHeatLoad.Location = new System.Drawing.Point(96, 26);
        this.comboBoxNetHeatLoad.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.comboBoxNetHeatLoad.Name = "comboBoxNetHeatLoadSide";
        this.comboBoxNetHeatLoad.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxNetHeatLoad.Size = new System.Drawing.Size(132, 25);
        this.comboBoxNetHeatLoad.TabIndex = 0;
        this.comboBoxNetHeatLoad.ValueMemberName = StringTable.GetText2(34145);
        this.comboBoxNetHeatLoad.Validating += new CancelEventHandler(comboBoxNetHeatLoad_Validating);
        // 
        // timeUserControl
        // 
        this.timeUserControl.BackColor = System.Drawing.Color.Transparent;
        this.timeUserControl.Location = new System.Drawing.Point(96, 55);
        this.timeUserControl.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.timeUserControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.timeUserControl.Name = "timeUserControl";
        this.timeUserControl.Padding = new Padding(2);
        this.timeUserControl.Size = new System.Drawing.Size(132, 25);
        this.timeUserControl.TabIndex = 1;
        this.timeUserControl.TextBoxSize = new System.Drawing.Size(70, 21);
        this.timeUserControl.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.timeUserControl.SelectedIndexChanged += new EventHandler(OnTextChanged);
        this.timeUserControl.TextChanged += new EventHandler(OnTextChanged);
        this.timeUserControl.Validating += new CancelEventHandler(timeUserControl_Validating);
        // 
        // volumeUserControl
        // 
        this.volumeUserControl.BackColor = System.Drawing.Color.Transparent;
        this.volumeUserControl.Location = new System.Drawing.Point(96, 84);
        this.volumeUserControl.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.volumeUserControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.volumeUserControl.Name = "volumeUserControl";
        this.volumeUserControl.Padding = new Padding(2);
        this.volumeUserControl.Size = new System.Drawing.Size(132, 25);
        this.volumeUserControl.TabIndex = 2;
        this.volumeUserControl.TextBoxSize = new System.Drawing.Size(70, 21);
        this.volumeUserControl.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.volumeUserControl.SelectedIndexChanged += new EventHandler(OnTextChanged);
        this.volumeUserControl.TextChanged += new EventHandler(OnTextChanged);
        this.volumeUserControl.Validating += new CancelEventHandler(volumeUserControl_Validating);
        // 
        // labelHeadHint
        // 
        this.labelHeadHint.AutoSize = true;
        this.labelHeadHint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.labelHeadHint.Location = new System.Drawing.Point(23, 33);
        this.labelHeadHint.Name = "labelHeadHint";
        this.labelHeadHint.Size = new System.Drawing.Size(59, 13);
        this.labelHeadHint.TabIndex = 18;
        this.labelHeadHint.Text = "Net Load is";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.label1.Location = new System.Drawing.Point(24, 90);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(58, 13);
        this.label1.TabIndex = 20;
        this.label1.Text = "over a time of";
        // 
        // labelTime
        // 
        this.labelTime.AutoSize = true;
        this.labelTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.labelTime.Location = new System.Drawing.Point(21, 62);
        this.labelTime.Name = "label5";
        this.labelTime.Size = new System.Drawing.Size(61, 13);
        this.labelTime.TabIndex = 19;
        this.labelTime.Text = "In time of";
        // 
        // doneButton
        // 
        this.doneButton.IsPrimary = true;
        this.doneButton.Location = new System.Drawing.Point(155, 114);
        this.doneButton.Name = "doneButton";
        this.doneButton.Size = new System.Drawing.Size(73, 23);
        this.doneButton.TabIndex = 21;
        this.doneButton.Text = StringTable.GetText2(57290);
        this.doneButton.UseVisualStyleBackColor = true;
        this.doneButton.Click += new EventHandler(this.buttonDone_Click);
        // 
        // FluidInputDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.doneButton);
        this.Controls.Add(this.labelTime);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.labelHeadHint);
        this.Controls.Add(this.volumeUserControl);
        this.Controls.Add(this.timeUserControl);
        this.Controls.Add(this.comboBoxNetHeatLoad);
        this.Name = "NetHeatLoadUserControl";
        this.Size = new System.Drawing.Size(266, 153);
        this.Controls.SetChildIndex(this.comboBoxNetHeatLoad, 0);
        this.Controls.SetChildIndex(this.timeUserControl, 0);
        this.Controls.SetChildIndex(this.volumeUserControl, 0);
        this.Controls.SetChildIndex(this.labelHeadHint, 0);
        this.Controls.SetChildIndex(this.label1, 0);
        this.Controls.SetChildIndex(this.labelTime, 0);
        this.Controls.SetChildIndex(this.doneButton, 0);
        ((System.ComponentModel.ISupportInitialize)this.bindingSource1).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Container created in InitializeComponent and disposed in Dispose; it holds bindingSource1.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private BindingSource bindingSource1;
    private ComboBoxHost comboBoxNetHeatLoad;
    private CustomCommon.Conversion.TimeUserControl timeUserControl;
    private CustomCommon.Conversion.VolumeUserControl volumeUserControl;
    private System.Windows.Forms.Label labelHeadHint;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label labelTime;
    private ActionButton doneButton;
    #endregion

}
