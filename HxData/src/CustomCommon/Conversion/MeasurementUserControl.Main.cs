using System.ComponentModel;
using Measurements;

namespace CustomCommon.Conversion
{
    public partial class MeasurementUserControl
    {
        /// <summary>
        /// Whether the unit drop-downs take the Tab key; the main window sets it from the settings
        /// at start, before any input control is made.
        /// </summary>
        public static bool TabStopComboBox { get; set; }

        /// <summary>Whether the form needs a value here (the pressure of a two-phase side, the outlet of the active side).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsRequired { get; set; }

        /// <summary>IsRequired as it stood when the fluid panel took the control over.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RequiredByDefault { get; set; }

        protected override void OnCreateControl()
        {
            unitBox.TabStop = TabStopComboBox;
            base.OnCreateControl();
        }

        /// <summary>Shows the control in its error state, with the message beside it.</summary>
        public void SetErrorColors(string message) { AddError(message); }

        /// <summary>Takes the error state of SetErrorColors off again.</summary>
        public void SetNormalColors(string message) { RemoveError(message); }

        /// <summary>
        /// The entered measurement in the given unit. A box that holds no measure (no unit given yet)
        /// gives the open value of that unit, as an open measurement converts to its open value.
        /// </summary>
        public double Convert(object unit)
        {
            IMeasurement entered = SelectedMeasure;
            if (entered == null)
                return (double)Units("GetOpenValue", unit.GetType()).Invoke(null, null);
            return entered.Convert(unit);
        }

        /// <summary>Raises the value's validation as leaving the box does, after a value is set from code.</summary>
        public void raiseEvent()
        {
            OnValueValidating(this, new CancelEventArgs());
        }
    }
}
