#region Using Statements

using System;

#endregion

namespace Measurements
{
    /// <summary>
    /// A mass per length measurement to help with converting between units of measure
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class MassPerLength : Measurement<MassPerLengthType, MassPerLength>
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MassPerLength()
            : base(MassPerLengthType.KilogramPerMeter, 0)
        {
        }
        /// <summary>
        /// Constructor, used to overload the MassType
        /// </summary>
        /// <param name="measurementType">type of mass per lenght measurement</param>
        public MassPerLength(MassPerLengthType measurementType)
            : base(measurementType, 0)
        {
        }
        /// <summary>
        /// Constructor, used to overload the MassType and initialize our value
        /// </summary>
        /// <param name="measurementType">type of mass per length measurement</param>
        /// <param name="value">default value of this measurement</param>
        public MassPerLength(MassPerLengthType measurementType, double value)
            : base(measurementType, value)
        {
        }
        /// <summary>
        /// Compare two new mass per length objects and return true only if they are the same type of measurement
        /// </summary>
        /// <param name="measurement1">first measurement 2compare</param>
        /// <param name="measurement2">second measurement 2compare</param>
        /// <returns>true if same type of measurement</returns>
        public override Boolean EnumEquals(MassPerLengthType measurement1, MassPerLengthType measurement2)
        {
            // Only the unit types are compared, so KilogramPerMeter and PoundPerMeter never match.
            if (measurement1 == measurement2) return true;
            return false;
        }
        /// <summary>
        /// This method returns a double to be used to convert between units of measure
        /// This method is required by the generic type and each sub type must override it
        /// </summary>
        /// <param name="measurementType">type of masspl conversion</param>
        public override Double GetConversionFactor(MassPerLengthType measurementType)
        {
            // Each factor is the amount of that unit equal to one kilogram per metre. Length units
            // scale by metres per unit (0.0254 per inch, 0.3048 per foot), and each pound entry is
            // 2.204622622 times its kilogram entry; 2.204622622 × 0.3048 ≈ 0.671969 lb/ft.
            switch (measurementType)
            {
                case MassPerLengthType.KilogramPerMeter:
                    return 1.000000;
                case MassPerLengthType.KilogramPerMilliMeter:
                    return 0.001000;
                case MassPerLengthType.KilogramPerInch:
                    return 0.02540;
                case MassPerLengthType.KilogramPerFoot:
                    return 0.3048;
                case MassPerLengthType.PoundPerMeter:
                    return 2.204622622000;
                case MassPerLengthType.PoundPerMilliMeter:
                    return 0.00220462262200;
                case MassPerLengthType.PoundPerInch:
                    return 0.0559974145988000;
                case MassPerLengthType.PoundPerFoot:
                    return 0.671968975185600;
                default:
                    // An unlisted enum value throws instead of getting a factor.
                    throw new ArgumentOutOfRangeException("measurementType");
            }
        }
    }
}
