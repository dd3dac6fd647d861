using System;
using System.Collections.Generic;
using System.Linq;

namespace Measurements
{
    /// <summary>
    /// Sums of measurements of one kind, in the unit of the first one.
    /// </summary>
    public static class Measurement
    {
        /// <summary>The value an empty entry of that kind of measurement holds.</summary>
        public static double GetOpenValue(MeasurementType type)
        {
            switch (type)
            {
                case MeasurementType.Density: return Density.GetOpenValue();
                case MeasurementType.HeatUnit: return HeatUnit.GetOpenValue();
                case MeasurementType.LatentHeat: return LatentHeat.GetOpenValue();
                case MeasurementType.Pressure: return Pressure.GetOpenValue();
                case MeasurementType.SpecificHeat: return SpecificHeat.GetOpenValue();
                case MeasurementType.Temperature: return Temperature.GetOpenValue();
                case MeasurementType.ThermalConductivity: return ThermalConductivity.GetOpenValue();
                default: return Viscosity.GetOpenValue();
            }
        }

        public static M Sum<T, M>(IEnumerable<T> items, Func<T, M> selector) where M : IMeasurement, new()
        {
            return Sum(items.Select(selector));
        }

        /// <summary>
        /// 1 m² and 10 ft² give 1.929 m²; an empty list gives an open measurement.
        /// </summary>
        public static M Sum<M>(IEnumerable<M> values) where M : IMeasurement, new()
        {
            M total = default(M);
            foreach (M value in values)
            {
                if (total == null)
                {
                    total = (M)value.Clone();
                }
                else
                {
                    total.Value += value.Convert(total.MeasurementUOM);
                }
            }
            return total == null ? new M() : total;
        }

        /// <summary>
        /// The larger of two measurements of one kind.
        /// </summary>
        public static M Max<M>(M first, M second) where M : IMeasurement
        {
            return second.Convert(first.MeasurementUOM) > first.Value ? second : first;
        }

        public static M Average<T, M>(IEnumerable<T> items, Func<T, M> selector) where M : IMeasurement, new()
        {
            return Average(items.Select(selector));
        }

        /// <summary>
        /// The mean in the unit of the first one: 1 m² and 3 m² give 2 m²; an empty list gives an
        /// open measurement.
        /// </summary>
        public static M Average<M>(IEnumerable<M> values) where M : IMeasurement, new()
        {
            List<M> list = values.ToList();
            M total = Sum(list);
            if (list.Count > 0)
            {
                total.Value /= list.Count;
            }
            return total;
        }
    }
}
