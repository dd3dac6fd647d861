/*
 * Typed measurement input for velocity; besides typed views over the base selection it carries an
 * IsHeadLoss flag that this class only stores, leaving its meaning to the code that reads it.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class VelocityUserControl : MeasurementUserControl
    {
        
        public VelocityUserControl() : base()
        {

        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Measurements.VelocityType SelectedVelocityType
        {
            get { return GetSelectedType<Measurements.VelocityType>(); }
            set { SelectedItem = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Measurements.Velocity SelectedVelocity
        {
            get { return SelectedMeasure as Measurements.Velocity; }
            set { SelectedMeasure = value; }
        }

        /// <summary>Whether the velocity is shown as a head loss; the sizing form sets it from its options.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHeadLoss { get; set; }
    }
}
