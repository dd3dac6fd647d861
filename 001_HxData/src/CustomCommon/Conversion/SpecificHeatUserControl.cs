using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for specific heat and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class SpecificHeatUserControl : MeasurementUserControl
    {
        public SpecificHeatUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.SpecificHeatType SelectedSpecificHeatType
        {
            get { return GetSelectedType<Measurements.SpecificHeatType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.SpecificHeat SelectedSpecificHeat
        {
            // The as cast yields null when the selected measure is not a SpecificHeat.
            get { return SelectedMeasure as Measurements.SpecificHeat; }
            set { SelectedMeasure = value; }
        }
    }
}
