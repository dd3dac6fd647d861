using System;
using System.Collections.Generic;
using System.Reflection;
using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// Unit facts of one unit enum E, read once from its attributes: [Measurement] on each member,
    /// [DatabaseUOM] and [OpenValue] on the enum.
    /// </summary>
    public static class Measurement<E> where E : struct, IComparable, IConvertible, IFormattable
    {
        private static readonly Dictionary<E, MeasurementAttribute> units = new Dictionary<E, MeasurementAttribute>();
        private static readonly E databaseUOM;
        private static readonly double openValue;

        /// <summary>
        /// Runs once per enum type E. Without [DatabaseUOM] the database unit stays default(E);
        /// without [OpenValue] the open value stays 0, so Convert returns 0 unchanged.
        /// </summary>
        static Measurement()
        {
            foreach (FieldInfo field in typeof(E).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                MeasurementAttribute unit = (MeasurementAttribute)Attribute.GetCustomAttribute(field, typeof(MeasurementAttribute));
                // Assignment rather than Add, so enum aliases sharing a value keep the last
                // attribute read.
                if (unit != null) units[(E)field.GetValue(null)] = unit;
            }
            DatabaseUOM database = (DatabaseUOM)Attribute.GetCustomAttribute(typeof(E), typeof(DatabaseUOM));
            if (database != null) databaseUOM = (E)Enum.ToObject(typeof(E), database.DatabaseCode);
            OpenValue open = (OpenValue)Attribute.GetCustomAttribute(typeof(E), typeof(OpenValue));
            if (open != null) openValue = open.DefaultValue;
        }

        private static MeasurementAttribute GetUnit(E measurementType)
        {
            MeasurementAttribute unit;
            if (!units.TryGetValue(measurementType, out unit))
                throw new ArgumentOutOfRangeException("measurementType", measurementType, "No conversion for this unit.");
            return unit;
        }

        public static double GetConversionFactor(E measurementType)
        {
            return GetUnit(measurementType).Factor;
        }

        /// <summary>
        /// Through the base unit, offsets included: 100 Celsius gives 212 Fahrenheit. The open value
        /// passes unchanged.
        /// </summary>
        public static double Convert(E fromMeasurementUOM, E toMeasurementUOM, double value)
        {
            // Exact comparison. The same-unit check precedes lookup, so a unit lacking
            // [Measurement] converts to itself without throwing.
            if (value == openValue || fromMeasurementUOM.Equals(toMeasurementUOM)) return value;
            MeasurementAttribute from = GetUnit(fromMeasurementUOM);
            MeasurementAttribute to = GetUnit(toMeasurementUOM);
            // With Celsius at factor 1, offset 0 and Fahrenheit at 1.8, 32: (100 - 0) / 1 * 1.8 +
            // 32 = 212.
            return (value - from.Offset) / from.Factor * to.Factor + to.Offset;
        }

        public static E GetDatabaseUOM()
        {
            return databaseUOM;
        }

        public static double GetOpenValue()
        {
            return openValue;
        }

        public static string ToString(E measurementType)
        {
            MeasurementAttribute unit;
            // Unlike GetUnit, falls back to the enum name instead of throwing.
            return units.TryGetValue(measurementType, out unit) ? unit.Symbol : measurementType.ToString();
        }
    }
}
