using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents a temperature. Scales differ by offset as well as by factor, so conversions go
    /// through Measurement&lt;TemperatureType&gt;.Convert, which applies both.
    /// </summary>
    [DataContract]
    public class Temperature : Measurement<TemperatureType, Temperature>
    {
        /// <summary>
        /// Value of a temperature not yet entered or calculated.
        /// </summary>
        public const double OpenValue = -9999d;

        /// <summary>
        /// How near two temperatures count as one when a solver compares them.
        /// </summary>
        public static readonly TemperatureInterval Tolerance = new TemperatureInterval(TemperatureIntervalType.Fahrenheit, 0.0005);

        public Temperature()
            : base(TemperatureType.Kelvin, OpenValue)
        {
        }

        public Temperature(TemperatureType measurementType)
            : base(measurementType, OpenValue)
        {
        }

        public Temperature(TemperatureType measurementType, double value)
            : base(measurementType, value)
        {
        }

        protected override double GetOpenValueFast()
        {
            return OpenValue;
        }

        public override double Convert(TemperatureType toMeasurementUOM, double value)
        {
            return Measurement<TemperatureType>.Convert(MeasurementUOM, toMeasurementUOM, value);
        }

        /// <summary>
        /// The difference of two temperatures, in the interval unit of the first one's scale.
        /// </summary>
        public static TemperatureInterval operator -(Temperature temperature1, Temperature temperature2)
        {
            TemperatureType uom = temperature1.MeasurementUOM;
            return new TemperatureInterval((TemperatureIntervalType)(int)uom, temperature1.Value - temperature2.Convert(uom));
        }

        public static Temperature operator +(Temperature temperature, TemperatureInterval interval)
        {
            TemperatureType uom = temperature.MeasurementUOM;
            return new Temperature(uom, temperature.Value + interval.Convert((TemperatureIntervalType)(int)uom));
        }

        public static Temperature operator -(Temperature temperature, TemperatureInterval interval)
        {
            TemperatureType uom = temperature.MeasurementUOM;
            return new Temperature(uom, temperature.Value - interval.Convert((TemperatureIntervalType)(int)uom));
        }

        /// <summary>
        /// Equal within a tolerance given as a temperature difference.
        /// </summary>
        public bool EqualsWithTolerance(Measurement<TemperatureType, Temperature> temperature, TemperatureInterval tolerance)
        {
            return EqualsWithTolerance(temperature, tolerance.Convert(MeasurementUOM));
        }
    }
}
