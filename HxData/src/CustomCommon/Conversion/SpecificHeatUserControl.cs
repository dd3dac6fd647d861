using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Control for specific heat and its unit. Tolerance and open value come from the base.
    /// </summary>
    public class SpecificHeatUserControl : MeasurementUserControl
    {
        public SpecificHeatUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.SpecificHeatType SelectedSpecificHeatType
        {
            get { return GetSelectedType<Measurements.SpecificHeatType>(); }
            set { SelectedItem = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.SpecificHeat SelectedSpecificHeat
        {
            // The as cast yields null when the selected measure is not a SpecificHeat.
            get { return SelectedMeasure as Measurements.SpecificHeat; }
            set { SelectedMeasure = value; }
        }

        /// <summary>
        /// Whether the control is for a latent heat: a specific-heat unit given to it is shown as
        /// the latent-heat unit of the same system (LatentHeat.ToLatentHeatType).
        /// </summary>
        [DefaultValue(false)]
        public bool UseLatentHeat { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set { base.SelectedItem = UseLatentHeat && value is Measurements.SpecificHeatType ? Measurements.LatentHeat.ToLatentHeatType((Measurements.SpecificHeatType)value) : value; }
        }

        /// <summary>The heat shown: a LatentHeat when UseLatentHeat is set, else a SpecificHeat.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.IMeasurement SelectedHeat
        {
            get { return SelectedMeasure; }
        }
    }
}
