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
    public double LoadRatio { get { return Oversurface; } }
    public string SizeName { get { return ChnlCombination == null ? string.Empty : ChnlCombination.chnlCombination; } }

    // A spiral's plate and its stud pitches and channel spacings, as the results list shows them.
    public Length Width { get { return SpiralPlateWidth; } }
    public Length Length { get { return SpiralPlateLength; } }
    public Length DimensionA { get { return Side1WidthStudPitch; } }
    public Length DimensionB { get { return Side1LengthStudPitch; } }
    public Length DimensionC { get { return Side2WidthStudPitch; } }
    public Length DimensionD { get { return Side2LengthStudPitch; } }
    public Length DimensionE { get { return ChannelSpacing1; } }
    public Length DimensionF { get { return ChannelSpacing2; } }
}
