using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for fouling resistance and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class HxResistanceUserControl : MeasurementUserControl
    {
        public HxResistanceUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.HxResistanceType SelectedHxResistanceType
        {
            get { return GetSelectedType<Measurements.HxResistanceType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.HxResistance SelectedHxResistance
        {
            // The as cast yields null when the selected measure is not a HxResistance.
            get { return SelectedMeasure as Measurements.HxResistance; }
            set { SelectedMeasure = value; }
        }
    }
}
