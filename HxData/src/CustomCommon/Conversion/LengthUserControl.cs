using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for length and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class LengthUserControl : MeasurementUserControl
    {
        public LengthUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.LengthType SelectedLengthType
        {
            get { return GetSelectedType<Measurements.LengthType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Length SelectedLength
        {
            // The as cast yields null when the selected measure is not a Length.
            get { return SelectedMeasure as Measurements.Length; }
            set { SelectedMeasure = value; }
        }
    }
}
