using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for an energy (the duty of the results window) and its unit, like its sibling
    /// measurement controls.
    /// </summary>
    public class EnergyUserControl : MeasurementUserControl
    {
        public EnergyUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.EnergyType SelectedEnergyType
        {
            get { return GetSelectedType<Measurements.EnergyType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Energy SelectedEnergy
        {
            get { return SelectedMeasure as Measurements.Energy; }
            set { SelectedMeasure = value; }
        }
    }
}
