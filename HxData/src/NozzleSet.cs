using System;
using Measurements;

/// <summary>
/// The performance factors of one side of an exchanger (HeatExchanger.Nozzles): factors A, B and
/// C, the exception factors for A and C with their exponents, and whether A and C apply.
/// </summary>
internal sealed class NozzleSet
{
    public double FactorA { get; set; }

    public double FactorB { get; set; }

    public double FactorC { get; set; }

    public double ExponentA { get; set; }

    public double ExponentC { get; set; }

    public double ExceptionFactorA { get; set; }

    public double ExceptionFactorC { get; set; }

    public bool UseFactorA { get; set; }

    public bool UseFactorC { get; set; }

    /// <summary>
    /// The multiplier on a channel correlation for a temperature difference: each factor that
    /// applies contributes its value when given, or else its exception factor raised by its
    /// exponent over the temperature difference (°C).
    /// </summary>
    public double CombinedFactor(TemperatureInterval interval)
    {
        double difference = Math.Abs(interval.Convert(TemperatureIntervalType.Celsius));
        double result = 1d;
        if (UseFactorA)
            result *= FactorA > 0d ? FactorA : ExceptionFactorA * Math.Pow(difference, ExponentA);
        if (UseFactorC)
            result *= FactorC > 0d ? FactorC : ExceptionFactorC * Math.Pow(difference, ExponentC);
        return result;
    }
}
