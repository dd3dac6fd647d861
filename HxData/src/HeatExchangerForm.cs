/*
 * Drop-down panel that collects a heat-exchanger side, a time value and a volume value, validates
 * each one, and exposes them as a FlowSample. The validation handlers attach error text to each
 * input control, and the side rule depends on whether either assigned fluid is hack steam, so
 * assigning FirstFluid or SecondFluid re-runs it. Editing an input sets IsDirty, which raises
 * IsDirtyChanged only when the flag actually flips. Calculated is raised from the OK click or from
 * closing the drop-down, and only while the inputs are valid.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Fluids;
using Measurements;
using Measurements.UnitSystems;
using CustomCommon;
using CustomCommon.Conversion;


public partial class HeatExchangerForm : TitleBarDropDown, IDirtyTrackable {
    /// <summary>
    /// Shared key under which Calculated handlers are stored in the component's Events list, so the
    /// event needs no delegate field of its own.
    /// </summary>
    private static readonly object CalculatedEventKey = new object();
    private Fluid firstFluid;
    private Fluid secondFluid;
    private bool isDirty;
    /// <summary>
    /// True only between an OK click and the OnClosed that follows, so that close does not raise
    /// Calculated a second time.
    /// </summary>
    private bool calculatedByOk;
    /// <summary>
    /// Backing delegate for IsDirtyChanged; it is replaced through compare-exchange rather than
    /// assigned directly.
    /// </summary>
    private EventHandler isDirtyChanged;

    public HeatExchangerForm() {
        // Controls must exist before the binding source and the default selection are set on them.
        InitializeComponent();
        InitializeBindingSources();
        InitializeDropDown();
    }

    public event EventHandler Calculated {
        add {
            this.Events.AddHandler(CalculatedEventKey, value);
        }
        remove {
            this.Events.RemoveHandler(CalculatedEventKey, value);
        }
    }

    public FlowSample CurrentConditions {
        get {
            // Builds a new sample from the controls on every read; with no side selected the side
            // falls back to Indeterminate rather than failing the cast.
            FlowSample a = new FlowSample();
            if (sideComboBox.SelectedValue != null) {
                a.ExchangerSide = (HeatExchangerSide)sideComboBox.SelectedValue;
            } else {
                a.ExchangerSide = HeatExchangerSide.Indeterminate;
            }
            a.Capacity = (Volume)capacityControl.SelectedItem;
            a.Duration = (Time)durationControl.SelectedItem;
            return a;
        }
    }

    public Fluid FirstFluid {
        get {
            return firstFluid;
        }
        set {
            firstFluid = value;
            RevalidateSide();
        }
    }

    public Fluid SecondFluid {
        get {
            return secondFluid;
        }
        set {
            secondFluid = value;
            RevalidateSide();
        }
    }

    private void RevalidateSide() {
        // The handler reads neither sender nor event args, so a null sender and fresh args are
        // enough to re-check the side against the current fluids.
        sideComboBox_Validating(null, new System.ComponentModel.CancelEventArgs());
    }

    public bool IsValid {
        get {
            return okButton.IsValid;
        }
    }

    private void InitializeBindingSources() {
        HeatExchangerSideList sides = new HeatExchangerSideList();
        sides.Add(new KeyValuePair<HeatExchangerSide, string>(Common.HeatExchangerSide.Side1, "Side1"));
        sides.Add(new KeyValuePair<HeatExchangerSide, string>(Common.HeatExchangerSide.Side2, "Side2"));
        // Replaces the designer's type-only data source with the two real sides, which the combo
        // box shows by Value and returns by Key.
        this.sideBindingSource.DataSource = sides;
        sideComboBox.SelectedValue = Common.HeatExchangerSide.Side1;
        // Subscribed after the default selection, so selecting Side1 here does not mark the panel
        // dirty.
        sideComboBox.SelectedIndexChanged += new EventHandler(Input_Changed);
    }

    public void ApplyUnitDefaults(UnitSystem unitSystem) {
        durationControl.SelectedTimeType = unitSystem.DefaultTime;
        capacityControl.SelectedVolumeType = unitSystem.DefaultVolume;
    }

    public void ResetInputs() {
        sideComboBox.SelectedValue = Common.HeatExchangerSide.Side1;
        capacityControl.Text = string.Empty;
        durationControl.Text = string.Empty;
    }

    public void LoadConditions(FlowSample conditions) {
        if (conditions == null) {
            // A null sample leaves every input unchanged.
            return;
        }

        sideComboBox.SelectedValue = conditions.ExchangerSide;
        if (conditions.Capacity != null) {
            // Each unit type is assigned before its number, so the value is paired with the
            // sample's own unit; a null capacity or duration keeps whatever the control held.
            capacityControl.SelectedVolumeType = conditions.Capacity.MeasurementUOM;
            capacityControl.Value = conditions.Capacity.Value;
        }
        if (conditions.Duration != null) {
            durationControl.SelectedTimeType = conditions.Duration.MeasurementUOM;
            durationControl.Value = conditions.Duration.Value;
        }
    }

    #region Event Handling
    private void okButton_Click(object sender, System.EventArgs e) {
        OnCalulate(System.EventArgs.Empty);
        // Set before Close, because Close leads to OnClosed, which checks this flag.
        calculatedByOk = true;
        this.DropDown.Close();
    }

    protected virtual void OnCalulate(System.EventArgs e) {
        if (IsValid) {
            EventHandler handler = (EventHandler)this.Events[CalculatedEventKey];
            if (handler != null) {
                handler(this, e);
            }
        }
    }

    protected override void OnClosed(EventArgs e) {
        base.OnClosed(e);

        // Closing the drop-down also attempts the calculation, unless the OK button already did.
        if (!calculatedByOk) {
            OnCalulate(e);
        }
        // Cleared on every close, so the next close without OK calculates again.
        calculatedByOk = false;
    }

    private void sideComboBox_Validating(object sender, CancelEventArgs e) {
        sideComboBox.ClearErrors();
        if (sideComboBox.Text.Length == 0) {
            sideComboBox.SetError("Please select a side");
        }     

        HeatExchangerSide y = HeatExchangerSide.Indeterminate;

        if (sideComboBox.SelectedValue != null) {
            y = (HeatExchangerSide)sideComboBox.SelectedValue;
        }

        // The first fluid is checked first: if both fluids are hack steam, only the Side2 rule
        // applies.
        if ((FirstFluid != null) && FirstFluid.IsFluidHackSteam) {
            if (y != HeatExchangerSide.Side2) {
                sideComboBox.SetError("Side must be Side2 for hack steam");
            }
            return;
        } else if ((SecondFluid != null) && SecondFluid.IsFluidHackSteam) {
            if (y != HeatExchangerSide.Side1) {
                sideComboBox.SetError("Side must be Side1 for hack steam");
                return;
            }
        }
    }

    private void durationControl_Validating(object sender, CancelEventArgs e) {
        // Zero and negatives fail; for example 0 sets the error and 0.5 clears it.
        if (durationControl.Value <= 0) {
            durationControl.SetError("Inlet velocity must be greater than 0");
        } else {
            durationControl.ClearError("Inlet velocity must be greater than 0");
        }
    }

    private void capacityControl_Validating(object sender, CancelEventArgs e) {
        if (capacityControl.Value <= 0) {
            capacityControl.SetError("Nozzle pressure drop must be greater than 0");
        } else {
            capacityControl.ClearError("Nozzle pressure drop must be greater than 0");
        }
    }

    public bool IsDirty {
        get {
            return isDirty;
        }
        set {
            bool original = isDirty;
            bool changed = value;
            // Raising only on a real change means repeated edits fire IsDirtyChanged once, until a
            // caller sets IsDirty back to false.
            if (original != changed) {
                isDirty = value;
                OnIsDirtyChanged();
            }
        }
    }
    #endregion

    #region IDirtyTrackable Members

    public event EventHandler IsDirtyChanged {
        add {
            EventHandler original = this.isDirtyChanged;
            EventHandler newVal;
            EventHandler readVal;
            // Combines the handler into the last value read and stores it only if the field still
            // holds that value; otherwise it retries with the newer delegate.
            do {
                readVal = original;
                newVal = (EventHandler)Delegate.Combine(readVal, value);
            } while (readVal != (original = System.Threading.Interlocked.CompareExchange(ref this.isDirtyChanged, newVal, readVal)));
        }

        remove {
            EventHandler original = this.isDirtyChanged;
            EventHandler newVal;
            EventHandler readVal;
            do {
                readVal = original;
                // Same retry loop as add, removing the handler instead.
                newVal = (EventHandler)Delegate.Remove(readVal, value);
            } while (readVal != (original = System.Threading.Interlocked.CompareExchange(ref this.isDirtyChanged, newVal, readVal)));
        }
    }

    #endregion

    protected virtual void OnIsDirtyChanged() {
        EventHandler handler = isDirtyChanged;
        if (handler != null) {
            handler(this, System.EventArgs.Empty);
        }
    }

    private void Input_Changed(object sender, EventArgs e) {
        // Wired to the side selection and to the text and unit changes of both value controls.
        IsDirty = true;
    }

    #region IDisposable Members

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion
}
