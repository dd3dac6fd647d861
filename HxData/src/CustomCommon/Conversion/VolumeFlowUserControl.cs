/*
 * Typed measurement input for volume flow; both typed properties share the base control's
 * selection, so setting the unit or measure here changes what the base holds.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class VolumeFlowUserControl : MeasurementUserControl
    {
        
        public VolumeFlowUserControl() : base()
        {

        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Measurements.VolumeFlowType SelectedVolumeFlowType
        {
            get { return GetSelectedType<Measurements.VolumeFlowType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.VolumeFlow SelectedVolumeFlow
        {
            // The as cast returns null rather than throwing when the base holds something other
            // than a VolumeFlow.
            get { return SelectedMeasure as Measurements.VolumeFlow; }
            set { SelectedMeasure = value; }
        }
    }
}
