/*
 * Typed measurement input for vapor fraction whose open value comes from the VaporFraction measure
 * type; the typed properties read and write the base control's selection.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class VaporFractionUserControl : MeasurementUserControl
    {
        
        public VaporFractionUserControl() : base()
        {

        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.VaporFractionType SelectedVaporFractionType
        {
            get { return GetSelectedType<Measurements.VaporFractionType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.VaporFraction SelectedVaporFraction
        {
            get { return SelectedMeasure as Measurements.VaporFraction; }
            // Setting null passes straight to the base; type filtering happens only in the
            // getter's as cast.
            set { SelectedMeasure = value; }
        }

        
        public override double OpenValue
        {
            // Replaces the base value with one fetched from VaporFraction on each read.
            get { return Measurements.VaporFraction.GetOpenValue(); }
        }
    }
}
