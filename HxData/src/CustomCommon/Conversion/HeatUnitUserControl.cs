using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for heat duty and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class HeatUnitUserControl : MeasurementUserControl
    {
        public HeatUnitUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.HeatUnitType SelectedHeatUnitType
        {
            get { return GetSelectedType<Measurements.HeatUnitType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.HeatUnit SelectedHeatUnit
        {
            // The as cast yields null when the selected measure is not a HeatUnit.
            get { return SelectedMeasure as Measurements.HeatUnit; }
            set { SelectedMeasure = value; }
        }
    }
}
