using System.ComponentModel;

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

        /// <summary>The entered measurement in the given unit.</summary>
        public double Convert(object unit)
        {
            return SelectedMeasure.Convert(unit);
        }

        /// <summary>Runs the value's validation as leaving the box does, e.g. after a value is set from code.</summary>
        public new void ValidateInput()
        {
            OnValueValidating(this, new CancelEventArgs());
        }
    }
}
