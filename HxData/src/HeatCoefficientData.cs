using Measurements;

/// <summary>
/// What ExchangerCell.SolveSegment finds for a segment: the hot and cold wall temperatures and
/// bulk (reference) temperatures, film coefficients, correction ratios and wall viscosities, and
/// the overall coefficient.
/// </summary>
internal sealed class HeatCoefficientData
{
    public Temperature[] Temperatures { get; set; }

    public Temperature[] ReferenceTemperatures { get; set; }

    public HeatCoefficient[] HeatCoefficients { get; set; }

    public double[] Ratios { get; set; }

    public Viscosity[] Viscosities { get; set; }

    public HeatCoefficient InnerCoefficient { get; set; }
}
