using System.Collections.Generic;
using Common;
using Measurements;

/// <summary>
/// The outcome of one exchanger cell network: the overall calculation values plus the per-cell
/// lists, kept in cell order so the same index names the same cell in every list.
/// </summary>
public partial class ExchangerResult : Calculation
{
    public ExchangerResult()
    {
        SegmentAreas = new List<Area>();
        CellVelocities = new List<Velocity[]>();
        SideCoefficients = new List<HeatCoefficient[]>();
        Intervals = new List<TemperatureInterval>();
        Exponents = new List<double[]>();
        MeanCoefficients = new List<HeatCoefficient>();
        Factors = new List<double[]>();
        CellTemperatures = new List<Temperature[]>();
        CellViscosities = new List<Viscosity[]>();
    }

    public Area Area { get; set; }
    public HeatUnit Duty { get; set; }
    public InOut<Temperature>[] Temperatures { get; set; }
    public InOut<VaporFraction>[] VaporQualities { get; set; }
    public Temperature[] OutletTemperatures { get; set; }
    public int[][] PassOrders { get; set; }
    public List<Area> SegmentAreas { get; private set; }
    public List<Velocity[]> CellVelocities { get; private set; }
    public List<HeatCoefficient[]> SideCoefficients { get; private set; }
    public List<TemperatureInterval> Intervals { get; private set; }
    public List<double[]> Exponents { get; private set; }
    public List<HeatCoefficient> MeanCoefficients { get; private set; }
    public List<double[]> Factors { get; private set; }
    public List<Temperature[]> CellTemperatures { get; private set; }
    public List<Viscosity[]> CellViscosities { get; private set; }
}
