using System.Collections.Generic;
using System.Linq;
using Common;
using HxRemoting.Output.v2;
using Measurements;

/// <summary>
/// The answer of one section of a sized exchanger, with its nested sections (Children), as the
/// case, the report and the engine contract (EngineAnswerDetail) carry it.
/// </summary>
public class AnswerHolder
{
    /// <summary>
    /// Children starts empty and Temperatures and VaporQualities start as two-element arrays of
    /// default entries. Every other array stays null until it is set.
    /// </summary>
    public AnswerHolder()
    {
        Children = new List<AnswerHolder>();
        Temperatures = new InOut<Temperature>[2];
        VaporQualities = new InOut<VaporFraction>[2];
    }

    /// <summary>
    /// The section of an engine answer, nested sections included.
    /// </summary>
    public AnswerHolder(EngineAnswerDetail detail)
    {
        AnswerType = detail.AnswerType;
        Temperatures = detail.Temperatures;
        VaporQualities = detail.VaporQualities;
        CleanCoefficient = detail.UClean;
        RequiredCoefficient = detail.URequired;
        Area = detail.HeatTransferArea;
        FoulingMargin = detail.FoulingResistance;
        Margin = detail.Oversurface;
        Duty = detail.HeatLoad;
        Lmtd = detail.MTD;
        FilmCoefficients = detail.FilmCoefficient;
        PressureDrops = detail.ChannelPressureDrop;
        ReynoldsNumbers = detail.ReynoldsNumber;
        UpDownFlow = detail.UpDownFlow;
        NoOfChannels = detail.NoOfChannels;
        // A null Details gives an empty list rather than null. Each nested detail is converted by
        // this same constructor, so the whole tree is rebuilt.
        Children = detail.Details == null ? new List<AnswerHolder>() : detail.Details.Select(child => new AnswerHolder(child)).ToList();
    }

    public AnswerType AnswerType { get; set; }
    public string Name { get; set; }
    public string Label { get; set; }
    public int Position { get; set; }
    public HeatUnit Duty { get; set; }
    public Area Area { get; set; }
    public TemperatureInterval Lmtd { get; set; }
    /// <summary>
    /// TemperatureDifference, OverallCoefficient, FoulingResistance, VaporFractions and Nozzles are
    /// read-only second names for the property in their getter.
    /// </summary>
    public TemperatureInterval TemperatureDifference { get { return Lmtd; } }
    public HeatCoefficient CleanCoefficient { get; set; }
    /// <summary>
    /// ServiceCoefficient, and through it OverallCoefficient, is never read from or written to
    /// EngineAnswerDetail, so it does not survive a round trip. The same holds for Name, Label,
    /// Position, HeatTransferFactors and FlowValues.
    /// </summary>
    public HeatCoefficient ServiceCoefficient { get; set; }
    public HeatCoefficient OverallCoefficient { get { return ServiceCoefficient; } }
    public HeatCoefficient RequiredCoefficient { get; set; }
    public HxResistance FoulingMargin { get; set; }
    public HxResistance FoulingResistance { get { return FoulingMargin; } }
    public double Margin { get; set; }
    public HeatCoefficient[] FilmCoefficients { get; set; }
    public Pressure[] PressureDrops { get; set; }
    public double[] HeatTransferFactors { get; set; }
    public double[] ReynoldsNumbers { get; set; }
    public double[] FlowValues { get; set; }
    public UpDown[] UpDownFlow { get; set; }
    public int[][] NoOfChannels { get; set; }
    public InOut<Temperature>[] Temperatures { get; set; }
    public InOut<VaporFraction>[] VaporQualities { get; set; }
    public InOut<VaporFraction>[] VaporFractions { get { return VaporQualities; } }
    public InOut<Temperature>[] Nozzles { get { return Temperatures; } }
    public List<AnswerHolder> Children { get; set; }

    /// <summary>
    /// The engine contract form of this section, nested sections included.
    /// </summary>
    public EngineAnswerDetail ToEngineAnswerDetail()
    {
        // Children must not be null here: LINQ Select throws on a null source, so a null set
        // through the setter makes this throw.
        return new EngineAnswerDetail
        {
            AnswerType = AnswerType,
            Temperatures = Temperatures,
            VaporQualities = VaporQualities,
            UClean = CleanCoefficient,
            URequired = RequiredCoefficient,
            HeatTransferArea = Area,
            FoulingResistance = FoulingMargin,
            Oversurface = Margin,
            HeatLoad = Duty,
            MTD = Lmtd,
            FilmCoefficient = FilmCoefficients,
            ChannelPressureDrop = PressureDrops,
            ReynoldsNumber = ReynoldsNumbers,
            UpDownFlow = UpDownFlow,
            NoOfChannels = NoOfChannels,
            Details = Children.Select(child => child.ToEngineAnswerDetail()).ToList()
        };
    }
}
