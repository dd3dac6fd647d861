using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for mass flow and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class MassFlowUserControl : MeasurementUserControl
    {
        public MassFlowUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.MassFlowType SelectedMassFlowType
        {
            get { return GetSelectedType<Measurements.MassFlowType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.MassFlow SelectedMassFlow
        {
            // The as cast yields null when the selected measure is not a MassFlow.
            get { return SelectedMeasure as Measurements.MassFlow; }
            set { SelectedMeasure = value; }
        }
    }
}
