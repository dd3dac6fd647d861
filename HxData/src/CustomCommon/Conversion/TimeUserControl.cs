/*
 * Typed measurement input for time, wrapping the base control's selected unit and measure as Time
 * types.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class TimeUserControl : MeasurementUserControl
    {
        
        public TimeUserControl() : base()
        {

        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Measurements.TimeType SelectedTimeType
        {
            get { return GetSelectedType<Measurements.TimeType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Time SelectedTime
        {
            // Yields null when SelectedMeasure is null or is not a Time, so callers must check
            // before using the result.
            get { return SelectedMeasure as Measurements.Time; }
            set { SelectedMeasure = value; }
        }
    }
}
