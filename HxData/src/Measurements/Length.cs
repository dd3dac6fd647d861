#region Using Statements

using System;

#endregion

namespace Measurements
{
    /// <summary>
    /// represents a length type value
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class Length : Measurement<LengthType, Length>
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Length()
            : base(LengthType.Meter)
        {
        }
        /// <summary>
        /// Constructor, used to overload the LengthType
        /// </summary>
        /// <param name="measurementType">type of length</param>
        public Length(LengthType measurementType)
            : base(measurementType)
        {
        }
        /// <summary>
        /// Constructor, used to overload the LengthType and initialize our value
        /// </summary>
        /// <param name="measurementType">type of length</param>
        /// <param name="value">value of this measur,in this measurement type</param>
        public Length(LengthType measurementType, double value)
            : base(measurementType, value)
        {
        }
        /// <summary>
        /// compare our enumutation to only return true if our measurements are of the same type
        /// </summary>
        /// <param name="measurement1">first type of length to compare</param>
        /// <param name="measurement2">second type of length to compare</param>
        /// <returns>true, if both are same type</returns>
        public override Boolean EnumEquals(LengthType measurement1, LengthType measurement2)
        {
            if (measurement1 == measurement2) return true;
            return false;
        }
        /// <summary>
        /// This method returns a double to be used to convert between units of measure
        /// This method is required by the generic type and each sub type must override it
        /// </summary>
        /// <param name="measurementType">type of length conversion</param>
        public override Double GetConversionFactor(LengthType measurementType)
        {
            // Each factor is the number of that unit in one kilometre, so two factors convert by
            // their ratio; 1,000,000 / 39,370.07874 gives 25.4 mm per inch. A new unit must keep
            // the kilometre base.
            switch (measurementType)
            {
                case LengthType.MilliMeter:
                    return 1000000.000000;
                case LengthType.Inch:
                    return 39370.07874;
                case LengthType.Foot:
                    return 3280.839895;
                case LengthType.Meter:
                    return 1000.000000;
                case LengthType.Kilometer:
                    return 1.000000;
                case LengthType.Mile:
                    return 0.6213711922;
                default:
                    throw new ArgumentOutOfRangeException("measurementType");
            }
        }
        /// <summary>
        /// use this to get an area measurement from two lengths.(i.e. sqft = ft * ft), 
        /// the units after length times length must be in the same unit of measure to succeed.
        /// </summary>
        /// <param name="measurement1">first measurement</param>
        /// <param name="measurement2">second measurement</param>
        /// <returns>productArea</returns>
        public static Area operator *(Length measurement1, Length measurement2)
        {
            // Both operands are converted to metres first, so mixed units work and the result is
            // always square metres; 2 ft by 3 ft gives 0.6096 × 0.9144 ≈ 0.557 m². A null operand
            // throws.
            return new Area() { Value = measurement1.Convert(LengthType.Meter) * measurement2.Convert(LengthType.Meter), MeasurementUOM = AreaType.MeterSqrd };
        }

        /// <summary>
        /// A null size throws on Trim, and text that does not parse throws from the conversion
        /// calls.
        /// </summary>
        public static float GetNozzleSizeInMM(string nominalSize)
        {
            float convertedSize = 0f;

            nominalSize = nominalSize.Trim();
            // "()" yields -1 instead of a size.
            if (nominalSize == "()")
                return -1f;
            // Sizes starting with "#" or ending in "G" are read as plain numbers and returned
            // without any inch conversion.
            if (nominalSize.StartsWith("#", StringComparison.InvariantCultureIgnoreCase))
            {
                convertedSize = System.Convert.ToSingle(nominalSize.Replace("#", ""));
            }
            else if (nominalSize.EndsWith("G", StringComparison.InvariantCultureIgnoreCase))
            {
                convertedSize = System.Convert.ToSingle(nominalSize.Replace("G", ""));
            }
            else if (nominalSize.StartsWith("NO.", StringComparison.InvariantCultureIgnoreCase) || nominalSize.StartsWith("R.", StringComparison.InvariantCultureIgnoreCase))
            {
                Fraction fraction = new Fraction(nominalSize.Remove(0, nominalSize.IndexOf('.') + 1).Replace("\"", ""));
                Length value = new Length();
                value.MeasurementUOM = LengthType.Inch;
                value.Value = fraction.ToDouble();
                Length length = value;
                return System.Convert.ToSingle(length.Convert(LengthType.MilliMeter));
            }
            else
            {
                Length length;
                Length length2;
                // This is tested before the plain parse because a dashed size is not a single
                // decimal number, so Fraction reads it instead.
                if (nominalSize.Contains("-"))
                {
                    Fraction fraction = new Fraction(nominalSize.Replace("\"", ""));
                    length = new Length();
                    length.MeasurementUOM = LengthType.Inch;
                    length.Value = fraction.ToDouble();
                    length2 = length;
                    return System.Convert.ToSingle(length2.Convert(LengthType.MilliMeter));
                }
                // The en-US culture keeps "." as the decimal separator whatever the thread
                // culture; "2\"" gives 2 in = 50.8 mm.
                length = new Length(LengthType.Inch, System.Convert.ToDouble(nominalSize.Replace("\"", ""), System.Globalization.CultureInfo.GetCultureInfo("en-US")));
                length2 = length;
                return System.Convert.ToSingle(length2.Convert(LengthType.MilliMeter));
            }
            return convertedSize;
        }
    }
}
