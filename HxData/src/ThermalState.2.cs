using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Measurements;

/// <summary>
/// Represents a temperature and pressure combination. 
/// </summary>
public struct ThermalState
{
    /// <summary>
    /// Always kelvin and absolute pascals. The double constructor does no conversion, so its
    /// callers must already pass those units.
    /// </summary>
    double _temperature;
    double _pressure;

    /// <summary>
    /// State with zero temperature and pressure.
    /// </summary>
    public static readonly ThermalState Empty = default(ThermalState);

    /// <summary>
    /// Creates a state from a temperature and pressure, stored in K and Pa.
    /// </summary>
    public ThermalState(Temperature t, Pressure p)
    {
        /* By default assume Pascals and Kelvin */
        _temperature = t.Convert(TemperatureType.Kelvin);
        _pressure = p.Convert(PressureType.PascalsAbsolute);
    }

    /// <summary>
    /// When the temperature and pressure are known. 
    /// </summary>
    /// <param name="temperature">Temperature in Kelvin</param>
    /// <param name="pressure">Pressure in Pascals</param>
    public ThermalState(double temperature, double pressure)
    {
        _temperature = temperature;
        _pressure = pressure;
    }

    /// <summary>
    /// Temperature in Kelvin
    /// </summary>
    public double Kelvin
    {
        get
        {
            return _temperature;
        }
    }

    /// <summary>
    /// Pressure in Pascals
    /// </summary>
    public double PascalsAbsolute
    {
        get
        {
            return _pressure;
        }
    }

    ///<see cref="System.Object.Equals"/>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        // This is an exact type test, so a boxed value of any other type is unequal even if it
        // holds the same numbers.
        if (obj.GetType() != typeof(ThermalState))
            return false;

        ThermalState c = (ThermalState)obj;

        // Exact double comparison, so values that differ only by rounding noise from a unit
        // conversion are unequal.
        if (c.Kelvin != this.Kelvin)
            return false;
        if (c.PascalsAbsolute != this.PascalsAbsolute)
            return false;

        return true;
    }

    /// <summary>
    /// Equality operator
    /// </summary>
    /// <see cref="System.Object.Equals"/>
    public static bool operator ==(ThermalState left, ThermalState right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Not-Equal operator
    /// </summary>
    /// <see cref="System.Object.Equals"/>
    public static bool operator !=(ThermalState left, ThermalState right)
    {
        return !left.Equals(right);
    }

    ///<see cref="System.Object.GetHashCode"/>
    public override int GetHashCode()
    {
        // Combines both hashes with OR. Equal states still get equal hashes, which is what Equals
        // requires.
        return this.Kelvin.GetHashCode() | this.PascalsAbsolute.GetHashCode();
    }

    /// <summary>
    /// Returns the temperature and pressure in Kelvin and Pascal respectively
    /// </summary>
    /// <see cref="System.Object.ToString"/>
    public override string ToString()
    {
        return this.FormatWithUnits(TemperatureType.Kelvin, PressureType.PascalsGauge);
    }

    /// <summary>
    /// Print the temperature and pressure with the specified units
    /// </summary>
    /// <param name="temperature">Temperature</param>
    /// <param name="pressure">Presssure</param>
    /// <returns>Temperature and Pressure Pair</returns>
    public string FormatWithUnits(TemperatureType temperature, PressureType pressure)
    {
        // Each value is rounded to one decimal with Math.Round's default round-to-even rule, so
        // 0.25 prints as 0.2.
        return string.Format("({0} {1}, {2} {3})", 
            Math.Round( Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Kelvin, temperature, this.Kelvin), 1), 
            Measurement<TemperatureType, Temperature>.ToString(temperature),
            Math.Round(Measurement<PressureType, Pressure>.Convert(PressureType.PascalsGauge, pressure, this.PascalsAbsolute), 1),
            Measurement<PressureType,Pressure>.ToString(pressure));
    }
}
