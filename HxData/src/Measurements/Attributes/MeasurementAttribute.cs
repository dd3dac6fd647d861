using System;

namespace Measurements.Attributes
{
    /// <summary>
    /// Marks a unit of measure: its symbol and how many of this unit make one base unit of the
    /// enum. Offset is added after scaling, for units whose zero differs from the base unit's
    /// (temperature scales, gauge pressures); a value v converts to base as (v - Offset) / Factor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MeasurementAttribute : Attribute
    {
        public string Symbol { get; set; }

        public double Factor { get; set; }

        public double Offset { get; set; }

        public MeasurementAttribute(string symbol, double factor, double offset = 0d)
        {
            Symbol = symbol;
            Factor = factor;
            Offset = offset;
        }
    }
}
