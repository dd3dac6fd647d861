using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for mass and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class MassUserControl : MeasurementUserControl
    {
        public MassUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.MassType SelectedMassType
        {
            get { return GetSelectedType<Measurements.MassType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Mass SelectedMass
        {
            // The as cast yields null when the selected measure is not a Mass.
            get { return SelectedMeasure as Measurements.Mass; }
            set { SelectedMeasure = value; }
        }
    }
}
