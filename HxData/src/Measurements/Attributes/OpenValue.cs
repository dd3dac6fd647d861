using System;

namespace Measurements.Attributes
{
    /// <summary>
    /// An OpenValue is just an int and does not have a UOM to convert from.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Enum)]
    public class OpenValue : System.Attribute
    {
        /// <summary>
        /// The shown enums pass 0d; DensityType, LatentHeatType and LengthType carry no OpenValue.
        /// </summary>
        public double DefaultValue { get; set; }

        public OpenValue(double defaultValue)
        {
            this.DefaultValue = defaultValue;
        }
    }
}
