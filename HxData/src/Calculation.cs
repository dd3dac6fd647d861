using Common;
using Measurements;

/// <summary>
/// The outcome of one exchanger calculation: coefficients, temperature difference, pressure drops
/// and velocities per side.
/// </summary>
public partial class Calculation
{
    public TemperatureInterval MeanTemperatureDifference { get; set; }
    public TemperatureInterval Lmtd { get { return MeanTemperatureDifference; } set { MeanTemperatureDifference = value; } }
    public HeatCoefficient OverallCoefficient { get; set; }
    public HeatCoefficient DesignCoefficient { get; set; }
    public double CoefficientMargin { get; set; }
    public double Margin { get { return CoefficientMargin; } set { CoefficientMargin = value; } }
    public HeatCoefficient CleanCoefficient { get; set; }
    public HeatCoefficient ServiceCoefficient { get; set; }
    public HeatCoefficient RequiredCoefficient { get; set; }
    public double Effectiveness { get; set; }
    public double FlowFactor { get; set; }
    public HeatCoefficient[] FilmCoefficients { get; set; }
    public double[] HeatTransferFactors { get; set; }
    public double[] ReynoldsNumbers { get; set; }
    public Temperature[] WallTemperatures { get; set; }
    public Viscosity[] Viscosities { get; set; }
    public Pressure[] PressureDrops { get; set; }
    public Pressure[] ChannelPressureDrops { get; set; }
    public Pressure[] NozzlePressureDrops { get; set; }
    public InOut<Pressure>[] PortPressureDrops { get; set; }
    public Velocity[] ChannelVelocities { get; set; }
    public Velocity[] InletVelocities { get; set; }
    public Velocity[] OutletVelocities { get; set; }
    public InOut<Velocity>[] NozzleVelocities { get; set; }
    public InOut<Velocity>[] PortVelocities { get; set; }
    public bool[] SidesInSpec { get; set; }
    // Whether each side of a sized spiral keeps to its allowed pressure drop.
    public bool[] SpiralData { get { return SidesInSpec; } set { SidesInSpec = value; } }

    internal virtual bool IsFeasible(double deltaPercent)
    {
        return Margin >= deltaPercent;
    }

    internal virtual bool ValidateSegments(double aTolerance)
    {
        return Margin >= -aTolerance;
    }

    /// <summary>
    /// True when the margin reaches the required oversurface.
    /// </summary>
    public bool MeetsOversurface(double oversurface)
    {
        return Margin >= oversurface;
    }

    /// <summary>
    /// True when no side's pressure drop exceeds its allowed one.
    /// </summary>
    public bool PressureDropsWithin(Pressure[] allowed)
    {
        for (int side = 0; side < allowed.Length; side++)
        {
            if (PressureDrops[side] > allowed[side])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Whether each of the two sides' pressure drops stays within its allowed one.
    /// </summary>
    public void PressureDropsWithin(Pressure[] allowed, out bool firstInSpec, out bool secondInSpec)
    {
        firstInSpec = !(PressureDrops[0] > allowed[0]);
        secondInSpec = !(PressureDrops[1] > allowed[1]);
    }
}
