/*
 * Typed measurement input for temperature intervals: the typed properties read and write the base
 * control's selection, and a ValueValidating handler can reject values below zero.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomCommon.Conversion
{
    public class TemperatureIntervalUserControl : MeasurementUserControl
    {
        public TemperatureIntervalUserControl()
        {
            // A negative interval fails validation unless AllowNegative is set.
            ValueValidating += (sender, e) =>
            {
                // A null or non-interval measure passes, since the as cast gives null; with
                // AllowNegative false, -5 cancels but 0 passes.
                if (!AllowNegative && SelectedTemperatureInterval != null && SelectedTemperatureInterval.Value < 0d)
                    e.Cancel = true;
            };
        }

        /// <summary>
        /// True by default, so the handler rejects nothing until a caller sets it false.
        /// </summary>
        public bool AllowNegative { get; set; } = true;
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.TemperatureIntervalType SelectedTemperatureIntervalType
        {
            get { return GetSelectedType<Measurements.TemperatureIntervalType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.TemperatureInterval SelectedTemperatureInterval
        {
            get { return SelectedMeasure as Measurements.TemperatureInterval; }
            set { SelectedMeasure = value; }
        }
    }
}
