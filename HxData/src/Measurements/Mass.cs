#region Using Statements

using System;

#endregion

namespace Measurements
{
    /// <summary>
    /// represents a mass measurement used to help convert between types of mass
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class Mass : Measurement<MassType, Mass>
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Mass()
            : base(MassType.KiloGrams)
        {
        }
        /// <summary>
        /// Constructor, used to overload the MassType
        /// </summary>
        /// <param name="measurementType">type of mass measurement</param>
        public Mass(MassType measurementType)
            : base(measurementType)
        {
        }
        /// <summary>
        /// Constructor, used to overload the MassType and initialize our value
        /// </summary>
        /// <param name="measurementType">type of mass measurement</param>
        /// <param name="value">default value of this measurement</param>
        public Mass(MassType measurementType, double value)
            : base(measurementType, value)
        {
        }
        /// <summary>
        /// compare two enum based mass measurements, returns true if they are equal
        /// Pounds vs Kilograms would return false
        /// Pounds vs Pounds would return true
        /// </summary>
        /// <param name="measurement1">first type of mass to compare</param>
        /// <param name="measurement2">second type of mass to compare</param>
        /// <returns>true if equal</returns>
        public override Boolean EnumEquals(MassType measurement1, MassType measurement2)
        {
            // Only the units are compared, never the values.
            if (measurement1 == measurement2) return true;
            return false;
        }

        /// <summary>
        /// This method returns a double to be used to convert between units of measure
        /// This method is required by the generic type and each sub type must override it
        /// </summary>
        /// <param name="measurementType">type of mass conversion</param>
        public override Double GetConversionFactor(MassType measurementType)
        {
            // Each factor is how many of that unit make one pound, so the table is based on pounds
            // even though new instances default to kilograms; 453.59237 / 0.45359237 gives 1000 g
            // per kg.
            switch (measurementType)
            {
                case MassType.Pounds:
                    return 1.000000;
                case MassType.KiloGrams:
                    return 0.45359237000;
                case MassType.Ounces:
                    return 16.000000;
                case MassType.Grams:
                    return 453.59237000;
            }
            // Reached only for enum values with no case above, so an unlisted unit throws instead
            // of getting a factor.
            throw new ArgumentOutOfRangeException("measurementType");
        }
    }
}
