using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for pressure and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class PressureUserControl : MeasurementUserControl
    {
        public PressureUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.PressureType SelectedPressureType
        {
            get { return GetSelectedType<Measurements.PressureType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Pressure SelectedPressure
        {
            // The as cast yields null when the selected measure is not a Pressure.
            get { return SelectedMeasure as Measurements.Pressure; }
            set { SelectedMeasure = value; }
        }

        /// <summary>Which pressures the control is for: absolute, gauge or both.</summary>
        [DefaultValue(PressureGroups.Absolute)]
        public PressureGroups PressureType { get; set; }

        /// <summary>Whether the fluid whose pressure this is boils or condenses in the exchanger.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool isTwoPhase { get; set; }
    }
}
