using System;
using System.Collections.Generic;
using Common;
using Measurements;

/// <summary>
/// What a solver run hands back to the plate calculator: the calculation, the rating model it ran
/// on, the area it rated, the exchanger's plates, passes and channels, and the section it solved.
/// </summary>
public sealed class SolverOutput
{
    /// <summary>
    /// A rated or back-calculated exchanger.
    /// </summary>
    internal SolverOutput(Calculation result, HeatExchanger exchanger, HeatExchangerModel model)
    {
        Coefficients = result;
        Model = model;
        Passes = exchanger.TubeCounts;
        ChannelsPerPass = exchanger.TubePasses;
        ParallelUnitCount = exchanger.NoOfParallelUnits;
        UnitCount = exchanger.Multiplier;
        HeatTransferArea = exchanger.HeatTransferArea;
        PlateArea = exchanger.Geometry.CrossSection;
        NoOfPlates = (int)Math.Round(HeatTransferArea / PlateArea);
        SidePressures = new InOut<Pressure>[2];
        Warnings = new InOut<RightLeft>[2];
        // The section solved: the whole exchanger.
        Nodes = new List<SourceNode> { new SourceNode { Coefficients = result, Model = model, Area = HeatTransferArea } };
    }

    /// <summary>
    /// A sized candidate.
    /// </summary>
    internal SolverOutput(SizingSolver.SolutionCandidate candidate, HeatExchangerModel model)
        : this(candidate.Result, candidate.Pipeline, model)
    {
    }

    internal Calculation Coefficients { get; private set; }
    internal HeatExchangerModel Model { get; private set; }
    internal Area HeatTransferArea { get; private set; }
    internal Area PlateArea { get; private set; }
    internal int NoOfPlates { get; private set; }
    internal int ParallelUnitCount { get; private set; }
    internal int UnitCount { get; private set; }
    internal int[][] Passes { get; private set; }
    internal int[][] ChannelsPerPass { get; private set; }
    internal InOut<Pressure>[] SidePressures { get; set; }
    internal InOut<RightLeft>[] Warnings { get; set; }
    internal List<SourceNode> Nodes { get; set; }
}
