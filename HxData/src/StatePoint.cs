/*
 * Stores a state as a temperature in kelvin and an absolute pressure in pascals, converting typed
 * measurements on construction while raw doubles are taken as already in those units. Equality
 * compares both doubles exactly, and text output converts back to requested units rounded to one
 * decimal.
 */
using System;

public struct StatePoint
{
    /// <summary>
    /// Never assigned, so it is the default value of the struct: 0 K and 0 Pa.
    /// </summary>
    public static readonly StatePoint Empty;

    private double temperature;
    private double pressure;

    public StatePoint(Measurements.Temperature temperature, Measurements.Pressure pressure)
    {
        this.temperature = temperature.Convert(Measurements.TemperatureType.Kelvin);
        this.pressure = pressure.Convert(Measurements.PressureType.PascalsAbsolute);
    }

    public StatePoint(double temperature, double pressure)
    {
        this.temperature = temperature;
        this.pressure = pressure;
    }

    public double Kelvin
    {
        get { return temperature; }
    }

    public double PascalsAbsolute
    {
        get { return pressure; }
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        // An exact type check, so a boxed value of any other type is never equal.
        if (obj.GetType() != typeof(StatePoint)) return false;

        StatePoint other = (StatePoint)obj;
        return other.Kelvin == Kelvin &&
            other.PascalsAbsolute == PascalsAbsolute;
    }

    public static bool operator ==(StatePoint left, StatePoint right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(StatePoint left, StatePoint right)
    {
        return !left.Equals(right);
    }

    public override int GetHashCode()
    {
        double t = temperature;
        return t.GetHashCode() | pressure.GetHashCode();
    }

    public override string ToString()
    {
        return Describe(Measurements.TemperatureType.Kelvin, Measurements.PressureType.PascalsGauge);
    }

    public string Describe(Measurements.TemperatureType temperatureType, Measurements.PressureType pressureType)
    {
        // Each number goes through the Measurements converter into the requested unit, is rounded
        // to one decimal, and is followed by that unit's text from Measurements.
        return string.Format("{0} {1}, {2} {3}",
            Math.Round(Measurements.Temperature.Convert(Measurements.TemperatureType.Kelvin, temperatureType, temperature), 1),
            Measurements.Temperature.ToString(temperatureType),
            Math.Round(Measurements.Pressure.Convert(Measurements.PressureType.PascalsGauge, pressureType, pressure), 1),
            Measurements.Pressure.ToString(pressureType));
    }
}
