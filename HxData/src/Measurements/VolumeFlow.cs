using System;
using System.Runtime.Serialization;

namespace Measurements
{
    /// <summary>
    /// Represents volume flow. Conversion factors come from the [Measurement] attributes of VolumeFlowType.
    /// </summary>
    [DataContract]
    public class VolumeFlow : Measurement<VolumeFlowType, VolumeFlow>, IFlow
    {
        public VolumeFlow()
            : base(VolumeFlowType.CubicMetersPerSec)
        {
        }

        public VolumeFlow(VolumeFlowType measurementType)
            : base(measurementType)
        {
        }

        public VolumeFlow(VolumeFlowType measurementType, double value)
            : base(measurementType, value)
        {
        }
    
        /// <summary>
        /// A MassFlowType target goes through the density; any other target is a volume flow unit.
        /// </summary>
        public double Convert(object toMeasurementUOM, Density density, double? value = null)
        {
            if (value == null) value = Value;
            if (toMeasurementUOM is MassFlowType)
            {
                return Flow.ConvertToMassFlow(MeasurementUOM, value.Value, (MassFlowType)toMeasurementUOM, () => density);
            }
            return Convert((VolumeFlowType)toMeasurementUOM, value.Value);
        }
    }
}
