using System.Collections.Generic;
using Measurements;

/// <summary>
/// One section of a solved exchanger as the results tree shows it: its coefficients, its model
/// (duty, temperatures, qualities), its area and place, and the sections below it.
/// </summary>
internal sealed class SourceNode
{
    public SourceNode()
    {
        Children = new List<SourceNode>();
        SubNodes = new List<SourceNode>();
    }

    public Calculation Coefficients { get; set; }

    public HeatExchangerModel Model { get; set; }

    public Area Area { get; set; }

    public int Position { get; set; }

    public string Label { get; set; }

    public string Name { get; set; }

    public List<SourceNode> Children { get; private set; }

    public List<SourceNode> SubNodes { get; private set; }
}
