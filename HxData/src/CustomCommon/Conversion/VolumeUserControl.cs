/*
 * Typed measurement input for volume that adds no behaviour of its own, only Volume-typed access
 * to the base control's selected unit and measure.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class VolumeUserControl : MeasurementUserControl
    {
        /// <summary>
        /// Adds no setup after the base constructor, so tolerance and open value stay as the base
        /// leaves them.
        /// </summary>
        public VolumeUserControl() : base()
        {

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.VolumeType SelectedVolumeType
        {
            get { return GetSelectedType<Measurements.VolumeType>(); }
            set { SelectedItem = value; }
        }
    
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Volume SelectedVolume
        {
            get { return SelectedMeasure as Measurements.Volume; }
            set { SelectedMeasure = value; }
        }
    }
}
