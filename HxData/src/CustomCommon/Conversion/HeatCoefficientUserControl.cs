using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for heat transfer coefficient and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class HeatCoefficientUserControl : MeasurementUserControl
    {
        public HeatCoefficientUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.HeatCoefficientType SelectedHeatCoefficientType
        {
            get { return GetSelectedType<Measurements.HeatCoefficientType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.HeatCoefficient SelectedHeatCoefficient
        {
            // The as cast yields null when the selected measure is not a HeatCoefficient.
            get { return SelectedMeasure as Measurements.HeatCoefficient; }
            set { SelectedMeasure = value; }
        }
    }
}
