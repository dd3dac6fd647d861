using Measurements;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// One entry of a unit combo box: the measurement whose unit it offers.
    /// </summary>
    public class ConversionControlHelper
    {
        public ConversionControlHelper(IMeasurement measurement)
        {
            Measurement = measurement;
        }

        public IMeasurement Measurement { get; private set; }

        public override string ToString()
        {
            return Measurement.MeasurementUOM.ToString();
        }
    }
}
