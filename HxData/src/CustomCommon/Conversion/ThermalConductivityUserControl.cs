/*
 * Typed measurement input for thermal conductivity that adds nothing but typed views over the base
 * control's selected unit and measure.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class ThermalConductivityUserControl : MeasurementUserControl
    {
        
        public ThermalConductivityUserControl() : base()
        {

        }
        
        /// <summary>
        /// Hidden from the Properties window and never written into designer code, so this
        /// selection is set only from runtime code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.ThermalConductivityType SelectedThermalConductivityType
        {
            get { return GetSelectedType<Measurements.ThermalConductivityType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.ThermalConductivity SelectedThermalConductivity
        {
            get { return SelectedMeasure as Measurements.ThermalConductivity; }
            set { SelectedMeasure = value; }
        }
    }
}
