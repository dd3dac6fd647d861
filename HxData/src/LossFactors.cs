/// <summary>
/// Class LossFactors.
/// </summary>
public class LossFactors : System.ICloneable
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LossFactors"/> class.
    /// </summary>
    public LossFactors()
    {
        // With these defaults, EffectiveFactor returns 1.0 and ComputeFactor returns 1.0.
        coefficient = 0.0;
        scale = 0.0;
        baseTemperature = 0.0;
        scaleEnabled = false;
        baseValue = 0.0;
        minimumFactor = 0.0;
        usesLossPercents = false;
        firstLossPercent = 0.0;
        secondLossPercent = 0.0;
    }

    /// <summary>
    /// Gets the effective factor.
    /// </summary>
    /// <value>The effective factor.</value>
    public double EffectiveFactor
    {
        get
        {
            // For example, percents 10 and 20 give 0.9 × 0.8 = 0.72. Without percents the result
            // is 1.0. Either way it is then raised to at least minimumFactor.
            double result = usesLossPercents ? (1.0 - firstLossPercent / 100.0) * (1.0 - secondLossPercent / 100.0) : 1.0;
            return System.Math.Max(minimumFactor, result);
        }
    }

    /// <summary>
    /// Computes the factor for the given temperature interval.
    /// </summary>
    /// <param name="temperatureInterval">The temperature interval.</param>
    /// <returns>System.Double.</returns>
    public double ComputeFactor(Measurements.TemperatureInterval temperatureInterval)
    {
        // Stays 1.0 whenever scaling is disabled.
        double factor = 1.0;
        if (scaleEnabled)
        {
            if (baseTemperature != 0.0 && coefficient != 0.0)
            {
                // The interval is converted to Celsius before being compared with baseTemperature.
                double f = 1.0 / (1.0 - coefficient * MathHelper.IsNearlyBelowOrEqual(temperatureInterval.Convert(Measurements.TemperatureIntervalType.Celsius), baseTemperature));
                f = scale != 0.0 ? f * scale : f;
                // The scaled value is capped by ScaledBase.
                factor *= System.Math.Min(ScaledBase(), f);
            }
            else
            {
                // Uses the product when both values are nonzero, else whichever one is nonzero. If
                // both are zero the result is 0, so factor becomes min(ScaledBase, 0).
                double ff = coefficient != 0.0 && scale != 0.0 ? coefficient * scale : coefficient != 0.0 ? coefficient : scale;
                factor *= System.Math.Min(ScaledBase(), ff);
            }

            // Only a negative result is reset to 1.0; zero is kept.
            if (factor < 0.0)
            {
                factor = 1.0;
            }
        }

        return factor;
    }

    /// <summary>
    /// Gets the base value, scaled when a scale is set.
    /// </summary>
    /// <returns>System.Double.</returns>
    public double ScaledBase()
    {
        // A scale of zero means unscaled. For example, baseValue 2 with scale 0.5 gives 1.0.
        if (scale != 0.0)
        {
            return baseValue * scale;
        }
        return baseValue;
    }

    object System.ICloneable.Clone()
    {
        return Copy();
    }
    /// <summary>
    /// Copies this instance.
    /// </summary>
    /// <returns>LossFactors.</returns>
    public LossFactors Copy()
    {
        // A memberwise copy is enough here because every field is a value type.
        return (LossFactors) MemberwiseClone();
    }

    public double coefficient;

    public double scale;

    public double baseTemperature;

    public bool scaleEnabled;

    public double baseValue;

    public double minimumFactor;

    public bool usesLossPercents;

    public double firstLossPercent;

    public double secondLossPercent;
}
