/*
 * Typed measurement input for viscosity that exposes the base control's selected unit as
 * ViscosityType and its measure as Viscosity.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class ViscosityUserControl : MeasurementUserControl
    {
        
        public ViscosityUserControl() : base()
        {

        }
        
        /// <summary>
        /// Browsable(false) and Hidden keep this runtime state out of the Properties window and out
        /// of generated designer code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Measurements.ViscosityType SelectedViscosityType
        {
            get { return GetSelectedType<Measurements.ViscosityType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Viscosity SelectedViscosity
        {
            get { return SelectedMeasure as Measurements.Viscosity; }
            set { SelectedMeasure = value; }
        }
    }
}
