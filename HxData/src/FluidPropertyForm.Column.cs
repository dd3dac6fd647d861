using System.Windows.Forms;
using Measurements;

public partial class FluidPropertyForm
{
    /// <summary>
    /// A fluid-property grid column of one measurement kind. SelectedMeasurement carries the unit
    /// its numbers are entered in, which the form reads when it turns the rows into measurements.
    /// </summary>
    internal class MeasurementDataGridViewTextBoxColumn : CustomDataGridViewTextBoxColumn
    {
        public MeasurementDataGridViewTextBoxColumn(string headerText, MeasurementType measurementType)
        {
            HeaderText = headerText;
            BaseHeaderText = headerText;
            MeasurementType = measurementType;
            ValueType = typeof(double);
            CellTemplate = new MeasurementDataGridViewTextBoxCell();
        }

        public MeasurementType MeasurementType { get; private set; }

        /// <summary>The column's name as given, which the messages about its cells show.</summary>
        public string BaseHeaderText { get; private set; }

        public IMeasurement SelectedMeasurement { get; set; }
    }
}
