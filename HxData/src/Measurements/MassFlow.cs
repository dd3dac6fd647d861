#region Using Statements

using System;

#endregion

namespace Measurements
{
    /// <summary>
    /// defines a mass flow
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class MassFlow : Measurement<MassFlowType, MassFlow>, IFlow
    {
        /// <summary>
        /// New instances default to kilograms per second.
        /// </summary>
        public MassFlow()
            : base(MassFlowType.KiloGramsPerSec)
        {
        }
        /// <summary>
        /// Constructor, used to overload the MassFlowType
        /// </summary>
        /// <param name="measurementType">type of mass flow measurement</param>
        public MassFlow(MassFlowType measurementType)
            : base(measurementType)
        {
        }
        /// <summary>
        /// Constructor, used to overload the MassFlowType and initialize our value
        /// </summary>
        /// <param name="measurementType">type of mass flow measurement</param>
        /// <param name="value">intial value of this massflow measurement</param>
        public MassFlow(MassFlowType measurementType, double value)
            : base(measurementType, value)
        {
        }
        /// <summary>
        /// Compare two massflow enumerations and return true only if equal in types
        /// </summary>
        /// <param name="measurement1">first mass flow to compare</param>
        /// <param name="measurement2">second mass flow to compare</param>
        /// <returns>true if equal</returns>
        public override Boolean EnumEquals(MassFlowType measurement1, MassFlowType measurement2)
        {
            if (measurement1 == measurement2) return true;
            return false;
        }
        /// <summary>
        /// This method returns a double to be used to convert between units of measure
        /// This method is required by the generic type and each sub type must override it
        /// </summary>
        /// <param name="measurementType">type of massflow conversion</param>
        public override Double GetConversionFactor(MassFlowType measurementType)
        {
            // Each factor is the amount of that unit equal to one pound per second, so the
            // per-minute and per-hour entries are the per-second ones times 60 and 3600;
            // 0.45359237 × 60 = 27.2155422 kg/min.
            switch (measurementType)
            {
                case MassFlowType.PoundsPerSec:
                    return 1.000000;
                case MassFlowType.PoundsPerMin:
                    return 60.000000;
                case MassFlowType.PoundsPerHour:
                    return 3600.000000;
                case MassFlowType.KiloGramsPerSec:
                    return 0.45359237000;
                case MassFlowType.KiloGramsPerMin:
                    return 27.21554220000;
                case MassFlowType.KiloGramsPerHour:
                    return 1632.93253200000;
                case MassFlowType.OuncesPerSec:
                    return 16.00000;
                case MassFlowType.OuncesPerMin:
                    return 960.000000;
                case MassFlowType.OuncesPerHour:
                    return 57600.000000;
                case MassFlowType.GramsPerSec:
                    return 453.59237000;
                case MassFlowType.GramsPerMin:
                    return 27215.54220000;
                case MassFlowType.GramsPerHour:
                    return 1632932.53200000;
            }
            throw new ArgumentOutOfRangeException("measurementType");
        }
        /// <summary>
        /// provides for a direct conversion from mass flow to volume flow assuming we have density being passed in
        /// </summary>
        /// <param name="measurement1">mass flow to convert</param>
        /// <param name="density">density of the flowing medium</param>
        /// <returns>the resulting volume flow</returns>
        public static VolumeFlow operator /(MassFlow measurement1, Density density)
        {
            // Flow.ConvertToVolumeFlow does the conversion, and the density reaches it as a
            // delegate that returns this argument.
            return Flow.ConvertToVolumeFlow(measurement1, () => density);
        }
        /// <summary>
        /// Converts to a volume flow unit using the density, or to another mass flow unit, where
        /// the density is ignored.
        /// </summary>
        public double Convert(object toMeasurementUOM, Density density, double? value = null)
        {
            // With no explicit value, the current Value is the one converted.
            if (value == null) value = Value;
            if (toMeasurementUOM is VolumeFlowType)
            {
                return Flow.ConvertToVolumeFlow(MeasurementUOM, value.Value, (VolumeFlowType)toMeasurementUOM, () => density);
            }
            // Any target that is not a VolumeFlowType is unboxed as MassFlowType, so a null or
            // unrelated object throws here.
            return Convert((MassFlowType)toMeasurementUOM, value.Value);
        }
    }
}
