/*
 * Typed measurement input for temperatures; it sets the base tolerance and overrides the open
 * value from the Temperature measure type, and its typed properties wrap the base selection.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class TemperatureUserControl : MeasurementUserControl
    {
        
        public TemperatureUserControl() : base()
        {

            // Runs after the base constructor, so this value replaces any tolerance the base set
            // there.
            Tolerance = Measurements.Temperature.Tolerance.Value;
        }

        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.TemperatureType SelectedTemperatureType
        {
            get { return GetSelectedType<Measurements.TemperatureType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.Temperature SelectedTemperature
        {
            get { return SelectedMeasure as Measurements.Temperature; }
            set { SelectedMeasure = value; }
        }

        public override double OpenValue
        {
            // Fetched from Temperature on every get rather than cached.
            get { return Measurements.Temperature.GetOpenValue(); }
        }
    }
}
