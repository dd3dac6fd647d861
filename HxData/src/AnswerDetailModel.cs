/*
 * Holds one engine answer detail as a mutable tree and converts it both ways with HxRemoting's
 * EngineAnswerDetail. The converting constructor and BuildDetail mirror each other field by field,
 * and both recurse through Details, so one call rebuilds a whole tree of nested details with the
 * same shape and order. The default constructor gives a blank node whose arrays are sized for two
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Measurements;

public class AnswerDetailModel
{
    /// <summary>
    /// Every array starts with two slots, and NoOfChannels has two rows of two. Details starts
    /// empty rather than null, so BuildDetail can run on a freshly made node and returns an empty
    /// Details list.
    /// </summary>
    public AnswerDetailModel()
    {
        this.Temperatures = new InOut<Temperature>[2];
        this.VaporQualities = new InOut<VaporFraction>[2];
        this.UpDownFlow = new UpDown[2];
        this.NoOfChannels = new int[2][] { new int[2], new int[2] };
        this.Details = new List<AnswerDetailModel>();
    }

    /// <summary>
    /// Values are assigned as the engine detail returns them, with no Clone call, so arrays such as
    /// Temperatures and NoOfChannels may be shared with answerDetail.
    /// </summary>
    public AnswerDetailModel(HxRemoting.Output.v2.EngineAnswerDetail answerDetail)
    {
        this.AnswerType = answerDetail.AnswerType;
        this.ChannelPressureDrop = answerDetail.ChannelPressureDrop;
        // Each child goes through this same constructor, so nesting of any depth is converted. A
        // null Details on the engine side makes Select throw ArgumentNullException.
        this.Details = answerDetail.Details.Select(p => new AnswerDetailModel(p)).ToList();
        this.Oversurface = answerDetail.Oversurface;
        this.FilmCoefficient = answerDetail.FilmCoefficient;
        this.HeatTransferArea = answerDetail.HeatTransferArea;
        this.FoulingResistance = answerDetail.FoulingResistance;
        this.MTD = answerDetail.MTD;
        this.URequired = answerDetail.URequired;
        this.NoOfChannels = answerDetail.NoOfChannels;
        this.Temperatures = answerDetail.Temperatures;
        this.VaporQualities = answerDetail.VaporQualities;
        this.UClean = answerDetail.UClean;
        this.HeatLoad = answerDetail.HeatLoad;
        this.UpDownFlow = answerDetail.UpDownFlow;
        this.ReynoldsNumber = answerDetail.ReynoldsNumber;
    }

    public AnswerType AnswerType { get; set; }
    public InOut<Temperature>[] Temperatures { get; set; }
    public InOut<VaporFraction>[] VaporQualities { get; set; }
    public HeatCoefficient UClean { get; set; }
    public HeatCoefficient URequired { get; set; }
    public Area HeatTransferArea { get; set; }
    public HxResistance FoulingResistance { get; set; }
    public double Oversurface { get; set; }
    public HeatUnit HeatLoad { get; set; }
    public TemperatureInterval MTD { get; set; }
    public HeatCoefficient[] FilmCoefficient { get; set; }

    public Pressure[] ChannelPressureDrop { get; set; }

    public double[] ReynoldsNumber { get; set; }
    public UpDown[] UpDownFlow { get; set; }
    public int[][] NoOfChannels { get; set; }
    public List<AnswerDetailModel> Details { get; set; }

    #region Converter
    /// <summary>
    /// Reverse of the converting constructor, with the same fields and no cloning. Each child is
    /// built by a recursive BuildDetail call, so the result keeps the node order of Details.
    /// </summary>
    public HxRemoting.Output.v2.EngineAnswerDetail BuildDetail()
    {
        HxRemoting.Output.v2.EngineAnswerDetail output = new HxRemoting.Output.v2.EngineAnswerDetail();
        output.AnswerType = AnswerType;
        output.UClean = UClean;
        output.HeatLoad = HeatLoad;
        output.URequired = URequired;
        output.Temperatures = Temperatures;
        output.HeatTransferArea = HeatTransferArea;
        output.VaporQualities = VaporQualities;
        output.Oversurface = Oversurface;
        output.FoulingResistance = FoulingResistance;
        output.NoOfChannels = NoOfChannels;
        output.UpDownFlow = UpDownFlow;
        output.MTD = MTD;
        output.FilmCoefficient = FilmCoefficient;
        output.ChannelPressureDrop = ChannelPressureDrop;
        output.ReynoldsNumber = ReynoldsNumber;
        // Throws if Details has been set to null, because Select needs a list. An empty list gives
        // an empty output list.
        output.Details = Details.Select(d => d.BuildDetail()).ToList();

        return output;
    }
    #endregion
}
