/*
 * Represents one node in a tree of sizing sections, holding its calculation, process segments,
 * layouts, area, exchanger model, direction adjusters and answer mode, with nested nodes in
 * Children. A node is built either from an explicit segment list, summing its area from the
 * segments, or from a SessionState, reading values from its sizing model. Both public constructors
 * chain to the private one, so Children is never null.
 */
using System.Collections.Generic;
using Common;
using Measurements;

/// <summary>
/// A section of a sizing calculation with its nested sections.
/// </summary>
public class SectionNode
{
    public AnswerType Answer { get; private set; }
    public Calculation Source { get; private set; }
    public List<ProcessSegment> Entries { get; set; }
    public int[][] Layouts { get; private set; }
    public Area Area { get; private set; }
    public HeatExchangerModel Config { get; private set; }
    public UpDown[] Directions { get; private set; }
    public List<SectionNode> Children { get; private set; }

    private SectionNode()
    {
        Children = new List<SectionNode>();
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SectionNode" /> class.
    /// </summary>
    public SectionNode(Calculation source, List<ProcessSegment> entries, int[][] layouts, HeatExchangerModel config)
        : this()
    {
        Source = source;
        Entries = entries;
        Layouts = layouts;
        Config = config;

        // The two-element direction array keeps default UpDown values; this constructor does not
        // fill it.
        var directions = new UpDown[0x2];
        Directions = directions;

        Answer = AnswerType.NoSet;
        // Area is the sum of each segment's TotalArea, so it reflects the segment list passed in,
        // not the later contents of Entries.
        Area = Measurement.Sum(entries, t => t.TotalArea);

    }
    internal SectionNode(SessionState state)
        : this()
    {
        Source = state.Calculation;
        Layouts = state.SizingModel.Weights;
        Config = state.Exchanger;
        Directions = state.SizingModel.Adjusters;
        Answer = state.AnswerMode;
        Area = state.SizingModel.TotalArea;
        // Only a SegmentedCalculation supplies segments; any other calculation gets an empty list
        // rather than null.
        if (state.Calculation is SegmentedCalculation)
        {
            Entries = (state.Calculation as SegmentedCalculation).Segments;
        }
        else
        {
            Entries = new List<ProcessSegment>();
        }
    }
}
