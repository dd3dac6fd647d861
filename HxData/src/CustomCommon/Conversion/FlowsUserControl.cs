using System.ComponentModel;

namespace CustomCommon.Conversion
{
    /// <summary>Works out the density a flow's conversion between mass and volume takes.</summary>
    public delegate Measurements.Density CalculateDensityDelegate(object sender, System.EventArgs e);

    /// <summary>
    /// Control for a flow, by mass or by volume, and its unit. Tolerance and open value come from
    /// the base.
    /// </summary>
    public class FlowsUserControl : MeasurementUserControl
    {
        public FlowsUserControl() : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Measurements.IFlow SelectedFlow
        {
            // Null when the selected measure is not a flow.
            get { return SelectedMeasure as Measurements.IFlow; }
            set { SelectedMeasure = value; }
        }

        /// <summary>Asks the form for the fluid's density at the side's conditions.</summary>
        public event CalculateDensityDelegate CalculateDensity;

        protected override Measurements.Density FlowDensity
        {
            get
            {
                CalculateDensityDelegate calculate = CalculateDensity;
                return calculate == null ? null : calculate(this, System.EventArgs.Empty);
            }
        }
    }
}
