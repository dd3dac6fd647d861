/*
 * Converts flows between mass and volume form using a density, and every overload funnels into the
 * two IFlow-based methods. Those methods return a flow that is already of the requested kind as a
 * clone. Otherwise they work in SI units: cubic metres per second times kilograms per cubic metre
 * gives kilograms per second, and the reverse divides. Overloads taking a plain Density wrap it in
 * a lambda, so the density Func is invoked only when a real conversion happens. The
 * double-returning overloads then convert the SI result to the caller's requested unit.
 */
using System;
using System.Text;

namespace Measurements
{
    public static class Flow
    {
        #region Static Methods

        public static double ConvertToMassFlow(
                VolumeFlowType volumeFlowType, double volumeFlow,
                MassFlowType toMassFlowType, Density density)
        {
            return ConvertToMassFlow(
                    new VolumeFlow(volumeFlowType, volumeFlow),
                    toMassFlowType,
                    () => density);
        }

        public static double ConvertToMassFlow(
                VolumeFlowType volumeFlowType, double volumeFlow,
                MassFlowType toMassFlowType, Func<Density> calcDensity)
        {
            return ConvertToMassFlow(
                    new VolumeFlow(volumeFlowType, volumeFlow),
                    toMassFlowType,
                    calcDensity);
        }

        public static double ConvertToMassFlow(
                VolumeFlow volumeFlow,
                MassFlowType toMassFlowType, Density density)
        {
            // The intermediate MassFlow is in kilograms per second, so this final Convert call is
            // what puts the number in toMassFlowType.
            return ConvertToMassFlow(
                    volumeFlow,
                    () => density).Convert(toMassFlowType);
        }

        public static double ConvertToMassFlow(
                VolumeFlow volumeFlow,
                MassFlowType toMassFlowType, Func<Density> calcDensity)
        {
            return ConvertToMassFlow(
                    volumeFlow,
                    calcDensity).Convert(toMassFlowType);
        }

        public static MassFlow ConvertToMassFlow(IFlow fromFlow, Density density)
        {
            return ConvertToMassFlow(fromFlow, () => density);
        }

        /// <summary>
        /// A MassFlow input is returned as a clone without calling calcDensity, so the density
        /// calculation is skipped entirely. An IFlow that is neither MassFlow nor VolumeFlow makes
        /// the as-cast yield null, and the Convert call then throws NullReferenceException.
        /// </summary>
        public static MassFlow ConvertToMassFlow(IFlow fromFlow, Func<Density> calcDensity)
        {
            if (fromFlow as MassFlow != null)
            {
                return (fromFlow as MassFlow).Clone();
            }

            double rowMassFlow = (fromFlow as VolumeFlow).Convert(VolumeFlowType.CubicMetersPerSec);
            // Example: 0.002 m3/s times 1000 kg/m3 gives 2 kg/s.
            double convertedMassFlow = rowMassFlow * calcDensity().Convert(DensityType.KG_MT3);

            return new MassFlow(MassFlowType.KiloGramsPerSec, convertedMassFlow);
        }

        public static double ConvertToVolumeFlow(
                MassFlowType massFlowType, double massFlow,
                VolumeFlowType toVolumeFlowType, Density density)
        {
            return ConvertToVolumeFlow(
                    new MassFlow(massFlowType, massFlow),
                    toVolumeFlowType,
                    () => density);
        }

        public static double ConvertToVolumeFlow(
                MassFlowType massFlowType, double massFlow,
                VolumeFlowType toVolumeFlowType, Func<Density> calcDensity)
        {
            return ConvertToVolumeFlow(
                    new MassFlow(massFlowType, massFlow),
                    toVolumeFlowType,
                    calcDensity);
        }

        public static double ConvertToVolumeFlow(
                MassFlow massFlow,
                VolumeFlowType toVolumeFlowType, Density density)
        {
            return ConvertToVolumeFlow(
                massFlow,
                () => density).Convert(toVolumeFlowType);
        }

        public static double ConvertToVolumeFlow(
                MassFlow massFlow,
                VolumeFlowType toVolumeFlowType, Func<Density> calcDensity)
        {
            return ConvertToVolumeFlow(
                    massFlow,
                    calcDensity).Convert(toVolumeFlowType);
        }

        public static VolumeFlow ConvertToVolumeFlow(IFlow fromFlow, Density density)
        {
            return ConvertToVolumeFlow(fromFlow, () => density);
        }

        /// <summary>
        /// Mirrors the mass conversion: a VolumeFlow input is cloned and calcDensity is not called.
        /// A density of zero makes the double division give infinity or NaN rather than throwing.
        /// </summary>
        public static VolumeFlow ConvertToVolumeFlow(IFlow fromFlow, Func<Density> calcDensity)
        {
            if (fromFlow as VolumeFlow != null)
            {
                return (fromFlow as VolumeFlow).Clone();
            }

            double rowVolumeFlow = (fromFlow as MassFlow).Convert(MassFlowType.KiloGramsPerSec);
            // Example: 2 kg/s divided by 1000 kg/m3 gives 0.002 m3/s.
            double convertedVolumeFlow = rowVolumeFlow / calcDensity().Convert(DensityType.KG_MT3);

            return new VolumeFlow(VolumeFlowType.CubicMetersPerSec, convertedVolumeFlow);
        }

        #endregion

        #region IsMeasureMethods

        /// <summary>
        /// Checks the boxed value's runtime type. An int, or any other enum, returns false even if
        /// its numeric value matches a MassFlowType member.
        /// </summary>
        public static bool IsMassFlow(object measurementUOM)
        {
            return measurementUOM is MassFlowType;
        }

        public static bool IsVolumeFlow(object measurementUOM)
        {
            return measurementUOM is VolumeFlowType;
        }
        #endregion

        #region To String Methods

        /// <summary>
        /// Dispatches to the matching flow class's unit text. Null, or any object that is neither
        /// flow enum, throws NotImplementedException.
        /// </summary>
        public static string ToString(object measurementUOM)
        {
            if (IsMassFlow(measurementUOM))
            {
                return MassFlow.ToString((MassFlowType)measurementUOM);
            }
            if (IsVolumeFlow(measurementUOM))
            {
                return VolumeFlow.ToString((VolumeFlowType)measurementUOM);
            }
            throw new NotImplementedException();
        }

        #endregion
    }
}
