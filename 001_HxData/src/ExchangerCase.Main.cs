using System.Collections.Generic;
using Measurements;

/// <summary>
/// A run's thermal answer under the names the results window (ExchangerDataForm) reads through
/// ModelOutput.Run: the sides as Streams, the unit counts and the coefficients.
/// </summary>
public partial class ExchangerCase
{
    public IList<AnswerSideModel> Streams { get { return Sides; } }
    public int Plates { get { return NoOfParallelUnits; } }
    public int Channels { get { return NoOfSerialUnits; } }
    public int CurrencyFactor { get { return TotalUnits; } }
    public Area Area { get { return HeatTransferArea; } }
    public HeatCoefficient CleanCoefficient { get { return UClean; } }
    public HeatCoefficient FilmCoefficient { get { return URequired; } }
    public TemperatureInterval TemperatureInterval { get { return LMTD; } }
    public double Efficiency { get { return Oversurface; } }
    public Temperature FoulingOutletTemperature { get { return MaxColdTemperature; } }
    public Temperature FoulingInletTemperature { get { return MinHotTemperature; } }
}
