/*
 * Converts flows between mass and volume form using a density, and turns a boxed flow unit into
 * its display text. Every ConvertTo overload funnels into the IFlow plus Func<Density> form for
 * its direction. A plain density is wrapped in a lambda, a raw unit and value pair is wrapped in a
 * flow object, and the double-returning forms convert the result into the requested unit. The
 * arithmetic itself runs in cubic meters per second and kilograms per second, with density in
 * kg/m³.
 */
namespace Measurements {
    #region Usings

    using System;

    #endregion

    public static class Flow {
        #region Methods

        public static double ConvertToMassFlow(VolumeFlowType volumeFlowType, double volumeFlow, MassFlowType toMassFlowType, Density density) {
            return Flow.ConvertToMassFlow(new VolumeFlow(volumeFlowType, volumeFlow), toMassFlowType, () => density);
        }


        public static double ConvertToMassFlow(VolumeFlowType volumeFlowType, double volumeFlow, MassFlowType toMassFlowType, Func<Density> calcDensity) {
            return Flow.ConvertToMassFlow(new VolumeFlow(volumeFlowType, volumeFlow), toMassFlowType, calcDensity);
        }


        public static double ConvertToMassFlow(VolumeFlow volumeFlow, MassFlowType toMassFlowType, Density density) {
            return Flow.ConvertToMassFlow(volumeFlow, toMassFlowType, () => density);
        }


        public static double ConvertToMassFlow(VolumeFlow volumeFlow, MassFlowType toMassFlowType, Func<Density> calcDensity) {
            return Flow.ConvertToMassFlow((IFlow) volumeFlow, calcDensity).Convert(toMassFlowType);
        }


        public static MassFlow ConvertToMassFlow(IFlow fromFlow, Density density) {
            return Flow.ConvertToMassFlow(fromFlow, () => density);
        }


        /// <summary>
        /// The density function is called only when the input is a VolumeFlow, so a costly density
        /// calculation is skipped when the flow is already in mass form.
        /// </summary>
        public static MassFlow ConvertToMassFlow(IFlow fromFlow, Func<Density> calcDensity) {
            if ((fromFlow as MassFlow) != null) {
                return ((fromFlow as MassFlow).Clone());
            }

            // Any other IFlow, or null, yields null from the cast, and the Convert call then
            // throws NullReferenceException.
            var CubicMetersPerSecFlow = (fromFlow as VolumeFlow).Convert(VolumeFlowType.CubicMetersPerSec);
            // Multiplying m³/s by kg/m³ gives kg/s; for example, 0.002 m³/s at 1000 kg/m³ is 2
            // kg/s.
            var flow = CubicMetersPerSecFlow * calcDensity().Convert(DensityType.KG_MT3);
            return new MassFlow(MassFlowType.KiloGramsPerSec, flow);
        }


        public static double ConvertToVolumeFlow(MassFlowType massFlowType, double massFlow, VolumeFlowType toVolumeFlowType, Density density) {
            return ConvertToVolumeFlow(new MassFlow(massFlowType, massFlow), toVolumeFlowType, density);
        }


        public static double ConvertToVolumeFlow(MassFlowType massFlowType, double massFlow, VolumeFlowType toVolumeFlowType, Func<Density> calcDensity) {
            return ConvertToVolumeFlow(new MassFlow(massFlowType, massFlow), toVolumeFlowType, calcDensity);
        }


        public static double ConvertToVolumeFlow(MassFlow massFlow, VolumeFlowType toVolumeFlowType, Density density) {
            return ConvertToVolumeFlow(massFlow, toVolumeFlowType, () => density);
        }


        public static double ConvertToVolumeFlow(MassFlow massFlow, VolumeFlowType toVolumeFlowType, Func<Density> calcDensity) {
            return ConvertToVolumeFlow((IFlow) massFlow, calcDensity).Convert(toVolumeFlowType);
        }


        public static VolumeFlow ConvertToVolumeFlow(IFlow fromFlow, Density density) {
            return ConvertToVolumeFlow(fromFlow, () => density);
        }


        public static VolumeFlow ConvertToVolumeFlow(IFlow fromFlow, Func<Density> calcDensity) {
            if ((fromFlow as VolumeFlow) != null) {
                return ((fromFlow as VolumeFlow).Clone());
            }

            var KiloGramsPerSecFlow = (fromFlow as MassFlow).Convert(MassFlowType.KiloGramsPerSec);
            // This reverses the mass case: 2 kg/s at 1000 kg/m³ gives 0.002 m³/s. A zero density
            // gives infinity or NaN under double division, not an exception.
            var flow = KiloGramsPerSecFlow / calcDensity().Convert(DensityType.KG_MT3);
            return new VolumeFlow(VolumeFlowType.CubicMetersPerSec, flow);
        }


        /// <summary>
        /// Tests the boxed unit enum; null or any other type returns false.
        /// </summary>
        public static bool IsMassFlow(object measurementUOM) {
            return (measurementUOM is MassFlowType);
        }


        public static bool IsVolumeFlow(object measurementUOM) {
            return (measurementUOM is VolumeFlowType);
        }


        /// <summary>
        /// Dispatches on the runtime type of the boxed unit to the static ToString of the matching
        /// Measurement; a unit of neither flow kind throws NotImplementedException.
        /// </summary>
        public static string ToString(object measurementUOM) {
            if (IsMassFlow(measurementUOM)) {
                return (Measurement<MassFlowType, MassFlow>.ToString((MassFlowType) measurementUOM));
            }

            if (IsVolumeFlow(measurementUOM)) {
                return (Measurement<VolumeFlowType, VolumeFlow>.ToString((VolumeFlowType) measurementUOM));
            }

            throw new NotImplementedException();
        }

        #endregion
    }
}
