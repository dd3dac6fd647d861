using System;

namespace Measurements
{
    /// <summary>
    /// Heat is equivalent to (Mass Flow)*(E - Specific or Latent)
    /// </summary>
    public interface IHeat :IMeasurement 
    {
        bool IsSpecificHeat { get; }

        /// <summary>
        /// A SpecificHeatType target binds here, while any other unit passed as object goes to the
        /// inherited Convert.
        /// </summary>
        double Convert(SpecificHeatType toMeasurementUOM);
    }
}
