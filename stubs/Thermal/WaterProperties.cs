// Stand-in for the fluid property libraries the program names Ralriro and Seldalix, which are not
// available: the properties of liquid water and of steam from plain textbook correlations
// (density after Thiesen, viscosity after Vogel, saturation after Antoine, latent heat after
// Watson), which RalriroFluid and SeldalixFluid expose as their catalogues.
using System;
using Measurements;

namespace Fluids
{
    internal static class WaterProperties
    {
        private const double MolarMass = 18.015;      // kg/kmol
        private const double GasConstant = 8314.46;    // J/(kmol·K)
        private const double CriticalKelvin = 647.1;

        /// <summary>Liquid density, kg/m³ (t in °C).</summary>
        public static double LiquidDensity(double t)
        {
            return 1000d * (1d - (t + 288.9414) / (508929.2 * (t + 68.12963)) * (t - 3.9863) * (t - 3.9863));
        }

        /// <summary>Liquid specific heat, kJ/(kg·K).</summary>
        public static double LiquidSpecificHeat(double t)
        {
            t = Math.Max(0d, t);
            return 4.2174 - 0.0056181 * t + 0.0012992 * Math.Pow(t, 1.5) - 0.00011535 * t * t + 4.14964e-6 * Math.Pow(t, 2.5);
        }

        /// <summary>Liquid thermal conductivity, W/(m·K).</summary>
        public static double LiquidConductivity(double t)
        {
            return 0.5706 + 0.001756 * t - 6.46e-6 * t * t;
        }

        /// <summary>Liquid viscosity, cP.</summary>
        public static double LiquidViscosity(double t)
        {
            return 2.414e-2 * Math.Pow(10d, 247.8 / (t + 273.15 - 140d));
        }

        /// <summary>Vapour density as an ideal gas, kg/m³ (pressure in Pa absolute).</summary>
        public static double VaporDensity(double t, double pascals)
        {
            return pascals * MolarMass / (GasConstant * (t + 273.15));
        }

        public static double VaporSpecificHeat(double t)
        {
            return 1.89 + 0.0011 * (t - 100d);
        }

        public static double VaporConductivity(double t)
        {
            return 0.0248 + 0.00007 * (t - 100d);
        }

        public static double VaporViscosity(double t)
        {
            return 0.0123 + 0.00004 * (t - 100d);
        }

        /// <summary>Saturation temperature, °C, at an absolute pressure in Pa (Antoine).</summary>
        public static double SaturationTemperature(double pascals)
        {
            double mmHg = pascals / 133.322;
            double t = 1810.94 / (8.14019 - Math.Log10(mmHg)) - 244.485;
            if (t < 100d)
                t = 1730.63 / (8.07131 - Math.Log10(mmHg)) - 233.426;
            return t;
        }

        /// <summary>Saturation pressure, Pa absolute, at a temperature in °C (Antoine).</summary>
        public static double SaturationPressure(double t)
        {
            double log = t < 100d ? 8.07131 - 1730.63 / (233.426 + t) : 8.14019 - 1810.94 / (244.485 + t);
            return Math.Pow(10d, log) * 133.322;
        }

        /// <summary>Latent heat of vaporization, kJ/kg (Watson from 2257 kJ/kg at 100 °C).</summary>
        public static double LatentHeat(double t)
        {
            double k = t + 273.15;
            if (k >= CriticalKelvin)
                return 0d;
            return 2257d * Math.Pow((CriticalKelvin - k) / (CriticalKelvin - 373.15), 0.38);
        }
    }
}
