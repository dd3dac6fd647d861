using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for area and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class AreaUserControl : MeasurementUserControl
    {
        public AreaUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.AreaType SelectedAreaType
        {
            get { return GetSelectedType<Measurements.AreaType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Area SelectedArea
        {
            // The as cast yields null when the selected measure is not a Area.
            get { return SelectedMeasure as Measurements.Area; }
            set { SelectedMeasure = value; }
        }
    }
}
